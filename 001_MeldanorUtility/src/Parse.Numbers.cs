/*
 * Converts text to bool and to each integral and floating-point type, in throwing and nullable
 * forms and with current or invariant culture. Throwing forms call the type's Parse and let its
 * exceptions through, while nullable forms call TryParse and turn any failure into null.
 * Culture-dependent forms use NumberStyles.Any, so separators, currency symbols, parentheses and
 * exponents follow the thread's culture. The integral Inv forms narrow to NumberStyles.Integer,
 * but the decimal, float and double Inv forms keep NumberStyles.Any under the invariant culture.
 */
using System;
using System.Globalization;



namespace Meldanor.Utility;




public static partial class Parse
{
    /// <summary>
    /// Accepted spellings are whatever Boolean2.TryParse accepts. Any rejection becomes a
    /// FormatException whose message leaves out the input.
    /// </summary>
    public static bool Boolean(string value)
    {
        if (! Boolean2.TryParse(value, out bool parsed))
        {
            throw new FormatException("Could not parse value as boolean.");
        }
        
        return parsed;
    }
    


    /// <summary>
    /// Rejected text yields null, so a caller cannot tell rejected text from text that was never
    /// there.
    /// </summary>
    public static bool? NullableBoolean(string value)
    {
        if (! Boolean2.TryParse(value, out bool parsed))
        {
            return null;
        }
        
        return parsed;
    }
    


    /// <summary>
    /// CLSCompliant(false) is required because sbyte is not a CLS type, and the ushort, uint and
    /// ulong members carry it for the same reason.
    /// </summary>
    [CLSCompliant(false)]
    public static sbyte SByte(string value)
    {
        // NumberStyles.Any lets an integral type take an exponent, and a fraction only when its
        // digits are zero. With '.' as the decimal separator, "1.0" gives 1 and "1e2" gives 100,
        // but "1.5" is rejected. Text outside -128..127, such as "200", throws OverflowException.
        return sbyte.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    [CLSCompliant(false)]
    public static sbyte SByteInv(string value)
    {
        // Only whitespace and a leading sign are allowed, so "1e2" or "1,000" throws
        // FormatException, and the result is the same on every machine.
        return sbyte.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }
    


    [CLSCompliant(false)]
    public static sbyte? NullableSByte(string value)
    {
        // TryParse reports failure the same way for null, empty, malformed and out-of-range text,
        // and all of them become null.
        if (! sbyte.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out sbyte parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    [CLSCompliant(false)]
    public static sbyte? NullableSByteInv(string value)
    {
        if (! sbyte.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out sbyte parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static byte Byte(string value)
    {
        // Byte's range is 0..255, so "-1" or "256" throws OverflowException even though
        // NumberStyles.Any accepts the sign.
        return byte.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    public static byte ByteInv(string value)
    {
        return byte.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }
    


    public static byte? NullableByte(string value)
    {
        if (! byte.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out byte parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static byte? NullableByteInv(string value)
    {
        // "+255" parses to 255. "0xFF" is null, because hex text is only read by the DecOrHex
        // methods, which cover int and long.
        if (! byte.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out byte parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static short Int16(string value)
    {
        // NumberStyles.Any treats parentheses as a minus sign, so with ',' as the group separator
        // "(1,000)" gives -1000.
        return short.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    public static short Int16Inv(string value)
    {
        return short.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }
    


    public static short? NullableInt16(string value)
    {
        if (! short.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out short parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static short? NullableInt16Inv(string value)
    {
        if (! short.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out short parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    [CLSCompliant(false)]
    public static ushort UInt16(string value)
    {
        // A negative non-zero value, such as "-5" or "(5)", is outside the unsigned range and
        // throws OverflowException.
        return ushort.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    [CLSCompliant(false)]
    public static ushort UInt16Inv(string value)
    {
        return ushort.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }
    


    [CLSCompliant(false)]
    public static ushort? NullableUInt16(string value)
    {
        if (! ushort.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out ushort parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    [CLSCompliant(false)]
    public static ushort? NullableUInt16Inv(string value)
    {
        if (! ushort.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out ushort parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static int Int32(string value)
    {
        // Separators come from the current culture: "1.000" is 1000 where '.' groups thousands,
        // but 1 where '.' is the decimal point.
        return int.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    public static int Int32Inv(string value)
    {
        // Suited to machine-written text: "-42" and " 42 " parse, but "42.0" throws
        // FormatException.
        return int.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }
    


    public static int? NullableInt32(string value)
    {
        if (! int.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out int parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static int? NullableInt32Inv(string value)
    {
        if (! int.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out int parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }



    [CLSCompliant(false)]
    public static uint UInt32(string value)
    {
        // uint covers 0..4294967295, so "4294967296" throws OverflowException.
        return uint.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    [CLSCompliant(false)]
    public static uint UInt32Inv(string value)
    {
        return uint.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }
    


    [CLSCompliant(false)]
    public static uint? NullableUInt32(string value)
    {
        if (! uint.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out uint parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    [CLSCompliant(false)]
    public static uint? NullableUInt32Inv(string value)
    {
        if (! uint.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out uint parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static long Int64(string value)
    {
        // The text must fit in 64 bits after exponent and separators are applied: "9.3e18" exceeds
        // long's maximum and throws OverflowException.
        return long.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    public static long Int64Inv(string value)
    {
        return long.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }
    


    public static long? NullableInt64(string value)
    {
        // An overflowing value such as "9.3e18" gives null, the same as malformed text.
        if (! long.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out long parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static long? NullableInt64Inv(string value)
    {
        if (! long.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out long parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }



    [CLSCompliant(false)]
    public static ulong UInt64(string value)
    {
        // ulong reaches 18446744073709551615, so "9.3e18" fits here although it overflows long.
        return ulong.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    [CLSCompliant(false)]
    public static ulong UInt64Inv(string value)
    {
        return ulong.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }
    


    [CLSCompliant(false)]
    public static ulong? NullableUInt64(string value)
    {
        if (! ulong.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out ulong parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    [CLSCompliant(false)]
    public static ulong? NullableUInt64Inv(string value)
    {
        if (! ulong.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out ulong parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static decimal Decimal(string value)
    {
        // Decimal keeps the scale of the text, so "1.50" gives 1.50 with two decimal places rather
        // than 1.5.
        return decimal.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    public static decimal DecimalInv(string value)
    {
        // Unlike the integral Inv forms, this keeps NumberStyles.Any, so the invariant separators
        // apply: "1,234.5" gives 1234.5 and "1e3" gives 1000.
        return decimal.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.InvariantCulture
        );
    }
    


    public static decimal? NullableDecimal(string value)
    {
        if (! decimal.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out decimal parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static decimal? NullableDecimalInv(string value)
    {
        // Null, empty or malformed text and values beyond decimal's range all become null.
        if (! decimal.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.InvariantCulture,
            out decimal parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }


    public static float Single(string value)
    {
        // float holds about seven significant digits, so longer text is rounded to the nearest
        // float, for example "16777217" gives 16777216.
        return float.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    public static float SingleInv(string value)
    {
        // The invariant culture's "NaN" and "Infinity" symbols are accepted, so "NaN" gives
        // float.NaN rather than failing.
        return float.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.InvariantCulture
        );
    }
    


    public static float? NullableSingle(string value)
    {
        if (! float.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out float parsed
        ))
        {
            return null;
        }
        
        // A parsed NaN is a value, not null, so checking HasValue alone does not exclude it.
        return parsed;
    }
    


    public static float? NullableSingleInv(string value)
    {
        if (! float.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.InvariantCulture,
            out float parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }


    public static double Double(string value)
    {
        // Text is rounded to the nearest double: "0.1" gives the closest binary value, not exactly
        // one tenth.
        return double.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture
        );
    }
    


    public static double DoubleInv(string value)
    {
        // Invariant separators apply: "1,234.5" gives 1234.5 whatever the thread's culture is.
        return double.Parse(
            value,
            NumberStyles.Any,
            CultureInfo.InvariantCulture
        );
    }
    


    public static double? NullableDouble(string value)
    {
        if (! double.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.CurrentCulture,
            out double parsed
        ))
        {
            return null;
        }
        
        // A parsed NaN or infinity is returned as a value, so the caller has to test for those
        // separately from null.
        return parsed;
    }
    


    public static double? NullableDoubleInv(string value)
    {
        if (! double.TryParse(
            value,
            NumberStyles.Any,
            CultureInfo.InvariantCulture,
            out double parsed
        ))
        {
            return null;
        }
        
        // Null, empty or malformed text becomes null, but "NaN" and "Infinity" come back as
        // values.
        return parsed;
    }
}
