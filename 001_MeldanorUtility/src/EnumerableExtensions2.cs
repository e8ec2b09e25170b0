/*
 * Extension methods that wrap sequences in the utility's collection types. WithLength pairs a
 * sequence with a declared count. The Select2 overloads build projection wrappers that hold the
 * source and the selector. ToNonEmptyList materializes a sequence and rejects it when it is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility {

    public static class EnumerableExtensions2 {

        public static EnumerableWithLength<T> WithLength<T>(this IEnumerable<T> source, Int32 count) {
            if (source == null) {
                throw new ArgumentNullException(nameof(source));
            }
            if (count < 0) {
                throw new ArgumentOutOfRangeException(paramName: nameof(count), actualValue: count, message: "Value cannot be negative.");
            }
            // When the count can be found without enumerating, it must equal the declared count,
            // so a 3-item list with count 4 throws. Otherwise the declared count is accepted
            // unchecked and the source is not enumerated here.
            if (source.TryGetCount(out var actualLength)) {
                if (actualLength != count) {
                    throw new ArgumentOutOfRangeException(paramName: nameof(count), actualValue: count, message: $"Source collection has an actual predetermined count of {actualLength} but the count argument is {count}.");
                } else {
                    return new EnumerableWithLength<T>(source, count);
                }
            } else {
                return new EnumerableWithLength<T>(source, count);
            }
        }

        #region Select2

        public static ListProjection<TIn, TOut> Select2<TIn, TOut>(this IReadOnlyList<TIn> source, Func<TIn, TOut> selector) {
            return new ListProjection<TIn, TOut>(source, selector);
        }

        /// <summary>
        /// Keeps the concrete collection type as TSource instead of reaching the source through the
        /// interface, unlike the overload below.
        /// </summary>
        public static CollectionProjection<TSource, TIn, TOut> Select2<TSource, TIn, TOut>(this TSource source, Func<TIn, TOut> selector)
            where TSource : IReadOnlyCollection<TIn> {
            return new CollectionProjection<TSource, TIn, TOut>(source, selector);
        }

        public static CollectionProjection<TIn, TOut> Select2<TIn, TOut>(this IReadOnlyCollection<TIn> source, Func<TIn, TOut> selector) {
            return new CollectionProjection<TIn, TOut>(source, selector);
        }

        #endregion
        #region ToNonEmpteryList

        public static NonEmptyList<T> ToNonEmptyList<T>(this System.Collections.Generic.IEnumerable<T> source) {
            // Enumerates the source exactly once into a list, so the emptiness test costs a full
            // pass and also works for sequences that can be read only once.
            var list = source.ToList();
            if (list.Count == 0) {
                throw new ArgumentException("Collection is empty.", nameof(source));
            }
            return new NonEmptyList<T>(list);
        }

        #endregion
    }
}
