/*
 * Collects column definitions for items of type T through chained calls and turns them into an
 * ObjectDataReaderMap or a reader. The TBuilder parameter and the Self property let each call
 * return the concrete builder type, so a chain keeps access to members of the derived builder,
 * such as the parameterless CreateReader. Every add method validates its arguments, then assigns
 * the next ordinal from the current column count, which is exactly the position rule the map's
 * constructor checks. The overloads pick the column class: plain struct delegates get
 * FuncObjectColumn, Nullable delegates get NullableFuncObjectColumn, and the complex overloads
 * attach a child map.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.Data
{
	public abstract class BaseObjectDataReaderMapBuilder<T, TBuilder>
		where TBuilder : BaseObjectDataReaderMapBuilder<T, TBuilder>
	{
		/// <summary>
		/// Each derived builder implements this as itself, so the fluent methods can return the
		/// derived type.
		/// </summary>
		protected abstract TBuilder Self { get; }

		private readonly List<ObjectColumn<T>> columns = new List<ObjectColumn<T>>();

		protected BaseObjectDataReaderMapBuilder() { }

		/// <summary>
		/// Adds a column whose value is a single nested object, read through the child map.
		/// </summary>
		public TBuilder ComplexColumn<TValue>(string columnName, ObjectColumnType type, bool isKeyColumn, ObjectDataReaderMap<TValue> map, Func<T, TValue> getScalarObjectValue)
		{
			// A blank or whitespace name is reported as ArgumentNullException, not as
			// ArgumentException.
			if (String.IsNullOrWhiteSpace(columnName))
				throw new ArgumentNullException(nameof(columnName));

			if (map == null)
				throw new ArgumentNullException(nameof(map));

			if (type == null)
				throw new ArgumentNullException(nameof(type));

			if (getScalarObjectValue == null)
				throw new ArgumentNullException(nameof(getScalarObjectValue));

			// Using columns.Count as the ordinal gives 0 for the first column, 1 for the second
			// and so on, matching the map's index check.
			ObjectColumn<T, TValue> col = new ComplexScalarFuncObjectColumn<T, TValue>(columns.Count, columnName, type, isKeyColumn, map, getScalarObjectValue);
			columns.Add(col);

			return Self;
		}
		/// <summary>
		/// Adds a column whose value is a sequence of nested objects, each read through the child
		/// map.
		/// </summary>
		public TBuilder ComplexColumn<TValue>(string columnName, ObjectColumnType type, bool isKeyColumn, ObjectDataReaderMap<TValue> map, Func<T, IEnumerable<TValue>> getObjectCollectionValue)
		{
			if (String.IsNullOrWhiteSpace(columnName))
				throw new ArgumentNullException(nameof(columnName));

			if (map == null)
				throw new ArgumentNullException(nameof(map));

			if (type == null)
				throw new ArgumentNullException(nameof(type));

			if (getObjectCollectionValue == null)
				throw new ArgumentNullException(nameof(getObjectCollectionValue));

			ObjectColumn<T, IEnumerable<TValue>> col = new ComplexCollectionFuncObjectColumn<T, TValue>(columns.Count, columnName, type, isKeyColumn, map, getObjectCollectionValue);
			columns.Add(col);

			return Self;
		}


		/// <summary>
		/// Both shortcuts use the unbounded Unicode text types and never mark the column as a key;
		/// they differ only in the type's nullable flag.
		/// </summary>
		public TBuilder NullableTextColumn(string columnName, Func<T, string?> getNullableStringValue)
			=> TextColumn(columnName, ObjectColumnType.TextObjectColumnType.NullNVarCharMax, false, getNullableStringValue);

		public TBuilder NonNullTextColumn(string columnName, Func<T, string> getStringValue)
			=> TextColumn(columnName, ObjectColumnType.TextObjectColumnType.NVarCharMax, false, getStringValue);

		[Obsolete("Prefer NullableTextColumn and/or NonNullTextColumn for better #nullable safety.")]
		public TBuilder TextColumn(string columnName, bool isNullable, Func<T, string> getStringValue)
		{
			var type = isNullable ? ObjectColumnType.TextObjectColumnType.NullNVarCharMax : ObjectColumnType.TextObjectColumnType.NVarCharMax;

			return TextColumn(columnName, type, false, getStringValue);
		}

		/// <summary>
		/// Text values are stored as a FuncObjectColumn of string?, so a null string comes back
		/// from GetValue as null rather than as an exception, whatever the type's IsNullable says.
		/// </summary>
		public TBuilder TextColumn(string columnName, ObjectColumnType.TextObjectColumnType type, bool isKeyColumn, Func<T, string?> getStringValue)
		{
			if (String.IsNullOrWhiteSpace(columnName))
				throw new ArgumentNullException(nameof(columnName));

			if (type is null)
				throw new ArgumentNullException(nameof(type));

			if (getStringValue == null)
				throw new ArgumentNullException(nameof(getStringValue));

			ObjectColumn<T, string?> col = new FuncObjectColumn<T, string?>(columns.Count, columnName, type, isKeyColumn, getStringValue);
			this.columns.Add(col);

			return Self;
		}

		/// <summary>
		/// Shortcut for a non-nullable value type; it uses the shared NotNullable simple type and
		/// no key flag.
		/// </summary>
		public TBuilder Column<TValue>(string columnName, Func<T, TValue> getValue) where TValue : struct
			=> Column(columnName, ObjectColumnType.SimpleObjectColumnType.NotNullable, false, getValue);

		public TBuilder Column<TValue>(string columnName, ObjectColumnType type, Func<T, TValue> getValue) where TValue : struct
			=> Column(columnName, type, false, getValue);

		public TBuilder Column<TValue>(string columnName, ObjectColumnType type, bool isKeyColumn, Func<T, TValue> getValue) where TValue : struct
		{
			if (String.IsNullOrWhiteSpace(columnName))
				throw new ArgumentNullException(nameof(columnName));

			if (type is null)
				throw new ArgumentNullException(nameof(type));

			if (getValue is null)
				throw new ArgumentNullException(nameof(getValue));

			ObjectColumn<T, TValue> col = new FuncObjectColumn<T, TValue>(columns.Count, columnName, type, isKeyColumn, getValue);
			this.columns.Add(col);

			return Self;
		}

		/// <summary>
		/// The date shortcuts choose only the column type; the delegate still returns a DateTime or
		/// DateTimeOffset and goes through the struct Column overload.
		/// </summary>
		public TBuilder DateColumn(string columnName, Func<T, DateTime> getValue)
			=> Column(columnName, ObjectColumnType.DateOnlyObjectColumnType.NotNullable, false, getValue);

		public TBuilder DateTimeColumn(string columnName, Func<T, DateTime> getValue)
			=> Column(columnName, ObjectColumnType.DateTimeObjectColumnType.NotNullable7, false, getValue);

		public TBuilder DateTimeOffsetColumn(string columnName, Func<T, DateTimeOffset> getValue)
			=> Column(columnName, ObjectColumnType.DateTimeObjectColumnType.NotNullable7, false, getValue);

		/// <summary>
		/// Shortcut for a Nullable delegate; it uses the shared Nullable simple type, which
		/// NullableFuncObjectColumn requires, and no key flag.
		/// </summary>
		public TBuilder Column<TValue>(string columnName, Func<T, TValue?> getNullableValue) where TValue : struct
			=> Column(columnName, ObjectColumnType.SimpleObjectColumnType.Nullable, false, getNullableValue);

		public TBuilder Column<TValue>(string columnName, ObjectColumnType type, Func<T, TValue?> getNullableValue) where TValue : struct
			=> Column(columnName, type, false, getNullableValue);

		/// <summary>
		/// Passing a type whose IsNullable is false makes the NullableFuncObjectColumn constructor
		/// throw ArgumentException.
		/// </summary>
		public TBuilder Column<TValue>(string columnName, ObjectColumnType type, bool isKeyColumn, Func<T, TValue?> getNullableValue) where TValue : struct
		{
			if (String.IsNullOrWhiteSpace(columnName))
				throw new ArgumentNullException(nameof(columnName));

			if (type is null)
				throw new ArgumentNullException(nameof(type));

			if (getNullableValue is null)
				throw new ArgumentNullException(nameof(getNullableValue));

			ObjectColumn<T, TValue> col = new NullableFuncObjectColumn<T, TValue>(this.columns.Count, columnName, type, isKeyColumn, getNullableValue);
			columns.Add(col);

			return Self;
		}

		public TBuilder DateColumn(string columnName, Func<T, DateTime?> getValue)
			=> Column(columnName, ObjectColumnType.DateOnlyObjectColumnType.Nullable, false, getValue);

		public TBuilder DateTimeColumn(string columnName, Func<T, DateTime?> getValue)
			=> Column(columnName, ObjectColumnType.DateTimeObjectColumnType.Nullable7, false, getValue);

		public TBuilder DateTimeOffsetColumn(string columnName, Func<T, DateTimeOffset?> getValue)
			=> Column(columnName, ObjectColumnType.DateTimeObjectColumnType.Nullable7, false, getValue);

		/// <summary>
		/// Each call builds a new map from the columns added so far; because the map copies the
		/// list, later additions do not alter maps already made.
		/// </summary>
		public ObjectDataReaderMap<T> CreateMap()
			=> new ObjectDataReaderMap<T>(columns);

		/// <summary>
		/// Builds a fresh map for each reader, so two readers from one builder do not share a map
		/// instance or its cached schema table.
		/// </summary>
		protected ObjectDataReader<T> CreateReader(IEnumerable<T> items)
		{
			if (items is null)
				throw new ArgumentNullException(nameof(items));

			return new ObjectDataReader<T>(CreateMap(), items);
		}
	}

	public class ObjectDataReaderMapBuilder<T> : BaseObjectDataReaderMapBuilder<T, ObjectDataReaderMapBuilder<T>>
	{
		protected override ObjectDataReaderMapBuilder<T> Self => this;

		/// <summary>
		/// Makes the reader factory public here, since the base version is protected.
		/// </summary>
		public ObjectDataReader<T> CreateReader(IEnumerable<T> items)
			=> base.CreateReader(items);
	}

	public class ObjectDataReaderMapBuilderWithItems<T> : BaseObjectDataReaderMapBuilder<T, ObjectDataReaderMapBuilderWithItems<T>>
	{
		/// <summary>
		/// Captured when the builder is created and passed to the reader once CreateReader runs,
		/// after the columns are defined.
		/// </summary>
		private readonly IEnumerable<T> items;

		protected override ObjectDataReaderMapBuilderWithItems<T> Self => this;

		internal ObjectDataReaderMapBuilderWithItems(IEnumerable<T> items)
		{
			this.items = items ?? throw new ArgumentNullException(nameof(items));
		}

		public ObjectDataReader<T> CreateReader()
			=> CreateReader(items);
	}
}
