using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using Meldanor.Utility.Data;
using Meldanor.Utility.Internal;

namespace Meldanor.Utility;

#pragma warning disable CA1505    // MAINT: Avoid unmaintainable code ... just a Utility library
public static class DataRecordExtensions
{
    // == Boolean ===========================================================

    // ----- GetNullableBoolean( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Boolean value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Boolean value of the column</returns>
    public static bool? GetNullableBoolean(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetBoolean( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Boolean", nameof( GetNullableBoolean )
            );
        }
    }

    // ----- GetNullableBoolean( IDataRecord, int, defaultValue: bool ) -----

    /// <summary>
    /// Get the nullable Boolean value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Boolean value of the column</returns>
    public static bool GetNullableBoolean(
        this IDataRecord reader, int columnIndex, bool defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetBoolean( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Boolean", nameof( GetNullableBoolean )
            );
        }
    }

    #region TryGetNullableBoolean( IDataRecord, int, [out] bool ]
    /// <summary>
    /// Tries to get the value of a column of type Boolean as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableBoolean(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out bool value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = false;
                return false;
            }

            value = reader.GetBoolean( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Boolean", nameof( TryGetNullableBoolean )
            );
        }
    }
    #endregion

    // ----- GetNullableBoolean( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Boolean value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Boolean value of the column</returns>
    public static bool? GetNullableBoolean(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetBoolean( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Boolean", nameof( GetNullableBoolean )
            );
        }
    }

    // ----- GetNullableBoolean( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Boolean value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Boolean value of the column</returns>
    public static bool GetNullableBoolean(
        this IDataRecord reader, string columnName, bool defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetBoolean( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Boolean", nameof( GetNullableBoolean )
            );
        }
    }

    #region TryGetNullableBoolean( IDataRecord, string, [out] bool ]
    /// <summary>
    /// Tries to get the value of a column of type Boolean as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableBoolean(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out bool value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = false;
                return false;
            }

            value = reader.GetBoolean( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Boolean", nameof( TryGetNullableBoolean )
            );
        }
    }
    #endregion

    // ----- GetBoolean( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Boolean value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Boolean value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static bool GetBoolean(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetBoolean( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Boolean", nameof( GetBoolean )
            );
        }
    }

    // ----- GetBoolean( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Boolean value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Boolean value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static bool GetBoolean(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetBoolean( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Boolean", nameof( GetBoolean )
            );
        }
    }

    // == Byte ==============================================================

    // ----- GetNullableByte( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Byte value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Byte value of the column</returns>
    public static byte? GetNullableByte(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetByte( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Byte", nameof( GetNullableByte )
            );
        }
    }

    // ----- GetNullableByte( IDataRecord, int, defaultValue: byte ) -----

    /// <summary>
    /// Get the nullable Byte value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Byte value of the column</returns>
    public static byte GetNullableByte(
        this IDataRecord reader, int columnIndex, byte defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetByte( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Byte", nameof( GetNullableByte )
            );
        }
    }

    #region TryGetNullableByte( IDataRecord, int, [out] byte ]
    /// <summary>
    /// Tries to get the value of a column of type Byte as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableByte(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out byte value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = 0;
                return false;
            }

            value = reader.GetByte( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Byte", nameof( TryGetNullableByte )
            );
        }
    }
    #endregion

    // ----- GetNullableByte( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Byte value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Byte value of the column</returns>
    public static byte? GetNullableByte(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetByte( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Byte", nameof( GetNullableByte )
            );
        }
    }

    // ----- GetNullableByte( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Byte value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Byte value of the column</returns>
    public static byte GetNullableByte(
        this IDataRecord reader, string columnName, byte defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetByte( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Byte", nameof( GetNullableByte )
            );
        }
    }

    #region TryGetNullableByte( IDataRecord, string, [out] byte ]
    /// <summary>
    /// Tries to get the value of a column of type Byte as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableByte(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out byte value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = 0;
                return false;
            }

            value = reader.GetByte( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Byte", nameof( TryGetNullableByte )
            );
        }
    }
    #endregion

    // ----- GetByte( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Byte value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Byte value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static byte GetByte(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetByte( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Byte", nameof( GetByte )
            );
        }
    }

    // ----- GetByte( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Byte value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Byte value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static byte GetByte(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetByte( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Byte", nameof( GetByte )
            );
        }
    }

    // == Char ==============================================================

    // ----- GetNullableChar( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Char value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Char value of the column</returns>
    public static char? GetNullableChar(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetChar( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Char", nameof( GetNullableChar )
            );
        }
    }

    // ----- GetNullableChar( IDataRecord, int, defaultValue: char ) -----

    /// <summary>
    /// Get the nullable Char value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Char value of the column</returns>
    public static char GetNullableChar(
        this IDataRecord reader, int columnIndex, char defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetChar( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Char", nameof( GetNullableChar )
            );
        }
    }

    #region TryGetNullableChar( IDataRecord, int, [out] char ]
    /// <summary>
    /// Tries to get the value of a column of type Char as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableChar(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out char value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = '\0';
                return false;
            }

            value = reader.GetChar( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Char", nameof( TryGetNullableChar )
            );
        }
    }
    #endregion

    // ----- GetNullableChar( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Char value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Char value of the column</returns>
    public static char? GetNullableChar(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetChar( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Char", nameof( GetNullableChar )
            );
        }
    }

    // ----- GetNullableChar( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Char value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Char value of the column</returns>
    public static char GetNullableChar(
        this IDataRecord reader, string columnName, char defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetChar( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Char", nameof( GetNullableChar )
            );
        }
    }

    #region TryGetNullableChar( IDataRecord, string, [out] char ]
    /// <summary>
    /// Tries to get the value of a column of type Char as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableChar(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out char value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = '\0';
                return false;
            }

            value = reader.GetChar( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Char", nameof( TryGetNullableChar )
            );
        }
    }
    #endregion

    // ----- GetChar( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Char value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Char value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static char GetChar(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetChar( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Char", nameof( GetChar )
            );
        }
    }

    // ----- GetChar( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Char value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Char value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static char GetChar(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetChar( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Char", nameof( GetChar )
            );
        }
    }

    // == DateTime ==========================================================

    // ----- GetNullableDateTime( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable DateTime value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable DateTime value of the column</returns>
    public static DateTime? GetNullableDateTime(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetDateTime( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "DateTime", nameof( GetNullableDateTime )
            );
        }
    }

    // ----- GetNullableDateTime( IDataRecord, int, defaultValue: DateTime ) -----

    /// <summary>
    /// Get the nullable DateTime value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable DateTime value of the column</returns>
    public static DateTime GetNullableDateTime(
        this IDataRecord reader, int columnIndex, DateTime defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetDateTime( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "DateTime", nameof( GetNullableDateTime )
            );
        }
    }

    #region TryGetNullableDateTime( IDataRecord, int, [out] DateTime ]
    /// <summary>
    /// Tries to get the value of a column of type DateTime as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableDateTime(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out DateTime value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = default;
                return false;
            }

            value = reader.GetDateTime( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "DateTime", nameof( TryGetNullableDateTime )
            );
        }
    }
    #endregion

    // ----- GetNullableDateTime( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable DateTime value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable DateTime value of the column</returns>
    public static DateTime? GetNullableDateTime(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetDateTime( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "DateTime", nameof( GetNullableDateTime )
            );
        }
    }

    // ----- GetNullableDateTime( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable DateTime value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable DateTime value of the column</returns>
    public static DateTime GetNullableDateTime(
        this IDataRecord reader, string columnName, DateTime defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetDateTime( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "DateTime", nameof( GetNullableDateTime )
            );
        }
    }

    #region TryGetNullableDateTime( IDataRecord, string, [out] DateTime ]
    /// <summary>
    /// Tries to get the value of a column of type DateTime as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableDateTime(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out DateTime value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = default;
                return false;
            }

            value = reader.GetDateTime( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "DateTime", nameof( TryGetNullableDateTime )
            );
        }
    }
    #endregion

    // ----- GetDateTime( IDataRecord, string ) -----

    /// <summary>
    /// Gets the DateTime value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the DateTime value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static DateTime GetDateTime(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetDateTime( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "DateTime", nameof( GetDateTime )
            );
        }
    }

    // ----- GetDateTime( IDataRecord, int ) -----

    /// <summary>
    /// Gets the DateTime value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the DateTime value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static DateTime GetDateTime(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetDateTime( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "DateTime", nameof( GetDateTime )
            );
        }
    }

    // == Decimal ===========================================================

    // ----- GetNullableDecimal( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Decimal value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Decimal value of the column</returns>
    public static decimal? GetNullableDecimal(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetDecimal( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Decimal", nameof( GetNullableDecimal )
            );
        }
    }

    // ----- GetNullableDecimal( IDataRecord, int, defaultValue: decimal ) -----

    /// <summary>
    /// Get the nullable Decimal value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Decimal value of the column</returns>
    public static decimal GetNullableDecimal(
        this IDataRecord reader, int columnIndex, decimal defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetDecimal( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Decimal", nameof( GetNullableDecimal )
            );
        }
    }

    #region TryGetNullableDecimal( IDataRecord, int, [out] decimal ]
    /// <summary>
    /// Tries to get the value of a column of type Decimal as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableDecimal(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out decimal value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = default;
                return false;
            }

            value = reader.GetDecimal( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Decimal", nameof( TryGetNullableDecimal )
            );
        }
    }
    #endregion

    // ----- GetNullableDecimal( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Decimal value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Decimal value of the column</returns>
    public static decimal? GetNullableDecimal(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetDecimal( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Decimal", nameof( GetNullableDecimal )
            );
        }
    }

    // ----- GetNullableDecimal( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Decimal value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Decimal value of the column</returns>
    public static decimal GetNullableDecimal(
        this IDataRecord reader, string columnName, decimal defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetDecimal( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Decimal", nameof( GetNullableDecimal )
            );
        }
    }

    #region TryGetNullableDecimal( IDataRecord, string, [out] decimal ]
    /// <summary>
    /// Tries to get the value of a column of type Decimal as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableDecimal(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out decimal value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = default;
                return false;
            }

            value = reader.GetDecimal( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Decimal", nameof( TryGetNullableDecimal )
            );
        }
    }
    #endregion

    // ----- GetDecimal( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Decimal value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Decimal value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static decimal GetDecimal(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetDecimal( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Decimal", nameof( GetDecimal )
            );
        }
    }

    // ----- GetDecimal( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Decimal value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Decimal value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static decimal GetDecimal(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetDecimal( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Decimal", nameof( GetDecimal )
            );
        }
    }

    // == Double ============================================================

    // ----- GetNullableDouble( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Double value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Double value of the column</returns>
    public static double? GetNullableDouble(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetDouble( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Double", nameof( GetNullableDouble )
            );
        }
    }

    // ----- GetNullableDouble( IDataRecord, int, defaultValue: double ) -----

    /// <summary>
    /// Get the nullable Double value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Double value of the column</returns>
    public static double GetNullableDouble(
        this IDataRecord reader, int columnIndex, double defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetDouble( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Double", nameof( GetNullableDouble )
            );
        }
    }

    #region TryGetNullableDouble( IDataRecord, int, [out] double ]
    /// <summary>
    /// Tries to get the value of a column of type Double as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableDouble(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out double value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = default;
                return false;
            }

            value = reader.GetDouble( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Double", nameof( TryGetNullableDouble )
            );
        }
    }
    #endregion

    // ----- GetNullableDouble( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Double value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Double value of the column</returns>
    public static double? GetNullableDouble(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetDouble( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Double", nameof( GetNullableDouble )
            );
        }
    }

    // ----- GetNullableDouble( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Double value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Double value of the column</returns>
    public static double GetNullableDouble(
        this IDataRecord reader, string columnName, double defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetDouble( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Double", nameof( GetNullableDouble )
            );
        }
    }

    #region TryGetNullableDouble( IDataRecord, string, [out] double ]
    /// <summary>
    /// Tries to get the value of a column of type Double as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableDouble(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out double value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = default;
                return false;
            }

            value = reader.GetDouble( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Double", nameof( TryGetNullableDouble )
            );
        }
    }
    #endregion

    // ----- GetDouble( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Double value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Double value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static double GetDouble(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetDouble( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Double", nameof( GetDouble )
            );
        }
    }

    // ----- GetDouble( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Double value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Double value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static double GetDouble(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetDouble( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Double", nameof( GetDouble )
            );
        }
    }

    // == Single ============================================================

    // ----- GetNullableSingle( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Single value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Single value of the column</returns>
    public static float? GetNullableSingle(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetFloat( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Single", nameof( GetNullableSingle )
            );
        }
    }

    // ----- GetNullableSingle( IDataRecord, int, defaultValue: float ) -----

    /// <summary>
    /// Get the nullable Single value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Single value of the column</returns>
    public static float GetNullableSingle(
        this IDataRecord reader, int columnIndex, float defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetFloat( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Single", nameof( GetNullableSingle )
            );
        }
    }

    #region TryGetNullableSingle( IDataRecord, int, [out] float ]
    /// <summary>
    /// Tries to get the value of a column of type Single as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableSingle(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out float value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = default;
                return false;
            }

            value = reader.GetFloat( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Single", nameof( TryGetNullableSingle )
            );
        }
    }
    #endregion

    // ----- GetNullableSingle( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Single value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Single value of the column</returns>
    public static float? GetNullableSingle(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetFloat( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Single", nameof( GetNullableSingle )
            );
        }
    }

    // ----- GetNullableSingle( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Single value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Single value of the column</returns>
    public static float GetNullableSingle(
        this IDataRecord reader, string columnName, float defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetFloat( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Single", nameof( GetNullableSingle )
            );
        }
    }

    #region TryGetNullableSingle( IDataRecord, string, [out] float ]
    /// <summary>
    /// Tries to get the value of a column of type Single as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableSingle(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out float value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = default;
                return false;
            }

            value = reader.GetFloat( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Single", nameof( TryGetNullableSingle )
            );
        }
    }
    #endregion

    // ----- GetSingle( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Single value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Single value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static float GetSingle(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetFloat( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Single", nameof( GetSingle )
            );
        }
    }

    // ----- GetSingle( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Single value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Single value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static float GetSingle(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetFloat( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Single", nameof( GetSingle )
            );
        }
    }

    // == Guid ==============================================================

    // ----- GetNullableGuid( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Guid value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Guid value of the column</returns>
    public static Guid? GetNullableGuid(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetGuid( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Guid", nameof( GetNullableGuid )
            );
        }
    }

    // ----- GetNullableGuid( IDataRecord, int, defaultValue: Guid ) -----

    /// <summary>
    /// Get the nullable Guid value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Guid value of the column</returns>
    public static Guid GetNullableGuid(
        this IDataRecord reader, int columnIndex, Guid defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetGuid( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Guid", nameof( GetNullableGuid )
            );
        }
    }

    #region TryGetNullableGuid( IDataRecord, int, [out] Guid ]
    /// <summary>
    /// Tries to get the value of a column of type Guid as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableGuid(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out Guid value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = default;
                return false;
            }

            value = reader.GetGuid( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Guid", nameof( TryGetNullableGuid )
            );
        }
    }
    #endregion

    // ----- GetNullableGuid( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Guid value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Guid value of the column</returns>
    public static Guid? GetNullableGuid(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetGuid( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Guid", nameof( GetNullableGuid )
            );
        }
    }

    // ----- GetNullableGuid( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Guid value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Guid value of the column</returns>
    public static Guid GetNullableGuid(
        this IDataRecord reader, string columnName, Guid defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetGuid( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Guid", nameof( GetNullableGuid )
            );
        }
    }

    #region TryGetNullableGuid( IDataRecord, string, [out] Guid ]
    /// <summary>
    /// Tries to get the value of a column of type Guid as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableGuid(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out Guid value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = default;
                return false;
            }

            value = reader.GetGuid( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Guid", nameof( TryGetNullableGuid )
            );
        }
    }
    #endregion

    // ----- GetGuid( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Guid value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Guid value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static Guid GetGuid(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetGuid( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Guid", nameof( GetGuid )
            );
        }
    }

    // ----- GetGuid( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Guid value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Guid value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static Guid GetGuid(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetGuid( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Guid", nameof( GetGuid )
            );
        }
    }

    // == Int16 =============================================================

    // ----- GetNullableInt16( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Int16 value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Int16 value of the column</returns>
    public static short? GetNullableInt16(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetInt16( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int16", nameof( GetNullableInt16 )
            );
        }
    }

    // ----- GetNullableInt16( IDataRecord, int, defaultValue: short ) -----

    /// <summary>
    /// Get the nullable Int16 value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Int16 value of the column</returns>
    public static short GetNullableInt16(
        this IDataRecord reader, int columnIndex, short defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetInt16( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int16", nameof( GetNullableInt16 )
            );
        }
    }

    #region TryGetNullableInt16( IDataRecord, int, [out] short ]
    /// <summary>
    /// Tries to get the value of a column of type Int16 as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableInt16(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out short value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = 0;
                return false;
            }

            value = reader.GetInt16( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int16", nameof( TryGetNullableInt16 )
            );
        }
    }
    #endregion

    // ----- GetNullableInt16( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Int16 value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Int16 value of the column</returns>
    public static short? GetNullableInt16(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetInt16( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int16", nameof( GetNullableInt16 )
            );
        }
    }

    // ----- GetNullableInt16( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Int16 value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Int16 value of the column</returns>
    public static short GetNullableInt16(
        this IDataRecord reader, string columnName, short defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetInt16( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int16", nameof( GetNullableInt16 )
            );
        }
    }

    #region TryGetNullableInt16( IDataRecord, string, [out] short ]
    /// <summary>
    /// Tries to get the value of a column of type Int16 as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableInt16(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out short value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = 0;
                return false;
            }

            value = reader.GetInt16( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int16", nameof( TryGetNullableInt16 )
            );
        }
    }
    #endregion

    // ----- GetInt16( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Int16 value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Int16 value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static short GetInt16(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetInt16( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int16", nameof( GetInt16 )
            );
        }
    }

    // ----- GetInt16( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Int16 value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Int16 value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static short GetInt16(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetInt16( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int16", nameof( GetInt16 )
            );
        }
    }

    // == Int32 =============================================================

    // ----- GetNullableInt32( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Int32 value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Int32 value of the column</returns>
    public static int? GetNullableInt32(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetInt32( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int32", nameof( GetNullableInt32 )
            );
        }
    }

    // ----- GetNullableInt32( IDataRecord, int, defaultValue: int ) -----

    /// <summary>
    /// Get the nullable Int32 value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Int32 value of the column</returns>
    public static int GetNullableInt32(
        this IDataRecord reader, int columnIndex, int defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetInt32( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int32", nameof( GetNullableInt32 )
            );
        }
    }

    #region TryGetNullableInt32( IDataRecord, int, [out] int ]
    /// <summary>
    /// Tries to get the value of a column of type Int32 as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableInt32(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out int value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = 0;
                return false;
            }

            value = reader.GetInt32( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int32", nameof( TryGetNullableInt32 )
            );
        }
    }
    #endregion

    // ----- GetNullableInt32( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Int32 value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Int32 value of the column</returns>
    public static int? GetNullableInt32(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetInt32( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int32", nameof( GetNullableInt32 )
            );
        }
    }

    // ----- GetNullableInt32( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Int32 value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Int32 value of the column</returns>
    public static int GetNullableInt32(
        this IDataRecord reader, string columnName, int defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetInt32( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int32", nameof( GetNullableInt32 )
            );
        }
    }

    #region TryGetNullableInt32( IDataRecord, string, [out] int ]
    /// <summary>
    /// Tries to get the value of a column of type Int32 as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableInt32(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out int value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = 0;
                return false;
            }

            value = reader.GetInt32( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int32", nameof( TryGetNullableInt32 )
            );
        }
    }
    #endregion

    // ----- GetInt32( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Int32 value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Int32 value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static int GetInt32(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetInt32( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int32", nameof( GetInt32 )
            );
        }
    }

    // ----- GetInt32( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Int32 value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Int32 value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static int GetInt32(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetInt32( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int32", nameof( GetInt32 )
            );
        }
    }

    // == Int64 =============================================================

    // ----- GetNullableInt64( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable Int64 value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable Int64 value of the column</returns>
    public static long? GetNullableInt64(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetInt64( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int64", nameof( GetNullableInt64 )
            );
        }
    }

    // ----- GetNullableInt64( IDataRecord, int, defaultValue: long ) -----

    /// <summary>
    /// Get the nullable Int64 value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Int64 value of the column</returns>
    public static long GetNullableInt64(
        this IDataRecord reader, int columnIndex, long defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetInt64( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int64", nameof( GetNullableInt64 )
            );
        }
    }

    #region TryGetNullableInt64( IDataRecord, int, [out] long ]
    /// <summary>
    /// Tries to get the value of a column of type Int64 as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableInt64(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out long value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = 0L;
                return false;
            }

            value = reader.GetInt64( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int64", nameof( TryGetNullableInt64 )
            );
        }
    }
    #endregion

    // ----- GetNullableInt64( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Int64 value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable Int64 value of the column</returns>
    public static long? GetNullableInt64(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetInt64( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int64", nameof( GetNullableInt64 )
            );
        }
    }

    // ----- GetNullableInt64( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable Int64 value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable Int64 value of the column</returns>
    public static long GetNullableInt64(
        this IDataRecord reader, string columnName, long defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetInt64( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int64", nameof( GetNullableInt64 )
            );
        }
    }

    #region TryGetNullableInt64( IDataRecord, string, [out] long ]
    /// <summary>
    /// Tries to get the value of a column of type Int64 as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableInt64(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out long value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = 0L;
                return false;
            }

            value = reader.GetInt64( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int64", nameof( TryGetNullableInt64 )
            );
        }
    }
    #endregion

    // ----- GetInt64( IDataRecord, string ) -----

    /// <summary>
    /// Gets the Int64 value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Int64 value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static long GetInt64(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetInt64( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "Int64", nameof( GetInt64 )
            );
        }
    }

    // ----- GetInt64( IDataRecord, int ) -----

    /// <summary>
    /// Gets the Int64 value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Int64 value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static long GetInt64(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetInt64( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "Int64", nameof( GetInt64 )
            );
        }
    }

    // == String ============================================================

    // ----- GetNullableString( IDataRecord, int ) -----

    /// <summary>
    /// Get the nullable String value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the nullable String value of the column</returns>
    public static string? GetNullableString(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? null
                : reader.GetString( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "String", nameof( GetNullableString )
            );
        }
    }

    // ----- GetNullableString( IDataRecord, int, defaultValue: string ) -----

    /// <summary>
    /// Get the nullable String value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable String value of the column</returns>
    public static string? GetNullableString(
        this IDataRecord reader, int columnIndex, string defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.IsDBNull( columnIndex )
                ? defaultValue
                : reader.GetString( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "String", nameof( GetNullableString )
            );
        }
    }

    #region TryGetNullableString( IDataRecord, int, [out] string ]
    /// <summary>
    /// Tries to get the value of a column of type String as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableString(
        this IDataRecord reader, int columnIndex,
        [NotNullWhen( returnValue: true )] out string? value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            if (reader.IsDBNull( columnIndex ))
            {
                value = null;
                return false;
            }

            value = reader.GetString( columnIndex );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "String", nameof( TryGetNullableString )
            );
        }
    }
    #endregion

    // ----- GetNullableString( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable String value of a column,
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the nullable String value of the column</returns>
    public static string? GetNullableString(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? null
                : reader.GetString( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "String", nameof( GetNullableString )
            );
        }
    }

    // ----- GetNullableString( IDataRecord, string ) -----

    /// <summary>
    /// Get the nullable String value of a column,
    /// defaultValue if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <param name="defaultValue">the value to return if the column is null</param>
    /// <returns>the nullable String value of the column</returns>
    public static string? GetNullableString(
        this IDataRecord reader, string columnName, string defaultValue
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.IsDBNull( ordinal )
                ? defaultValue
                : reader.GetString( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "String", nameof( GetNullableString )
            );
        }
    }

    #region TryGetNullableString( IDataRecord, string, [out] string ]
    /// <summary>
    /// Tries to get the value of a column of type String as a not-null value,
    /// which if true then the column is also not null, and value is returned containing
    /// the value of the column; or if it returns false, then the column is null.
    /// </summary>
    /// <param name="reader">the <see cref="IDataRecord"/> to read from</param>
    /// <param name="columnName">the name of the column to read</param>
    /// <param name="value">takes the value of the column if it is not null</param>
    /// <returns>
    /// true if the given column was not null and <paramref name="value"/> contains its value,
    /// false if it is null in which case <paramref name="value"/> is set to its default value
    /// </returns>
    public static bool TryGetNullableString(
        this IDataRecord reader, string columnName,
        [NotNullWhen( returnValue: true )] out string? value
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            if (reader.IsDBNull( ordinal ))
            {
                value = null;
                return false;
            }

            value = reader.GetString( ordinal );
            return true;
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "String", nameof( TryGetNullableString )
            );
        }
    }
    #endregion

    // ----- GetString( IDataRecord, string ) -----

    /// <summary>
    /// Gets the String value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the String value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found
    /// </exception>
    public static string GetString(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));
        if (columnName == null)
            throw new ArgumentNullException(nameof( reader ));

        int ordinal = reader.GetOrdinal2( columnName );
        try
        {
            return reader.GetString( ordinal );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, columnName, ordinal, ex, "String", nameof( GetString )
            );
        }
    }

    // ----- GetString( IDataRecord, int ) -----

    /// <summary>
    /// Gets the String value of a column.
    /// </summary>
    /// <param name="reader">the data reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the String value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range
    /// </exception>
    public static string GetString(
        this IDataRecord reader, int columnIndex
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        try
        {
            return reader.GetString( columnIndex );
        }
        catch (Exception ex)
        {
            throw DataExceptions.CreateDataException(
                reader, null, columnIndex, ex, "String", nameof( GetString )
            );
        }
    }


    /// <exception>
    ///     <cref>DataException</cref>
    /// </exception>
    public static DateTimeOffset GetDateTimeOffset(
        this IDataReader reader,
        string columnName, Func<int, DateTimeOffset> getDateTimeOffset
        )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        if (columnName == null)
            throw new ArgumentNullException(nameof( columnName ));

        if (getDateTimeOffset == null)
            throw new ArgumentNullException(nameof( getDateTimeOffset ));

        int ordinal = reader.GetOrdinal2( columnName );
        return getDateTimeOffset( ordinal );
    }

    /// <exception>
    ///     <cref>DataException</cref>
    /// </exception>
    public static DateTimeOffset GetDateTimeOffset<TDataReader>(
        this TDataReader reader,
        string columnName, Func<TDataReader, int, DateTimeOffset> getDateTimeOffset
        )
        where TDataReader : IDataReader
    {
        if ((object)reader == null)
            throw new ArgumentNullException(nameof( reader ));

        if (columnName == null)
            throw new ArgumentNullException(nameof( columnName ));

        if (getDateTimeOffset == null)
            throw new ArgumentNullException(nameof( getDateTimeOffset ));

        int ordinal = reader.GetOrdinal2( columnName );
        return getDateTimeOffset( reader, ordinal );
    }


    /// <exception>
    ///     <cref>DataException</cref>
    /// </exception>
    public static DateTimeOffset? GetNullableDateTimeOffset(
        this IDataReader reader,
        string columnName, Func<int, DateTimeOffset> getDateTimeOffset
        )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        if (columnName == null)
            throw new ArgumentNullException(nameof( columnName ));

        if (getDateTimeOffset == null)
            throw new ArgumentNullException(nameof( getDateTimeOffset ));

        int ordinal = reader.GetOrdinal2( columnName );
        return reader.IsDBNull( ordinal )
            ? default(DateTimeOffset?)
            : getDateTimeOffset( ordinal );
    }

    /// <exception>
    ///     <cref>DataException</cref>
    /// </exception>
    public static DateTimeOffset? GetNullableDateTimeOffset<TDataReader>(
        this TDataReader reader,
        string columnName, Func<TDataReader, int, DateTimeOffset> getDateTimeOffset
        )
        where TDataReader : IDataReader
    {
        if ((object)reader == null)
            throw new ArgumentNullException(nameof( reader ));

        if (columnName == null)
            throw new ArgumentNullException(nameof( columnName ));

        if (getDateTimeOffset == null)
            throw new ArgumentNullException(nameof( getDateTimeOffset ));

        int ordinal = reader.GetOrdinal2( columnName );
        return reader.IsDBNull( ordinal )
            ? default(DateTimeOffset?)
            : getDateTimeOffset( reader, ordinal );
    }


    // ===============================================================

    /// <returns>
    /// A DateTimeOffset object representing the date and time recorded in the current
    /// record on the data reader at the specified column index, or null if the value is DBNull.Value.
    /// </returns>
    public static DateTimeOffset? GetNullableDateTimeOffset(
        this IDataReader reader, int columnIndex, Func<int, DateTimeOffset> getDateTimeOffset
    )
    {
        if (reader == null)
            throw new ArgumentNullException(nameof( reader ));

        if (getDateTimeOffset == null)
            throw new ArgumentNullException(nameof( getDateTimeOffset ));

        return reader.IsDBNull( columnIndex )
            ? default(DateTimeOffset?)
            : getDateTimeOffset( columnIndex );
    }

    public static DateTimeOffset? GetNullableDateTimeOffset<TDataReader>(
        this TDataReader reader, int columnIndex, Func<TDataReader, int, DateTimeOffset> getDateTimeOffset
    ) where TDataReader : IDataReader
    {
        if ((object)reader == null)
            throw new ArgumentNullException(nameof( reader ));

        if (getDateTimeOffset == null)
            throw new ArgumentNullException(nameof( getDateTimeOffset ));

        return reader.IsDBNull( columnIndex )
            ? default(DateTimeOffset?)
            : getDateTimeOffset( reader, columnIndex );
    }


    /// <summary>
    /// Fills the given buffer with IConvertible values read from the given dataRecord;
    /// the values are read into valueBuffer with dataRecord.GetValues and each of them
    /// is converted with <see cref="ToConvertibleOrNull(object)"/>.
    /// </summary>
    /// <param name="dataRecord">A dataRecord exposing GetValues( object[] values ) method.</param>
    /// <param name="convBuffer">A buffer to write the converted values to.</param>
    /// <param name="valueBuffer">A buffer that receives the raw values of the dataRecord.</param>
    /// <param name="valueBufferColsWritten">Returns the number of values written to the valueBuffer.</param>
    /// <returns>The number of columns written to the convBuffer.</returns>
    [CLSCompliant( false )]
    public static int GetValuesAsIConvertible(
        this IDataRecord dataRecord, IConvertible?[] convBuffer,
        object[]? valueBuffer, out int valueBufferColsWritten
    )
    {
        if (dataRecord == null)
            throw new ArgumentNullException(nameof( dataRecord ));

        if (convBuffer == null)
            throw new ArgumentNullException(nameof( convBuffer ));

        if (valueBuffer == null)
            throw new ArgumentNullException(nameof( valueBuffer ));

        // Get the data generically.
        valueBufferColsWritten = dataRecord.GetValues( valueBuffer );

        // How many cells go into the buffer?  It's the minimum of what
        // the output array length is vs the number of fields from the db.
        int cellsMoved = Math.Min( convBuffer.Length, valueBufferColsWritten );

        // Move the raw data into the output buffer as the
        // most general convertible format.
        for (int buffColIx = 0; buffColIx < cellsMoved; buffColIx++)
            convBuffer[buffColIx] = ToConvertibleOrNull( valueBuffer[buffColIx] );

        return cellsMoved;
    }

    /// <summary>
    /// Tries to convert the given value to a IConvertible reference which is either
    /// the cast value or a string representation of value.
    /// Returns null if the conversion is not supported. NEVER Returns DBNull.
    /// </summary>
    [CLSCompliant( false )] // IConvertible is not CLS compliant
    [Pure]
    public static IConvertible? ToConvertibleOrNull( object value )
    {
        if (value is null or DBNull) return null;
        // If the value is a native convertible (or is non-null string), no need to roll-up our own conversion.
        if (value is IConvertible convValue)
            return convValue;

        // Decline to attempt a string representation of raw nulls
        if (value == null)
            return null;

        if (value is DateTimeOffset dateTimeOffsetValue)
            return dateTimeOffsetValue.FmtInv( "O" );

        if (value is TimeSpan timeSpanValue)
            return timeSpanValue.FmtInv( "c" );

        // Typed Guid.
        if (value is Guid)
            return ((Guid)value).FmtInv( "B" );

        // Populated byte arrays might be representable as base64 strings.
        if (value is byte[] byteArray)
        {
            return byteArray.Length == 0
                    ? string.Empty  // Represent untyped empty array as String.Empty
                    : Convert.ToBase64String( byteArray );
        }

        // Could not match to a valid known type.
        return null;
    }

    /// <summary>
    /// Tries to convert the given value to a IConvertible reference which is either
    /// the cast value or a string representation of value.
    /// Returns null if the conversion is not supported. NEVER Returns DBNull.
    /// </summary>
    [CLSCompliant( false )] // IConvertible is not CLS compliant
    [Pure]
    public static IConvertible? ToConvertibleOrNull( object value, bool convertDateTime )
    {
        if (!convertDateTime)
            return ToConvertibleOrNull( value );

        // convert DateTime where supplied explicitly.
        if (value is DateTime datetimeValue)
            return datetimeValue.FmtInv( "O" );

        // Otherwise, use default behavior.
        return ToConvertibleOrNull( value );
    }

    // == UtcDateTime =====================================================

    // ----- GetUtcDateTime( IDataRecord, string ) -----

    /// <summary>
    /// Gets the DateTime value of a column, and returns it as a UtcDateTime value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the UtcDateTime value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found -or- a value in the column is invalid, which includes a value that when
    /// specified as a UTC value is not a valid UtcDateTime value
    /// </exception>
    public static UtcDateTime GetUtcDateTime( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return GetUtcDateTimeImpl( reader, ordinal, columnName );
    }

    // ----- GetNullableUtcDateTime( IDataRecord, string ) -----

    /// <summary>
    /// Gets the nullable DateTime value of a column, and returns it as a nullable UtcDateTime value;
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>
    /// the UtcDateTime value of the column, or null if the value is DBNull.Value
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found -or- a value in the column is invalid, which includes a value that when
    /// specified as a UTC value is not a valid UtcDateTime value
    /// </exception>
    public static UtcDateTime? GetNullableUtcDateTime( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return reader.IsDBNull( ordinal )
            ? default(UtcDateTime?)
            : GetUtcDateTimeImpl( reader, ordinal, columnName );
    }

    // ----- GetUtcDateTime( IDataReader, int ) -----

    /// <summary>
    /// Gets the DateTime value of a column, and returns it as a UtcDateTime value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the UtcDateTime value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range -or- a value in the column is invalid, which includes a value that when
    /// specified as a UTC value is not a valid UtcDateTime value
    /// </exception>
    public static UtcDateTime GetUtcDateTime( this IDataRecord reader, int columnIndex )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        return GetUtcDateTimeImpl( reader, columnIndex, null );
    }

    // ----- GetNullableUtcDateTime( IDataRecord, int ) -----

    /// <summary>
    /// Gets the nullable DateTime value of a column, and returns it as a nullable UtcDateTime value;
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>
    /// the UtcDateTime value of the column, or null if the value is DBNull.Value
    /// </returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="IndexOutOfRangeException">
    /// columnIndex is out of range
    /// </exception>
    /// <exception cref="DataException">
    /// a value in the column is invalid, which includes a value that when
    /// specified as a UTC value is not a valid UtcDateTime value
    /// </exception>
    public static UtcDateTime? GetNullableUtcDateTime( this IDataRecord reader, int columnIndex )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        return reader.IsDBNull( columnIndex )
            ? default(UtcDateTime?)
            : GetUtcDateTimeImpl( reader, columnIndex, null );
    }

    // ----- GetUtcDateTimeImpl( IDataRecord, int, string ) -----

    private static UtcDateTime
    GetUtcDateTimeImpl( this IDataRecord reader, int columnIndex, string? columnNameForException )
    {
        var dt = GetDateTime( reader, columnIndex );
        // A UtcDateTime value is always specified as Utc, but the DateTime value might have any DateTimeKind value,
        // or might be declared but not specified as a UTC value. (Admittedly, if the value is not specified as UTC,
        // we can't ensure the value is valid, but we can assert that it should be UTC).
        if (dt.Kind == DateTimeKind.Unspecified)
            dt = DateTime.SpecifyKind( dt, DateTimeKind.Utc );

        // Now we can create the UTC value.
        try
        {
            return new UtcDateTime( dt );
        }
        catch (Exception ex)
        {
            string context;
            if (columnNameForException is { } columnName)
            {
                context = $"(columnName: {columnName}, columnIndex: {columnIndex:N0})";
            }
            else
            {
                context = $"(columnIndex: {columnIndex:N0})";
            }

            throw new DataException(
                StringFormatExtensions.Fmt(
                    "Couldn't use the read UtcDateTime value {0} ({1:yyyy-MM-dd'T'HH':'mm':'ssK}) as a UtcDateTime value: {2}. See the InnerException.",
                    context, dt, ex.Message
                ),
                ex
            );
        }
    }

    // == Date =====================================================

    // ----- GetDate( IDataRecord, string ) -----

    /// <summary>
    /// Gets the DateTime value of a column, and returns it as a Date value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Date value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">columnName is not found -or- a value in the column is invalid</exception>
    public static Date GetDate( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return GetDateImpl( reader, ordinal, columnName );
    }

    // ----- GetNullableDate( IDataRecord, string ) -----

    /// <summary>
    /// Gets the nullable DateTime value of a column, and returns it as a nullable Date value;
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the Date value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">columnName is not found -or- a value in the column is invalid</exception>
    public static Date? GetNullableDate( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return reader.IsDBNull( ordinal )
            ? default(Date?)
            : GetDateImpl( reader, ordinal, columnName );
    }

    // ----- GetDate( IDataRecord, int ) -----

    /// <summary>
    /// Gets the DateTime value of a column, and returns it as a Date value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Date value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">columnIndex is out of range -or- a value in the column is invalid</exception>
    public static Date GetDate( this IDataRecord reader, int columnIndex )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        return GetDateImpl( reader, columnIndex, null );
    }

    // ----- GetNullableDate( IDataRecord, int ) -----

    /// <summary>
    /// Gets the nullable DateTime value of a column, and returns it as a nullable Date value;
    /// null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the Date value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="IndexOutOfRangeException">
    /// columnIndex is out of range
    /// </exception>
    /// <exception cref="DataException">a value in the column is invalid</exception>
    public static Date? GetNullableDate( this IDataRecord reader, int columnIndex )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        return reader.IsDBNull( columnIndex )
            ? default(Date?)
            : GetDateImpl( reader, columnIndex, null );
    }

    // ----- GetDateImpl( IDataRecord, int, string ) -----

    private static Date GetDateImpl(
        this IDataRecord reader,
        int columnIndex,
        string? columnNameForException
    )
    {
        var dt = GetDateTime( reader, columnIndex );

        try
        {
            return new Date( dt );
        }
        catch (Exception ex)
        {
            string context;
            if (columnNameForException is { } columnName)
            {
                context = $"(columnName: {columnName}, columnIndex: {columnIndex:N0})";
            }
            else
            {
                context = $"(columnIndex: {columnIndex:N0})";
            }

            throw new DataException(
                StringFormatExtensions.Fmt(
                    "Couldn't use the read DateTime value {0} ({1:yyyy-MM-dd'T'HH':'mm':'ssK}) as a Date value: {2}. See the InnerException.",
                    context, dt, ex.Message
                ),
                ex
            );
        }
    }


    // == byte[] =====================================================

    // ----- GetNullableBytes( IDataRecord, int ) -----

    /// <summary>
    /// Gets the nullable byte[] value of a column at binary collection (blob) columns, or affirms no value
    /// with a null; returns null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the byte[] value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="IndexOutOfRangeException">
    /// columnIndex is out of range
    /// </exception>
    /// <exception cref="DataException">the column has an unexpected type</exception>
    public static byte[]? GetNullableBytes( this IDataRecord reader, int columnIndex )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        return reader.GetNullableBytes( columnIndex, null );
    }

    // ----- GetNullableBytes( IDataRecord, string ) -----

    /// <summary>
    /// Gets the nullable byte[] value of a column at binary collection (blob) columns, or affirms no value
    /// with a null; returns null if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the byte[] value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">columnName is not found -or- the column has an unexpected type</exception>
    public static byte[]? GetNullableBytes( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return reader.GetNullableBytes( ordinal, columnName );
    }

    // ----- GetNullableBytes( IDataRecord, int, string? ) -----

    private static byte[]? GetNullableBytes(
        this IDataRecord reader,
        int columnIndex, string? columnNameForException
    )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        if (reader.IsDBNull( columnIndex ))
            return null;

        var objValue = reader.GetValue( columnIndex );
        if (objValue == null || objValue == DBNull.Value)
            return null;

        return reader.GetBytes( columnIndex, columnNameForException );
    }


    // ----- GetBytes( IDataRecord, int ) -----

    /// <summary>
    /// Gets the byte[] value of a column at binary collection (blob) columns;
    /// throws if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnIndex">zero-based column ordinal</param>
    /// <returns>the byte[] value of the column</returns>
    /// <exception cref="ArgumentNullException">reader is null</exception>
    /// <exception cref="DataException">
    /// columnIndex is out of range -or- the value in the column is DBNull.Value
    /// -or- the column has an unexpected type
    /// </exception>
    public static byte[] GetBytes( this IDataRecord reader, int columnIndex )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        return reader.GetBytes( columnIndex, null );
    }

    // ----- GetBytes( IDataRecord, string ) -----

    /// <summary>
    /// Gets the byte[] value of a column at binary collection (blob) columns;
    /// throws if the value is DBNull.Value.
    /// </summary>
    /// <param name="reader">the reader to read from</param>
    /// <param name="columnName">the column name to read</param>
    /// <returns>the byte[] value of the column</returns>
    /// <exception cref="ArgumentNullException">
    /// reader is null -or- columnName is null
    /// </exception>
    /// <exception cref="DataException">
    /// columnName is not found -or- the value in the column is DBNull.Value
    /// -or- the column has an unexpected type
    /// </exception>
    public static byte[] GetBytes( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return reader.GetBytes( ordinal, columnName );
    }

    // ----- GetBytes( IDataRecord, int, string? ) -----

    private static byte[] GetBytes(
        this IDataRecord reader,
        int columnIndex, string? columnNameForException
    )
    {
        object objValue;
        try
        {
            objValue = reader.GetValue( columnIndex );
        }
        catch (Exception ex)
        {
            if (columnNameForException != null)
                throw new DataException(
                    StringFormatExtensions.Fmt(
                    "{0} (columnName: \"{1}\", columnIndex: {2:N0})",
                    ex.Message, columnNameForException, columnIndex
                    ), ex )
                { Data = { { "columnIndex", columnIndex }, { "columnName", columnNameForException } } };
            else
                throw new DataException(
                    StringFormatExtensions.Fmt(
                    "{0} (columnIndex: {1:N0})",
                    ex.Message, columnIndex
                    ), ex )
                { Data = { { "columnIndex", columnIndex } } };
        }

        if (objValue is byte[] bytesValue)
            return bytesValue;
        if (objValue is SqlBinary sqlBinaryValue)
            return sqlBinaryValue.Value;
        if (objValue == null)
            throw new DataException(
                $"Expected {reader.GetType().Name}.GetValue( i: {columnIndex} ) to return a Byte[] nor SqlBinary value, but encountered a null reference."
            );
        if (objValue == DBNull.Value)
            throw new DataException(
                $"Expected {reader.GetType().Name}.GetValue( i: {columnIndex} ) to return a Byte[] nor SqlBinary value, but encountered a DBNull value."
            );

        throw new DataException(
                StringFormatExtensions.Fmt(
                    "Expected {0}.GetValue( i: {1} ) to return a Byte[] nor SqlBinary value, but encountered a {2} value: \"{3}\".",
                    reader.GetType().Name, columnIndex, objValue?.GetType().FullName, objValue?.ToString()
                ) );
    }



    // ==========================================================================


    // Reading Faster: Getting the ORDINAL for a COLUMN-NAME to use with the GetXYZ functions.

    [MethodImpl( MethodImplOptions.AggressiveInlining )]
    public static int GetOrdinal2( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        try
        {
            return reader.GetOrdinal( columnName );
        }
        // IndexOutOfRangeException is a descendant of SystemException,
        // where ArgumentException and ArgumentOutOfRangeException are descendant of ArgumentException,
        // so the first catch exception must be the more specific IndexOutOfRangeException.
        catch (IndexOutOfRangeException ex)
        {
            if (ex.Message == columnName)
                throw new DataException(
                    "No column with name \"" + columnName + "\" exists in the current resultset.",
                    ex );
            else
                throw new DataException(
                    ex.Message + " (columnName: \"" + columnName + "\" )",
                    ex )
                { Data = { { "columnName", columnName } } };
        }
        catch (Exception ex)
        {
            // Catch the exceptions that can happen if the column's provider does something else.
            if (ex.Message == columnName)
                throw new DataException(
                    "No column with name \"" + columnName + "\" exists in the current resultset.",
                    ex );
            else
                throw new DataException(
                    ex.Message + " (columnName: \"" + columnName + "\" )",
                    ex )
                { Data = { { "columnName", columnName } } };
        }
    }



    #region VERSION 2 - API with IReadOnlyDictionary<string, int>

    /// <summary>
    /// Tries to get the zero-based ordinal of a column by its name, using the
    /// column name - ordinal map of the <see cref="IDataRecord"/>.
    /// </summary>
    /// <param name="reader">The reader</param>
    /// <param name="columnName">The name of the column to look up.</param>
    /// <param name="ordinal">Takes the zero-based ordinal of the column if it is found.</param>
    /// <param name="ignoreCase">
    /// If true, <see cref="StringComparer.OrdinalIgnoreCase"/> will be used to generate Map key string
    /// values into distinct identity references in the map.
    /// </param>
    /// <param name="allowDuplicateColumnNames">Whether duplicate column names are allowed in the map.</param>
    /// <returns>true if the column was found, false otherwise.</returns>
    public static bool TryGetOrdinal(
        this IDataRecord reader,
        string columnName,
        [NotNullWhen( returnValue: true )] out int ordinal,
        bool ignoreCase = true,
        bool allowDuplicateColumnNames = false
    )
    {
        var columnNameOrdinalMap = DataRecordWeakColumnMap.GetColumnNameOrdinalMap( reader, ignoreCase, allowDuplicateColumnNames );
        return columnNameOrdinalMap.TryGetValue( columnName, out ordinal );
    }

    public static IReadOnlyDictionary<string, int> GetOrdinalMap(
        this IDataRecord reader,
        bool ignoreCase = true,
        bool allowDuplicateColumnNames = false
    )
    {
        return DataRecordWeakColumnMap.GetColumnNameOrdinalMap( reader, ignoreCase, allowDuplicateColumnNames );
    }

    #endregion // VERSION 2



    /// <summary>
    /// This function wraps IDataRecord.IsDBNull.  If the column name doesn't exist,
    /// a <see cref="DataException"/> is thrown.
    /// </summary>
    public static bool IsDBNull(
        this IDataRecord reader, string columnName
    )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return reader.IsDBNull( ordinal );
    }

    // If the database uses an integer that does not fit in 32 bits, and the value
    // is extracted by GetInt32, the application will receive errors in .NET for
    // Access, SQL, OLE/ODBC, or may silently overflow values in SqlLite.

    /// <summary>
    /// Use this function to get the value of an integer column that may use 16, 32, or 64 bits,
    /// returning it as a 64-bit integer value.
    /// </summary>
    public static long GetInteger( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return reader.GetInteger( ordinal );
    }

    /// <summary>
    /// Use this function to get the value of an integer column that may use 16, 32, or 64 bits,
    /// returning it as a 64-bit integer value.
    /// </summary>
    public static long GetInteger( this IDataRecord reader, int columnIndex )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        var type = reader.GetFieldType( columnIndex );

        if (type == typeof( bool ))
            return reader.GetBoolean( columnIndex ) ? 1 : 0;
        if (type == typeof( byte ))
            return reader.GetByte( columnIndex );
        if (type == typeof( short ))
            return reader.GetInt16( columnIndex );
        if (type == typeof( int ))
            return reader.GetInt32( columnIndex );
        if (type == typeof( long ))
            return reader.GetInt64( columnIndex );

        throw new ArgumentException( "Column {0} has type {1} which is not Byte, Int16, Int32, or Int64.".FmtInv( columnIndex, type.FullName ) );
    }

    /// <summary>
    /// Use this function to get the value of an integer column that may use 16, 32, or 64 bits,
    /// returning it as a nullable 64-bit integer value.
    /// </summary>
    public static long? GetNullableInteger( this IDataRecord reader, string columnName )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );
        if (columnName == null)
            throw new ArgumentNullException( nameof( columnName ) );

        var ordinal = reader.GetOrdinal2( columnName );
        return reader.GetNullableInteger( ordinal );
    }

    /// <summary>
    /// Use this function to get the value of an integer column that may use 16, 32, or 64 bits,
    /// returning it as a nullable 64-bit integer value.
    /// </summary>
    public static long? GetNullableInteger( this IDataRecord reader, int columnIndex )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        var type = reader.GetFieldType( columnIndex );

        if (type == typeof( bool ))
            return reader.TryGetNullableBoolean( columnIndex, out var value ) ? value ? 1 : 0 : default(long?);
        if (type == typeof( byte ))
        {
            var nbyte = reader.GetNullableByte( columnIndex );
            if (!nbyte.HasValue)
                return null;
            return nbyte.GetValueOrDefault();
        }

        if (type == typeof( short ))
        {
            var nshort = reader.GetNullableInt16( columnIndex );
            if (!nshort.HasValue)
                return null;
            return nshort.GetValueOrDefault();
        }

        if (type == typeof( int ))
        {
            var nint = reader.GetNullableInt32( columnIndex );
            if (!nint.HasValue)
                return null;
            return nint.GetValueOrDefault();
        }

        if (type == typeof( long ))
            return reader.GetNullableInt64( columnIndex );

        throw new ArgumentException( "Column {0} has type {1} which is not Boolean (bit), Byte (tinyint), Int16 (smallint), Int32 (int), or Int64 (bigint).".FmtInv( columnIndex, type.FullName ) );
    }

    /// <summary>
    /// Use this function to get the value of an integer column that may use 16, 32, or 64 bits,
    /// returning it as an integer value.
    /// </summary>
    public static bool TryGetNullableInteger( this IDataRecord reader, int columnIndex, out long value )
    {
        if (reader == null)
            throw new ArgumentNullException( nameof( reader ) );

        var nvalue = reader.GetNullableInteger( columnIndex );
        if (nvalue.HasValue)
        {
            value = nvalue.Value;
            return true;
        }

        value = 0;
        return false;
    }
}
#pragma warning restore CA1505
