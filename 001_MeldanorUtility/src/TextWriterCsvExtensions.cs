using System;
using System.IO;
using System.Linq;

namespace Meldanor.Utility;

/// <summary>
/// Provides extension methods for <see cref="TextWriter"/>.
/// </summary>
/// <seealso cref="StringBuilderExtensions"/>
/// <seealso cref="StringExtensions"/>
/// <seealso cref="CryptoExtensions"/>
/// <seealso cref="TextWriterExtensions"/>
public static partial class TextWriterCsvExtensions
{
    /// <summary>Writes the specified <see cref="String"/> as a RFC4180-compliant CSV value.</summary>
    /// <param name="writer">The writer to append to.</param>
    /// <param name="value">The value to write</param>
    /// <param name="whenNull">Defaults to <see langword="null"/>, in which case the string is not appended when it is <see langword="null"/>, otherwise this value is written as-is instead.</param>
    public static void WriteCsvText(this TextWriter writer, string value, string whenNull = null)
    {
        if( writer is null ) throw new ArgumentNullException( nameof( writer ) );

        if( value is null )
        {
            if( whenNull is null ) return;

            writer.Write( whenNull );
        }
        else
        {
            WriteEscapedDoubleQuotes( writer, value );
        }
    }

    /// <summary>Writes the specified <see cref="String"/> as a Microsoft Excel-compliant CSV value.</summary>
    /// <param name="writer">The writer to append to</param>
    /// <param name="value">The value to write</param>
    public static void WriteExcelCsvText(this TextWriter writer, string value)
    {
        if( writer is null ) throw new ArgumentNullException( nameof( writer ) );

        if( value is null ) return;

        if( value.Length > 0 )
        {
            Char firstChar = value[ 0 ];

            if( firstChar == '=' || firstChar == '+' || firstChar == '-' || firstChar == '@' || IsDigitString( value ) )
            {
                writer.Write( '=' );
            }
            else if( DateTime.TryParse( value, CultureInfo2.ENUS, System.Globalization.DateTimeStyles.None, out _ ) )
            {
                writer.Write( '=' );
            }
            else if( DateTime.TryParse( value, CultureInfo2.ENGB, System.Globalization.DateTimeStyles.None, out _ ) )
            {
                writer.Write( '=' );
            }
            else if( DateTime.TryParse( value, CultureInfo2.InvariantCultureWithIso8601, System.Globalization.DateTimeStyles.None, out _ ) )
            {
                writer.Write( '=' );
            }
        }

        WriteEscapedDoubleQuotes( writer, value );
    }

    private static Boolean IsDigitString( String value )
    {
        if(value is null) throw new ArgumentNullException(nameof(value));
        if(value.Length == 0) return false;

        System.Diagnostics.Debug.Assert( value.Length > 0 );

        for(Int32 i=0;i<value.Length;i++)
        {
            if( !Char.IsDigit( value, i ) )
            {
                return false;
            }
        }

        return true;
    }

    // Always writes the value enclosed in double-quotes, doubling any embedded double-quotes. The value must not be null.
    private static void WriteEscapedDoubleQuotes(TextWriter writer, String value)
    {
        if(writer is null) throw new ArgumentNullException(nameof(writer));
        if(value  is null) throw new ArgumentNullException(nameof(value));

        if( value.Length == 0 )
        {
            writer.Write( "\"\"" );
            return;
        }

        // Microsoft Excel (but NOT RFC4180-compliant CSV) requires double-quotes even when the value does not contain special characters, so save time and use double-quotes by default.
        writer.Write( '"' );

        if( !value.ContainsOrd( '"' ) )
        {
            writer.Write( value );
        }
        else
        {
            // Regex.Replace is slow, so we just enumerate each char:
            foreach( Char c in value )
            {
                if( c == '"' )
                {
                    writer.Write( "\"\"" );
                }
                else
                {
                    writer.Write( c );
                }
            }
        }

        writer.Write( '"' );
    }

    /// <summary>
    /// Determines if the specified string should be surrounded by double-quotes when used in a CSV file.
    /// </summary>
    /// <param name="value">The value to test.</param>
    /// <returns><c>true</c> if <paramref name="value"/> is empty, if its first/last characters are whitespace, or if it contains any character other than ASCII letters, digits, spaces or periods; otherwise <c>false</c>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> is <see langword="null"/>.</exception>
    public static Boolean ShouldEnquote(String value)
    {
        if( value is null ) throw new ArgumentNullException( paramName: nameof( value ) );

        if( value.Length == 0 ) return true;

        // Leading or trailing spaces should be enquoted.
        if( ( Char.IsWhiteSpace( value[ 0 ] ) || Char.IsWhiteSpace( value[ value.Length - 1 ] ) ) ) return true;

        if( value.All( c =>
            {
                if( Char.IsLetterOrDigit( c ) && c < 127 )
                {
                    return true;
                }
                else
                {
                    // If c isn't an ASCII number or letter, then we check its value:
                    switch( c )
                    {
                    case ' ':
                    case '.':
                        return true;
                    default:
                        // Any other character (including anything at U+007F and above) should be enquoted.
                        return false;
                    }
                }
            }
        ))
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
