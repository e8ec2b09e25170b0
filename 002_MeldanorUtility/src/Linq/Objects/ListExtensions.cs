/*
 * Variants of the list extensions in which the list type is its own type parameter, constrained to
 * IList<TItem>, offering binary search over a sorted range and a read-only wrapper. Every search
 * overload reduces to the range search taking Func<TItem, int>. The others adapt
 * IComparable<TItem>, Comparer<TItem> or Comparison<TItem> to it and check their arguments along
 * the way.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Meldanor.Utility.Linq.Objects
{
	public static class ListExtensions
	{
		public static int BinarySearch<TList, TItem>(this TList list, TItem desired)
			where TList :  IList<TItem> where TItem :  IComparable<TItem> =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, 0, list.Count, desired, (x, y) => x.CompareTo(y));

		public static int BinarySearch<TList, TItem>(this TList list, int startIndex, int length, TItem desired)
			where TList :  IList<TItem> where TItem :  IComparable<TItem> =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, startIndex, length, desired, (x, y) => x.CompareTo(y));

		public static int BinarySearch<TList, TItem>(this TList list, TItem desired, Comparer<TItem> comparer)
			where TList :  IList<TItem> =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, 0, list.Count, desired, comparer);

		public static int BinarySearch<TList, TItem>(this TList list, int startIndex, int length, TItem desired, Comparer<TItem> comparer)
			where TList :  IList<TItem> =>
			comparer == null
				? throw new ArgumentNullException(nameof(comparer))
				: BinarySearch(list, startIndex, length, desired, comparer.Compare);

		public static int BinarySearch<TList, TItem>(this TList list, TItem desired, Comparison<TItem> comparison)
			where TList :  IList<TItem> =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, 0, list.Count, desired, comparison);

		/// <summary>
		/// The type arguments are written out because TItem cannot be inferred from a lambda
		/// together with a constrained TList.
		/// </summary>
		public static int BinarySearch<TList, TItem>(this TList list, int startIndex, int length, TItem desired, Comparison<TItem> comparison)
			where TList :  IList<TItem> =>
			comparison == null
				? throw new ArgumentNullException(nameof(comparison))
				: BinarySearch<TList, TItem>(list, startIndex, length, e => comparison(e, desired));

		public static int BinarySearch<TList, TItem>(this TList list, Func<TItem, int> comparison)
			where TList :  IList<TItem> =>
			list == null
				? throw new ArgumentNullException(nameof(list))
				: BinarySearch(list, 0, list.Count, comparison);

		/// <summary>
		/// Returns the matching index, or the complement of the index where the target would be
		/// inserted. For [2, 4, 6] searching 7, lo ends at 3 and the result is ~3 = -4. When
		/// several elements compare equal, whichever one the probing reaches first is returned.
		/// </summary>
		public static int BinarySearch<TList, TItem>(this TList list, int startIndex, int length, Func<TItem, int> comparison)
			where TList :  IList<TItem>
		{
			if (list == null) throw new ArgumentNullException(nameof(list));
			if (comparison == null) throw new ArgumentNullException(nameof(comparison));

			var lo = startIndex;
			var hi = startIndex + length - 1;
			while (lo <= hi)
			{
				// Halving the difference keeps lo + hi from overflowing for large indices.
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

		/// <summary>
		/// TItem is not inferred from the TList constraint, so both type arguments must be written.
		/// The wrapper reads through to the list rather than copying it.
		/// </summary>
		public static ReadOnlyCollection<TItem> AsReadOnlyCollection<TList, TItem>(this TList source)
			where TList :  IList<TItem> =>
			new ReadOnlyCollection<TItem>(source);
	}
}
