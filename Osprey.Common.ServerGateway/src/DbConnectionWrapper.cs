/*
 * Wraps a SQLite connection created when the wrapper is constructed and forwards each
 * IDbConnection member to it unchanged. Its connection string comes from a lookup. Callers open it
 * through Open and end its life with CloseAndDispose, because Dispose does nothing.
 */
using System;
using System.Data;
using MeterDbAccess;

/// <summary>
/// Wraps a SQLite connection so that disposing the wrapper leaves the
/// underlying connection alone; it is released by CloseAndDispose.
/// </summary>
internal sealed class DbConnectionWrapper : IDbConnection, IDisposable
{
    /// <summary>
    /// Set only by CloseAndDispose; a later call skips Close but still disposes the connection
    /// again.
    /// </summary>
    private bool _disposed;

    public IDbConnection Connection = DbAccess.GetNewSqliteConnection(ObfuscatedStrings.LookupString(-980082461));

    public DbConnectionWrapper()
    {
    }

    public void Open()
    {
        // A connection that is already open is left alone, so repeated Open calls do not reach the
        // connection's Open.
        if (Connection.State != ConnectionState.Open)
        {
            Connection.Open();
        }
    }

    public void CloseAndDispose(bool disposing)
    {
        try
        {
            if (!_disposed)
            {
                Connection.Close();
            }
        }
        finally
        {
            // This runs in finally so the connection is disposed and the flag set even when Close
            // throws.
            Connection.Dispose();
            _disposed = true;
        }
    }

    /// <summary>
    /// A using block over the wrapper therefore leaves the connection open.
    /// </summary>
    public void Dispose()
    {
    }

    public IDbTransaction BeginTransaction()
    {
        return Connection.BeginTransaction();
    }

    public IDbTransaction BeginTransaction(IsolationLevel isolationLevel)
    {
        return Connection.BeginTransaction(isolationLevel);
    }

    public void Close()
    {
        Connection.Close();
    }

    public void ChangeDatabase(string databaseName)
    {
        Connection.ChangeDatabase(databaseName);
    }

    public IDbCommand CreateCommand()
    {
        return Connection.CreateCommand();
    }

    public string ConnectionString
    {
        get { return Connection.ConnectionString; }
        set { Connection.ConnectionString = value; }
    }

    public int ConnectionTimeout
    {
        get { return Connection.ConnectionTimeout; }
    }

    public string Database
    {
        get { return Connection.Database; }
    }

    public ConnectionState State
    {
        get { return Connection.State; }
    }
}
