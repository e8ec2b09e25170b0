/*
 * Exposes any IDataRecord through the DbDataReader contract by forwarding every field getter, both
 * indexers, names and ordinals to the wrapped record. Cursor movement, HasRows, closed state and
 * disposal are left to subclasses. The reader can also be enumerated as DbDataRecord items, and
 * nested readers from GetData come back as DbDataReader results. Depth is fixed at construction
 * rather than read from the record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Meldanor.Utility.Data;

public abstract class DataRecordDataReader : DbDataReader, IEnumerable<DbDataRecord>
{
    public IDataRecord Subject { get; }

    protected DataRecordDataReader(IDataRecord dataRecord) : this(dataRecord, 0)
    {
    }

    /// <summary>
    /// Depth is stored as given; a subclass that wraps a live reader can override it to report the
    /// reader's current depth instead.
    /// </summary>
    protected DataRecordDataReader(IDataRecord dataRecord, int depth)
    {
        Depth = depth;
        Subject = dataRecord ?? throw new ArgumentNullException(nameof(dataRecord));
    }

    public override object this[int ordinal] => Subject[ordinal];

    public override object this[string name] => Subject[name];

    public override abstract bool HasRows { get; }

    public override abstract bool IsClosed { get; }

    public override abstract int RecordsAffected { get; }

    public abstract override bool NextResult();

    public abstract override bool Read();

    protected abstract override void Dispose(bool disposing);

    public override int FieldCount => Subject.FieldCount;

    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) =>
        Subject.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) =>
        Subject.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

    public override bool GetBoolean(int ordinal) => Subject.GetBoolean(ordinal);

    public override byte GetByte(int ordinal) => Subject.GetByte(ordinal);

    public override char GetChar(int ordinal) => Subject.GetChar(ordinal);

    public override string GetDataTypeName(int ordinal) => Subject.GetDataTypeName(ordinal);

    public override DateTime GetDateTime(int ordinal) => Subject.GetDateTime(ordinal);

    public override decimal GetDecimal(int ordinal) => Subject.GetDecimal(ordinal);

    public override double GetDouble(int ordinal) => Subject.GetDouble(ordinal);

    public override Type GetFieldType(int ordinal) => Subject.GetFieldType(ordinal);

    public override float GetFloat(int ordinal) => Subject.GetFloat(ordinal);

    public override Guid GetGuid(int ordinal) => Subject.GetGuid(ordinal);

    public override short GetInt16(int ordinal) => Subject.GetInt16(ordinal);

    public override int GetInt32(int ordinal) => Subject.GetInt32(ordinal);

    public override long GetInt64(int ordinal) => Subject.GetInt64(ordinal);

    public override string GetString(int ordinal) => Subject.GetString(ordinal);

    public override bool IsDBNull(int ordinal) => Subject.IsDBNull(ordinal);

    public override object GetValue(int ordinal) => Subject.GetValue(ordinal);

    public override string GetName(int ordinal) => Subject.GetName(ordinal);

    public override int GetOrdinal(string name)
    {
        return Subject.GetOrdinal(name);
    }

    public override int GetValues(object[] values) => Subject.GetValues(values);

    /// <summary>
    /// The library DbEnumerator drives this reader, so each step of a non-generic loop calls Read
    /// on this object.
    /// </summary>
    public override IEnumerator GetEnumerator() => new DbEnumerator(this);

    /// <summary>
    /// closeReader is false, so finishing a typed foreach leaves this reader open.
    /// </summary>
    IEnumerator<DbDataRecord> IEnumerable<DbDataRecord>.GetEnumerator() => new DbEnumerator2(this, false);

    protected override DbDataReader GetDbDataReader(int ordinal)
    {
        var result = Subject.GetData(ordinal);
        // A nested result that is already a DbDataReader is returned as is. Any other IDataReader
        // is wrapped with leaveOpen false and HasRows fixed to true, so disposing the wrapper
        // disposes the nested reader.
        if (result is DbDataReader realResult) return realResult;
        if (result is not null) return new DataReaderDataReader(result, false, true);
        // Reached only when the record returns null for the column.
        throw new NotSupportedException("GetDbDataReader is not supported.");
    }

    public override int Depth { get; }

    /// <summary>
    /// Adds the generic IEnumerator&lt;DbDataRecord&gt; face to DbEnumerator. Current casts the
    /// base item, and Dispose does nothing, so ending a loop does not close the reader.
    /// </summary>
    private sealed class DbEnumerator2(DbDataReader reader, bool closeReader)
        : DbEnumerator(reader, closeReader), IEnumerator<DbDataRecord>
    {
        DbDataRecord IEnumerator<DbDataRecord>.Current => (DbDataRecord)Current;

        public void Dispose() { }
    }
}
