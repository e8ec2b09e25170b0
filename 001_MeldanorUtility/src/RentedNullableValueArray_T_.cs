using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    /// <summary>
    /// Represents a rented nullable struct array.
    /// </summary>
    /// <typeparam name="T">Type of value.</typeparam>
    /// <remarks>
    /// <para>
    /// Multiple instances of this type rented from the same source must remain independent.
    /// That is, each must be independently disposed and the underlying rented array is distinct.
    /// </para>
    /// </remarks>
    public struct RentedNullableValueArray<T> : IDisposable, IReadOnlyList<T?>, IList<T?>, IEquatable<RentedNullableValueArray<T>>
        where T : struct
    {
        /// <summary>
        /// Implicitly converts one rented value array to the an exposed array.
        /// </summary>
        /// <param name="self">Rented array segment.</param>
        /// <returns>Exposed array.</returns>
        public static implicit operator T?[](RentedNullableValueArray<T> self)
            => self.Array;

        /// <summary>
        /// Implicitly converts one rented value array to the an exposed array segment.
        /// </summary>
        /// <param name="self">Rented array segment.</param>
        /// <returns>Exposed array segment.</returns>
        public static implicit operator ArraySegment<T?>(RentedNullableValueArray<T> self)
            => self.AsSegment;

        /// <summary>
        /// Underlying pool to manage.
        /// </summary>
        private readonly ArrayPool<T?> pool;

        /// <summary>
        /// Rents an array from the pool.
        /// </summary>
        /// <param name="pool">Array pool (non-null).</param>
        /// <param name="minimumLength">Minimum length of array.</param>
        public RentedNullableValueArray(ArrayPool<T?> pool, int minimumLength)
        {
            this.pool = pool ?? throw new ArgumentNullException(nameof(pool));
            this.Array = pool.Rent(minimumLength);
            this.MinimumLength = minimumLength;
            this.IsDisposed = false;
        }

        /// <summary>
        /// Rented array.
        /// </summary>
        public T?[] Array { get; }

        /// <summary>
        /// Requested minimum length.
        /// </summary>
        public int MinimumLength { get; }

        /// <summary>
        /// Whether the array was returned to the pool.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Segment of the rented array with the requested length.
        /// </summary>
        public ArraySegment<T?> AsSegment
        {
            get
            {
                if (this.Array == null)
                    throw new InvalidOperationException("This RentedNullableValueArray is invalid.");

                return new ArraySegment<T?>(this.Array, 0, this.MinimumLength);
            }
        }

        /// <summary>
        /// Returns the array to the pool without clearing it.
        /// </summary>
        public void Dispose()
        {
            if (this.Array == null || this.IsDisposed)
                return;

            this.pool.Return(this.Array, false);
            this.IsDisposed = true;
        }

        private IList<T?> SegmentAsIList => (IList<T?>)this.AsSegment;

        /// <summary>
        /// Sets all items within the requested length to null.
        /// </summary>
        public void Clear()
            => this.Clear(default(T?));

        /// <summary>
        /// Sets all items within the requested length to a value.
        /// </summary>
        /// <param name="defaultValue">Value to set.</param>
        public void Clear(T? defaultValue)
        {
            for (var i = 0; i < this.MinimumLength; i++)
                this.Array[i] = defaultValue;
        }

        public T? this[int index]
        {
            get
            {
                if (index < 0 || index >= this.MinimumLength)
                    throw new ArgumentOutOfRangeException(nameof(index), index, StringFormatExtensions.Fmt("Index must be in the range [0-{0:d}) (exclusive upper-bound).", this.MinimumLength));

                return this.Array[index];
            }
            set
            {
                if (index < 0 || index >= this.MinimumLength)
                    throw new ArgumentOutOfRangeException(nameof(index), index, StringFormatExtensions.Fmt("Index must be in the range [0-{0:d}) (exclusive upper-bound).", this.MinimumLength));

                this.Array[index] = value;
            }
        }

        public int IndexOf(T? item)
            => this.SegmentAsIList.IndexOf(item);

        public bool Contains(T? item)
            => this.SegmentAsIList.Contains(item);

        public void CopyTo(T?[] array, int arrayIndex)
            => this.SegmentAsIList.CopyTo(array, arrayIndex);

        public IEnumerator<T?> GetEnumerator()
            => this.SegmentAsIList.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
            => this.SegmentAsIList.GetEnumerator();

        bool ICollection<T?>.IsReadOnly => false;

        int ICollection<T?>.Count => this.AsSegment.Count;

        int IReadOnlyCollection<T?>.Count => this.AsSegment.Count;

        void IList<T?>.Insert(int index, T? item)
            => throw new NotSupportedException("Cannot insert items into fixed-size arrays.");

        void IList<T?>.RemoveAt(int index)
            => throw new NotSupportedException("Cannot remove items from fixed-size arrays.");

        bool ICollection<T?>.Remove(T? item)
            => throw new NotSupportedException("Cannot remove items from fixed-size arrays.");

        void ICollection<T?>.Add(T? item)
            => throw new NotSupportedException("Cannot add items to fixed-size arrays.");

        void ICollection<T?>.Clear()
            => throw new NotSupportedException("Cannot truncate fixed-size arrays.");

        public override bool Equals(object? obj)
            => obj is RentedNullableValueArray<T> other && this.Equals(other);

        public bool Equals(RentedNullableValueArray<T> other)
        {
            if (ReferenceEquals(this.Array, other.Array))
            {
                if (this.IsDisposed || other.IsDisposed)
                    return false;

                if (this.MinimumLength == other.MinimumLength)
                    return true;

                throw new InvalidOperationException("Encountered non-disposed alias to same rented array. This should never happen.");
            }

            return false;
        }

        public override int GetHashCode()
            => this.Array?.GetHashCode() ?? 0;

        public static bool operator ==(RentedNullableValueArray<T> left, RentedNullableValueArray<T> right)
            => left.Equals(right);

        public static bool operator !=(RentedNullableValueArray<T> left, RentedNullableValueArray<T> right)
            => !left.Equals(right);
    }

    /// <summary>
    /// Represents a rented struct array.
    /// </summary>
    /// <typeparam name="T">Type of value.</typeparam>
    /// <remarks>
    /// <para>
    /// Multiple instances of this type rented from the same source must remain independent.
    /// That is, each must be independently disposed and the underlying rented array is distinct.
    /// </para>
    /// </remarks>
    public struct RentedValueArray<T> : IDisposable, IReadOnlyList<T>, IList<T>, IEquatable<RentedValueArray<T>>, IRentedArray<T>
        where T : struct
    {
        /// <summary>
        /// Implicitly converts one rented value array to the an exposed array.
        /// </summary>
        /// <param name="self">Rented array segment.</param>
        /// <returns>Exposed array.</returns>
        public static implicit operator T[](RentedValueArray<T> self)
            => self.Array;

        /// <summary>
        /// Implicitly converts one rented value array to the an exposed array segment.
        /// </summary>
        /// <param name="self">Rented array segment.</param>
        /// <returns>Exposed array segment.</returns>
        public static implicit operator ArraySegment<T>(RentedValueArray<T> self)
            => self.AsSegment;

        /// <summary>
        /// Underlying pool to manage.
        /// </summary>
        private readonly ArrayPool<T> pool;

        /// <summary>
        /// Rents an array from the pool.
        /// </summary>
        /// <param name="pool">Array pool (non-null).</param>
        /// <param name="minimumLength">Minimum length of array.</param>
        public RentedValueArray(ArrayPool<T> pool, int minimumLength)
        {
            this.pool = pool ?? throw new ArgumentNullException(nameof(pool));
            this.Array = pool.Rent(minimumLength);
            this.MinimumLength = minimumLength;
            this.IsDisposed = false;
        }

        /// <summary>
        /// Rented array.
        /// </summary>
        public T[] Array { get; }

        /// <summary>
        /// Requested minimum length.
        /// </summary>
        public int MinimumLength { get; }

        /// <summary>
        /// Whether the array was returned to the pool.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// Segment of the rented array with the requested length.
        /// </summary>
        public ArraySegment<T> AsSegment
        {
            get
            {
                if (this.Array == null)
                    throw new InvalidOperationException("This RentedValueArray is invalid.");

                return new ArraySegment<T>(this.Array, 0, this.MinimumLength);
            }
        }

        /// <summary>
        /// Returns the array to the pool without clearing it.
        /// </summary>
        public void Dispose()
        {
            if (this.Array == null || this.IsDisposed)
                return;

            this.pool.Return(this.Array, false);
            this.IsDisposed = true;
        }

        private IList<T> SegmentAsIList => (IList<T>)this.AsSegment;

        /// <summary>
        /// Sets all items within the requested length to a value.
        /// </summary>
        /// <param name="defaultValue">Value to set.</param>
        public void Clear(T defaultValue)
        {
            for (var i = 0; i < this.MinimumLength; i++)
                this.Array[i] = defaultValue;
        }

        public T this[int index]
        {
            get
            {
                if (index < 0 || index >= this.MinimumLength)
                    throw new ArgumentOutOfRangeException(nameof(index), index, StringFormatExtensions.Fmt("Index must be in the range [0-{0:d}) (exclusive upper-bound).", this.MinimumLength));

                return this.Array[index];
            }
            set
            {
                if (index < 0 || index >= this.MinimumLength)
                    throw new ArgumentOutOfRangeException(nameof(index), index, StringFormatExtensions.Fmt("Index must be in the range [0-{0:d}) (exclusive upper-bound).", this.MinimumLength));

                this.Array[index] = value;
            }
        }

        public int IndexOf(T item)
            => this.SegmentAsIList.IndexOf(item);

        public bool Contains(T item)
            => this.SegmentAsIList.Contains(item);

        public void CopyTo(T[] array, int arrayIndex)
            => this.SegmentAsIList.CopyTo(array, arrayIndex);

        public IEnumerator<T> GetEnumerator()
            => this.SegmentAsIList.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
            => this.SegmentAsIList.GetEnumerator();

        bool ICollection<T>.IsReadOnly => false;

        int ICollection<T>.Count => this.AsSegment.Count;

        int IReadOnlyCollection<T>.Count => this.AsSegment.Count;

        void IList<T>.Insert(int index, T item)
            => throw new NotSupportedException("Cannot insert items into fixed-size arrays.");

        void IList<T>.RemoveAt(int index)
            => throw new NotSupportedException("Cannot remove items from fixed-size arrays.");

        bool ICollection<T>.Remove(T item)
            => throw new NotSupportedException("Cannot remove items from fixed-size arrays.");

        void ICollection<T>.Add(T item)
            => throw new NotSupportedException("Cannot add items to fixed-size arrays.");

        void ICollection<T>.Clear()
            => throw new NotSupportedException("Cannot truncate fixed-size arrays.");

        public override bool Equals(object? obj)
            => obj is RentedValueArray<T> other && this.Equals(other);

        public bool Equals(RentedValueArray<T> other)
        {
            if (ReferenceEquals(this.Array, other.Array))
            {
                if (this.IsDisposed || other.IsDisposed)
                    return false;

                if (this.MinimumLength == other.MinimumLength)
                    return true;

                throw new InvalidOperationException("Encountered non-disposed alias to same rented array. This should never happen.");
            }

            return false;
        }

        public override int GetHashCode()
            => this.Array?.GetHashCode() ?? 0;

        public static bool operator ==(RentedValueArray<T> left, RentedValueArray<T> right)
            => left.Equals(right);

        public static bool operator !=(RentedValueArray<T> left, RentedValueArray<T> right)
            => !left.Equals(right);
    }
}
