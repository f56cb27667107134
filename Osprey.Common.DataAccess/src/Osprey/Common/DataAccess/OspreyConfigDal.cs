/*
 * Reads and writes application settings in the database through the injected SQL provider: the
 * config row, the cultures, the fleet password, a name/value environment table and per-table
 * high-water marks. The parameter tree merges graph-node rows with telemetry channel rows, and
 * both row mappers resolve parameter types through a lookup that is filled when MonitorsDal is
 * injected. Environment reads and writes that take no connection open their own. The overloads
 * that take a connection and transaction let a caller group several steps in one transaction.
 * Export settings combine the environment table with an app setting and a marker file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Exported through MEF as IOspreyConfigDal; NonShared gives each import its own instance, so
    /// each instance fills its own parameter type lookup.
    /// </summary>
    [Export(typeof(IOspreyConfigDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class OspreyConfigDal : DalBase<IOspreySqlProvider>, IOspreyConfigDal
    {
        private IMonitorsDal _monitorsDal;
        
        /// <summary>
        /// Maps a monitor parameter type id to its type. The row mappers index it directly, so an
        /// id missing from it throws KeyNotFoundException while rows are read.
        /// </summary>
        public Dictionary<int, MonitorParameterType> MonitorParameterTypeLookup => _monitorParameterTypeLookup;
        private Dictionary<int, MonitorParameterType> _monitorParameterTypeLookup = new Dictionary<int, MonitorParameterType>();

        #region "Properties"

        [Import(typeof(IOspreySqlProvider))]
        public override sealed IOspreySqlProvider SqlProvider { get; set; }

        [Import(typeof(IMonitorsDal))]
        public IMonitorsDal MonitorsDal
        {
            get
            {
                return _monitorsDal;
            }
            set
            {
                _monitorsDal = value;
                // This reads SqlProvider.DbName, so SqlProvider must already be set when
                // MonitorsDal is assigned. When DbName is null the lookup stays empty, and any
                // later row that carries a parameter type id fails.
                if (SqlProvider.DbName != null)
                {
                    foreach (MonitorParameterType monitorParameterType in _monitorsDal.ListMonitorParameterTypes())
                    {
                        // Indexer assignment rather than Add, so a duplicate id keeps the last
                        // type listed and setting MonitorsDal again refreshes entries without
                        // throwing.
                        MonitorParameterTypeLookup[monitorParameterType.Id] = monitorParameterType;
                    }
                }
            }
        }


        #endregion

        #region "Constructor"

        public OspreyConfigDal()
            : base()
        {
        }

        #endregion

        #region "Osprey Config"

        public OspreyConfig ListConfig()
        {
            return ExecuteReaderSingle(SqlProvider.ListOspreyConfig(), ToOspreyConfig);
        }

        public void UpdateConfig(OspreyConfig config)
        {
            ExecuteUpdate(SqlProvider.UpdateOspreyConfig(), config, CreateOspreyConfigUpdateParams);
        }

        #endregion

        #region "Cultures"

        public IEnumerable<OspreyCulture> ListCultures()
        {
            return ExecuteReader(SqlProvider.ListCultures(), ToOspreyCulture);
        }

        #endregion

        #region "Fleet Password"

        [Obsolete("ListFleetPassword is deprecated, please use ListEncryptedFleetPassword instead.")]
        public string ListFleetPassword()
        {
            return ExecuteScalar<string>(SqlProvider.ListFleetPassword());
        }

        public string ListEncryptedFleetPassword()
        {
            return ExecuteScalar<string>(SqlProvider.ListEncryptedFleetPassword());
        }

        #endregion

        #region "Meter Parameters"

        public GraphNode GetOspreyParameterTree(bool includeMeterTelemetry)
        {
            // create a root 
            GraphNode root = new GraphNode
            {
                Name = "Root",
                ShortName = "Root",
                LongName = "Root"
            };

            // read in all of the nodes 
            var nodes = GetAllGraphNodes(includeMeterTelemetry);
            // create a quick lookup 
            var lookup = new Dictionary<string, GraphNode>();
            // Nodes are keyed by Name; when two nodes share a name, the later one wins the lookup
            // entry.
            nodes.ToList().ForEach((n) => lookup[n.Name] = n);

            // now link all of the nodes into a heiararchy 
            foreach (var item in nodes)
            {
                if (item.ParentName == null)
                {
                    // a node with no parent 
                    root.Children.Add(item);
                    item.Parent = root;
                }
                else
                {
                    // Every non-null ParentName must match the Name of some node, or the indexer
                    // throws. Telemetry nodes use the parent name "Telemetry", so the graph-node
                    // rows must include a node with that name.
                    item.Parent = lookup[item.ParentName];
                    item.Parent.Children.Add(item);
                }
            }
            return root;
        }

        public IList<GraphNode> GetAllGraphNodes(bool includeMeterTelemetry)
        {
            // Graph-node rows come first and the sorted telemetry nodes are appended after them,
            // which sets the order of children in the tree.
            List<GraphNode> nodes = ExecuteReader(SqlProvider.GetAllGraphNodes(), ToGraphNode).ToList();

            nodes.AddRange(GetAllTelemetryNodes(includeMeterTelemetry));
            
            return nodes;
        }

        public IList<GraphNode> GetAllTelemetryNodes(bool includeMeterTelemetry)
        {
            var nodes = ExecuteReader(SqlProvider.GetAllTelemetryChannels(includeMeterTelemetry), TelemetryChannelToGraphNode).ToList();

            // The telemetry list is ordered by LongName with culture-sensitive string comparison.
            nodes.Sort((a, b) => a.LongName.CompareTo(b.LongName));

            return nodes;
        }

        #endregion

        #region "Config Options"

        public bool GetAutoRetrieve()
        {
            return GetEnvironmentValue("Osprey.AutoRetrieveData", false);
        }

        public bool GetSyncLegacyInstrumentClockOnDownload()
        {
            return GetEnvironmentValue("Osprey.SyncLegacyInstrumentClockOnDownload", false);
        }

        public bool GetElvolioExportEnabled()
        {
            string defaultElvolioExport = ConfigurationManager.AppSettings["ElvolioExportEnabled"];
            // Only a case-insensitive "true" counts as enabled, so "True" gives true and "yes" or
            // "1" give false.
            bool bDefaultElvolioExport = ((defaultElvolioExport != null) && (defaultElvolioExport.ToLower().Equals("true")));

            bool bDatabaseElvolioExport = GetEnvironmentValue("Osprey.ElvolioExportEnabled", false);

            // A present app setting that disagrees with the database value is written back to the
            // database and wins. For example, setting "false" with a stored true stores false and
            // returns false without checking the marker file. When the setting is absent or
            // already agrees, the marker-file check below decides.
            if (defaultElvolioExport != null && bDefaultElvolioExport != bDatabaseElvolioExport)
            {
                SetEnvironmentValue("Osprey.ElvolioExportEnabled", bDefaultElvolioExport);
                return bDefaultElvolioExport;
            }

            string ospreyLightDir = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string eskomexportEnabledFilePath = System.IO.Path.Combine(ospreyLightDir, "ElvolioExportEnabled.txt");

            // A marker file next to the executing assembly forces the result to true; otherwise
            // the stored value, defaulting to false, is returned.
            if (System.IO.File.Exists(eskomexportEnabledFilePath))
                return true;
            else
                return bDatabaseElvolioExport;
        }

        public bool GetElvolioExportSecondary()
        {
            return GetEnvironmentValue("Osprey.ElvolioExportSecondary", false);
        }

        public string GetElvolioExportPath()
        {
            // BaseDirectory normally ends with a separator, so the first GetParent only strips it.
            // For example, "C:\App\bin\" gives "C:\App\ElvolioExport".
            string defaultElvolioExportPath = Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).ToString()).ToString() + "\\ElvolioExport";

            // A stored environment value replaces the computed default path.
            return GetEnvironmentValue("Osprey.ElvolioExportPath", defaultElvolioExportPath);
        }

        public int GetElvolioExportMinutes()
        {
            // These defaults apply only when no environment value is stored under the name.
            return GetEnvironmentValue("Osprey.ElvolioExportMinutes", 240);
        }

        public int GetElvolioExportEventDelayMinutes()
        {
            return GetEnvironmentValue("Osprey.ElvolioExportEventDelayMinutes", 120);
        }

        #endregion

        #region "Helpers"

        private GraphNode TelemetryChannelToGraphNode(IDataReader reader)
        {
            GraphNode node = new GraphNode
            {
                ChannelNumber = reader.GetField<int>("TELEMETRY_CHANNEL_ID"),
                LongName = reader.GetField<string>("TELEMETRY_CHANNEL_DESCRIPTION"),
                DataSource = MonitorDataStructureType.Telemetry,
                Name = "Telemetry " + reader.GetField<string>("TELEMETRY_CHANNEL_NAME"),
                ShortName = reader.GetField<string>("TELEMETRY_CHANNEL_NAME"),
                ParameterType = MonitorParameterTypeLookup[reader.GetField<int>("MONITOR_PARAMETER_TYPE_ID")],
                ParentName = "Telemetry",
                SqlColumnName = "TLM_" + reader.GetField<int>("TELEMETRY_CHANNEL_ID").ToString(),
                SqlTableName = "TELEMETRY_DATA",
            };

            return node;
        }

        private GraphNode ToGraphNode(IDataReader reader)
        {
            GraphNode node = new GraphNode
            {
                ChannelNumber = reader.GetField<int?>("CHANNEL_NUMBER"),
                IsDefaultSelection = reader.ParseBool("IS_DEFAULT"),
                IsHarmonic = reader.ParseBool("IS_HARMONIC"),
                IsFreqBand = reader.ParseBool("IS_FREQ_BAND"),
                IsSpectrum = reader.ParseBool("IS_SPECTRUM"),
                IsPhasor = reader.ParseBool("IS_PHASOR"),
                IsTenMinPeriodOnly = reader.ParseBool("IS_TEN_MIN_PERIOD_ONLY"),
                LongName = reader.GetField<string>("LONG_NAME"),
                Name = reader.GetField<string>("NAME"),
                ParentName = reader.GetField<string>("PARENT"),
                ShortName = reader.GetField<string>("SHORT_NAME"),
                SqlColumnName = reader.GetField<string>("SQL_COLUMN"),
                SqlTableName = reader.GetField<string>("SQL_TABLE"),
            };

            int? monitorDataSourceId = reader.GetField<int?>("MONITOR_DATA_STRUCTURE_ID");
            if (monitorDataSourceId.HasValue)
            {
                // The stored id is cast straight to the enum, so an id with no matching member
                // still becomes an enum value.
                node.DataSource = (MonitorDataStructureType)monitorDataSourceId.Value;
            }

            int? monitorParameterTypeId = reader.GetField<int?>("MONITOR_PARAMETER_TYPE_ID");
            if (monitorParameterTypeId.HasValue)
            {
                node.ParameterType = MonitorParameterTypeLookup[monitorParameterTypeId.Value];
            }
                
            return node;
        }

        #endregion

        #region "Environment Values"

        public T GetEnvironmentValue<T>(string name, IDbConnection conn, IDbTransaction transaction, T emptyValue = default(T))
        {
            using (IDbCommand command = conn.CreateCommand())
            {
                command.CommandText = SqlProvider.GetEnvironmentValue();
                command.Transaction = transaction;

                command.AddNewParameter("VARIABLE_NAME", name);

                // The value comes back as a single scalar. A missing row (null) and a database
                // NULL (DBNull) both yield emptyValue; anything else is converted to T.
                var result = command.ExecuteScalar();
                if (result == DBNull.Value || result == null)
                {
                    return emptyValue;
                }
                else
                {
                    return result.GetValueOfType<T>();
                }
            }
        }

        public T GetEnvironmentValue<T>(string name, T emptyValue = default(T))
        {
            // Each call opens and disposes its own connection and runs without a transaction.
            using (var conn = DbHelper.CreateDbConnection(SqlProvider.DbName))
            {
                conn.Open();
                return GetEnvironmentValue(name, conn, null, emptyValue);
            }
        }

        public void UpdateEnvironmentValue(string name, object value, IDbConnection conn, IDbTransaction transaction)
        {
            //Null values, allow to delete environment values
            if (value == null)
            {
                // Delete the value
                using (IDbCommand command = conn.CreateCommand())
                {
                    command.CommandText = SqlProvider.DeleteEnvironmentValue();
                    command.Transaction = transaction;

                    command.AddNewParameter("VARIABLE_NAME", name);

                    command.ExecuteNonQuery();
                }
                return;
            }

            // The existence check runs on the caller's connection and transaction, so it sees rows
            // already changed earlier in that transaction. Passing object with no default makes
            // null mean "no row or NULL value".
            bool bControlExists = GetEnvironmentValue<object>(name, conn, transaction) != null; //Does a value exist for this control name?
            // The lambda ignores its argument and captures the variables name and value. Because
            // value is reassigned to its string form on the next line before the lambda runs,
            // VARIABLE_VALUE receives the string, for example "240" for the int 240.
            Func<object, IEnumerable<DbParameterMapping>> createParams = (x) => new[]
            {
                DbParameterMapping.Create("VARIABLE_VALUE", DbType.String, value),
                DbParameterMapping.Create("VARIABLE_NAME", DbType.String, name)
            };

            value = value.ToString();

            if (bControlExists)
            {
                // The item passed is null because the parameters come only from the captured
                // variables. An existing row is updated; otherwise a new row is inserted.
                ExecuteUpdate(SqlProvider.UpdateEnvironmentValue(), null, createParams, conn, transaction);
            }
            else
            {
                ExecuteInsert(SqlProvider.InsertEnvironmentValue(), null, createParams, conn, transaction);
            }
            
        }

        public void SetEnvironmentValue(string name, object value)
        {
            using (var conn = DbHelper.CreateDbConnection(SqlProvider.DbName))
            {
                conn.Open();
                // One transaction covers the existence check and the insert or update. The commit
                // happens only if UpdateEnvironmentValue returns without throwing.
                var trans = conn.BeginTransaction();

                UpdateEnvironmentValue(name, value, conn, trans);
                trans.Commit();
            }
        }

        #endregion

        #region "Db Links"

        public string GetDatabaseVersion()
        {
            using (var conn = DbHelper.CreateDbConnection(SqlProvider.DbName))
            {
                conn.Open();
                using (var command = conn.CreateCommand())
                {
                    command.CommandText = SqlProvider.GetDatabaseVersion();
                    // Returns the first column of the first row as text.
                    return command.ExecuteScalar().ToString();
                }
            }
        }

        /// <summary>
        /// Gets the database identifier. If there is an existing guid saved in the db, return it. Else create/save and return new guid.
        /// </summary>
        /// <returns></returns>
        public string GetDatabaseId()
        {
            // The key name is used only to hold the generated identifier. The first call creates
            // and stores a new GUID, and later calls return the stored one.
            string guid = GetEnvironmentValue<string>("OspreyLightDbVersion");
            if (guid == null)
            {
                guid = Guid.NewGuid().ToString();
                SetEnvironmentValue("OspreyLightDbVersion", guid);
            }

            return guid;
        }

        public List<DbLinkTableHighWater> GetDbHighwater(string databaseId)
        {
            List<DbLinkTableHighWater> tableHighwaterMarks = new List<DbLinkTableHighWater>();

            foreach (string tableName in SqlProvider.ExportMetaTableNames)
            {
                // Keys follow DB_HW_{databaseId}_{tableName}, so databaseId "abc" with table
                // "EVENTS" reads "DB_HW_abc_EVENTS". A table with no stored mark starts at 0.
                long highwater = GetEnvironmentValue($"DB_HW_{databaseId}_{tableName}", 0L);
                tableHighwaterMarks.Add(new DbLinkTableHighWater
                {
                    TableName = tableName,
                    Highwater = highwater
                });
            }

            // Export meta tables are listed before data tables, and each lookup opens its own
            // connection.
            foreach (string tableName in SqlProvider.DataTableNames)
            {
                long highwater = GetEnvironmentValue($"DB_HW_{databaseId}_{tableName}", 0L);
                tableHighwaterMarks.Add(new DbLinkTableHighWater
                {
                    TableName = tableName,
                    Highwater = highwater
                });
            }

            return tableHighwaterMarks;
        }

        public void SetDbHighwater(string databaseId, List<DbLinkTableHighWater> highwaterMarks)
        {
            foreach (var hw in highwaterMarks)
            {
                // Each mark is written and committed in its own connection and transaction, so a
                // failure partway leaves the earlier marks saved.
                SetDbHighwater(databaseId, hw.TableName, hw.Highwater);
            }
        }

        public void SetDbHighwater(string databaseId, string tableName, long highwater)
        {
            // The long is stored as its string form under the same key format that GetDbHighwater
            // reads.
            SetEnvironmentValue($"DB_HW_{databaseId}_{tableName}", highwater);
        }

        #endregion

        #region "Helper Functions"

        private static OspreyConfig ToOspreyConfig(IDataReader reader)
        {

            // Notifications are off while the fields are filled. The finally block turns them back
            // on even if a column read throws.
            OspreyConfig config = new OspreyConfig { IsNotifying = false };
            try
            {
                config.CultureId = reader.GetField<int>("CULTURE_ID");
                config.FleetPassword = reader.GetField<string>("DOMAIN_PASSWORD");
                config.EncryptedFleetPassword = reader.GetField<string>("ENCRYPTED_DOMAIN_PASSWORD");
                config.EncryptedWritePassword = reader.GetField<string>("ENCRYPTED_WRITE_PASSWORD");
                // Any positive value enables the write password. CreateOspreyConfigUpdateParams
                // writes it back as 1 or 0.
                config.UseWritePassword = reader.GetField<int>("USE_WRITE_PASSWORD") > 0;
            }
            finally
            {
                config.IsNotifying = true;
            }

            return config;
        }

        private static OspreyCulture ToOspreyCulture(IDataReader reader)
        {
            // Same pattern as ToOspreyConfig: change notifications are suppressed during the fill
            // and always turned back on.
            OspreyCulture culture = new OspreyCulture { IsNotifying = false };
            try
            {
                culture.Id = reader.GetField<int>("CULTURE_ID");
                culture.Name = reader.GetField<string>("CULTURE_NAME");
                culture.Description = reader.GetField<string>("DESCRIPTION");
                culture.DisplayName = reader.GetField<string>("DISPLAY_NAME");
            }
            finally
            {
                culture.IsNotifying = true;
            }

            return culture;
        }

        private static IEnumerable<DbParameterMapping> CreateOspreyConfigUpdateParams(OspreyConfig config)
        {
            // The parameter names mirror the column names read in ToOspreyConfig, so a config
            // read, changed and updated keeps the same fields.
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("CULTURE_ID", DbType.Int32, config.CultureId),
                DbParameterMapping.Create("DOMAIN_PASSWORD", DbType.String, config.FleetPassword),
                DbParameterMapping.Create("ENCRYPTED_DOMAIN_PASSWORD", DbType.String, config.EncryptedFleetPassword),
                DbParameterMapping.Create("ENCRYPTED_WRITE_PASSWORD", DbType.String, config.EncryptedWritePassword),
                DbParameterMapping.Create("USE_WRITE_PASSWORD", DbType.Int32, config.UseWritePassword ? 1 : 0)
            };
        }


        #endregion
    }
}
