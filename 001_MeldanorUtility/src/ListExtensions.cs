/*
 * Extension methods over IList<T> that wrap a list as read-only, shuffle it in place,
 * binary-search a sorted range and scan for an equal element forwards or backwards. Each overload
 * family funnels into one worker. The Shuffle overloads build a Random and call the Random
 * overload, and ShuffleSecure repeats that swap loop with a RandomNumberGenerator. Every
 * BinarySearch overload is reduced step by step to a one-argument Func<T,int> that compares an
 * element to the target. The IndexOf and LastIndexOf overloads fill in defaults for start and
 * count. Shuffling mutates and returns the same list instance, while searching never modifies it.
 */
using System.Collections.ObjectModel;
using System.Security.Cryptography;

namespace Meldanor.Utility;

	/// <summary>
	///		<para>
	///			Provides support for converting, ordering, locating, etc. <see cref="IList{T}" /> instances.
	///		</para>
	/// </summary>
	public static class ListExtensions
	{
		/// <summary>
		///		Converts a mutable <see cref="IList{T}" /> to a <see cref="ReadOnlyCollection{T}" />.
		/// </summary>
		/// <typeparam name="T">The type of object stored in the lists.</typeparam>
		/// <param name="list">The source list.</param>
		/// <returns>
		///		A <see cref="ReadOnlyCollection{T}" /> that wraps the provided <paramref name="list" />.
		/// </returns>
		public static ReadOnlyCollection<T> AsReadOnlyCollection<T>( this IList<T> list )
		{
			// ReadOnlyCollection wraps the list rather than copying it, so later changes to the
			// list show through the returned collection; a null list makes its constructor throw
			// ArgumentNullException.
			return new ReadOnlyCollection<T>( list );
		}


		/// <summary>
		///		Shuffles a list using the Fisher-Yates algorithm.
		/// </summary>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <param name="list">The list to be sorted.</param>
		/// <returns>
		///		The same <see cref="IList{T}" /> instance sorted randomly.
		/// </returns>
		public static IList<T> Shuffle<T>( this IList<T> list )
		{
			// A new unseeded Random is made on every call, so the resulting order is not
			// repeatable; use the seed overload when the same order must be produced again.
			return Shuffle<T>( list, new Random() );
		}


		/// <summary>
		///		Shuffles a list using the Fisher-Yates algorithm and the specified random number generator.
		/// </summary>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <param name="list">The list to be sorted.</param>
		/// <param name="seed">The seed for the pseudo-random number generator.</param>
		/// <returns>
		///		The same <see cref="IList{T}" /> instance sorted randomly.
		/// </returns>
		public static IList<T> Shuffle<T>( this IList<T> list, int seed )
		{
			// Seeding makes the shuffle repeatable: the same seed applied to a list with the same
			// count performs the same sequence of swaps.
			return Shuffle<T>( list, new Random( seed ) );
		}


		/// <summary>
		///		Shuffles a list using the Fisher-Yates algorithm and the specified random number generator.
		/// </summary>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <param name="list">The list to be sorted.</param>
		/// <param name="random">The random number generator to use when sorting.</param>
		/// <returns>
		///		The same <see cref="IList{T}" /> instance sorted randomly.
		/// </returns>
		public static IList<T> Shuffle<T>( this IList<T> list, Random random )
		{
			// Both checks run before any swap, so a rejected call leaves the list untouched.
			if (list == null) { throw new ArgumentNullException(nameof(list)); }
			if (random == null) { throw new ArgumentNullException(nameof(random)); }

			int max = list.Count;
			// Forward Fisher-Yates: position n receives an element chosen from the not yet fixed
			// tail n..max-1, after which n is final. An empty list skips the loop, and at the last
			// position Next(1) is always 0, so that element swaps with itself.
			for ( var n = 0; n < max; ++n )
			{
				// Random.Next(max - n) returns 0 to max - n - 1, so k stays inside n..max-1; with
				// max = 4 and n = 1, k is 1, 2 or 3. Allowing k = n, a swap with itself, is what
				// gives every permutation the same chance.
				int k = n + random.Next( max - n );
				T temp = list[k];
				list[k] = list[n];
				list[n] = temp;
			}

			// The same instance is returned so calls can be chained; no copy is made.
			return list;
		}


		/// <summary>
		///		Shuffles a list using the Fisher-Yates algorithm and the specified random number generator.
		/// </summary>
		/// <remarks>
		///		<para>
		///			Uses <see cref="RandomExtensions.GetNextInt32(RandomNumberGenerator, int)"/>
		///			to generate random numbers. That, in turn, uses
		///			<see href="https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.rngcryptoserviceprovider.getbytes"><seealso cref="RNGCryptoServiceProvider.GetBytes(byte[])">RNGCryptoServiceProvider.GetBytes</seealso></see>).
		///			so it is <see href="http://msdn.microsoft.com/en-us/library/system.security.cryptography.rngcryptoserviceprovider.aspx#ThreadSafety">thread-safe</see>.
		///		</para>
		/// </remarks>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <param name="list">The list to be sorted.</param>
		/// <param name="secureRandom">
		///		A more secure random number generator to use when sorting.
		///		A <see cref="RNGCryptoServiceProvider"/> is most common.
		/// </param>
		/// <returns>
		///		The same <see cref="IList{T}" /> instance sorted randomly.
		/// </returns>
		public static IList<T> ShuffleSecure<T>( this IList<T> list, RandomNumberGenerator secureRandom )
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }
			if (secureRandom == null) { throw new ArgumentNullException(nameof(secureRandom)); }

			// Same in-place swap loop as Shuffle, with the offset for position n drawn from
			// GetNextInt32 given the bound max - n instead of from Random.Next.
			int max = list.Count;
			for ( var n = 0; n < max; ++n )
			{
				int k = n + secureRandom.GetNextInt32( max - n );
				T temp = list[k];
				list[k] = list[n];
				list[n] = temp;
			}

			return list;
		}


		/// <summary>
		///		Searches a range of elements in a sorted <see cref="T:System.Collections.Generic.IList`1"/> for an element using the
		///		<see cref="T:System.IComparable`1"/> generic interface
		///		implemented by each element of the <see cref="T:System.Collections.Generic.IList`1"/> and by the specified object.
		/// </summary>
		/// <param name="list">The list to be searched.</param>
		/// <param name="desired">
		///		The object to locate.
		///		The value can be <see langword="null" /> for reference types.
		/// </param>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <returns>
		///		The zero-based index of item in the sorted
		///		<see cref="T:System.Collections.Generic.IList`1"/>, if item is found; otherwise, a negative number that is the
		///		bitwise complement of the index of the next element that is larger than <paramref name="desired"/> or, if there is no larger
		///		element, the bitwise complement of <see cref="P:System.Collections.ObjectModel.ReadOnlyCollection`1.Count"/>.
		/// </returns>
		public static int BinarySearch<T>( this IList<T> list, T desired )
			where T : IComparable<T>
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			// CompareTo is called on the list element with the target as argument, so a negative
			// result means the element sorts before the target; for reference types a null element
			// would throw NullReferenceException at this call.
			return BinarySearch( list, 0, list.Count, desired, ( x, y ) => x.CompareTo( y ) );
		}


		/// <summary>
		///		Searches a range of elements in a sorted <see cref="T:System.Collections.Generic.IList`1"/> for an element using the
		///		<see cref="T:System.IComparable`1"/> generic interface
		///		implemented by each element of the <see cref="T:System.Collections.Generic.IList`1"/> and by the specified object.
		/// </summary>
		/// <param name="list">The list to be searched.</param>
		/// <param name="startIndex">
		///		The zero-based starting index of the range to search.
		/// </param>
		/// <param name="length">
		///		The length of the range to search.
		/// </param>
		/// <param name="desired">
		///		The object to locate.
		///		The value can be <see langword="null" /> for reference types.
		/// </param>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <returns>
		///		The zero-based index of item in the sorted
		///		<see cref="T:System.Collections.Generic.IList`1"/>, if item is found; otherwise, a negative number that is the
		///		bitwise complement of the index of the next element that is larger than <paramref name="desired"/> or, if there is no larger
		///		element, the bitwise complement of <see cref="P:System.Collections.ObjectModel.ReadOnlyCollection`1.Count"/>.
		/// </returns>
		public static int BinarySearch<T>( this IList<T> list, int startIndex, int length, T desired )
			where T : IComparable<T>
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			// Same element-first comparison as the whole-list overload, limited to the given
			// range.
			return BinarySearch( list, startIndex, length, desired, ( x, y ) => x.CompareTo( y ) );
		}


		/// <summary>
		///		Searches a range of elements in a sorted <see cref="T:System.Collections.Generic.IList`1"/> for an element using the
		///		<see cref="Comparer{T}" />
		///		generic class to compare each element of the <see cref="T:System.Collections.Generic.IList`1"/> and by the specified object.
		/// </summary>
		/// <param name="list">The list to be searched.</param>
		/// <param name="desired">
		///		The object to locate.
		///		The value can be <see langword="null" /> for reference types.
		/// </param>
		/// <param name="comparer">
		///		The implementation to use when comparing elements,
		///		or <see langword="null" /> to use the default <see cref="Comparer{T}" />.
		/// </param>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <returns>
		///		The zero-based index of item in the sorted
		///		<see cref="T:System.Collections.Generic.IList`1"/>, if item is found; otherwise, a negative number that is the
		///		bitwise complement of the index of the next element that is larger than <paramref name="desired"/> or, if there is no larger
		///		element, the bitwise complement of <see cref="P:System.Collections.ObjectModel.ReadOnlyCollection`1.Count"/>.
		/// </returns>
		public static int BinarySearch<T>( this IList<T> list, T desired, Comparer<T> comparer )
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			// Searches the whole list; the comparer itself is checked in the range overload this
			// forwards to.
			return BinarySearch( list, 0, list.Count, desired, comparer );
		}


		/// <summary>
		///		Searches a range of elements in a sorted <see cref="T:System.Collections.Generic.IList`1"/> for an element using the
		///		<see cref="Comparer{T}" />
		///		generic class to compare each element of the <see cref="T:System.Collections.Generic.IList`1"/> and by the specified object.
		/// </summary>
		/// <param name="list">The list to be searched.</param>
		/// <param name="startIndex">
		///		The zero-based starting index of the range to search.
		/// </param>
		/// <param name="length">
		///		The length of the range to search.
		/// </param>
		/// <param name="desired">
		///		The object to locate.
		///		The value can be <see langword="null" /> for reference types.
		/// </param>
		/// <param name="comparer">
		///		The implementation to use when comparing elements,
		///		or <see langword="null" /> to use the default <see cref="Comparer{T}" />.
		/// </param>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <returns>
		///		The zero-based index of item in the sorted
		///		<see cref="T:System.Collections.Generic.IList`1"/>, if item is found; otherwise, a negative number that is the
		///		bitwise complement of the index of the next element that is larger than <paramref name="desired"/> or, if there is no larger
		///		element, the bitwise complement of <see cref="P:System.Collections.ObjectModel.ReadOnlyCollection`1.Count"/>.
		/// </returns>
		public static int BinarySearch<T>( this IList<T> list, int startIndex, int length, T desired, Comparer<T> comparer )
		{
			// This overload does not check list; a null list is rejected in the final Func<T,int>
			// overload before any element is read. The comparer's Compare method is passed on as a
			// Comparison<T>.
			if (comparer == null) { throw new ArgumentNullException(nameof(comparer)); }

			return BinarySearch( list, startIndex, length, desired, comparer.Compare );
		}


		/// <summary>
		///		Searches a range of elements in a sorted <see cref="T:System.Collections.Generic.IList`1"/> for an element using the
		///		specified comparer.
		/// </summary>
		/// <param name="list">The list to be searched.</param>
		/// <param name="desired">
		///		The object to locate.
		///		The value can be <see langword="null" /> for reference types.
		/// </param>
		/// <param name="comparison">
		///		The comparison method to use when comparing elements.
		/// </param>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <returns>
		///		The zero-based index of item in the sorted
		///		<see cref="T:System.Collections.Generic.IList`1"/>, if item is found; otherwise, a negative number that is the
		///		bitwise complement of the index of the next element that is larger than <paramref name="desired"/> or, if there is no larger
		///		element, the bitwise complement of <see cref="P:System.Collections.ObjectModel.ReadOnlyCollection`1.Count"/>.
		/// </returns>
		public static int BinarySearch<T>( this IList<T> list, T desired, Comparison<T> comparison )
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			// Covers the whole list, starting at index 0 for list.Count elements.
			return BinarySearch( list, 0, list.Count, desired, comparison );
		}


		/// <summary>
		///		Searches a range of elements in a sorted <see cref="T:System.Collections.Generic.IList`1"/> for an element using the
		///		specified comparer.
		/// </summary>
		/// <param name="list">The list to be searched.</param>
		/// <param name="startIndex">
		///		The zero-based starting index of the range to search.
		/// </param>
		/// <param name="length">
		///		The length of the range to search.
		/// </param>
		/// <param name="desired">
		///		The object to locate.
		///		The value can be <see langword="null" /> for reference types.
		/// </param>
		/// <param name="comparison">
		///		The comparison method to use when comparing elements.
		/// </param>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <returns>
		///		The zero-based index of item in the sorted
		///		<see cref="T:System.Collections.Generic.IList`1"/>, if item is found; otherwise, a negative number that is the
		///		bitwise complement of the index of the next element that is larger than <paramref name="desired"/> or, if there is no larger
		///		element, the bitwise complement of <see cref="P:System.Collections.ObjectModel.ReadOnlyCollection`1.Count"/>.
		/// </returns>
		public static int BinarySearch<T>( this IList<T> list,
		                                   int startIndex,
		                                   int length,
		                                   T desired,
		                                   Comparison<T> comparison )
		{
			if (comparison == null) { throw new ArgumentNullException(nameof(comparison)); }

			// The two-argument comparison is closed over the target, element first, so each probe
			// yields comparison(element, desired) and its sign keeps the same meaning in the
			// worker.
			return BinarySearch( list, startIndex, length, e => comparison( e, desired ) );
		}


		/// <summary>
		///		Searches a range of elements in a sorted <see cref="T:System.Collections.Generic.IList`1"/> for an element using the
		///		specified comparer.
		/// </summary>
		/// <param name="list">The list to be searched.</param>
		/// <param name="comparison">
		///		The comparison method to use when comparing elements.
		///		This can simply be a call to return the CompareTo of an itemized instance.
		///		For example:
		///		<code>
		///			list.BinarySearch( x => string.Compare( x, "FindThisString", StringComparison.OrdinalIgnoreCase ) );
		///		</code>
		///		Or:
		///		<code>
		///			list.BinarySearch( x => x.Name.CompareTo( "FindThisString" ) );
		///		</code>
		/// </param>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <returns>
		///		The zero-based index of item in the sorted
		///		<see cref="T:System.Collections.Generic.IList`1"/>, if item is found; otherwise, a negative number that is the
		///		bitwise complement of the index of the next element that is larger than <paramref name="comparison"/> or, if there is no larger
		///		element, the bitwise complement of <see cref="P:System.Collections.ObjectModel.ReadOnlyCollection`1.Count"/>.
		/// </returns>
		public static int BinarySearch<T>( this IList<T> list, Func<T, int> comparison )
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			// Whole-list form of the worker below.
			return BinarySearch( list, 0, list.Count, comparison );
		}


		/// <summary>
		///		Searches a range of elements in a sorted <see cref="T:System.Collections.Generic.IList`1"/> for an element using the
		///		specified comparer.
		/// </summary>
		/// <param name="list">The list to be searched.</param>
		/// <param name="startIndex">
		///		The zero-based starting index of the range to search.
		/// </param>
		/// <param name="length">
		///		The length of the range to search.
		/// </param>
		/// <param name="comparison">
		///		The comparison method to use when comparing elements.
		///		This can simply be a call to return the CompareTo of an itemized instance.
		///		For example:
		///		<code>
		///			list.BinarySearch( x => string.Compare( x, "FindThisString", StringComparison.OrdinalIgnoreCase ) );
		///		</code>
		///		Or:
		///		<code>
		///			list.BinarySearch( x => x.Name.CompareTo( "FindThisString" ) );
		///		</code>
		/// </param>
		/// <typeparam name="T">The type of object stored in the list.</typeparam>
		/// <returns>
		///		The zero-based index of item in the sorted
		///		<see cref="T:System.Collections.Generic.IList`1"/>, if item is found; otherwise, a negative number that is the
		///		bitwise complement of the index of the next element that is larger than <paramref name="comparison"/> or, if there is no larger
		///		element, the bitwise complement of <see cref="P:System.Collections.ObjectModel.ReadOnlyCollection`1.Count"/>.
		/// </returns>
		public static int BinarySearch<T>( this IList<T> list,
		                                   int startIndex,
		                                   int length,
		                                   Func<T, int> comparison )
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }
			if (comparison == null) { throw new ArgumentNullException(nameof(comparison)); }

			// min and max are the inclusive bounds of the part not yet ruled out. startIndex and
			// length are used as given, so the range must lie within the list and be sorted by the
			// same order the comparison uses. With length 0, max is startIndex - 1, the loop never
			// runs and ~startIndex is returned.
			int min = startIndex;
			int max = startIndex + length - 1;
			while ( min <= max )
			{
				// Halving the difference instead of computing (min + max) / 2 keeps the sum from
				// overflowing Int32 for large indexes; the shift rounds down, so with min 2 and
				// max 5 the median is 3.
				int median = min + ((max - min) >> 1);
				int comparisonResult = comparison( list[median] );
				// A negative result means the element sorts before the target, so only the right
				// half can hold it; a positive result moves left, and zero returns that index.
				// With duplicate matches this may be any one of them, not necessarily the first.
				if (comparisonResult < 0) { min = median + 1; }
				else if (comparisonResult > 0) { max = median - 1; }
				else { return median; }
			}

			// On a miss, min has passed max and is the insertion point: the index of the first
			// larger element, or the range end. For [1, 3, 5] searching 4, median 1 (3 < 4) sets
			// min to 2 and median 2 (5 > 4) sets max to 1, so ~2 = -3 is returned and the caller
			// recovers 2 with ~result. The complement is negative even for insertion point 0 (~0 =
			// -1), so hits and misses never collide.
			return ~min;
		}


		/// <summary>
		///		Searches for the specified value within the parent list using their implementation of <see cref="M:Object.Equals(Object)" />.
		/// </summary>
		/// <typeparam name="T">The type of item stored in the list.</typeparam>
		/// <param name="list">The list to search.</param>
		/// <param name="value">The value for which to search.</param>
		/// <returns>
		///		The index of the element, or -1 if the element value was not found.
		/// </returns>
		public static int IndexOf<T>( this IList<T> list, T value )
			where T : IEquatable<T>
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			// An empty list returns -1 before any range check.
			if (list.Count == 0) { return -1; }

			return IndexOf( list, value, 0, list.Count );
		}


		/// <summary>
		///		Searches for the specified value within the parent list using their implementation of <see cref="M:Object.Equals(Object)" />.
		/// </summary>
		/// <typeparam name="T">The type of item stored in the list.</typeparam>
		/// <param name="list">The list to search.</param>
		/// <param name="value">The value for which to search.</param>
		/// <param name="startIndex">The index at which to begin the search.</param>
		/// <returns>
		///		The index of the element, or -1 if the element value was not found.
		/// </returns>
		public static int IndexOf<T>( this IList<T> list, T value, int startIndex )
			where T : IEquatable<T>
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			if (list.Count == 0) { return -1; }

			// count is everything from startIndex to the end; for Count 5 and startIndex 2 it is
			// 3, covering indexes 2, 3 and 4.
			return IndexOf( list, value, startIndex, list.Count - startIndex );
		}


		/// <summary>
		///		Searches for the specified value within the parent list using their implementation of <see cref="M:Object.Equals(Object)" />.
		/// </summary>
		/// <typeparam name="T">The type of item stored in the list.</typeparam>
		/// <param name="list">The list to search.</param>
		/// <param name="value">The value for which to search.</param>
		/// <param name="startIndex">The index at which to begin the search.</param>
		/// <param name="count">The amount of elements to search starting at the specified index.</param>
		/// <returns>
		///		The index of the element, or -1 if the element value was not found.
		/// </returns>
		public static int IndexOf<T>( this IList<T> list, T value, int startIndex, int count )
			where T : IEquatable<T>
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			// This early return runs before Validate.CollectionTArguments, so on an empty list
			// startIndex and count are never examined.
			if (list.Count == 0) { return -1; }

			Validate.CollectionTArguments( list, nameof(list), startIndex, nameof(startIndex), count, nameof(count), true );

			// max is exclusive: for startIndex 2 and count 3 the loop visits 2, 3 and 4.
			int max = startIndex + count;
			for ( int n = startIndex; n < max; ++n )
			{
				// A null target matches only a null element. Otherwise IEquatable<T>.Equals is
				// called on each non-null element, so Equals is never invoked on null. For
				// non-nullable value types value == null is always false and only the Equals
				// branch applies.
				if (value == null)
				{
					if (list[n] == null) { return n; }
				}
				else if (list[n] != null && list[n].Equals( value )) { return n; }
			}

			// No element in the range matched.
			return -1;
		}


		/// <summary>
		///		Searches for the specified value within the parent list using their implementation of <see cref="M:Object.Equals(Object)" />.
		/// </summary>
		/// <typeparam name="T">The type of item stored in the list.</typeparam>
		/// <param name="list">The list to search.</param>
		/// <param name="value">The value for which to search.</param>
		/// <returns>
		///		The index of the element, or -1 if the element value was not found.
		/// </returns>
		public static int LastIndexOf<T>( this IList<T> list, T value )
			where T : IEquatable<T>
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			if (list.Count == 0) { return -1; }

			// Starting at the last index with count equal to Count puts the lower bound at -1, so
			// the whole list is scanned from the end; with Count 5 it checks 4 down to 0.
			return LastIndexOf( list, value, list.Count - 1, list.Count );
		}


		/// <summary>
		///		Searches for the specified value within the parent list using their implementation of <see cref="M:Object.Equals(Object)" />.
		/// </summary>
		/// <typeparam name="T">The type of item stored in the list.</typeparam>
		/// <param name="list">The list to search.</param>
		/// <param name="value">The value for which to search.</param>
		/// <param name="startIndex">The index at which to begin the search.</param>
		/// <returns>
		///		The index of the element, or -1 if the element value was not found.
		/// </returns>
		public static int LastIndexOf<T>( this IList<T> list, T value, int startIndex )
			where T : IEquatable<T>
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			if (list.Count == 0) { return -1; }

			int index = startIndex;
			// count = startIndex + 1 reaches down to index 0: for startIndex 2 it is 3, and
			// indexes 2, 1 and 0 are checked. An out-of-range startIndex is rejected by the
			// overload this forwards to.
			int count = startIndex + 1;
			return LastIndexOf( list, value, index, count );
		}


		/// <summary>
		///		Searches for the specified value within the list using their implementation of <see cref="M:Object.Equals(Object)" />.
		/// </summary>
		/// <typeparam name="T">The type of item stored in the list.</typeparam>
		/// <param name="list">The list to search.</param>
		/// <param name="value">The value for which to search.</param>
		/// <param name="startIndex">
		///		The position at which to start the search,
		///		useful for implementing things such as regular expressions.
		/// </param>
		/// <param name="count">
		///		The maximum number of items to check as part of the search;
		///		use <see cref="P:ReadOnlyCollection`1.Count" /> or <paramref name="startIndex" /> + 1 for unlimited searching.
		/// </param>
		/// <returns>
		///		The index of the element, or -1 if the element value was not found.
		/// </returns>
		public static int LastIndexOf<T>( this IList<T> list, T value, int startIndex, int count )
			where T : IEquatable<T>
		{
			if (list == null) { throw new ArgumentNullException(nameof(list)); }

			// This return and the zero-count one below come before the range checks, so an empty
			// list or a count of 0 yields -1 even for an invalid startIndex.
			if (list.Count == 0) { return -1; }

			if (count == 0) { return -1; }

			// startIndex is the highest index examined and must address an existing element.
			if (startIndex < 0 || startIndex >= list.Count)
				{ throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, "Value cannot be less than zero nor exceed the maximum element index in the list."); }

			if (count < 0)
				{ throw new ArgumentOutOfRangeException(nameof(count), count, "Value cannot be less than zero."); }

			// min is the exclusive lower bound of the backward scan, and -1 means index 0 is
			// included. For startIndex 4 and count 2 it is 2, so only 4 and 3 are checked. For
			// startIndex 1 and count 3 it is -2, which would reach index -1, so the call throws.
			int min = startIndex - count;
			if (min < -1)
			{
				throw new ArgumentOutOfRangeException(
					nameof(count),
					count,
					"StartIndex ({0}) and Count ({1}) combined must not be less than -1 but is {2}.".Fmt( startIndex, count, startIndex - count ) );
			}

			// Walking downward returns the highest matching index in the window; the null and
			// Equals rules are the same as in IndexOf.
			for ( int n = startIndex; n > min; --n )
			{
				if (value == null)
				{
					if (list[n] == null) { return n; }
				}
				else if (list[n] != null && list[n].Equals( value )) { return n; }
			}

			return -1;
		}


	}
