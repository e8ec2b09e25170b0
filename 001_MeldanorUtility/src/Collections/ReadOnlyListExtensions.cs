using System;
using System.Collections.Generic;

namespace Meldanor.Utility.Collections;

/// <summary>
/// Contains extension methods for the <see cref="IReadOnlyList{T}"/> interface.
/// </summary>
public static class ReadOnlyListExtensions
{
    /// <summary>
    /// Searches a read-only list for a value using default <see cref="IComparable{T}"/> rules.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="desired">The desired value to compare elements for equality to.</param>
    /// <returns>A non-negative index if <paramref name="desired"/> was compared to be equal to an element in
    /// <paramref name="list"/>; otherwise, a negative value that's the bitwise complement of the index at which
    /// <paramref name="desired"/> would be inserted.</returns>
    public static int BinarySearch<T>(this IReadOnlyList<T> list, T desired)
        where T : IComparable<T>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        return BinarySearch(list, 0, list.Count, desired, (x, y)=>x.CompareTo(y));
    }

    /// <summary>
    /// Searches a specific range of a read-only list for a value using default <see cref="IComparable{T}"/> rules.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="startIndex">The index to begin the inspection from.</param>
    /// <param name="desired">The desired value to compare elements for equality to within <paramref name="list"/>.
    /// </param>
    /// <param name="length">The number of elements to inspect in total, starting from <paramref name="startIndex"/>.
    /// </param>
    /// <returns>A non-negative index if <paramref name="desired"/> was compared to be equal to an element in
    /// <paramref name="list"/> for the specified range; otherwise, a negative value that's the bitwise complement of
    /// the index at which <paramref name="desired"/> would be inserted.</returns>
    public static int BinarySearch<T>(this IReadOnlyList<T> list, int startIndex, int length, T desired)
        where T : IComparable<T>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        return BinarySearch(list, startIndex, length, desired, static(x, y)=>x.CompareTo(y));
    }

    /// <summary>
    /// Searches a read-only list of an arbitrary element type for a value using a given <see cref="Comparer{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="desired">The desired value to compare elements for equality to.</param>
    /// <param name="comparer">The <see cref="Comparer{T}"/> to use to determine how values in the list should be
    /// evaluated to determine equalty/sameness.</param>
    /// <returns>A non-negative index if <paramref name="desired"/> was compared to be equal to an element in
    /// <paramref name="list"/>; otherwise, a negative value that's the bitwise complement of the index at which
    /// <paramref name="desired"/> would be inserted.</returns>
    public static int BinarySearch<T>(this IReadOnlyList<T> list, T desired, Comparer<T> comparer)
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        return BinarySearch(list, 0, list.Count, desired, comparer);
    }

    /// <summary>
    /// Searches a specific range of a read-only list of an arbitrary element type for a value using a given
    /// <see cref="Comparer{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="startIndex">The index to begin the inspection from.</param>
    /// <param name="desired">The desired value to compare elements for equality to within <paramref name="list"/>.
    /// </param>
    /// <param name="length">The number of elements to inspect in total, starting from <paramref name="startIndex"/>.
    /// </param>
    /// <param name="comparer">The <see cref="Comparer{T}"/> to use to determine how values in the list should be
    /// evaluated to determine equalty/sameness.</param>
    /// <returns>A non-negative index if <paramref name="desired"/> was compared to be equal to an element in
    /// <paramref name="list"/> for the specified range; otherwise, a negative value that's the bitwise complement of
    /// the index at which <paramref name="desired"/> would be inserted.</returns>
    public static int BinarySearch<T>(this IReadOnlyList<T> list, int startIndex, int length, T desired, Comparer<T> comparer)
    {
        if (comparer == null)
        {
            throw new ArgumentNullException(nameof(comparer));
        }

        return BinarySearch(list, startIndex, length, desired, comparer.Compare);
    }

    /// <summary>
    /// Searches a read-only list of an arbitrary element type for a value using a given <see cref="Comparison{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="desired">The desired value to compare elements for equality to.</param>
    /// <param name="comparison">The <see cref="Comparison{T}"/> to use to determine how values in the list should be
    /// evaluated to determine equality/sameness.</param>
    /// <returns>A non-negative index if <paramref name="desired"/> was compared to be equal to an element in
    /// <paramref name="list"/>; otherwise, a negative value that's the bitwise complement of the index at which
    /// <paramref name="desired"/> would be inserted.</returns>
    public static int BinarySearch<T>(this IReadOnlyList<T> list, T desired, Comparison<T> comparison)
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        return BinarySearch(list, 0, list.Count, desired, comparison);
    }

    /// <summary>
    /// Searches a specific range of a read-only list of an arbitrary element type for a value using a given
    /// <see cref="Comparison{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="startIndex">The index to begin the inspection from.</param>
    /// <param name="desired">The desired value to compare elements for equality to within <paramref name="list"/>.
    /// </param>
    /// <param name="length">The number of elements to inspect in total, starting from <paramref name="startIndex"/>.
    /// </param>
    /// <param name="comparison">The <see cref="Comparison{T}"/> to use to determine how values in the list should be
    /// evaluated to determine equality/sameness.</param>
    /// <returns>A non-negative index if <paramref name="desired"/> was compared to be equal to an element in
    /// <paramref name="list"/> for the specified range; otherwise, a negative value that's the bitwise complement of
    /// the index at which <paramref name="desired"/> would be inserted.</returns>
    public static int BinarySearch<T>(this IReadOnlyList<T> list, int startIndex, int length, T desired, Comparison<T> comparison)
    {
        if (comparison == null)
        {
            throw new ArgumentNullException(nameof(comparison));
        }

        return BinarySearch(list, startIndex, length, (T e) => comparison(e, desired));
    }

    /// <summary>
    /// Searches a read-only list of an arbitrary element type for a value using a given comparison expression.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="comparison">A <see cref="Func{T,Int32}"/> that will compare the value of the item at a given
    /// index in <paramref name="list"/> to a fixed value: a negative value if the element is less than a fixed
    /// "desired" value, zero if equal, or a positive value if greater.
    /// </param>
    /// <returns>A non-negative index if the given comparison expression was evaluated to result in a match against an
    /// element in <paramref name="list"/>; otherwise, a negative value that's the bitwise complement of the index at
    /// which the desired value would be inserted.</returns>
    public static int BinarySearch<T>(this IReadOnlyList<T> list, Func<T, int> comparison)
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        return BinarySearch(list, 0, list.Count, comparison);
    }

    /// <summary>
    /// Searches a specific range of a read-only list of an arbitrary element type for a value using a given
    /// comparison expression.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="startIndex">The index to begin the inspection from.</param>
    /// <param name="length">The number of elements to inspect in total, starting from <paramref name="startIndex"/>.
    /// </param>
    /// <param name="comparison">A <see cref="Func{T,Int32}"/> that will compare the value of the item at a given
    /// index in <paramref name="list"/> to a fixed value: a negative value if the element is less than a fixed
    /// "desired" value, zero if equal, or a positive value if greater.
    /// </param>
    /// <returns>A non-negative index if the given comparison expression was evaluated to result in a match against an
    /// element in <paramref name="list"/>; otherwise, a negative value that's the bitwise complement of the index at
    /// which the desired value would be inserted.</returns>
    public static int BinarySearch<T>(this IReadOnlyList<T> list, int startIndex, int length, Func<T, int> comparison)
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        if (comparison == null)
        {
            throw new ArgumentNullException(nameof(comparison));
        }

        var lo = startIndex;
        
        // -1 because this is ultimately an array index in the list...
        var hi = startIndex + length - 1;
        while (lo <= hi)
        {
            var i = lo + ((hi - lo) >> 1);
            var order = comparison.Invoke(list[i]);

            if (order < 0)
            {
                lo = i + 1;
            }
            else if (order > 0)
            {
                hi = i - 1;
            }
            else
            {
                return i;
            }
        }

        return ~lo;
    }

    /// <summary>
    /// Searches a list for the first index in the list with a value constrained to the specified upper bound index set
    /// to <c><paramref name="list"/>.Count</c>.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="value">The value to locate in the list.</param>
    /// <returns>The index of the element of <paramref name="list"/> that matching <paramref name="value"/>, if any;
    /// otherwise, <c>-1</c> if <paramref name="list"/> is empty or no value equal to <paramref name="value"/> was
    /// found in the given list.</returns>
    public static int IndexOf<T>(this IReadOnlyList<T> list, T value)
        where T : IEquatable<T>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        if (list.Count == 0)
        {
            return -1;
        }

        return IndexOf(list, value, 0, list.Count);
    }

    /// <summary>
    /// Searches a list for the first value matching the given comparer constrained to the specified upper bound
    /// index set to <c><paramref name="list"/>.Count - <paramref name="startIndex"/></c>.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="value">The value to locate in the list.</param>
    /// <param name="startIndex">The index to begin the search from.</param>
    /// <returns>The index of the element that matching <paramref name="value"/>, if any, within <paramref name="list"/>
    /// starting from <paramref name="startIndex"/>; otherwise, <c>-1</c> if <paramref name="list"/> is empty,
    /// <paramref name="startIndex"/> is not a valid index in <paramref name="list"/> or no value equal to
    /// <paramref name="value"/> was found in the given list.</returns>
    public static int IndexOf<T>(this IReadOnlyList<T> list, T value, int startIndex)
        where T : IEquatable<T>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        if (list.Count == 0)
        {
            return -1;
        }

        return IndexOf(list, value, startIndex, list.Count - startIndex);
    }

    /// <summary>
    /// Searches a list for the first value matching the given <see cref="IEquatable{T}"/> implementation over the
    /// specified range within the given list.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="value">The value to locate in the list.</param>
    /// <param name="startIndex">The index to begin the search from.</param>
    /// <param name="count">The maximum number of elements starting from <paramref name="startIndex"/> to inspect
    /// in <paramref name="list"/>.</param>
    /// <returns>The index of the element that matching <paramref name="value"/>, if any, between the index <paramref
    /// name="startIndex"/> and the upper bound <c><paramref name="list"/>.Count - <paramref name="startIndex"/></c>;
    /// otherwise, <c>-1</c> if <paramref name="list"/> is empty, <paramref name="startIndex"/> is not a valid index in
    /// <paramref name="list"/> or no value equal to <paramref name="value"/> was found in the given list.</returns>
    public static int IndexOf<T>(this IReadOnlyList<T> list, T value, int startIndex, int count)
        where T : IEquatable<T>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        if (list.Count == 0)
        {
            return -1;
        }

        Validate.ROCollectionTArguments(list, nameof(list), startIndex, nameof(startIndex), count, nameof(count), true);

        // The IEquatable<T> constraint lets the Equals calls below avoid boxing.

        for (var max = startIndex + count; startIndex < max; startIndex++)
        {
            if (value == null)
            {
                if (list[startIndex] == null)
                {
                    return startIndex;
                }
            }
            else
            {
                if (list[startIndex] != null &&
                    list[startIndex].Equals(value))
                {
                    return startIndex;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Searches a list for the last index in the list with a value constrained to the specified upper bound index set
    /// to <c><paramref name="list"/>.Count</c>.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="value">The value to locate in the list.</param>
    /// <returns>The index of the last element of <paramref name="list"/> that matching <paramref name="value"/>, if
    /// any; otherwise, <c>-1</c> if <paramref name="list"/> is empty or no value equal to <paramref name="value"/> was
    /// found in the given list.</returns>
    public static int LastIndexOf<T>(this IReadOnlyList<T> list, T value)
        where T : IEquatable<T>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        if (list.Count == 0)
        {
            return -1;
        }

        return LastIndexOf(list, value, list.Count - 1, list.Count);
    }

    /// <summary>
    /// Searches a list for the last value matching the given comparer starting from the specified index to the
    /// beginning of the given list.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="value">The value to locate in the list.</param>
    /// <param name="startIndex">The index to begin the search from.</param>
    /// <returns>The index of the last element that matching <paramref name="value"/>, if any, within <paramref
    /// name="list"/> starting from <paramref name="startIndex"/> until arriving at the first element of <paramref
    /// name="list"/>; otherwise, <c>-1</c> if <paramref name="list"/> is empty, <paramref name="startIndex"/> is not a
    /// valid index in <paramref name="list"/> or no value equal to <paramref name="value"/> was found in the given
    /// list.</returns>
    public static int LastIndexOf<T>(this IReadOnlyList<T> list, T value, int startIndex)
        where T : IEquatable<T>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        if (list.Count == 0)
        {
            return -1;
        }

        var lastIndex = startIndex;
        var count = startIndex + 1;

        return LastIndexOf(list, value, lastIndex, count);
    }

    /// <summary>
    /// Searches a list for the last value matching the given <see cref="IEquatable{T}"/> implementation over the
    /// specified range within the given list.
    /// </summary>
    /// <typeparam name="T">The type of element in <paramref name="list"/>.</typeparam>
    /// <param name="list">The read-only list to inspect.</param>
    /// <param name="value">The value to locate in the list.</param>
    /// <param name="startIndex">The index to begin the search from.</param>
    /// <param name="count">The number of elements to inspect starting from <paramref name="startIndex"/> towards the
    /// beginning of the given list.</param>
    /// <returns>The index of the last element that equaling <paramref name="value"/>, if any, in the the range
    /// between the directional count range specified from <paramref name="startIndex"/> starting at index of the
    /// beginning of the given list; otherwise, <c>-1</c> if <paramref name="list"/> is empty, <paramref
    /// name="startIndex"/> is not a valid index <paramref name="list"/> or no value equal to <paramref name="value"/>
    /// was found in the given list.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is too
    /// big to produce a lower bound index value of less than <c>-1</c>.</exception>
    public static int LastIndexOf<T>(this IReadOnlyList<T> list, T value, int startIndex, int count)
        where T : IEquatable<T>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }

        if (list.Count == 0)
        {
            return -1;
        }

        if (count == 0)
        {
            return -1;
        }

        if (startIndex < 0 || startIndex >= list.Count)
        {
            throw new ArgumentOutOfRangeException(
                nameof(startIndex),
                startIndex,
                $"Value cannot be less than zero nor exceed the maximum element index in the list.");
        }

        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(
                nameof(count),
                count,
                $"Value cannot be less than zero.");
        }

        var max = startIndex - count;
        if (max < -1)
        {
            throw new ArgumentOutOfRangeException(
                nameof(count),
                count,
                $"StartIndex ({startIndex}) and Count ({count}) combined must not be less than -1"
                + $" but is {startIndex - count}.");
        }

        // The IEquatable<T> constraint lets the Equals calls below avoid boxing.

        for (; startIndex > max; startIndex--)
        {
            if (value == null)
            {
                if (list[startIndex] == null)
                {
                    return startIndex;
                }
            }
            else
            {
                if (list[startIndex] != null &&
                    list[startIndex].Equals(value))
                {
                    return startIndex;
                }
            }
        }

        return -1;
    }
}
