using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    public static class DictionaryExtensions
    {
        public static TValue AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue valueToAdd, Func<TKey, TValue, TValue> updateValue)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
            if (updateValue == null) throw new ArgumentNullException(nameof(updateValue));

            if (dictionary.TryGetValue(key, out var foundValue))
            {
                return dictionary[key] = updateValue(key, foundValue);
            }

            dictionary.Add(key, valueToAdd);
            return valueToAdd;
        }

        public static TValue AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> addValueFactory, Func<TKey, TValue, TValue> updateValue)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
            if (addValueFactory == null) throw new ArgumentNullException(nameof(addValueFactory));
            if (updateValue == null) throw new ArgumentNullException(nameof(updateValue));

            if (dictionary.TryGetValue(key, out var foundValue))
            {
                return dictionary[key] = updateValue(key, foundValue);
            }

            var valueToAdd = addValueFactory(key);
            dictionary.Add(key, valueToAdd);
            return valueToAdd;
        }

        /// <summary>
        /// Gets a value in the dictionary or adds a new one to the dictionary.
        /// </summary>
        /// <param name="dictionary">The dictionary to operate on.</param>
        /// <param name="key">The key to look up.</param>
        /// <param name="newValue">The value to add if the key is not present in the dictionary.</param>
        /// <returns>The value stored in the dictionary (either one already present or <paramref name="newValue" /> if added).</returns>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue newValue)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            if (dictionary.TryGetValue(key, out var actualValueFromDict))
                return actualValueFromDict;

            dictionary[key] = newValue;
            return newValue;
        }

        /// <summary>
        /// Gets a value in the dictionary or <paramref name="valueFactory" /> to create a new one, which gets added to the dictionary.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueFactory)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
            if (valueFactory == null) throw new ArgumentNullException(nameof(valueFactory));

            if (dictionary.TryGetValue(key, out var actualValueFromDict))
                return actualValueFromDict;

            var valueNotFromDict = valueFactory(key);
            dictionary[key] = valueNotFromDict;
            return valueNotFromDict;
        }

        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue newValue)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            if (dictionary.ContainsKey(key))
                return false;

            dictionary[key] = newValue;
            return true;
        }

        /// <summary>
        /// Gets the value for the given key while removing the entry from the list.
        /// </summary>
        /// <param name="dictionary">The dictionary to operate on.</param>
        /// <param name="key">The key to look up.</param>
        /// <param name="removedValue">The found value.</param>
        public static bool TryRemove<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, [MaybeNull] out TValue removedValue)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            if (dictionary.TryGetValue(key, out removedValue))
            {
                return dictionary.Remove(key);
            }

            removedValue = default!;
            return false;
        }


        public static bool TryUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue newValue)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            if (dictionary.TryGetValue(key, out _))
            {
                dictionary[key] = newValue;
                return true;
            }

            return false;
        }

        /// <nodoc />
        /// <param name="dictionary">The dictionary to operate on.</param>
        /// <param name="key">The key to update.</param>
        /// <param name="valueFactory">The function to calculate a new value (can be the same as the old one).</param>
        public static bool TryUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue, TValue> valueFactory)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
            if (valueFactory == null) throw new ArgumentNullException(nameof(valueFactory));

            if (dictionary.TryGetValue(key, out var actualValue))
            {
                dictionary[key] = valueFactory(actualValue);
                return true;
            }

            return false;
        }

        /// <nodoc />
        public static bool TryUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            Func<TKey, TValue, TValue> valueFactory)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
            if (valueFactory == null) throw new ArgumentNullException(nameof(valueFactory));

            if (dictionary.TryGetValue(key, out var actualValue))
            {
                dictionary[key] = valueFactory(key, actualValue);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts <see cref="KeyValuePair{TKey,TValue}" />s
        /// to <see cref="ValueTuple{T1,T2}" />s.
        /// </summary>
        public static IEnumerable<(TKey, TValue)> AsValueTuples<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> dictionary)
        {
            if (dictionary is null) throw new ArgumentNullException(nameof(dictionary));
            foreach (var keyValuePair in dictionary)
            {
                yield return (keyValuePair.Key, keyValuePair.Value);
            }
        }

        [Obsolete("(Not obsolete, just a naming hint) Use " + nameof(AsValueTuples) + " instead.", error: true)]
        public static IEnumerable<(TKey, TValue)> ToValueTuples<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> _)
        {
            throw new NotSupportedException("This method exists as a hint.");
        }

        /// <summary>
        /// All or nothing version of <see cref="IReadOnlyDictionary{TKey,TValue}.TryGetValue"/>.
        /// </summary>
        public static bool TryGetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dict,
            TKey key0, [MaybeNullWhen(false)] out TValue value0,
            TKey key1, [MaybeNullWhen(false)] out TValue value1)
        {
            if (dict is null) throw new ArgumentNullException(nameof(dict));
            return dict.TryGetValue(key0, out value0) &
                   dict.TryGetValue(key1, out value1);
        }

        /// <summary>
        /// All or nothing version of <see cref="IReadOnlyDictionary{TKey,TValue}.TryGetValue"/>.
        /// </summary>
        public static bool TryGetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dict,
            TKey key0, [MaybeNullWhen(false)] out TValue value0,
            TKey key1, [MaybeNullWhen(false)] out TValue value1,
            TKey key2, [MaybeNullWhen(false)] out TValue value2)
        {
            if (dict is null) throw new ArgumentNullException(nameof(dict));
            return dict.TryGetValue(key0, out value0) &
                   dict.TryGetValue(key1, out value1) &
                   dict.TryGetValue(key2, out value2);
        }

        /// <summary>
        /// All or nothing version of <see cref="IReadOnlyDictionary{TKey,TValue}.TryGetValue"/>.
        /// </summary>
        public static bool TryGetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dict,
            TKey key0, [MaybeNullWhen(false)] out TValue value0,
            TKey key1, [MaybeNullWhen(false)] out TValue value1,
            TKey key2, [MaybeNullWhen(false)] out TValue value2,
            TKey key3, [MaybeNullWhen(false)] out TValue value3)
        {
            if (dict is null) throw new ArgumentNullException(nameof(dict));
            return dict.TryGetValue(key0, out value0) &
                   dict.TryGetValue(key1, out value1) &
                   dict.TryGetValue(key2, out value2) &
                   dict.TryGetValue(key3, out value3);
        }

        /// <summary>
        /// All or nothing version of <see cref="IReadOnlyDictionary{TKey,TValue}.TryGetValue"/>.
        /// </summary>
        public static bool TryGetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dict,
            TKey key0, [MaybeNullWhen(false)] out TValue value0,
            TKey key1, [MaybeNullWhen(false)] out TValue value1,
            TKey key2, [MaybeNullWhen(false)] out TValue value2,
            TKey key3, [MaybeNullWhen(false)] out TValue value3,
            TKey key4, [MaybeNullWhen(false)] out TValue value4)
        {
            if (dict is null) throw new ArgumentNullException(nameof(dict));
            return dict.TryGetValue(key0, out value0) &
                   dict.TryGetValue(key1, out value1) &
                   dict.TryGetValue(key2, out value2) &
                   dict.TryGetValue(key3, out value3) &
                   dict.TryGetValue(key4, out value4);
        }
    }
}
