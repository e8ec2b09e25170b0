/*
 * Holds every string form of each member of one enum type and parses text back to a value. The
 * constructor walks a sorted map from values to linked EnumMemberStrings chains. From it, it
 * builds one EnumValueStrings lookup per kind of string: names, serialized forms, descriptions,
 * display names, display descriptions and short names. TryParse tries those lookups in that fixed
 * order and then, optionally, an integer parse. EnumStringsStatic builds one instance per enum
 * type on first use and exposes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    internal sealed class EnumStrings<TEnum> where TEnum : struct, Enum
    {
        /// <summary>
        /// Keyed by enum value, so GetStringsAndValues visits values in ascending order.
        /// </summary>
        private readonly SortedList<TEnum, EnumMemberStrings> entries;
        /// <summary>
        /// Always non-null after construction; the other lookups may be null, and TryParse checks
        /// them for null.
        /// </summary>
        private readonly EnumValueStrings<TEnum> names;
        private readonly EnumValueStrings<TEnum> serialized;
        private readonly EnumValueStrings<TEnum> description;
        private readonly EnumValueStrings<TEnum> displayName;
        private readonly EnumValueStrings<TEnum> displayDesc;
        private readonly EnumValueStrings<TEnum> displayShort;

        public IReadOnlyDictionary<TEnum, EnumMemberStrings> Entries => entries;

        /// <summary>
        /// Flattens the map into (string, value) pairs. For each value it follows the Next chain,
        /// so a member with several string records yields one pair per record whose selected string
        /// is non-null. Example: a value v whose chain holds records named "A" and "B" yields ("A",
        /// v) then ("B", v).
        /// </summary>
        private static IEnumerable<(string?, TEnum)> GetStringsAndValues(SortedList<TEnum, EnumMemberStrings> entries,
                                                                         Func<EnumMemberStrings, string?> selector)
        {
            foreach (KeyValuePair<TEnum, EnumMemberStrings> kvp in entries)
            {
                EnumMemberStrings memberStrings = kvp.Value;

                while (memberStrings != null)
                {
                    string? s = selector(memberStrings);
                    if (s != null)
                    {
                        yield return (s, kvp.Key);
                    }

                    memberStrings = memberStrings.Next;
                }
            }
        }

        public EnumStrings(SortedList<TEnum, EnumMemberStrings> entries, int nameCount)
        {
            if (entries == null)
            {
                throw new ArgumentNullException(nameof(entries));
            }

            this.entries = entries;
            // Names use DuplicateNameHandling.Throw while every other kind uses Drop. A clash
            // among names therefore stops construction, but a clash among, say, descriptions does
            // not.
            var e = EnumValueStrings<TEnum>.CreateOrNull(GetStringsAndValues(entries, s => s.Name), nameCount,
                                                         DuplicateNameHandling.Throw);

            // Names are required; any other kind may end up null.
            if (e == null)
            {
                throw new InvalidOperationException("Enum names string collection is null.");
            }

            names = e;
            serialized = EnumValueStrings<TEnum>.CreateOrNull(GetStringsAndValues(entries, s => s.Serialized), nameCount,
                                                              DuplicateNameHandling.Drop);

            description = EnumValueStrings<TEnum>.CreateOrNull(GetStringsAndValues(entries, s => s.Description),
                                                               nameCount,
                                                               DuplicateNameHandling.Drop);

            displayName = EnumValueStrings<TEnum>.CreateOrNull(GetStringsAndValues(entries, s => s.DisplayName),
                                                               nameCount,
                                                               DuplicateNameHandling.Drop);

            displayDesc = EnumValueStrings<TEnum>.CreateOrNull(
                GetStringsAndValues(entries, s => s.DisplayDescription), nameCount,
                DuplicateNameHandling.Drop);

            displayShort = EnumValueStrings<TEnum>.CreateOrNull(GetStringsAndValues(entries, s => s.DisplayShortName),
                                                                nameCount,
                                                                DuplicateNameHandling.Drop);
        }

        /// <summary>
        /// Returns on the first source that matches, so a string present in both names and
        /// descriptions resolves through names. Each failed lookup overwrites reason1, so on
        /// failure the reported reason comes from the last source actually tried.
        /// </summary>
        public bool TryParse(string text,
                             bool ignoreCase,
                             bool allowAmbiguousCaseInsensitive,
                             out TEnum value,
                             out EnumParseFailureReason reason,
                             bool useNames = true,
                             bool useSerialized = true,
                             bool useDescription = true,
                             bool useDisplayName = true,
                             bool useDisplayDesc = true,
                             bool useDisplayShort = true,
                             bool useParseIntegerFallback = true)
        {
            if (text == null)
            {
                value = default;
                reason = EnumParseFailureReason.NullOrEmptyArgument;
                return false;
            }

            // Stays NoSourceSpecified only if no lookup ran, for example when every use flag is
            // false, or when names are disabled and every optional lookup is null.
            EnumParseFailureReason reason1 = EnumParseFailureReason.NoSourceSpecified;

            if (useNames && names.TryGetValue(text, ignoreCase, allowAmbiguousCaseInsensitive, out value, out reason1))
            {
                reason = reason1;
                return true;
            }

            if (useSerialized && serialized != null &&
                serialized.TryGetValue(text, ignoreCase, allowAmbiguousCaseInsensitive, out value, out reason1))
            {
                reason = reason1;
                return true;
            }

            if (useDescription && description != null &&
                description.TryGetValue(text, ignoreCase, allowAmbiguousCaseInsensitive, out value, out reason1))
            {
                reason = reason1;
                return true;
            }

            if (useDisplayName && displayName != null &&
                displayName.TryGetValue(text, ignoreCase, allowAmbiguousCaseInsensitive, out value, out reason1))
            {
                reason = reason1;
                return true;
            }

            if (useDisplayDesc && displayDesc != null &&
                displayDesc.TryGetValue(text, ignoreCase, allowAmbiguousCaseInsensitive, out value, out reason1))
            {
                reason = reason1;
                return true;
            }

            if (useDisplayShort && displayShort != null &&
                displayShort.TryGetValue(text, ignoreCase, allowAmbiguousCaseInsensitive, out value, out reason1))
            {
                reason = reason1;
                return true;
            }

            // A number from Parse.NullableInt64DecOrHexInv is accepted only when EnumTraits
            // reports it as defined; an undefined number falls through to failure.
            if (useParseIntegerFallback)
            {
                var i64 = Parse.NullableInt64DecOrHexInv(text);
                if (i64 != null && EnumTraits<TEnum>.IsDefined(i64.Value))
                {
                    value = EnumTraits<TEnum>.FromInt64(i64.Value);
                    reason = EnumParseFailureReason.OKInteger;
                    return true;
                }
            }

            // A failed lookup may have written into value, so it is reset to default here.
            value = default;
            reason = reason1;
            // When nothing was tried, the caller gets NotFound rather than NoSourceSpecified.
            if (reason == EnumParseFailureReason.NoSourceSpecified)
            {
                reason = EnumParseFailureReason.NotFound;
            }

            return false;
        }
    }

    internal static class EnumStringsStatic<TEnum> where TEnum : struct, Enum
    {
        /// <summary>
        /// Built once per enum type, when this class is first used.
        /// </summary>
        private static readonly EnumStrings<TEnum> _strings = EnumStrings.Create<TEnum>();

        public static EnumStrings<TEnum> Strings
        {
            get => _strings;
        }

        /// <summary>
        /// Looks up the member strings by exact value; returns false for values that are not keys
        /// in Entries.
        /// </summary>
        public static bool TryGet(TEnum value, [NotNullWhen(true)] out EnumMemberStrings? strings)
            => _strings.Entries.TryGetValue(value, out strings);
    }
}
