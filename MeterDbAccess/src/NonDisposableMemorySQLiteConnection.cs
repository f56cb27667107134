/*
 * Wraps an in-memory SQLite connection so it outlives using blocks: Dispose does nothing and the
 * other members forward to Internal. Only Quit closes and disposes it, which matters because an
 * in-memory SQLite database is lost once its connection closes.
 */
using Osprey.Common.DataContracts;
using System.Data;

namespace MeterDbAccess {
	class NonDisposableMemorySQLiteConnection : IDbConnection
	{
		public IDbConnection Internal = DbAccess.GetNewSqliteConnection("Data Source=:memory:");
		private bool _disposing = false;

		/// <summary>
		/// Opens only when not already open, so each caller sharing the wrapper can call Open.
		/// </summary>
		public void Open()
		{
			if (Internal.State != ConnectionState.Open)
			{
				Internal.Open();
			}
		}

		/// <summary>
		/// _disposing is set in finally, so a second Quit skips Close but still calls Dispose on
		/// Internal.
		/// </summary>
		public void Quit(bool disposing)
		{
			try
			{
				if (!_disposing)
				{
					Internal.Close();
				}
			}
			finally
			{
				Internal.Dispose();
				_disposing = true;
			}
		}

		public void Dispose()
		{
		}

		public IDbTransaction BeginTransaction()
		{
			return Internal.BeginTransaction();
		}

		public IDbTransaction BeginTransaction(IsolationLevel il)
		{
			return Internal.BeginTransaction(il);
		}

		public void Close()
		{
			Internal.Close();
		}

		public void ChangeDatabase(string databaseName)
		{
			Internal.ChangeDatabase(databaseName);
		}

		public IDbCommand CreateCommand()
		{
			return Internal.CreateCommand();
		}

		public string ConnectionString
		{
			get { return Internal.ConnectionString; }
			set { Internal.ConnectionString = value; }
		}

		public int ConnectionTimeout
		{
			get { return Internal.ConnectionTimeout; }
		}

		public string Database
		{
			get { return Internal.Database; }
		}

		public ConnectionState State
		{
			get { return Internal.State; }
		}
	}
}
