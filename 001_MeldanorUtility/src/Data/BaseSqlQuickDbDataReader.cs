/*
 * Makes GetDateTimeOffset and GetTimeSpan abstract again for SQL subclasses. Its constructor
 * passes no conversion delegates to the base, so each concrete subclass must implement both
 * getters itself.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

namespace Meldanor.Utility.Data;

public abstract class BaseSqlQuickDbDataReader<TConnection, TCommand, TDataReader> : QuickDbDataReader<TConnection, TCommand, TDataReader>
 where TConnection : DbConnection
 where TCommand : DbCommand
 where TDataReader : DbDataReader
{
    protected BaseSqlQuickDbDataReader(TConnection c, TCommand cmd, TDataReader rdr) : base(c, cmd, rdr)
    {
    }

    public override abstract DateTimeOffset GetDateTimeOffset(int ordinal);
    public override abstract TimeSpan GetTimeSpan(int ordinal);
}
