/*
 * Holds a read-only collection together with a delegate that produces its specialized enumerator.
 * A foreach over the struct binds to the public GetEnumerator and uses that enumerator, while
 * callers going through the interfaces get the source's own enumerator. A default instance is
 * judged from the source field alone, and Source and GetEnumerator pass the fields through
 * EnsureThisIsNotDefault. GenericEnumerable builds GenericEnumerable values from the same
 * source-plus-delegate pattern for lists and arrays, and its ArrayEnumerator walks an array by
 * index using sentinel values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Meldanor.Utility {
    public readonly struct NonEmptyGenericCollection<TSource, TItem, TEnumerator> : IEquatable<NonEmptyGenericCollection<TSource, TItem, TEnumerator>>, ICanBeDefault, INonEmptyCollection<TItem> where TSource : IReadOnlyCollection<TItem> where TEnumerator : IEnumerator<TItem> {
        private readonly TSource source;
        /// <summary>
        /// Called with the source to build the enumerator that the public GetEnumerator returns;
        /// Equals compares it by delegate equality.
        /// </summary>
        private readonly Func<TSource, TEnumerator> getSpecializedEnumerator;
        public override bool Equals(object obj) {
            if (obj is NonEmptyGenericCollection<TSource, TItem, TEnumerator>) {
                NonEmptyGenericCollection<TSource, TItem, TEnumerator> self = (NonEmptyGenericCollection<TSource, TItem, TEnumerator>)obj;
                return Equals(self);
            }
            return false;
        }

        /// <summary>
        /// Two default instances are equal, and a default never equals a non-default one; otherwise
        /// both the source and the enumerator delegate must match under
        /// EqualityMethods.DefaultEquals.
        /// </summary>
        public bool Equals(NonEmptyGenericCollection<TSource, TItem, TEnumerator> other) {
            if (IsDefault) {
                return other.IsDefault;
            }
            if (other.IsDefault) {
                return false;
            }
            return EqualityMethods.DefaultEquals(Source, other.Source)
                && EqualityMethods.DefaultEquals(getSpecializedEnumerator, other.getSpecializedEnumerator);
        }

        public static bool operator ==(NonEmptyGenericCollection<TSource, TItem, TEnumerator> left, NonEmptyGenericCollection<TSource, TItem, TEnumerator> right) {
            return left.Equals(right);
        }

        public static bool operator !=(NonEmptyGenericCollection<TSource, TItem, TEnumerator> left, NonEmptyGenericCollection<TSource, TItem, TEnumerator> right) {
            return !left.Equals(right);
        }

        /// <summary>
        /// Default hashes to 0, which agrees with Equals treating all default instances as equal;
        /// otherwise the source hash and the delegate hash are XORed.
        /// </summary>
        public override int GetHashCode() {
            if (IsDefault) {
                return 0;
            }
            return Source.GetHashCode() ^ getSpecializedEnumerator.GetHashCode();
        }

        /// <summary>
        /// Interface-based enumeration falls back to the source's own enumerator, not the
        /// specialized delegate, so code holding this as IEnumerable&lt;TItem&gt; gets the
        /// collection's standard enumerator.
        /// </summary>
        IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() {
            return Source.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return Source.GetEnumerator();
        }

        /// <summary>
        /// Both conversions read Source, so converting a default instance goes through the same
        /// guard as any other access.
        /// </summary>
        public static implicit operator NonEmptyCollection<TItem>(NonEmptyGenericCollection<TSource, TItem, TEnumerator> self) {
            return new NonEmptyCollection<TItem>(self.Source);
        }

        public static implicit operator NonEmptyEnumerable<TItem>(NonEmptyGenericCollection<TSource, TItem, TEnumerator> self) {
            return new NonEmptyEnumerable<TItem>(self.Source);
        }

        public int Count {
            get {
                return Source.Count;
            }
        }

        /// <summary>
        /// Alias for Count, hidden from designers and IntelliSense.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Length {
            get {
                return Count;
            }
        }

        /// <summary>
        /// Only null arguments are rejected; the source's item count is not examined.
        /// </summary>
        public NonEmptyGenericCollection(TSource source, Func<TSource, TEnumerator> getSpecializedEnumerator) {
            this.source = source ?? throw new ArgumentNullException(nameof(source));
            this.getSpecializedEnumerator = getSpecializedEnumerator ?? throw new ArgumentNullException(nameof(getSpecializedEnumerator));
        }

        public TSource Source {
            get {
                return this.EnsureThisIsNotDefault(source);
            }
        }

        /// <summary>
        /// foreach on this struct type binds to this method by pattern, so loops use TEnumerator
        /// directly and do not box a struct enumerator. The delegate receives the raw source field
        /// after the delegate itself has been guarded.
        /// </summary>
        public TEnumerator GetEnumerator() {
            return this.EnsureThisIsNotDefault(getSpecializedEnumerator).Invoke(source);
        }

        public bool IsDefault {
            get {
                return EqualityMethods.IsDefaultValue(source);
            }
        }

        /// <summary>
        /// Creates a fresh enumerator and disposes it after reading, so each access costs one
        /// enumerator. Throws InvalidOperationException when the source yields nothing.
        /// </summary>
        public TItem First {
            get {
                using (TEnumerator enumerator = GetEnumerator()) {
                    if (!enumerator.MoveNext()) {
                        throw new InvalidOperationException("Enumerable is empty (could not move to first item).");
                    } else {
                        return enumerator.Current;
                    }
                }
            }
        }
    }
    public static class GenericEnumerable {
        /// <summary>
        /// Passes the private GetListEnumerator as the enumerator factory, so enumeration yields
        /// List&lt;T&gt;.Enumerator, the list's struct enumerator.
        /// </summary>
        public static GenericEnumerable<List<TItem>, TItem, List<TItem>.Enumerator> FromList<TItem>(List<TItem> list) {
            if (list == null) {
                throw new ArgumentNullException(nameof(list));
            }
            return new GenericEnumerable<List<TItem>, TItem, List<TItem>.Enumerator>(list, GetListEnumerator);
        }

        private static List<TItem>.Enumerator GetListEnumerator<TItem>(List<TItem> list) {
            return list.GetEnumerator();
        }

        public static GenericEnumerable<TItem[], TItem, ArrayEnumerator<TItem>> FromArray<TItem>(TItem[] array) {
            if (array == null) {
                throw new ArgumentNullException(nameof(array));
            }
            return new GenericEnumerable<TItem[], TItem, ArrayEnumerator<TItem>>(array, GetArrayEnumerator);
        }

        private static ArrayEnumerator<TItem> GetArrayEnumerator<TItem>(TItem[] array) {
            return new ArrayEnumerator<TItem>(array);
        }

        /// <summary>
        /// Index-based array enumerator with four states: a null array for a default struct, idx -1
        /// before the first MoveNext, 0 to Length-1 on an item, and Int32.MaxValue after Dispose.
        /// It is a mutable struct, so each copy advances independently.
        /// </summary>
        public struct ArrayEnumerator<T> : IEnumerator<T> {
            private const Int32 BEFORE_START = -1; //will wrap to zero on first read operation
            private readonly T[] array;
            private Int32 idx;
            public ArrayEnumerator(T[] array) {
                this.array = array;
                this.idx = BEFORE_START;
            }
            /// <summary>
            /// Checked before every read, move or reset, so a default or disposed enumerator fails
            /// with an explicit exception before the array is touched.
            /// </summary>
            private void ValidateNotDefaultNotDisposed() {
                if (this.array == null) {
                    throw new InvalidOperationException("This enumerator is default.");
                }
                if (this.idx == Int32.MaxValue) {
                    throw new ObjectDisposedException("This enumerator has been disposed.");
                }
            }
            public T Current {
                get {
                    ValidateNotDefaultNotDisposed();
                    if (idx < 0) {
                        throw new InvalidOperationException("This enumerator has not moved to the first item yet.");
                    }
                    if (idx >= array.Length) {
                        throw new InvalidOperationException("This enumerator has moved past the end.");
                    }
                    return array[idx];
                }
            }
            /// <summary>
            /// Exposes the raw position, including the -1 and Int32.MaxValue sentinels.
            /// </summary>
            public Int32 Index {
                get {
                    return this.idx;
                }
            }
            [DoesNotThrow]
            public void Dispose() {
                // Int32.MaxValue is the disposed marker that ValidateNotDefaultNotDisposed tests
                // for.
                this.idx = Int32.MaxValue;
            }
            public Boolean MoveNext() {
                ValidateNotDefaultNotDisposed();
                // Advances only while another item exists. For a 2-item array, idx goes from -1 to
                // 0 to 1, then 2 <= 1 + 1 returns false and idx stays at 1. An empty array returns
                // false at once because 0 <= 0.
                if (this.array.Length <= this.idx + 1) {
                    return false;
                }
                ++this.idx;
                return true;
            }
            public void Reset() {
                ValidateNotDefaultNotDisposed();
                this.idx = BEFORE_START;
            }
            Object IEnumerator.Current {
                get {
                    return this.Current;
                }
            }
        }

    }
}
