/*
 * Wraps a sequence of strings and offers fixed joining styles: newline, comma, comma-space, and
 * comma-space with each value in double quotes.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility {
    public readonly struct StringJoinOptions {
        private readonly IEnumerable<String> values;

        public StringJoinOptions(IEnumerable<String> values) {
            this.values = values ?? throw new ArgumentNullException(nameof(values));
        }

        /// <summary>
        /// values is null only for default(StringJoinOptions), since the constructor rejects null,
        /// and in that case every method returns an empty string.
        /// </summary>
        public String Lines() {
            return values?.StringJoin(Environment.NewLine) ?? String.Empty;
        }
        public String Comma() {
            return values?.StringJoin(',') ?? String.Empty;
        }
        public String CommaSpace() {
            return values?.StringJoin(", ") ?? String.Empty;
        }
        public String QuotedCommaSpace() {
            return values?.StringJoin(", ", valuePrefix: "\"", valueSuffix: "\"") ?? String.Empty;
        }

    }
}
