/*
 * Extension methods that build a longer tuple by appending either one item or the items of a
 * second tuple of the same family, with separate overload sets for ValueTuple and for the
 * reference-type Tuple. Every overload copies items by position into a new tuple: first all of the
 * receiver's items, then the appended ones. Results stop at seven items, the largest arity before
 * the eight-parameter types nest further items in TRest. The ValueTuple methods take their inputs
 * by value and need no null checks. Each Tuple method throws ArgumentNullException for a null
 * receiver, or a null second tuple, before building anything.
 */
using System;
using System.Linq;

namespace Meldanor.Utility
{
    public static partial class MeldanorTupleExtensions
    {
        // ============================================================
        // Tuple-only Concat() overloads (ValueTuple + Tuple)
        // ============================================================
        //
        // Given
        //     ValueTuple<T1, T2, ...>  or  Tuple<T1, T2, ...>
        //
        // Define Concat() overloads that append either a single item or the items of
        // another tuple of the same kind, yielding a longer tuple (up to seven items).
        //
        // For example:
        //
        //     (1, 2, 3).Concat((4, 5))  ==  new ValueTuple<int, int, int, int, int>(1, 2, 3, 4, 5);

        // ============================================================
        // ValueTuple overloads
        // ============================================================

        // ------------------------------
        // Single item appended
        // ------------------------------

        public static (T1, T2) Concat<T1, T2>(this ValueTuple<T1> tuple, T2 item)
        {
            // A one-item ValueTuple has no parenthesised literal form, so it appears as
            // ValueTuple<T1> and is read through Item1; the result is a new pair, and the caller's
            // own copy is left untouched.
            return (tuple.Item1, item);
        }

        /// <summary>
        /// The element names item1 and item2 in the receiver type only name the fields inside this
        /// body; any two-item ValueTuple, named or not, binds here, and the returned tuple carries
        /// no element names, so callers see Item1 to Item3 unless they deconstruct it or assign it
        /// to a named tuple type.
        /// </summary>
        public static (T1, T2, T3) Concat<T1, T2, T3>(this (T1 item1, T2 item2) tuple, T3 item)
        {
            // Each field is copied by value into the new tuple; for reference-typed items that
            // copies the reference, so the result and the source share those objects.
            return (tuple.item1, tuple.item2, item);
        }

        public static (T1, T2, T3, T4) Concat<T1, T2, T3, T4>(this (T1 item1, T2 item2, T3 item3) tuple, T4 item)
        {
            return (tuple.item1, tuple.item2, tuple.item3, item);
        }

        public static (T1, T2, T3, T4, T5) Concat<T1, T2, T3, T4, T5>(this (T1 item1, T2 item2, T3 item3, T4 item4) tuple, T5 item)
        {
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, item);
        }

        public static (T1, T2, T3, T4, T5, T6) Concat<T1, T2, T3, T4, T5, T6>(this (T1 item1, T2 item2, T3 item3, T4 item4, T5 item5) tuple, T6 item)
        {
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, tuple.item5, item);
        }

        /// <summary>
        /// Six items plus one gives the seven-item maximum; there is no seven-item receiver
        /// overload, so calling Concat on a seven-item tuple binds to no method in this group.
        /// </summary>
        public static (T1, T2, T3, T4, T5, T6, T7) Concat<T1, T2, T3, T4, T5, T6, T7>(this (T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6) tuple, T7 item)
        {
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, tuple.item5, tuple.item6, item);
        }

        // ------------------------------
        // One-item tuple appended
        // ------------------------------

        public static (T1, T2) Concat<T1, T2>(this ValueTuple<T1> tuple, ValueTuple<T2> other)
        {
            // When the argument is itself a ValueTuple<T2>, C# overload resolution prefers this
            // overload over the single-item one, because ValueTuple<T2> is more specific than a
            // bare T2, so the item is unwrapped: ValueTuple.Create(1).Concat(ValueTuple.Create(2))
            // gives (1, 2), not (1, (2)).
            return (tuple.Item1, other.Item1);
        }

        public static (T1, T2, T3) Concat<T1, T2, T3>(this (T1 item1, T2 item2) tuple, ValueTuple<T3> other)
        {
            return (tuple.item1, tuple.item2, other.Item1);
        }

        public static (T1, T2, T3, T4) Concat<T1, T2, T3, T4>(this (T1 item1, T2 item2, T3 item3) tuple, ValueTuple<T4> other)
        {
            return (tuple.item1, tuple.item2, tuple.item3, other.Item1);
        }

        public static (T1, T2, T3, T4, T5) Concat<T1, T2, T3, T4, T5>(this (T1 item1, T2 item2, T3 item3, T4 item4) tuple, ValueTuple<T5> other)
        {
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, other.Item1);
        }

        public static (T1, T2, T3, T4, T5, T6) Concat<T1, T2, T3, T4, T5, T6>(this (T1 item1, T2 item2, T3 item3, T4 item4, T5 item5) tuple, ValueTuple<T6> other)
        {
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, tuple.item5, other.Item1);
        }

        public static (T1, T2, T3, T4, T5, T6, T7) Concat<T1, T2, T3, T4, T5, T6, T7>(this (T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6) tuple, ValueTuple<T7> other)
        {
            // Positions carry over unchanged: for (1, 2, 3, 4, 5, 6).Concat(ValueTuple.Create(7))
            // the six receiver items fill Item1 to Item6 and other.Item1 becomes Item7.
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, tuple.item5, tuple.item6, other.Item1);
        }

        // ------------------------------
        // Two-item tuple appended
        // ------------------------------

        public static (T1, T2, T3) Concat<T1, T2, T3>(this ValueTuple<T1> tuple, (T2 item2, T3 item3) other)
        {
            // The same specificity rule applies: (T2, T3) beats the single-item overload for a
            // two-item argument, so ValueTuple.Create(1).Concat((2, 3)) yields (1, 2, 3).
            return (tuple.Item1, other.item2, other.item3);
        }

        public static (T1, T2, T3, T4) Concat<T1, T2, T3, T4>(this (T1 item1, T2 item2) tuple, (T3 item3, T4 item4) other)
        {
            return (tuple.item1, tuple.item2, other.item3, other.item4);
        }

        public static (T1, T2, T3, T4, T5) Concat<T1, T2, T3, T4, T5>(this (T1 item1, T2 item2, T3 item3) tuple, (T4 item4, T5 item5) other)
        {
            return (tuple.item1, tuple.item2, tuple.item3, other.item4, other.item5);
        }

        public static (T1, T2, T3, T4, T5, T6) Concat<T1, T2, T3, T4, T5, T6>(this (T1 item1, T2 item2, T3 item3, T4 item4) tuple, (T5 item5, T6 item6) other)
        {
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, other.item5, other.item6);
        }

        /// <summary>
        /// Five plus two is the widest split in this group; a six-item receiver given a two-item
        /// tuple finds no two-tuple overload and falls back to the single-item overload, so (1, 2,
        /// 3, 4, 5, 6).Concat((7, 8)) returns a seven-item tuple whose Item7 is the pair (7, 8).
        /// </summary>
        public static (T1, T2, T3, T4, T5, T6, T7) Concat<T1, T2, T3, T4, T5, T6, T7>(this (T1 item1, T2 item2, T3 item3, T4 item4, T5 item5) tuple, (T6 item6, T7 item7) other)
        {
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, tuple.item5, other.item6, other.item7);
        }

        // ------------------------------
        // Three-item tuple appended
        // ------------------------------

        public static (T1, T2, T3, T4) Concat<T1, T2, T3, T4>(this ValueTuple<T1> tuple, (T2 item2, T3 item3, T4 item4) other)
        {
            // No overload appends four or more items, so a receiver given a four-item tuple takes
            // the single-item path and nests that tuple as one element.
            return (tuple.Item1, other.item2, other.item3, other.item4);
        }

        public static (T1, T2, T3, T4, T5) Concat<T1, T2, T3, T4, T5>(this (T1 item1, T2 item2) tuple, (T3 item3, T4 item4, T5 item5) other)
        {
            return (tuple.item1, tuple.item2, other.item3, other.item4, other.item5);
        }

        public static (T1, T2, T3, T4, T5, T6) Concat<T1, T2, T3, T4, T5, T6>(this (T1 item1, T2 item2, T3 item3) tuple, (T4 item4, T5 item5, T6 item6) other)
        {
            return (tuple.item1, tuple.item2, tuple.item3, other.item4, other.item5, other.item6);
        }

        /// <summary>
        /// Four plus three fills all seven slots; a five-item receiver given a three-item tuple
        /// instead matches the single-item overload and nests the triple as Item6.
        /// </summary>
        public static (T1, T2, T3, T4, T5, T6, T7) Concat<T1, T2, T3, T4, T5, T6, T7>(this (T1 item1, T2 item2, T3 item3, T4 item4) tuple, (T5 item5, T6 item6, T7 item7) other)
        {
            return (tuple.item1, tuple.item2, tuple.item3, tuple.item4, other.item5, other.item6, other.item7);
        }

        // ============================================================
        // Tuple overloads
        // ============================================================

        // ------------------------------
        // Single item appended
        // ------------------------------

        public static Tuple<T1, T2> Concat<T1, T2>(this Tuple<T1> tuple, T2 item)
        {
            // Tuple is a class, so the receiver can be null even when the method is called with
            // extension syntax; the check throws before Item1 is read. The ValueTuple overloads
            // need no such check because a struct is never null.
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            // Tuple is immutable, so appending always builds a new instance; item itself may be
            // null and is stored as given.
            return new Tuple<T1, T2>(tuple.Item1, item);
        }

        public static Tuple<T1, T2, T3> Concat<T1, T2, T3>(this Tuple<T1, T2> tuple, T3 item)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            return new Tuple<T1, T2, T3>(tuple.Item1, tuple.Item2, item);
        }

        public static Tuple<T1, T2, T3, T4> Concat<T1, T2, T3, T4>(this Tuple<T1, T2, T3> tuple, T4 item)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            return new Tuple<T1, T2, T3, T4>(tuple.Item1, tuple.Item2, tuple.Item3, item);
        }

        public static Tuple<T1, T2, T3, T4, T5> Concat<T1, T2, T3, T4, T5>(this Tuple<T1, T2, T3, T4> tuple, T5 item)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            return new Tuple<T1, T2, T3, T4, T5>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, item);
        }

        public static Tuple<T1, T2, T3, T4, T5, T6> Concat<T1, T2, T3, T4, T5, T6>(this Tuple<T1, T2, T3, T4, T5> tuple, T6 item)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            return new Tuple<T1, T2, T3, T4, T5, T6>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5, item);
        }

        public static Tuple<T1, T2, T3, T4, T5, T6, T7> Concat<T1, T2, T3, T4, T5, T6, T7>(this Tuple<T1, T2, T3, T4, T5, T6> tuple, T7 item)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            // Seven generic arguments is the largest Tuple built here; an eight-item result would
            // need the Tuple form with TRest, which no overload in this file produces.
            return new Tuple<T1, T2, T3, T4, T5, T6, T7>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5, tuple.Item6, item);
        }

        // ------------------------------
        // One-item tuple appended
        // ------------------------------

        public static Tuple<T1, T2> Concat<T1, T2>(this Tuple<T1> tuple, Tuple<T2> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            // The receiver is checked first, so when both arguments are null the exception names
            // tuple.
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            // A Tuple<T2> argument selects this overload rather than the single-item one, because
            // Tuple<T2> is more specific than T2, so its content is unwrapped instead of nested.
            return new Tuple<T1, T2>(tuple.Item1, other.Item1);
        }

        public static Tuple<T1, T2, T3> Concat<T1, T2, T3>(this Tuple<T1, T2> tuple, Tuple<T3> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3>(tuple.Item1, tuple.Item2, other.Item1);
        }

        public static Tuple<T1, T2, T3, T4> Concat<T1, T2, T3, T4>(this Tuple<T1, T2, T3> tuple, Tuple<T4> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4>(tuple.Item1, tuple.Item2, tuple.Item3, other.Item1);
        }

        public static Tuple<T1, T2, T3, T4, T5> Concat<T1, T2, T3, T4, T5>(this Tuple<T1, T2, T3, T4> tuple, Tuple<T5> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4, T5>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, other.Item1);
        }

        public static Tuple<T1, T2, T3, T4, T5, T6> Concat<T1, T2, T3, T4, T5, T6>(this Tuple<T1, T2, T3, T4, T5> tuple, Tuple<T6> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4, T5, T6>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5, other.Item1);
        }

        public static Tuple<T1, T2, T3, T4, T5, T6, T7> Concat<T1, T2, T3, T4, T5, T6, T7>(this Tuple<T1, T2, T3, T4, T5, T6> tuple, Tuple<T7> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4, T5, T6, T7>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5, tuple.Item6, other.Item1);
        }

        // ------------------------------
        // Two-item tuple appended
        // ------------------------------

        public static Tuple<T1, T2, T3> Concat<T1, T2, T3>(this Tuple<T1> tuple, Tuple<T2, T3> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            // The appended tuple's numbering restarts at one, so other.Item1 and other.Item2 land
            // in positions two and three: Tuple.Create(1).Concat(Tuple.Create(2, 3)) gives a Tuple
            // holding 1, 2, 3.
            return new Tuple<T1, T2, T3>(tuple.Item1, other.Item1, other.Item2);
        }

        public static Tuple<T1, T2, T3, T4> Concat<T1, T2, T3, T4>(this Tuple<T1, T2> tuple, Tuple<T3, T4> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4>(tuple.Item1, tuple.Item2, other.Item1, other.Item2);
        }

        public static Tuple<T1, T2, T3, T4, T5> Concat<T1, T2, T3, T4, T5>(this Tuple<T1, T2, T3> tuple, Tuple<T4, T5> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4, T5>(tuple.Item1, tuple.Item2, tuple.Item3, other.Item1, other.Item2);
        }

        public static Tuple<T1, T2, T3, T4, T5, T6> Concat<T1, T2, T3, T4, T5, T6>(this Tuple<T1, T2, T3, T4> tuple, Tuple<T5, T6> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4, T5, T6>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, other.Item1, other.Item2);
        }

        public static Tuple<T1, T2, T3, T4, T5, T6, T7> Concat<T1, T2, T3, T4, T5, T6, T7>(this Tuple<T1, T2, T3, T4, T5> tuple, Tuple<T6, T7> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            // The five-plus-two split fills all seven positions; a six-item Tuple receiver with a
            // two-item Tuple argument binds to the single-item overload and keeps that pair as
            // Item7.
            return new Tuple<T1, T2, T3, T4, T5, T6, T7>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, tuple.Item5, other.Item1, other.Item2);
        }

        // ------------------------------
        // Three-item tuple appended
        // ------------------------------

        public static Tuple<T1, T2, T3, T4> Concat<T1, T2, T3, T4>(this Tuple<T1> tuple, Tuple<T2, T3, T4> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4>(tuple.Item1, other.Item1, other.Item2, other.Item3);
        }

        public static Tuple<T1, T2, T3, T4, T5> Concat<T1, T2, T3, T4, T5>(this Tuple<T1, T2> tuple, Tuple<T3, T4, T5> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4, T5>(tuple.Item1, tuple.Item2, other.Item1, other.Item2, other.Item3);
        }

        public static Tuple<T1, T2, T3, T4, T5, T6> Concat<T1, T2, T3, T4, T5, T6>(this Tuple<T1, T2, T3> tuple, Tuple<T4, T5, T6> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            return new Tuple<T1, T2, T3, T4, T5, T6>(tuple.Item1, tuple.Item2, tuple.Item3, other.Item1, other.Item2, other.Item3);
        }

        public static Tuple<T1, T2, T3, T4, T5, T6, T7> Concat<T1, T2, T3, T4, T5, T6, T7>(this Tuple<T1, T2, T3, T4> tuple, Tuple<T5, T6, T7> other)
        {
            if (tuple == null)
                throw new ArgumentNullException(nameof(tuple));
            if (other == null)
                throw new ArgumentNullException(nameof(other));
            // Four plus three is the last split offered; a five-item Tuple given a three-item
            // Tuple falls back to the single-item overload and stores the reference to that Tuple
            // as Item6 without unpacking its contents.
            return new Tuple<T1, T2, T3, T4, T5, T6, T7>(tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4, other.Item1, other.Item2, other.Item3);
        }
    }
}
