/*
 * A dictionary that maps each key to a HashSet of values, so one key holds many distinct values.
 * Add and Remove work on single values: the first Add for a key creates its set, later ones add to
 * it, and the base Dictionary members still handle whole sets. The same storage is exposed through
 * three read-only dictionary views, whose values are either the stored HashSet or a
 * ReadOnlyHashSetWrapper around it. It is also exposed through ICollection of flattened key/value
 * pairs, where Count and enumeration cover individual values rather than keys.
 */
using System.Runtime.Serialization;

namespace Meldanor.Utility;

	/// <summary>
	/// Provides a dictionary structure in which keys can hold multiple values.
	/// </summary>
	[Serializable]
	public class SetDictionary<TKey, TValue> : Dictionary<TKey, HashSet<TValue>>
		, IReadOnlyDictionary<TKey, IReadOnlySet2<TValue>>
			, IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>
			, IReadOnlyDictionary<TKey, IEnumerable<TValue>>
			, ICollection<KeyValuePair<TKey, TValue>>
			, IReadOnlyCollection<KeyValuePair<TKey, TValue>>
	{
		#region Constructors

		/// <summary>
		///		Initializes a new instance of the <see cref="SetDictionary{TKey, TValue}"/> class that is
		///		empty, has the default initial capacity, and uses the default equality comparer for the key type.
		/// </summary>
		public SetDictionary() { }

		/// <summary>
		///		Initializes a new instance of the <see cref="SetDictionary{TKey, TValue}"/> class that contains
		///		elements copied from the specified <see cref="IDictionary{TKey, TValue}"/> and uses the default equality
		///		comparer for the key type.
		/// </summary>
		/// <param name="dictionary">
		///		The <see cref="IDictionary{TKey, TValue}"/> whose elements are copied to the new
		///		<see cref="SetDictionary{TKey, TValue}"/>.
		/// </param>
		/// <exception cref="ArgumentNullException">dictionary is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">dictionary contains one or more duplicate keys.</exception>
		public SetDictionary( IDictionary<TKey, HashSet<TValue>> dictionary ) : base( dictionary ) { }

		/// <summary>
		///		Initializes a new instance of the <see cref="SetDictionary{TKey, TValue}"/> class that is
		///		empty, has the default initial capacity, and uses the specified <see cref="IEqualityComparer{TKey}"/>.
		///		Null value is also acceptable.
		/// </summary>
		/// <param name="comparer">
		///		The <see cref="IEqualityComparer{TKey}"/> implementation to use when comparing keys, or <c>null</c> to
		///		use the default <see cref="EqualityComparer{TKey}"/> for the type of the key.
		/// </param>
		public SetDictionary( IEqualityComparer<TKey> comparer ) : base( comparer ) { }

		/// <summary>
		///		Initializes a new instance of the <see cref="SetDictionary{TKey, TValue}"/> class that is
		///		empty, has the specified initial capacity, and uses the default equality comparer for the key type.
		/// </summary>
		/// <param name="capacity">
		///		The initial number of elements that the <see cref="SetDictionary{TKey, TValue}"/> can contain.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">capacity is less than 0.</exception>
		public SetDictionary( Int32 capacity ) : base( capacity ) { }

		/// <summary>
		///		Initializes a new instance of the <see cref="SetDictionary{TKey, TValue}"/> class that contains
		///		elements copied from the specified <see cref="IDictionary{TKey, TValue}"/> and uses the specified
		///		<see cref="IEqualityComparer{TKey}"/>.
		/// </summary>
		/// <param name="dictionary">
		///		The <see cref="IDictionary{TKey, TValue}"/> whose elements are copied to the new
		///		<see cref="SetDictionary{TKey, TValue}"/>.
		/// </param>
		/// <param name="comparer">
		///		The <see cref="IEqualityComparer{TKey}"/> implementation to use when comparing keys, or <c>null</c> to
		///		use the default <see cref="EqualityComparer{TKey}"/> for the type of the key.
		/// </param>
		/// <exception cref="ArgumentNullException">dictionary is <c>null</c>.</exception>
		/// <exception cref="ArgumentException">dictionary contains one or more duplicate keys.</exception>
		public SetDictionary( IDictionary<TKey, HashSet<TValue>> dictionary, IEqualityComparer<TKey> comparer )
			: base( dictionary, comparer ) { }

		/// <summary>
		///		Initializes a new instance of the <see cref="SetDictionary{TKey, TValue}"/> class that is
		///		empty, has the specified initial capacity, and uses the specified
		///		<see cref="IEqualityComparer{TKey}"/>. Null value is also acceptable.
		/// </summary>
		/// <param name="capacity">
		///		The initial number of elements that the <see cref="SetDictionary{TKey, TValue}"/> can contain.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">capacity is less than 0.</exception>
		/// <param name="comparer">
		///		The <see cref="IEqualityComparer{TKey}"/> implementation to use when comparing keys, or <c>null</c> to
		///		use the default <see cref="EqualityComparer{TKey}"/> for the type of the key.
		/// </param>
		public SetDictionary( Int32 capacity, IEqualityComparer<TKey> comparer ) : base( capacity, comparer ) { }

		/// <summary>
		///		Initializes a new instance of the <see cref="SetDictionary{TKey, TValue}"/> class with
		///		serialized data.
		/// </summary>
		/// <param name="info">
		///		A <see cref="SerializationInfo"/> object containing the information required to serialize the
		///		<see cref="SetDictionary{TKey, TValue}"/>.
		/// </param>
		/// <param name="context">
		///		A <see cref="StreamingContext"/> structure containing the source and destination of the serialized
		///		stream associated with the <see cref="SetDictionary{TKey, TValue}"/>.
		/// </param>
		/// <exception cref="ArgumentNullException">info is <c>null</c>.</exception>
		/// <exception cref="SerializationException">The class name is <c>null</c> or <see cref="Count"/> is less than 0.</exception>
		protected SetDictionary( SerializationInfo info, StreamingContext context ) : base( info, context ) { }

		#endregion

		#region Public Methods

		/// <summary>
		///		Adds the specified key and value to the HashSet-based dictionary.
		/// </summary>
		/// <param name="key">The key of the element to add.</param>
		/// <param name="value">The value of the element to add.</param>
		public Boolean Add( TKey key, TValue value )
		{
			// Returns HashSet.Add's result, so adding a value the key already holds leaves the set
			// unchanged and returns false; for sets created below, the default equality comparer
			// for TValue decides what counts as a duplicate.
			if (this.TryGetValue( key, out HashSet<TValue> values ))
			{
				return values.Add( value );
			}

			// First value for this key: a new set holding only this value is stored, so Add never
			// leaves a key with an empty set, and the call returns true.
			this[key] = new HashSet<TValue> { value };
			return true;
		}

		/// <summary>
		///		Removes the specified <paramref name="value"/> from the HashSet-based dictionary at key <paramref name="key"/>.
		/// </summary>
		/// <param name="key">The key of the element to remove.</param>
		/// <param name="value">The value of the element to remove.</param>
		public Boolean Remove( TKey key, TValue value )
		{
			// Returns false when the key is absent or its set lacks the value. The key stays even
			// if its set becomes empty, so ContainsKey and the key Count still include it.
			if (this.TryGetValue( key, out HashSet<TValue> values ))
			{
				return values.Remove( value );
			}

			return false;
		}

		/// <summary>
		///		Gets a read-only values collection, which will either represent the values or an empty collection
		///		depending on whether or not the item exists in the dictionary.
		/// </summary>
		/// <param name="key">The key of the element to get.</param>
		public IReadOnlySet2<TValue> GetValuesOrEmpty( TKey key )
		{
			// A missing key gives ImmutableHashSet2.Empty instead of throwing, and nothing is
			// added to the dictionary on a miss.
			if (this.TryGetValue( key, out HashSet<TValue> values ))
			{
				return new ReadOnlyHashSetWrapper<TValue>( values );
			}

			return ImmutableHashSet2.Empty<TValue>();
		}

		/// <summary>
		///		Gets a collection containing all items within the collection.
		/// </summary>
		/// <returns>An IEnumerable of keys and values.</returns>
		public IEnumerable<KeyValuePair<TKey, TValue>> GetAllValues()
		{
			// Lazy iterator that flattens the sets into one pair per value, keys in dictionary
			// order and values in set order; {a: {1, 2}, b: {3}} yields (a,1), (a,2), (b,3). A key
			// with an empty set yields nothing. Changing the dictionary or a set mid-iteration
			// makes the underlying enumerator throw InvalidOperationException.
			foreach (KeyValuePair<TKey, HashSet<TValue>> kvp in this)
			{
				HashSet<TValue> hashSet = kvp.Value;
				foreach (TValue value in hashSet)
				{
					yield return new KeyValuePair<TKey, TValue>( kvp.Key, value );
				}
			}
		}

		/// <summary>
		///		Gets the total number of stored values.
		/// </summary>
		public Int32 CountValues
		{
			get
			{
				// Sums the set sizes on every read, one pass over the keys; for the example above
				// it gives 3, while the base Count gives 2 keys.
				Int32 count = 0;
				foreach (HashSet<TValue> itemList in Values)
				{
					count += itemList.Count;
				}

				return count;
			}
		}

		#endregion

		#region Explicit Implementations

		#region Implementation: IReadOnlyDictionary<TKey, IReadOnlySet2<TValue>>

		IReadOnlySet2<TValue> IReadOnlyDictionary<TKey, IReadOnlySet2<TValue>>.this[TKey key]
		{
			// The base indexer throws KeyNotFoundException for a missing key; each read builds a
			// new wrapper around the stored set.
			get => new ReadOnlyHashSetWrapper<TValue>( this[key] );
		}

		IEnumerable<TKey> IReadOnlyDictionary<TKey, IReadOnlySet2<TValue>>.Keys
		{
			get => Keys;
		}

		IEnumerable<IReadOnlySet2<TValue>> IReadOnlyDictionary<TKey, IReadOnlySet2<TValue>>.Values
		{
			// Lazy projection: a fresh wrapper is created for each set every time the sequence is
			// enumerated.
			get => (Values).Select( hs => new ReadOnlyHashSetWrapper<TValue>( hs ) );
		}

		Int32 IReadOnlyCollection<KeyValuePair<TKey, IReadOnlySet2<TValue>>>.Count
		{
			// Count in the read-only views is the number of keys, unlike the ICollection view,
			// which counts values.
			get => Count;
		}


		Boolean IReadOnlyDictionary<TKey, IReadOnlySet2<TValue>>.ContainsKey( TKey key )
		{
			return ContainsKey( key );
		}

		IEnumerator<KeyValuePair<TKey, IReadOnlySet2<TValue>>> IEnumerable<KeyValuePair<TKey, IReadOnlySet2<TValue>>>.GetEnumerator()
		{
			// this.GetEnumerator() binds to the base Dictionary's public enumerator of HashSet
			// pairs, and each pair is re-yielded with its set wrapped.
			using var enumerator = this.GetEnumerator(); // Required; else causes stack overflow!

			while ( enumerator.MoveNext() )
			{
				KeyValuePair<TKey, HashSet<TValue>> pair = enumerator.Current;

				yield return new KeyValuePair<TKey, IReadOnlySet2<TValue>>( pair.Key, new ReadOnlyHashSetWrapper<TValue>( pair.Value ) );
			}
		}

		Boolean IReadOnlyDictionary<TKey, IReadOnlySet2<TValue>>.TryGetValue( TKey key, out IReadOnlySet2<TValue>? value )
		{
			// On a miss the out value is null and false is returned.
			if (this.TryGetValue( key, out HashSet<TValue> hashSet ))
			{
				value = new ReadOnlyHashSetWrapper<TValue>( hashSet );
				return true;
			}

			value = null;
			return false;
		}

		#endregion

		#region Implementation: IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>

		IReadOnlyCollection<TValue> IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.this[TKey key]
		{
			// HashSet<TValue> is itself an IReadOnlyCollection<TValue>, so this view's indexer
			// hands out the stored set directly, while TryGetValue in the same view returns a
			// wrapper.
			get => this[key];
		}

		IEnumerable<TKey> IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.Keys
		{
			get => Keys;
		}

		IEnumerable<IReadOnlyCollection<TValue>> IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.Values
		{
			// Interface covariance lets the base collection of HashSets serve as a sequence of
			// IReadOnlyCollection<TValue> without any projection.
			get => Values;
		}

		Int32 IReadOnlyCollection<KeyValuePair<TKey, IReadOnlyCollection<TValue>>>.Count
		{
			get => Count;
		}


		Boolean IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.ContainsKey( TKey key )
		{
			return ContainsKey( key );
		}

		IEnumerator<KeyValuePair<TKey, IReadOnlyCollection<TValue>>> IEnumerable<KeyValuePair<TKey, IReadOnlyCollection<TValue>>>.GetEnumerator()
		{
			using var enumerator = this.GetEnumerator(); // Required; else causes stack overflow!

			while ( enumerator.MoveNext() )
			{
				KeyValuePair<TKey, HashSet<TValue>> pair = enumerator.Current;

				// The stored set is yielded as it is, not wrapped.
				yield return new KeyValuePair<TKey, IReadOnlyCollection<TValue>>( pair.Key, pair.Value );
			}
		}

		Boolean IReadOnlyDictionary<TKey, IReadOnlyCollection<TValue>>.TryGetValue( TKey key, out IReadOnlyCollection<TValue>? value )
		{
			if (this.TryGetValue( key, out HashSet<TValue> hashSet ))
			{
				value = new ReadOnlyHashSetWrapper<TValue>( hashSet );
				return true;
			}

			value = null;
			return false;
		}

		#endregion

		#region Implementation: IReadOnlyDictionary<TKey, IEnumerable<TValue>>

		IEnumerable<TValue> IReadOnlyDictionary<TKey, IEnumerable<TValue>>.this[TKey key]
		{
			// As in the IReadOnlyCollection view, the stored set is returned directly, and a
			// missing key throws KeyNotFoundException.
			get => this[key];
		}

		IEnumerable<TKey> IReadOnlyDictionary<TKey, IEnumerable<TValue>>.Keys
		{
			get => Keys;
		}

		IEnumerable<IEnumerable<TValue>> IReadOnlyDictionary<TKey, IEnumerable<TValue>>.Values
		{
			get => Values;
		}

		Int32 IReadOnlyCollection<KeyValuePair<TKey, IEnumerable<TValue>>>.Count
		{
			get => Count;
		}


		Boolean IReadOnlyDictionary<TKey, IEnumerable<TValue>>.ContainsKey( TKey key )
		{
			return ContainsKey( key );
		}

		IEnumerator<KeyValuePair<TKey, IEnumerable<TValue>>> IEnumerable<KeyValuePair<TKey, IEnumerable<TValue>>>.GetEnumerator()
		{
			using var enumerator = this.GetEnumerator(); // Required; else causes stack overflow!

			while ( enumerator.MoveNext() )
			{
				KeyValuePair<TKey, HashSet<TValue>> pair = enumerator.Current;

				yield return new KeyValuePair<TKey, IEnumerable<TValue>>( pair.Key, pair.Value );
			}
		}

		Boolean IReadOnlyDictionary<TKey, IEnumerable<TValue>>.TryGetValue( TKey key, out IEnumerable<TValue>? value )
		{
			if (this.TryGetValue( key, out HashSet<TValue> hashSet ))
			{
				// In this view only TryGetValue wraps the set; the indexer, Values and enumeration
				// pass the stored HashSet.
				value = new ReadOnlyHashSetWrapper<TValue>( hashSet );
				return true;
			}

			value = null;
			return false;
		}

		#endregion

		#region Implementation: ICollection<KeyValuePair<TKey, TValue>>

		/// <summary>
		/// Counts values across all sets, not keys, so it matches the number of pairs that
		/// enumeration and CopyTo produce.
		/// </summary>
		Int32 ICollection<KeyValuePair<TKey, TValue>>.Count { get => CountValues; }
		Int32 IReadOnlyCollection<KeyValuePair<TKey, TValue>>.Count { get => CountValues; }

		/// <summary>
		/// The pair view accepts Add and Remove, so it reports itself as writable.
		/// </summary>
		Boolean ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly { get => false; }

		/// <summary>
		///		Adds the specified key and value pair to the HashSet-based dictionary.
		/// </summary>
		/// <param name="item">The key and value to add.</param>
		public void Add( KeyValuePair<TKey, TValue> item )
		{
			// The bool from the key/value Add is discarded because ICollection.Add returns void; a
			// duplicate pair is ignored without error.
			Add( item.Key, item.Value );
		}

		/// <summary>
		///		Determines whether the specified value is stored at the specified key.
		/// </summary>
		/// <param name="item">The key and value to locate.</param>
		public Boolean Contains( KeyValuePair<TKey, TValue> item )
		{
			// A missing key gives false without creating a set.
			if (this.TryGetValue( item.Key, out HashSet<TValue> values ))
			{
				return values.Contains( item.Value );
			}

			return false;
		}

		/// <summary>
		///		Copies the elements of the <see cref="ICollection"/> to an <see cref="Array"/>, starting at a particular <see cref="Array"/> index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements copied from <see cref="ICollection{T}"/>. The <see cref="Array"/> must have zero-based indexing.</param>
		/// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.</param>
		/// <exception cref="ArgumentNullException"><paramref name="array"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0, or it is equal to or greater than the <see cref="Array.Length"/> of <paramref name="array"/>.</exception>
		/// <exception cref="ArgumentException"><paramref name="array"/> is not large enough to contain the number of items in the entire <see cref="ICollection{T}"/>.</exception>
		/// <remarks>
		///		Order: The keys will still remain in grouped order, but the individual item values will be in the order in which the HashSet{T} that they reside within provides them.
		/// </remarks>
		public void CopyTo( KeyValuePair<TKey, TValue>[] array, Int32 arrayIndex )
		{
			if (array == null) { throw new ArgumentNullException(nameof(array)); }
			// arrayIndex must address an existing slot even when there is nothing to copy, so an
			// empty array always throws here.
			if (arrayIndex < 0 || arrayIndex >= array.Length)
				{ throw new ArgumentOutOfRangeException(nameof(arrayIndex), arrayIndex, "Value must exist in the provided array."); }

			// Room is needed for every value, not every key: with Length 5, arrayIndex 3 and 3
			// stored values, only 2 slots remain and the call throws before anything is written.
			if ((array.Length - arrayIndex) < ((ICollection<KeyValuePair<TKey, TValue>>)this).Count)
			{
				throw new ArgumentOutOfRangeException(
					nameof(arrayIndex),
					arrayIndex,
					"Value does not leave enough space for the total number of items in this multi-value dictionary." );
			}

			Int32 i = arrayIndex;
			// Writes key by key with each key's values in set order, advancing i once per value.
			foreach (TKey key in this.Keys)
			{
				foreach (TValue value in this[key])
				{
					array[i] = new KeyValuePair<TKey, TValue>( key, value );
					++i;
				}
			}
		}

		/// <summary>
		///		Removes the specified value from the specified key.
		/// </summary>
		/// <param name="item">The key and value to remove.</param>
		public Boolean Remove( KeyValuePair<TKey, TValue> item )
		{
			if (this.TryGetValue( item.Key, out HashSet<TValue> values ))
			{
				// Same as Remove(key, value): the key and its possibly empty set remain.
				return values.Remove( item.Value );
			}

			return false;
		}

		IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
		{
			// Enumeration through this interface is the flattened pair sequence, so it agrees with
			// the value count.
			return GetAllValues().GetEnumerator();
		}

		#endregion

		#endregion

	}
