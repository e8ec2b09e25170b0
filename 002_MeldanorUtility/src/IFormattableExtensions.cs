using System;
using System.Globalization;
namespace Meldanor.Utility
{
    /// <summary>
    /// Some useful extensions methods for easy conversion of primitive types to strings.
    /// </summary>
    public static partial class IFormattableExtensions
    {
        /// <summary>
        /// Returns formatting using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being converted to a string.</typeparam>
        /// <param name="value">The value to convert to string.</param>
        /// <returns>A string representing the formatted value.</returns>
        [CLSCompliant (false)]
        public static string ToStringInvariant<TValue>(this TValue value)
            where TValue : IConvertible
        {
            return value.ToString (CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns formatting using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being converted to a string.</typeparam>
        /// <param name="value">The value to convert to string.</param>
        /// <param name="format">The format to use.</param>
        /// <returns>A string representing the formatted value.</returns>
        public static string ToStringInvariant<TValue> (this TValue value, string format)
            where TValue : IFormattable
        {
            return value.ToString (format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns formatting using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being converted to a string.</typeparam>
        /// <param name="value">The value to convert to string.</param>
        /// <returns>A string representing the formatted value.</returns>
        [CLSCompliant (false)]
        public static string ToStringCurrent<TValue> (this TValue value)
            where TValue : IConvertible
        {
            return value.ToString (CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns formatting using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being converted to a string.</typeparam>
        /// <param name="value">The value to convert to string.</param>
        /// <param name="format">The format to use.</param>
        /// <returns>A string representing the formatted value.</returns>
        public static string ToStringCurrent<TValue> (this TValue value, string format)
            where TValue : IFormattable
        {
            return value.ToString (format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns formatting using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being converted to a string.</typeparam>
        /// <param name="value">The value to convert to string.</param>
        /// <returns>A string representing the formatted value, or null.</returns>
        [CLSCompliant (false)]
        public static string? ToStringInvariant<TValue> (this TValue? value)
            where TValue : struct, IConvertible
        {
            if (!value.HasValue)
                return null;

            return ToStringInvariant (value.Value);
        }

        /// <summary>
        /// Returns formatting using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being converted to a string.</typeparam>
        /// <param name="value">The value to convert to string.</param>
        /// <param name="format">The format to use.</param>
        /// <returns>A string representing the formatted value, or null.</returns>
        public static string? ToStringInvariant<TValue> (this TValue? value, string format)
            where TValue : struct, IFormattable
        {
            if (!value.HasValue)
                return null;

            return ToStringInvariant (value.Value, format);
        }

        /// <summary>
        /// Returns formatting using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being converted to a string.</typeparam>
        /// <param name="value">The value to convert to string.</param>
        /// <returns>A string representing the formatted value, or null.</returns>
        [CLSCompliant (false)]
        public static string? ToStringCurrent<TValue> (this TValue? value)
            where TValue : struct, IConvertible
        {
            if (!value.HasValue)
                return null;

            return ToStringCurrent (value.Value);
        }

        /// <summary>
        /// Returns formatting using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being converted to a string.</typeparam>
        /// <param name="value">The value to convert to string.</param>
        /// <param name="format">The format to use.</param>
        /// <returns>A string representing the formatted value, or null.</returns>
        public static string? ToStringCurrent<TValue> (this TValue? value, string format)
            where TValue : struct, IFormattable
        {
            if (!value.HasValue)
                return null;

            return ToStringCurrent (value.Value, format);
        }
    }
}
