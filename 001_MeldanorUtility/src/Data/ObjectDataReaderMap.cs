/*
 * Holds the ordered column definitions for items of type T and answers lookups by name or ordinal,
 * typed value reads and the schema table. The constructor copies the columns and requires each
 * column's Ordinal to equal its list position, which lets an ordinal index the list directly. The
 * static class offers the entry point that starts a builder bound to a set of items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Meldanor.Utility.Data
{
	public static class ObjectDataReaderMap
	{
		public static ObjectDataReaderMapBuilderWithItems<T> New<T>(IEnumerable<T> items)
			=> new ObjectDataReaderMapBuilderWithItems<T>(items);

	}

	public class ObjectDataReaderMap<T> : IObjectDataReaderMap
	{
		private readonly List<ObjectColumn<T>> columns;
		private readonly Dictionary<string, int> nameOrdinalMap;

		private DataTable? schemaTable;

		public ObjectDataReaderMap(IEnumerable<ObjectColumn<T>> columns)
		{
			// ToList copies the input, so later changes to the caller's collection, such as
			// further builder calls, do not reach this map.
			this.columns = (columns ?? throw new ArgumentNullException(nameof(columns))).ToList();

			if (this.columns.Count == 0)
				throw new ArgumentException("Columns list cannot be empty.", nameof(columns));

			// Sanity check: Ordinal should always match it's relative index position
			for (var i = 0; i < this.columns.Count; ++i)
			{
				var col = this.columns[i];

				if (col is null)
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Column definition at index {0} must not be null.", i), nameof(columns));

				if (col.Ordinal != i)
					throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Column \"{0}\" definition's ordinal ({1}) does not match its index in the column list ({2}).", col.ColumnName, col.Ordinal, i), nameof(columns));
			}

			// ToDictionary throws ArgumentException on a duplicate column name, so names must be
			// unique; lookups use the default, case-sensitive string comparer.
			this.nameOrdinalMap =
				this.columns
				.ToDictionary(c => c.ColumnName, c => c.Ordinal);
		}

		public IReadOnlyList<ObjectColumn<T>> Columns => columns;
		IReadOnlyList<ObjectColumn> IObjectDataReaderMap.Columns => columns;

		public bool TryGetOrdinal(string columnName, out int ordinal)
			=> nameOrdinalMap.TryGetValue(columnName, out ordinal);

		public ObjectColumn<T> GetColumn(string columnName)
		{
			if (TryGetOrdinal(columnName, out var ordinal))
				return GetColumn(ordinal);
			else
				throw new ArgumentOutOfRangeException(nameof(columnName), columnName, "The column name does not exist.");
		}
		public ObjectColumn<T> GetColumn(int ordinal)
		{
			if (ordinal < 0)
				throw new ArgumentOutOfRangeException(nameof(ordinal), ordinal, "Ordinal value must be greater than or equal to zero.");

			if (ordinal >= this.columns.Count)
				throw new ArgumentOutOfRangeException(nameof(ordinal), ordinal, "Ordinal value exceeds the number of defined columns.");

			return columns[ordinal];
		}

		public TValue GetFieldValue<TValue>(T item, string columnName)
		{
			if (TryGetOrdinal(columnName, out var ordinal))
				return GetFieldValue<TValue>(item, ordinal);
			else
				throw new ArgumentOutOfRangeException(nameof(columnName), columnName, "The column name does not exist.");
		}
		/// <summary>
		/// The column must be declared with exactly TValue: a column built as int is not read by
		/// GetFieldValue&lt;long&gt;, and a column built from int? is read as int, throwing through
		/// that column when the value is empty.
		/// </summary>
		public TValue GetFieldValue<TValue>(T item, int ordinal)
		{
			if (ordinal < 0)
				throw new ArgumentOutOfRangeException(nameof(ordinal), ordinal, "Ordinal value must be greater than or equal to zero.");

			if (ordinal >= this.columns.Count)
				throw new ArgumentOutOfRangeException(nameof(ordinal), ordinal, "Ordinal value exceeds the number of defined columns.");

			ObjectColumn<T> oc = columns[ordinal];
			if (oc is ObjectColumn<T, TValue> tc)
				return tc.GetValue(item);
			else
				throw new InvalidOperationException(
					String.Format(CultureInfo.InvariantCulture,
					"The type of column {0} is {1}, but the GetFieldValue caller expected {2}.",
					ordinal, oc.ValueType.FullName, typeof(TValue).FullName
				)
			);
		}

		/// <summary>
		/// Built on the first call and reused on every later call; the column list cannot change
		/// after construction.
		/// </summary>
		public DataTable GetSchemaTable()
			=> schemaTable ?? (schemaTable = SchemaTableBuilder.CreateSchemaTable(this));
	}
}
