/*
 * Conditional LINQ helpers in two parallel sets: one over IEnumerable, with delegates run in
 * memory, and one over IQueryable, with expression trees left for the query provider to translate.
 * IfWhere picks which Where predicate to add, if any, from a bool or a nullable bool. OrderBy and
 * ThenBy pick ascending or descending from a flag. WhereTerms adds one filter per search term, so
 * an item must pass all of them. None of these methods runs the query; each returns a new query
 * built on the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Meldanor.Utility.Linq
{
    public static class QueryBuildingExtensions
    {
        /// <summary>
        /// Applies Enumerable.Where with the predicate only when <paramref name="condition"/> is true.
        /// </summary>
        public static IEnumerable<TSource> IfWhere<TSource>(this IEnumerable<TSource> source, bool condition, Func<TSource, bool> predicate)
        {
            // The null checks run before the condition is tested, so a null predicate throws even
            // when condition is false and the predicate would go unused.
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            if (predicate is null)
                throw new ArgumentNullException(nameof(predicate));

            return condition
                ? source.Where(predicate)
                : source;
        }


        /// <summary>
        /// One of the two predicates is always added, so the result is filtered either way.
        /// </summary>
        public static IEnumerable<TSource> IfWhere<TSource>(this IEnumerable<TSource> source, bool condition, Func<TSource, bool> whenTrue, Func<TSource, bool> whenFalse)
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            if (whenTrue is null)
                throw new ArgumentNullException(nameof(whenTrue));

            if (whenFalse is null)
                throw new ArgumentNullException(nameof(whenFalse));

            return condition
                ? source.Where(whenTrue)
                : source.Where(whenFalse);
        }


        /// <summary>
        /// A null condition is treated like false: null and false both add whenFalseOrNull, and
        /// only true adds whenTrue.
        /// </summary>
        public static IEnumerable<TSource> IfWhere<TSource>(this IEnumerable<TSource> source, bool? nullableCondition, Func<TSource, bool> whenTrue, Func<TSource, bool> whenFalseOrNull)
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            if (whenTrue is null)
                throw new ArgumentNullException(nameof(whenTrue));

            if (whenFalseOrNull is null)
                throw new ArgumentNullException(nameof(whenFalseOrNull));

            return nullableCondition.HasValue
                ? nullableCondition.Value
                    ? source.Where(whenTrue)
                    : source.Where(whenFalseOrNull)
                : source.Where(whenFalseOrNull);
        }


        /// <summary>
        /// Each of the three states adds its own predicate: true adds whenTrue, false adds
        /// whenFalse and null adds whenNull.
        /// </summary>
        public static IEnumerable<TSource> IfWhere<TSource>(this IEnumerable<TSource> source, bool? nullableCondition, Func<TSource, bool> whenTrue, Func<TSource, bool> whenFalse, Func<TSource, bool> whenNull)
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            if (whenTrue is null)
                throw new ArgumentNullException(nameof(whenTrue));

            if (whenFalse is null)
                throw new ArgumentNullException(nameof(whenFalse));

            if (whenNull is null)
                throw new ArgumentNullException(nameof(whenNull));

            return nullableCondition.HasValue
                ? nullableCondition.Value
                    ? source.Where(whenTrue)
                    : source.Where(whenFalse)
                : source.Where(whenNull);
        }


        /// <summary>
        /// The extra bool parameter keeps these overloads apart from LINQ's own OrderBy. Passing
        /// false for ascending switches to OrderByDescending over the same key.
        /// </summary>
        public static IOrderedEnumerable<TSource> OrderBy<TSource, TProperty>(this IEnumerable<TSource> source, bool ascending, Func<TSource, TProperty> propertySelector)
            => ascending
                ? source.OrderBy(propertySelector)
                : source.OrderByDescending(propertySelector);


        public static IOrderedEnumerable<TSource> OrderBy<TSource, TProperty>(this IEnumerable<TSource> source, bool ascending, Func<TSource, TProperty> propertySelector, IComparer<TProperty> comparer)
            => ascending
                ? source.OrderBy(propertySelector, comparer)
                : source.OrderByDescending(propertySelector, comparer);


        /// <summary>
        /// ThenBy only adds a tie-breaking key to an existing ordering, so the OrderBy key still
        /// decides first. For example, OrderBy(true, x =&gt; x.Last).ThenBy(false, x =&gt; x.Age)
        /// sorts by Last ascending and, among equal Last values, by Age descending.
        /// </summary>
        public static IOrderedEnumerable<TSource> ThenBy<TSource, TProperty>(this IOrderedEnumerable<TSource> source, bool ascending, Func<TSource, TProperty> propertySelector)
            => ascending
                ? source.ThenBy(propertySelector)
                : source.ThenByDescending(propertySelector);


        public static IOrderedEnumerable<TSource> ThenBy<TSource, TProperty>(this IOrderedEnumerable<TSource> source, bool ascending, Func<TSource, TProperty> propertySelector, IComparer<TProperty> comparer)
            => ascending
                ? source.ThenBy(propertySelector, comparer)
                : source.ThenByDescending(propertySelector, comparer);


        /// <summary>
        /// Generates a Where predicate for each token with the given <paramref name="termPredicate"/>
        /// </summary>
        public static IEnumerable<TSource> WhereTerms<TSource>(this IEnumerable<TSource> query, string searchText, Func<TSource, string, bool> termPredicate)
        {
            if (query is null)
                throw new ArgumentNullException(nameof(query));

            if (termPredicate is null)
                throw new ArgumentNullException(nameof(termPredicate));

            // Null, empty or whitespace-only search text adds no filter. The predicate is checked
            // before this, so a null predicate still throws here.
            if (string.IsNullOrWhiteSpace(searchText))
                return query;

            return query.WhereTerms(searchText.SplitTerms(), termPredicate);
        }


        public static IEnumerable<TSource> WhereTerms<TSource>(this IEnumerable<TSource> query, IReadOnlyCollection<string> termsCollection, Func<TSource, string, bool> termPredicate)
        {
            if (query is null)
                throw new ArgumentNullException(nameof(query));

            if (termPredicate is null)
                throw new ArgumentNullException(nameof(termPredicate));

            // A null or empty term collection returns the query as it is, with no Where added.
            if (termsCollection is null || termsCollection.Count == 0)
                return query;

            // Each pass wraps the query in one more Where, so the terms combine. With terms "red"
            // and "car", an item passes only when termPredicate(item, "red") and
            // termPredicate(item, "car") are both true. The foreach variable is fresh on each
            // iteration, so each lambda keeps its own term rather than the last one.
            foreach (var term in termsCollection)
                query = query.Where(item => termPredicate(item, term));

            return query;
        }


        public static IEnumerable<TSource> WhereTerms<TSource>(this IEnumerable<TSource> query, IEnumerable<string> terms, Func<TSource, string, bool> termPredicate)
        {
            if (query is null)
                throw new ArgumentNullException(nameof(query));

            if (termPredicate is null)
                throw new ArgumentNullException(nameof(termPredicate));

            // A null sequence is not an error here; the query comes back unfiltered.
            if (terms is null)
                return query;

            // Collections go to the overload above, which also returns early on an empty
            // collection.
            if (terms is IReadOnlyCollection<string> termsCollection)
                return query.WhereTerms(termsCollection, termPredicate);

            // Other sequences are enumerated once, now, while the query is built. The predicates
            // themselves run only when the result is enumerated.
            foreach (var term in terms)
                query = query.Where(item => termPredicate(item, term));

            return query;
        }


        /// <summary>
        /// These make the same choices as the IEnumerable versions, but the predicates are
        /// expression trees, so a provider such as a database query translator receives them as
        /// data instead of running compiled code.
        /// </summary>
        public static IQueryable<TSource> IfWhere<TSource>(this IQueryable<TSource> source, bool condition, Expression<Func<TSource, bool>> predicate)
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            if (predicate is null)
                throw new ArgumentNullException(nameof(predicate));

            return condition
                ? source.Where(predicate)
                : source;
        }


        public static IQueryable<TSource> IfWhere<TSource>(this IQueryable<TSource> source, bool condition, Expression<Func<TSource, bool>> whenTrue, Expression<Func<TSource, bool>> whenFalse)
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            if (whenTrue is null)
                throw new ArgumentNullException(nameof(whenTrue));

            if (whenFalse is null)
                throw new ArgumentNullException(nameof(whenFalse));

            return condition
                ? source.Where(whenTrue)
                : source.Where(whenFalse);
        }


        /// <summary>
        /// As in the in-memory version, null and false both add whenFalseOrNull.
        /// </summary>
        public static IQueryable<TSource> IfWhere<TSource>(this IQueryable<TSource> source, bool? nullableCondition, Expression<Func<TSource, bool>> whenTrue, Expression<Func<TSource, bool>> whenFalseOrNull)
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            if (whenTrue is null)
                throw new ArgumentNullException(nameof(whenTrue));

            if (whenFalseOrNull is null)
                throw new ArgumentNullException(nameof(whenFalseOrNull));

            return nullableCondition.HasValue
                ? nullableCondition.Value
                    ? source.Where(whenTrue)
                    : source.Where(whenFalseOrNull)
                : source.Where(whenFalseOrNull);
        }


        /// <summary>
        /// True, false and null each map to their own expression.
        /// </summary>
        public static IQueryable<TSource> IfWhere<TSource>(this IQueryable<TSource> source, bool? nullableCondition, Expression<Func<TSource, bool>> whenTrue, Expression<Func<TSource, bool>> whenFalse, Expression<Func<TSource, bool>> whenNull)
        {
            if (source is null)
                throw new ArgumentNullException(nameof(source));

            if (whenTrue is null)
                throw new ArgumentNullException(nameof(whenTrue));

            if (whenFalse is null)
                throw new ArgumentNullException(nameof(whenFalse));

            if (whenNull is null)
                throw new ArgumentNullException(nameof(whenNull));

            return nullableCondition.HasValue
                ? nullableCondition.Value
                    ? source.Where(whenTrue)
                    : source.Where(whenFalse)
                : source.Where(whenNull);
        }


        /// <summary>
        /// The flag chooses between Queryable.OrderBy and Queryable.OrderByDescending, leaving
        /// translation of the key to the provider.
        /// </summary>
        public static IOrderedQueryable<TSource> OrderBy<TSource, TProperty>(this IQueryable<TSource> source, bool ascending, Expression<Func<TSource, TProperty>> propertySelector)
            => ascending
                ? source.OrderBy(propertySelector)
                : source.OrderByDescending(propertySelector);


        public static IOrderedQueryable<TSource> OrderBy<TSource, TProperty>(this IQueryable<TSource> source, bool ascending, Expression<Func<TSource, TProperty>> propertySelector, IComparer<TProperty> comparer)
            => ascending
                ? source.OrderBy(propertySelector, comparer)
                : source.OrderByDescending(propertySelector, comparer);


        /// <summary>
        /// Like the in-memory ThenBy, this only breaks ties left by earlier ordering keys.
        /// </summary>
        public static IOrderedQueryable<TSource> ThenBy<TSource, TProperty>(this IOrderedQueryable<TSource> source, bool ascending, Expression<Func<TSource, TProperty>> propertySelector)
            => ascending
                ? source.ThenBy(propertySelector)
                : source.ThenByDescending(propertySelector);


        public static IOrderedQueryable<TSource> ThenBy<TSource, TProperty>(this IOrderedQueryable<TSource> source, bool ascending, Expression<Func<TSource, TProperty>> propertySelector, IComparer<TProperty> comparer)
            => ascending
                ? source.ThenBy(propertySelector, comparer)
                : source.ThenByDescending(propertySelector, comparer);


        /// <summary>
        /// Generates a Where predicate for each token.
        /// Callback does not receive a null <paramref name="query"/>.
        /// </summary>
        /// <param name="addTermPredicate">Arguments: Previous-query, next-term; Returns: Update-query.</param>
        public static IQueryable<TSource> WhereTerms<TSource>(this IQueryable<TSource> query,
            string searchText,
            Func<IQueryable<TSource>, string, IQueryable<TSource>> addTermPredicate)
        {
            if (query is null)
                throw new ArgumentNullException(nameof(query));

            // Unlike the IEnumerable overload, this one does not null-check addTermPredicate; with
            // blank search text, the query returns before the callback is looked at.
            if (string.IsNullOrWhiteSpace(searchText))
                return query;

            return query.WhereTerms(searchText.SplitTerms(), addTermPredicate);
        }
        /// <summary>
        /// Generates a Where predicate for each token.
        /// Callback does not receive a null <paramref name="query"/>.
        /// </summary>
        /// <param name="addTermPredicate">Arguments: Previous-query, next-term; Returns: Update-query.</param>
        /// <param name="addIntPredicate">Arguments: Previous-query, next-integer; Returns: Update-query.</param>
        [Obsolete("This method is likely incorrect because it adds the Int32 predicate using AND instead of OR. Needs more research!")]
        public static IQueryable<TSource> WhereTerms<TSource>(this IQueryable<TSource> query,
            string searchText,
            Func<IQueryable<TSource>, string, IQueryable<TSource>> addTermPredicate,
            Func<IQueryable<TSource>, int, IQueryable<TSource>> addIntPredicate)
        {
            if (query is null)
                throw new ArgumentNullException(nameof(query));

            // Blank search text returns the query before either callback is checked or used.
            if (string.IsNullOrWhiteSpace(searchText))
                return query;

            return query.WhereTerms(searchText.SplitTerms(), addTermPredicate, addIntPredicate);
        }


        /// <summary>
        /// Generates a Where predicate for each element with the given <paramref name="addTermPredicate"/>
        /// </summary>
        /// <param name="addTermPredicate">Arguments: Previous-query, next-term; Returns: Update-query.</param>
        public static IQueryable<TSource> WhereTerms<TSource>(this IQueryable<TSource> query,
            IEnumerable<string> terms,
            Func<IQueryable<TSource>, string, IQueryable<TSource>> addTermPredicate)
        {
            if (query is null)
                throw new ArgumentNullException(nameof(query));

            if (addTermPredicate is null)
                throw new ArgumentNullException(nameof(addTermPredicate));

            // A null sequence means no terms, so the query comes back unchanged; an empty sequence
            // gives the same result through the loop.
            if (terms is null)
                return query;

            // Each term is handed to the callback together with the query built so far. Whatever
            // the callback returns becomes the input for the next term and, after the last term,
            // the result. With terms "a" and "b", the result is
            // addTermPredicate(addTermPredicate(query, "a"), "b").
            foreach (var term in terms)
                query = addTermPredicate(query, term);
            return query;
        }
        /// <summary>
        /// Generates a Where predicate for each element with the given <paramref name="addTermPredicate"/>
        /// </summary>
        /// <param name="addTermPredicate">Arguments: Previous-query, next-term; Returns: Update-query.</param>
        /// <param name="addIntPredicate">Arguments: Previous-query, next-integer; Returns: Update-query.</param>
        [Obsolete("This method is likely incorrect because it adds the Int32 predicate using AND instead of OR. Needs more research!")]
        public static IQueryable<TSource> WhereTerms<TSource>(this IQueryable<TSource> query,
            IEnumerable<string> terms,
            Func<IQueryable<TSource>, string, IQueryable<TSource>> addTermPredicate,
            Func<IQueryable<TSource>, int, IQueryable<TSource>> addIntPredicate)
        {
            if (query is null)
                throw new ArgumentNullException(nameof(query));

            if (addTermPredicate is null)
                throw new ArgumentNullException(nameof(addTermPredicate));

            // All three arguments are checked before the null-terms early return, so a null
            // callback throws even when terms is null.
            if (addIntPredicate is null)
                throw new ArgumentNullException(nameof(addIntPredicate));

            if (terms is null)
                return query;

            // For each token, the text callback runs first, and its result goes to the integer
            // callback when TryParseInteger yields a number, so a numeric token gets both filters
            // stacked on the query. For tokens "abc" and "42", if "42" parses, the result is
            // addIntPredicate(addTermPredicate(addTermPredicate(query, "abc"), "42"), 42).
            foreach (var token in terms)
            {
                query = addTermPredicate(query, token);
                if (token.TryParseInteger(out int tokenAsNumber))
                    query = addIntPredicate(query, tokenAsNumber);
            }

            return query;
        }
    }
}
