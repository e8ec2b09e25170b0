/*
 * Extension helpers for ADO.NET tables and readers: wrapping a table's rows as a counted read-only
 * collection, turning a reader's schema table into a list of SchemaColumn objects, adding columns
 * with optional settings in one call, and writing nullable values to a row with DBNull for a
 * missing value. Each method checks its receiver for null first and then works directly on the
 * given object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Meldanor.Utility.CollectionAdapters;

namespace Meldanor.Utility.Data
{
    public static class DataTableExtensions
    {
        public static IReadOnlyCollection<DataRow> AsCollection(this DataTable table)
        {
            if (table is null)
                throw new ArgumentNullException(nameof(table));

            // The row count is read once here and passed as a value, while the rows themselves
            // stay a lazy Cast over the live collection.
            return new EnumerableCollectionAdapter<DataRow>(table.Rows.Cast<DataRow>(), table.Rows.Count);
        }


        public static List<SchemaColumn> GetSchemaTable2(this IDataReader dataReader)
        {
            if (dataReader is null)
                throw new ArgumentNullException(nameof(dataReader));

            var schema = dataReader.GetSchemaTable();
            if (schema is null)
                throw new InvalidOperationException("GetSchemaTable returned null, indicating there is no current resultset, thus, no schema.");

            // ToList builds the SchemaColumn objects right away, one per schema row, in schema row
            // order.
            return schema.Rows.Cast<DataRow>().Select(row => new SchemaColumn(row)).ToList();
        }


        public static DataColumn AddAutoIncrement(this DataColumnCollection cols, string name, Type type = null, long seed = 1, long step = 1)
        {
            if (cols is null)
                throw new ArgumentNullException(nameof(cols));

            // A null type falls back to Int32. With the default seed and step, new rows get 1, 2,
            // 3; a seed of 100 with a step of 10 gives 100, 110, 120.
            var col = cols.Add(name, type ?? typeof(int));
            col.AutoIncrement = true;
            col.AutoIncrementSeed = seed;
            col.AutoIncrementStep = step;

            return col;
        }

        public static DataColumn Add2(this DataColumnCollection cols
            , string name
            , Type type
            , bool allowDBNull
            , string expression = null
            , int? maxLength = null
            , bool unique = false
            , object defaultValue = null
            , bool? readOnly = null
            , DataSetDateTime? dateTimeMode = null
            , string caption = null
            , int? ordinal = null
            )
        {
            if (cols is null)
                throw new ArgumentNullException(nameof(cols));

            // A non-null expression makes this a computed column, so its values come from the
            // expression rather than from assignments.
            var col =
                expression is null
                ? cols.Add(name, type)
                : cols.Add(name, type, expression);
            // AllowDBNull and Unique are always assigned. Each later setting is applied only when
            // its argument was supplied, so null leaves the DataColumn default in place.
            col.AllowDBNull = allowDBNull;
            col.Unique = unique;

            if (maxLength.HasValue)
                col.MaxLength = maxLength.Value;

            if (defaultValue != null)
                col.DefaultValue = defaultValue;

            if (readOnly.HasValue)
                col.ReadOnly = readOnly.Value;

            if (dateTimeMode.HasValue)
                col.DateTimeMode = dateTimeMode.Value;

            if (caption != null)
                col.Caption = caption;

            // SetOrdinal runs last because the column must already belong to the collection before
            // it can be moved.
            if (ordinal.HasValue)
                col.SetOrdinal(ordinal.Value);

            return col;
        }

        public static T? SetNullableValue<T>(this DataRow row, string columnName, T? value) where T : struct
        {
            if (row is null)
                throw new ArgumentNullException(nameof(row));

            // A missing value is stored as DBNull.Value, and the argument is returned unchanged so
            // the call can sit inside an expression.
            if (value.HasValue)
                row[columnName] = value.Value;
            else
                row[columnName] = DBNull.Value;

            return value;
        }

        [return: NotNullIfNotNull("value")]
        public static T SetNullableValue<T>(this DataRow row, string columnName, T value) where T : class
        {
            if (row is null)
                throw new ArgumentNullException(nameof(row));

            if (value is null)
                row[columnName] = DBNull.Value;
            else
                row[columnName] = value;

            return value;
        }
    }
}
