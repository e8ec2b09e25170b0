/*
 * Wraps an array whose non-emptiness is checked once at construction and exposes it as a non-empty
 * list with its own struct enumerator, which foreach on the wrapper binds to. Implicit conversions
 * hand the same array to the other non-empty wrappers, each of which repeats its own checks.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
	public static class NonEmptyArray
	{
		public static NonEmptyArray<TItem> From<TItem>(TItem[] source) => new NonEmptyArray<TItem>(source);

		/// <summary>
		/// Extension form of From; both throw on a null or zero-length array rather than returning
		/// a default wrapper.
		/// </summary>
		public static NonEmptyArray<TItem> AssertIsNonEmpty<TItem>(this TItem[] source)
			=> new NonEmptyArray<TItem>(source);
	}

	public readonly struct NonEmptyArray<TItem>
		: INonEmptyList<TItem>, IEquatable<NonEmptyArray<TItem>>, IEquatable<TItem[]>
	{
		
		/// <summary>
		/// Returns the wrapped array itself, not a copy, so writes through it are visible in the
		/// wrapper.
		/// </summary>
		public static implicit operator TItem[](NonEmptyArray<TItem> self) => self.Source;
		public static implicit operator NonEmptyROList<TItem>(NonEmptyArray<TItem> self) => new NonEmptyROList<TItem>(self.Source);
		public static implicit operator NonEmptyCollection<TItem>(NonEmptyArray<TItem> self) => new NonEmptyCollection<TItem>(self.Source);
		public static implicit operator NonEmptyEnumerable<TItem>(NonEmptyArray<TItem> self) => new NonEmptyEnumerable<TItem>(self.Source);

		public static NonEmptyArray<TItem> Single(TItem item) => new NonEmptyArray<TItem>(new[] { item });

		
		public NonEmptyArray(TItem[] source)
		{
			Source = source ?? throw new ArgumentNullException(nameof(source));

			if (source.Length == 0)
				throw new ArgumentException("Array cannot be empty.", nameof(source));
		}

		
		public TItem this[int index] => Source[index];

	
		public TItem[] Source { get; }

		public bool IsDefault => Source is null;
		public int Count => Source.Length;
		public int Length => Source.Length;
		public TItem First => Source[0];
		/// <summary>
		/// Count - 1 is the last valid index: for a 3-element array, Last reads Source[2].
		/// </summary>
		public TItem Last => Source[Count - 1];

		public ArrayEnumerator GetEnumerator() => new ArrayEnumerator(Source);

		#region Unspecialized IEnumerable implementation
		IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => GetEnumerator() as IEnumerator<TItem>;
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
		#endregion
		
		#region Equality

		/// <summary>
		/// Equality is reference equality on the array, and a raw array also matches when it is the
		/// same instance; arrays with equal contents but different identity compare unequal.
		/// </summary>
		public override bool Equals(object obj)
			=> obj is NonEmptyArray<TItem> array ? Equals(array)
			    : obj is TItem[] rawArray && Source == rawArray;
		public override int GetHashCode() => Source?.GetHashCode() ?? 0;

		public bool Equals(NonEmptyArray<TItem> other) => Source == other.Source;
		public bool Equals(TItem[] array) => Source == array;

		public static bool operator ==(NonEmptyArray<TItem> left, NonEmptyArray<TItem> right) => left.Equals(right);
		public static bool operator !=(NonEmptyArray<TItem> left, NonEmptyArray<TItem> right) => !left.Equals(right);
		#endregion

		#region Enumerator
		public struct ArrayEnumerator : IEnumerator<TItem>
		{
			private readonly TItem[] _array;
			private int _index;

			public TItem Current => _array[_index];
			object System.Collections.IEnumerator.Current => Current;

			public ArrayEnumerator(TItem[] array)
			{
				this._array = array;
				this._index = -1;
			}
			/// <summary>
			/// _index starts at -1; for a 2-element array MoveNext steps to 0 and then 1, returning
			/// true each time, and at index 1 the test 1 &lt; 1 fails so it returns false without
			/// moving.
			/// </summary>
			public bool MoveNext()
			{
				if (_array is null)
					throw new InvalidOperationException("This ArrayEnumerator is default.");

				if (_index < _array.Length - 1)
				{
					_index++;
					return true;
				}

				return false;
			}
			readonly void IDisposable.Dispose() { }
			void System.Collections.IEnumerator.Reset() => _index = -1;
		}
		#endregion
	}
}
