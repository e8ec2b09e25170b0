/*
 * Adds a HasRows answer to the wrapping reader. The answer comes from a fixed flag, a
 * parameterless callback or a callback given the wrapped reader, and the first two constructors
 * funnel into the third.
 */
using System;
using System.Data;

namespace Meldanor.Utility.Data;

public class DataReaderDataReader : BaseDataReaderDataReader
{
    private readonly Func<IDataReader, bool> getHasRows;

    public DataReaderDataReader(IDataReader dataReader, bool leaveOpen, bool hasRows)
        : this(dataReader, leaveOpen, (IDataReader idr) => hasRows)
    {
    }

    public DataReaderDataReader(IDataReader dataReader, bool leaveOpen, Func<bool> getHasRows)
        : this(dataReader, leaveOpen, (IDataReader idr) => getHasRows())
    {
    }

    public DataReaderDataReader(IDataReader dataReader, bool leaveOpen, Func<IDataReader, bool> getHasRows)
        : base(dataReader, leaveOpen)
    {
        this.getHasRows = getHasRows ?? throw new ArgumentNullException(nameof(getHasRows));
    }

    /// <summary>
    /// The callback runs on every access, so a fixed flag never changes while a callback can follow
    /// the reader's state.
    /// </summary>
    public override bool HasRows => getHasRows(Subject);
}
