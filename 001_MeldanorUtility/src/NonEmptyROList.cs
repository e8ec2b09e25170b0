/*
 * Wraps an IReadOnlyList that held at least one item when constructed, adding First and Last plus
 * equality that defers to EqualityMethods.DefaultEquals on the wrapped list. Its enumeration is
 * only the interface one from Source, and implicit conversions rewrap the same list as a
 * NonEmptyCollection or NonEmptyEnumerable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Meldanor.Utility
{
	public static class NonEmptyROList
	{
		public static NonEmptyROList<TItem> From<TItem>(IReadOnlyList<TItem> source) => new NonEmptyROList<TItem>(source);

		/// <summary>
		/// Extension form of From; both throw on null or an empty list.
		/// </summary>
		public static NonEmptyROList<TItem> AssertIsNonEmpty<TItem>(this IReadOnlyList<TItem> source)
			=> new NonEmptyROList<TItem>(source);
	}

	public readonly struct NonEmptyROList<TItem> : INonEmptyList<TItem>, IEquatable<NonEmptyROList<TItem>>, ICanBeDefault
	{
		
		public NonEmptyROList(IReadOnlyList<TItem> source)
		{
			Source = source ?? throw new ArgumentNullException(nameof(source));

			// Checked only here; Source is the caller's list, so First and Last rely on it not
			// being emptied afterwards.
			if (source.Count <= 0)
				throw new ArgumentException("List cannot be empty.", nameof(source));
		}

		
		public IReadOnlyList<TItem> Source { get; }
		public bool IsDefault => Source is null;

		
		#region Equality

		public override bool Equals(object obj) => obj is NonEmptyROList<TItem> other && Equals(other);
		/// <summary>
		/// Two defaults are equal, a default never equals a constructed instance, and GetHashCode
		/// returns 0 for default to stay consistent.
		/// </summary>
		public bool Equals(NonEmptyROList<TItem> other) => IsDefault ? other.IsDefault
			: !other.IsDefault && EqualityMethods.DefaultEquals(Source, other.Source);
		public static bool operator ==(NonEmptyROList<TItem> left, NonEmptyROList<TItem> right) => left.Equals(right);
		public static bool operator !=(NonEmptyROList<TItem> left, NonEmptyROList<TItem> right) => !left.Equals(right);
		public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode();
		#endregion

		#region Unspecialized IEnumerable implementation
		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => Source.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Source.GetEnumerator();
		#endregion

		#region Conversions
		public static implicit operator NonEmptyCollection<TItem>(NonEmptyROList<TItem> self) => new NonEmptyCollection<TItem>(self.Source);
		public static implicit operator NonEmptyEnumerable<TItem>(NonEmptyROList<TItem> self) => new NonEmptyEnumerable<TItem>(self.Source);
		#endregion

		#region Inherited IReadOnlyList implementation
		public int Count => Source.Count;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int Length => Count;

		public TItem this[int index] => Source[index];

		public TItem First => Source[0];
		/// <summary>
		/// With 5 items Count - 1 is 4; on a default instance Source is null, so this and the other
		/// Source reads throw NullReferenceException.
		/// </summary>
		public TItem Last => Source[Count - 1];
		#endregion
	}
}
