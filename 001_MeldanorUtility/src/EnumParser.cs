/*
 * Public parsing entry points that turn text into a TEnum by matching it against the names and
 * attribute strings cached for that enum type. Each overload narrows to the flag-based TryParse,
 * which hands the text to the per-type table from EnumStringsStatic and discards the failure
 * reason. The shorter overloads default to ignoring case, accepting ambiguous case-insensitive
 * matches and enabling every text source.
 */
namespace Meldanor.Utility
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    public static class EnumParser
    {
        /// <summary>
        /// Returns null instead of a bool on failure, so a failed parse stays distinguishable from
        /// a successful parse of a zero value.
        /// </summary>
        public static TEnum? TryParse<TEnum>(string? text) where TEnum : struct, Enum
        {
            return EnumParser.TryParse<TEnum>(text, true);
        }
        public static TEnum? TryParse<TEnum>(string? text, bool ignoreCase) where TEnum : struct, Enum
        {
            var success = EnumParser.TryParse<TEnum>(text, ignoreCase, true, out TEnum value);
            if (success)
            {
                return value;
            }
            return null;
        }

        public static bool TryParse<TEnum>(string? text, out TEnum value) where TEnum : struct, Enum
        {
            return EnumParser.TryParse(text, true, true, out value);
        }
        public static bool TryParse<TEnum>(string? text, bool ignoreCase, out TEnum value) where TEnum : struct, Enum
        {
            return EnumParser.TryParse(text, ignoreCase, true, out value);
        }
        public static bool TryParse<TEnum>(string? text, bool ignoreCase, bool allowAmbiguousCaseInsensitive, out TEnum value, bool useNames = true, bool useSerialized = true, bool useDescription = true, bool useDisplayName = true, bool useDisplayDesc = true, bool useDisplayShort = true, bool useParseIntegerFallback = true) where TEnum : struct, Enum
        {
            var enumStingsForType = EnumStringsStatic<TEnum>.Strings;
            var success = enumStingsForType.TryParse(text, ignoreCase, allowAmbiguousCaseInsensitive, out value, out _, useNames, useSerialized, useDescription, useDisplayName, useDisplayDesc, useDisplayShort, useParseIntegerFallback);
            return success;
        }
        /// <summary>
        /// Performs the same lookup as the overload above, but the sources come from one
        /// EnumTextSources value. Each flag, tested with Has, switches one source on or off.
        /// </summary>
        public static bool TryParse<TEnum>(string? text, bool ignoreCase, bool allowAmbiguousCaseInsensitive, out TEnum value, EnumTextSources useSources) where TEnum : struct, Enum
        {
            var enumStingsForType = EnumStringsStatic<TEnum>.Strings;
            var success = enumStingsForType.TryParse(text, ignoreCase, allowAmbiguousCaseInsensitive, out value, out _, useNames: useSources.Has(EnumTextSources.Name), useSerialized: useSources.Has(EnumTextSources.Serialized), useDescription: useSources.Has(EnumTextSources.Description), useDisplayName: useSources.Has(EnumTextSources.DisplayName), useDisplayDesc: useSources.Has(EnumTextSources.DisplayDesc), useDisplayShort: useSources.Has(EnumTextSources.DisplayShort), useParseIntegerFallback: useSources.Has(EnumTextSources.ParseInteger));
            return success;
        }
        /// <summary>
        /// Uses the same lenient defaults as the short TryParse overloads and returns defaultValue
        /// on any failure, so callers cannot tell a failed parse from text that names defaultValue.
        /// </summary>
        public static TEnum ParseOrDefault<TEnum>(string text, TEnum defaultValue) where TEnum : struct, Enum
        {
            var success = EnumParser.TryParse(text, true, true, out TEnum value);
            if (success)
            {
                return value;
            }
            return defaultValue;
        }
    }
}
