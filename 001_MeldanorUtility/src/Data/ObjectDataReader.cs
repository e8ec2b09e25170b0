using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Meldanor.Utility.Data
{
    /// <summary>
    /// A data reader that iterates over an object data and maps attribute-marked property values
    /// onto ordinal columns.
    /// </summary>
    /// <typeparam name="T">The iterable item type.</typeparam>
    public class ObjectDataReader<T> : ObjectDataRecord<T>, IDataReader
    {
        private readonly IEnumerable<T> items;
        private readonly IEnumerator<T> iter;

        private bool suppressNextMoveNext;

        /// <summary>
        /// Constructs a new <see cref="ObjectDataReader{T}"/>.
        /// </summary>
        /// <param name="map">The mapping to use when mapping the members.</param>
        /// <param name="items">The items to iterator over.</param>
        public ObjectDataReader(ObjectDataReaderMap<T> map, IEnumerable<T> items)
            : base(map)
        {
            this.items = items ?? throw new ArgumentNullException(nameof(items));

            this.iter = items.GetEnumerator();

            if (items is IReadOnlyCollection<T> roc)
            {
                RowCount = roc.Count;
                HasRows = roc.Count > 0;
            }
            else if (items is ICollection<T> collection)
            {
                RowCount = collection.Count;
                HasRows = collection.Count > 0;
            }
            else
            {
                RowCount = null;
                // Pre-fetch one row to determine if there are rows.
                if (this.iter.MoveNext())
                {
                    HasRows = true;
                    suppressNextMoveNext = true;
                }
                else
                    HasRows = false;
            }
        }

        #region IDataReader

        /// <inheritdoc/>
        public bool IsClosed { get; private set; }

        /// <inheritdoc/>
        public int Depth => 0;

        /// <inheritdoc/>
        public int RecordsAffected => 0;

        /// <summary>
        /// Gets the number of rows.
        /// </summary>
        public int? RowCount { get; private set; }

        /// <summary>
        /// Gets the number of rows read.
        /// </summary>
        public int RowsRead { get; private set; }

        /// <summary>
        /// Gets the indicator indicating whether there are rows.
        /// </summary>
        public bool HasRows { get; private set; }

        /// <inheritdoc/>
        public override T CurrentItem => iter.Current;

        /// <inheritdoc/>
        public DataTable GetSchemaTable() => Map.GetSchemaTable();

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool NextResult() => false;

        /// <summary>
        /// Advances the underlying enumerator.
        /// </summary>
        protected virtual bool ReadImpl()
        {
            if (suppressNextMoveNext)
            {
                suppressNextMoveNext = false;
                return true;
            }
            else
                return iter.MoveNext();
        }

        /// <inheritdoc/>
        public bool Read()
        {
            bool next = ReadImpl();
            if (next)
                RowsRead++;

            return next;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose implementation.
        /// </summary>
        /// <param name="disposing"><c>true</c> indicates disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                iter.Dispose();
            }

            IsClosed = true;
        }

        /// <inheritdoc/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Do not call this method. Use Dispose instead.")]
        public void Close() => Dispose();

        #endregion
    }
}
