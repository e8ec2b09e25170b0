using System;
using System.Globalization;
using System.Net;
namespace Meldanor.Utility
{
    /// <summary>
    /// Some useful methods for parsing strings to primitive types, without exceptions.
    /// </summary>
    public static partial class Parse
    {
        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>An sbyte, or null.</returns>
        [CLSCompliant (false)]
        public static sbyte? ToSByte (string value)
        {
            sbyte newValue;
            if (sbyte.TryParse (value, NumberStyles.Integer,
                                CultureInfo.CurrentCulture, out newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>An sbyte, or null.</returns>
        [CLSCompliant (false)]
        public static sbyte? ToSByteInvariant (string? value)
        {
            if (sbyte.TryParse (value, NumberStyles.Integer,
                                CultureInfo.InvariantCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A byte, or null.</returns>
        public static byte? ToByte (string? value)
        {
            if (byte.TryParse (value, NumberStyles.Integer,
                               CultureInfo.CurrentCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A byte, or null.</returns>
        public static byte? ToByteInvariant (string? value)
        {
            if (byte.TryParse (value, NumberStyles.Integer,
                               CultureInfo.InvariantCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A short, or null.</returns>
        public static short? ToInt16 (string? value)
        {
            if (short.TryParse (value, NumberStyles.Integer,
                                CultureInfo.CurrentCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A short, or null.</returns>
        public static short? ToInt16Invariant (string? value)
        {
            if (short.TryParse (value, NumberStyles.Integer,
                                CultureInfo.InvariantCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A ushort, or null.</returns>
        [CLSCompliant (false)]
        public static ushort? ToUInt16 (string? value)
        {
            if (ushort.TryParse (value, NumberStyles.Integer,
                                 CultureInfo.CurrentCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A ushort, or null.</returns>
        [CLSCompliant (false)]
        public static ushort? ToUInt16Invariant (string? value)
        {
            if (ushort.TryParse (value, NumberStyles.Integer,
                                 CultureInfo.InvariantCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>An int, or null.</returns>
        public static int? ToInt32 (string? value)
        {
            if (int.TryParse (value, NumberStyles.Integer,
                              CultureInfo.CurrentCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>An int, or null.</returns>
        public static int? ToInt32Invariant (string? value)
        {
            if (int.TryParse (value, NumberStyles.Integer,
                              CultureInfo.InvariantCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A uint, or null.</returns>
        [CLSCompliant (false)]
        public static uint? ToUInt32 (string? value)
        {
            if (uint.TryParse (value, NumberStyles.Integer,
                               CultureInfo.CurrentCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A uint, or null.</returns>
        [CLSCompliant (false)]
        public static uint? ToUInt32Invariant (string? value)
        {
            if (uint.TryParse (value, NumberStyles.Integer,
                               CultureInfo.InvariantCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A long, or null.</returns>
        public static long? ToInt64 (string? value)
        {
            if (long.TryParse (value, NumberStyles.Integer,
                               CultureInfo.CurrentCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A long, or null.</returns>
        public static long? ToInt64Invariant (string? value)
        {
            if (long.TryParse (value, NumberStyles.Integer,
                               CultureInfo.InvariantCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.CurrentCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A ulong, or null.</returns>
        [CLSCompliant (false)]
        public static ulong? ToUInt64 (string? value)
        {
            if (ulong.TryParse (value, NumberStyles.Integer,
                                CultureInfo.CurrentCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Returns parsing of strings using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <returns>A ulong, or null.</returns>
        [CLSCompliant (false)]
        public static ulong? ToUInt64Invariant (string? value)
        {
            if (ulong.TryParse (value, NumberStyles.Integer,
                                CultureInfo.InvariantCulture, out var newValue))
            {
                return newValue;
            }

            return null;
        }

        /// <summary>
        /// Converts the given string value to an IP address.
        /// </summary>
        /// <param name="ipString">The string to convert.</param>
        /// <returns>A new <see cref="IPAddress"/> instance if the conversion succeeded; otherwise, null.</returns>
        public static IPAddress ToIPAddress (string? ipString)
        {
            if (!ToIPAddress (ipString, out var address))
            {
                return null;
            }

            return address;
        }

        /// <summary>
        /// Converts the given string value to an IP address.
        /// </summary>
        /// <param name="ipString">The string to convert.</param>
        /// <param name="address">The new <see cref="IPAddress"/> instance if the conversion succeeded; otherwise, null.</param>
        /// <returns><see langword="true"/> if the conversion succeeded; otherwise, <see langword="false"/>.</returns>
        public static bool ToIPAddress (string? ipString, out IPAddress address)
        {
            try
            {
                return IPAddress.TryParse (ipString, out address);
            }
            catch (ArgumentException)
            {
                address = null;
                return false;
            }
            catch (FormatException)
            {
                address = null;
                return false;
            }
        }

        /// <summary>
        /// Converts a date and time encoded in a string to a DateTime value.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <param name="format">Could be DateFormat, TimeFormat or CombinedFormat.</param>
        /// <returns>
        /// A DateTime value. If format does not match the provided value, the
        /// new DateTime instance will be DateTime.MinValue.
        /// </returns>
        public static DateTime ToDateTimeInvariant (string? value, string format)
        {
            return ToDateTimeInvariant (value,
                                        format,
                                        DateTimeStyles.None);
        }

        /// <summary>
        /// Converts a date and time encoded in a string to a DateTime value.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <param name="format">Could be DateFormat, TimeFormat or CombinedFormat.</param>
        /// <param name="style">Style flags.</param>
        /// <returns>
        /// A DateTime value. If format does not match the provided value, the
        /// new DateTime instance will be DateTime.MinValue.
        /// </returns>
        public static DateTime ToDateTimeInvariant (string? value, string format, DateTimeStyles style)
        {
            if (DateTime.TryParseExact (value, format, CultureInfo.InvariantCulture,
                                        style, out var result))
            {
                return result;
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Converts a date and time encoded in a string to a DateTimeOffset value.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <param name="format">Could be DateFormat, TimeFormat or CombinedFormat.</param>
        /// <returns>
        /// A DateTimeOffset value. If format does not match the provided value, the
        /// resulting DateTimeOffset instance will be DateTimeOffset.MinValue.
        /// </returns>
        public static DateTimeOffset ToDateTimeOffsetInvariant (string? value, string format)
        {
            return ToDateTimeOffsetInvariant (value,
                                              format,
                                              DateTimeStyles.None);
        }

        /// <summary>
        /// Converts a date and time encoded in a string to a DateTimeOffeset value.
        /// </summary>
        /// <param name="value">The value to convert from string.</param>
        /// <param name="format">Could be DateFormat, TimeFormat or CombinedFormat.</param>
        /// <param name="style">Style flags.</param>
        /// <returns>
        /// A DateTimeOffset value. If format does not match the provided value, the
        /// resulting DateTimeOffset instance will be DateTimeOffset.MinValue.
        /// </returns>
        public static DateTimeOffset ToDateTimeOffsetInvariant (string? value, string format, DateTimeStyles style)
        {
            if (DateTimeOffset.TryParseExact (value, format, CultureInfo.InvariantCulture,
                                        style, out var result))
            {
                return result;
            }

            return DateTimeOffset.MinValue;
        }
    }
}
