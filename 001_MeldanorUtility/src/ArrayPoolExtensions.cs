using System;

namespace Meldanor.Utility
{
    /// <summary>
    /// Provides convenient extensions for working with array pools.
    /// </summary>
    public static class ArrayPoolExtensions
    {
        /// <summary>
        /// Renting an array with the option to clear it.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="pool">Array pool (non-null).</param>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="clearArray">Whether to clear the array (to default values).</param>
        public static T[] Rent<T>(this System.Buffers.ArrayPool<T> pool, int minimumLength, bool clearArray)
        {
            if (ReferenceEquals(pool, null))
                throw new ArgumentNullException(nameof(pool));

            var array = pool.Rent(minimumLength);
            if (clearArray)
                array.Clear2();

            return array;
        }

        /// <summary>
        /// Renting an array segment for a struct that will automatically returned to the pool.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="pool">Array pool (non-null).</param>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<T> RentArray<T>(this System.Buffers.ArrayPool<T> pool, int minimumLength)
            where T : struct
        {
            if (ReferenceEquals(pool, null))
                throw new ArgumentNullException(nameof(pool));

            return new RentedValueArray<T>(pool, minimumLength);
        }

        /// <summary>
        /// Renting an array segment for a nullable struct that will automatically returned to the pool.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="pool">Array pool (non-null).</param>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedNullableValueArray<T> RentNullableArray<T>(this System.Buffers.ArrayPool<T?> pool, int minimumLength)
            where T : struct
        {
            if (ReferenceEquals(pool, null))
                throw new ArgumentNullException(nameof(pool));

            return new RentedNullableValueArray<T>(pool, minimumLength);
        }

        /// <summary>
        /// Renting an array segment for a class that will automatically returned to the pool.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="pool">Array pool (non-null).</param>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="defaultValue">Default value to initialize items (non-null).</param>
        /// <returns>Rented array segment.</returns>
        public static RentedReferenceArray<T> RentReferenceArray<T>(this System.Buffers.ArrayPool<T> pool, int minimumLength, T defaultValue)
            where T : class
        {
            if (ReferenceEquals(pool, null))
                throw new ArgumentNullException(nameof(pool));

            return new RentedReferenceArray<T>(pool, minimumLength, defaultValue);
        }

        /// <summary>
        /// Renting an array segment for a nullable class that will automatically returned to the pool.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="pool">Array pool (non-null).</param>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="defaultValue">Default value to initialize items.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedNullableReferenceArray<T> RentNullableArray<T>(this System.Buffers.ArrayPool<T> pool, int minimumLength, T? defaultValue)
            where T : class
        {
            if (ReferenceEquals(pool, null))
                throw new ArgumentNullException(nameof(pool));

            return new RentedNullableReferenceArray<T>(pool, minimumLength, defaultValue);
        }
    }
}
