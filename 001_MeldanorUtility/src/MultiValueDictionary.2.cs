/*
 * Stores several values per key by subclassing Dictionary with List<TValue> values, so every base
 * dictionary member still works on whole lists while the added members work on single values.
 * Adders look up a key's list and append to it, creating a list only when the key is absent.
 * Removers take values out of existing lists but keep the key even when its list becomes empty.
 * Explicit interface members expose the same lists as read-only dictionaries of three value
 * shapes, and as a flat collection of key-value pairs whose count and enumeration cover every
 * stored value rather than every key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Meldanor.Utility.Linq;
using System.Linq;
using System.Runtime.Serialization;

namespace Meldanor.Utility
{
	[Serializable]
	public class MultiValueDictionary<TKey, TValue> : Dictionary<TKey, List<TValue>>,
		IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>,
		IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>,
		IReadOnlyDictionary<TKey, IEnumerable<TValue>>,
		ICollection<KeyValuePair<TKey, TValue>>,
		IReadOnlyCollection<KeyValuePair<TKey, TValue>>
	{
		public MultiValueDictionary() { }
		/// <summary>
		/// The base constructor copies the key entries but not the lists, so each List is shared
		/// with the source dictionary and adding through either one changes both.
		/// </summary>
		public MultiValueDictionary(IDictionary<TKey, List<TValue>> dictionary) : base(dictionary) { }
		public MultiValueDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }
		public MultiValueDictionary(int capacity) : base(capacity) { }
		public MultiValueDictionary(IDictionary<TKey, List<TValue>> dictionary, IEqualityComparer<TKey> comparer) : base(dictionary, comparer) { }
		public MultiValueDictionary(int capacity, IEqualityComparer<TKey> comparer) : base(capacity, comparer) { }
		/// <summary>
		/// Lets the base Dictionary rebuild its entries during serialization, which the
		/// Serializable attribute relies on.
		/// </summary>
		protected MultiValueDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

		#region Simple accessors

		/// <summary>
		/// Number of total inner values contained in this multi-value dictionary across all keys.
		/// </summary>
		public int CountValues
		{
			get
			{
				// Sums each key's list length, so the cost grows with the number of keys. Keys
				// a→[1,2] and b→[] give 2, while Count gives 2 keys only by coincidence.
				var result = 0;
				foreach (var innerValues in Values)
				{
					result += innerValues.Count;
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the inner values of a given key or an empty list if no such key is found.
		/// </summary>
		public IReadOnlyList<TValue> GetValuesOrEmpty(TKey key)
		{
			// Returns the live inner list, so later adds to this key show through the returned
			// reference. A missing key gets a shared empty array and is not inserted.
			return TryGetValue(key, out var innerValues)
				? innerValues
				: Array.Empty<TValue>();
		}

		/// <summary>
		/// Returns all of the dictionary's inner values, paired with the key they belong to.
		/// </summary>
		public IEnumerable<KeyValuePair<TKey, TValue>> GetAllValues()
		{
			// Runs lazily, so changing the dictionary or an inner list while a caller is still
			// iterating makes the base enumerators throw. Keys whose lists are empty yield
			// nothing.
			foreach (var kvp in this)
			{
				var innerValues = kvp.Value;
				foreach (var innerValue in innerValues)
				{
					yield return new KeyValuePair<TKey, TValue>(kvp.Key, innerValue);
				}
			}
		}
		#endregion

		#region Adders
		/// <summary>
		/// Adds a value to the mapping of a single key.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			if (TryGetValue(key, out var set))
			{
				set.Add(value);
				return;
			}

			// Reached only when the key is absent, so the indexer adds rather than replaces. A
			// capacity of 1 keeps single-value keys small.
			this[key] = new List<TValue>(1) { value };
		}

		/// <summary>
		/// Adds a set of values to the mapping of a single key.
		/// </summary>
		public void Add(TKey key, IEnumerable<TValue> values)
		{
			if (TryGetValue(key, out var list))
			{
				// Appends to the existing list with no capacity planning.
				list.AddRange(values);
				return;
			}

			// Uses the count from TryGetCount when it returns true, so the list is sized once.
			// Otherwise it starts at 1 and grows as values are added. An empty input still stores
			// the key with an empty list.
			var capacity = values.TryGetCount(out var count) ? count : 1;
			list = new List<TValue>(capacity);
			list.AddRange(values);
			this[key] = list;
		}

		/// <summary>
		/// Adds a value to the mapping of a single key. In the event that a new inner list must
		/// be created for the inner list, this method uses the newListInitialCapacity argument as
		/// the list's initial capacity.
		/// </summary>
		/// <param name="key">The key to add the value to.</param>
		/// <param name="value">The value to add.</param>
		/// <param name="newListInitialCapacity">The new inner list's initial capacity. Only used in the event that a new list must be created.</param>
		public void Add(TKey key, TValue value, int newListInitialCapacity)
		{
			if (TryGetValue(key, out var set))
			{
				set.Add(value);
				return;
			}

			// The capacity is used only here, on a new key, and List rejects a negative value.
			this[key] = new List<TValue>(newListInitialCapacity) { value };
		}

		/// <summary>
		/// The error flag turns any call into a compile error that points the caller at AddRange,
		/// so the throwing body is never reached from compiled calls.
		/// </summary>
		[Obsolete("Use AddRange instead (this method is not obsolete, just a hint to find the right overload).", true)]
		public void Add(IEnumerable<TValue> values, Func<TValue, TKey> keySelector)
		{
			throw new NotSupportedException();
		}

		public void AddRange(IEnumerable<TValue> values, Func<TValue, TKey> keySelector)
		{
			// Both arguments are checked before any value is added, so a null argument leaves the
			// dictionary unchanged.
			if (values == null)
			{
				throw new ArgumentNullException(nameof(values));
			}

			if (keySelector == null)
			{
				throw new ArgumentNullException(nameof(keySelector));
			}

			foreach (var value in values)
			{
				// Values are grouped in the order they arrive. If the selector or Add throws
				// partway through, the values added before it stay added.
				var key = keySelector(value);
				Add(key, value);
			}
		}
		#endregion

		#region Removers
		/// <summary>
		/// Removes a specific value from the mapping of a single key.
		/// </summary>
		/// <param name="key">The key from which to remove the item.</param>
		/// <param name="value">The value you wish to remove.</param>
		/// <returns>
		/// True if the key existed in the mapping and contained the given value. False if one
		/// or the other were not found.
		/// </returns>
		public bool Remove(TKey key, TValue value)
		{
			// Removes only the first equal value. The key stays even if its list empties, so
			// ContainsKey and Count are unchanged.
			return TryGetValue(key, out var values)
				&& values.Remove(value);
		}
		#endregion

		#region Interface implementations

		#region IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>
		/// <summary>
		/// The List is returned directly, and a missing key throws KeyNotFoundException from the
		/// base indexer.
		/// </summary>
		IReadOnlyList<TValue> IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>.this[TKey key] => this[key];
		IEnumerable<TKey> IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>.Keys => Keys;
		/// <summary>
		/// Works through IEnumerable covariance, because each List already implements
		/// IReadOnlyList.
		/// </summary>
		IEnumerable<IReadOnlyList<TValue>> IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>.Values => Values;
		/// <summary>
		/// Counts keys, unlike the flat Count further down.
		/// </summary>
		int IReadOnlyCollection<KeyValuePair<TKey, IReadOnlyList<TValue>>>.Count => Count;
		bool IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>.ContainsKey(TKey key) => ContainsKey(key);
		/// <summary>
		/// Each pair is rebuilt because KeyValuePair is a struct and cannot be cast covariantly.
		/// </summary>
		IEnumerator<KeyValuePair<TKey, IReadOnlyList<TValue>>> IEnumerable<KeyValuePair<TKey, IReadOnlyList<TValue>>>.GetEnumerator()
		{
			foreach (var kvp in this)
			{
				yield return new KeyValuePair<TKey, IReadOnlyList<TValue>>(kvp.Key, kvp.Value);
			}
		}
		bool IReadOnlyDictionary<TKey, IReadOnlyList<TValue>>.TryGetValue(TKey key, out IReadOnlyList<TValue> value)
		{
			if (TryGetValue(key, out var values))
			{
				value = values;
				return true;
			}
			// Sets the out value to null on a miss, matching the usual TryGetValue contract.
			value = default;
			return false;
		}
		#endregion

		#region IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>
		/// <summary>
		/// Same as the IReadOnlyList view, with each list typed as IReadOnlyCollection.
		/// </summary>
		IReadOnlyCollection<TValue> IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.this[TKey key] => this[key];
		IEnumerable<TKey> IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.Keys => Keys;
		IEnumerable<IReadOnlyCollection<TValue>> IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.Values => Values;
		int IReadOnlyCollection<KeyValuePair<TKey, IReadOnlyCollection<TValue>>>.Count => Count;
		bool IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.ContainsKey(TKey key) => ContainsKey(key);
		IEnumerator<KeyValuePair<TKey, IReadOnlyCollection<TValue>>> IEnumerable<KeyValuePair<TKey, IReadOnlyCollection<TValue>>>.GetEnumerator()
		{
			foreach (var kvp in this)
			{
				yield return new KeyValuePair<TKey, IReadOnlyCollection<TValue>>(kvp.Key, kvp.Value);
			}
		}
		bool IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.TryGetValue(TKey key, out IReadOnlyCollection<TValue> value)
		{
			if (TryGetValue(key, out var values))
			{
				value = values;
				return true;
			}
			value = default;
			return false;
		}
		#endregion
		#region IReadOnlyDictionary<TKey, IEnumerable<TValue>>
		/// <summary>
		/// Same again, with each list typed as IEnumerable.
		/// </summary>
		IEnumerable<TValue> IReadOnlyDictionary<TKey, IEnumerable<TValue>>.this[TKey key] => this[key];
		IEnumerable<TKey> IReadOnlyDictionary<TKey, IEnumerable<TValue>>.Keys => Keys;
		IEnumerable<IEnumerable<TValue>> IReadOnlyDictionary<TKey, IEnumerable<TValue>>.Values => Values;
		int IReadOnlyCollection<KeyValuePair<TKey, IEnumerable<TValue>>>.Count => Count;
		bool IReadOnlyDictionary<TKey, IEnumerable<TValue>>.ContainsKey(TKey key) => ContainsKey(key);
		IEnumerator<KeyValuePair<TKey, IEnumerable<TValue>>> IEnumerable<KeyValuePair<TKey, IEnumerable<TValue>>>.GetEnumerator()
		{
			foreach (var kvp in this)
			{
				yield return new KeyValuePair<TKey, IEnumerable<TValue>>(kvp.Key, kvp.Value);
			}
		}
		bool IReadOnlyDictionary<TKey, IEnumerable<TValue>>.TryGetValue(TKey key, out IEnumerable<TValue> value)
		{
			if (TryGetValue(key, out var values))
			{
				value = values;
				return true;
			}
			value = default;
			return false;
		}
		#endregion

		#region ICollection<KeyValuePair<TKey, TValue>>
		/// <summary>
		/// Counts values, not keys. For a→[1,2,3] and b→[4] this gives 4, while the dictionary
		/// views give 2.
		/// </summary>
		int ICollection<KeyValuePair<TKey, TValue>>.Count => CountValues;
		int IReadOnlyCollection<KeyValuePair<TKey, TValue>>.Count => CountValues;
		/// <summary>
		/// Pairs can be added and removed through this interface, so it reports itself as writable.
		/// </summary>
		bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly => false;

		/// <summary>
		/// Appends the pair's value to that key's list instead of replacing it.
		/// </summary>
		public void Add(KeyValuePair<TKey, TValue> item)
		{
			Add(item.Key, item.Value);
		}

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			// Uses List.Contains, which compares values with their default equality.
			return TryGetValue(item.Key, out var values)
				&& values.Contains(item.Value);
		}

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			if (array == null)
			{
				throw new ArgumentNullException(nameof(array));
			}
			// arrayIndex must point at an existing slot, so the array needs at least one element.
			if (arrayIndex < 0 || arrayIndex >= array.Length)
			{
				throw new ArgumentOutOfRangeException(nameof(arrayIndex), arrayIndex, $"Value must exist in the provided array.");
			}
			var remainingArraySpace = array.Length - arrayIndex;
			// The cast selects the flat value count. For example, a length of 10 and an index of 7
			// leave 3 slots, so 4 stored values throw here before anything is written.
			if (remainingArraySpace < ((ICollection<KeyValuePair<TKey, TValue>>)this).Count)
			{
				throw new ArgumentOutOfRangeException(nameof(arrayIndex), arrayIndex, "Value does not leave enough space for the total number of items in this multi-value dictionary.");
			}
			// Writes in key order, then list order, which is the same sequence that GetAllValues
			// yields.
			var i = arrayIndex;
			foreach (var key in Keys)
			{
				foreach (var value in this[key])
				{
					array[i] = new KeyValuePair<TKey, TValue>(key, value);
					i++;
				}
			}
		}

		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			// Same rule as Remove(key, value): the first equal value goes, and the key stays.
			return TryGetValue(item.Key, out var list)
				&& list.Remove(item.Value);
		}
		#endregion

		#region IEnumerable<KeyValuePair<TKey, TValue>>
		IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
		{
			// Only this interface path flattens the pairs; a plain foreach over the class still
			// yields key-to-list pairs from the base Dictionary.
			return GetAllValues().GetEnumerator();
		}
		#endregion
		#endregion
	}
}
