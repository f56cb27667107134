namespace Osprey.Common.DataAccess
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;
  using System.Reflection;
  using System.Runtime.Serialization.Formatters.Binary;
  using System.ServiceModel;
  using Osprey.Common.DataContracts;
  using Osprey.Common.DataContracts.Extensions;
  using Osprey.Common.Extensions;
  using Osprey.Common.Helpers;
  using Osprey.Common.Interfaces.Providers;
  using Osprey.Common.Interfaces.Services;
  using DataContractMeter = Osprey.Common.DataContracts.Meter;
  using System.ComponentModel.Composition;

  /// <summary>
  /// The Osprey database link
  /// </summary>
  public partial class OspreyDatabaseLink : IOspreyDatabaseLink, IDisposable
  {
	/// <summary>
	/// Gets the data dump of the exported tables.
	/// </summary>
	/// <returns>Database tables sent as byte streams.</returns>
	public IEnumerable<byte[]> GetDatabaseDump()
	{
	  // The low water mark is read once, so every batch query uses the same bound.
	  var lowWaterMark = LowWaterMarkManager.GetLowWaterMark();
	  using (var connection = DbHelper.CreateDbConnection(((ISqlProvider)this.dataProvider).DbName))
	  {
		connection.Open();
		using (var command = DbHelper.CreateDbCommand(connection))
		{
		  foreach (string tableName in this.dataProvider.ExportMetaTableNames)
		  {
			DbLinkTableHighWater highWater = this.highWaters.FirstOrDefault(h => h.TableName == tableName);
			if (tableName == "" && !this.environment.GetEnvironmentValue<bool>("", true))
			{
			  command.CommandText = string.Format(
				"",
				Constants.Tables.Meters.Columns.AllColumns().Where(column => column != "").Concat(""),
				tableName);
			}
			else
			{
			  command.CommandText = "" + tableName;
			}

			foreach (byte[] chunk in this.GetDataDump(command, highWater, tableName))
			{
			  yield return chunk;
			}
		  }

		  bool moreData = true;
		  // Passes repeat until none of the data tables produced a chunk; each pass reads at most
		  // 10000 ids per table, starting from the first id past its high water.
		  while (moreData)
		  {
			moreData = false;
			foreach (string tableName in this.dataProvider.DataTableNames)
			{
			  DbLinkTableHighWater highWater = this.highWaters.FirstOrDefault(h => h.TableName == tableName);
			  long lowest = highWater == null ? 0L : highWater.Highwater;
			  command.CommandText = "" + tableName + "" + lowest;
			  // A null result means the table has no rows past its high water and is skipped this
			  // pass.
			  long? first = command.ExecuteScalar<long?>();
			  if (first.HasValue)
			  {
				lowest = first.Value;
				string filter = string.Format("", lowest, lowest + 10000L, lowWaterMark);
				command.CommandText = "" + tableName + filter;
				foreach (byte[] chunk in this.GetDataDump(command, highWater, tableName))
				{
				  moreData = true;
				  yield return chunk;
				}
			  }
			}
		  }
		}
	  }
	}

	/// <summary>
	/// Gets the data dump.
	/// </summary>
	/// <param name="query">The query.</param>
	/// <param name="highWater">The high water mark of the table.</param>
	/// <param name="tableName">The table name.</param>
	/// <returns>Database tables sent as byte streams.</returns>
	private IEnumerable<byte[]> GetDataDump(IDbCommand query, DbLinkTableHighWater highWater, string tableName)
	{
	  var memory = new ChunkedMemoryStream();
	  var bformat = new BinaryFormatter();
	  using (var reader = query.ExecuteReader())
	  {
		// A table with no rows sends nothing at all, not even its schema.
		if (reader.Read())
		{
		  DataTable schema = reader.GetSchemaTable();
		  schema.TableName = tableName;
		  bformat.Serialize(memory, schema);

		  // Chunks are yielded as soon as the stream has data, so serialized output is never held
		  // whole in memory.
		  while (memory.BeginRead())
		  {
			yield return memory.ReadToEnd();
		  }

		  // serliaze each item directly to the memory in order to save time
		  object[] record = new object[schema.DefaultView.Count];
		  int index = 0;
		  do
		  {
			// The timestamp column is read as a long and the largest one seen is kept as the
			// table's high water, so the next pass of the outer loop starts above it.
			long id = reader.GetField<long>(Constants.Timestamp);
			if (highWater != null && id > highWater.Highwater)
			{
			  highWater.Highwater = id;
			}

			// A true marker precedes every row so the receiver knows another record follows; a
			// false marker closes the table.
			bformat.Serialize(memory, true);

			while (memory.BeginRead())
			{
			  yield return memory.ReadToEnd();
			}

			reader.GetValues(record);
			bformat.Serialize(memory, record);
			while (memory.BeginRead())
			{
			  yield return memory.ReadToEnd();
			}

			++index;
		  }
		  while (reader.Read());

		  // This signals the end of the ADO.NET data.  Don't remove, it helps with error detection on the other end.
		  bformat.Serialize(memory, false);
		  while (memory.BeginRead())
		  {
			yield return memory.ReadToEnd();
		  }
		}
	  }
	}
  }
}
