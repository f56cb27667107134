/*
 * Imports rows of several tables from an exported transfer stream into the database inside a
 * transaction the caller supplies, and writes the export file itself. Each import method picks a
 * pair of decoder delegates, NRBF or JalteNia. It builds a positional INSERT from the file's
 * schema with BuildInsertCommand, then reads rows while the boolean decoder returns true. Most of
 * them remap a row's foreign keys through the key maps returned by earlier imports and ask the
 * database whether a matching row exists, inserting only when it does not; they return a map from
 * file key to database id for the tables imported after them. So a table's map must exist before
 * any table that references it is imported. ExportAllDataToDbTransfer writes the meta tables, the
 * data tables and LOG_ENTRIES one after another into a single file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.DataAccess;
using Osprey.Common.Helpers;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common;

namespace Osprey.Common.DataAccess
{
    public partial class MeterPointsDal: DalBase<IOspreySqlProvider>, IMeterPointsDal
    {

        /// <summary>
        /// Returns a map from each row's primary key in the file to the id of the matching or newly
        /// inserted database row. A row matches when getPrimaryKeyByNameAndServiceProviderId finds
        /// a non-zero id for its name column. Example: a file row with key 7 whose name is already
        /// stored under id 42 adds 7→42 and inserts nothing.
        /// </summary>
        private Dictionary<int, int> ImportMeteringTemplatesTable(string primaryKeyColumnName, string nameColumnName,
            Dictionary<string, string> foreignKeyColumnsToTables, Dictionary<string, Dictionary<int, int>> foreignkeyLookup,
            Func<IDbConnection, IDbTransaction, string, int, int?> getPrimaryKeyByNameAndServiceProviderId,
            IDbConnection conn, IDbTransaction transaction, Stream stream, DataTable schema, string[] excludedColumnNames,
            bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            // Select the decoding method depending on the export type
            DecodeBoolDelegate decodeBoolMethod = null;
            DecodeDataTableValuesDelegate decodeDataTableValues = null;
            // The NRBF decoders are used unless useNrbf is false and useJalteNiaFormat is true, so
            // passing both flags as false still reads NRBF, and passing both as true also reads
            // NRBF.
            if (useNrbf || (!useJalteNiaFormat && !useNrbf))
            {
                decodeBoolMethod = NrbfHelper.DecodeBool;
                decodeDataTableValues = NrbfHelper.DecodeDataTableValues;
            }
            else if (useJalteNiaFormat)
            {
                decodeBoolMethod = JalteNiaFormatHelper.DecodeBool;
                decodeDataTableValues = JalteNiaFormatHelper.DecodeDataTableValues;
            }
            
            // The primary key is always excluded, so the database assigns it and hands it back
            // through RETURNING. BuildInsertCommand also adds to this same set the file columns
            // the target table lacks, plus ROW_ID, so the binding loop below skips exactly the
            // columns the command has no parameter for.
            var completeExcludedColumnNames = new HashSet<string>(new[]{primaryKeyColumnName});
            if (excludedColumnNames != null)
                completeExcludedColumnNames.UnionWith(excludedColumnNames);
            using (var innercmd = BuildInsertCommand(conn, transaction, schema,
                                                     completeExcludedColumnNames, primaryKeyColumnName, false)) {
                // A null command means the table name failed IsPlainIdentifier or the probe SELECT
                // against the table threw.
                if (innercmd == null)
                    throw new Exception("Unable to import: file not as expected for MeteringTemplates");
                // Binds the insert to the caller's transaction so every row commits or rolls back
                // together with the rest of the import.
                innercmd.Transaction = transaction;
                // The filter returns an empty array when the file has no such column, and indexing
                // [0] then throws IndexOutOfRangeException.
                int keyColumn = (int)schema.Select("ColumnName='" + primaryKeyColumnName + "'")[0]["ColumnOrdinal"];
                int nameColumn = (int)schema.Select("ColumnName='" + nameColumnName + "'")[0]["ColumnOrdinal"];
                // Maps file key to database id. A later row with the same file key overwrites the
                // earlier entry.
                var existingKeys = new Dictionary<int, int>();
                // Every row in the stream is preceded by a boolean flag, and a false flag ends the
                // table. The tokens are fresh default tokens, so the decoders are never cancelled
                // from here.
                while (decodeBoolMethod(stream, new CancellationToken())) {
                    var row = decodeDataTableValues(stream, new CancellationToken());
                    int key = Convert.ToInt32(row[keyColumn]);
                    string name = Convert.ToString(row[nameColumn]);
                    int providerId = 0;
                    // The service provider id passed is always 0.
                    int? id = getPrimaryKeyByNameAndServiceProviderId(conn, transaction, name, providerId);
                    // A null result and a zero result both mean "not stored", and either one leads
                    // to an insert.
                    if (!id.HasValue || id.Value == 0) {
                        int ordinal = 0;
                        int paramcnt = 0;
                        // Parameters are bound by position. paramcnt advances only for columns
                        // that are not excluded, which is the order in which BuildInsertCommand
                        // added them, since both walk schema.DefaultView and skip the same set.
                        for (; ordinal < row.Length; ordinal++) {
                            // The schema row at a given position is taken to describe the value at
                            // the same index in the decoded row.
                            string columnName = schema.DefaultView[ordinal]["ColumnName"].ToString();
                            if (!completeExcludedColumnNames.Contains(columnName)) {
                                string parentDbTableName;
                                // A DBNull foreign key (a detached meter point's meter) stays null.
                                if (row[ordinal] != DBNull.Value && foreignKeyColumnsToTables.TryGetValue(columnName, out parentDbTableName)) {
                                    var lookup = foreignkeyLookup[columnName];
                                    // Every other foreign key value in the file must be present in the
                                    // lookup built by the earlier table import, or a
                                    // KeyNotFoundException aborts the import.
                                    row[ordinal] = lookup[Convert.ToInt32(row[ordinal])];
                                }
                                (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = row[ordinal];
                            }
                        }
                        // The scalar is the value of the primary key column from RETURNING, that
                        // is, the new database id. The cast throws if the provider returns any
                        // type other than int.
                        id = (int)innercmd.ExecuteScalar();
                    }
                    // Both found rows and newly inserted rows are recorded, so later tables can
                    // remap every key from this file.
                    existingKeys[key] = id.Value;
                }

                return existingKeys;
            }
        }

        /// <summary>
        /// Matches a row on two keys: an int column, which may be DBNull, and a string column. The
        /// int key is remapped first when the lookup holds a dictionary for that column. Example:
        /// int key 3, lookup {3→10} and string "A" make getPrimaryKeyByNameAndId(conn, transaction,
        /// 10, "A") the existence check. Returns a map from file key to database id.
        /// </summary>
        private Dictionary<int, int> ImportMeteringConfigTable(string primaryKeyColumnName, string uniqueIntKeyColumnName1, string uniqueStringKeyColumnName2,
            Func<IDbConnection, IDbTransaction, int?,string, int?> getPrimaryKeyByNameAndId,
            IDbConnection conn, IDbTransaction transaction, Stream stream, DataTable schema, string[] excludedColumnNames,
            Dictionary<string, Dictionary<int,int>> lookup, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            // Select the decoding method depending on the export type
            DecodeBoolDelegate decodeBoolMethod = null;
            DecodeDataTableValuesDelegate decodeDataTableValues = null;
            if (useNrbf || (!useJalteNiaFormat && !useNrbf))
            {
                decodeBoolMethod = NrbfHelper.DecodeBool;
                decodeDataTableValues = NrbfHelper.DecodeDataTableValues;
            }
            else if (useJalteNiaFormat)
            {
                decodeBoolMethod = JalteNiaFormatHelper.DecodeBool;
                decodeDataTableValues = JalteNiaFormatHelper.DecodeDataTableValues;
            }


            var completeExcludedColumnNames = new HashSet<string>(new[] { primaryKeyColumnName });
            if (excludedColumnNames != null)
                completeExcludedColumnNames.UnionWith(excludedColumnNames);
            using (var innercmd = BuildInsertCommand(conn, transaction, schema,
                                                     completeExcludedColumnNames, primaryKeyColumnName, false))
            {
                if (innercmd == null)
                    throw new Exception("Unable to import: file not as expected for MeteringConfig");
                innercmd.Transaction = transaction;
                int keyColumn = (int)schema.Select("ColumnName='" + primaryKeyColumnName + "'")[0]["ColumnOrdinal"];
                int intKeyColumn1 = (int)schema.Select("ColumnName='" + uniqueIntKeyColumnName1 + "'")[0]["ColumnOrdinal"];
                int strKeyColumn2 = (int)schema.Select("ColumnName='" + uniqueStringKeyColumnName2+ "'")[0]["ColumnOrdinal"];
                var existingKeys = new Dictionary<int, int>();
                while (decodeBoolMethod(stream, new CancellationToken()))
                {
                    var row = decodeDataTableValues(stream, new CancellationToken());
                    int key = Convert.ToInt32(row[keyColumn]);
                    // A DBNull int key stays null and is passed to the existence check unchanged,
                    // skipping the remap.
                    int? intKey1 = null;
                    if(row[intKeyColumn1] != DBNull.Value)
                        intKey1 = Convert.ToInt32(row[intKeyColumn1]);
                    string strKey2 = Convert.ToString(row[strKeyColumn2]);

                    Dictionary<int, int> intDict1Lookup = null;
                    // Without a dictionary for this column the file value is used as is. With one,
                    // a value that is not in it makes the indexer throw KeyNotFoundException.
                    lookup.TryGetValue(uniqueIntKeyColumnName1, out intDict1Lookup);
                    if(intDict1Lookup != null && intKey1.HasValue)
                        intKey1 = intDict1Lookup[intKey1.Value];
                    
                    int? id = getPrimaryKeyByNameAndId(conn, transaction, intKey1, strKey2); 
                    if (!id.HasValue || id.Value == 0)
                    {
                        int ordinal = 0;
                        int paramcnt = 0;
                        for (; ordinal < row.Length; ordinal++)
                        {
                            string columnName = (string)schema.DefaultView[ordinal]["ColumnName"];
                            if (!completeExcludedColumnNames.Contains(columnName))
                            {
                                // DBNull is bound straight away, so a null foreign key never
                                // reaches a lookup dictionary.
                                if (row[ordinal] == DBNull.Value)
                                {
                                    (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = DBNull.Value;
                                    continue;
                                }
                                Dictionary<int, int> dict = null;
                                lookup.TryGetValue(columnName, out dict);
                                // A column that has a dictionary in the lookup is a foreign key to
                                // an earlier import, and its file id is replaced by the database
                                // id.
                                if (dict != null)
                                {
                                    (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = dict[Convert.ToInt32(row[ordinal])];
                                }
                                else
                                {
                                    // DateTime values are bound as text produced by
                                    // Convert.ToString, which uses the current culture's format.
                                    // All other values are bound unchanged.
                                    if (row[ordinal] != null && row[ordinal].GetType() == typeof(DateTime)) // Fix for legacy dates
                                        (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = Convert.ToString(row[ordinal]);
                                    else
                                        (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = row[ordinal];
                                }
                            }
                        }
                        id = (int)innercmd.ExecuteScalar();
                    }
                    existingKeys[key] = id.Value;
                }

                return existingKeys;
            }
        }

        /// <summary>
        /// Matches a row on two int columns, each remapped through the lookup when a dictionary for
        /// its column exists, and returns a map from file key to database id. Both key columns must
        /// hold values: Convert.ToInt32 on DBNull throws InvalidCastException. Example: keys 5 and
        /// 9 with maps {5→50} and {9→90} are checked as (50, 90).
        /// </summary>
        private Dictionary<int, int> ImportMeterMonitorsTable(string primaryKeyColumnName, string uniqueIntKeyColumnName1, string uniqueIntKeyColumnName2,
            Func<IDbConnection, IDbTransaction, int, int, int?> getPrimaryKeyByIds,
            IDbConnection conn, IDbTransaction transaction, Stream stream, DataTable schema, string[] excludedColumnNames,
            Dictionary<string, Dictionary<int, int>> lookup, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            // Select the decoding method depending on the export type
            DecodeBoolDelegate decodeBoolMethod = null;
            DecodeDataTableValuesDelegate decodeDataTableValues = null;
            if (useNrbf || (!useJalteNiaFormat && !useNrbf))
            {
                decodeBoolMethod = NrbfHelper.DecodeBool;
                decodeDataTableValues = NrbfHelper.DecodeDataTableValues;
            }
            else if (useJalteNiaFormat)
            {
                decodeBoolMethod = JalteNiaFormatHelper.DecodeBool;
                decodeDataTableValues = JalteNiaFormatHelper.DecodeDataTableValues;
            }
            
            var completeExcludedColumnNames = new HashSet<string>(new[] { primaryKeyColumnName });
            if (excludedColumnNames != null)
                completeExcludedColumnNames.UnionWith(excludedColumnNames);
            using (var innercmd = BuildInsertCommand(conn, transaction, schema,
                                                     completeExcludedColumnNames, primaryKeyColumnName, false))
            {
                if (innercmd == null)
                    throw new Exception("Unable to import: file not as expected for MeterMonitors");
                innercmd.Transaction = transaction;
                int keyColumn = (int)schema.Select("ColumnName='" + primaryKeyColumnName + "'")[0]["ColumnOrdinal"];
                int intKeyColumn1 = (int)schema.Select("ColumnName='" + uniqueIntKeyColumnName1 + "'")[0]["ColumnOrdinal"];
                int intKeyColumn2 = (int)schema.Select("ColumnName='" + uniqueIntKeyColumnName2 + "'")[0]["ColumnOrdinal"];
                var existingKeys = new Dictionary<int, int>();
                while (decodeBoolMethod(stream, new CancellationToken()))
                {
                    var row = decodeDataTableValues(stream, new CancellationToken());
                    int key = Convert.ToInt32(row[keyColumn]);
                    int intKey1 = Convert.ToInt32(row[intKeyColumn1]);
                    int intKey2 = Convert.ToInt32(row[intKeyColumn2]);

                    Dictionary<int, int> intDict1Lookup = null;
                    lookup.TryGetValue(uniqueIntKeyColumnName1, out intDict1Lookup);
                    if (intDict1Lookup != null)
                        intKey1 = intDict1Lookup[intKey1];
                    Dictionary<int, int> intDict2Lookup = null;
                    lookup.TryGetValue(uniqueIntKeyColumnName2, out intDict2Lookup);
                    if (intDict2Lookup != null)
                        intKey2 = intDict2Lookup[intKey2];

                    int? id = getPrimaryKeyByIds(conn, transaction, intKey1, intKey2);
                    if (!id.HasValue || id.Value == 0)
                    {
                        int ordinal = 0;
                        int paramcnt = 0;
                        for (; ordinal < row.Length; ordinal++)
                        {
                            string columnName = (string)schema.DefaultView[ordinal]["ColumnName"];
                            if (!completeExcludedColumnNames.Contains(columnName))
                            {
                                Dictionary<int, int> dict = null;
                                lookup.TryGetValue(columnName, out dict);
                                // Columns with a lookup dictionary are remapped. Every other
                                // value, DBNull included, is bound unchanged.
                                if (dict != null)
                                {
                                    (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = dict[Convert.ToInt32(row[ordinal])];
                                }
                                else
                                    (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = row[ordinal];
                            }
                        }
                        id = (int)innercmd.ExecuteScalar();
                    }
                    existingKeys[key] = id.Value;
                }

                return existingKeys;
            }
        }
        
        /// <summary>
        /// Inserts every row without first checking for an existing one and returns no key map.
        /// Rows that hit a primary or unique key violation are skipped. The key columns are fixed
        /// names, and the file must contain all three of them, or the schema lookups below throw.
        /// </summary>
        private void ImportVectoTable(IDbConnection conn, IDbTransaction transaction, Stream stream, DataTable schema, string[] excludedColumnNames,
            Dictionary<string, Dictionary<int, int>> lookup, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            // Select the decoding method depending on the export type
            DecodeBoolDelegate decodeBoolMethod = null;
            DecodeDataTableValuesDelegate decodeDataTableValues = null;
            if (useNrbf || (!useJalteNiaFormat && !useNrbf))
            {
                decodeBoolMethod = NrbfHelper.DecodeBool;
                decodeDataTableValues = NrbfHelper.DecodeDataTableValues;
            }
            else if (useJalteNiaFormat)
            {
                decodeBoolMethod = JalteNiaFormatHelper.DecodeBool;
                decodeDataTableValues = JalteNiaFormatHelper.DecodeDataTableValues;
            }

            var idKeyColumnName1 = "METERING_CONFIG_ID";
            var idKeyColumnName2 = "METER_POINT_ID";
            var idKeyColumnName3 = "INSTRUMENT_CONFIG_KEY";

            // The HashSet constructor throws ArgumentNullException if excludedColumnNames is null.
            // Unlike the other imports, no primary key is added to the exclusions here.
            var completeExcludedColumnNames = new HashSet<string>(excludedColumnNames);
            
            // METERING_CONFIG_ID is passed as the RETURNING column but is not excluded, so it is
            // inserted from the file. The returned value is discarded below.
            using (var innercmd = BuildInsertCommand(conn, transaction, schema,
                                                     completeExcludedColumnNames, idKeyColumnName1, false))
            {
                if (innercmd == null)
                    throw new Exception("Unable to import: file not as expected for Vecto");
                innercmd.Transaction = transaction;
                // Despite its name, this holds the column ordinal of METERING_CONFIG_ID, not an
                // id.
                int meterVectoConfigId = (int)schema.Select("ColumnName='" + idKeyColumnName1 + "'")[0]["ColumnOrdinal"];
                int idKeyColumnOrd2 = (int)schema.Select("ColumnName='" + idKeyColumnName2 + "'")[0]["ColumnOrdinal"];
                int idKeyColumnOrd3 = (int)schema.Select("ColumnName='" + idKeyColumnName3 + "'")[0]["ColumnOrdinal"];
                while (decodeBoolMethod(stream, new CancellationToken()))
                {
                    var row = decodeDataTableValues(stream, new CancellationToken());
                    // METERING_CONFIG_ID must be present in every row. METER_POINT_ID may be
                    // DBNull.
                    int keyId1 = Convert.ToInt32(row[meterVectoConfigId]);

                    int? keyId2 = null;
                    if (row[idKeyColumnOrd2] != DBNull.Value)
                        keyId2 = Convert.ToInt32(row[idKeyColumnOrd2]);

                    Dictionary<int, int> dict = null;
                    // Remaps the config id through the lookup entry for METERING_CONFIG_ID when
                    // one exists. A value missing from that dictionary throws.
                    lookup.TryGetValue(idKeyColumnName1, out dict);
                    if (dict != null)
                        keyId1 = dict[keyId1];
                    Dictionary<int, int> dict2 = null;

                    // A null meter point id is not remapped, and it reaches its parameter as a
                    // boxed null int?, which is a null reference rather than DBNull.Value.
                    if (keyId2.HasValue)
                    {
                        lookup.TryGetValue(idKeyColumnName2, out dict2);
                        if (dict2 != null)
                            keyId2 = dict2[keyId2.Value];
                    }
                    
                    int ordinal = 0;
                    int paramcnt = 0;
                    for (; ordinal < row.Length; ordinal++)
                    {
                        string columnName = (string) schema.DefaultView[ordinal]["ColumnName"];
                        if (!completeExcludedColumnNames.Contains(columnName))
                        {
                            // Only the two id columns take remapped values. All others,
                            // INSTRUMENT_CONFIG_KEY included, are bound as read.
                            if (columnName.Equals(idKeyColumnName1))
                                (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = keyId1;
                            else if (columnName.Equals(idKeyColumnName2))
                                (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = keyId2;
                            else
                                (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = row[ordinal];
                        }
                    }

                    // The error is recognised by a case-sensitive prefix of the exception message.
                    // Any other failure propagates and aborts the import.
                    try
                    {
                        innercmd.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        if (!ex.Message.StartsWith("violation of PRIMARY or UNIQUE KEY constraint"))
                            throw;
                    }
                }
            }
        }
        
        /// <summary>
        /// Matches a segment on two int keys and a string key, and returns a map from file key to
        /// database id. Rows whose first key is missing from its lookup dictionary are skipped and
        /// get no entry in the returned map. Example: keys (4, 0, "S1") with maps {4→40} and {0→0}
        /// are checked as (40, 0, "S1").
        /// </summary>
        private Dictionary<int, int> ImportSegmentsTable(string primaryKeyColumnName, string uniqueIntKeyColumnName1, string uniqueIntKeyColumnName2,
            string uniqueStringKeyColumnName3,
            Func<IDbConnection, IDbTransaction, int, int, string, int?> getPrimaryKeyByNameAndId,
            IDbConnection conn, IDbTransaction transaction, Stream stream, DataTable schema, string[] excludedColumnNames,
            Dictionary<string, Dictionary<int, int>> lookup, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            // Select the decoding method depending on the export type
            DecodeBoolDelegate decodeBoolMethod = null;
            DecodeDataTableValuesDelegate decodeDataTableValues = null;
            if (useNrbf || (!useJalteNiaFormat && !useNrbf))
            {
                decodeBoolMethod = NrbfHelper.DecodeBool;
                decodeDataTableValues = NrbfHelper.DecodeDataTableValues;
            }
            else if (useJalteNiaFormat)
            {
                decodeBoolMethod = JalteNiaFormatHelper.DecodeBool;
                decodeDataTableValues = JalteNiaFormatHelper.DecodeDataTableValues;
            }
            

            var completeExcludedColumnNames = new HashSet<string>(new[] { primaryKeyColumnName });
            if (excludedColumnNames != null)
                completeExcludedColumnNames.UnionWith(excludedColumnNames);
            using (var innercmd = BuildInsertCommand(conn, transaction, schema,
                                                     completeExcludedColumnNames, primaryKeyColumnName, false))
            {
                if (innercmd == null)
                    throw new Exception("Unable to import: file not as expected for Segments");
                innercmd.Transaction = transaction;
                int keyColumn = (int)schema.Select("ColumnName='" + primaryKeyColumnName + "'")[0]["ColumnOrdinal"];
                int intKeyColumn1 = (int)schema.Select("ColumnName='" + uniqueIntKeyColumnName1 + "'")[0]["ColumnOrdinal"];
                int intKeyColumn2 = (int)schema.Select("ColumnName='" + uniqueIntKeyColumnName2 + "'")[0]["ColumnOrdinal"];
                int strKeyColumn3 = (int)schema.Select("ColumnName='" + uniqueStringKeyColumnName3 + "'")[0]["ColumnOrdinal"];
                var existingKeys = new Dictionary<int, int>();
                while (decodeBoolMethod(stream, new CancellationToken()))
                {
                    var row = decodeDataTableValues(stream, new CancellationToken());
                    int key = Convert.ToInt32(row[keyColumn]);
                    int intKey1 = Convert.ToInt32(row[intKeyColumn1]);
                    // A segment with no meter segment id (DBNull) takes 0, which matches no stored segment.
                    int intKey2 = row[intKeyColumn2] == DBNull.Value ? 0 : Convert.ToInt32(row[intKeyColumn2]);
                    string strKey3 = Convert.ToString(row[strKeyColumn3]);

                    Dictionary<int, int> intDict1Lookup = null;
                    lookup.TryGetValue(uniqueIntKeyColumnName1, out intDict1Lookup);
                    // When the lookup fails, TryGetValue overwrites intKey1 with 0, but the row is
                    // abandoned, so that value is never used.
                    if (intDict1Lookup != null && !intDict1Lookup.TryGetValue(intKey1, out intKey1))
                        continue; // Meter not imported

                    Dictionary<int, int> intDict2Lookup = null;
                    lookup.TryGetValue(uniqueIntKeyColumnName2, out intDict2Lookup);
                    // When a dictionary exists for this column, every intKey2 must be a key in it,
                    // including the 0 that stands for DBNull, or the indexer throws.
                    if (intDict2Lookup != null)
                        intKey2 = intDict2Lookup[intKey2];

                    int? id = getPrimaryKeyByNameAndId(conn, transaction, intKey1, intKey2, strKey3);
                    if (!id.HasValue || id.Value == 0)
                    {
                        int ordinal = 0;
                        int paramcnt = 0;
                        for (; ordinal < row.Length; ordinal++)
                        {
                            string columnName = (string)schema.DefaultView[ordinal]["ColumnName"];
                            if (!completeExcludedColumnNames.Contains(columnName))
                            {
                                Dictionary<int, int> dict = null;
                                lookup.TryGetValue(columnName, out dict);
                                if (dict != null)
                                {
                                    (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = dict[Convert.ToInt32(row[ordinal])];
                                }
                                else
                                {
                                    // DateTime values are bound as text produced by
                                    // Convert.ToString in the current culture.
                                    if (row[ordinal] != null && row[ordinal].GetType() == typeof(DateTime)) // Fix for legacy dates
                                        (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = Convert.ToString(row[ordinal]);
                                    else
                                        (innercmd.Parameters[paramcnt++] as IDbDataParameter).Value = row[ordinal];
                                }
                            }
                        }
                        id = (int)innercmd.ExecuteScalar();
                    }
                    existingKeys[key] = id.Value;
                }

                return existingKeys;
            }
        }

        /// <summary>
        /// Inserts rows whose key columns do not yet match a stored row, judged by a COUNT query
        /// over primaryKeyColumns. It returns no key map. ROW_ID is excluded because
        /// BuildInsertCommand fills it from a generator, and no RETURNING column is requested.
        /// </summary>
        private void ImportInstrumentConfigurationsTable(Dictionary<string, Dictionary<int, int>> lookup,
            IDbConnection conn, IDbTransaction transaction, Stream stream, DataTable schema, string[] primaryKeyColumns, 
            bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            // Select the decoding method depending on the export type
            DecodeBoolDelegate decodeBoolMethod = null;
            DecodeDataTableValuesDelegate decodeDataTableValues = null;
            if (useNrbf || (!useJalteNiaFormat && !useNrbf))
            {
                decodeBoolMethod = NrbfHelper.DecodeBool;
                decodeDataTableValues = NrbfHelper.DecodeDataTableValues;
            }
            else if (useJalteNiaFormat)
            {
                decodeBoolMethod = JalteNiaFormatHelper.DecodeBool;
                decodeDataTableValues = JalteNiaFormatHelper.DecodeDataTableValues;
            }

            // This set is passed to BuildInsertCommand, which adds to it the file columns the
            // table lacks. A key column added this way is never bound to the check command.
            var excludedColumnNames = new HashSet<string> {"ROW_ID"};
            using (var innercmd = BuildInsertCommand(conn, transaction, schema, excludedColumnNames, null, false))
            {
                if (innercmd == null)
                    throw new Exception("Unable to import: file not as expected for InstrumentConfigurations");

                using (var chkcmd = BuildCheckCommand(conn, schema.TableName, primaryKeyColumns))
                {

                    innercmd.Transaction = transaction;
                    chkcmd.Transaction = transaction;
                    // Indexed by schema ordinal, so a decoded row must have no more values than
                    // the schema has rows.
                    var chkColumns = new bool[schema.DefaultView.Count]; // Mark the column ordinals of the columns to check
                    int maxChkColumn = 0;
                    // maxChkColumn ends as the highest key ordinal, the point in the row where
                    // every check parameter has been bound. Example: keys at ordinals 1 and 3 give
                    // maxChkColumn 3, and the check runs while column 3 is processed.
                    foreach (var pkColumnName in primaryKeyColumns)
                    {
                        var ordinal = (int)schema.Select("ColumnName='" + pkColumnName + "'")[0]["ColumnOrdinal"];
                        if (ordinal > maxChkColumn)
                            maxChkColumn = ordinal;
                        chkColumns[ordinal] = true;
                    }
                    while (decodeBoolMethod(stream, new CancellationToken()))
                    {
                        var row = decodeDataTableValues(stream, new CancellationToken());
                        int currParam = 0;
                        int currChkParam = 0;

                        bool goAhead = true;
                        for (int ordinal = 0; ordinal < row.Length; ordinal++)
                        {
                            Dictionary<int, int> dict = null;
                            var columnName = (string)schema.DefaultView[ordinal]["ColumnName"];
                            if (!excludedColumnNames.Contains(columnName))
                            {
                                lookup.TryGetValue(columnName, out dict);
                                object rowVal;
                                if (dict != null)
                                {
                                    rowVal = dict[Convert.ToInt32(row[ordinal])];
                                }
                                else
                                    rowVal = row[ordinal];
                                (innercmd.Parameters[currParam++] as IDbDataParameter).Value = rowVal;
                                // Check parameters are filled in ascending column order, while
                                // BuildCheckCommand creates them in primaryKeyColumns order. The
                                // two orders must agree, so keys have to be listed in ascending
                                // schema ordinal.
                                if (chkColumns[ordinal])
                                    (chkcmd.Parameters[currChkParam++] as IDbDataParameter).Value = rowVal;
                                if (ordinal == maxChkColumn)
                                {
                                    // The COUNT(1) result is converted to int, whatever integer
                                    // type the provider returns for it (Firebird: 64-bit).
                                    int count = Convert.ToInt32(chkcmd.ExecuteScalar());
                                    // A match stops the row at once. The remaining columns are
                                    // left unbound, and the insert is skipped.
                                    if (count > 0)
                                    {
                                        goAhead = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (goAhead)
                            innercmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private IDbCommand BuildCheckCommand(IDbConnection conn, string tableName, string[] checkColumnNames)
        {
            var chkcmd = Osprey.Common.Helpers.DbHelper.CreateDbCommand(conn);
            var sb = new StringBuilder();
            sb.AppendFormat("SELECT COUNT(1) FROM {0} WHERE ", tableName);
            foreach (var cCn in checkColumnNames)
            {
                sb.AppendFormat("{0} = @{0} AND ", cCn);
                DataExtentionsClass.AddNewParameter(chkcmd, cCn);
            }
            sb.Remove(sb.Length - 4, 4);
            chkcmd.CommandText = sb.ToString();
            return chkcmd;
        }

        /// <summary>
        /// Accepts only non-empty names made of letters, digits, '_' and '$'. char.IsLetterOrDigit
        /// follows Unicode, so non-ASCII letters also pass. Example: "METER_POINTS" passes, while
        /// "A B" and "T;" fail.
        /// </summary>
        private static bool IsPlainIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            foreach (var c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$')
                    return false;
            }
            return true;
        }

        private IDbCommand BuildInsertCommand(IDbConnection conn, IDbTransaction transaction, DataTable schema, HashSet<string> excludedColumns, string idColumn, bool updateOrInsert)
        {
            // The table name is pasted into SQL text, so names other than plain identifiers yield
            // null instead of a command.
            if (!IsPlainIdentifier(schema.TableName))
                return null;
            var cmd = Osprey.Common.Helpers.DbHelper.CreateDbCommand(conn);
            var sbInsert = new StringBuilder();
            var sbValues = new StringBuilder();
            // UPDATE OR INSERT is used only when updateOrInsert is true. Every caller in this file
            // passes false.
            var insert = updateOrInsert ? "UPDATE OR INSERT" : "INSERT";
            sbInsert.AppendFormat("{0} INTO {1} (", insert, schema.TableName);
            // ROW_ID is always the last column, and its value comes from the generator appended
            // below, not from the file.
            sbValues.Append(", ROW_ID) VALUES (");
            cmd.CommandText = "SELECT * FROM " + schema.TableName;
            cmd.Transaction = transaction;
            try
            {
               // The reader is opened only so that GetSchemaTable can report the table's columns.
               // No rows are read.
               using (var dr = cmd.ExecuteReader())
                {
                    var inDbColumns = new HashSet<string>();
                    foreach (var drv in dr.GetSchemaTable().DefaultView)
                    {
                        var row = (DataRowView) drv;
                        var colName = (string) row["ColumnName"];
                        inDbColumns.Add(colName);
                    }

                    foreach (var drv in schema.DefaultView)
                    {
                        var row = (DataRowView) drv;
                        var colName = (string) row["ColumnName"];
                        if( !inDbColumns.Contains(colName))
                            excludedColumns.Add(colName);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged as a warning and null is returned. Each caller turns that
                // into its own "Unable to import" exception.
                _logger.WarnException("Unable to import data from table: " + schema.TableName, ex);
                return null;
            }

            foreach (var drv in schema.DefaultView)
            {
                var row = (DataRowView)drv;
                var colName = (string)row["ColumnName"];
                if (!excludedColumns.Contains(colName))
                {
                    sbInsert.AppendFormat("{0}, ", colName);
                    sbValues.AppendFormat("@{0}, ", colName);
                    // Parameters are added in the same order as the column list and placeholders.
                    // Callers bind them by index in that order.
                    cmd.AddNewParameter(colName);
                }
            }
            sbInsert.Remove(sbInsert.Length - 2, 2);
            sbValues.Remove(sbValues.Length - 2, 2);
            sbValues.Append(", ((select next value for gen_row_id FROM RDB$DATABASE)))");
            if (idColumn != null)
            {
                sbValues.AppendFormat(" RETURNING ( {0} )", idColumn);
                // The RETURNING parameter is added after every column parameter. Callers bind only
                // up to the last included column, so they never touch it.
                cmd.AddNewParameter(idColumn);
            }
            sbInsert.Append(sbValues);
            cmd.CommandText = sbInsert.ToString();
            // Added after the SQL is built, so the callers' binding loops skip a ROW_ID column in
            // the file.
            excludedColumns.Add("ROW_ID");
            return cmd;
        }

        /// <summary>
        /// Creates or overwrites the file and writes three passes into the same stream: the meta
        /// tables, the data tables, then LOG_ENTRIES. Only the meta pass passes false as the
        /// seventh argument. The output is gzip-compressed when the file name ends with "gz", a
        /// case-sensitive test that also matches names like "datagz".
        /// </summary>
        public void ExportAllDataToDbTransfer(string filename, string clientId, IProgressIndicator progressIndicator, ICancellation cancelToken, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            using (var fs = new FileStream(filename, FileMode.Create))
            using (var conn = CreateConnection())
            {
                conn.Open();
                using (var cmd = Osprey.Common.Helpers.DbHelper.CreateDbCommand(conn))
                {
                    Stream fsMain = fs;
                    if(filename.EndsWith("gz"))
                        fsMain = new GZipStream(fs, CompressionMode.Compress);
                    // Disposing fsMain first writes out the compressed data before the file is
                    // closed. When no compression is used, fsMain is the FileStream itself, and
                    // disposing it twice has no further effect.
                    using (fsMain)
                    {
                        // Each pass gets its own copy of the provider's table-name list.
                        ExportAllDataToDbTransfer(new List<string>(SqlProvider.ExportMetaTableNames), progressIndicator, cancelToken, exportMeterKeys, cmd, fsMain, false, useNrbf, useJalteNiaFormat);
                        ExportAllDataToDbTransfer(new List<string>(SqlProvider.DataTableNames), progressIndicator, cancelToken, exportMeterKeys, cmd, fsMain, true, useNrbf, useJalteNiaFormat);
                        ExportAllDataToDbTransfer(new List<string>(new[] { "LOG_ENTRIES" }), progressIndicator, cancelToken, exportMeterKeys, cmd, fsMain, true, useNrbf, useJalteNiaFormat);
                    }
                }
            }
        }
    }
}
