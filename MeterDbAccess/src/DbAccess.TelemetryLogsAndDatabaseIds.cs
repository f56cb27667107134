/*
 * Reads telemetry and system-log rows from the meter's SQLite databases in bounded batches, and
 * maintains each database's identity, schema columns and firmware records. The time-based loaders
 * turn a start and stop time into a row-ID range. They then pass that range to ID-based overloads,
 * which cap the batch size from DataDownloadSettings and report how many rows remain, so a caller
 * can call again from the new highwater mark. Database IDs come from each database's META_DATA
 * table, from the environment store for Env, or from DataDbGuid for the data store file.
 * EnsureDatabasesExists and ValidateDatabaseIDs walk the MeterDatabases values to check files,
 * move the environment table out of the meta database, and add missing columns.
 */
namespace MeterDbAccess
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SQLite;
	using System.IO;
	using System.Linq;
	using System.Text;
	using Osprey.Common;
	using Constants = Osprey.Common.Constants;
	using Osprey.Common.DataContracts;
	using Osprey.Common.DataContracts.Extensions;
	using System.Security.Cryptography;
	using Osprey.Common.DataContracts.DataTables;
	using static Osprey.Common.OspreyCommonExceptions;

	public static partial class DbAccess
	{
		/// <summary>
		/// Opens its own telemetry connection and disposes it after the ID-based overload below has
		/// read through it. If no row falls at or after highwaterTime, or none at or before
		/// stopTime, an empty TelemetryData is returned without a database ID.
		/// </summary>
		public static TelemetryData LoadTelemetryData(
		  DateTime highwaterTime,
		  DateTime stopTime,
		  DataDownloadSettings downloadSettings)
		{
			using (IDbConnection dbTlmConnection = GetTelemetryConnection())
			{
				using (IDbCommand dbCommand = dbTlmConnection.CreateCommand())
				{
					// Both times are turned into the stored long timestamp form so that they
					// compare directly against the Timestamp column.
					long stopTimestamp = DuoData.ConvertTimestamp(stopTime);
					long startTimestamp = DuoData.ConvertTimestamp(highwaterTime);
					dbCommand.CommandText = "SELECT DATA_ROW_ID FROM TELEMETRY_DATA WHERE Timestamp >= " + startTimestamp.ToString();
					// Takes the smallest row ID whose timestamp reaches the start time, which
					// becomes the lower end of the ID range.
					int? rowId = DbAccess.QueryReaderGetMin(dbCommand);
					if (!rowId.HasValue)
					{
						return new TelemetryData();
					}
					// One is subtracted because the overload below uses an exclusive lower bound,
					// so the first matching row is still included.
					int highwater = rowId.Value - 1;
					dbCommand.CommandText = "SELECT DATA_ROW_ID FROM TELEMETRY_DATA WHERE Timestamp <= " + stopTimestamp.ToString();
					// The largest row ID at or before the stop time becomes maxID, the upper end
					// of the range, so the batch never passes the stop time.
					rowId = DbAccess.QueryReaderGetMax(dbCommand);
					if (!rowId.HasValue)
					{
						return new TelemetryData();
					}
					return DbAccess.LoadTelemetryData(highwater, rowId.Value, downloadSettings, dbTlmConnection);
				}
			}
		}

		/// <summary>
		/// Reads at most MaxTelemetryRowsOnLoad consecutive row IDs, starting at the first ID above
		/// highwater and never passing maxID. For example, with highwater 99, first row 100, a
		/// limit of 500 and maxID 1200, IDs 100 to 599 are read, HighwaterMark ends at the largest
		/// ID read, and the count covers IDs 600 to 1200.
		/// </summary>
		public static TelemetryData LoadTelemetryData(
		  int highwater,
		  int maxID,
		  DataDownloadSettings downloadSettings,
		  IDbConnection dbTlmConnection)
		{
			using (IDbCommand dbCommand = dbTlmConnection.CreateCommand())
			{
				// HighwaterMark starts at the passed value, so a call that finds no rows hands the
				// same mark back and the caller resumes from the same place.
				TelemetryData telemetryData = new TelemetryData()
				{
					HighwaterMark = highwater,
					DatabaseId = DbAccess.GetDatabaseId(dbTlmConnection)
				};
				dbCommand.CommandText = string.Format("SELECT DATA_ROW_ID FROM TELEMETRY_DATA WHERE DATA_ROW_ID > {0}", highwater);
				// Finds where the real data starts above the mark; gaps in the IDs are skipped
				// this way, and the batch window is measured from this ID rather than from
				// highwater.
				int? firstRowId = DbAccess.QueryReaderGetMin(dbCommand);
				if (!firstRowId.HasValue)
				{
					return telemetryData;
				}
				highwater = firstRowId.Value;
				// The window is bounded by ID values, not by row count, so deleted IDs inside the
				// window make the batch smaller than the limit.
				dbCommand.CommandText = string.Format("SELECT DATA_ROW_ID, Timestamp, Channel_ID, Channel_Value FROM TELEMETRY_DATA WHERE DATA_ROW_ID >= {0} and DATA_ROW_ID < {1} and DATA_ROW_ID <= {2}", highwater, highwater + downloadSettings.MaxTelemetryRowsOnLoad, maxID);
				using (IDataReader reader = dbCommand.ExecuteReader())
				{
					while (reader.Read())
					{
						int rowId = reader.GetField<int>(0);
						telemetryData.Data.Add(new TelemetryChannelData()
						{
							Timestamp = DuoData.ConvertTimestamp(reader.GetField<long>(1)),
							ChannelID = reader.GetField<int>(2),
							Value = reader.GetDouble(3)
						});
						// HighwaterMark rises to the largest ID seen, which is the value a caller
						// passes back in as highwater on its next call.
						if (rowId > telemetryData.HighwaterMark)
						{
							telemetryData.HighwaterMark = rowId;
						}
					}
				}
				// This counts rows that are at or beyond the end of this batch's ID window but not
				// beyond maxID, and it is reported as the rows remaining.
				dbCommand.CommandText = string.Format("SELECT count(DATA_ROW_ID) FROM TELEMETRY_DATA WHERE DATA_ROW_ID <= {0} AND DATA_ROW_ID >= {1}", maxID, highwater + downloadSettings.MaxTelemetryRowsOnLoad);
				telemetryData.TelemetryRowsRemaining = Convert.ToInt32(dbCommand.ExecuteScalar());
				return telemetryData;
			}
		}

		/// <summary>
		/// Returns the number of events left after this batch and fills sysLogEvents through the
		/// out parameter. Both range queries also require IDs above highwaterMark, so events
		/// already handed over are never read again even when their timestamps still fall inside
		/// the time range.
		/// </summary>
		public static int LoadSysLogEventData(
		  int highwaterMark,
		  DateTime highwaterTime,
		  DateTime stopTime,
		  out SysLogEventTable sysLogEvents,
		  DataDownloadSettings downloadSettings,
		  IDbConnection dbLogConnection)
		{
			using (IDbCommand dbCommand = dbLogConnection.CreateCommand())
			{
				long startTimestamp = DuoData.ConvertTimestamp(highwaterTime);
				long stopTimestamp = DuoData.ConvertTimestamp(stopTime);
				dbCommand.CommandText = string.Format("SELECT SysLogEventID FROM SysLogEvents WHERE Timestamp >= {0} AND SysLogEventID > {1}", startTimestamp, highwaterMark);
				int? eventId = DbAccess.QueryReaderGetMin(dbCommand);
				if (!eventId.HasValue)
				{
					sysLogEvents = new SysLogEventTable(0);
					return 0;
				}
				// One is subtracted because the overload below reads IDs strictly greater than
				// highwater, so the first matching event stays in the batch.
				int highwater = eventId.Value - 1;
				dbCommand.CommandText = string.Format("SELECT SysLogEventID FROM SysLogEvents WHERE Timestamp <= {0} AND SysLogEventID > {1} ", stopTimestamp, highwaterMark);
				eventId = DbAccess.QueryReaderGetMax(dbCommand);
				if (!eventId.HasValue)
				{
					sysLogEvents = new SysLogEventTable(0);
					return 0;
				}
				return DbAccess.LoadSysLogEventData(highwater, eventId.Value, out sysLogEvents, downloadSettings, dbLogConnection);
			}
		}

		/// <summary>
		/// Counts the events in the ID range (highwater, maxID]. If the count is above
		/// MaxSysLogEventsRowsOnLoad, it narrows maxID and counts again. It returns the original
		/// count minus the batch count, so a return of zero means the whole range was delivered.
		/// </summary>
		public static int LoadSysLogEventData(
		  int highwater,
		  int maxID,
		  out SysLogEventTable sysLogEvents,
		  DataDownloadSettings downloadSettings,
		  IDbConnection dbLogConnection)
		{
			IDbCommand dbCommand = dbLogConnection.CreateCommand();
			try
			{
				dbCommand.CommandText = string.Format("SELECT COUNT(1) FROM SysLogEvents WHERE SysLogEventID > {0} and SysLogEventID <= {1}", highwater, maxID);
				int batchCount = Convert.ToInt32(dbCommand.ExecuteScalar());
				// An empty range returns a zero-length table and zero remaining, without running
				// the row query.
				if (batchCount == 0)
				{
					sysLogEvents = new SysLogEventTable(0);
					return 0;
				}
				// Keeps the full count so that the rows left out of this batch can be worked out
				// after the batch is narrowed.
				int pendingCount = batchCount;
				if (batchCount > downloadSettings.MaxSysLogEventsRowsOnLoad)
				{
					batchCount = downloadSettings.MaxSysLogEventsRowsOnLoad;
					dbCommand.CommandText = string.Format("SELECT SysLogEventID FROM SysLogEvents WHERE SysLogEventID <= {0} OR SysLogEventID < (SELECT MIN(SysLogEventID) + {1} From SysLogEvents WHERE SysLogEventID > {2})", highwater + batchCount, batchCount, highwater);
					int? lastIdInBatch = DbAccess.QueryReaderGetMax(dbCommand);
					// maxID is replaced by the largest ID this query returns, or zero if it
					// returns none. The batch size is then counted again over the new range,
					// because the table below is sized from that count.
					maxID = lastIdInBatch.HasValue ? lastIdInBatch.Value : 0;
					dbCommand.CommandText = string.Format("SELECT COUNT(1) FROM SysLogEvents WHERE SysLogEventID > {0} and SysLogEventID <= {1}", highwater, maxID);
					batchCount = Convert.ToInt32(dbCommand.ExecuteScalar());
				}
				// Example: 1500 pending events and a narrowed batch of 1000 leave 1000 rows in the
				// table and a return value of 500.
				int remainingCount = pendingCount - batchCount;
				// The table holds batchCount slots, and each row the reader returns fills the next
				// slot by the running row index.
				sysLogEvents = new SysLogEventTable(batchCount);
				dbCommand.CommandText = string.Format("SELECT SysLogEventID, Timestamp, Message, Type, Severity, Thread, LogNamespace, LogCode, LogParameters, ExceptionMessage, Exception, Username, OspreyUser FROM SysLogEvents WHERE SysLogEventID > {0} and SysLogEventID <= {1}", highwater, maxID);
				using (IDataReader dataReader = dbCommand.ExecuteReader())
				{
					int row = 0;
					while (dataReader.Read())
					{
						sysLogEvents.SysLogEventID[row] = dataReader.GetField<int>(0);
						// A timestamp that cannot be converted is stored as DateTime.MinValue, so
						// one bad value does not abort the whole batch.
						try
						{
							sysLogEvents.Timestamp[row] = DuoData.ConvertTimestamp(dataReader.GetField<long>(1));
						}
						catch
						{
							sysLogEvents.Timestamp[row] = DateTime.MinValue;
						}
						sysLogEvents.Message[row] = dataReader.GetField<string>(2);
						sysLogEvents.Type[row] = dataReader.GetField<byte>(3);
						sysLogEvents.Severity[row] = dataReader.GetField<byte>(4);
						sysLogEvents.Thread[row] = dataReader.GetField<string>(5);
						sysLogEvents.LogNamespace[row] = dataReader.GetField<int>(6);
						sysLogEvents.LogCode[row] = dataReader.GetField<int>(7);
						sysLogEvents.LogParameters[row] = dataReader.GetField<string>(8);
						sysLogEvents.ExceptionMessage[row] = dataReader.GetField<string>(9);
						sysLogEvents.Exception[row] = dataReader.GetField<string>(10);
						sysLogEvents.Username[row] = dataReader.GetField<string>(11);
						sysLogEvents.OspreyUser[row] = dataReader.GetField<string>(12);
						++row;
					}
				}
				return remainingCount;
			}
			finally
			{
				if (dbCommand != null)
				{
					dbCommand.Dispose();
				}
			}
		}

		/// <summary>
		/// Streams every event between the two times into CSV through a single one-slot table,
		/// overwriting slot 0 for each row and writing it out before the next read. Only the nine
		/// selected columns are assigned here, and a blank line ends the block.
		/// </summary>
		private static void WriteSysEventsDataToCsv(StreamWriter writer, DateTime startTime, DateTime endTime, IDbConnection dbLogConnection)
		{
			using (IDbCommand dbCommand = dbLogConnection.CreateCommand())
			{
				dbCommand.CommandText = string.Format("SELECT SysLogEventID, Timestamp, Message, Type, Severity, Thread, ExceptionMessage, username, OspreyUser FROM SysLogEvents WHERE Timestamp >= {0} AND Timestamp <= {1}", DuoData.ConvertTimestamp(startTime), DuoData.ConvertTimestamp(endTime));
				SysLogEventTable sysLogEventTable = new SysLogEventTable(1);
				using (IDataReader dataReader = dbCommand.ExecuteReader())
				{
					while (dataReader.Read())
					{
						sysLogEventTable.SysLogEventID[0] = dataReader.GetField<int>(0);
						sysLogEventTable.Timestamp[0] = DuoData.ConvertTimestamp(dataReader.GetField<long>(1));
						sysLogEventTable.Message[0] = dataReader.GetString(2);
						sysLogEventTable.Type[0] = dataReader.GetField<byte>(3);
						sysLogEventTable.Severity[0] = dataReader.GetField<byte>(4);
						sysLogEventTable.Thread[0] = dataReader.GetString(5);
						sysLogEventTable.ExceptionMessage[0] = dataReader.GetString(6);
						sysLogEventTable.Username[0] = dataReader.GetField<string>(7);
						sysLogEventTable.OspreyUser[0] = dataReader.GetField<string>(8);
						sysLogEventTable.WriteCsvRow(writer, 0);
					}
				}
				writer.WriteLine();
			}
		}

		/// <summary>
		/// Returns the earliest raw timestamp across Trends, Blocks, PQEvents, FrequencyData and
		/// Phasors in the on-disk data database, and throws DatabaseEmptyException when all five
		/// are empty.
		/// </summary>
		public static long GetOldestTrendPointDate()
		{
			using (IDbConnection connection = GetDataConnection(useInMemStreaming: false))
			{
				using (IDbCommand cmd = connection.CreateCommand())
				{
					cmd.CommandText = "SELECT min(Timestamp) from Trends";
					// long.MaxValue serves as the "nothing found yet" mark. A table with no rows
					// gives DBNull from min() and is skipped; for example, minimums of 500, none
					// and 300 leave value at 300.
					long value = long.MaxValue;
					object result = cmd.ExecuteScalar();
					if (result != DBNull.Value && (long)result < value) value = (long)result;
					cmd.CommandText = "SELECT min(Timestamp) from Blocks";
					result = cmd.ExecuteScalar();
					if (result != DBNull.Value && (long)result < value) value = (long)result;
					cmd.CommandText = "SELECT min(Timestamp) from PQEvents";
					result = cmd.ExecuteScalar();
					if (result != DBNull.Value && (long)result < value) value = (long)result;
					cmd.CommandText = "SELECT min(Timestamp) from FrequencyData";
					result = cmd.ExecuteScalar();
					if (result != DBNull.Value && (long)result < value) value = (long)result;
					cmd.CommandText = "SELECT min(Timestamp) from Phasors";
					result = cmd.ExecuteScalar();
					if (result != DBNull.Value && (long)result < value) value = (long)result;
					if (value == long.MaxValue) throw new DatabaseEmptyException();
					return value;
				}
			}
		}

		/// <summary>
		/// Inserts or updates the version row for a package. The same command first counts matching
		/// rows and is then reused for the write.
		/// </summary>
		public static void UpdateFirmware(string packageName, string version)
		{
			using (IDbConnection meterConnection = GetMetaConnection())
			using (IDbCommand command = meterConnection.CreateCommand())
			{
				command.CommandText = "SELECT COUNT(1) FROM FIRMWARE_REVISIONS WHERE PACKAGE_NAME = @PackageName";
				command.AddNewParameter("PackageName", packageName);
				bool packageExists = 0 < (long)command.ExecuteScalar();
				// The parameter list is cleared and rebuilt because the reused command now needs
				// both @PackageName and @Version for either write statement.
				command.Parameters.Clear();
				command.AddNewParameter("PackageName", packageName);
				command.AddNewParameter("Version", version);

				if (packageExists)
				{
					command.CommandText = "UPDATE FIRMWARE_REVISIONS SET VERSION = @Version WHERE PACKAGE_NAME = @PackageName";
				}
				else
				{
					command.CommandText = "INSERT INTO FIRMWARE_REVISIONS (PACKAGE_NAME, VERSION) VALUES (@PackageName, @Version)";
				}

				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Returns null when no row matches the package, since ExecuteScalar gives null for an
		/// empty result.
		/// </summary>
		public static string GetFirmwareVersion(string packageName)
		{
			using (IDbConnection connection = GetMetaConnection())
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT VERSION FROM FIRMWARE_REVISIONS WHERE PACKAGE_NAME = @PackageName";
				command.AddNewParameter("PackageName", packageName);

				return (string)command.ExecuteScalar();
			}
		}

		public static byte[] LoadAccountFleetPassword()
		{
			using (IDbConnection connection = GetMetaConnection())
			using (IDbCommand command = connection.CreateCommand())
			{
				// The domain password is stored in version block 3. 
				command.CommandText = "SELECT version_data FROM version_blocks" + " WHERE version_block_id = " + 3;
				return (byte[])command.ExecuteScalar();
			}
		}

		/// <summary>
		/// A non-blank Security.DomainPassword environment value is used as Base64 key bytes;
		/// otherwise the bytes stored in the meta database are returned. A value that is not valid
		/// Base64 makes Convert.FromBase64String throw.
		/// </summary>
		public static byte[] LoadDomainMasterKey()
		{
			var password = GetEnvironmentValue<string>("Security.DomainPassword", emptyValue: null);
			if (string.IsNullOrWhiteSpace(password))
				return DbAccess.LoadAccountFleetPassword();
			return Convert.FromBase64String(password);
		}

		public static string GetSerialNumber()
		{
			using (IDbConnection connection = GetMetaConnection())
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT serial_number FROM login_data";
				return (string)command.ExecuteScalar();
			}
		}

		/// <summary>
		/// The stored password text must parse as a Guid, or the Guid constructor throws. The
		/// result is the Guid's 16 bytes in Guid.ToByteArray order.
		/// </summary>
		public static byte[] GetPassword()
		{
			using (IDbConnection connection = GetMetaConnection())
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT password FROM login_data ";
				var guidAsStr = (string)command.ExecuteScalar();
				var guid = new Guid(guidAsStr);
				return guid.ToByteArray();
			}
		}

		/// <summary>
		/// Lists files in the current working directory. The last six characters are cut from each
		/// matching name, so with filter "x" the file "x.0.bin" yields "x".
		/// </summary>
		public static List<string> GetDemoModeFiles(string filter)
		{
			try
			{
				List<string> files = new List<string>();
				var inf = new System.IO.DirectoryInfo(".");
				// The literal "None" disables the filter, and any name containing "0.bin" is
				// taken.
				if (filter == "None")
				{
					foreach (System.IO.FileSystemInfo f in inf.GetFileSystemInfos().Where(item => item.Name.Contains("0.bin")))
					{
						files.Add(f.Name.Remove(f.Name.Length - 6));
					}
				}
				else
				{
					foreach (System.IO.FileSystemInfo f in inf.GetFileSystemInfos().Where(item => item.Name.Contains($"{filter}.0.bin")))
					{
						files.Add(f.Name.Remove(f.Name.Length - 6));
					}
				}
				return files;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Gets the database ID associated with the database type
		/// </summary>
		/// <param name="database">Which database to get the ID of.</param>
		/// <returns>The database ID</returns>
		public static Guid GetDatabaseId(MeterDatabases database)
		{
			IDbConnection connection = null;
			try
			{
				switch (database)
				{
					case MeterDatabases.Meta:
						connection = DbAccess.GetMetaConnection();
						break;
					case MeterDatabases.Data:
						connection = DbAccess.GetDataConnection(useInMemStreaming: false);
						break;
					case MeterDatabases.Env:
						// For Env, the ID lives in the environment store under DB_ID rather than
						// in a META_DATA table, and it is created and saved on first use.
						var dbIdStr = GetEnvironmentValue<string>("DB_ID", emptyValue: null);
						Guid id;
						if (dbIdStr is null)
						{
							// If there's no dbId, generate a new one and store it.
							id = Guid.NewGuid();
							SetEnvironmentValue("DB_ID", id.ToString());
						}
						else
						{
							Guid.TryParse(dbIdStr, out id);
						}
						return id;
					case MeterDatabases.DataInMem:
						// The in-memory data store reports Guid.Empty instead of an ID of its own.
						return Guid.Empty;
					default:
						connection = DbAccess.GetConnection(database);
						// Connections from GetConnection are opened explicitly here before the
						// META_DATA query runs.
						connection.Open();
						break;
				}

				return DbAccess.GetDatabaseId(connection);
			}
			finally
			{
				if (connection != null)
				{
					connection.Dispose();
				}
			}
		}

		/// <summary>
		/// When set, this is reported as the ID of any connection whose connection string contains
		/// "datastore.db".
		/// </summary>
		public static Guid? DataDbGuid { get; set; }

		/// <summary>
		/// Gets the database ID associated with the database type
		/// </summary>
		/// <param name="dbConnection">Database connection that will be used to get the database ID</param>
		/// <returns>The database ID</returns>
		public static Guid GetDatabaseId(IDbConnection dbConnection)
		{
			// For the .db connection, we always return the Guid for the .mem; return that, if it has been loaded.
			if (DataDbGuid is not null && dbConnection.ConnectionString.Contains("datastore.db"))
			{
				return DataDbGuid.Value;
			}

			using (IDbCommand dbCommand = dbConnection.CreateCommand())
			{
				dbCommand.CommandText = "SELECT DATABASE_ID FROM META_DATA";
				object obj = dbCommand.ExecuteScalar();

				if (obj == DBNull.Value || obj == null)
				{
					// can't be empty, make an ID
					Guid id = Guid.NewGuid();
					dbCommand.CommandText = $"INSERT INTO META_DATA (DATABASE_ID) VALUES ('{id.ToString()}')";
					dbCommand.ExecuteNonQuery();
					return id;
				}
				else
				{
					// The stored value is parsed as Guid text, so a row holding anything else
					// makes this constructor throw.
					return new Guid(obj.ToString());
				}
			}
		}

		/// <summary>
		/// Deletes every row of SEGMENTS in the on-disk data database, not in the in-memory
		/// streaming one.
		/// </summary>
		public static void ClearSegmentsTable()
		{
			using (IDbConnection dbConnection = DbAccess.GetDataConnection(useInMemStreaming: false))
			using (IDbCommand dbCommand = dbConnection.CreateCommand())
			{
				dbCommand.CommandText = "DELETE FROM SEGMENTS";
				dbCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Checks that each database file exists, skipping any database that already has an
		/// in-memory connection and always skipping DataInMem. Enum values with no case here, such
		/// as User, go straight to the file check.
		/// </summary>
		public static void EnsureDatabasesExists()
		{
			foreach (var meterDb in Enum.GetValues(typeof(MeterDatabases)).Cast<MeterDatabases>())
			{
				switch (meterDb)
				{
					case MeterDatabases.Data:
						if (MemoryDbDataConnection != null)
							continue;
						break;
					case MeterDatabases.Meta:
						if (MemoryDbMetaConnection != null)
							continue;
						break;
					case MeterDatabases.Log:
						if (MemoryDbLogConnection != null)
							continue;
						break;
					case MeterDatabases.Telemetry:
						if (MemoryDbTlmConnection != null)
							continue;
						break;
					case MeterDatabases.Env:
						if (MemoryDbEnvConnection != null)
							continue;
						break;
					case MeterDatabases.DataInMem:
						continue;
				}

				var fileName = DbAccess.GetDatabaseFileName(meterDb);
				// A missing Env file is created from the meta database, while a missing file for
				// any other database is logged and then raised as FileNotFoundException.
				if (!File.Exists(fileName))
				{
					if (meterDb == MeterDatabases.Env)
					{
						// create the env DB with the content of the meta DB env table
						CreateEnvironmentDb(fileName);
					}
					else
					{
						// should never happen
						_logger.Error(OspreyCommonLogs.DBFileNotFound, "Database file '{0}' not found", null, fileName);
						throw _exFact.CreateException<FileNotFoundException>(OspreyCommonExceptions.DBFileNotFound, "Database file '{0}' not found", fileName);
					}
				}
			}
		}

		/// <summary>
		/// The order matters: the meta database's environment rows are read first, then the new
		/// file is created and filled, and only then is the old table dropped. If creation or
		/// copying throws, the drop is never reached and the source rows stay in place.
		/// </summary>
		private static void CreateEnvironmentDb(string fileName)
		{
			// make sure the table exists in the meta DB 
			var names = new List<string>();
			var values = new List<string>();
			var tableExists = false;
			using (var conn = GetMetaConnection())
			using (var cmd = conn.CreateCommand())
			{
				// The table name is compared in upper case, so the meta table is found whatever
				// case it was created with.
				cmd.CommandText = "select count(*) from sqlite_master where upper(name) = 'ENVIRONMENT'";
				if (cmd.ExecuteScalar<int>() == 1)
				{
					// get the values from meta DB
					cmd.CommandText = "select name,value from environment";
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							names.Add(reader.GetString(0));
							values.Add(reader.GetString(1));
						}
					}
					tableExists = true;
				}
			}

			using (var conn = GetConnection(fileName, false))
			{
				conn.Open();
				using (var cmd = conn.CreateCommand())
				{
					cmd.CommandText = EnvDbCreateSql;
					cmd.ExecuteNonQuery();

					// names and values are parallel lists, so index i pairs each name with the
					// value read from the same row.
					for (var i = 0; i < names.Count; i++)
					{
						UpdateEnvironmentValue(conn, null, names[i], values[i]);
					}
				}
			}

			// destroy the table in meta DB
			if (tableExists)
			{
				using (var conn = GetMetaConnection())
				using (var cmd = conn.CreateCommand())
				{
					cmd.CommandText = "drop table environment";
					cmd.ExecuteNonQuery();
				}
			}

			_logger.Info(OspreyCommonLogs.EnvDbCreated, "Created environment database");
		}

		/// <summary>
		/// Walks every MeterDatabases value and makes sure each one has a META_DATA ID and the
		/// columns this code later reads. A failure for one database is logged and the loop moves
		/// on to the next.
		/// </summary>
		public static void ValidateDatabaseIDs()
		{
			foreach (MeterDatabases db in Enum.GetValues(typeof(Osprey.Common.DataContracts.MeterDatabases)).Cast<Osprey.Common.DataContracts.MeterDatabases>().ToArray())
			{
				try
				{
					IDbConnection connection;
					switch (db)
					{
						case MeterDatabases.Meta:
							connection = DbAccess.GetMetaConnection();
							break;
						case MeterDatabases.Data:
							connection = DbAccess.GetDataConnection(useInMemStreaming: false);
							break;
						case MeterDatabases.Log:
							connection = DbAccess.GetLogConnection();
							break;
						case MeterDatabases.Telemetry:
							connection = DbAccess.GetTelemetryConnection();
							break;
						case MeterDatabases.Env:
							// Env is checked by reading or creating its ID and adding the
							// RequiredRole column. If either step throws, the file is deleted and
							// rebuilt from the meta database, but only when no in-memory
							// environment connection is in use.
							try
							{
								DbAccess.GetDatabaseId(MeterDatabases.Env);
								AddEnvRequiredUserRoleCol();
							}
							catch (Exception ex)
							{
								_logger.Error(OspreyCommonLogs.EnvDbCorrupt, "Environment DB was corrupt. Deleting and recreating.", ex);
								try
								{
									if (MemoryDbEnvConnection == null)
									{
										File.Delete(Constants.EnvDbFilename);
										CreateEnvironmentDb(Constants.EnvDbFilename);
									}
								}
								catch (Exception ex2)
								{
									_logger.Error(OspreyCommonLogs.ErrorRecreateingEnvDb, "An error occurred while recreating environment DB", ex2);
								}
							}
							// continue skips the META_DATA step below, since the Env ID is kept in
							// the environment store.
							continue;
						case MeterDatabases.DataInMem:
							continue;
						default:
							connection = DbAccess.GetConnection(db);
							connection.Open();
							break;
					}

					// The connection chosen by the switch is disposed here once its checks are
					// done.
					using (connection)
					{
						using (IDbCommand command = connection.CreateCommand())
						{
							command.CommandText = "SELECT DATABASE_ID FROM META_DATA";
							object obj = command.ExecuteScalar();
							// Same rule as GetDatabaseId: an ID row that is missing is filled with
							// a new random Guid.
							if (obj == null || obj == DBNull.Value)
							{
								command.CommandText = $"INSERT INTO META_DATA (DATABASE_ID) VALUES ('{Guid.NewGuid().ToString()}')";
								command.ExecuteNonQuery();
							}

							switch (db)
							{
								case MeterDatabases.Log:
									// The LIKE test runs against the CREATE text of every table,
									// so the column is treated as present if any table's
									// definition mentions Username.
									command.CommandText = "select count(1) from sqlite_master where type = 'table' and sql like '%Username%'";
									if (command.ExecuteScalar<int>() == 0)
									{
										command.CommandText = "ALTER TABLE SysLogEvents ADD Username text";
										try
										{
											command.ExecuteNonQuery();
										}
										catch (Exception ex)
										{
											_logger.Error(OspreyCommonLogs.ErrorAddingUsernameColumnToLogDb, "An error occurred while adding username column to log DB", ex);
										}
									}

									command.CommandText = "select count(1) from sqlite_master where type = 'table' and sql like '%OspreyUser%'";
									if (command.ExecuteScalar<int>() == 0)
									{
										command.CommandText = "ALTER TABLE SysLogEvents ADD OspreyUser text";
										try
										{
											command.ExecuteNonQuery();
										}
										catch (Exception ex)
										{
											_logger.Error(OspreyCommonLogs.ErrorAddingOspreyUserColumnToLogDb, "An error occurred while adding ospreyuser column to log DB", ex);
										}
									}

									break;

								case MeterDatabases.User:
									// Scans sqlite_master rows, where column 0 is the object type,
									// 1 its name and 4 its CREATE text, and stops at the first
									// Users table whose definition contains xwspasswordhash.
									command.CommandText = "select * from sqlite_master";

									bool xwsPasswordHashExists = false;
									using (var reader = command.ExecuteReader())
										while (!xwsPasswordHashExists && reader.Read())
										{
											var dataType = reader.GetField<string>(0);
											var tableName = reader.GetField<string>(1)?.ToLower();
											var columns = reader.GetField<string>(4)?.ToLower();
											xwsPasswordHashExists = dataType == "table" && tableName == "users" && columns.Contains("xwspasswordhash");
										}

									if (!xwsPasswordHashExists)
									{
										command.CommandText = "alter table Users add column XWSPasswordHash TEXT";
										command.ExecuteNonQuery();
										_logger.Info(OspreyCommonLogs.AddedRequiredRole, "Added col XWSPasswordHash to Users");
									}

									break;
							}
						}
					}
				}
				catch (Exception ex)
				{
					_logger.Error(OspreyCommonLogs.ErrorEsuringValidDBType, "An error occurred while trying to ensure DB {0} has valid ID", ex, db);
				}
			}
		}

		/// <summary>
		/// Adds a RequiredRole TEXT column to the environment table when the table's CREATE text in
		/// sqlite_master does not already contain requiredrole. Names are compared in lower case,
		/// and the scan stops as soon as the column is found.
		/// </summary>
		public static void AddEnvRequiredUserRoleCol()
		{
			using (var conn = GetEnvConnection())
			using (var cmd = conn.CreateCommand("select * from sqlite_master"))
			{
				bool colExists = false;
				using (var reader = cmd.ExecuteReader())
					while (!colExists && reader.Read())
					{
						var dataType = reader.GetField<string>(0);
						var tableName = reader.GetField<string>(1)?.ToLower();
						var columns = reader.GetField<string>(4)?.ToLower();
						colExists = dataType == "table" && tableName == "environment" && columns.Contains("requiredrole");
					}

				if (!colExists)
				{
					// The same command is reused for the ALTER only after the reader above has
					// been disposed.
					cmd.CommandText = "alter table environment add column RequiredRole TEXT";
					cmd.ExecuteNonQuery();
					_logger.Info(OspreyCommonLogs.AddedRequiredRole, "Added col RequiredRole to environment");
				}
			}
		}

		/// <summary>
		/// Gets the full path name of the database.
		/// </summary>
		/// <param name="database">Which database to get the path name of.</param>
		/// <returns>The database file name.</returns>
		public static string GetDatabaseFileName(MeterDatabases database)
		{
			switch (database)
			{
				// A non-null DataStoreDbFilename overrides the default data store path; every
				// other database maps to a fixed constant, and an unhandled value throws.
				case MeterDatabases.Data: return DataStoreDbFilename ?? Constants.DataStoreDbFilename;
				case MeterDatabases.Log: return Constants.LogDbFilename;
				case MeterDatabases.Meta: return Constants.MetaStoreDbFilename;
				case MeterDatabases.Telemetry: return Constants.TelemetryDbFilename;
				case MeterDatabases.Env: return Constants.EnvDbFilename;
				case MeterDatabases.User: return Constants.UserStoreDbFilename;
				case MeterDatabases.DataInMem: return Constants.DataStoreInMemDbFilename;
				default:
					throw new Exception("Unhandled database type: " + database.ToString());

			}
		}
	}
}
