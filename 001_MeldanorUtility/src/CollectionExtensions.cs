using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility
{
    public static class CollectionExtensions
    {
        public static void AddThese<T>([SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")] this ICollection<T> collection, params T[] itemsArgs)
        {
            if (itemsArgs is null || itemsArgs.Length == 0)
                return;
            AddRange(collection, itemsArgs);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection is null) throw new ArgumentNullException(nameof(collection));
            if (items is null) throw new ArgumentNullException(nameof(items));

            foreach (var item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Faster version of <see cref="System.Linq.Enumerable.ToArray{T}" /> for <see cref="IReadOnlyCollection{T}" />.
        /// </summary>
        public static T[] ToArray2<T>(this IReadOnlyCollection<T> source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (source is System.Collections.Generic.ICollection<T> collection)
                return Enumerable.ToArray(collection);

            var array = new T[source.Count];
            var count = ((IEnumerable<T>)source).CopyTo(array, 0, source.Count);
            if (count != array.Length) throw new InvalidOperationException("Only " + count.Fmt("N0") + " item were copied instead of the expected " + array.Length.Fmt("N0") + " items.");

            return array;
        }

        /// <summary>
        /// Adaption of <see cref="Enumerable.ToArray{T}" />,
        /// but which assumes result to be immutable and will return the passed <paramref name="source" /> if of specific type.
        /// </summary>
        /// <param name="source">The source to convert into an array.</param>
        /// <param name="alwaysCopy">Should the result always be a new copy? If <see langword="false" />, then the original <paramref name="source"/> will be returned if an array instance. If <see langword="true" />, then the result is always a new instance.</param>
        public static T[] ToArray2<T>(this IEnumerable<T> source, bool alwaysCopy)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (source is T[] array)
            {
                if (alwaysCopy)
                {
                    if (array.Length != 0)
                    {
                        var copy = new T[array.Length];
                        Array.Copy(array, 0, copy, 0, array.Length);
                        return copy;
                    }
                    return Array.Empty<T>();
                }
                return array;
            }

            if (source is ICollection<T> collection)
            {
                if (collection.Count == 0)
                    return Array.Empty<T>();

                array = new T[collection.Count];
                collection.CopyTo(array, 0);
                return array;
            }
            if (source is IReadOnlyCollection<T> customCollection)
            {
                if (customCollection.Count == 0)
                    return Array.Empty<T>();

                var customArray = new T[customCollection.Count];

                var pointer = 0;
                foreach (var item in source)
                {
                    customArray[pointer] = item;
                    pointer += 1;
                }

                return customArray;
            }
            return Enumerable.ToArray(source);
        }
    }
}
