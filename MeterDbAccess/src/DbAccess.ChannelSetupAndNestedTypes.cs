using Ionic.Zlib;
using MoonSharp.Interpreter;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace MeterDbAccess
{
    /// <summary>
    /// Typically use this class to access - it allows automatic locking so
    /// that you don't have to remember to do it. The private members are
    /// prefixed with "_" to encourage use of the public ones (or this class).
    /// </summary>
    public static partial class DbAccess
    {
        /// <summary>
        /// Sets the specified polling period to the specified channel
        /// </summary>
        /// <param name="channelName"></param>
        /// <param name="pollingPeriod"></param>
        /// <exception cref="Exception">Thrown if the channel doesn't exist</exception>
        public static void SetTelemetryChannelPollingPeriod(string channelName, int pollingPeriod)
        {
            // Holding the channel lock keeps the lookup and the update together, so no other add
            // or update of a channel can run between them.
            lock (_tlmChannelLock)
            {
                using (var conn = GetTelemetryConnection())
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select channel_id from telemetry_channels where channel_name = @name";
                    cmd.AddNewParameter("name", channelName);
                    // The result is null when no row has this name, and that case is rejected just
                    // below.
                    var channelId = cmd.ExecuteScalar<int?>();

                    if (channelId == null) { throw new Exception(string.Format("Channel {0} does not exists", channelName)); }

                    // The same command is used again. The name parameter stays attached, but this
                    // text does not refer to it. Both values are ints, so formatting them into the
                    // text cannot break the SQL.
                    cmd.CommandText = string.Format("update telemetry_channels set polling_period = {0} where channel_id = {1}",
                        pollingPeriod, channelId);
                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Will look up a telemetry channel with the same name as the supplied telemetry channel. if one doesn't exists it is
        /// created, If one does exist then nothing is changed unless you pass overwrite:true, in which case the channel will be
        /// overwritten from the supplied channel.
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="overwrite">If a channel of the same name already exists, then do you want to overwrite it?</param>
        /// <returns></returns>
        public static int AddExternalTelemetryChannel(TelemetryChannel channel, bool overwrite = false)
        {
            // The lock makes the lookup, the new id choice and the insert one step, so two callers
            // cannot pick the same new channel id.
            lock (_tlmChannelLock)
            {
                using (var conn = GetTelemetryConnection())
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select channel_id from telemetry_channels where channel_name = @name";
                    cmd.AddNewParameter("name", channel.Name);
                    var existingChannelId = cmd.ExecuteScalar<int?>();

                    bool isUpdate = false;

                    if (existingChannelId != null)
                    {
                        if (overwrite)
                        {
                            isUpdate = true;
                            // The name parameter is cleared because the update text below does not
                            // use it. Only the sourceConfig parameter is attached again.
                            cmd.Parameters.Clear();
                        }
                        else
                        {
                            // With no overwrite, an existing channel is returned as it is, and its
                            // stored settings win over the supplied ones.
                            return existingChannelId.Value;
                        }
                    }
                    else 
                    {
                        //New channel id - To prevent clash with old channels, Use max possible channel id +1 if larger than 1999
                        cmd.CommandText = "select max(channel_id) from telemetry_channels";
                        // New ids start at 2000 at least. If the highest id is 150, the new id is
                        // 2000. If it is 2400, the new id is 2401. The scalar is read as int, so
                        // an empty table needs that conversion to give a number.
                        existingChannelId = Math.Max(cmd.ExecuteScalar<int>() + 1, 2000);
                    }

                    // This is added after the parameters are cleared, so both the update and the
                    // insert can bind it.
                    cmd.AddNewParameter("sourceConfig", channel.SourceConfiguration);
                    if (isUpdate)
                    {
                        // A polling period below 15 is raised to 15. For example, 5 is stored as
                        // 15 and 60 stays 60.
                        cmd.CommandText =
                            string.Format(
                                "update telemetry_channels set MONITOR_PARAMETER_TYPE_ID = {0}, POLLING_PERIOD = {1}, " +
                                "SOURCE_ID = {2}, SOURCE_CONFIG = @sourceConfig where channel_id = {3}",
                                (int)channel.MonitorParameterType, Math.Max(channel.PollingPeriod, 15), (int)channel.Source, existingChannelId.Value);
                    }
                    else
                    {

                        // The channel name is also stored as the description. Both come from the
                        // single name parameter.
                        cmd.CommandText =
                            string.Format(
                                "insert into telemetry_channels (CHANNEL_ID, CHANNEL_NAME, MONITOR_PARAMETER_TYPE_ID, DESCRIPTION, POLLING_PERIOD, SOURCE_ID, SOURCE_CONFIG) values " +
                            @"({0}, @name, {1}, @name, {2}, {3}, @sourceConfig)",
                                existingChannelId.Value,
                                (int)channel.MonitorParameterType,
                                Math.Max(channel.PollingPeriod, 15),
                                (int)channel.Source
                                );
                    }
                    cmd.ExecuteNonQuery();
                    return existingChannelId.Value;
                }
            }
        }

        /// <summary>
        /// This holds a meter config, its Lua script text, or both. Whichever one is missing is
        /// built from the other the first time it is read and then kept.
        /// </summary>
        public class MeterConfigPair
        {
            private MeterConfig _config;
            private string _configScript;

            public MeterConfigPair(MeterConfig config, string configScript)
            {
                if (config == null) { throw new ArgumentNullException("config"); }
                if (configScript == null) { throw new ArgumentNullException("configScript"); }

                _config = config;
                _configScript = configScript;
            }

            /// <summary>
            /// This constructor accepts null. With no config as well, both getters then return
            /// null.
            /// </summary>
            public MeterConfigPair(string configScript)
            {
                _configScript = configScript;
            }

            /// <summary>
            /// The chained constructor serializes the config, and a null config fails there before
            /// the assignment below.
            /// </summary>
            public MeterConfigPair(MeterConfig config)
                : this(config, LuaSerializers.MeterConfigSerializer.Serialize(config))
            {
                _config = config;
            }

            public MeterConfig Config
            {
                get
                {
                    // Returning early when both are null stops Config and ConfigScript from
                    // calling each other without end.
                    if (_config == null && _configScript == null) { return null; }

                    return _config ?? (_config = LuaSerializers.MeterConfigSerializer.DeserializeFromText(ConfigScript));
                }
            }

            public string ConfigScript
            {
                get
                {
                    if (_config == null && _configScript == null) { return null; }

                    return _configScript ?? (_configScript = LuaSerializers.MeterConfigSerializer.Serialize(Config));
                }
            }
        }

        public class MonitorInfo
        {
            public int MonitorId;
            public MonitorTypes MonitorType;
            public MonitorParameterTypes MonitorParameterType;
            public PQEventTypes PQEventType;
            public int Channel;
        }

        public class PQParameter
        {
            public MonitorParameterTypes MonitorParameterType { get; internal set; }
            public MonitorDataStructureType MonitorDataStructure { get; internal set; }
            public MonitorDataTypes MonitorDataType { get; internal set; }
            public bool IsMinMax { get; set; }
            public PQPhysicalParameters PQPhysicalParameter { get; set; }
            public string HarmonicType { get; set; }
            public int ParameterOffset { get; internal set; }
            /// <summary>
            /// For the time being, this is the original Channel of the parameter
            /// </summary>
            public int? Channel { get; internal set; }
            public string PQParameterDescription { get; internal set; }
            public string BlobDecoderSetKey { get; internal set; }
        }
    }
}
