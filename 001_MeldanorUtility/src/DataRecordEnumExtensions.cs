/*
 * Reads an integer column from an IDataRecord and turns it into a caller-chosen enum type, in four
 * widths (Byte, Int16, Int32, Int64). Each width has five ordinal-based shapes: a plain read, a
 * plain read that also fills an out parameter, a nullable read, a read with a fallback for DBNull,
 * and a Try read. Every ordinal-based method checks the reader, reads the raw integer, widens it
 * to long and passes it to EnumTraits<TEnum>.FromInt64 for the enum conversion. Any exception
 * other than a DataException raised on that path is rewrapped through
 * Internal.DataExceptions.CreateDataException with the ordinal, the expected column type and the
 * method name. Name-based overloads resolve the name through GetOrdinal2 and then delegate to the
 * matching ordinal overload, so both families share one conversion and error path.
 */
using System;
using System.Data;

namespace Meldanor.Utility;

/// <summary>
/// Holds no fields or caches, so each result depends only on the record and arguments passed in.
/// </summary>
public static class DataRecordEnumExtensions
{
    /// <summary>
    /// Same read as the two-argument GetByteEnum, but it stores the converted enum in value and
    /// also returns it, so a caller can use the result in an expression and keep it in a variable
    /// at once. No IsDBNull check is made here, so a null column is handled by whatever
    /// DataRecordExtensions.GetByte does with it, and any non-DataException that call throws is
    /// wrapped below.
    /// </summary>
    public static TEnum GetByteEnum<TEnum>(this IDataRecord reader, int columnIndex, out TEnum value)
        where TEnum : struct, Enum
    {
        // The null check sits outside the try, so ArgumentNullException reaches the caller as is.
        // It is not rewrapped, and CreateDataException is never handed a null reader.
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            // Calling DataRecordExtensions.GetByte by its class name picks the extension method.
            // Writing reader.GetByte would bind to IDataRecord's own GetByte instead, because
            // instance members win over extension methods.
            var raw = DataRecordExtensions.GetByte(reader, columnIndex);
            // A byte widens to long without any sign change, so a stored 200 reaches FromInt64 as
            // 200L. The assignment expression fills value and yields the same result as the return
            // value.
            return value = EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            // The when filter lets a DataException pass through untouched, so an error already in
            // that form is not wrapped twice. Anything else thrown by the read or the conversion
            // becomes a DataException carrying the ordinal, the expected type name "Byte" and this
            // method's name. columnName is null even when the call came in through a name-based
            // overload.
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Byte", methodName: nameof(GetByteEnum));
        }
    }

    /// <summary>
    /// Ordinal read for a non-nullable byte-backed enum; the name-based GetByteEnum delegates here
    /// after resolving the column.
    /// </summary>
    public static TEnum GetByteEnum<TEnum>(this IDataRecord reader, int columnIndex) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            var raw = DataRecordExtensions.GetByte(reader, columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Byte", methodName: nameof(GetByteEnum));
        }
    }

    /// <summary>
    /// Returns null for a DBNull column instead of reading it, so callers can tell a missing value
    /// apart from the enum's zero value.
    /// </summary>
    public static TEnum? GetNullableByteEnum<TEnum>(this IDataRecord reader, int columnIndex) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            // IsDBNull runs inside the try, so a failure while probing the column is wrapped the
            // same way as a failed read.
            if (reader.IsDBNull(columnIndex))
                return null;

            var raw = DataRecordExtensions.GetByte(reader, columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Byte", methodName: nameof(GetNullableByteEnum));
        }
    }

    /// <summary>
    /// Fallback form: a DBNull column yields defaultValue exactly as passed. It never goes through
    /// FromInt64, so it need not be a value that conversion could produce.
    /// </summary>
    public static TEnum GetNullableByteEnum<TEnum>(this IDataRecord reader, int columnIndex, TEnum defaultValue) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
                return defaultValue;

            // This read uses reader.GetByte, which binds to the IDataRecord instance method, not
            // to the DataRecordExtensions.GetByte called by the overloads above.
            var raw = reader.GetByte(columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Byte", methodName: nameof(GetNullableByteEnum));
        }
    }

    /// <summary>
    /// Try form: returns false only for DBNull. A non-null value that fails to read or convert is
    /// not reported through the return value; it throws the wrapped DataException like the other
    /// overloads do.
    /// </summary>
    public static bool TryGetNullableByteEnum<TEnum>(this IDataRecord reader, int columnIndex, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
            {
                // default(TEnum) is the enum value whose underlying number is 0, whether or not
                // the enum declares a member for 0. Callers must test the return value rather than
                // value.
                value = default;
                return false;
            }

            // Like the fallback overload, this reads through the interface's own GetByte rather
            // than the extension.
            byte raw = reader.GetByte(columnIndex);
            value = EnumTraits<TEnum>.FromInt64(raw);
            return true;
        }
        catch (Exception e) when (e is not DataException)
        {
            // The reported method name is TryGetNullableByteEnum, which lets a wrapped error be
            // told apart from one raised by the Get forms on the same column.
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Byte", methodName: nameof(TryGetNullableByteEnum));
        }
    }

    // Name-based

    public static TEnum GetByteEnum<TEnum>(this IDataRecord reader, string columnName) where TEnum : struct, Enum
    {
        // Both arguments are checked before the column is looked up. The ordinal overload that
        // follows checks reader again, which costs nothing and keeps each overload usable on its
        // own.
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        // GetOrdinal2 runs outside any try, so a name that cannot be resolved surfaces in whatever
        // form GetOrdinal2 throws, not through CreateDataException. Errors from the delegated read
        // report only the ordinal, since those overloads pass columnName as null.
        var idx = reader.GetOrdinal2(columnName);
        return GetByteEnum<TEnum>(reader, idx);
    }

    public static TEnum? GetNullableByteEnum<TEnum>(this IDataRecord reader, string columnName) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // DBNull handling is left entirely to the ordinal overload, which returns null before any
        // read.
        return GetNullableByteEnum<TEnum>(reader, idx);
    }

    public static TEnum GetNullableByteEnum<TEnum>(this IDataRecord reader, string columnName, TEnum defaultValue) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // defaultValue is forwarded untouched and comes back unchanged when the column is DBNull.
        return GetNullableByteEnum<TEnum>(reader, idx, defaultValue);
    }

    public static bool TryGetNullableByteEnum<TEnum>(this IDataRecord reader, string columnName, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // value is passed straight through as out, so on DBNull the caller sees default(TEnum)
        // together with false.
        return TryGetNullableByteEnum<TEnum>(reader, idx, out value);
    }

    /// <summary>
    /// The Int16 family mirrors the Byte family shape for shape; only the raw read and the expected
    /// type name "Int16" differ.
    /// </summary>
    public static TEnum GetInt16Enum<TEnum>(this IDataRecord reader, int columnIndex, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            short raw = DataRecordExtensions.GetInt16(reader, columnIndex);
            // A short is sign-extended to long, so a stored -1 reaches FromInt64 as -1L and 32767
            // as 32767L. Negative underlying values are passed on as negatives, not masked.
            return value = EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            // The same when filter keeps an existing DataException unwrapped; everything else is
            // reported against type "Int16".
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int16", methodName: nameof(GetInt16Enum));
        }
    }

    public static TEnum GetInt16Enum<TEnum>(this IDataRecord reader, int columnIndex) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            short raw = DataRecordExtensions.GetInt16(reader, columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int16", methodName: nameof(GetInt16Enum));
        }
    }

    /// <summary>
    /// A nullable read checks IsDBNull before reading, so a NULL column never reaches GetInt16 or
    /// the conversion.
    /// </summary>
    public static TEnum? GetNullableInt16Enum<TEnum>(this IDataRecord reader, int columnIndex) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
                return null;

            short raw = DataRecordExtensions.GetInt16(reader, columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int16", methodName: nameof(GetNullableInt16Enum));
        }
    }

    public static TEnum GetNullableInt16Enum<TEnum>(this IDataRecord reader, int columnIndex, TEnum defaultValue) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
                return defaultValue;

            // reader.GetInt16 binds to IDataRecord's own method, as in the Byte fallback overload,
            // while the plain and nullable forms call the extension by its class name.
            short raw = reader.GetInt16(columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int16", methodName: nameof(GetNullableInt16Enum));
        }
    }

    public static bool TryGetNullableInt16Enum<TEnum>(this IDataRecord reader, int columnIndex, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
            {
                // On DBNull the out value is default(TEnum), which is 0 as a number, and false
                // marks it as not read.
                value = default;
                return false;
            }

            short raw = reader.GetInt16(columnIndex);
            value = EnumTraits<TEnum>.FromInt64(raw);
            return true;
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int16", methodName: nameof(TryGetNullableInt16Enum));
        }
    }

    // Name-based

    public static TEnum GetInt16Enum<TEnum>(this IDataRecord reader, string columnName) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        // The resolved ordinal goes to the ordinal overload, so any read or conversion error comes
        // back wrapped there, naming GetInt16Enum.
        var idx = reader.GetOrdinal2(columnName);
        return GetInt16Enum<TEnum>(reader, idx);
    }

    public static TEnum? GetNullableInt16Enum<TEnum>(this IDataRecord reader, string columnName) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        return GetNullableInt16Enum<TEnum>(reader, idx);
    }

    public static TEnum GetNullableInt16Enum<TEnum>(this IDataRecord reader, string columnName, TEnum defaultValue) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // Forwards defaultValue unchanged; the fallback is used only when the resolved column
        // holds DBNull.
        return GetNullableInt16Enum<TEnum>(reader, idx, defaultValue);
    }

    public static bool TryGetNullableInt16Enum<TEnum>(this IDataRecord reader, string columnName, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // The return value is false only when the column is DBNull; a failed lookup or conversion
        // throws instead.
        return TryGetNullableInt16Enum<TEnum>(reader, idx, out value);
    }


    /// <summary>
    /// The Int32 family repeats the same five ordinal shapes, reading an int and reporting "Int32"
    /// as the expected type.
    /// </summary>
    public static TEnum GetInt32Enum<TEnum>(this IDataRecord reader, int columnIndex, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            int raw = DataRecordExtensions.GetInt32(reader, columnIndex);
            // Widening an int to long loses nothing: -5 becomes -5L and int.MaxValue becomes
            // 2147483647L before FromInt64 sees it.
            return value = EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int32", methodName: nameof(GetInt32Enum));
        }
    }

    public static TEnum GetInt32Enum<TEnum>(this IDataRecord reader, int columnIndex) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            int raw = DataRecordExtensions.GetInt32(reader, columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int32", methodName: nameof(GetInt32Enum));
        }
    }

    public static TEnum? GetNullableInt32Enum<TEnum>(this IDataRecord reader, int columnIndex) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
                return null;

            // Reached only for a non-null column, since the IsDBNull test above has already
            // returned null for DBNull.
            int raw = DataRecordExtensions.GetInt32(reader, columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int32", methodName: nameof(GetNullableInt32Enum));
        }
    }

    public static TEnum GetNullableInt32Enum<TEnum>(this IDataRecord reader, int columnIndex, TEnum defaultValue) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
                return defaultValue;

            // Reads through IDataRecord's own GetInt32, like the other fallback and Try overloads.
            int raw = reader.GetInt32(columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int32", methodName: nameof(GetNullableInt32Enum));
        }
    }

    public static bool TryGetNullableInt32Enum<TEnum>(this IDataRecord reader, int columnIndex, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
            {
                value = default;
                return false;
            }

            // A value of 7 here becomes 7L for FromInt64, and the method then returns true with
            // the converted enum in value.
            int raw = reader.GetInt32(columnIndex);
            value = EnumTraits<TEnum>.FromInt64(raw);
            return true;
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int32", methodName: nameof(TryGetNullableInt32Enum));
        }
    }

    // Name-based

    public static TEnum GetInt32Enum<TEnum>(this IDataRecord reader, string columnName) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // Delegates to the ordinal GetInt32Enum, which makes no DBNull check of its own.
        return GetInt32Enum<TEnum>(reader, idx);
    }

    public static TEnum? GetNullableInt32Enum<TEnum>(this IDataRecord reader, string columnName) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        return GetNullableInt32Enum<TEnum>(reader, idx);
    }

    public static TEnum GetNullableInt32Enum<TEnum>(this IDataRecord reader, string columnName, TEnum defaultValue) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        return GetNullableInt32Enum<TEnum>(reader, idx, defaultValue);
    }

    public static bool TryGetNullableInt32Enum<TEnum>(this IDataRecord reader, string columnName, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // Any exception from the delegated Try overload is already a DataException carrying the
        // ordinal and "Int32".
        return TryGetNullableInt32Enum<TEnum>(reader, idx, out value);
    }


    /// <summary>
    /// The Int64 family passes the raw long to FromInt64 as read, with no widening step; fitting it
    /// to the enum's underlying type is left to FromInt64.
    /// </summary>
    public static TEnum GetInt64Enum<TEnum>(this IDataRecord reader, int columnIndex, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            long raw = DataRecordExtensions.GetInt64(reader, columnIndex);
            return value = EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            // Errors here name "Int64" as the expected type and GetInt64Enum as the method.
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int64", methodName: nameof(GetInt64Enum));
        }
    }

    public static TEnum GetInt64Enum<TEnum>(this IDataRecord reader, int columnIndex) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            long raw = DataRecordExtensions.GetInt64(reader, columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int64", methodName: nameof(GetInt64Enum));
        }
    }

    public static TEnum? GetNullableInt64Enum<TEnum>(this IDataRecord reader, int columnIndex) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            // The null test comes first so a DBNull column returns null without a read.
            if (reader.IsDBNull(columnIndex))
                return null;

            long raw = DataRecordExtensions.GetInt64(reader, columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int64", methodName: nameof(GetNullableInt64Enum));
        }
    }

    public static TEnum GetNullableInt64Enum<TEnum>(this IDataRecord reader, int columnIndex, TEnum defaultValue) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
                return defaultValue;

            // reader.GetInt64 binds to the interface method rather than
            // DataRecordExtensions.GetInt64.
            long raw = reader.GetInt64(columnIndex);
            return EnumTraits<TEnum>.FromInt64(raw);
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int64", methodName: nameof(GetNullableInt64Enum));
        }
    }

    public static bool TryGetNullableInt64Enum<TEnum>(this IDataRecord reader, int columnIndex, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));

        try
        {
            if (reader.IsDBNull(columnIndex))
            {
                // As in the narrower widths, DBNull leaves value at default(TEnum) and returns
                // false.
                value = default;
                return false;
            }

            long raw = reader.GetInt64(columnIndex);
            value = EnumTraits<TEnum>.FromInt64(raw);
            return true;
        }
        catch (Exception e) when (e is not DataException)
        {
            throw Internal.DataExceptions.CreateDataException(reader, columnName: null, ordinal: columnIndex, cause: e, expectedTypeName: "Int64", methodName: nameof(TryGetNullableInt64Enum));
        }
    }

    // Name-based

    public static TEnum GetInt64Enum<TEnum>(this IDataRecord reader, string columnName) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // The name-based Int64 overloads follow the same check, resolve and delegate order as the
        // narrower widths.
        return GetInt64Enum<TEnum>(reader, idx);
    }

    public static TEnum? GetNullableInt64Enum<TEnum>(this IDataRecord reader, string columnName) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        return GetNullableInt64Enum<TEnum>(reader, idx);
    }

    public static TEnum GetNullableInt64Enum<TEnum>(this IDataRecord reader, string columnName, TEnum defaultValue) where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // The fallback passes through unchanged and is returned only when the resolved column is
        // DBNull.
        return GetNullableInt64Enum<TEnum>(reader, idx, defaultValue);
    }

    public static bool TryGetNullableInt64Enum<TEnum>(this IDataRecord reader, string columnName, out TEnum value)
        where TEnum : struct, Enum
    {
        if (reader is null)
            throw new ArgumentNullException(nameof(reader));
        if (columnName is null)
            throw new ArgumentNullException(nameof(columnName));

        var idx = reader.GetOrdinal2(columnName);
        // Forwards the out parameter, so the caller's value is set by the ordinal overload in both
        // the DBNull and the read case.
        return TryGetNullableInt64Enum<TEnum>(reader, idx, out value);
    }
}
