/*
 * Wraps an IReadOnlyCollection that held at least one item when constructed, giving it a First
 * accessor and equality based on the wrapped collection. Single builds one from a one-element
 * array, and the conversion to NonEmptyEnumerable passes the same source through that type's own
 * checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Meldanor.Utility
{
	public static class NonEmptyCollection
	{
		public static NonEmptyCollection<TItem> From<TItem>(IReadOnlyCollection<TItem> source) => new NonEmptyCollection<TItem>(source);

		public static NonEmptyCollection<TItem> AssertIsNonEmpty<TItem>(this IReadOnlyCollection<TItem> source)
			=> new NonEmptyCollection<TItem>(source);
	}

	public readonly struct NonEmptyCollection<TItem> : IReadOnlyCollection<TItem>, INonEmptyCollection<TItem>, IEquatable<NonEmptyCollection<TItem>>, ICanBeDefault
	{
		public static NonEmptyCollection<TItem> Single(TItem item) => new NonEmptyCollection<TItem>(new[] { item });

		
		public NonEmptyCollection(IReadOnlyCollection<TItem> source)
		{
			Source = source ?? throw new ArgumentNullException(nameof(source));

			// Count is read only here, so the non-empty guarantee reflects the collection at
			// construction time.
			if (source.Count <= 0)
				throw new ArgumentException("Collection cannot be empty.", nameof(source));
		}

		public IReadOnlyCollection<TItem> Source { get; }
		public bool IsDefault => Source is null;
		/// <summary>
		/// Uses LINQ First on every read; nothing is cached.
		/// </summary>
		public TItem First => Source.First();

		public override bool Equals(object obj) => obj is NonEmptyCollection<TItem> items && Equals(items);
		/// <summary>
		/// Default equals only default; otherwise EqualityMethods.DefaultEquals decides on the two
		/// sources, and GetHashCode returns 0 for default to match.
		/// </summary>
		public bool Equals(NonEmptyCollection<TItem> other) => IsDefault ? other.IsDefault
			: !other.IsDefault && EqualityMethods.DefaultEquals(Source, other.Source);
		public static bool operator ==(NonEmptyCollection<TItem> left, NonEmptyCollection<TItem> right) => left.Equals(right);
		public static bool operator !=(NonEmptyCollection<TItem> left, NonEmptyCollection<TItem> right) => !left.Equals(right);
		public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode();

		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => Source.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Source.GetEnumerator();

		public static implicit operator NonEmptyEnumerable<TItem>(NonEmptyCollection<TItem> self) => new NonEmptyEnumerable<TItem>(self.Source);

		public int Count => Source.Count;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int Length => Count;
	}
}
