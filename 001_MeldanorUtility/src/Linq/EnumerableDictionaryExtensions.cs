/*
 * Builds multi-value dictionaries from sequences and turns sequences into read-only lists. Each
 * public ToListDictionary overload calls GroupBy, then one of the internal
 * ToMultiValueDictionaryImpl helpers, which creates the dictionary and adds each group under its
 * key. Overloads that take an ordering wrap it in a comparer and pass it on to the IComparer
 * overload, which sorts each stored list after the dictionary is built. The three obsolete members
 * are compile-time errors and throw if they are still reached. ToReadOnlyList reuses the source
 * where it already fits and copies it otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility.Linq;

public static class EnumerableDictionaryExtensions
{
    #region ToMultiValueDictionary

    [Obsolete("Use ToListDictionary instead.", error: true)]
    public static MultiValueDictionary<TKey, TItem> GroupByToDictionary<TKey, TItem, TSortBy>(
        this IEnumerable<TItem> items)
        => throw new NotSupportedException();

    [Obsolete("Use ToListDictionary instead.", error: true)]
    public static MultiValueDictionary<TKey, TItem> ToDictionaryOfLists<TKey, TItem, TSortBy>(
        this IEnumerable<TItem> items)
        => throw new NotSupportedException();

    [Obsolete("Use ToListDictionary instead.", error: true)]
    public static MultiValueDictionary<TKey, TValue> ToMultiValueDictionary<TKey, TValue>(
        this IEnumerable<TValue> items)
        => throw new NotSupportedException();

    internal static MultiValueDictionary<TKey, TItem> ToMultiValueDictionaryImpl<TKey, TItem>(
        this IEnumerable<System.Linq.IGrouping<TKey, TItem>> groups,
        IEqualityComparer<TKey>? keyComparer,
        int? capacityHint)
    {
        var dict = MultiValueDictionary.Create<TKey, TItem>(keyComparer, capacityHint);
        // Each group is added under its own key. The group itself is the sequence of items, so
        // this helper does no extra projection.
        foreach (var group in groups)
            dict.Add(group.Key, group);
        return dict;
    }

    internal static MultiValueDictionary<TKey, TOutput> ToMultiValueDictionaryImpl<TKey, TItem, TOutput>(
        this IEnumerable<System.Linq.IGrouping<TKey, TItem>> groups,
        Func<TItem, TOutput> elementSelector,
        IEqualityComparer<TKey>? keyComparer,
        int? capacityHint)
    {
        var dict = MultiValueDictionary.Create<TKey, TOutput>(keyComparer, capacityHint);
        // Each group's items are projected through elementSelector before they are added, so the
        // dictionary stores TOutput values instead of the source items.
        foreach (var group in groups)
            dict.Add(group.Key, group.Select(elementSelector));
        return dict;
    }

    public static MultiValueDictionary<string, TItem> ToListDictionary<TItem, TSortBy>(
        this IEnumerable<TItem> items,
        Func<TItem, string?> stringKeySelector,
        Func<TItem, TSortBy> orderBy,
        StringComparison comparison = StringComparison.Ordinal)
            where TSortBy : IComparable<TSortBy>
    {
        // The StringComparison becomes the dictionary's key comparer, and the call then goes on to
        // the orderBy overload. The grouping itself still uses GroupBy's default equality.
        StringComparer comparer = comparison.GetStringComparer();
        return items.ToListDictionary(stringKeySelector, orderBy, comparer);
    }

    public static MultiValueDictionary<TKey, TItem> ToListDictionary<TKey, TItem>(
        this IEnumerable<TItem> items,
        Func<TItem, TKey?> keySelector)
    {
        return items.GroupBy(keySelector)
            .ToMultiValueDictionaryImpl(keyComparer: null, capacityHint: null);
    }

    // extra overload to avoid some overhead related to not projecting items in the future
    public static MultiValueDictionary<TKey, TOutput> ToListDictionary<TKey, TItem, TOutput>(
        this IEnumerable<TItem> items,
        Func<TItem, TKey?> keySelector,
        Func<TItem, TOutput> elementSelector)
    {
        return items.GroupBy(keySelector)
            .ToMultiValueDictionaryImpl(elementSelector, keyComparer: null, capacityHint: null);
    }

    public static MultiValueDictionary<TKey, TItem> ToListDictionary<TKey, TItem, TSortBy>(
        this IEnumerable<TItem> items,
        Func<TItem, TKey?> keySelector,
        Func<TItem, TSortBy> orderBy,
        IEqualityComparer<TKey>? keyComparer = default)
            where TSortBy : IComparable<TSortBy>
    {
        // orderBy is turned into an IComparer, so this overload ends in the same
        // sort-after-grouping path as the others.
        var itemComparer = new PropertySelectorComparer<TItem, TSortBy>(orderBy);
        return items.ToListDictionary(keySelector, itemComparer, keyComparer);
    }

    /// <param name="itemComparison">Comparer for ordering the items.</param>
    /// <param name="keyComparer">Sets equality comparison for the dictionary keys.</param>
    public static MultiValueDictionary<TKey, TItem> ToListDictionary<TKey, TItem>(
        this IEnumerable<TItem> items,
        Func<TItem, TKey?> keySelector,
        Comparison<TItem> itemComparison,
        IEqualityComparer<TKey>? keyComparer = default)
    {
        // The Comparison delegate is adapted to an IComparer so that it can reach the sorting
        // overload below.
        var comparer = new ComparisonComparer<TItem>(itemComparison);
        return items.ToListDictionary(keySelector, comparer, keyComparer);
    }

    /// <summary>
    /// Gets a dictionary of <c>List&lt;TItem&gt;</c>, grouping each value by <paramref name="keySelector"/> and (optionally) ordered by <paramref name="itemComparer"/>.<br/>
    /// The capacity of each list is equal to the number of items with that key.
    /// </summary>
    /// <param name="itemComparer">Comparer for ordering the items.</param>
    /// <param name="keyComparer">Sets equality comparison for the dictionary keys.</param>
    public static MultiValueDictionary<TKey, TItem> ToListDictionary<TKey, TItem>(
        this IEnumerable<TItem> items,
        Func<TItem, TKey?> keySelector,
        IComparer<TItem>? itemComparer = default,
        IEqualityComparer<TKey>? keyComparer = default)
    {
        // GroupBy here uses the key type's default equality. keyComparer only configures the
        // dictionary that is built from the groups.
        var groups = items.GroupBy(keySelector);
        var map = groups.ToMultiValueDictionaryImpl(keyComparer, default);

        // Sorting is optional. With no comparer, each list keeps its source order, because GroupBy
        // keeps element order within a group.
        if (itemComparer is not null)
        {
            // Each list is sorted in place by List.Sort. That sort is not stable, so items that
            // compare equal may change their relative order.
            foreach (var list in map.Values)
                list.Sort(itemComparer);
        }

        return map;
    }
    #endregion

    public static IReadOnlyList<T> ToReadOnlyList<T>(this IEnumerable<T> source)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));

        // A List is returned as is, not copied, so later changes made through the original list
        // are visible to the caller.
        if (source is List<T> list)
            return list;

        if (source is IReadOnlyList<T> roList)
            return roList;

        // When TryGetCount reports zero items, the shared empty array is returned instead of
        // allocating a new list.
        if (source.TryGetCount(out int count) && count == 0)
            return Array.Empty<T>();

        // An IList that is not also an IReadOnlyList is wrapped rather than copied. Only other
        // sequences fall through to the ToList copy below.
        if (source is IList<T> ilist)
            return ilist.AsReadOnlyCollection();

        // NOT READONLY COLLECTION
        return Enumerable.ToList(source);
    }
}
