/*
 * Reads the strings stored for one enum value from the per-type cache in EnumStringsStatic: its
 * name, display strings, description and serialized form. Each value maps to a chain of
 * EnumMemberStrings, one per alias sharing that number. Most lookups walk the chain from the head
 * and return the first usable entry, so an alias declared later wins when both carry a string.
 */
namespace Meldanor.Utility
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using static System.Diagnostics.Debug;

    public static class EnumText
    {
        /// <summary>
        /// Returns only the head record's name, which is the last-declared alias for that value.
        /// </summary>
        public static bool TryGetName<TEnum>(TEnum value, [NotNullWhen(true)] out string? name) where TEnum : struct, Enum
        {
            var success = EnumStringsStatic<TEnum>.TryGet(value, out var stringsForValue);
            if (success)
            {
                name = stringsForValue.Name;
                Assert(name is object);
                return name.IsSet();
            }
            name = null;
            return false;
        }

        /// <summary>
        /// Treats null, empty and whitespace-only strings as missing, so a blank attribute on one
        /// alias lets the walk continue to the next alias.
        /// </summary>
        private static bool TryGetEnumMemberString<TEnum>(TEnum value, Func<EnumMemberStrings, string?> func, [NotNullWhen(true)] out string? output) where TEnum : struct, Enum
        {
            var success = EnumText.TryGetEnumMember(value, func, v => !string.IsNullOrWhiteSpace(v), out output);
            return success;
        }

        /// <summary>
        /// Adapts the nullable-int walk to a plain int out value. The Value access rests on
        /// validate having accepted only results that have a value.
        /// </summary>
        private static bool TryGetEnumMemberInt32<TEnum>(TEnum value, Func<EnumMemberStrings, int?> func, out int output) where TEnum : struct, Enum
        {
            var success = EnumText.TryGetEnumMember(value, func, v => v.HasValue, out int? outputNullable);
            if (success)
            {
                output = outputNullable!.Value;
                return true;
            }
            output = default;
            return false;
        }

        /// <summary>
        /// Shared walker that applies func to each record from the head along Next and stops at the
        /// first result that passes validate. When nothing passes, output keeps the result from the
        /// last record visited, or default when the value has no entry at all, and the method
        /// returns false.
        /// </summary>
        private static bool TryGetEnumMember<TEnum, TValue>(TEnum value, Func<EnumMemberStrings, TValue> func, Func<TValue, bool> validate, [MaybeNull] out TValue output) where TEnum : struct, Enum
        {
            output = default!;
            var success = EnumStringsStatic<TEnum>.TryGet(value, out var stringsForValue);
            if (success)
            {
                var stringsFromField = stringsForValue!;
                while (stringsFromField is not null)
                {
                    output = func(stringsFromField);
                    var isValid = validate(output);
                    if (isValid)
                        return true;

                    stringsFromField = stringsFromField.Next;
                }
            }
            return false;

        }

        public static bool TryGetDisplayName<TEnum>(TEnum value, [NotNullWhen(true)] out string? displayName) where TEnum : struct, Enum
        {
            var success = EnumText.TryGetEnumMemberString(value, static e => e.DisplayName, out displayName);
            return success;
        }

        public static bool TryGetDisplayShortName<TEnum>(TEnum value, [NotNullWhen(true)] out string? shortName) where TEnum : struct, Enum
        {
            var success = EnumText.TryGetEnumMemberString(value, static e => e.DisplayShortName, out shortName);
            return success;
        }

        public static bool TryGetDisplayPrompt<TEnum>(TEnum value, [NotNullWhen(true)] out string? prompt) where TEnum : struct, Enum
        {
            var success = EnumText.TryGetEnumMemberString(value, static e => e.DisplayPrompt, out prompt);
            return success;
        }

        /// <summary>
        /// DisplayOrder is null when no Display attribute sets an order, so such a value returns
        /// false with order 0.
        /// </summary>
        public static bool TryGetDisplayOrder<TEnum>(TEnum value, out int order) where TEnum : struct, Enum
        {
            var success = EnumText.TryGetEnumMemberInt32(value, static e => e.DisplayOrder, out order);
            return success;
        }

        public static bool TryGetDisplayDescription<TEnum>(TEnum value, [NotNullWhen(true)] out string? displayDescription) where TEnum : struct, Enum
        {
            var success = EnumText.TryGetEnumMemberString(value, static e => e.DisplayDescription, out displayDescription);
            return success;
        }

        /// <summary>
        /// Reports true when any alias for the value is obsolete, not only the head, and returns
        /// that alias's message, which may be an empty string.
        /// </summary>
        public static bool IsObsolete<TEnum>(TEnum value, [NotNullWhen(true)] out string? message) where TEnum : struct, Enum
        {
            var success = EnumStringsStatic<TEnum>.TryGet(value, out var stringsForValue);
            if (success)
            {
                var stringsFromField = stringsForValue!;

                while (stringsFromField is not null)
                {
                    if (stringsFromField.IsObsolete)
                    {
                        message = stringsFromField.ObsoleteMessage;
                        return true;
                    }

                    stringsFromField = stringsFromField.Next;
                }
            }

            message = null;
            return false;
        }

        /// <summary>
        /// Tries Description first, then the Display description, then ToString, so with
        /// fallbackToString set the method cannot return false. For a non-flags value with no
        /// matching member, ToString gives the number, for example "5".
        /// </summary>
        public static bool TryGetDescription<TEnum>(TEnum value, [NotNullWhen(true)] out string? description, bool tryDisplayDescription = true, bool fallbackToString = true) where TEnum : struct, Enum
        {
            var success = EnumText.TryGetEnumMemberString(value, static e => e.Description, out description);
            if (success)
                return true;

            if (tryDisplayDescription)
            {
                success = EnumText.TryGetEnumMemberString(value, static e => e.DisplayDescription, out description);
                if (success)
                    return true;
            }

            if (fallbackToString)
            {
                description = value.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first Serialized string along the chain that passes IsSet; otherwise it can
        /// fall back to ToString, as TryGetDescription does. The out value is null only when the
        /// method returns false.
        /// </summary>
        public static bool TryGetSerialized<TEnum>(TEnum value, bool fallbackToString, [NotNullWhen(true)] out string? serialized) where TEnum : struct, Enum
        {
            var success = EnumStringsStatic<TEnum>.TryGet(value, out var stringsForValue);
            if (success)
            {
                var stringsFromField = stringsForValue!;

                while (stringsFromField is not null)
                {
                    if (stringsFromField.Serialized.IsSet())
                    {
                        serialized = stringsFromField.Serialized;
                        return true;
                    }

                    stringsFromField = stringsFromField.Next;
                }
            }


            if (fallbackToString)
            {
                serialized = value.ToString();
                return true;
            }

            serialized = null;
            return false;
        }
    }
}
