/*
 * Defines typed columns that read one value of type TValue from an item of type T, along with the
 * null handling that a data reader map relies on. The abstract typed column turns a single
 * GetValue into the untyped ValueType, object and null queries that its base declares.
 * FuncObjectColumn supplies GetValue from a delegate, and NullableFuncObjectColumn unwraps a
 * Nullable result, throwing when it is empty. The two complex columns add a child map, so a value
 * or a sequence of values can be exposed as its own nested record or reader. All of them share
 * OnNullValue for the same error text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility.Data
{
	public abstract class ObjectColumn<T, TValue> : ObjectColumn<T>
	{
		/// <summary>
		/// Must return the column's value for the item; the null checks and the boxed value below
		/// are derived from it.
		/// </summary>
		public abstract TValue GetValue(T item);
		protected ObjectColumn(int ordinal, string columnName, ObjectColumnType type, bool isKeyColumn)
			: base(ordinal, columnName, type, isKeyColumn)
		{
		}
		public override Type ValueType => typeof(TValue);
		public override object? GetValueAsObject(T item)
			=> GetValue(item);
		/// <summary>
		/// Reads the value once and reports false for null or DBNull, so a caller does not need a
		/// second GetValue call.
		/// </summary>
		protected virtual bool TryGetValue(T item, [MaybeNullWhen(false)] out TValue value)
		{
			value = GetValue(item);
			return !ValueIsNull(value);
		}
		public override bool ValueIsNull(T item)
			=> ValueIsNull(GetValue(item));
		/// <summary>
		/// Treats both a CLR null and DBNull.Value as null; for a non-nullable value type TValue,
		/// neither test can succeed, so the result is false.
		/// </summary>
		protected static bool ValueIsNull(TValue value)
		{
			if (value is null)
				return true;
			if (value is DBNull)
				return true;
			return false;
		}
		/// <summary>
		/// Builds the exception but does not throw it; callers write throw OnNullValue(), and the
		/// message names the item type, column name, ordinal and value type.
		/// </summary>
		protected InvalidOperationException OnNullValue()
		{
			return new InvalidOperationException(
				"The current {0} item has a null value in the \"{1}\" column (ordinal {2}, column type: {3}).".Fmt(
				typeof(T).FullName, ColumnName, Ordinal, typeof(TValue).Name
				)
			);
		}
	}
	public class FuncObjectColumn<T, TValue> : ObjectColumn<T, TValue>
	{
		private readonly Func<T, TValue> func;
		public FuncObjectColumn(int ordinal, string columnName, ObjectColumnType type, bool isKeyColumn, Func<T, TValue> getValue)
			: base(ordinal, columnName, type, isKeyColumn)
		{
			this.func = getValue ?? throw new ArgumentNullException(nameof(getValue));
		}
		public override TValue GetValue(T item)
			=> func(item);
	}
	/// <summary>
	/// Wraps a delegate returning TValue? but is typed by the underlying struct, so an int?
	/// delegate yields a column read as int; the constructor requires a nullable column type.
	/// </summary>
	public class NullableFuncObjectColumn<T, TValue> : ObjectColumn<T, TValue> where TValue : struct
	{
		private readonly Func<T, TValue?> func;
		public NullableFuncObjectColumn(int ordinal, string columnName, ObjectColumnType type, bool isKeyColumn, Func<T, TValue?> getNullableValue)
			: base(ordinal, columnName, type, isKeyColumn)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));

			if (!type.IsNullable)
				throw new ArgumentException("ObjectColumnType.IsNullable must be true when using NullableFuncObjectColumn.");

			this.func = getNullableValue ?? throw new ArgumentNullException(nameof(getNullableValue));
		}
		/// <summary>
		/// An empty result is an error here because TValue cannot hold it; callers that accept null
		/// should check ValueIsNull first.
		/// </summary>
		public override TValue GetValue(T item)
		{
			var value = func(item);
			if (value.HasValue)
				return value.Value;
			else
				throw OnNullValue();
		}
		/// <summary>
		/// Overridden to read HasValue directly, because calling GetValue would throw for an empty
		/// value.
		/// </summary>
		public override bool ValueIsNull(T item)
		{
			var value = func(item);
			return !value.HasValue;
		}
		protected override bool TryGetValue(T item, [MaybeNullWhen(false)] out TValue value)
		{
			var nullableValue = func(item);
			value = nullableValue.GetValueOrDefault();
			return nullableValue.HasValue;
		}
		/// <summary>
		/// Boxing an empty Nullable yields null, so an absent value comes out as null rather than
		/// as an exception.
		/// </summary>
		public override object? GetValueAsObject(T item) => func(item);
	}
	public class ComplexScalarFuncObjectColumn<T, TValue> : FuncObjectColumn<T, TValue>
	{
		public ObjectDataReaderMap<TValue> ChildObjectDataReaderMap { get; }
		/// <summary>
		/// Rejects a null value before wrapping it, then exposes the single child object as a
		/// record laid out by the child map.
		/// </summary>
		public ObjectDataRecord<TValue> CreateChildObjectDataRecord(T item)
		{
			if (ValueIsNull(item))
				throw OnNullValue();

			var singleItem = GetValue(item);
			ObjectDataRecord<TValue> dataRecord = new SingleObjectDataRecord<TValue>(ChildObjectDataReaderMap, singleItem);

			return dataRecord;
		}
		/// <summary>
		/// Works the same way as CreateChildObjectDataRecord but yields a reader over a one-item
		/// sequence.
		/// </summary>
		public ObjectDataReader<TValue> CreateChildObjectDataReader(T item)
		{
			if (ValueIsNull(item))
				throw OnNullValue();

			var singleItem = GetValue(item);
			ObjectDataReader<TValue> dataReader = new ObjectDataReader<TValue>(
				ChildObjectDataReaderMap,
				Enumerable2.Single(singleItem)
			);

			return dataReader;
		}
		public ComplexScalarFuncObjectColumn(int ordinal, string columnName, ObjectColumnType type, bool isKeyColumn, ObjectDataReaderMap<TValue> map, Func<T, TValue> getValue)
			: base(ordinal, columnName, type, isKeyColumn, getValue)
			=> ChildObjectDataReaderMap = map ?? throw new ArgumentNullException(nameof(map));
	}
	public class ComplexCollectionFuncObjectColumn<T, TValue> : FuncObjectColumn<T, System.Collections.Generic.IEnumerable<TValue>>
	{
		public ObjectDataReaderMap<TValue> ChildObjectDataReaderMap { get; }
		/// <summary>
		/// A null sequence throws here; an empty sequence is passed to the reader unchanged.
		/// </summary>
		public ObjectDataReader<TValue> CreateChildObjectDataReader(T item)
		{
			if (ValueIsNull(item))
				throw OnNullValue();

			var childItems = GetValue(item);
			return new ObjectDataReader<TValue>(ChildObjectDataReaderMap, childItems);
		}
		public ComplexCollectionFuncObjectColumn(int ordinal, string columnName, ObjectColumnType type, bool isKeyColumn, ObjectDataReaderMap<TValue> map, Func<T, System.Collections.Generic.IEnumerable<TValue>> getValues)
			: base(ordinal, columnName, type, isKeyColumn, getValues)
			=> ChildObjectDataReaderMap = map ?? throw new ArgumentNullException(nameof(map));
	}
}
