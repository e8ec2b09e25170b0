/*
 * Wraps a read-only collection or list together with a delegate that builds a specialized
 * enumerator. A foreach over these struct types binds to the public GetEnumerator and receives a
 * TEnumerator, while callers going through the IEnumerable interfaces get the source's own
 * enumerator. Source and delegate are set once by the constructor, which rejects null for both.
 * Members reading them route through EqualityMethods.EnsureThisIsNotDefault, so a default(...)
 * instance is handled by that helper. GenericList adds indexing and conversions to the enumerable
 * and collection wrappers, carrying the same source and delegate across.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Meldanor.Utility
{
	public readonly struct GenericCollection<TSource, TItem, TEnumerator> : IEquatable<GenericCollection<TSource, TItem, TEnumerator>>, ICanBeDefault, IReadOnlyCollection<TItem>
		where TSource : IReadOnlyCollection<TItem>
		where TEnumerator : IEnumerator<TItem>
	{
		private readonly TSource source;
		private readonly Func<TSource, TEnumerator> getSpecializedEnumerator;

		#region Equality

		public override bool Equals(object obj) => obj is GenericCollection<TSource, TItem, TEnumerator> enumerable && Equals(enumerable);
		/// <summary>
		/// Two default instances are equal and a default never equals a constructed one; otherwise
		/// both the source and the enumerator delegate must match under
		/// EqualityMethods.DefaultEquals, so one source wrapped with delegates that DefaultEquals
		/// tells apart compares unequal.
		/// </summary>
		public bool Equals(GenericCollection<TSource, TItem, TEnumerator> other) => IsDefault ? other.IsDefault
					: !other.IsDefault && EqualityMethods.DefaultEquals(Source, other.Source)
					&& EqualityMethods.DefaultEquals(getSpecializedEnumerator, other.getSpecializedEnumerator);
		public static bool operator ==(GenericCollection<TSource, TItem, TEnumerator> left, GenericCollection<TSource, TItem, TEnumerator> right) => left.Equals(right);
		public static bool operator !=(GenericCollection<TSource, TItem, TEnumerator> left, GenericCollection<TSource, TItem, TEnumerator> right) => !left.Equals(right);
		/// <summary>
		/// Default hashes to 0, matching Equals treating all defaults alike; otherwise XORs the
		/// hashes of the same two values Equals compares.
		/// </summary>
		public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode() ^ getSpecializedEnumerator.GetHashCode();

		#endregion

		#region Inherited IEnumerable implementation

		/// <summary>
		/// Interface callers bypass the specialized delegate and get whatever enumerator the source
		/// itself hands out.
		/// </summary>
		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => Source.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Source.GetEnumerator();

		#endregion

		#region Inherited IReadOnlyCollection implementation
		public int Count => Source.Count;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int Length => Count;
		#endregion

		public GenericCollection(
				TSource source,
				Func<TSource, TEnumerator> getSpecializedEnumerator)
		{
			// Because of this check, any instance built through the constructor has a non-null
			// source; only default(...) leaves the field unset.
			this.source = source ?? throw new ArgumentNullException(nameof(source));
			this.getSpecializedEnumerator = getSpecializedEnumerator
				?? throw new ArgumentNullException(nameof(getSpecializedEnumerator));
		}

		public TSource Source => EqualityMethods.EnsureThisIsNotDefault(in this, in source);

		/// <summary>
		/// Only the delegate passes through the default guard; the source field is then handed to
		/// it directly.
		/// </summary>
		public TEnumerator GetEnumerator()
			=> EqualityMethods.EnsureThisIsNotDefault(in this, in getSpecializedEnumerator)(source);

		public bool IsDefault => EqualityMethods.IsDefaultValue(source);

		/// <summary>
		/// Count reads Source, so the default guard runs before the raw field is passed on; a
		/// source with 3 items yields a wrapper over the same source and delegate, an empty one
		/// yields null.
		/// </summary>
		public NonEmptyGenericCollection<TSource, TItem, TEnumerator>? ToNonEmpty()
			=> Count > 0
					? new NonEmptyGenericCollection<TSource, TItem, TEnumerator>(source, getSpecializedEnumerator)
					: default(NonEmptyGenericCollection<TSource, TItem, TEnumerator>?);
	}

	
	public readonly struct GenericList<TSource, TItem, TEnumerator> : IEquatable<GenericList<TSource, TItem, TEnumerator>>, ICanBeDefault, IReadOnlyList<TItem>
		where TSource : IReadOnlyList<TItem>
		where TEnumerator : IEnumerator<TItem>
	{
		private readonly TSource source;
		private readonly Func<TSource, TEnumerator> getSpecializedEnumerator;

		#region Equality
		public override bool Equals(object obj) => obj is GenericList<TSource, TItem, TEnumerator> enumerable && Equals(enumerable);
		public bool Equals(GenericList<TSource, TItem, TEnumerator> other) => IsDefault ? other.IsDefault
					: !other.IsDefault && EqualityMethods.DefaultEquals(Source, other.Source)
					&& EqualityMethods.DefaultEquals(getSpecializedEnumerator, other.getSpecializedEnumerator);
		public static bool operator ==(GenericList<TSource, TItem, TEnumerator> left, GenericList<TSource, TItem, TEnumerator> right) => left.Equals(right);
		public static bool operator !=(GenericList<TSource, TItem, TEnumerator> left, GenericList<TSource, TItem, TEnumerator> right) => !left.Equals(right);
		public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode() ^ getSpecializedEnumerator.GetHashCode();
		#endregion

		#region Inherited IEnumerable implementation
		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => Source.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Source.GetEnumerator();
		#endregion

		#region Inherited IReadOnlyList implementation
		public int Count => Source.Count;

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public int Length => Count;

		/// <summary>
		/// Indexes straight into Source, so range checks and their exceptions are those of the
		/// underlying IReadOnlyList.
		/// </summary>
		public TItem this[int index] => Source[index];
		#endregion

		#region Conversions
		/// <summary>
		/// Both conversions read Source, so they pass the default guard, and they keep the same
		/// delegate.
		/// </summary>
		public static implicit operator GenericEnumerable<TSource, TItem, TEnumerator>(GenericList<TSource, TItem, TEnumerator> self) => self.ToGenericEnumerable();
		public static implicit operator GenericCollection<TSource, TItem, TEnumerator>(GenericList<TSource, TItem, TEnumerator> self) => self.ToGenericCollection();
		#endregion

		public GenericList(
				TSource source,
				Func<TSource, TEnumerator> getSpecializedEnumerator)
		{
			this.source = source ?? throw new ArgumentNullException(nameof(source));
			this.getSpecializedEnumerator = getSpecializedEnumerator
				?? throw new ArgumentNullException(nameof(getSpecializedEnumerator));
		}

		public TSource Source => EqualityMethods.EnsureThisIsNotDefault(in this, in source);

		public TEnumerator GetEnumerator()
			=> EqualityMethods.EnsureThisIsNotDefault(in this, in getSpecializedEnumerator)(source);

		public bool IsDefault => EqualityMethods.IsDefaultValue(source);

		public GenericEnumerable<TSource, TItem, TEnumerator> ToGenericEnumerable() => new GenericEnumerable<TSource, TItem, TEnumerator>(Source, getSpecializedEnumerator);
		public GenericCollection<TSource, TItem, TEnumerator> ToGenericCollection() => new GenericCollection<TSource, TItem, TEnumerator>(Source, getSpecializedEnumerator);
		public NonEmptyGenericCollection<TSource, TItem, TEnumerator>? ToNonEmpty()
			=> Count > 0
					? new NonEmptyGenericCollection<TSource, TItem, TEnumerator>(source, getSpecializedEnumerator)
					: default(NonEmptyGenericCollection<TSource, TItem, TEnumerator>?);
	}
}
