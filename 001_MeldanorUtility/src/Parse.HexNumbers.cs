/*
 * Reads integers written in decimal, or in hexadecimal with a "0x" or "&h" prefix, always under
 * the invariant culture. HasHexPrefix picks the branch. The hex branch drops the two prefix
 * characters and parses the rest with NumberStyles.HexNumber, and the decimal branch uses
 * NumberStyles.Integer. The Int32 and Int64 forms throw on bad input, while the nullable forms
 * return null.
 */
using System;
using System.Globalization;



namespace Meldanor.Utility;




public static partial class Parse
{
    /// <summary>
    /// NotNullWhen(true) tells nullable analysis that a true result means value is not null.
    /// </summary>
    public static bool HasHexPrefix([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string value)
    {
        if (value == null)
        {
            return false;
        }
        
        
        if (! string.IsNullOrWhiteSpace(value))
        {
            // At least one character must follow the prefix, so "0x" or "&h" alone counts as
            // unprefixed and then fails in the decimal parse.
            if (value.Length >= 3)
            {
                // Only the first two characters are checked: " 0x1F" with a leading space, or
                // "-0x1F", is treated as decimal and fails there.
                if (value[0] == '0')
                {
                    if (value[1] == 'x' || value[1] == 'X')
                    {
                        return true;
                    }
                }
                
                
                if (value[0] == '&')
                {
                    if (
                        value[1] == 'h' ||
                        value[1] == 'H'
                    )
                    {
                        return true;
                    }
                }
            }
        }



        return false;
    }



    public static int Int32DecOrHexInv(string value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value));
        }
        
        
        if (HasHexPrefix(value))
        {
            // "0x1F" parses "1F" as 31. HexNumber allows no sign and reads the bits directly, so
            // "0xFFFFFFFF" gives -1, and a value needing more than 32 bits throws
            // OverflowException.
            return int.Parse(
                value.Substring(2),
                NumberStyles.HexNumber,
                CultureInfo.InvariantCulture
            );
        }
        
        // NumberStyles.Integer allows only surrounding whitespace and a leading sign, so "1,000"
        // or "1.0" throws FormatException.
        return int.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }



    public static long Int64DecOrHexInv(string value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value));
        }
        
        
        if (HasHexPrefix(value))
        {
            // Same as the 32-bit case with 64 bits: "&hFF" gives 255 and "0xFFFFFFFFFFFFFFFF"
            // gives -1.
            return long.Parse(
                value.Substring(2),
                NumberStyles.HexNumber,
                CultureInfo.InvariantCulture
            );
        }
        
        return long.Parse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture
        );
    }



    public static int? NullableInt32DecOrHexInv(string value)
    {
        // Null yields null here, whereas the throwing forms raise ArgumentNullException.
        if (value == null)
        {
            return null;
        }
        
        
        if (HasHexPrefix(value))
        {
            // A prefixed string whose hex part fails is not retried as decimal, so it yields null.
            if (! int.TryParse(
                value.Substring(2),
                NumberStyles.HexNumber,
                CultureInfo.InvariantCulture,
                out int parsed
            ))
            {
                return null;
            }
            
            return parsed;
        }
        
        
        if (! int.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out int parsed2
        ))
        {
            return null;
        }
        
        return parsed2;
    }



    public static long? NullableInt64DecOrHexInv(string value)
    {
        if (value == null)
        {
            return null;
        }
        
        if (HasHexPrefix(value))
        {
            if (! long.TryParse(
                value.Substring(2),
                NumberStyles.HexNumber,
                CultureInfo.InvariantCulture,
                out long parsed
            ))
            {
                return null;
            }
            
            return parsed;
        }
        
        if (! long.TryParse(
            value,
            NumberStyles.Integer,
            CultureInfo.InvariantCulture,
            out long parsed2
        ))
        {
            return null;
        }
        
        return parsed2;
    }
}
