/*
 * Typed reads from DataRow columns. RequireValue insists on a non-null value of exactly the
 * requested type. Each GetValueOrDefault overload returns the caller's default when the column is
 * absent or holds DBNull, and otherwise casts the stored value.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility.Data;

public static class DataRowExtensions
{
    public static T RequireValue<T>(this DataRow row, string columnName)
    {
        if (row is null) throw new ArgumentNullException(nameof(row));
        if (columnName is null) throw new ArgumentNullException(nameof(columnName));

        // DataRow.IsNull reports DBNull.Value, so database NULLs are caught here before the value
        // is fetched.
        if (row.IsNull(columnName))
            throw new InvalidOperationException("Expected a non-NULL value of type "
                + typeof(T).FullName
                + " in column \"" + columnName
                + "\", but DataRow.IsNull indicated a NULL value.");
        var val = row[columnName];
        if (val is null)
            throw new InvalidOperationException("Expected a non-null value of type "
                + typeof(T).FullName
                + " in column \"" + columnName
                + "\" but encountered a null reference.");
        // The pattern test applies no numeric conversion. A boxed Int32 5 read with T as long
        // fails here, and the message names System.Int32.
        if (val is T tVal) return tVal;
        throw new InvalidOperationException("Expected a non-null value of type "
            + typeof(T).FullName
            + " in column \"" + columnName
            + "\" but encountered a "
            + val.GetType().FullName
            + " instead.");
    }

    [return: NotNullIfNotNull(nameof(defaultValue))]
    [return: MaybeNull]
    public static T? GetValueOrDefault<T>(this DataRow row, string columnName, [AllowNull] T? defaultValue = default) where T : notnull
    {
        if (row is null) throw new ArgumentNullException(nameof(row));
        if (columnName is null) throw new ArgumentNullException(nameof(columnName));
        // A column name missing from the table yields the default instead of the exception the row
        // indexer would throw.
        if (row.Table.Columns.Contains(columnName))
        {
            if (row.IsNull(columnName)) return defaultValue;
            // The cast unboxes or casts directly, so a stored value of another type throws
            // InvalidCastException rather than returning the default.
            return (T?)row[columnName];
        }
        else return defaultValue;
    }

    [return: NotNullIfNotNull(nameof(defaultValue))]
    [return: MaybeNull]
    public static T? GetValueOrDefault<T>(this DataRow row, DataColumn column, [AllowNull] T? defaultValue = default) where T : notnull
    {
        if (row is null) throw new ArgumentNullException(nameof(row));
        if (column is null) throw new ArgumentNullException(nameof(column));
        // Only the column's name is checked against this row's table, so a column object from
        // another table passes this test when a column of the same name exists here.
        if (row.Table.Columns.Contains(column.ColumnName))
        {
            if (row.IsNull(column)) return defaultValue;
            return (T?)row[column];
        }
        else return defaultValue;
    }

    [return: NotNullIfNotNull(nameof(defaultValue))]
    [return: MaybeNull]
    public static T? GetValueOrDefault<T>(this DataRow row, int columnIndex, [AllowNull] T? defaultValue = default) where T : notnull
    {
        if (row is null) throw new ArgumentNullException(nameof(row));
        // An index outside 0 to Count - 1, such as -1 or Count, returns the default instead of
        // throwing.
        if (columnIndex >= 0 && columnIndex < row.Table.Columns.Count)
        {
            if (row.IsNull(columnIndex)) return defaultValue;
            return (T?)row[columnIndex];
        }
        else return defaultValue;
    }
}
