using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.DataAccess
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IOspreyDatabaseLink))]
    public partial class OspreyDatabaseLink : IOspreyDatabaseLink, IDisposable
    {
        #region DB Link

        /// <summary>
        ///   Loads the table definitions and rows of data for all tables.
        /// </summary>
        /// <returns>
        ///   An IEnumerable&lt;byte[]&gt; containing the data to be sent up to
        ///   central.
        /// </returns>
        public IEnumerable<byte[]> LoadDataForDbLinkToCentral()
        {
            // The low-water time is read once, so every batch in this export is filtered against
            // the same cutoff.
            var lowWater = LowWaterMarkManager.GetLowWaterMark();
            // This is an iterator, so the connection stays open until the caller finishes or
            // disposes the enumeration.
            using (var connection = DbHelper.CreateDbConnection(((ISqlProvider)_meterStorageProvider).DbName))
            {
                connection.Open();
                using (var cmd = DbHelper.CreateDbCommand(connection))
                {
                    var tableNames = _meterStorageProvider.ExportMetaTableNames;
                    foreach (var t in tableNames)
                    {
                        var highWaterEntry = _tableHighWater.FirstOrDefault(n=>n.TableName == t);

                        // ExportMasterData defaults to true, so master data is sent unless the
                        // setting explicitly turns it off.
                        if (t == Constants.Tables.Meters.TableName && !_configuration.GetEnvironmentValue("ExportMasterData", true))  // Master Data is not being sent, so need to filter out RNET
                        {
                            cmd.CommandText =
                                $"SELECT {Constants.Tables.Meters.Columns.AllColumns().Where(n => n != Constants.Tables.Meters.Columns.Rnet).Concat(", ")}, NULL AS Rnet, {Constants.Tables.RowIdColumn} FROM {t}";
                        }
                        else
                            cmd.CommandText = $"SELECT * FROM {t}";

                        // Each table is streamed chunk by chunk rather than buffered, so memory
                        // use does not grow with table size.
                        using (var e = ExportDbLinkRows(cmd, highWaterEntry,t).GetEnumerator())
                            while (e.MoveNext())
                                yield return e.Current;
                    }

                    // Passes over the data tables repeat until a full pass exports no rows at all.
                    var more = true;
                    while (more)
                    {
                        more = false;
                        foreach (var t in _meterStorageProvider.DataTableNames)
                        {
                            var highWaterEntry = _tableHighWater.FirstOrDefault(n=>n.TableName == t);

                            // A table with no high-water entry starts from index 0.
                            var highest = highWaterEntry?.Highwater ?? 0;

                            cmd.Parameters.Clear();
                            cmd.CommandText = $"SELECT min(ROW_ID) FROM {t} WHERE ROW_ID > @HIGHEST";
                            cmd.AddNewParameter("HIGHEST", highest);
                            var nextLBound = cmd.ExecuteScalar<long?>();
                            if (nextLBound != null)
                            {
                                var lBound = nextLBound.Value;
                                // Each query covers a window of at most 10000 row ids from the
                                // first one past the high water. For example, a first row id of
                                // 5001 selects ROW_ID 5001 to 15000. Rows a running download or
                                // import is still writing lie at or above the low-water mark.
                                cmd.Parameters.Clear();
                                cmd.CommandText = $"SELECT * FROM {t} WHERE ROW_ID >= @LBOUND AND ROW_ID < @UBOUND AND ROW_ID < @LOWWATER";
                                cmd.AddNewParameter("LBOUND", lBound);
                                cmd.AddNewParameter("UBOUND", lBound + 10000L);
                                cmd.AddNewParameter("LOWWATER", lowWater);
                                using (var e = ExportDbLinkRows(cmd, highWaterEntry, t).GetEnumerator())
                                    while (e.MoveNext())
                                    {
                                        // A window can return no rows because of the low-water
                                        // filter, and then it does not count as progress.
                                        more = true;
                                        yield return e.Current;
                                    }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Executes the specified command and reads its rows, returning a<br/>
        ///  binary representation of the rows as an IEnumerable&lt;byte[]&gt;.
        /// </summary>
        /// <param name="command">
        ///  The SQL command to execute.
        /// </param>
        /// <param name="highWaterEntry"></param>
        /// <param name="context"></param>
        /// <returns>
        ///  An IEnumerable&lt;byte[]&gt; containing the rows of data.
        /// </returns>
        IEnumerable<byte[]> ExportDbLinkRows(IDbCommand command, DbLinkTableHighWater highWaterEntry, string context)
        {
            // Stream layout per table: the schema, then a true marker followed by the values for
            // each row, then a false terminator.
            var chunker = new ChunkerStream();
            var serializer = new BinaryFormatter();
            using (var reader = command.ExecuteReader())
            {
                // An empty result writes nothing, not even the schema, so the receiver sees no
                // table block.
                if (reader.Read())
                {
                    DataTable schema = reader.GetSchemaTable();
                    // The schema is labelled with the table name so the receiver can tell which
                    // table the following rows belong to.
                    schema.TableName = context;
                    serializer.Serialize(chunker, schema);

                    while (chunker.NextChunk())
                    {
                        yield return chunker.GetBytes();
                    }

                    // The schema table holds one row per column, so this array fits one data row.
                    object[] dataRowValues = new object[schema.DefaultView.Count];
                    var rowCount = 0;

                    do
                    {
                        long id;
                        // The high-water mark advances as each row is read, before the consumer
                        // has handled its chunks.
                        if ((id = reader.GetField<long>(Constants.Tables.RowIdColumn)) > highWaterEntry.Highwater)
                            highWaterEntry.Highwater = id;

                        serializer.Serialize(chunker, true);

                        while (chunker.NextChunk())
                        {
                            yield return chunker.GetBytes();
                        }

                        // The same array is reused for every row. This works because each row is
                        // serialized before the next read.
                        reader.GetValues(dataRowValues);
                        serializer.Serialize(chunker, dataRowValues);

                        while (chunker.NextChunk())
                        {
                            yield return chunker.GetBytes();
                        }

                        rowCount++;
                    } while (reader.Read());

                    serializer.Serialize(chunker, false);

                    while (chunker.NextChunk())
                    {
                        yield return chunker.GetBytes();
                    }
                }
            }
        }

        #endregion
    }
}
