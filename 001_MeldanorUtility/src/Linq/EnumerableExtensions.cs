/*
 * Extension methods over IEnumerable<T> that check their arguments eagerly and then work in one
 * pass. They count without enumerating where the type allows it, copy into arrays with or without
 * a cap, find the first matching index, and pair items with indexes through the IndexedItem<T>
 * struct, whose Deconstruct lets a foreach unpack each pair. None of them caches the source; each
 * enumerates it afresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility.Linq
{
    public static class EnumerableExtensions
    {
        /// <summary>Gets the number of items in <paramref name="source"/> when it is known without enumerating it.</summary>
        public static bool TryGetCount<T>(this IEnumerable<T> source, out int count)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));

            // The checks run in order: ICollection<T>, then IReadOnlyCollection<T>, then
            // non-generic ICollection. The LINQ fallback sets count to 0 and returns false when
            // only enumerating would give the size, so a lazy query is never run here.
            switch (source)
            {
            case ICollection<T> collection:
                count = collection.Count;
                return true;
            case IReadOnlyCollection<T> roCollection:
                count = roCollection.Count;
                return true;
            case ICollection nonGenericCollection:
                count = nonGenericCollection.Count;
                return true;
            default:
                return source.TryGetNonEnumeratedCount(out count);
            }
        }

        /// <summary>Copies every item of <paramref name="source"/> into <paramref name="array"/> by enumerating it, following the rules of <see cref="ICollection{T}.CopyTo(T[], int)"/>.</summary>
        public static void CopyTo<T>(this IEnumerable<T> source, T[] array, int arrayIndex)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            if (array is null) throw new ArgumentNullException(nameof(array));
            if (arrayIndex < 0) throw new ArgumentOutOfRangeException(nameof(arrayIndex), arrayIndex, "Value cannot be negative.");

            int i = arrayIndex;
            // Items already written stay in the array if the size check throws. For example, with
            // three items, a length-4 array and arrayIndex 2, slots 2 and 3 are filled before the
            // exception.
            foreach (T item in source)
            {
                if (i >= array.Length) throw new ArgumentException("The destination array is too small to hold all of the source's items.", nameof(array));
                array[i++] = item;
            }
        }

        /// <summary>Copies at most <paramref name="count"/> items of <paramref name="source"/> into <paramref name="array"/>. Returns the number of items copied.</summary>
        public static int CopyTo<T>(this IEnumerable<T> source, T[] array, int arrayIndex, int count)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            if (array is null) throw new ArgumentNullException(nameof(array));
            if (arrayIndex < 0) throw new ArgumentOutOfRangeException(nameof(arrayIndex), arrayIndex, "Value cannot be negative.");
            // The cap must fit in the space after arrayIndex. For example, length 5 and arrayIndex
            // 3 allow a count of 0 to 2. An arrayIndex past the end makes the space negative, so
            // every count fails.
            if (count < 0 || count > array.Length - arrayIndex) throw new ArgumentOutOfRangeException(nameof(count), count, "The destination array is too small for the given count.");

            int copied = 0;
            using (IEnumerator<T> e = source.GetEnumerator())
            {
                // copied < count is tested before MoveNext, so the source is never advanced past
                // the items copied. A shorter source just returns a smaller count.
                while (copied < count && e.MoveNext())
                {
                    array[arrayIndex + copied] = e.Current;
                    copied++;
                }
            }

            return copied;
        }

        /// <summary>Returns the index of the first item equal to <paramref name="value"/>, or -1.</summary>
        public static int FirstIndexOf<T>(this IEnumerable<T> source, T value)
        {
            // The default comparer is fetched once and captured by the lambda; a null value
            // matches null items.
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            return FirstIndexOf(source, item => comparer.Equals(item, value));
        }

        /// <summary>Returns the index of the first item that matches <paramref name="predicate"/>, or -1.</summary>
        public static int FirstIndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            if (predicate is null) throw new ArgumentNullException(nameof(predicate));

            int index = 0;
            foreach (T item in source)
            {
                if (predicate(item)) return index;
                index++;
            }

            return -1;
        }

        /// <summary>
        /// The conversion happens at compile time only; when TClass is a struct, the result is a
        /// boxed copy.
        /// </summary>
        public static TInterface AsInterface<TClass, TInterface>(this TClass value)
            where TClass : TInterface
        {
            return value;
        }

        /// <summary>Lazily pairs each item of <paramref name="source"/> with its 0-based index.</summary>
        public static IEnumerable<IndexedItem<T>> WithIndex<T>(this IEnumerable<T> source)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));

            // The iterator is a local function so that the null check throws at the call, not at
            // the first MoveNext.
            return WithIndexIterator(source);

            static IEnumerable<IndexedItem<T>> WithIndexIterator(IEnumerable<T> source)
            {
                int index = 0;
                foreach (T item in source)
                {
                    yield return new IndexedItem<T>(item, index++);
                }
            }
        }
    }

    public readonly struct IndexedItem<T>
    {
        public IndexedItem(T item, int index)
        {
            this.Item = item;
            this.Index = index;
        }

        public T Item { get; }

        public int Index { get; }

        public void Deconstruct(out T item, out int index)
        {
            item = this.Item;
            index = this.Index;
        }
    }
}
