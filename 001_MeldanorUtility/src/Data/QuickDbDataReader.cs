/*
 * Opens a connection, runs a command and hands back a reader that owns all three objects, so
 * disposing the reader also disposes the command and connection. The static helpers build the
 * connection and command, open and execute asynchronously, and on failure dispose whatever was
 * created before rethrowing. A factory lets callers return a subclass. The generic reader class
 * forwards everything to the provider reader, counts result sets, and can read DateTimeOffset and
 * TimeSpan values through optional delegates.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility.Data;

public static class QuickDbDataReader
{
    /// <summary>
    /// Builds the connection and command without opening either; on success the caller owns both.
    /// </summary>
    private static (TConnection, TCommand) SafeCreate<TConnection, TCommand, TDataReader>(string connectionString, string commandText, Action<TCommand>? configure = null)
    where TConnection : DbConnection, new()
    where TCommand : DbCommand
    where TDataReader : DbDataReader
    {
        // ArgEx.IsInvalid decides which strings are rejected and supplies the exception that is
        // thrown.
        if (ArgEx.IsInvalid(connectionString, nameof(connectionString), out var ex1)) throw ex1;
        if (ArgEx.IsInvalid(commandText, nameof(commandText), out var ex2)) throw ex2;

        var conn = new TConnection();
        try
        {
            // If the provider rejects the connection string, the new connection is disposed before
            // the exception propagates.
            conn.ConnectionString = connectionString;
        }
        catch
        {
            conn.Dispose();
            throw;
        }
        try
        {
            // The cast throws if the provider's command is not a TCommand, and the outer catch
            // then disposes the connection.
            var cmd = (TCommand)conn.CreateCommand();
            try
            {
                cmd.CommandText = commandText;
                // configure runs after CommandText is set, so it can add parameters or change
                // settings. If it throws, both the command and the connection are disposed.
                configure?.Invoke(cmd);
                return (conn, cmd);
            }
            catch
            {
                cmd.Dispose();
                throw;
            }
        }
        catch
        {
            conn.Dispose();
            throw;
        }
    }

    public static Task<QuickDbDataReader<TConnection, TCommand, TDataReader>> CreateConnectExecuteAsync<TConnection, TCommand, TDataReader>(
        string connectionString,
        string commandText,
        Action<TCommand>? configure = null,
        CancellationToken cancellationToken = default
    )
    where TConnection : DbConnection, new()
    where TCommand : DbCommand
    where TDataReader : DbDataReader
    => CreateConnectExecuteAsync<TConnection, TCommand, TDataReader, QuickDbDataReader<TConnection, TCommand, TDataReader>>(
        connectionString,
        commandText,
        (TConnection c, TCommand cmd, TDataReader rdr) => new(c, cmd, rdr),
        configure,
        cancellationToken
    );

    public static async Task<TQuickDataReader> CreateConnectExecuteAsync<TConnection, TCommand, TDataReader, TQuickDataReader>(
        string connectionString,
        string commandText,
        Func<TConnection, TCommand, TDataReader, TQuickDataReader> factory,
        Action<TCommand>? configure = null,
        CancellationToken cancellationToken = default
    )
    where TConnection : DbConnection, new()
    where TCommand : DbCommand
    where TDataReader : DbDataReader
    where TQuickDataReader : QuickDbDataReader<TConnection, TCommand, TDataReader>
    {
        if (ArgEx.IsInvalid(connectionString, nameof(connectionString), out var ex1)) throw ex1;
        if (ArgEx.IsInvalid(commandText, nameof(commandText), out var ex2)) throw ex2;
        // The factory is checked before SafeCreate, so a null factory fails before any connection
        // exists.
        if (factory is null) throw new ArgumentNullException(nameof(factory));

        (var connection, var command) = SafeCreate<TConnection, TCommand, TDataReader>(connectionString, commandText, configure);

        try
        {
            await connection.OpenAsync(cancellationToken).ConfigureAwait(false);
            var rdr = await command.ExecuteReaderAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                // If the reader is not a TDataReader, this cast throws. The reader is then
                // disposed, and the outer catch disposes the command and connection.
                var dataReader = (TDataReader)rdr;
                // On success the connection, command and reader all pass to the returned object,
                // and nothing here disposes them.
                return factory(connection, command, dataReader);
            }
            catch
            {
                rdr.Dispose();
                throw;
            }
        }
        catch
        {
            // Reached when opening, executing or the factory fails, including on cancellation.
            // Objects are disposed in reverse order of creation.
            command.Dispose();
            connection.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Overload for System.Data.SqlClient that passes no DateTimeOffset or TimeSpan delegates, so
    /// those getters throw NotSupportedException.
    /// </summary>
    public static async Task<QuickDbDataReader<SqlConnection, SqlCommand, SqlDataReader>> CreateConnectExecuteAsync(
        string connectionString,
        string commandText,
        Action<SqlCommand>? configure = null,
        CancellationToken cancellationToken = default)
        => await CreateConnectExecuteAsync<SqlConnection, SqlCommand, SqlDataReader>(connectionString, commandText, configure, cancellationToken)
            .ConfigureAwait(false);
}

/// <summary>
/// Passing leaveOpen false to the proxy makes disposing this object dispose the provider reader.
/// </summary>
public class QuickDbDataReader<TConnection, TCommand, TDataReader>(
    TConnection c,
    TCommand cmd,
    TDataReader rdr,
    Func<TDataReader, int, DateTimeOffset>? getDateTimeOffset = null,
    Func<TDataReader, int, TimeSpan>? getTimeSpan = null) : ProxyDbDataReader(rdr,false)
 where TConnection : DbConnection
 where TCommand : DbCommand
 where TDataReader : DbDataReader
{
    private readonly TConnection connection = c ?? throw new ArgumentNullException(nameof(c));
    private readonly TCommand command = cmd ?? throw new ArgumentNullException(nameof(cmd));
    private readonly TDataReader dataReader = rdr ?? throw new ArgumentNullException(nameof(rdr));
    private readonly Func<TDataReader, int, DateTimeOffset>? getDateTimeOffsetImpl = getDateTimeOffset;
    private readonly Func<TDataReader, int, TimeSpan>? getTimeSpanImpl = getTimeSpan;

    protected override void Dispose(bool disposing)
    {
        try
        {
            // The reader is disposed first, and the finally still disposes the command and
            // connection if that throws.
            base.Dispose(disposing);
        }
        finally
        {
            command.Dispose();
            connection.Dispose();
        }
    }

    /// <summary>
    /// Lets the wrapper be used where the provider reader type is expected; a null wrapper converts
    /// to null.
    /// </summary>
    [return: System.Diagnostics.CodeAnalysis.NotNullIfNotNull(nameof(self))]
    public static implicit operator TDataReader?(QuickDbDataReader<TConnection, TCommand, TDataReader> self)
        => self is null ? default
        : self.Subject;

    /// <summary>
    /// Shadows the DbDataReader-typed Subject with the exact provider type; it is the same object.
    /// </summary>
    protected new TDataReader Subject { get => dataReader; }

    public TDataReader DataReader { get => dataReader; }

    /// <summary>
    /// Starts at 0 and rises by one after each NextResult or NextResultAsync call, whether the call
    /// returned true or false or threw.
    /// </summary>
    public int ResultSetIndex { get; private set; }

    /// <summary>
    /// Each method increments ResultSetIndex and clears its own flag only when the other method's
    /// flag is not set.
    /// </summary>
    private bool isInGetNextResult, isInGetNextResultAsync;

    public override bool NextResult()
    {
        isInGetNextResult = true;
        try
        {
            return base.NextResult();
        }
        finally
        {
            if (!isInGetNextResultAsync)
            {
                this.ResultSetIndex++;
                isInGetNextResult = false;
            }
        }
    }

    public override async Task<bool> NextResultAsync(CancellationToken cancellationToken)
    {
        isInGetNextResultAsync = true;
        try
        {
            return await base.NextResultAsync(cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            if (!isInGetNextResult)
            {
                this.ResultSetIndex++;
                isInGetNextResultAsync = false;
            }
        }
    }

    public virtual DateTimeOffset GetDateTimeOffset(int ordinal)
    {
        // Reads through the delegate given at construction; without one, it throws
        // NotSupportedException naming the closed generic type.
        if (getDateTimeOffsetImpl != null) return getDateTimeOffsetImpl(dataReader, ordinal);
        throw new NotSupportedException("This " + GetSelfTypeName() + " does not support GetDateTimeOffset.");
    }

    public virtual TimeSpan GetTimeSpan(int ordinal)
    {
        if (getTimeSpanImpl != null) return getTimeSpanImpl(dataReader, ordinal);
        throw new NotSupportedException("This " + GetSelfTypeName() + " does not support GetTimeSpan.");
    }    

    /// <summary>
    /// Fills the three short type-argument names into the placeholder pattern through FmtInv.
    /// </summary>
    private static string GetSelfTypeName()
        => "QuickDbDataReader" 
        + "<{0},{1},{2}>"
        .FmtInv(typeof(TConnection).Name, typeof(TCommand).Name, typeof(TDataReader).Name);
}
