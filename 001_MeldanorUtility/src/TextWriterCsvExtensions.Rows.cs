using System;
using System.Collections.Generic;
using System.IO;

namespace Meldanor.Utility;

public static partial class TextWriterCsvExtensions
{
    #region CsvWriter Extensions

    /// <summary>Appends an enumeration of objects using the specified providers, separated by the specified separator.</summary>
    /// <param name="writer">The writer to append to.</param>
    /// <param name="enquoteMode">A value that controls whether values that do not look like numbers will be enquoted. See remarks.</param>
    /// <param name="whenNull">The string to use when a <see langword="null"/> value is encountered.</param>
    /// <param name="values">The items to append to the current instance.</param>
    [System.CLSCompliant( false )] // No two (+) IEnumerable<> generic methods in the same interface.
    public static void WriteCsvRow(this TextWriter writer, EnquoteOptions enquoteMode, String whenNull, params IConvertible[] values)
    {
        WriteCsvRowImpl( writer, values, formatProvider: null, enquoteMode, whenNull );
    }

    /// <summary>Appends an enumeration of objects using the specified providers, separated by the specified separator.</summary>
    /// <param name="writer">The writer to append to.</param>
    /// <param name="formatProvider">Defines how to format values. An <see langword="null"/> value uses the invariant culture.</param>
    /// <param name="enquoteMode">A value that controls whether values that do not look like numbers will be enquoted. See remarks.</param>
    /// <param name="whenNull">The string to use when a <see langword="null"/> value is encountered.</param>
    /// <param name="values">The items to append to the current instance.</param>
    [System.CLSCompliant( false )] // No two (+) IEnumerable<> generic methods in the same interface.
    public static void WriteCsvRow(this TextWriter writer, IFormatProvider formatProvider, EnquoteOptions enquoteMode, String whenNull, params IConvertible[] values)
    {
        WriteCsvRowImpl( writer, values, formatProvider, enquoteMode, whenNull );
    }

    /// <summary>Appends an enumeration of objects using the specified providers, separated by the specified separator.</summary>
    /// <param name="writer">The writer to append to.</param>
    /// <param name="values">The items to append to the current instance.</param>
    /// <param name="formatProvider">Defines how to format values. An <see langword="null"/> value uses the invariant culture.</param>
    /// <param name="enquoteMode">A value that controls whether values that do not look like numbers will be enquoted. See remarks.</param>
    /// <param name="whenNull">The string to use when a <see langword="null"/> value is encountered.</param>
    [System.CLSCompliant( false )] // No two (+) IEnumerable<> generic methods in the same interface.
    public static void WriteCsvRow(this TextWriter writer, IEnumerable<IConvertible> values, IFormatProvider formatProvider = null, EnquoteOptions enquoteMode = EnquoteOptions.AllStrings, String whenNull = null)
    {
        WriteCsvRowImpl( writer, values, formatProvider, enquoteMode, whenNull );
    }

    private static void WriteCsvRowImpl(TextWriter writer, IEnumerable<IConvertible> values, IFormatProvider formatProvider, EnquoteOptions enquoteMode, String whenNull)
    {
        if( writer  is null ) throw new ArgumentNullException( nameof( writer ) );
        if( values  is null ) throw new ArgumentNullException( nameof( values ) );

        if( formatProvider is null ) formatProvider = CultureInfo2.InvariantCultureWithIso8601;

        Boolean enquoteStrings    = enquoteMode.Has( EnquoteOptions.AllStrings    );
        Boolean enquoteNonStrings = enquoteMode.Has( EnquoteOptions.AllNonStrings );
        Boolean excelMode         = enquoteMode.Has( EnquoteOptions.Excel         );

        Int32 valueIndex = 0;
        foreach( IConvertible iValue in values )
        {
            if( valueIndex > 0 ) writer.Write( ',' );

            if( iValue is null )
            {
                WriteCsvText( writer, value: null, whenNull: whenNull );
            }
            else if( iValue is String strValue )
            {
                if( enquoteStrings || ShouldEnquote( strValue ) )
                {
                    if( excelMode )
                    {
                        WriteExcelCsvText( writer, strValue );
                    }
                    else
                    {
                        WriteCsvText( writer, strValue, whenNull: whenNull );
                    }
                }
                else
                {
                    writer.Write( strValue );
                }
            }
            else
            {
                String convertedValue = iValue.ToString( formatProvider );
                if( enquoteNonStrings || ShouldEnquote( convertedValue ) )
                {
                    if( excelMode )
                    {
                        WriteExcelCsvText( writer, convertedValue );
                    }
                    else
                    {
                        WriteCsvText( writer, convertedValue, whenNull: whenNull );
                    }
                }
                else
                {
                    writer.Write( convertedValue );
                }
            }

            valueIndex++;
        }

        // Always end with RFC4180-renderable CRLF:
        writer.Write( "\r\n" );
    }

    #endregion
}
