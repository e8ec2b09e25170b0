/*
 * Supplies one shared, permanently empty read-only dictionary for each key and value type pair.
 * Empty hands out the cached instance. Its lookups find nothing, its counts are zero and its
 * enumerations yield no pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Meldanor.Utility
{
	public static class ImmutableDictionary2
	{
		public static IReadOnlyDictionary<TKey, TValue> Empty<TKey, TValue>()
		{
			return ImmutableEmptyDictionary<TKey, TValue>.Instance;
		}
	}

	internal sealed class ImmutableEmptyDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
	{
		/// <summary>
		/// One instance per closed generic type, created once and reused, so Empty returns the same
		/// object on each call for a given TKey and TValue.
		/// </summary>
		internal static readonly ImmutableEmptyDictionary<TKey, TValue> Instance = new ImmutableEmptyDictionary<TKey, TValue>();

		private ImmutableEmptyDictionary()
		{
		}

		TValue IReadOnlyDictionary<TKey, TValue>.this[TKey key]
		{
			get
			{
				// The indexer always throws. Null is tested first because the other message calls
				// key.GetType(), which would throw NullReferenceException on a null key.
				if (key == null) throw new KeyNotFoundException("The key (null) was not found in the dictionary.");
				else throw new KeyNotFoundException($"The {key.GetType().Name} key \"{key}\" was not found in the dictionary.");
			}
		}

		IEnumerable<TKey> IReadOnlyDictionary<TKey, TValue>.Keys => Array.Empty<TKey>();
		IEnumerable<TValue> IReadOnlyDictionary<TKey, TValue>.Values => Array.Empty<TValue>();

		int IReadOnlyCollection<KeyValuePair<TKey, TValue>>.Count => 0;

		bool IReadOnlyDictionary<TKey, TValue>.ContainsKey(TKey key) => false;

		IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator() => Enumerable.Empty<KeyValuePair<TKey, TValue>>().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => Array.Empty<KeyValuePair<TKey, TValue>>().GetEnumerator();

		bool IReadOnlyDictionary<TKey, TValue>.TryGetValue(TKey key, [MaybeNullWhen(false)] out TValue value)
		{
			// An out parameter must be assigned before returning, so value gets default for
			// TValue.
			value = default;
			return false;
		}
	}
}
