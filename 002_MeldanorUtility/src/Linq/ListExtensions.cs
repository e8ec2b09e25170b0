/*
 * Extension methods that binary-search a sorted range of an IList<T>, wrap a list as read-only,
 * and shuffle a list in place. Every BinarySearch overload ends up in the one taking Func<T, int>,
 * which compares a single element against the target. The other overloads only turn
 * IComparable<T>, Comparer<T> or Comparison<T> into that form, checking their arguments on the
 * way. The Shuffle overloads likewise end up in the one taking a Random.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Meldanor.Utility.Linq
{
	public static class ListExtensions
	{
		public static int BinarySearch<T>(this IList<T> list, T desired)
			where T :  IComparable<T> =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, 0, list.Count, desired, (x, y) => x.CompareTo(y));

		public static int BinarySearch<T>(this IList<T> list, int startIndex, int length, T desired)
			where T :  IComparable<T> =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, startIndex, length, desired, (x, y) => x.CompareTo(y));

		public static int BinarySearch<T>(this IList<T> list, T desired, Comparer<T> comparer) =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, 0, list.Count, desired, comparer);

		public static int BinarySearch<T>(this IList<T> list, int startIndex, int length, T desired, Comparer<T> comparer) =>
			comparer == null
				? throw new ArgumentNullException(nameof(comparer))
				: BinarySearch(list, startIndex, length, desired, comparer.Compare);

		public static int BinarySearch<T>(this IList<T> list, T desired, Comparison<T> comparison) =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, 0, list.Count, desired, comparison);

		/// <summary>
		/// The element is passed first, so a negative result means the element sorts before the
		/// target and the search moves right.
		/// </summary>
		public static int BinarySearch<T>(this IList<T> list, int startIndex, int length, T desired, Comparison<T> comparison) =>
			comparison == null
				? throw new ArgumentNullException(nameof(comparison))
				: BinarySearch(list, startIndex, length, e => comparison(e, desired));

		public static int BinarySearch<T>(this IList<T> list, Func<T, int> comparison) =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, 0, list.Count, comparison);

		/// <summary>
		/// The func must return negative before the match, zero at it and positive after, and the
		/// range must be sorted that way. A miss returns the complement of the insertion point. For
		/// [1, 3, 5] searching 4, lo goes from 0 to 2 and hi from 2 to 1, giving ~2 = -3, and ~(-3)
		/// recovers index 2.
		/// </summary>
		public static int BinarySearch<T>(this IList<T> list, int startIndex, int length, Func<T, int> comparison)
		{
			if (list == null) throw new ArgumentNullException(nameof(list));
			if (comparison == null) throw new ArgumentNullException(nameof(comparison));

			var lo = startIndex;
			var hi = startIndex + length - 1;
			while (lo <= hi)
			{
				// The midpoint is taken from the difference, so lo + hi can never overflow int.
				var i = lo + ((hi - lo) >> 1);
				var order = comparison(list[i]);
				if (order < 0)
					lo = i + 1;
				else if (order > 0)
					hi = i - 1;
				else
					return i;
			}
			return ~lo;
		}

		public static ReadOnlyCollection<T> AsReadOnlyCollection<T>(this IList<T> list) =>
			new ReadOnlyCollection<T>(list);
		
		public static IList<T> Shuffle<T>(this IList<T> list) => list.Shuffle(new Random());

		/// <summary>
		/// The same seed gives the same order with the same Random implementation.
		/// </summary>
		public static IList<T> Shuffle<T>(this IList<T> list, int seed) => list.Shuffle(new Random(seed));

		/// <summary>
		/// Each position i takes an element chosen from i to n-1, so the list is shuffled in place
		/// and the same instance is returned.
		/// </summary>
		public static IList<T> Shuffle<T>(this IList<T> list, Random random) 
		{
			if (list is null) throw new ArgumentNullException(nameof(list));
			if (random is null) throw new ArgumentNullException(nameof(random));
				
			var n = list.Count;
			for (var i = 0; i < n; i++)
			{
				// NOTE: It is essentially equivalent to i plus rand between 0-n that hasn't already been used.
				var j = i + random.Next(n - i); // Remaining number of ints times a pseudo-random 0-1
				T temp = list[j];
				list[j] = list[i];
				list[i] = temp;
			}
			return list;
		}
	}
}
