using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Meldanor.Utility;

/// <summary>
/// Widening conversions:
///     ulong 			to float, double, decimal
///     long 			to float, double, decimal
///     uint 			to int, long, float, double, decimal
///     int 			to long, float, double, decimal
///     ushort 			to int, uint, long, ulong, float, double, decimal
///     short 			to int, long, float, double, decimal
///     sbyte 			to short, int, long, float, double, decimal
///     byte 			to char?*, short, ushort, int, uint, long, ulong, float, double, decimal
///     float			to double
///
/// Narrowing conversions:
///     ulong 			to long, uint, int, ushort, short, sbyte, byte
///     float			to sbyte, int, long, float, double, decimal
///     double			to sbyte, int, long, float, double, decimal
///     decimal 		to sbyte, int, long, float, double, decimal
///     long 			to uint, int, ushort, short, sbyte, byte
///     uint 			to char?*, ushort, short, sbyte, byte
///     int 			to char?*, uint, ushort, short, sbyte, byte
///     ushort 			to char?*, short, sbyte, byte
///     short 			to char?*, ushort, sbyte, byte
///     byte 			to sbyte, char?*
///     sbyte			to byte, char?*
/// </summary>
[CLSCompliant(false)]
[SuppressMessage("ReSharper", "PartialTypeWithSinglePart", Justification = "Future use")]
public static partial class NumericExtensions
{
    public static IConvertible AsIConvertible(this ulong value) => value;

    public static IConvertible AsIConvertible(this long value) => value;

    public static IConvertible AsIConvertible(this uint value) => value;

    public static IConvertible AsIConvertible(this int value) => value;

    public static IConvertible AsIConvertible(this ushort value) => value;

    public static IConvertible AsIConvertible(this short value) => value;

    public static IConvertible AsIConvertible(this sbyte value) => value;

    public static IConvertible AsIConvertible(this byte value) => value;

    public static IConvertible AsIConvertible(this float value) => value;

    public static IConvertible AsIConvertible(this double value) => value;

    public static IConvertible AsIConvertible(this decimal value) => value;

    /// <summary>Converts this value to <see cref="long" />.</summary>
    /// <param name="value">The value.</param>
    public static long ToInt64(this ulong value) => (long)value;

    /// <summary>Converts this value to <see cref="uint" />.</summary>
    /// <param name="value">The value.</param>
    public static uint ToUInt32(this ulong value) => (uint)value;

    /// <summary>Converts this value to <see cref="int" />.</summary>
    /// <param name="value">The value.</param>
    public static int ToInt32(this ulong value) => (int)value;

    /// <summary>Converts this value to <see cref="ushort" />.</summary>
    /// <param name="value">The value.</param>
    public static ushort ToUInt16(this ulong value) => (ushort)value;

    /// <summary>Converts this value to <see cref="short" />.</summary>
    /// <param name="value">The value.</param>
    public static short ToInt16(this ulong value) => (short)value;

    /// <summary>Converts this value to <see cref="sbyte" />.</summary>
    /// <param name="value">The value.</param>
    public static sbyte ToSByte(this ulong value) => (sbyte)value;

    /// <summary>Converts this value to <see cref="byte" />.</summary>
    /// <param name="value">The value.</param>
    public static byte ToByte(this ulong value) => (byte)value;

    /// <summary>
    /// Converts the value to its equivalent string representation in a specified base.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="toBase">The converted base value.</param>
    /// <returns>
    /// A string of digits of base <paramref name="toBase" /> that represents the converted <paramref name="value" />.
    /// </returns>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string ToString(this ulong value, int toBase) => toBase == 10 ? value.ToString(CultureInfo.InvariantCulture) : Convert.ToString((long)value, toBase);

    /// <summary>Converts this value to <see cref="ulong" />.</summary>
    /// <param name="value">The value.</param>
    public static ulong ToUInt64(this long value) => (ulong)value;

    /// <summary>Converts this value to <see cref="uint" />.</summary>
    /// <param name="value">The value.</param>
    public static uint ToUInt32(this long value) => (uint)value;

    /// <summary>Converts this value to <see cref="int" />.</summary>
    /// <param name="value">The value.</param>
    public static int ToInt32(this long value) => (int)value;

    /// <summary>Converts this value to <see cref="ushort" />.</summary>
    /// <param name="value">The value.</param>
    public static ushort ToUInt16(this long value) => (ushort)value;

    /// <summary>Converts this value to <see cref="short" />.</summary>
    /// <param name="value">The value.</param>
    public static short ToInt16(this long value) => (short)value;

    /// <summary>Converts this value to <see cref="sbyte" />.</summary>
    /// <param name="value">The value.</param>
    public static sbyte ToSByte(this long value) => (sbyte)value;

    /// <summary>Converts this value to <see cref="byte" />.</summary>
    /// <param name="value">The value.</param>
    public static byte ToByte(this long value) => (byte)value;

    /// <summary>
    /// Converts the value to its equivalent string representation in a specified base.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="toBase">The converted base value.</param>
    /// <returns>
    /// A string of digits of base <paramref name="toBase" /> that represents the converted <paramref name="value" />.
    /// </returns>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string ToString(this long value, int toBase) => Convert.ToString(value, toBase);

    /// <summary>Converts this value to <see cref="int" />.</summary>
    /// <param name="value">The value.</param>
    public static int ToInt32(this uint value) => (int)value;

    /// <summary>Converts this value to <see cref="ushort" />.</summary>
    /// <param name="value">The value.</param>
    public static ushort ToUInt16(this uint value) => (ushort)value;

    /// <summary>Converts this value to <see cref="short" />.</summary>
    /// <param name="value">The value.</param>
    public static short ToInt16(this uint value) => (short)value;

    /// <summary>Converts this value to <see cref="sbyte" />.</summary>
    /// <param name="value">The value.</param>
    public static sbyte ToSByte(this uint value) => (sbyte)value;

    /// <summary>Converts this value to <see cref="byte" />.</summary>
    /// <param name="value">The value.</param>
    public static byte ToByte(this uint value) => (byte)value;

    /// <summary>
    /// Converts the value to its equivalent string representation in a specified base.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="toBase">The converted base value.</param>
    /// <returns>
    /// A string of digits of base <paramref name="toBase" /> that represents the converted <paramref name="value" />.
    /// </returns>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string ToString(this uint value, int toBase) => Convert.ToString(value, toBase);

    /// <summary>Converts this value to <see cref="uint" />.</summary>
    /// <param name="value">The value.</param>
    public static uint ToUInt32(this int value) => (uint)value;

    /// <summary>Converts this value to <see cref="ushort" />.</summary>
    /// <param name="value">The value.</param>
    public static ushort ToUInt16(this int value) => (ushort)value;

    /// <summary>Converts this value to <see cref="short" />.</summary>
    /// <param name="value">The value.</param>
    public static short ToInt16(this int value) => (short)value;

    /// <summary>Converts this value to <see cref="sbyte" />.</summary>
    /// <param name="value">The value.</param>
    public static sbyte ToSByte(this int value) => (sbyte)value;

    /// <summary>Converts this value to <see cref="byte" />.</summary>
    /// <param name="value">The value.</param>
    public static byte ToByte(this int value) => (byte)value;

    /// <summary>
    /// Converts the value to its equivalent string representation in a specified base.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="toBase">The converted base value.</param>
    /// <returns>
    /// A string of digits of base <paramref name="toBase" /> that represents the converted <paramref name="value" />.
    /// </returns>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string ToString(this int value, int toBase) => Convert.ToString(value, toBase);

    /// <summary>Converts this value to <see cref="short" />.</summary>
    /// <param name="value">The value.</param>
    public static short ToInt16(this ushort value) => (short)value;

    /// <summary>Converts this value to <see cref="sbyte" />.</summary>
    /// <param name="value">The value.</param>
    public static sbyte ToSByte(this ushort value) => (sbyte)value;

    /// <summary>Converts this value to <see cref="byte" />.</summary>
    /// <param name="value">The value.</param>
    public static byte ToByte(this ushort value) => (byte)value;

    /// <summary>
    /// Converts the value to its equivalent string representation in a specified base.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="toBase">The converted base value.</param>
    /// <returns>
    /// A string of digits of base <paramref name="toBase" /> that represents the converted <paramref name="value" />.
    /// </returns>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string ToString(this ushort value, int toBase) => Convert.ToString(value, toBase);

    /// <summary>Converts this value to <see cref="ushort" />.</summary>
    /// <param name="value">The value.</param>
    public static ushort ToUInt16(this short value) => (ushort)value;

    /// <summary>Converts this value to <see cref="sbyte" />.</summary>
    /// <param name="value">The value.</param>
    public static sbyte ToSByte(this short value) => (sbyte)value;

    /// <summary>Converts this value to <see cref="byte" />.</summary>
    /// <param name="value">The value.</param>
    public static byte ToByte(this short value) => (byte)value;

    /// <summary>
    /// Converts the value to its equivalent string representation in a specified base.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="toBase">The converted base value.</param>
    /// <returns>
    /// A string of digits of base <paramref name="toBase" /> that represents the converted <paramref name="value" />.
    /// </returns>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string ToString(this short value, int toBase) => Convert.ToString(value, toBase);

    /// <summary>
    /// Converts the value to its equivalent string representation in a specified base.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="toBase">The converted base value.</param>
    /// <returns>
    /// A string of digits of base <paramref name="toBase" /> that represents the converted <paramref name="value" />.
    /// </returns>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string ToString(this byte value, int toBase) => Convert.ToString(value, toBase);

    /// <summary>
    /// Converts the value to its equivalent string representation in a specified base.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="toBase">The converted base value.</param>
    /// <returns>
    /// A string of digits of base <paramref name="toBase" /> that represents the converted <paramref name="value" />.
    /// </returns>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string ToString(this sbyte value, int toBase) => Convert.ToString(value, toBase);

    /// <summary>Inverse of boolean value.</summary>
    /// <param name="value">The value.</param>
    public static bool Not(this bool value) => !value;

    /// <summary>Converts this value to <see cref="double" />.</summary>
    /// <param name="value">The value.</param>
    public static double ToDouble(this float value) => value;

    /// <summary>Converts this value to <see cref="decimal" />.</summary>
    /// <param name="value">The value.</param>
    public static decimal ToDecimal(this float value) => (decimal)value;

    /// <summary>Converts this value to <see cref="decimal" />, rounding to nearest integer.</summary>
    /// <param name="value">The value.</param>
    public static decimal ToDecimalRound(this float value) =>
        (decimal)Math.Round(value);

    /// <summary>Converts this value to <see cref="decimal" />, rounding to number of digits.</summary>
    /// <param name="value">The value.</param>
    /// <param name="digits">Number of digits to round to.</param>
    public static decimal ToDecimalRound(this float value, int digits) =>
        (decimal)Math.Round(value, digits);

    /// <summary>Converts this value to <see cref="decimal" />, rounding to number of digits.</summary>
    /// <param name="value">The value.</param>
    /// <param name="digits">Number of digits to round to.</param>
    /// <param name="mode">Rounding mode.</param>
    public static decimal ToDecimalRound(this float value, int digits, MidpointRounding mode) =>
        (decimal)Math.Round(value, digits, mode);

    /// <summary>Converts this value to <see cref="float" />.</summary>
    /// <param name="value">The value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static float ToSingle(this double value) => (float)value;

    /// <summary>Converts this value to <see cref="decimal" />.</summary>
    /// <param name="value">The value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static decimal ToDecimal(this double value) => (decimal)value;

    /// <summary>Converts this value to <see cref="decimal" />, rounding to nearest integer.</summary>
    /// <param name="value">The value.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static decimal ToDecimalRound(this double value) =>
        (decimal)Math.Round(value);

    /// <summary>Converts this value to <see cref="decimal" />, rounding to number of digits.</summary>
    /// <param name="value">The value.</param>
    /// <param name="digits">Number of digits to round to.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static decimal ToDecimalRound(this double value, int digits) =>
        (decimal)Math.Round(value, digits);

    /// <summary>Converts this value to <see cref="decimal" />, rounding to number of digits.</summary>
    /// <param name="value">The value.</param>
    /// <param name="digits">Number of digits to round to.</param>
    /// <param name="mode">Rounding mode.</param>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static decimal ToDecimalRound(this double value, int digits, MidpointRounding mode) =>
        (decimal)Math.Round(value, digits, mode);

    /// <summary>Converts this value to <see cref="double" />.</summary>
    /// <param name="value">The value.</param>
    public static double ToDouble(this decimal value) =>
        (double)value;

    /// <summary>Converts this value to <see cref="float" />.</summary>
    /// <param name="value">The value.</param>
    public static float ToSingle(this decimal value) =>
        (float)value;

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to an integer using <paramref name="mode" /> to
    /// specify how to round the value if it is halfway between two numbers.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="mode">Rounding mode.</param>
    /// <exception cref="ArgumentException">
    /// <paramref name="mode" /> was not one of the <see cref="MidpointRounding" />
    /// values.
    /// </exception>
    /// <exception cref="OverflowException"></exception>
    public static int ToInt32Round(this decimal value, MidpointRounding mode) =>
        (int)Math.Round(value, mode);

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to an integer using to nearest integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="OverflowException"></exception>
    public static int ToInt32Round(this decimal value) =>
        (int)Math.Round(value);

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to a higher whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="OverflowException"></exception>
    public static int ToInt32Ceiling(this decimal value) =>
        (int)Math.Ceiling(value);

    /// <summary> 
    /// Converts value to <see cref="int" />, rounding to a lower whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="OverflowException"></exception>
    public static int ToInt32Floor(this decimal value) =>
        (int)Math.Floor(value);

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to an integer using <paramref name="mode" /> to
    /// specify how to round the value if it is halfway between two numbers.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="mode">Rounding mode.</param>
    /// <exception cref="ArgumentException">
    /// <paramref name="mode" /> was not one of the <see cref="MidpointRounding" />
    /// values.
    /// </exception>
    /// <exception cref="OverflowException"></exception>
    public static long ToInt64Round(this decimal value, MidpointRounding mode) =>
        (long)Math.Round(value, mode);

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to an integer using to nearest integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="OverflowException"></exception>
    public static long ToInt64Round(this decimal value) =>
        (long)Math.Round(value);

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to a higher whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="OverflowException"></exception>
    public static long ToInt64Ceiling(this decimal value) =>
        (long)Math.Ceiling(value);

    /// <summary> 
    /// Converts value to <see cref="long" />, rounding to a lower whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="OverflowException"></exception>
    public static long ToInt64Floor(this decimal value) =>
        (long)Math.Floor(value);

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to an integer using <paramref name="mode" /> to
    /// specify how to round the value if it is halfway between two numbers.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="mode">Rounding mode.</param>
    /// <exception cref="ArgumentException">
    /// <paramref name="mode" /> was not one of the <see cref="MidpointRounding" />
    /// values.
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static int ToInt32Round(this float value, MidpointRounding mode)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (int)Math.Round(value, mode);
    }

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to an integer using to nearest integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static int ToInt32Round(this float value)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (int)Math.Round(value);
    }

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to a higher whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static int ToInt32Ceiling(this float value)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (int)Math.Ceiling(value);
    }

    /// <summary> 
    /// Converts value to <see cref="int" />, rounding to a lower whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static int ToInt32Floor(this float value)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (int)Math.Floor(value);
    }

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to an integer using <paramref name="mode" /> to
    /// specify how to round the value if it is halfway between two numbers.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="mode">Rounding mode.</param>
    /// <exception cref="ArgumentException">
    /// <paramref name="mode" /> was not one of the <see cref="MidpointRounding" />
    /// values.
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static long ToInt64Round(this float value, MidpointRounding mode)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (long)Math.Round(value, mode);
    }

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to an integer using to nearest integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static long ToInt64Round(this float value)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (long)Math.Round(value);
    }

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to a higher whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static long ToInt64Ceiling(this float value)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (long)Math.Ceiling(value);
    }

    /// <summary> 
    /// Converts value to <see cref="long" />, rounding to a lower whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static long ToInt64Floor(this float value)
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (long)Math.Floor(value);
    }

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to an integer using <paramref name="mode" /> to
    /// specify how to round the value if it is halfway between two numbers.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="mode">Rounding mode.</param>
    /// <exception cref="ArgumentException">
    /// <paramref name="mode" /> was not one of the <see cref="MidpointRounding" />
    /// values.
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static int ToInt32Round(this double value, MidpointRounding mode)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (int)Math.Round(value, mode);
    }

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to an integer using to nearest integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static int ToInt32Round(this double value)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (int)Math.Round(value);
    }

    /// <summary>
    /// Converts value to <see cref="int" />, rounding to a higher whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static int ToInt32Ceiling(this double value)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (int)Math.Ceiling(value);
    }

    /// <summary> 
    /// Converts value to <see cref="int" />, rounding to a lower whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static int ToInt32Floor(this double value)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (int)Math.Floor(value);
    }

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to an integer using <paramref name="mode" /> to
    /// specify how to round the value if it is halfway between two numbers.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="mode">Rounding mode.</param>
    /// <exception cref="ArgumentException">
    /// <paramref name="mode" /> was not one of the <see cref="MidpointRounding" />
    /// values.
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static long ToInt64Round(this double value, MidpointRounding mode)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (long)Math.Round(value, mode);
    }

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to an integer using to nearest integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static long ToInt64Round(this double value)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (long)Math.Round(value);
    }

    /// <summary>
    /// Converts value to <see cref="long" />, rounding to a higher whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static long ToInt64Ceiling(this double value)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (long)Math.Ceiling(value);
    }

    /// <summary> 
    /// Converts value to <see cref="long" />, rounding to a lower whole integer.
    /// </summary>
    /// <param name="value">The value.</param>    
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="value" /> is NaN or Infinity.
    /// </exception>
    public static long ToInt64Floor(this double value)
    {
        if (double.IsNaN(value) || double.IsInfinity(value))
            throw new ArgumentOutOfRangeException(nameof(value), value, $"Value cannot be NaN or Infinity.");
        return (long)Math.Floor(value);
    }
}
