/*
 * Reads monitor definitions, monitor groups and monitor parameter types from the database through
 * a MEF-imported SQL provider, and maps each row into data-contract objects. Each public method
 * pairs a provider command with a row mapper, and for filtered queries a parameter builder, then
 * passes them to the inherited ExecuteReader to get a list back. The monitor and group mappers set
 * IsNotifying to false while they fill properties and set it back to true in a finally block. The
 * row mappers are static and keep no state, so the only member they share is SqlProvider, which
 * composition has to supply before any query method is called. NonShared creation gives each
 * importer its own instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Database access abstraction layer
    /// </summary>
    [Export(typeof(IMonitorsDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MonitorsDal : DalBase<IOspreySqlProvider>, IMonitorsDal
    {
        /// <summary>
        /// Database provider, imported from MEF
        /// </summary>
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// Get a list of all monitors on the system
        /// </summary>
        /// <returns>List of monitors</returns>
        public List<MonitorDefinition> ListMonitors()
        {
            // Rows go through ToMonitors, so Channel comes straight from the PHASE column and is
            // not shifted. GetMonitorDefLookup runs the same GetAllMonitors command but maps
            // through ToMonitorDefinition, which reads the channel differently.
            return ExecuteReader( SqlProvider.GetAllMonitors(), ToMonitors );
        }

        /// <summary>
        /// Get a list of monitor parameter types
        /// </summary>
        /// <returns>List of monitor parameter types</returns>
        public List<MonitorParameterType> ListMonitorParameterTypes()
        {
            // Maps one row to a parameter type from five columns. Unlike the monitor mappers, it
            // does not touch any notification flag.
            Func<IDataReader, MonitorParameterType> mapper = reader => new MonitorParameterType
            {
                Id = reader.GetField<int>( "MONITOR_PARAMETER_TYPE_ID" ),
                Name = reader.GetField<string>( "MONITOR_PARAMETER_TYPE_NAME" ),
                Unit = reader.GetField<string>( "MONITOR_PARAMETER_TYPE_UNIT" ),
                SI = reader.GetField<string>( "MONITOR_PARAMETER_TYPE_SI" ),
                Symbol = reader.GetField<string>( "MONITOR_PARAMETER_TYPE_SYMBOL" )
            };

            // Uses the ExecuteReader overload that takes no query argument, so the command runs
            // without parameters.
            return ExecuteReader( SqlProvider.ListMonitorParameterTypes(), mapper );
        }

        /// <summary>
        /// Gets a monitors available for a meter
        /// </summary>
        /// <param name="meteringConfigId">Metering config Id</param>
        /// <returns>List of available monitors</returns>
        public List<MonitorDefinition> GetMonitors( int meteringConfigId )
        {
            // The meteringConfigId goes through ToMonitorsParams, which turns it into a single
            // Int32 METERING_CONFIG_ID parameter. Each returned row is then mapped by ToMonitors.
            return ExecuteReader( SqlProvider.GetMonitors(), meteringConfigId, ToMonitorsParams, ToMonitors );
        }

        /// <summary>
        /// Gets monitor groups
        /// </summary>
        /// <returns>List of monitor groups</returns>
        public List<MonitorGroup> GetMonitorGroups()
        {
            // Runs without parameters, and each row becomes a MonitorGroup through
            // ToMonitorGroups.
            return ExecuteReader( SqlProvider.GetMonitorGroups(), ToMonitorGroups );
        }

        /// <summary>
        /// Gets monitor groups based on log settings
        /// </summary>
        /// <param name="meteringConfigId"></param>
        /// <returns></returns>
        public List<MonitorGroup> GetMeterMonitorGroups(int meteringConfigId)
        {
            // Same shape as GetMonitors, but uses the group command and the group mapper.
            // ToMonitorGroupParams builds the same METERING_CONFIG_ID parameter.
            return ExecuteReader(SqlProvider.GetMeterMonitorGroups(), meteringConfigId, ToMonitorGroupParams, ToMonitorGroups);
        }

        /// <summary>
        /// Gets monitors based on a specified group
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public List<MonitorDefinition> GetMonitorsByGroup(int groupId)
        {
            // This inline mapper reads neither MONITOR_DESCRIPTION nor MONITOR_DATA_STRUCTURE_ID
            // and leaves IsNotifying untouched. TRANSFER_ARGUMENTS is split on commas only, with
            // empty pieces dropped: "1.5,,2" gives [1.5, 2], and a DBNull column gives null. Any
            // piece that double.Parse rejects throws, and the exception ends the read.
            Func<IDataReader, MonitorDefinition> mapper = reader => new MonitorDefinition
            {
                MonitorId = reader.GetField<int>( "MONITOR_ID" ),
                Name = reader.GetField<string>( "MONITOR_NAME" ),
                ParameterOffset = reader.GetField<int>( "MONITOR_PARAMETER_OFFSET" ),
                IEC = reader.GetField<int?>( "IEC" ),

                MonitorType = (MonitorTypes)reader.GetField<int>( "MONITOR_TYPE_ID" ),
                ParameterType = (MonitorParameterTypes)reader.GetField<int>( "MONITOR_PARAMETER_TYPE_ID" ),
                ParameterDataType = (MonitorDataTypes)reader.GetField<int>( "MONITOR_DATA_TYPE_ID" ),
                ParameterDescription = reader.GetField<string>( "PQ_PARAMETER_DESCRIPTION" ),
                TransferFunction = (MonitorTransferFunctions)reader.GetField<int>( "MONITOR_TRANSFER_TYPE_ID" ),

                TransferFunctionArguments =
                    reader["TRANSFER_ARGUMENTS"] == DBNull.Value ? null : reader.GetField<string>( "TRANSFER_ARGUMENTS" )
                        .Split( new[]
                        {
                            ','
                        }, StringSplitOptions.RemoveEmptyEntries )
                        .Select(s => double.Parse( s ))
                        .ToArray(),

                Channel = reader.GetField<int?>( "PHASE" ),
                ContinueThresholdUpdateOnExceedence = reader.ParseBool( "CONT_THRESHOLD_UPDATE" ),
                
                IsFractionalThresholds = reader.ParseBool( "IS_FRACTIONAL_THRESHOLDS" ),
                TransferFunctionSettleTime = reader.GetField<int>( "TRANSFER_SETTLE_TIME" ),
                IsMovingThreshold = reader.ParseBool( "IS_MOVING_THRESHOLD" ),
                NextTriggerHoldOff = reader.GetField<int?>( "NEXT_TRIGGER_HOLD_OFF" ),
            };
       
            // The group id is bound inline as an Int32 MONITOR_GROUP_ID parameter. After the rows
            // are read, monitors whose MonitorId is 67 are filtered out, so the list can be
            // shorter than the query result.
            return ExecuteReader( SqlProvider.GetMonitorsByGroup(), groupId, id => new[]
            {
                DbParameterMapping.Create( "MONITOR_GROUP_ID", DbType.Int32, id )
            }, mapper )
            .Where( x=> x.MonitorId != 67 )
            .ToList();
        }

        /// <summary>
        /// Gets monitors by Id (all of them)
        /// </summary>
        /// <returns>Lookup of monitor definitions by monitor id</returns>
        public Dictionary<int,MonitorDefinition> GetMonitorDefLookup()
        {
            // Uses ToMonitorDefinition rather than ToMonitors, so channels come back zero based
            // and transfer arguments may be separated by commas or spaces.
            var builtInMDef = ExecuteReader( SqlProvider.GetAllMonitors(), ToMonitorDefinition );

            // Capacity is preset to the row count, because each row yields at most one entry.
            var lookup = new Dictionary<int, MonitorDefinition>( builtInMDef.Count );
            foreach (var monitorDef in builtInMDef)
            {
                // Assigning through the indexer instead of calling Add means a duplicate MonitorId
                // does not throw. The later row simply replaces the earlier one.
                lookup[monitorDef.MonitorId] = monitorDef;
            }
            return lookup;
        }
        
        private static MonitorDefinition ToMonitorDefinition( IDataReader reader )
        {
            // PQ_PARAMETER_CHANNEL is stored one based, and the decrement makes it zero based, so
            // a stored 3 becomes Channel 2. A null channel stays null.
            int? channel = reader.GetField<int?>("PQ_PARAMETER_CHANNEL"); 
            if (channel.HasValue) 
                channel-- ; // convert to zero based

            // IsNotifying is set to true in the initializer itself, so this mapper has no
            // try/finally around the property reads as ToMonitors does. It also never reads the
            // PHASE column.
            var laggingLeadingMonitorDefinition = new MonitorDefinition
            {
                MonitorId = reader.GetField<int>( "MONITOR_ID" ),
                Name = reader.GetField<string>( "MONITOR_NAME" ),
                MonitorDescription = reader.GetField<string>( "MONITOR_DESCRIPTION" ),
                MonitorType = (MonitorTypes)reader.GetField<int>( "MONITOR_TYPE_ID" ),
                ParameterDataType = (MonitorDataTypes)reader.GetField<int>( "MONITOR_DATA_TYPE_ID" ),
                ParameterType = (MonitorParameterTypes)reader.GetField<int>( "MONITOR_PARAMETER_TYPE_ID" ),
                ParameterDescription = reader.GetField<string>( "PQ_PARAMETER_DESCRIPTION" ),
                TransferFunction = (MonitorTransferFunctions)reader.GetField<int>( "MONITOR_TRANSFER_TYPE_ID" ),
                TransferFunctionArguments = GetNumberArray(reader.GetField<string>( "TRANSFER_ARGUMENTS" )),
                ParameterOffset = reader.GetField<int>( "MONITOR_PARAMETER_OFFSET" ),
                ContinueThresholdUpdateOnExceedence = reader.ParseBool("CONT_THRESHOLD_UPDATE"),
                
                IsFractionalThresholds = reader.ParseBool("IS_FRACTIONAL_THRESHOLDS"),
                TransferFunctionSettleTime = reader.GetField<int>("TRANSFER_SETTLE_TIME"),
                IsMovingThreshold = reader.ParseBool("IS_MOVING_THRESHOLD"),
                NextTriggerHoldOff = reader.GetField<int?>("NEXT_TRIGGER_HOLD_OFF"),
                IEC = reader.GetField<int?>("IEC"),
                Channel = channel,
               IsNotifying = true
               };
            // A column read that throws inside the initializer propagates to ExecuteReader before
            // anything is returned.
            return laggingLeadingMonitorDefinition;
        }

        private static double[] GetNumberArray(string numberArrayString)
        {
            // A null, empty or whitespace-only argument string yields null rather than an empty
            // array.
            if (string.IsNullOrWhiteSpace(numberArrayString ))
                return null;
            // Commas and spaces both act as separators, and empty pieces are removed. For example,
            // "0.5, 1 2" becomes ["0.5", "1", "2"] and then [0.5, 1, 2].
            var args = numberArrayString.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Values are collected in order, so array positions match their positions in the
            // stored string.
            var values = new List<double>();
            foreach (var s in args)
                if (!string.IsNullOrWhiteSpace(s))
                    values.Add(double.Parse(s));
            // Any piece that double.Parse cannot read throws before this point, so a partly parsed
            // array is never returned.
            return values.ToArray();
        }

        private static MonitorDefinition ToMonitors( IDataReader reader )
        {
            // The object starts with IsNotifying false while its properties are filled.
            var definition = new MonitorDefinition {IsNotifying = false};

            // The reads go inside try so that the finally block restores IsNotifying even when a
            // column is missing or a cast fails. The exception still propagates to the caller.
            try
            {
                definition.MonitorId = reader.GetField<int>( "MONITOR_ID" );
                definition.MonitorDescription = reader.GetField<string>( "MONITOR_DESCRIPTION" );
                // This is the only mapper that fills DataStructureType.
                definition.DataStructureType = (MonitorDataStructureType) reader.GetField<int>( "MONITOR_DATA_STRUCTURE_ID" );
                definition.ParameterType = (MonitorParameterTypes) reader.GetField<int>( "MONITOR_PARAMETER_TYPE_ID" );
                definition.IEC = reader.GetField<int?>( "IEC" );
                definition.MonitorType = (MonitorTypes)reader.GetField<int>( "MONITOR_TYPE_ID" );
                definition.Name = reader.GetField<string>( "MONITOR_NAME" );
                definition.ParameterOffset = reader.GetField<int>( "MONITOR_PARAMETER_OFFSET" );
                definition.ParameterDescription = reader.GetField<string>( "PQ_PARAMETER_DESCRIPTION" );
                definition.ParameterDataType = (MonitorDataTypes)reader.GetField<int>( "MONITOR_DATA_TYPE_ID" );
                definition.TransferFunction = (MonitorTransferFunctions)reader.GetField<int>( "MONITOR_TRANSFER_TYPE_ID" );
                // DBNull gives null. Otherwise the value is split on commas only, dropping empty
                // pieces, and each piece is parsed as a double, so "2,4" becomes [2, 4].
                definition.TransferFunctionArguments =
                    reader["TRANSFER_ARGUMENTS"] == DBNull.Value
                        ? null
                        : reader.GetField<string>( "TRANSFER_ARGUMENTS" )
                            .Split( new[]
                            {
                                ','
                            }, StringSplitOptions.RemoveEmptyEntries )
                            .Select(s => double.Parse( s ))
                            .ToArray();
                definition.IsMovingThreshold = reader.ParseBool( "IS_MOVING_THRESHOLD" );

                definition.ContinueThresholdUpdateOnExceedence = reader.ParseBool( "CONT_THRESHOLD_UPDATE" );
                definition.NextTriggerHoldOff =  reader.GetField<int?>( "NEXT_TRIGGER_HOLD_OFF" );

                definition.IsFractionalThresholds = reader.ParseBool( "IS_FRACTIONAL_THRESHOLDS" );
                definition.TransferFunctionSettleTime = reader.GetField<int>( "TRANSFER_SETTLE_TIME" );
                // Channel is taken from PHASE as stored, without the zero-based shift used in
                // ToMonitorDefinition.
                definition.Channel = reader.GetField<int?>( "PHASE" );
            }
            finally
            {
                // Runs whether or not the reads above succeeded.
                definition.IsNotifying = true;
            }

            return definition;
        }

        private static MonitorGroup ToMonitorGroups( IDataReader reader )
        {
            // Follows the same pattern as ToMonitors: IsNotifying stays false while the id and
            // name are set.
            var definition = new MonitorGroup {IsNotifying = false};

            try
            {
                definition.MonitorGroupId = reader.GetField<int>( "MONITOR_GROUP_ID" );
                definition.MonitorGroupName = reader.GetField<string>( "MONITOR_GROUP_NAME" );
            }
            finally
            {
                // Restores IsNotifying even if reading MONITOR_GROUP_ID or MONITOR_GROUP_NAME
                // throws.
                definition.IsNotifying = true;
            }

            return definition;
        }

        private static IEnumerable<DbParameterMapping> ToMonitorsParams( int meteringConfigId )
        {
            // Returns a one-element array, so the command receives exactly one Int32
            // METERING_CONFIG_ID parameter.
            return new[]
                   {
                       DbParameterMapping.Create( "METERING_CONFIG_ID", DbType.Int32, meteringConfigId )
                   };
        }

        private static IEnumerable<DbParameterMapping> ToMonitorGroupParams(int meteringConfigId)
        {
            // Builds the same single METERING_CONFIG_ID parameter as ToMonitorsParams; it is the
            // one passed to GetMeterMonitorGroups.
            return new[]
                   {
                       DbParameterMapping.Create( "METERING_CONFIG_ID", DbType.Int32, meteringConfigId )
                   };
        }
    }
}
