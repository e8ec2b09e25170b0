/*
 * Wraps a mutable List that was non-empty when wrapped, exposing indexing, First and Last, and a
 * public GetEnumerator returning List<T>.Enumerator for foreach on the wrapper. Conversions to the
 * read-only list, collection and enumerable wrappers pass the same List instance, each rerunning
 * its own non-empty check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Meldanor.Utility
{
	public static class NonEmptyList
	{
		public static NonEmptyList<TItem> From<TItem>(List<TItem> source) => new NonEmptyList<TItem>(source);

		public static NonEmptyList<TItem> AssertIsNonEmpty<TItem>(this List<TItem> source)
			=> new NonEmptyList<TItem>(source);
	}

	public readonly struct NonEmptyList<TItem>
		: INonEmptyList<TItem>, IEquatable<NonEmptyList<TItem>>, ICanBeDefault
	{
		
		/// <summary>
		/// Hands out the wrapped List itself; items removed through it stay removed in the wrapper,
		/// and the count check is not repeated, so First and Last index whatever the list then
		/// holds.
		/// </summary>
		public static implicit operator List<TItem>(NonEmptyList<TItem> self) => self.Source;
		public static implicit operator NonEmptyROList<TItem>(NonEmptyList<TItem> self) => new NonEmptyROList<TItem>(self.Source);

		/// <summary>
		/// Capacity 1 matches the single item added by the collection initializer.
		/// </summary>
		public static NonEmptyList<TItem> Single(TItem item) => new NonEmptyList<TItem>(new List<TItem>(1) { item });

		
		public NonEmptyList(List<TItem> source)
		{
			Source = source ?? throw new ArgumentNullException(nameof(source));

			if (source.Count <= 0)
				throw new ArgumentException("List cannot be empty.", nameof(source));
		}

		public List<TItem> Source { get; }
		public bool IsDefault => Source is null;

		#region LINQ-Like
		public List<TItem>.Enumerator GetEnumerator() => Source.GetEnumerator();
		#endregion

		#region Equality

		public override bool Equals(object obj) => obj is NonEmptyList<TItem> list && Equals(list);
		public bool Equals(NonEmptyList<TItem> other) => IsDefault ? other.IsDefault
			: !other.IsDefault && EqualityMethods.DefaultEquals(Source, other.Source);
		public static bool operator ==(NonEmptyList<TItem> left, NonEmptyList<TItem> right) => left.Equals(right);
		public static bool operator !=(NonEmptyList<TItem> left, NonEmptyList<TItem> right) => !left.Equals(right);
		public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode();
		#endregion

		/// <summary>
		/// The as casts box the List&lt;T&gt;.Enumerator struct for interface callers; foreach on
		/// the wrapper itself uses the unboxed public GetEnumerator.
		/// </summary>
		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => Source.GetEnumerator() as IEnumerator<TItem>;
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Source.GetEnumerator() as System.Collections.IEnumerator;

		public static implicit operator NonEmptyCollection<TItem>(NonEmptyList<TItem> self) => new NonEmptyCollection<TItem>(self.Source);
		public static implicit operator NonEmptyEnumerable<TItem>(NonEmptyList<TItem> self) => new NonEmptyEnumerable<TItem>(self.Source);

		public int Count => Source.Count;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int Length => Count;

		public TItem this[int index] => Source[index];

		public TItem First => Source[0];
		/// <summary>
		/// For a list of 3 items Count - 1 is 2, the last valid index.
		/// </summary>
		public TItem Last => Source[Count - 1];
	}
}
