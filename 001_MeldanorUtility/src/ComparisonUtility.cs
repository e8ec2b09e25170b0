using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CA1062

namespace Meldanor.Utility
{
    /// <summary>
    /// Defines common patterns for comparing objects.
    /// </summary>
    public static class ComparisonUtility
    {
        /// <summary>
        /// Attempts to confirm rapid-equality for <paramref name="x"/> and <paramref name="y"/> by identity or nullity.
        /// </summary>
        /// <typeparam name="T">Type of object.</typeparam>
        /// <param name="x">First object.</param>
        /// <param name="y">Second object.</param>
        /// <returns>
        /// True if references are equals, false if references are unequal due to nullity, otherwise null.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool? TryEquateReferences<T>(T x, T y)
            where T: class
        {
            if (ReferenceEquals(x, y))
                return true;

            if (ReferenceEquals(x, null))
            {
                if (ReferenceEquals(y, null))
                    return true;

                return false;
            }

            if (ReferenceEquals(y, null))
                return false;

            return null;
        }

        /// <summary>
        /// Attempts to confirm rapid-equality for <paramref name="x"/> and <paramref name="y"/> by identity or nullity.
        /// </summary>
        /// <typeparam name="T">Type of object.</typeparam>
        /// <param name="x">First object.</param>
        /// <param name="y">Second object.</param>
        /// <param name="eq">Indicates if confirmed to be equal.</param>
        /// <returns>True if confirmed, otherwise false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryEquateReferences<T>([NotNullWhen(false)] T x, [NotNullWhen(false)] T y, [NotNullWhen(true)] out bool eq)
            where T: class
        {
            if (ReferenceEquals(x, y))
            {
                eq = true;
                return true;
            }

            if (ReferenceEquals(x, null))
            {
                if (ReferenceEquals(y, null))
                {
                    eq = true;
                    return true;
                }

                eq = false;
                return true;
            }

            if (ReferenceEquals(y, null))
            {
                eq = false;
                return true;
            }

            eq = false;
            return false;
        }

        /// <summary>
        /// Attempts to confirm rapid-comparison for <paramref name="x"/> and <paramref name="y"/> by identity or nullity.
        /// </summary>
        /// <typeparam name="T">Type of object.</typeparam>
        /// <param name="x">First object.</param>
        /// <param name="y">Second object.</param>
        /// <returns>
        /// Zero if references are equal, -1 or 1 if references are ordered by nullity, otherwise null.
        /// </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int? TryCompareReferences<T>(T x, T y)
            where T: class
        {
            if (ReferenceEquals(x, y))
                return 0;

            if (ReferenceEquals(x, null))
            {
                if (ReferenceEquals(y, null))
                    return 0;

                return -1;
            }

            if (ReferenceEquals(y, null))
                return 1;

            return null;
        }

        /// <summary>
        /// Attempts to confirm rapid-comparison for <paramref name="x"/> and <paramref name="y"/> by identity or nullity.
        /// </summary>
        /// <typeparam name="T">Type of object.</typeparam>
        /// <param name="x">First object.</param>
        /// <param name="y">Second object.</param>
        /// <param name="cmp">Comparison result if confirmed.</param>
        /// <returns>True if confirmed, otherwise false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryCompareReferences<T>([NotNullWhen(false)] T x, [NotNullWhen(false)] T y, [NotNullWhen(true)] out int cmp)
            where T : class
        {
            if (ReferenceEquals(x, y))
            {
                cmp = 0;
                return true;
            }

            if (ReferenceEquals(x, null))
            {
                if (ReferenceEquals(y, null))
                {
                    cmp = 0;
                    return true;
                }

                cmp = -1;
                return true;
            }

            if (ReferenceEquals(y, null))
            {
                cmp = 1;
                return true;
            }

            cmp = 0;
            return false;
        }
    }
}
