/*
 * Extension methods for dictionaries whose values are collections, so one key maps to many values.
 * Add finds the key's collection, or creates one through new() or a factory, then appends the item
 * and stores any new collection back. GetAll and GetAllTuples lazily flatten such a dictionary
 * into one pair or tuple per inner element, in the dictionary's own key order. GetValuesOrEmpty
 * returns the key's collection, or a shared empty array when the key is null or absent, so callers
 * can enumerate the result without checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
	public static class MultiValueDictionaryExtensions
	{
		/// <summary>
		/// <para><b>Add a value to a multi-value dictionary, matching .NET framework 4.7.2 implementations</b></para>
		/// <para>Unlike other <c>.Add</c> methods provided by dictionary extensions, that either replace by design (<c>.Set</c>) or throw on key conflict (<c>.TryAdd</c>), this will fetch or insert ICollection&lt;TValue&gt; for key and add value.</para>
		/// </summary>
		public static void Add<TKey, TValues, TValue>(this IDictionary<TKey,TValues> dict, TKey key, TValue item) where TValues : ICollection<TValue>, new()
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			// When the key exists, the item goes into the collection already stored and nothing is
			// written back. For example, {"a": [1]} then Add("a", 2) gives {"a": [1, 2]}. With a
			// HashSet as TValues, an item already present leaves the set unchanged.
			if (dict.TryGetValue(key, out var values))
			{
				values.Add(item);
			}
			else
			{
				// A missing key gets a fresh collection from the new() constraint, and the item is
				// added before the indexer stores it, so a key created here holds at least that
				// one item.
				values = new TValues();
				values.Add(item);
				dict[key] = values;
			}
		}

		/// <inheritdoc cref="Add{TKey,TValues,TValue}(System.Collections.Generic.IDictionary{TKey,TValues},TKey,TValue)"/>
		public static void Add<TKey, TValues, TValue>(this IDictionary<TKey, TValues> dict, TKey key, TValue item, Func<TValues> factory) where TValues : ICollection<TValue>
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));
			// factory is checked up front, even when the key turns out to exist and factory is
			// never called.
			if (factory == null) throw new ArgumentNullException(nameof(factory));

			if (dict.TryGetValue(key, out var values))
			{
				values.Add(item);
			}
			else
			{
				// Called once per missing key, and whatever instance it returns becomes that key's
				// collection.
				values = factory();
				values.Add(item);
				dict[key] = values;
			}
		}

		public static IEnumerable<KeyValuePair<TKey, TValue>> GetAll<TKey, TValues, TValue>(this IReadOnlyDictionary<TKey, TValues> dict) where TValues : IEnumerable<TValue>
		{
			// This is an iterator, so the null check runs only when enumeration starts, not when
			// GetAll is called.
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			foreach (var key in dict.Keys)
			{
				// One dict[key] lookup per key. A key with an empty collection yields nothing, so
				// {"a": [1, 2], "b": []} yields (a, 1) and (a, 2).
				foreach (var value in dict[key])
				{
					yield return new KeyValuePair<TKey, TValue>(key, value);
				}
			}
		}

		/// <summary>
		/// Same flattening as GetAll, but each element comes out as a named (key, value) tuple
		/// instead of a KeyValuePair.
		/// </summary>
		public static IEnumerable<(TKey key, TValue value)> GetAllTuples<TKey, TValues, TValue>(this IReadOnlyDictionary<TKey, TValues> dict) where TValues : IEnumerable<TValue>
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			foreach (var key in dict.Keys)
			{
				foreach (var value in dict[key])
				{
					yield return (key, value);
				}
			}
		}

		/// <summary>
		/// For collections of 2-tuples, each inner tuple is spread into the result, so key k
		/// holding [(1, "x")] yields (k, 1, "x").
		/// </summary>
		public static IEnumerable<(TKey key, T1 t1, T2 t2)> GetAllTuples<TKey, TValues, T1, T2>(this IReadOnlyDictionary<TKey, TValues> dict) where TValues : IEnumerable<(T1 t1, T2 t2)>
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			foreach (var key in dict.Keys)
			{
				foreach (var value in dict[key])
				{
					yield return (key, value.t1, value.t2);
				}
			}
		}

		/// <summary>
		/// Same as the two-element form, widened to three elements per inner tuple.
		/// </summary>
		public static IEnumerable<(TKey key, T1 t1, T2 t2, T3 t3)> GetAllTuples<TKey, TValues, T1, T2, T3>(this IReadOnlyDictionary<TKey, TValues> dict) where TValues : IEnumerable<(T1 t1, T2 t2, T3 t3)>
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));
			foreach (var key in dict.Keys)
			{
				foreach (var value in dict[key])
				{
					yield return (key, value.t1, value.t2, value.t3);
				}
			}
		}

		/// <summary>
		/// Same again, with four elements per inner tuple.
		/// </summary>
		public static IEnumerable<(TKey key, T1 t1, T2 t2, T3 t3, T4 t4)> GetAllTuples<TKey, TValues, T1, T2, T3, T4>(this IReadOnlyDictionary<TKey, TValues> dict) where TValues : IEnumerable<(T1 t1, T2 t2, T3 t3, T4 t4)>
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			foreach (var key in dict.Keys)
			{
				foreach (var value in dict[key])
				{
					yield return (key, value.t1, value.t2, value.t3, value.t4);
				}
			}
		}

		// Compile-time convenience for any collection type?
		public static IEnumerable<KeyValuePair<TKey, TValue>> GetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue[]> dict) => GetAllImpl<TKey, TValue[], TValue>(dict);
		/// <summary>
		/// Each overload fixes the collection type, so C# can infer TKey and TValue from the
		/// dictionary argument alone. Inference does not use the where constraint of the
		/// three-parameter GetAll, which needs explicit type arguments.
		/// </summary>
		public static IEnumerable<KeyValuePair<TKey, TValue>> GetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, List<TValue>> dict) => GetAllImpl<TKey, List<TValue>, TValue>(dict);
		public static IEnumerable<KeyValuePair<TKey, TValue>> GetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, HashSet<TValue>> dict) => GetAllImpl<TKey, HashSet<TValue>, TValue>(dict);
		public static IEnumerable<KeyValuePair<TKey, TValue>> GetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, IReadOnlySet2<TValue>> dict) => GetAllImpl<TKey, IReadOnlySet2<TValue>, TValue>(dict);
		public static IEnumerable<KeyValuePair<TKey, TValue>> GetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, IReadOnlyList<TValue>> dict) => GetAllImpl<TKey, IReadOnlyList<TValue>, TValue>(dict);
		public static IEnumerable<KeyValuePair<TKey, TValue>> GetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>> dict) => GetAllImpl<TKey, IReadOnlyCollection<TValue>, TValue>(dict);
		public static IEnumerable<KeyValuePair<TKey, TValue>> GetAll<TKey, TValue>(this IReadOnlyDictionary<TKey, IEnumerable<TValue>> dict) => GetAllImpl<TKey, IEnumerable<TValue>, TValue>(dict);

		/// <summary>
		/// Shared body for the fixed-type GetAll overloads; as with the others, its null check
		/// waits for the first MoveNext.
		/// </summary>
		private static IEnumerable<KeyValuePair<TKey, TValue>> GetAllImpl<TKey, TValues, TValue>(this IReadOnlyDictionary<TKey, TValues> dict) where TValues : IEnumerable<TValue>
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			foreach (var key in dict.Keys)
			{
				foreach (var value in dict[key])
				{
					yield return new KeyValuePair<TKey, TValue>(key, value);
				}
			}
		}

		/// <summary>
		/// TEnumerable must be a reference type so a stored collection can be compared to null.
		/// TItem appears only in the constraint, so callers name all three type arguments.
		/// </summary>
		public static IEnumerable<TItem> GetValuesOrEmpty<TKey, TItem, TEnumerable>(this IReadOnlyDictionary<TKey, TEnumerable> dict, [AllowNull] TKey keyForEnumerable)
			where TEnumerable : class, IEnumerable<TItem>
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			// A null key skips the lookup, since Dictionary<TKey, TValue> throws on a null key. A
			// stored null collection counts as missing, so a null key, an absent key or a key
			// mapped to null all return an empty array.
			if (keyForEnumerable != null && dict.TryGetValue(keyForEnumerable, out var enumerable) && enumerable != null)
				return enumerable;

			// Array.Empty hands back a cached array, so the empty result allocates nothing.
			return Array.Empty<TItem>();
		}

		// Special implementations to match other default() behavior, avoiding ambiguous overloads for easier use
		public static TItem[] GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, TItem[]> dict, [AllowNull] TKey key)
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			// As in the generic form, a null array stored under the key also falls back to the
			// empty array.
			if (key != null && dict.TryGetValue(key, out var value) && value != null)
				return value;

			return Array.Empty<TItem>();
		}

		/// <summary>
		/// Both List and the empty array implement IReadOnlyList&lt;TItem&gt;, so either branch
		/// fits the one return type.
		/// </summary>
		public static IReadOnlyList<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, List<TItem>> dict, [AllowNull] TKey key)
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (key != null && dict.TryGetValue(key, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		/// <summary>
		/// HashSet and the empty array meet at IReadOnlyCollection&lt;TItem&gt;, an interface both
		/// implement.
		/// </summary>
		public static IReadOnlyCollection<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, HashSet<TItem>> dict, [AllowNull] TKey key)
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (key != null && dict.TryGetValue(key, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		public static IReadOnlyCollection<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, IReadOnlySet2<TItem>> dict, [AllowNull] TKey key)
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (key != null && dict.TryGetValue(key, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		public static IReadOnlyList<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, IReadOnlyList<TItem>> dict, [AllowNull] TKey key)
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (key != null && dict.TryGetValue(key, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		public static IReadOnlyCollection<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, IReadOnlyCollection<TItem>> dict, [AllowNull] TKey key)
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (key != null && dict.TryGetValue(key, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		public static IEnumerable<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, IEnumerable<TItem>> dict, [AllowNull] TKey key)
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (key != null && dict.TryGetValue(key, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		/// <summary>
		/// For value-type keys a TKey? parameter takes the place of [AllowNull]: a key without a
		/// value returns the empty array.
		/// </summary>
		public static TItem[] GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, TItem[]> dict, TKey? nullableKey)
			where TKey : struct
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			// The != null test on a Nullable checks HasValue, so .Value is read only when present
			// and cannot throw.
			if (nullableKey != null && dict.TryGetValue(nullableKey.Value, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		/// <summary>
		/// Same as the TKey? array overload, with the list returned as IReadOnlyList&lt;TItem&gt;.
		/// </summary>
		public static IReadOnlyList<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, List<TItem>> dict, TKey? nullableKey)
			where TKey : struct
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (nullableKey != null && dict.TryGetValue(nullableKey.Value, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		/// <summary>
		/// Same pattern for HashSet values, returned as IReadOnlyCollection&lt;TItem&gt;.
		/// </summary>
		public static IReadOnlyCollection<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, HashSet<TItem>> dict, TKey? nullableKey)
			where TKey : struct
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (nullableKey != null && dict.TryGetValue(nullableKey.Value, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		public static IReadOnlyCollection<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, IReadOnlySet2<TItem>> dict, TKey? nullableKey)
			where TKey : struct
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (nullableKey != null && dict.TryGetValue(nullableKey.Value, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		/// <summary>
		/// Same pattern for IReadOnlyList values.
		/// </summary>
		public static IReadOnlyList<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, IReadOnlyList<TItem>> dict, TKey? nullableKey)
			where TKey : struct
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (nullableKey != null && dict.TryGetValue(nullableKey.Value, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		public static IReadOnlyCollection<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, IReadOnlyCollection<TItem>> dict, TKey? nullableKey)
			where TKey : struct
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (nullableKey != null && dict.TryGetValue(nullableKey.Value, out var value))
				return value;

			return Array.Empty<TItem>();
		}

		/// <summary>
		/// The stored sequence is returned as is, not copied, so later changes to it show through
		/// to the caller.
		/// </summary>
		public static IEnumerable<TItem> GetValuesOrEmpty<TKey, TItem>(this IReadOnlyDictionary<TKey, IEnumerable<TItem>> dict, TKey? nullableKey)
			where TKey : struct
		{
			if (dict == null) throw new ArgumentNullException(nameof(dict));

			if (nullableKey != null && dict.TryGetValue(nullableKey.Value, out var value))
				return value;

			return Array.Empty<TItem>();
		}
	}
}
