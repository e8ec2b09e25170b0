/*
 * Abstract description of one column. The base class holds an ordinal, a name, a key flag and an
 * ObjectColumnType, all validated in the constructor. The generic subclass adds the hooks that
 * read that column's value, or test it for null, from an item of type T.
 */
using System;

namespace Meldanor.Utility.Data
{
    public abstract class ObjectColumn
    {
        public int Ordinal { get; }
        public string ColumnName { get; }
        public bool IsKeyColumn { get; }
        public ObjectColumnType ColumnType { get; }
        /// <summary>
        /// Nullability is not stored here; it is read from ColumnType on each access.
        /// </summary>
        public bool IsNullable => ColumnType.IsNullable;
        public abstract Type ValueType { get; }


        protected ObjectColumn(int ordinal, string columnName, ObjectColumnType type, bool isKeyColumn)
        {
            // Zero is a valid ordinal, and a name must contain at least one non-whitespace
            // character.
            if (ordinal < 0)
                throw new ArgumentOutOfRangeException(nameof(ordinal), $"Value cannot be less than zero.");

            if (columnName is null)
                throw new ArgumentNullException(nameof(columnName));

            if (string.IsNullOrWhiteSpace(columnName))
                throw new ArgumentException($"Value cannot be empty or whitespace.", nameof(columnName));

            Ordinal = ordinal;
            ColumnName = columnName;
            IsKeyColumn = isKeyColumn;
            ColumnType = type ?? throw new ArgumentNullException(nameof(type));
        }
    }

    public abstract class ObjectColumn<T> : ObjectColumn
    {
        protected ObjectColumn(int ordinal, string columnName, ObjectColumnType type, bool isKeyColumn)
            : base(ordinal, columnName, type, isKeyColumn)
        {
        }

        public abstract object GetValueAsObject(T item);

        public abstract bool ValueIsNull(T item);
    }
}
