/*
 * Holds a non-empty sequence and its first element, computing First once at construction so later
 * reads do not enumerate. The public constructor verifies a positive Count, while the internal
 * ones accept any enumerable and leave non-emptiness to the caller. Equality and hashing look only
 * at Source, never at the cached First.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility
{
	public readonly struct NonEmptyEnumerable<TItem> : IEnumerable<TItem>, INonEmptyEnumerable<TItem>, IEquatable<NonEmptyEnumerable<TItem>>, ICanBeDefault
	{
		public static NonEmptyEnumerable<TItem> Single(TItem item) => new NonEmptyEnumerable<TItem>(new[] { item });

		public NonEmptyEnumerable(IReadOnlyCollection<TItem> source)
		{
			Source = source ?? throw new ArgumentNullException(nameof(source));

			// Count must be positive before index 0 is read below; for a list source of [4, 5],
			// First becomes 4 via the indexer, while a plain collection goes through LINQ First.
			if (source.Count <= 0)
				throw new ArgumentException("Collection cannot be empty.", nameof(source));

			// If list or an indexable collection, just return the first item:
			if (source is IReadOnlyList<TItem> isList)
				First = isList[0];
			else if (source is IList<TItem>  isCollectionList)
				First = isCollectionList[0];
			else
				First = source.First();
        }

		/// <summary>
		/// Skips the count check, so on an empty source the indexer or LINQ First throws instead of
		/// the ArgumentException the public constructor gives.
		/// </summary>
		internal NonEmptyEnumerable(IEnumerable<TItem> internallyTrustedSource)
		{
			Source = internallyTrustedSource ?? throw new ArgumentNullException(nameof(internallyTrustedSource));

			// If list or an indexable collection, just return the first item:
			if (internallyTrustedSource is IReadOnlyList<TItem> isList)
				First = isList[0];
			else if (internallyTrustedSource is IList<TItem> isCollectionList)
				First = isCollectionList[0];
			else
				First = internallyTrustedSource.First();
		}

		/// <summary>
		/// The given first is stored as is, without checking it against the source's actual first
		/// element.
		/// </summary>
		internal NonEmptyEnumerable(IEnumerable<TItem> internallyTrustedSource, TItem first)
		{
			Source = internallyTrustedSource
				?? throw new ArgumentNullException(nameof(internallyTrustedSource));
			First = first;
		}

		public IEnumerable<TItem> Source { get; }
		public TItem First { get; }
		public bool IsDefault => Source is null;

		#region Equality

		public override bool Equals(object obj)
			=> obj is NonEmptyEnumerable<TItem> enumerable && Equals(enumerable);
		public bool Equals(NonEmptyEnumerable<TItem> other)
			=> IsDefault ? other.IsDefault
                : !other.IsDefault && EqualityMethods.DefaultEquals(Source, other.Source);
		public static bool operator ==(NonEmptyEnumerable<TItem> left, NonEmptyEnumerable<TItem> right)
			=> left.Equals(right);
		public static bool operator !=(NonEmptyEnumerable<TItem> left, NonEmptyEnumerable<TItem> right)
			=> !left.Equals(right);
		public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode();

		#endregion

		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => Source.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Source.GetEnumerator();
	}
}
