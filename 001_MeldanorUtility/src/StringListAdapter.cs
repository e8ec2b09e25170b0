/*
 * Adapts a string to IReadOnlyList<char> by handing the indexer, count and enumeration to the
 * string itself, without copying it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    /// <summary>Shows a string as a read-only list of its characters.</summary>
    internal sealed class StringListAdapter : IReadOnlyList<char>
    {
        private readonly string value;

        public StringListAdapter(string value)
        {
            this.value = value ?? throw new ArgumentNullException(nameof(value));
        }

        public char this[int index] => value[index];

        /// <summary>
        /// Counts UTF-16 code units, so a surrogate pair counts as two.
        /// </summary>
        public int Count => value.Length;

        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
