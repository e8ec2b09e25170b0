/*
 * Uses the same design as the collection variant, but over any IEnumerable<TItem>. It stores a
 * source plus a delegate that makes the specialized enumerator, so foreach on the struct uses
 * TEnumerator while interface callers get the source's own enumerator. Default instances are
 * judged from the source field, compare equal only to each other and hash to 0. With no Count
 * available, First enumerates the source, and the only conversion offered is to
 * NonEmptyEnumerable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Meldanor.Utility {
    /// <summary>
    /// The Obsolete attribute makes every use raise a compiler warning that carries the message
    /// shown.
    /// </summary>
    [Obsolete("(Not obsolete, but untested, and needs more thought...")]
    public readonly struct NonEmptyGenericEnumerable<TSource, TItem, TEnumerator> : IEquatable<NonEmptyGenericEnumerable<TSource, TItem, TEnumerator>>, ICanBeDefault, INonEmptyEnumerable<TItem> where TSource : IEnumerable<TItem> where TEnumerator : IEnumerator<TItem> {
        private readonly TSource source;
        private readonly Func<TSource, TEnumerator> getSpecializedEnumerator;
        public override bool Equals(object obj) {
            if (obj is NonEmptyGenericEnumerable<TSource, TItem, TEnumerator>) {
                NonEmptyGenericEnumerable<TSource, TItem, TEnumerator> self = (NonEmptyGenericEnumerable<TSource, TItem, TEnumerator>)obj;
                return Equals(self);
            }
            return false;
        }

        public bool Equals(NonEmptyGenericEnumerable<TSource, TItem, TEnumerator> other) {
            if (IsDefault) {
                return other.IsDefault;
            }
            if (other.IsDefault) {
                return false;
            }
            // Sources and enumerator delegates are both compared, so two wrappers of the same
            // source with different factories are unequal.
            return EqualityMethods.DefaultEquals(Source, other.Source)
                && EqualityMethods.DefaultEquals(getSpecializedEnumerator, other.getSpecializedEnumerator);
        }

        public static bool operator ==(NonEmptyGenericEnumerable<TSource, TItem, TEnumerator> left, NonEmptyGenericEnumerable<TSource, TItem, TEnumerator> right) {
            return left.Equals(right);
        }

        public static bool operator !=(NonEmptyGenericEnumerable<TSource, TItem, TEnumerator> left, NonEmptyGenericEnumerable<TSource, TItem, TEnumerator> right) {
            return !left.Equals(right);
        }

        public override int GetHashCode() {
            if (IsDefault) {
                return 0;
            }
            return Source.GetHashCode() ^ getSpecializedEnumerator.GetHashCode();
        }

        /// <summary>
        /// Interface enumeration ignores getSpecializedEnumerator and uses the source's own
        /// GetEnumerator.
        /// </summary>
        IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() {
            return Source.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return Source.GetEnumerator();
        }

        public static implicit operator NonEmptyEnumerable<TItem>(NonEmptyGenericEnumerable<TSource, TItem, TEnumerator> self) {
            return new NonEmptyEnumerable<TItem>(self.Source);
        }

        /// <summary>
        /// Only null arguments are rejected; nothing enumerates the source to confirm that it has
        /// items.
        /// </summary>
        public NonEmptyGenericEnumerable(TSource source, Func<TSource, TEnumerator> getSpecializedEnumerator) {
            this.source = source ?? throw new ArgumentNullException(nameof(source));
            this.getSpecializedEnumerator = getSpecializedEnumerator ?? throw new ArgumentNullException(nameof(getSpecializedEnumerator));
        }

        public TSource Source {
            get {
                return this.EnsureThisIsNotDefault(source);
            }
        }

        /// <summary>
        /// Guards the delegate, then invokes it on the raw source field, returning a fresh
        /// enumerator on each call.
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
        /// Disposes its enumerator after reading the first item. On an empty source MoveNext fails
        /// and InvalidOperationException is thrown.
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
}
