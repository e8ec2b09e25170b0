using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Meldanor.Utility
{
    public static partial class MeldanorTupleExtensions
    {
        // ============================================================
        // ValueTuple-to-KeyValuePair (and vice versa), ValueTuple-and-Tuple-to-IEnumerable,
        // and various SelectTupleConcat() Overload Group
        // ============================================================

        // ============================================================
        // Conversions
        // ============================================================

        public static KeyValuePair<TKey, TValue> ToKvp<TKey, TValue>(this (TKey key, TValue value) tuple)
        {
            return new KeyValuePair<TKey, TValue>(tuple.key, tuple.value);
        }


        public static (TKey key, TValue value) ToValueTuple<TKey, TValue>(this KeyValuePair<TKey, TValue> kvp)
        {
            return (kvp.Key, kvp.Value);
        }


        public static Tuple<TKey, TValue> ToTuple<TKey, TValue>(this KeyValuePair<TKey, TValue> kvp)
        {
            return Tuple.Create(kvp.Key, kvp.Value);
        }


        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> kvps)
        {
            if (kvps == null)
                throw new ArgumentNullException(nameof(kvps));
            return kvps.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }


        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<(TKey key, TValue value)> tuples)
        {
            if (tuples == null)
                throw new ArgumentNullException(nameof(tuples));
            return tuples.ToDictionary(t => t.key, t => t.value);
        }

        // ------------------------------
        // AsEnumerable (ValueTuple)
        // ------------------------------

        public static IEnumerable<T> AsEnumerable<T>(this ValueTuple<T> t1)
        {
            yield return t1.Item1;
        }


        public static IEnumerable<T> AsEnumerable<T>(this (T item1, T item2) t2)
        {
            yield return t2.item1;
            yield return t2.item2;
        }


        public static IEnumerable<T> AsEnumerable<T>(this (T item1, T item2, T item3) t3)
        {
            yield return t3.item1;
            yield return t3.item2;
            yield return t3.item3;
        }


        public static IEnumerable<T> AsEnumerable<T>(this (T item1, T item2, T item3, T item4) t4)
        {
            yield return t4.item1;
            yield return t4.item2;
            yield return t4.item3;
            yield return t4.item4;
        }


        public static IEnumerable<T> AsEnumerable<T>(this (T item1, T item2, T item3, T item4, T item5) t5)
        {
            yield return t5.item1;
            yield return t5.item2;
            yield return t5.item3;
            yield return t5.item4;
            yield return t5.item5;
        }


        public static IEnumerable<T> AsEnumerable<T>(this (T item1, T item2, T item3, T item4, T item5, T item6) t6)
        {
            yield return t6.item1;
            yield return t6.item2;
            yield return t6.item3;
            yield return t6.item4;
            yield return t6.item5;
            yield return t6.item6;
        }


        public static IEnumerable<T> AsEnumerable<T>(this (T item1, T item2, T item3, T item4, T item5, T item6, T item7) t7)
        {
            yield return t7.item1;
            yield return t7.item2;
            yield return t7.item3;
            yield return t7.item4;
            yield return t7.item5;
            yield return t7.item6;
            yield return t7.item7;
        }

        // If one really needs flexible (though possibly strongly typed) processing of ValueTuples
        // and Tuples, this "method" makes it possible:

        public static IEnumerable<object> AsEnumerable<TTuple>(this TTuple tuple) where TTuple : ITuple
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            for (int i = 0; i < tuple.Length; i++)
                yield return tuple[i];
        }

        // ------------------------------
        // SelectTupleConcat feature
        // ------------------------------
        //
        // Suppose that processing is required on a sequence of `TSource`s, but also on
        // some mapped value of each item. One way this can be done is to simply "select" a
        // `ValueTuple` with two items, one of which is the source value, and the other of
        // which is the mapped value. Here are some convenience methods to do just that.
        //
        //         IEnumerable<(Foobar source, FoobarValue value)> results = 
        //             foobars.SelectTupleConcat(fb => fb.GetValue());
        //
        //         // Equivalent:
        //
        //         results = 
        //             foobars.Select(fb => (fb, fb.GetValue()));
        //
        // Two values can be mapped at once, e.g. to order by a weighted sum and then
        // recover the source items:
        //
        //         var ordered = foobars.SelectTupleConcat
        //                                ( 
        //                                    getValue1: fb => fb.Quality1,
        //                                    getValue2: fb => fb.Quality2
        //                                )
        //                              .OrderBy(t => t.value1 * QUALITY_1_WEIGHT 
        //                                            + t.value2 * QUALITY_2_WEIGHT)
        //                              .Select(t => t.source)
        //                              .ToList();

        // Over a plain source sequence, with one or two value getters:

        public static IEnumerable<(TSource source, TValue value)> SelectTupleConcat<TSource, TValue>(
            this IEnumerable<TSource> source, Func<TSource, TValue> getValue)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (getValue == null)
                throw new ArgumentNullException(nameof(getValue));
            foreach (var tSource in source)
            {
                var tValue = getValue(tSource);
                yield return (tSource, tValue);
            }
        }


        public static IEnumerable<(TSource source, TValue1 value1, TValue2 value2)> SelectTupleConcat<TSource, TValue1, TValue2>(
            this IEnumerable<TSource> source, Func<TSource, TValue1> getValue1, Func<TSource, TValue2> getValue2)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (getValue1 == null)
                throw new ArgumentNullException(nameof(getValue1));
            if (getValue2 == null)
                throw new ArgumentNullException(nameof(getValue2));
            foreach (var tSource in source)
            {
                var tValue1 = getValue1(tSource);
                var tValue2 = getValue2(tSource);
                yield return (tSource, tValue1, tValue2);
            }
        }

        // Over a source sequence of two-item `ValueTuple`s, with a getter taking either the
        // whole tuple or its two items:

        public static IEnumerable<(TValue1 value1, TValue2 value2, TValue3 value3)> SelectTupleConcat<TValue1, TValue2, TValue3>(
            this IEnumerable<(TValue1 value1, TValue2 value2)> source, 
            Func<(TValue1 value1, TValue2 value2), TValue3> getValue)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (getValue == null)
                throw new ArgumentNullException(nameof(getValue));
            foreach (var (tValue1, tValue2) in source)
            {
                var tValue3 = getValue((tValue1, tValue2));
                yield return (tValue1, tValue2, tValue3);
            }
        }


        public static IEnumerable<(TValue1 value1, TValue2 value2, TValue3 value3)> SelectTupleConcat<TValue1, TValue2, TValue3>(
            this IEnumerable<(TValue1 value1, TValue2 value2)> source,
            Func<TValue1, TValue2, TValue3> getValue)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (getValue == null)
                throw new ArgumentNullException(nameof(getValue));
            foreach (var (tValue1, tValue2) in source)
            {
                var tValue3 = getValue(tValue1, tValue2);
                yield return (tValue1, tValue2, tValue3);
            }
        }
    }
}
