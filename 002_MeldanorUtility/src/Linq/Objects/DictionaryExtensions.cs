/*
 * Extension methods that read or change an IDictionary in place, each doing one TryGetValue lookup
 * followed by at most one indexer write. They cover grouping values into per-key lists, updating
 * with a seed value, creating entries on first use, and lookups that fall back to a default
 * without inserting.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.Linq.Objects
{
	public static class DictionaryExtensions
	{
		/// <summary>
		/// The first value for a key creates and stores its List, and later values append to that
		/// same stored list.
		/// </summary>
		public static void AddToInnerList<TDictionary, TKey, TChild>(this TDictionary dictionary, TKey key, TChild childValue)
			where TDictionary :  IDictionary<TKey, List<TChild>>
		{
			if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
			if (!dictionary.TryGetValue(key, out var childCollection))
				dictionary[key] = childCollection = new List<TChild>();
			childCollection.Add(childValue);
		}
		
		/// <summary>
		/// A missing key stores defaultValue as is, without calling updateValue, while an existing
		/// value is replaced by updateValue(old). Counting with Update(k, 1, v =&gt; v + 1) stores
		/// 1 and then 2. The dictionary is returned so that calls can be chained.
		/// </summary>
		public static TDictionary Update<TDictionary, TKey, TValue>(this TDictionary dictionary, TKey key, TValue defaultValue, Func<TValue, TValue> updateValue)
			where TDictionary :  IDictionary<TKey, TValue>
		{
			if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
			if (updateValue == null) throw new ArgumentNullException(nameof(updateValue));
			
			if (dictionary.TryGetValue(key, out var value))
				dictionary[key] = updateValue(value);
			else
				dictionary[key] = defaultValue;
			
			return dictionary;
		}
		
		/// <summary>
		/// Works like the overload above, except that updateValue also receives the key.
		/// </summary>
		public static TDictionary Update<TDictionary, TKey, TValue>(this TDictionary dictionary, TKey key, TValue defaultValue, Func<TKey, TValue, TValue> updateValue)
			where TDictionary :  IDictionary<TKey, TValue>
		{
			if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
			if (updateValue == null) throw new ArgumentNullException(nameof(updateValue));
			
			if (dictionary.TryGetValue(key, out var value))
				dictionary[key] = updateValue(key, value);
			else
				dictionary[key] = defaultValue;
			
			return dictionary;
		}
		
		/// <summary>
		/// getDefaultValue runs only on a miss and its result is stored, so later calls return the
		/// stored value without calling the factory again.
		/// </summary>
		public static TValue GetOrSetValue<TDictionary, TKey, TValue>(this TDictionary dictionary, TKey key, Func<TKey, TValue> getDefaultValue)
			where TDictionary :  IDictionary<TKey, TValue>
		{
			if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
			if (getDefaultValue == null) throw new ArgumentNullException(nameof(getDefaultValue));
			
			if (!dictionary.TryGetValue(key, out var value))
				dictionary[key] = value = getDefaultValue(key);
			
			return value;
		}
		
		/// <summary>
		/// TValue cannot be inferred from the arguments, so callers must write all three type
		/// arguments.
		/// </summary>
		public static TValue GetValueOrDefault<TDictionary, TKey, TValue>(this TDictionary dictionary, TKey key)
			where TDictionary :  IDictionary<TKey, TValue> =>
			GetValueOrDefault<TDictionary, TKey, TValue>(dictionary, key, default(TValue));
		
		public static TValue GetValueOrDefault<TDictionary, TKey, TValue>(this TDictionary dictionary, TKey key, TValue defaultValue)
			where TDictionary :  IDictionary<TKey, TValue> =>
			dictionary == null
				? throw new ArgumentNullException(nameof(dictionary))
				: dictionary.TryGetValue(key, out var value)
					? value
					: defaultValue;
	}
}
