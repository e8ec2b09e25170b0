using System;
using System.Buffers;

#pragma warning disable CA1062

namespace Meldanor.Utility
{
    /// <summary>
    /// Convenience methods for returning rented arrays from <see cref="System.Buffers.ArrayPool{T}.Shared"/>.
    /// </summary>
    public static class RentedArray
    {
        /// <summary>
        /// Renting an array segment for bytes that will automatically returned to the pool.
        /// </summary>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<byte> RentBytes(int minimumLength)
            => Rent<byte>(minimumLength);

        /// <summary>
        /// Renting an array segment for bytes that will automatically returned to the pool.
        /// </summary>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="bytes">Output rented array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<byte> RentBytes(int minimumLength, out byte[] bytes)
            => Rent(minimumLength, out bytes);

        /// <summary>
        /// Renting an array segment for bytes that will automatically returned to the pool.
        /// </summary>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="segment">Output rented array segment.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<byte> RentBytes(int minimumLength, out ArraySegment<byte> segment)
            => Rent(minimumLength, out segment);

        /// <summary>
        /// Renting an array segment for chars that will automatically returned to the pool.
        /// </summary>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<char> RentChars(int minimumLength)
            => Rent<char>(minimumLength);

        /// <summary>
        /// Renting an array segment for chars that will automatically returned to the pool.
        /// </summary>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="chars">Output rented array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<char> RentChars(int minimumLength, out char[] chars)
            => Rent(minimumLength, out chars);

        /// <summary>
        /// Renting an array segment for chars that will automatically returned to the pool.
        /// </summary>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="segment">Output rented array segment.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<char> RentChars(int minimumLength, out ArraySegment<char> segment)
            => Rent(minimumLength, out segment);

        /// <summary>
        /// Renting an array segment for a struct that will automatically returned to the pool.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<T> Rent<T>(int minimumLength)
            where T : struct
            => new RentedValueArray<T>(ArrayPool<T>.Shared, minimumLength);


        /// <summary>
        /// Renting an array segment for a struct that will automatically returned to the pool.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="array">Output rented array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<T> Rent<T>(int minimumLength, out T[] array)
            where T : struct
        {
            var value = new RentedValueArray<T>(ArrayPool<T>.Shared, minimumLength);
            array = value.Array;
            return value;
        }

        /// <summary>
        /// Renting an array segment for a nullable object class that will automatically returned to the pool.
        /// </summary>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedNullableReferenceArray<object> RentNullableObjectArray(int minimumLength, out object?[] array)
            => RentNullableReferenceArray<object>(minimumLength, out array);

        /// <summary>
        /// Renting an array segment for a nullable string class that will automatically returned to the pool.
        /// </summary>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedNullableReferenceArray<string> RentNullableStringArray(int minimumLength, out string?[] array)
            => RentNullableReferenceArray<string>(minimumLength, out array);

        /// <summary>
        /// Renting an array segment for a nullable class that will automatically returned to the pool.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="array">Output rented array.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedNullableReferenceArray<T> RentNullableReferenceArray<T>(int minimumLength, out T?[] array)
            where T : class
        {
            var value = new RentedNullableReferenceArray<T>(ArrayPool<T>.Shared, minimumLength, default);
            array = value.Array;
            return value;
        }

        /// <summary>
        /// Renting an array segment for a struct that will automatically returned to the pool.
        /// </summary>
        /// <typeparam name="T">Type of values in the array.</typeparam>
        /// <param name="minimumLength">Minimum length of array.</param>
        /// <param name="segment">Output rented array segment.</param>
        /// <returns>Rented array segment.</returns>
        public static RentedValueArray<T> Rent<T>(int minimumLength, out ArraySegment<T> segment)
            where T : struct
        {
            var value = new RentedValueArray<T>(ArrayPool<T>.Shared, minimumLength);
            segment = value.AsSegment;
            return value;
        }
    }
}
