/*
 * Wraps an IDataReader as a DbDataReader: field access comes from the record base, while cursor
 * movement, schema, depth and closed state are passed straight to the wrapped reader. LeaveOpen
 * decides whether Close and Dispose also reach the wrapped reader.
 */
using System;
using System.Data;

namespace Meldanor.Utility.Data;

public abstract class BaseDataReaderDataReader : DataRecordDataReader
{
    protected BaseDataReaderDataReader(IDataReader dataReader, bool leaveOpen) : base(dataReader)
    {
        // The base constructor already throws for a null reader, with the parameter name
        // dataRecord, so this check never sees null.
        Subject = dataReader ?? throw new ArgumentNullException(nameof(dataReader));
        LeaveOpen = leaveOpen;
    }

    public IDataReader Subject { get; }

    public bool LeaveOpen { get; }

    public override abstract bool HasRows { get; }

    public override int Depth => Subject.Depth;

    public override bool IsClosed => Subject.IsClosed;

    public override int RecordsAffected => Subject.RecordsAffected;

    public override DataTable? GetSchemaTable() => Subject.GetSchemaTable();

    public override bool NextResult() => Subject.NextResult();

    public override bool Read() => Subject.Read();

    public override void Close()
    {
        if (!LeaveOpen) Subject.Close();
        base.Close();
    }

    protected override void Dispose(bool disposing)
    {
        // With LeaveOpen set, the wrapped reader is not disposed and its lifetime stays with
        // whoever owns it.
        if (disposing && !LeaveOpen) Subject.Dispose();
    }
}
