/*
 * Extension methods for in-memory sequences: keyed joins that pair at most one row per key on each
 * side (full, left and right outer), SQL-shaped filter, group, having, project and sort pipelines
 * that return a materialized List, and a check that every element of a non-empty sequence yields
 * the same value. The full outer joins build one hash dictionary per side and then walk recorded
 * key lists to decide what to yield. The left and right joins and the Derive pipelines are thin
 * compositions of System.Linq operators. Nothing here keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Meldanor.Utility.Linq
{
    /// <summary>
    /// Join helpers whose names state how many matches per key each side may have; where
    /// "ZeroOrOne" applies, a second match on a side throws rather than producing extra rows.
    /// </summary>
    public static class EnumerableJoinExtensions
    {
        /// <summary>
        /// Full outer join for reference-type rows. It reads both sources completely into
        /// dictionaries, then yields every left row in source order (paired with its right match or
        /// null), then every right-only row in source order. Example: left keys [1, 2] and right
        /// keys [2, 3] yield (1, L1, null), (2, L2, R2), (3, null, R3).
        /// </summary>
        public static IEnumerable<(TKey Key, TLeft? LeftRow, TRight? RightRow)> FullOuterJoinZeroOrOne<TLeft, TRight, TKey>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector, IEqualityComparer<TKey>? comparer = null)
            where TLeft : class
            where TRight : class
        {
            // Ensure they gave us sources to work with.
            if(left == null)
            {
                // This is an iterator method, so these argument checks run only when enumeration
                // starts, not when the method is called.
                throw new ArgumentNullException("left");
            }

            if(right == null)
            {
                throw new ArgumentNullException("right");
            }

            // Guard
            if(leftKeySelector == null)
            {
                throw new ArgumentNullException("leftKeySelector");
            }
            // Guard
            if(rightKeySelector == null)
            {
                throw new ArgumentNullException("rightKeySelector");
            }

            // These lists keep each side's keys in input order, since the dictionaries are only
            // used for lookup and the output order follows the lists.
            List<TKey> leftKeys = new List<TKey>();
            List<TKey> rightKeys = new List<TKey>();

            // A null comparer makes the dictionary use the default equality comparer for TKey. The
            // same comparer goes to both sides so a key equal on the left is also found on the
            // right.
            Dictionary<TKey, TLeft> leftByKey = new Dictionary<TKey, TLeft>(comparer);

            Dictionary<TKey, TRight> rightByKey = new Dictionary<TKey, TRight>(comparer);

            // Both sources are read in full before anything is yielded, so the first MoveNext on
            // the result pulls every row from both inputs.
            foreach(TLeft leftRow in left)
            {
                // Get hash key.
                // Cache once oer row.
                TKey key = leftKeySelector(leftRow);

                // Remember because we'll iterate this later.
                leftKeys.Add(key);

                // Dictionary.Add throws ArgumentException when a key is already present, so a key
                // appearing twice on the left stops the join; a null key throws as well.
                leftByKey.Add(key, leftRow);
            }

            foreach(TRight rightRow in right)
            {
                // Get hash key.
                // Cache once oer row.
                TKey key = rightKeySelector(rightRow);

                // Remember because we'll iterate this later.
                rightKeys.Add(key);

                // Same rule as the left side: a repeated right key throws here instead of
                // producing a second pairing.
                rightByKey.Add(key, rightRow);
            }

            // First phase: one result per left row, so the left's count and order are kept
            // exactly.
            foreach(TKey key in leftKeys)
            {
                // The key came from this loop's own inserts, so the indexer always finds it.
                TLeft leftRow = leftByKey[key];

                if(rightByKey.TryGetValue(key, out TRight? rightRow))
                {
                    // continue skips the unmatched yield below, so a matched left row is emitted
                    // once.
                    yield return (key, leftRow, rightRow);
                    continue;
                }

                // No right row shares this key, so the right slot is null.
                yield return (key, leftRow, null);
            }

            // Second phase: right rows whose key never appeared on the left, in right-source
            // order; matched keys were already emitted in the first phase.
            foreach(TKey key in rightKeys)
            {
                // Checking against the left dictionary (not the right) is what prevents a matched
                // pair from being yielded a second time.
                if(!leftByKey.ContainsKey(key))
                {
                    TRight rightRow = rightByKey[key];

                    yield return (key, null, rightRow);
                }
            }
        }

        /// <summary>
        /// Same two-phase algorithm for value-type rows; TLeft? and TRight? here are
        /// Nullable&lt;T&gt;, so an unmatched side is a Nullable with no value rather than a null
        /// reference.
        /// </summary>
        public static IEnumerable<(TKey Key, TLeft? LeftRow, TRight? RightRow)> FullOuterJoinZeroOrOne2<TLeft, TRight, TKey>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector, IEqualityComparer<TKey>? comparer = null)
            where TLeft : struct
            where TRight : struct
        {
            // Ensure they gave us sources to work with.
            if(left == null)
            {
                throw new ArgumentNullException("left");
            }

            if(right == null)
            {
                throw new ArgumentNullException("right");
            }

            // Guard
            if(leftKeySelector == null)
            {
                throw new ArgumentNullException("leftKeySelector");
            }
            // Guard
            if(rightKeySelector == null)
            {
                throw new ArgumentNullException("rightKeySelector");
            }

            List<TKey> leftKeys = new List<TKey>();
            List<TKey> rightKeys = new List<TKey>();

            Dictionary<TKey, TLeft> leftByKey = new Dictionary<TKey, TLeft>(comparer);

            Dictionary<TKey, TRight> rightByKey = new Dictionary<TKey, TRight>(comparer);

            foreach(TLeft leftRow in left)
            {
                // Get hash key.
                // Cache once oer row.
                TKey key = leftKeySelector(leftRow);

                // Remember because we'll iterate this later.
                leftKeys.Add(key);

                leftByKey.Add(key, leftRow);
            }

            foreach(TRight rightRow in right)
            {
                // Get hash key.
                // Cache once oer row.
                TKey key = rightKeySelector(rightRow);

                // Remember because we'll iterate this later.
                rightKeys.Add(key);

                rightByKey.Add(key, rightRow);
            }

            foreach(TKey key in leftKeys)
            {
                TLeft leftRow = leftByKey[key];

                if(rightByKey.TryGetValue(key, out TRight rightRow))
                {
                    yield return (key, leftRow, rightRow);
                    continue;
                }

                // The null becomes an empty Nullable<TRight> in the tuple.
                yield return (key, leftRow, null);
            }

            foreach(TKey key in rightKeys)
            {
                if(!leftByKey.ContainsKey(key))
                {
                    TRight rightRow = rightByKey[key];

                    yield return (key, null, rightRow);
                }
            }
        }

        /// <summary>
        /// Full outer join for reference-type rows whose output is sorted by key instead of
        /// following the inputs. It collects each distinct key once, sorts them with the given
        /// comparer (or Comparer&lt;TKey&gt;.Default), then looks each key up on both sides.
        /// Example: left keys [3, 1] and right keys [2, 3] give the key list [3, 1, 2], sorted to
        /// [1, 2, 3], yielding (1, L1, null), (2, null, R2), (3, L3, R3).
        /// </summary>
        public static IEnumerable<(TKey Key, TLeft? LeftRow, TRight? RightRow)> FullOuterJoinZeroOrOneOrdered<TLeft, TRight, TKey>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector, IComparer<TKey>? comparer = null)
            where TLeft : class
            where TRight : class
        {
            // Ensure they gave us sources to work with.
            if(left == null)
            {
                throw new ArgumentNullException("left");
            }

            if(right == null)
            {
                throw new ArgumentNullException("right");
            }

            // Guard
            if(leftKeySelector == null)
            {
                throw new ArgumentNullException("leftKeySelector");
            }
            // Guard
            if(rightKeySelector == null)
            {
                throw new ArgumentNullException("rightKeySelector");
            }

            // The dictionaries need equality while the sort needs ordering; when a comparer is
            // given it is wrapped so both steps use it, otherwise the dictionaries fall back to
            // default equality.
            IEqualityComparer<TKey>? equalityComparer = null;
            if(comparer != null)
            {
                equalityComparer = new ComparerEqualityComparer<TKey>(comparer, false);
            }

            Dictionary<TKey, TLeft> leftByKey = new Dictionary<TKey, TLeft>(equalityComparer);

            Dictionary<TKey, TRight> rightByKey = new Dictionary<TKey, TRight>(equalityComparer);

            // One combined key list replaces the two per-side lists used by the unordered join,
            // because the output is driven by a single sorted sequence.
            List<TKey> keys = new List<TKey>();

            foreach(TLeft leftRow in left)
            {
                // Get hash key.
                // Cache once oer row.
                TKey key = leftKeySelector(leftRow);

                // Remember because we'll iterate this later.
                keys.Add(key);

                // A repeated left key throws here via Dictionary.Add.
                leftByKey.Add(key, leftRow);
            }

            foreach(TRight rightRow in right)
            {
                // Get hash key.
                // Cache once oer row.
                TKey key = rightKeySelector(rightRow);

                // Remember because we'll iterate this later, unless the left side already did.
                if(!leftByKey.ContainsKey(key))
                {
                    // Keys the left already has were added in the left loop, so this keeps each
                    // key in the list once; a repeated right key still throws at the Add below.
                    keys.Add(key);
                }

                rightByKey.Add(key, rightRow);
            }

            // Sort our combined list.
            keys.Sort(comparer ?? Comparer<TKey>.Default);

            // After sorting, each key is in at least one dictionary, so exactly one of the
            // branches below yields for it.
            foreach(TKey key in keys)
            {
                // Both lookups are needed here, unlike the unordered join, because the sorted list
                // mixes left-origin and right-only keys.
                if(leftByKey.TryGetValue(key, out TLeft leftRow))
                {
                    if(rightByKey.TryGetValue(key, out TRight rightRow))
                    {
                        yield return (key, leftRow, rightRow);
                    }
                    else
                    {
                        // Left and no right.
                        yield return (key, leftRow, null);
                    }
                }
                else if(rightByKey.TryGetValue(key, out TRight rightRow))
                {
                    // No left.  They didn't find a match.
                    yield return (key, null, rightRow);
                }
            }
        }

        /// <summary>
        /// Value-type counterpart of the ordered full outer join: same key collection, sort and
        /// lookup, with Nullable&lt;T&gt; slots for the missing side.
        /// </summary>
        public static IEnumerable<(TKey Key, TLeft? LeftRow, TRight? RightRow)> FullOuterJoinZeroOrOneOrdered2<TLeft, TRight, TKey>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector, IComparer<TKey>? comparer = null)
            where TLeft : struct
            where TRight : struct
        {
            // Ensure they gave us sources to work with.
            if(left == null)
            {
                throw new ArgumentNullException("left");
            }

            if(right == null)
            {
                throw new ArgumentNullException("right");
            }

            // Guard
            if(leftKeySelector == null)
            {
                throw new ArgumentNullException("leftKeySelector");
            }
            // Guard
            if(rightKeySelector == null)
            {
                throw new ArgumentNullException("rightKeySelector");
            }

            IEqualityComparer<TKey>? equalityComparer = null;
            if(comparer != null)
            {
                equalityComparer = new ComparerEqualityComparer<TKey>(comparer, false);
            }

            Dictionary<TKey, TLeft> leftByKey = new Dictionary<TKey, TLeft>(equalityComparer);

            Dictionary<TKey, TRight> rightByKey = new Dictionary<TKey, TRight>(equalityComparer);

            List<TKey> keys = new List<TKey>();

            foreach(TLeft leftRow in left)
            {
                // Get hash key.
                // Cache once oer row.
                TKey key = leftKeySelector(leftRow);

                // Remember because we'll iterate this later.
                keys.Add(key);

                leftByKey.Add(key, leftRow);
            }

            foreach(TRight rightRow in right)
            {
                // Get hash key.
                // Cache once oer row.
                TKey key = rightKeySelector(rightRow);

                // Remember because we'll iterate this later, unless the left side already did.
                if(!leftByKey.ContainsKey(key))
                {
                    // Adds only right-only keys, so the sorted list holds each key once.
                    keys.Add(key);
                }

                rightByKey.Add(key, rightRow);
            }

            // Sort our combined list.
            keys.Sort(comparer ?? Comparer<TKey>.Default);

            // Keys come out in comparer order; each yields a pair, a left-only row, or a
            // right-only row.
            foreach(TKey key in keys)
            {
                if(leftByKey.TryGetValue(key, out TLeft leftRow))
                {
                    if(rightByKey.TryGetValue(key, out TRight rightRow))
                    {
                        yield return (key, leftRow, rightRow);
                    }
                    else
                    {
                        // Left and no right.
                        yield return (key, leftRow, null);
                    }
                }
                else if(rightByKey.TryGetValue(key, out TRight rightRow))
                {
                    // No left.  They didn't find a match.
                    yield return (key, null, rightRow);
                }
            }
        }

        /// <summary>
        /// Left outer join for reference-type right rows: one result per left row in left order,
        /// with null when no right row matches.
        /// </summary>
        public static IEnumerable<(TLeft LeftRow, TRight? RightRow)> LeftOuterJoinZeroOrOne<TLeft, TRight, TKey>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector)
            where TRight : class
        {
            // SingleOrDefault returns null for no match and throws InvalidOperationException when
            // two or more right rows share the key.
            return left.GroupJoin(right, leftKeySelector, rightKeySelector, (leftRow, rightRows) => (leftRow, rightRows.SingleOrDefault()));
        }

        /// <summary>
        /// Value-type counterpart that returns Nullable&lt;TRight&gt; so "no match" stays distinct
        /// from a default-valued row.
        /// </summary>
        public static IEnumerable<(TLeft LeftRow, TRight? RightRow)> LeftOuterJoinZeroOrOne2<TLeft, TRight, TKey>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector)
            where TRight : struct
        {
            // Casting to TRight? and using DefaultIfEmpty(null) turns an empty match group into
            // one empty Nullable; Single then throws if the group held more than one row.
            return left.GroupJoin(right, leftKeySelector, rightKeySelector, (leftRow, rightRows) => (leftRow, rightRows.Select(r => (TRight?)r).DefaultIfEmpty(null).Single()));
        }

        /// <summary>
        /// Unconstrained form that passes each left row and its optional match to resultSelector;
        /// with no match the right argument is default(TRight), which is null for reference types
        /// and a zeroed value for value types.
        /// </summary>
        public static IEnumerable<TResult> LeftOuterJoinZeroOrOne<TLeft, TRight, TKey, TResult>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector, Func<TLeft, TRight, TResult> resultSelector)
        {
            return left.GroupJoin(right, leftKeySelector, rightKeySelector, (leftRow, rightRows) => resultSelector(leftRow, rightRows.SingleOrDefault()));
        }

        public static IEnumerable<TResult> LeftOuterJoinZeroOrOne<TLeft, TRight, TKey, TResult>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector, Func<TLeft, TRight, TResult> resultSelector, IEqualityComparer<TKey> keyComparer)
        {
            // The key comparer is handed to GroupJoin, so matching uses it instead of default
            // equality.
            return left.GroupJoin(right, leftKeySelector, rightKeySelector, (leftRow, rightRows) => resultSelector(leftRow, rightRows.SingleOrDefault()), keyComparer);
        }

        /// <summary>
        /// Left outer join allowing many matches: each left row produces one result per matching
        /// right row, or one result with default(TRight) when none match. Example: left A with
        /// matches r1, r2 and left B with none give A-r1, A-r2, B-default.
        /// </summary>
        public static IEnumerable<TResult> LeftOuterJoinZeroOrMany<TLeft, TRight, TKey, TResult>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector, Func<TLeft, TRight, TResult> resultSelector)
        {
            // DefaultIfEmpty turns an empty match group into a single default element, which is
            // what keeps unmatched left rows in the output.
            return left.GroupJoin(right, leftKeySelector, rightKeySelector, (leftRow, rightRows) => (leftRow, rightRows)).SelectMany(t => t.rightRows.DefaultIfEmpty(), (t, rightRow) => resultSelector(t.leftRow, rightRow));
        }

        /// <summary>
        /// Same as the previous overload but matches keys with keyComparer.
        /// </summary>
        public static IEnumerable<TResult> LeftOuterJoinZeroOrMany<TLeft, TRight, TKey, TResult>(this IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, Func<TRight, TKey> rightKeySelector, Func<TLeft, TRight, TResult> resultSelector, IEqualityComparer<TKey> keyComparer)
        {
            return left.GroupJoin(right, leftKeySelector, rightKeySelector, (leftRow, rightRows) => (leftRow, rightRows), keyComparer).SelectMany(t => t.rightRows.DefaultIfEmpty(), (t, rightRow) => resultSelector(t.leftRow, rightRow));
        }

        /// <summary>
        /// Mirror of the left zero-or-one join: the right sequence drives the output order and
        /// count, and each right row is paired with at most one left row; the result selector still
        /// takes the left row first.
        /// </summary>
        public static IEnumerable<TResult> RightOuterJoinZeroOrOne<TLeft, TRight, TKey, TResult>(this IEnumerable<TRight> right, Func<TRight, TKey> rightKeySelector, IEnumerable<TLeft> left, Func<TLeft, TKey> leftKeySelector, Func<TLeft, TRight, TResult> resultSelector)
        {
            // SingleOrDefault gives default(TLeft) for no left match and throws when more than one
            // left row shares the key.
            return right.GroupJoin(left, rightKeySelector, leftKeySelector, (rightRow, leftRows) => resultSelector(leftRows.SingleOrDefault(), rightRow));
        }

        /// <summary>
        /// Same as the previous overload but matches keys with keyComparer.
        /// </summary>
        public static IEnumerable<TResult> RightOuterJoinZeroOrOne<TLeft, TRight, TKey, TResult>(this IEnumerable<TRight> right, Func<TRight, TKey> rightKeySelector, IEnumerable<TLeft> left, Func<TLeft, TKey> leftKeySelector, Func<TLeft, TRight, TResult> resultSelector, IEqualityComparer<TKey> keyComparer)
        {
            return right.GroupJoin(left, rightKeySelector, leftKeySelector, (rightRow, leftRows) => resultSelector(leftRows.SingleOrDefault(), rightRow), keyComparer);
        }
    }

    /// <summary>
    /// Query helpers that run a fixed Where, GroupBy, Having, Select, OrderBy pipeline and return a
    /// new List, so results are computed at the call and later source changes do not affect them.
    /// </summary>
    public static class EnumerableDeriveExtensions
    {
        /// <summary>
        /// Full pipeline in SQL clause order: filter rows, group the survivors, filter groups with
        /// having, project each group, then sort the projections by a key.
        /// </summary>
        public static List<TOut> Derive<TIn, TGroupKey, TOut, TSort>(this IEnumerable<TIn> from, Func<TIn, bool> where, Func<TIn, TGroupKey> groupBy, Func<IGrouping<TGroupKey, TIn>, bool> having, Func<IGrouping<TGroupKey, TIn>, TOut> select, Func<TOut, TSort> orderBy)
        {
            if(from == null)
            {
                throw new ArgumentNullException("from");
            }

            if(where == null)
            {
                throw new ArgumentNullException("where");
            }

            if(groupBy == null)
            {
                throw new ArgumentNullException("groupBy");
            }
            if(having == null)
            {
                throw new ArgumentNullException("having");
            }

            if(select == null)
            {
                throw new ArgumentNullException("select");
            }

            if(orderBy == null)
            {
                throw new ArgumentNullException("orderBy");
            }

            // GroupBy yields groups in order of each key's first appearance; OrderBy then sorts
            // stably, so projections with equal sort keys keep that group order.
            return new List<TOut>(from.Where(where).GroupBy(groupBy).Where(having).Select(select).OrderBy(orderBy));
        }

        /// <summary>
        /// Same pipeline, but sorting uses a Comparison delegate applied to the finished list.
        /// </summary>
        public static List<TOut> Derive<TIn, TGroupKey, TOut, TSort>(this IEnumerable<TIn> from, Func<TIn, bool> where, Func<TIn, TGroupKey> groupBy, Func<IGrouping<TGroupKey, TIn>, bool> having, Func<IGrouping<TGroupKey, TIn>, TOut> select, Comparison<TOut> sort)
        {
            if(from == null)
            {
                throw new ArgumentNullException("from");
            }

            if(where == null)
            {
                throw new ArgumentNullException("where");
            }

            if(groupBy == null)
            {
                throw new ArgumentNullException("groupBy");
            }
            if(having == null)
            {
                throw new ArgumentNullException("having");
            }

            if(select == null)
            {
                throw new ArgumentNullException("select");
            }

            if(sort == null)
            {
                throw new ArgumentNullException("sort");
            }

            // The projected groups are materialized first because List.Sort works in place.
            List<TOut> list = new List<TOut>(from.Where(where).GroupBy(groupBy).Where(having).Select(select));

            // List.Sort is not stable, so projections that compare equal may end up in any
            // relative order.
            list.Sort(sort);

            return list;
        }

        /// <summary>
        /// Group, project and sort with no row filter and no having filter.
        /// </summary>
        public static List<TOut> Derive<TIn, TGroupKey, TOut, TSort>(this IEnumerable<TIn> from, Func<TIn, TGroupKey> groupBy, Func<IGrouping<TGroupKey, TIn>, TOut> select, Func<TOut, TSort> orderBy)
        {
            if(from == null)
            {
                throw new ArgumentNullException("from");
            }

            if(groupBy == null)
            {
                throw new ArgumentNullException("groupBy");
            }

            if(select == null)
            {
                throw new ArgumentNullException("select");
            }

            if(orderBy == null)
            {
                throw new ArgumentNullException("orderBy");
            }

            return new List<TOut>(from.GroupBy(groupBy).Select(select).OrderBy(orderBy));
        }

        /// <summary>
        /// Row filter, group, project and sort, with no having filter on groups.
        /// </summary>
        public static List<TOut> Derive<TIn, TGroupKey, TOut, TSort>(this IEnumerable<TIn> from, Func<TIn, bool> where, Func<TIn, TGroupKey> groupBy, Func<IGrouping<TGroupKey, TIn>, TOut> select, Func<TOut, TSort> orderBy)
        {
            if(from == null)
            {
                throw new ArgumentNullException("from");
            }

            if(where == null)
            {
                throw new ArgumentNullException("where");
            }

            if(groupBy == null)
            {
                throw new ArgumentNullException("groupBy");
            }

            if(select == null)
            {
                throw new ArgumentNullException("select");
            }

            if(orderBy == null)
            {
                throw new ArgumentNullException("orderBy");
            }

            return new List<TOut>(from.Where(where).GroupBy(groupBy).Select(select).OrderBy(orderBy));
        }

        /// <summary>
        /// No grouping: filter rows, project each one, then sort the projections stably by key.
        /// </summary>
        public static List<TOut> Derive<TIn, TOut, TSort>(this IEnumerable<TIn> from, Func<TIn, bool> where, Func<TIn, TOut> select, Func<TOut, TSort> orderBy)
        {
            if(from == null)
            {
                throw new ArgumentNullException("from");
            }

            if(where == null)
            {
                throw new ArgumentNullException("where");
            }

            if(select == null)
            {
                throw new ArgumentNullException("select");
            }

            if(orderBy == null)
            {
                throw new ArgumentNullException("orderBy");
            }

            return new List<TOut>(from.Where(where).Select(select).OrderBy(orderBy));
        }

        /// <summary>
        /// Project every row and sort the results by key, with no filter.
        /// </summary>
        public static List<TOut> Derive<TIn, TOut, TSort>(this IEnumerable<TIn> from, Func<TIn, TOut> select, Func<TOut, TSort> orderBy)
        {
            if(from == null)
            {
                throw new ArgumentNullException("from");
            }

            if(select == null)
            {
                throw new ArgumentNullException("select");
            }

            if(orderBy == null)
            {
                throw new ArgumentNullException("orderBy");
            }

            return new List<TOut>(from.Select(select).OrderBy(orderBy));
        }

        /// <summary>
        /// Filter and project only; the list keeps source order.
        /// </summary>
        public static List<TOut> Derive<TIn, TOut, TSort>(this IEnumerable<TIn> from, Func<TIn, bool> where, Func<TIn, TOut> select)
        {
            if(from == null)
            {
                throw new ArgumentNullException("from");
            }

            if(where == null)
            {
                throw new ArgumentNullException("where");
            }

            if(select == null)
            {
                throw new ArgumentNullException("select");
            }

            return new List<TOut>(from.Where(where).Select(select));
        }
    }

    /// <summary>
    /// Helpers for INonEmptyEnumerable sources.
    /// </summary>
    public static class NonEmptyEnumerableExtensions
    {
        /// <summary>
        /// True when getValue gives equal results for every element; an empty source throws
        /// InvalidOperationException because ifEmpty is passed as null.
        /// </summary>
        public static bool AllHaveSame<T, TProperty>(this INonEmptyEnumerable<T> source, Func<T, TProperty> getValue)
            where TProperty : IEquatable<TProperty>
        {
            return AllHaveSame(source, getValue, ifEmpty: null, comparer: null, out _);
        }

        /// <summary>
        /// Same check, also returning the shared value; on false the out value is default and
        /// should not be used.
        /// </summary>
        public static bool AllHaveSame<T, TProperty>(this INonEmptyEnumerable<T> source, Func<T, TProperty> getValue, [MaybeNullWhen(returnValue: false)] out TProperty singleValue)
            where TProperty : IEquatable<TProperty>
        {
            return AllHaveSame(source, getValue, ifEmpty: null, comparer: null, out singleValue);
        }

        /// <summary>
        /// Same check using a caller-supplied equality comparer; null falls back to the default
        /// comparer.
        /// </summary>
        public static bool AllHaveSame<T, TProperty>(this INonEmptyEnumerable<T> source, Func<T, TProperty> getValue, IEqualityComparer<TProperty>? comparer)
            where TProperty : IEquatable<TProperty>
        {
            return AllHaveSame(source, getValue, ifEmpty: null, comparer, out _);
        }

        /// <summary>
        /// Core routine the overloads call. It reads the first element's value, then compares each
        /// later value against that first value, returning false at the first mismatch without
        /// reading further. Example: values "a", "a", "b" compare a with a, then a with b, and
        /// return false. A single element returns true with its value. An empty source throws
        /// unless ifEmpty supplies the answer.
        /// </summary>
        public static bool AllHaveSame<T, TProperty>(INonEmptyEnumerable<T> source, Func<T, TProperty> getValue, bool? ifEmpty, IEqualityComparer<TProperty>? comparer, [MaybeNullWhen(returnValue: false)] out TProperty singleValue)
            where TProperty : IEquatable<TProperty>
        {
            // Guard.
            if(source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            // Guard.
            if(getValue == null)
            {
                throw new ArgumentNullException(nameof(getValue));
            }
            // Defaulting here lets every overload pass null and still compare by TProperty's own
            // equality.
            if(comparer == null)
            {
                comparer = EqualityComparer<TProperty>.Default;
            }

            // The using disposes the enumerator on every exit, including the early false return
            // and the empty-source throw.
            using(IEnumerator<T> enumerator = source.GetEnumerator())
            {
                // The first MoveNext is handled apart from the loop so an empty source can be
                // detected before any value is read.
                bool moveNext = enumerator.MoveNext();
                if(moveNext == false)
                {
                    if(ifEmpty == null)
                    {
                        // Reached whenever a caller passes ifEmpty as null, which every public
                        // extension overload here does.
                        throw new InvalidOperationException("Source is empty.");
                    }

                    // On an empty source there is no value to report, so the out value is default
                    // and the caller's ifEmpty choice is returned.
                    singleValue = default;
                    return ifEmpty.Value;
                }

                // Every later element is compared against this first value; it is never replaced,
                // so the result does not rely on the comparer being transitive.
                TProperty currentValue = getValue(enumerator.Current);

                while(enumerator.MoveNext())
                {
                    TProperty nextValue = getValue(enumerator.Current);

                    // For even when the values are the same, the references often won't be.  Strings, for example.
                    if(comparer.Equals(currentValue, nextValue) == false)
                    {
                        // A mismatch ends the scan at once, leaving the rest of the sequence
                        // unread.
                        singleValue = default;
                        return false;
                    }
                }

                // Every value matched the first, so the first value stands for all of them.
                singleValue = currentValue;
                return true;
            }
        }
    }
}
