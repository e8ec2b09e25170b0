/*
 * Forwards the DbDataReader members the record-based base does not cover to the wrapped
 * DbDataReader. These include async reads, streams, text readers, generic field access and
 * provider-specific values. Subclasses can override single members while the rest pass through.
 * Cursor movement and closing come from the base, which honors leaveOpen.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility.Data;

/// <summary>
/// A class to make <see cref="DbDataReader"/> more composable.
/// </summary>
public class ProxyDbDataReader(DbDataReader dbDataReader,bool leaveOpen) : BaseDataReaderDataReader(dbDataReader, leaveOpen)
{
    /// <summary>
    /// Redeclares Subject with the DbDataReader type so the members below can call
    /// DbDataReader-only methods. It refers to the same object as the base Subject.
    /// </summary>
    public DbDataReader Subject { get; } = dbDataReader ?? throw new ArgumentNullException(nameof(dbDataReader));

    public override int FieldCount => Subject.FieldCount;

    public override bool HasRows => Subject.HasRows;

    /// <summary>
    /// Enumeration comes from the wrapped reader, not from this proxy, so a Read overridden on this
    /// class is not used by foreach.
    /// </summary>
    public override System.Collections.IEnumerator GetEnumerator() => Subject.GetEnumerator();

    public override Stream GetStream(int ordinal) => Subject.GetStream(ordinal);

    public override TextReader GetTextReader(int ordinal) => Subject.GetTextReader(ordinal);

    public override int GetValues(object[] values) => Subject.GetValues(values);

    public override int GetOrdinal(string name) => Subject.GetOrdinal(name);
    
    protected override void Dispose(bool disposing)
    {
        // Only the base disposal runs, which disposes the wrapped reader unless leaveOpen is set.
        base.Dispose(disposing);
    }

    protected override DbDataReader GetDbDataReader(int ordinal) => Subject.GetData(ordinal);

    public override T GetFieldValue<T>(int ordinal) => Subject.GetFieldValue<T>(ordinal);

    public override Task<T> GetFieldValueAsync<T>(int ordinal, CancellationToken cancellationToken) => Subject.GetFieldValueAsync<T>(ordinal, cancellationToken);

    public override Type GetProviderSpecificFieldType(int ordinal) => Subject.GetProviderSpecificFieldType(ordinal);

    public override object GetProviderSpecificValue(int ordinal) => Subject.GetProviderSpecificValue(ordinal);

    public override int GetProviderSpecificValues(object[] values) => Subject.GetProviderSpecificValues(values);

    public override Task<bool> IsDBNullAsync(int ordinal, CancellationToken cancellationToken) => Subject.IsDBNullAsync(ordinal, cancellationToken);

    public override Task<bool> NextResultAsync(CancellationToken cancellationToken) => Subject.NextResultAsync(cancellationToken);

    public override Task<bool> ReadAsync(CancellationToken cancellationToken) => Subject.ReadAsync(cancellationToken);

    public override int VisibleFieldCount => Subject.VisibleFieldCount;

    /// <summary>
    /// Equality, hashing and text all come from the wrapped reader.
    /// </summary>
    public override bool Equals(object obj) => Subject.Equals(obj);

    public override int GetHashCode() => Subject.GetHashCode();
    public override object InitializeLifetimeService() => Subject.InitializeLifetimeService();

    public override string ToString() => Subject.ToString();
}
