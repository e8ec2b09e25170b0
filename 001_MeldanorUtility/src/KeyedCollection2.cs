using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Meldanor.Utility
{
	/// <summary>
	/// <para>Same as <see cref="KeyedCollection{TKey, TItem}"/>, but with the <paramref name="keySelector" /> passed in the constructor instead. Also implements <see cref="IReadOnlyDictionary{TKey, TValue}" />.</para>
	/// <para><paramref name="keySelector" /> is required and cannot be null.</para>
	/// <para><b>N.B.:</b> This implements a protected <see cref="GetKeyForItem(TItem)" /> override, that defers to <paramref name="keySelector" />.</para>
	/// </summary>
	// Implementation of documented usage to give dictionary interfaces, use in this repo as reference:
	// https://docs.microsoft.com/en-us/dotnet/api/system.collections.objectmodel.keyedcollection-2?view=net-5.0
	public class KeyedCollection2<TKey, TItem> : KeyedCollection<TKey, TItem>, IReadOnlyDictionary<TKey, TItem>, IDictionary<TKey, TItem>
	{
		private readonly Func<TItem, TKey> keySelector;

		/// <summary>Create a KeyedCollection2, backed by a dictionary</summary>
		public KeyedCollection2(Func<TItem, TKey> keySelector) : base()
		{
			this.keySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));
		}
		/// <summary>Create a KeyedCollection2, backed by a dictionary</summary>
		public KeyedCollection2(Func<TItem, TKey> keySelector, IEqualityComparer<TKey> keyComparer) : base(keyComparer)
		{
			this.keySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));
		}
		/// <summary>Create a KeyedCollection2, backed by a List if below dictionaryCreationThreshold</summary>
		public KeyedCollection2(Func<TItem, TKey> keySelector, IEqualityComparer<TKey> keyComparer, int dictionaryCreationThreshold) : base(keyComparer, dictionaryCreationThreshold)
		{
			this.keySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));
		}

		/// <summary>
		/// <para> Roughly equivalent to a check for utilizing dictionary-style access;</para>
		/// <para>while true, will return a dictionary from multiple methods. e.g. <see cref="Keys" /></para>
		/// <para> While false, methods will instead return a map or other workaround</para>
		/// </summary>
		public bool HasDictionary => this.Dictionary != null;

		protected void AssertKey(TKey key, TItem item)
		{
			var itemKey = GetKeyForItem(item);
			if (!this.Comparer.Equals(itemKey, key))
				throw new ArgumentException("The specified key does not equal the key derived from the value.", nameof(key));
		}

		public void AddWithKey(TKey key, TItem value)
		{
			AssertKey(key, value);
			this.Add(value);
		}

		private int GetItemIndex(TKey key)
		{
			if (Dictionary != null) throw new InvalidOperationException($"Cannot use {nameof(GetItemIndex)} with a dictionary-backed KeyedCollection.");

			// Not using comparer.IndexOf, because IndexOf(TItem) requires retrieving the item; and we only know key/index or dictionary-backed lookups
			for (int i = 0; i < this.Count; i++)
			{
				var itemInCollection = Items[i];
				var keyOfItemInCollection = GetKeyForItem(itemInCollection);

				// While similar to above AssertKey, this returns -1 rather than throw - as not-found is normal rather than exceptional circumstance for lookups
				if (this.Comparer.Equals(key, keyOfItemInCollection))
				{
					return i;
				}
			}

			return -1;
		}

		public void SetWithKey(TKey key, TItem value)
		{
			AssertKey(key, value);

			var dict = Dictionary;
			if (dict != null)
			{
				// Avoid adding and throwing on duplicate, instead just set (through the items, so the list keeps the new value too)
				if (dict.TryGetValue(key, out var old)) SetItem(Items.IndexOf(old), value);
				else Add(value);
			}
			else // use array lookup, e.g. Items.IndexOf
			{
				var index = GetItemIndex(key);

				if (index < 0) this.Add(value);
				else this.SetItem(index, value);
			}
		}

		public new TItem this[TKey key]
		{
			get => base[key];
			set => SetWithKey(key, value);
		}

		/// <summary>Implement GetKeyForItem by way of the keySelector passed to the constructor</summary>
		protected override TKey GetKeyForItem(TItem item)
		{
			return keySelector(item);
		}

		#region IReadOnlyDictionary<TKey, TItem>
		/// <summary>
		/// <para>Check if key exists in this collection.</para>
		/// <para>If <see cref="Dictionary" /> is not null, avoids <see cref="KeyedCollection{TKey, TItem}.Items" /> and instead</para>
		/// <para>will check <see cref="Dictionary" />.ContainsKey(),</para>
		/// <para>otherwise will enumerate the list.</para>
		/// </summary>
		public bool ContainsKey(TKey key)
		{
			var dict = Dictionary;
			if (dict != null)
				return dict.ContainsKey(key);

			// Check Items, i.e. List
			foreach (var value in base.Items)
			{
				// Not using Comparer.IndexOf, because IndexOf(TItem) requires retrieving the item; and we only know key or dictionary-backed lookups
				var itemKey = GetKeyForItem(value);
				if (Comparer.Equals(key, itemKey))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// <para>Check if key exists in this collection.</para>
		/// <para>If <see cref="Dictionary" /> is not null, avoids <see cref="KeyedCollection{TKey, TItem}.Items" /> and instead</para>
		/// <para>will check <see cref="Dictionary" />.TryGetValue(),</para>
		/// <para>otherwise will enumerate the list.</para>
		/// </summary>
		public bool TryGetValue(TKey key, [MaybeNullWhen(false)] out TItem value)
		{
			var dict = Dictionary;
			if (dict != null)
				return dict.TryGetValue(key, out value);

			// Check Items, i.e. List
			foreach (var itemInCollection in base.Items)
			{
				// Not using Comparer.IndexOf, because IndexOf(TItem) requires retrieving the item; and we only know key or dictionary-backed lookups
				var keyOfItemInCollection = GetKeyForItem(itemInCollection);
				if (Comparer.Equals(key, keyOfItemInCollection))
				{
					value = itemInCollection;
					return true;
				}
			}

			value = default;
			return false;
		}

		/// <summary>
		/// <para>Rturn keys.</para>
		/// <para>If <see cref="Dictionary" /> is not null, avoids <see cref="KeyedCollection{TKey, TItem}.Items" /> and instead</para>
		/// <para>will return <see cref="Dictionary" />.Keys,</para>
		/// <para>otherwise will enumerate the list.</para>
		/// </summary>
		public IEnumerable<TKey> Keys
		{
			get
			{
				if (this.Dictionary != null)
					return this.Dictionary.Keys;
				else
					return this.Items.Select(i => this.GetKeyForItem(i));
			}
		}

		/// <summary>
		/// <para>Return values.</para>
		/// <para>If <see cref="Dictionary" /> is not null, avoids <see cref="KeyedCollection{TKey, TItem}.Items" /> and instead</para>
		/// <para>will return <see cref="Dictionary" />.Values,</para>
		/// <para>otherwise will return <see cref='KeyedCollection{TKey, TItem}.Items' /></para>
		/// </summary>
		public IEnumerable<TItem> Values
		{
			get
			{
				if (this.Dictionary != null)
					return this.Dictionary.Values;
				else
					return this.Items;
			}
		}

		/// <summary>
		/// <para>Enumerate key-value pairs.</para>
		/// <para>If <see cref="Dictionary" /> is not null, avoids <see cref="KeyedCollection{TKey, TItem}.Items" /> and instead</para>
		/// <para>will return <see cref="Dictionary" />.GetEnumerator,</para>
		/// <para>otherwise will enumerate the list.</para>
		/// </summary>
		IEnumerator<KeyValuePair<TKey, TItem>> IEnumerable<KeyValuePair<TKey, TItem>>.GetEnumerator()
		{
			var dict = this.Dictionary;
			if (dict != null)
				return dict.GetEnumerator();
			else
				return this.Items.Select(GetKVP).GetEnumerator();
		}
		private KeyValuePair<TKey, TItem> GetKVP(TItem item)
		{
			return new KeyValuePair<TKey, TItem>(GetKeyForItem(item), item);
		}
		#endregion

		#region To be deprecated: IDictionary<TKey,TItem> Implementation
		// IDictionary, not IReadOnlyDictionary
		// Avoid implementation if we can and re-use the fake-out that KeyedCollection uses for its own dictionary-ness. Because that is being deprecated.
		void IDictionary<TKey, TItem>.Add(TKey key, TItem value) => AddWithKey(key, value);
		ICollection<TKey> IDictionary<TKey, TItem>.Keys => this.Dictionary != null ? this.Dictionary.Keys : this.Items.Select(i => this.GetKeyForItem(i)).ToList();
		ICollection<TItem> IDictionary<TKey, TItem>.Values => this.Dictionary != null ? this.Dictionary.Values : this.Items;

		// same as IReadOnlyDictionary indexers, except no get-only property
		TItem IDictionary<TKey, TItem>.this[TKey key] { get => this[key]; set => SetWithKey(key, value); }

		void ICollection<KeyValuePair<TKey, TItem>>.Add(KeyValuePair<TKey, TItem> item) => AddWithKey(item.Key, item.Value);
		bool ICollection<KeyValuePair<TKey, TItem>>.Contains(KeyValuePair<TKey, TItem> item)
		{
			// N.B. everything else on this IDictionary interface is identical to IReadOnlyDictionary, but implemented by KeyedCollection already. This is the oddball.
			var itemValue = item.Value;
			AssertKey(item.Key, item.Value);
			var dict = this.Dictionary;
			if (dict != null)
			{
				if (dict.TryGetValue(item.Key, out TItem value))
				{
					bool itemIsNull = itemValue == null;
					bool valueIsNull = value == null;
					if (itemIsNull && valueIsNull) return true; // if both are null, then they are equal
					if (itemIsNull || valueIsNull) return false; // at least 1 is not null, and 1 is null: not equal
					// Neither is null, compare actual values.
					return EqualityComparer<TItem>.Default.Equals(item.Value, value);
				}
				else return false; // no key-value found, not matching
			}
			else
			{
				var i = GetItemIndex(item.Key);
				return i >= 0 && EqualityComparer<TItem>.Default.Equals(Items[i], item.Value); // found an index which matches the key and the value
			}
		}

		void ICollection<KeyValuePair<TKey, TItem>>.CopyTo(KeyValuePair<TKey, TItem>[] array, int arrayIndex)
		{
			if (array == null) throw new ArgumentNullException(nameof(array));
			var dict = this.Dictionary;
			if (dict != null)
			{
				((ICollection<KeyValuePair<TKey, TItem>>)dict).CopyTo(array, arrayIndex);
			}
			else
			{
				if (arrayIndex < 0) throw new ArgumentOutOfRangeException(nameof(arrayIndex), arrayIndex, "Value cannot be less than zero.");
				if (this.Items.Count + arrayIndex > array.Length) throw new ArgumentOutOfRangeException(nameof(arrayIndex), arrayIndex, "The destination array index, combined with the number of items to copy, cannot exceed the size of the destination array.");

				for (int i = 0; i < this.Items.Count; i++)
				{
					var item = this.Items[i];
					var key = GetKeyForItem(item);
					array[arrayIndex + i] = new KeyValuePair<TKey, TItem>(key, item);
				}
			}
		}

		bool ICollection<KeyValuePair<TKey, TItem>>.Remove(KeyValuePair<TKey, TItem> item)
		{
			// Only when the key's item equals the pair's value; removed through the collection, so Items and the dictionary stay in step
			var dict = this.Dictionary;
			if (dict != null)
			{
				return dict.TryGetValue(item.Key, out var value) && EqualityComparer<TItem>.Default.Equals(value, item.Value) && base.Remove(item.Key);
			}
			else
			{
				var index = GetItemIndex(item.Key);
				if (index >= 0 && EqualityComparer<TItem>.Default.Equals(Items[index], item.Value))
				{
					this.RemoveAt(index); // Intentionally not Remove(item.Value) to avoid comparer re-lookup
					return true;
				}

				return false;
			}
		}

		bool ICollection<KeyValuePair<TKey, TItem>>.IsReadOnly => false;

		bool IDictionary<TKey, TItem>.Remove(TKey key) => base.Remove(key); // key, not item
		#endregion
	}
}
