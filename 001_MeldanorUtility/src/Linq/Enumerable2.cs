using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility.Linq;

public static class Enumerable2
{
    public static IEnumerable<int> RangeBetweenInclusive(int start, int end)
    {
        if (start < end)
            for (int i = start; i <= end; i++)
                yield return i;
        else
            for (int i = start; i >= end; i--)
                yield return i;
    }

    public static IEnumerable<int> RangeBetweenInclusive(int start, int end, int step)
    {
        if (step <= 0)
            throw new ArgumentOutOfRangeException(nameof(step), step, "Value must be greater than zero.");

        if (start < end)
            for (int i = start; i <= end; i += step)
                yield return i;
        else
            for (int i = start; i >= end; i -= step)
                yield return i;
    }

    /// <summary>
    /// Returns an enumerable of integers from 0 up to count - 1.
    /// </summary>
    public static IEnumerable<int> Range(int count)
    {
        if (count < 0)
        {
            for (int i = 0; i > count; i--)
                yield return i;
        }
        else if (count > 0)
        {
            for (int i = 0; i < count; i++)
                yield return i;
        }
    }

    /// <summary>
    /// Returns an enumerable of count numbers from start, step apart.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when count is less than 0.</exception>
    public static IEnumerable<int> Range(int start, int count, int step = 1)
    {
        if (count < 0)
            throw new ArgumentOutOfRangeException(nameof(count), count, "\'Value cannot be less than zero.");

        int v = start;
        for (int i = 0; i < count; i++)
        {
            yield return v;
            v += step;
        }
    }

    /// <summary>
    /// Returns a sequence of integers between a range.
    /// </summary>
    /// <param name="inclusiveMinimum">Inclusive minimum number</param>
    /// <param name="exclusiveMaximum">Exclusive maximum number</param>
    public static IEnumerable<int> RangeBetween(int inclusiveMinimum, int exclusiveMaximum)
    {
        if (exclusiveMaximum < inclusiveMinimum)
            throw new ArgumentOutOfRangeException(nameof(exclusiveMaximum), exclusiveMaximum, "Max value cannot be less than min value.");

        for (int i = inclusiveMinimum; i < exclusiveMaximum; i++)
            yield return i;
    }

    /// <summary>
    /// Selects values from a collection of nullable values that are non-null and distinct.<br/>
    /// Causes: allocation of a hash set as local state.
    /// </summary>
    public static IEnumerable<TValue> SelectNonNullDistinct<TItem, TValue>(this IEnumerable<TItem> source, Func<TItem, TValue?> nullableValueSelector)
        where TValue : struct
        => SelectNonNullDistinct(source, nullableValueSelector, EqualityComparer<TValue>.Default);

    /// <summary>
    /// Selects values from a collection of nullable values that are non-null and distinct.<br/>
    /// Causes: allocation of a hash set as local state.
    /// </summary>
    public static IEnumerable<TValue> SelectNonNullDistinct<TItem, TValue>(
        this IEnumerable<TItem> source,
        Func<TItem, TValue?> nullableValueSelector,
        EqualityComparer<TValue> comparer)
            where TValue : struct
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (nullableValueSelector == null)
            throw new ArgumentNullException(nameof(nullableValueSelector));
        if (comparer == null)
            throw new ArgumentNullException(nameof(comparer));

        var seenValues = new HashSet<TValue>(comparer);

        // not parallelized since "seenValues" must be shared in order to do distinct evaluation
        foreach (TItem item in source)
        {
            TValue? value = nullableValueSelector(item);
            if (value != null && seenValues.Add(value.Value))
                yield return value.Value;
        }
    }

    /// <summary>
    /// Selects values from a collection of values that are non-null and distinct.<br/>
    /// Causes: allocation of a hash set as local state.
    /// </summary>
    public static IEnumerable<TValue> SelectNonNullDistinct<TItem, TValue>(
        this IEnumerable<TItem> source,
        Func<TItem, TValue> valueSelector)
        => SelectNonNullDistinct(source, valueSelector, EqualityComparer<TValue>.Default);

    /// <summary>
    /// Selects values from a collection of values that are non-null and distinct.<br/>
    /// Causes: allocation of a hash set as local state.
    /// </summary>
    public static IEnumerable<TValue> SelectNonNullDistinct<TItem, TValue>(
        this IEnumerable<TItem> source,
        Func<TItem, TValue> valueSelector,
        EqualityComparer<TValue> comparer)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (valueSelector == null)
            throw new ArgumentNullException(nameof(valueSelector));
        if (comparer == null)
            throw new ArgumentNullException(nameof(comparer));

        var seenValues = new HashSet<TValue>(comparer);

        // not parallelized since "seenValues" must be shared in order to do distinct evaluation
        foreach (TItem item in source)
        {
            TValue value = valueSelector(item);
            if (value != null && seenValues.Add(value))
                yield return value;
        }
    }

    public static IEnumerable<T> Single<T>(T value)
    {
        yield return value;
    }

    /// <summary>
    /// Returns an array containing the single given value.
    /// </summary>
    public static T[] SingleArray<T>(T value)
        => new T[] { value };

    public static IEnumerable<T> These<T>(T arg0)
    {
        yield return arg0;
    }

    public static IEnumerable<T> These<T>(T arg0, T arg1)
    {
        yield return arg0;
        yield return arg1;
    }

    public static IEnumerable<T> These<T>(T arg0, T arg1, T arg2)
    {
        yield return arg0;
        yield return arg1;
        yield return arg2;
    }

    /// <summary>
    /// Returns an enumeration of the elements of <paramref name="args"/>.
    /// <br/><paramref name="args"/> is not copied.
    /// </summary>
    public static IEnumerable<T> These<T>(params T[] args)
        => args;

    /// <summary>
    /// Returns an enumeration of the elements of <paramref name="args"/>.
    /// </summary>
    public static IEnumerable<T> These<T>(IEnumerable<T> args)
        => args;

    /// <summary>
    /// Assumes the whole hierarchy is finite.
    /// </summary>
    public static IEnumerable<T> FlattenBfs<T>(T root, Func<T, IEnumerable<T>?> getChildren)
    {
        if (getChildren == null)
            throw new ArgumentNullException(nameof(getChildren));

        Queue<T> q = new Queue<T>();
        q.Enqueue(root);

        while (q.Count > 0)
        {
            T current = q.Dequeue();
            yield return current;
            IEnumerable<T>? children = getChildren(current);
            if (children != null)
            {
                foreach (var child in children)
                    q.Enqueue(child);
            }
        }
    }

    /// <summary>
    /// Assumes the whole hierarchy is finite.
    /// </summary>
    /// <param name="getChildren">Returns the child enumerable for an element, or null for none.</param>
    public static IEnumerable<T> FlattenDfs<T>(
        T root,
        Func<T, IEnumerable<T>?> getChildren)
    {
        if (root == null)
            throw new ArgumentNullException(nameof(root));
        if (getChildren == null)
            throw new ArgumentNullException(nameof(getChildren));

        var stack = new Stack<T>();
        stack.Push(root);

        while (stack.Count > 0)
        {
            var current = stack.Pop();
            yield return current;

            var children = getChildren(current);
            if (children != null)
            {
                foreach (var child in children.Reverse())
                    stack.Push(child);
            }
        }
    }

    /// <summary>
    /// Flattens the hierarchy underneath <paramref name="root"/> via a DFS, in order children.
    /// <br/>The hierarchy must be finite.
    /// </summary>
    public static IEnumerable<T> FlattenDfsRecursive<T>(T root, Func<T, IEnumerable<T>?> getChildren)
    {
        if (getChildren == null)
            throw new ArgumentNullException(nameof(getChildren));

        yield return root;

        var children = getChildren(root);
        if (children != null)
        {
            foreach (var child in children)
                foreach (var innerChild in FlattenDfsRecursive(child, getChildren))
                    yield return innerChild;
        }
    }

    /// <summary>
    /// Enumerates a recursive type, e.g. an exception's "innerexception" field.
    /// </summary>
    /// <param name="getNextItem">Returns the next value to be iterated over.</param>
    public static IEnumerable<T> EnumerateRecursiveProperty<T>(T? value, Func<T, T?> getNextItem)
        where T : class
    {
        if (getNextItem is null)
            throw new ArgumentNullException(nameof(getNextItem));
        while (value != null)
        {
            yield return value;

            value = getNextItem(value);
        }
    }

    /// <summary>
    /// Enumerates through all distinct <see langword="long"/> values with bitwise combinations of the values in <paramref name="values"/>.
    /// </summary>
    public static IEnumerable<long> EnumerateBitwiseOrCombinations(IReadOnlyList<long> values)
    {
        if (values is null)
            throw new ArgumentNullException(nameof(values));

        if (values.Count == 0) { yield return 0; yield break; }

        Stack<(int index, long value)> stack = new Stack<(int index, long value)>();
        stack.Push((0, 0));

        // Suppose that the values are powers of 2.
        while (stack.Count > 0)
        {
            var (index, builtValue) = stack.Pop();

            long flagValue = values[index];

            bool flagIsInsignificant = (builtValue | flagValue) == builtValue;

            if ((index + 1) == values.Count)
            {
                yield return builtValue;
                if (!flagIsInsignificant)
                    yield return builtValue | flagValue;
            }
            else
            {
                stack.Push((index + 1, builtValue));
                if (!flagIsInsignificant)
                    stack.Push((index + 1, builtValue | flagValue));
            }
        }
    }
}
