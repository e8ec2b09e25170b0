/*
 * Lookups on read-only dictionaries that return a fallback when the key is missing. Reference-type
 * values fall back to null, and value-type values fall back to a supplied default that is null
 * unless one is given. The overloads taking a nullable struct key unwrap it only when it has a
 * value, so a null key returns the fallback without reaching the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    public static class DictionaryGetExtensions
    {
        /// <nodoc />
        [return: MaybeNull]
        public static TValue GetValueOrNull<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> roDict, [AllowNull] TKey key) where TValue : class
        {
            if (roDict is null) throw new ArgumentNullException(nameof(roDict));

            // A null key returns null before TryGetValue is called, so the dictionary's own
            // handling of null keys is never reached.
            if (key is null)
                return default!;

            if (roDict.TryGetValue(key, out var actualValue))
                return actualValue;

            return default!;
        }

        /// <nodoc />
        [return: MaybeNull]
        public static TValue GetValueOrNull<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> roDict, TKey? nullableKey)
            where TKey : struct
            where TValue : class
        {
            if (roDict is null) throw new ArgumentNullException(nameof(roDict));

            if (nullableKey is { } key && roDict.TryGetValue(key, out var actualValue))
                return actualValue;

            return default!;
        }

        /// <nodoc />
        public static TValue? GetValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> roDict, TKey key, TValue? defaultValue = default)
            where TValue : struct
        {
            if (roDict is null) throw new ArgumentNullException(nameof(roDict));

            if (key is null)
                return defaultValue;

            // Example: with {1: 5} and a default of 0, key 1 gives 5 and key 2 gives 0; with no
            // default given, key 2 gives null.
            if (roDict.TryGetValue(key, out var actualValue))
                return actualValue;

            return defaultValue;
        }

        /// <nodoc />
        public static TValue? GetValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> roDict, TKey? nullableKey, TValue? defaultValue = default)
            where TKey : struct
            where TValue : struct
        {
            if (roDict is null) throw new ArgumentNullException(nameof(roDict));

            if (nullableKey is { } key && roDict.TryGetValue(key, out var actualValue))
                return actualValue;

            return defaultValue;
        }
    }
}
