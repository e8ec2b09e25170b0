/*
 * Pairs any enumerable with a delegate producing a specialized enumerator, so foreach on the
 * struct uses TEnumerator while interface callers get Source's own enumerator. Unlike the
 * collection wrappers, Source is stored without a null check and read directly, with no default
 * guard.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
	public readonly struct GenericEnumerable<TSource, TItem, TEnumerator> : IEquatable<GenericEnumerable<TSource, TItem, TEnumerator>>, ICanBeDefault, IEnumerable<TItem>
		where TSource : IEnumerable<TItem>
		where TEnumerator : IEnumerator<TItem>
	{
		private readonly Func<TSource, TEnumerator> getSpecializedEnumerator;

		#region Equality
		public override bool Equals(object obj) => obj is GenericEnumerable<TSource, TItem, TEnumerator> enumerable && Equals(enumerable);
		public bool Equals(GenericEnumerable<TSource, TItem, TEnumerator> other) => IsDefault ? other.IsDefault
					: !other.IsDefault && EqualityMethods.DefaultEquals(Source, other.Source)
					&& EqualityMethods.DefaultEquals(getSpecializedEnumerator, other.getSpecializedEnumerator);
		public static bool operator ==(GenericEnumerable<TSource, TItem, TEnumerator> left, GenericEnumerable<TSource, TItem, TEnumerator> right) => left.Equals(right);
		public static bool operator !=(GenericEnumerable<TSource, TItem, TEnumerator> left, GenericEnumerable<TSource, TItem, TEnumerator> right) => !left.Equals(right);
		public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode() ^ getSpecializedEnumerator.GetHashCode();
		#endregion
		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => Source.GetEnumerator();
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Source.GetEnumerator();

		public GenericEnumerable(
				TSource source,
				Func<TSource, TEnumerator> getSpecializedEnumerator)
		{
			Source = source;
			this.getSpecializedEnumerator = getSpecializedEnumerator
				?? throw new ArgumentNullException(nameof(getSpecializedEnumerator));
		}

		public bool IsDefault => EqualityMethods.IsDefaultValue(Source);

		public TSource Source { get; }

		/// <summary>
		/// Invokes the delegate on each call, so First and every foreach start a fresh enumerator
		/// from Source.
		/// </summary>
		public TEnumerator GetEnumerator() => getSpecializedEnumerator(Source);

		public TItem First
		{
			get
			{
				// using disposes the enumerator both when the first MoveNext succeeds and when the
				// empty case throws. For a source yielding 7 then 8, MoveNext returns true and 7
				// is returned without reading further.
				using var e = GetEnumerator();
				bool success = e.MoveNext();
				if(!success)
					throw new InvalidOperationException("Enumerable is empty (could not move to first item).");
				return e.Current;
			}
		}
	}
}
