/*
 * Lookup table from text to TEnum values, built once from a sequence of (text, value) pairs. It
 * keeps an ordinal case-sensitive list and an ordinal case-insensitive list side by side. It also
 * keeps a set of texts that map to different values when case is ignored. TryGetValue consults
 * these in that order and reports why a lookup failed through EnumParseFailureReason.
 */
namespace Meldanor.Utility
{
    using System;
    using System.Collections.Generic;
    using Meldanor.Utility;

    internal sealed class EnumValueStrings<TEnum> where TEnum : struct, Enum
    {
        private readonly SortedList<string, TEnum> cs;
        private readonly SortedList<string, TEnum> ci;
        private readonly HashSet<string>? ambiguousCI;
        /// <summary>
        /// Returns null instead of building a table when TryEnumerate reports false.
        /// </summary>
        public static EnumValueStrings<TEnum>? CreateOrNull(IEnumerable<(string text, TEnum value)> stringsAndValues, int nameCount, DuplicateNameHandling handling)
        {

            var success = stringsAndValues.TryEnumerate(out INonEmptyEnumerable<(string text, TEnum value)>? enumerator);
            if (success)
            {
                return new EnumValueStrings<TEnum>(enumerator, nameCount, handling);
            }
            return null;
        }

        private EnumValueStrings(IEnumerable<(string text, TEnum value)> enumerator, int nameCount, DuplicateNameHandling handling)
        {
            this.cs = new SortedList<string, TEnum>(nameCount, StringComparer.Ordinal);
            this.ci = new SortedList<string, TEnum>(nameCount, StringComparer.OrdinalIgnoreCase);
            var ambiguousCI = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Throw mode relies on SortedList.Add throwing ArgumentException for an exact
            // duplicate text. A case-only collision with a different value keeps the first value
            // and marks the text ambiguous. For example, "Red"=1 then "RED"=2 puts both in cs,
            // keeps "Red"=1 in ci and records "Red" as ambiguous.
            if (handling is DuplicateNameHandling.Throw)
            {
                foreach (var (name, value) in enumerator)
                {
                    this.cs.Add(name, value);
                    if (this.ci.TryGetValue(name, out var valueCI))
                    {
                        var sameValue = EnumTraits<TEnum>.Equals(value, valueCI);
                        if (!sameValue)
                        {
                            ambiguousCI.Add(name);
                        }
                    }
                    else
                    {
                        this.ci.Add(name, value);
                    }
                }
            }
            else if (handling is DuplicateNameHandling.Drop)
            {
                // Drop mode never throws for duplicates. An exact duplicate keeps its first value
                // and, if the values differ, is also marked ambiguous; repeats with the same value
                // are ignored.
                foreach (var (name, value) in enumerator)
                {
                    if (this.cs.TryGetValue(name, out var valueCS))
                    {
                        var sameValue = EnumTraits<TEnum>.Equals(value, valueCS);
                        if (!sameValue)
                        {
                            ambiguousCI.Add(name);
                        }
                    }
                    else
                    {
                        this.cs.Add(name, value);
                    }

                    if (this.ci.TryGetValue(name, out var valueCI))
                    {
                        var sameValue = EnumTraits<TEnum>.Equals(value, valueCI);
                        if (!sameValue)
                        {
                            ambiguousCI.Add(name);
                        }
                    }
                    else
                    {
                        this.ci.Add(name, value);
                    }
                }
            }
            else
            {
                throw EnumArgumentException.New(handling, nameof(handling));
            }

            // The set is kept only when non-empty, so IsAmbiguous can answer false without a hash
            // lookup in the common case.
            if (ambiguousCI.Count > 0)
            {
                this.ambiguousCI = ambiguousCI;
            }
        }

        /// <summary>
        /// An exact case-sensitive match always wins, even for an ambiguous text. Only null is
        /// rejected up front; an empty string goes through the lookups like any other text. With
        /// allowAmbiguousCaseInsensitive, "red" in the example above returns the first-added value
        /// 1.
        /// </summary>
        public bool TryGetValue(string? text, bool ignoreCase, bool allowAmbiguousCaseInsensitive, out TEnum value, out EnumParseFailureReason reason)
        {
            if(text is null)
            {
                value = default;
                reason = EnumParseFailureReason.NullOrEmptyArgument;
                return false;
            }
            else if(this.cs.TryGetValue(text, out value))
            {
                reason = EnumParseFailureReason.OKCaseSensitive;
                return true;
            }
            else if (ignoreCase && this.ci.TryGetValue(text, out value))
            {
                var ambiguous = this.IsAmbiguous(text);
                if (ambiguous)
                {
                    if (allowAmbiguousCaseInsensitive)
                    {
                        reason = EnumParseFailureReason.OKCaseInsensitive;
                        return true;
                    }
                    else
                    {
                        reason = EnumParseFailureReason.IsAmbiguous;
                        return false;
                    }
                }
                reason = EnumParseFailureReason.OKCaseInsensitive;
                return true;
            }
            else
            {
                // Reached on a miss or when ignoreCase is off. With ignoreCase false, "red"
                // reports IsAmbiguous rather than NotFound because the set compares without regard
                // to case.
                var ambiguous = this.IsAmbiguous(text);
                if(ambiguous)
                {
                    value = default!;
                    reason = EnumParseFailureReason.IsAmbiguous;
                    return false;
                }

                value = default!;
                reason = EnumParseFailureReason.NotFound;
                return false;
            }
        }

        /// <summary>
        /// Matches without regard to case, since the set uses OrdinalIgnoreCase.
        /// </summary>
        public bool IsAmbiguous(string text)
        {
            if(this.ambiguousCI is null)
            {
                return false;
            }

            var contains = this.ambiguousCI.Contains(text);
            return contains;
        }
    }
}
