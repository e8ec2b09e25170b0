/*
 * Builds the per-type table EnumStrings<TEnum> by reading the attribute strings of every enum
 * member into a SortedList keyed by value.
 */
namespace Meldanor.Utility
{
    using System;
    using System.Collections.Generic;

    internal static class EnumStrings
    {
        public static EnumStrings<TEnum> Create<TEnum>() where TEnum : struct, Enum
        {
            var enumType = typeof(TEnum);
            var names = EnumTraits<TEnum>.Names;
            var values = EnumTraits<TEnum>.Values;
            var stringsForValueDictionary = new SortedList<TEnum, EnumMemberStrings>(names.Count);
            // Names and Values are read at the same index, so they must list members in the same
            // order. When a value repeats, for example enum { A = 1, B = 1 }, the record for B is
            // created with A as its Next and replaces A in the list. This leaves the
            // latest-declared alias at the head of the chain.
            for (int i = 0; i < names.Count; i++)
            {
                var name = names[i];
                var value = values[i];
                var existingStringsForSameValue = stringsForValueDictionary.TryGetValue(value, out var alreadyStrings) ? alreadyStrings : null;
                var stringsForValue = EnumMemberStrings.FromEnumField(enumType, name, existingStringsForSameValue);
                if (alreadyStrings is not null)
                {
                    stringsForValueDictionary[value] = stringsForValue;
                }
                else
                {
                    stringsForValueDictionary.Add(value, stringsForValue);
                }
            }

            return new EnumStrings<TEnum>(stringsForValueDictionary, names.Count);
        }
    }
}
