/*
 * Provides numeric and comparison helpers. These include finiteness checks and rounding to Int32
 * that rejects NaN, infinities and out-of-range results. There are null-aware Min and Max for
 * IComparable values and nullable structs, and enum Min and Max delegated to EnumTraits. There is
 * also a bounds-checked Clamp, plus three-argument Int32 Min and Max built from Math.Min and
 * Math.Max.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    public static class Math2
    {
        /// <summary>
        /// A finite value is neither infinite nor NaN. Ceiling and Floor both check their input
        /// with the Double overload first.
        /// </summary>
        public static Boolean IsValid(Single f)
        {
            return !Single.IsInfinity(f) && !Single.IsNaN(f);
        }

        public static Boolean IsValid(Double d)
        {
            return !Double.IsInfinity(d) && !Double.IsNaN(d);
        }

        public static Int32 Ceiling(Double d)
        {
            if (!Math2.IsValid(d)) { throw new ArgumentException("Value cannot be NaN or Infinity.", nameof(d)); }

            // The value is rounded first and then cast in a checked context, so a result outside
            // Int32 range throws OverflowException instead of wrapping. For example, 2.1 gives 3,
            // but 3e9 throws.
            return checked((Int32)Math.Ceiling(d));
        }

        public static Int32 Floor(Double d)
        {
            if (!Math2.IsValid(d)) { throw new ArgumentException("Value cannot be NaN or Infinity.", nameof(d)); }

            // Floor rounds toward negative infinity, so -2.1 gives -3, not -2.
            return checked((Int32)Math.Floor(d));
        }

        /// <summary>
        /// A null argument wins: if either value is null, the result is null, and y is checked
        /// first. On a tie CompareTo returns 0, so x is returned. For non-nullable value types the
        /// null checks never match.
        /// </summary>
        [return: MaybeNull]
        public static T Min<T>([AllowNull]T x, [AllowNull]T y) where T : IComparable<T>
        {
            if (y is null) { return y; }
            if (x is null) { return x; }
            if (x.CompareTo(y) > 0) { return y; }
            return x;
        }

        public static TEnum MinEnum<TEnum>(TEnum x, TEnum y) where TEnum : struct, Enum => EnumTraits<TEnum>.MinOf(x, y);
        public static TEnum MinEnum<TEnum>(TEnum x, TEnum y, TEnum z) where TEnum : struct, Enum => EnumTraits<TEnum>.MinOf(x, y, z);

        public static TEnum MaxEnum<TEnum>(TEnum x, TEnum y) where TEnum : struct, Enum => EnumTraits<TEnum>.MaxOf(x, y);
        public static TEnum MaxEnum<TEnum>(TEnum x, TEnum y, TEnum z) where TEnum : struct, Enum => EnumTraits<TEnum>.MaxOf(x, y, z);

        /// <summary>
        /// Unlike Min, null loses here: a null argument yields the other value, and the result is
        /// null only when both are null. Ties return x.
        /// </summary>
        [return: MaybeNull]
        public static T Max<T>([AllowNull]T x, [AllowNull]T y) where T : IComparable<T>
        {
            if (x is null) { return y; }
            if (y is null) { return x; }
            if (x.CompareTo(y) >= 0) { return x; }
            return y;
        }

        /// <summary>
        /// This uses the same rule as the reference Min: an empty nullable beats any value.
        /// </summary>
        public static T? Min<T>(T? x, T? y) where T : struct, IComparable<T>
        {
            if (!y.HasValue) { return y; }
            if (!x.HasValue) { return x; }
            if (x.Value.CompareTo(y.Value) > 0) { return y; }
            return x;
        }

        /// <summary>
        /// Empty values are skipped, so Max(null, 4) is 4.
        /// </summary>
        public static T? Max<T>(T? x, T? y) where T : struct, IComparable<T>
        {
            if (!x.HasValue) { return y; }
            if (!y.HasValue) { return x; }
            if (x.Value.CompareTo(y.Value) >= 0) { return x; }
            return y;
        }

        public static T Clamp<T>(T lowerBound, T value, T inclusiveUpperBound) where T : IComparable<T>
        {
            // Equal bounds are allowed and pin the result to that bound. Reversed bounds throw
            // before value is compared. Clamp(0, 15, 10) returns 10, and Clamp(0, -3, 10) returns
            // 0.
            if (lowerBound.CompareTo(inclusiveUpperBound) > 0) { throw new ArgumentOutOfRangeException(nameof(inclusiveUpperBound), "The specified upper-bound cannot be less than the specified lower-bound."); }
            if (value.CompareTo(lowerBound) < 0) { return lowerBound; }
            if (value.CompareTo(inclusiveUpperBound) > 0) { return inclusiveUpperBound; }
            return value;
        }

        public static Int32 Max(Int32 a, Int32 b, Int32 c)
        {
            // b takes part in both pairs, so the largest of the three survives. For 1, 5, 3 the
            // pairs give 5 and 5, and the result is 5.
            var ab = Math.Max(a, b);
            var bc = Math.Max(b, c);
            return Math.Max(ab, bc);
        }

        public static Int32 Min(Int32 a, Int32 b, Int32 c)
        {
            // This mirrors Max: with 4, 2, 7 the pairs give 2 and 2, so the result is 2.
            var ab = Math.Min(a, b);
            var bc = Math.Min(b, c);
            return Math.Min(ab, bc);
        }
    }
}
