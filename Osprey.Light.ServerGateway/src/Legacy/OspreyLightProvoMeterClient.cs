/*
 * Connects to one meter through a ProvoGraphConnection and turns its configuration, live readings
 * and downloaded records into Osprey tables and database rows. The constructor only parses the
 * transport string and sets up the connection. Connect or Configure must run first: both call
 * UpdateConfigInDB, which makes sure a meter point and configuration exist in the database and
 * loads _config. GetBlockInfo and DownloadData then read _config. DownloadData starts from the
 * meter's stored highwater mark and partial records, fetches new records, and builds trend, event,
 * cycle and system-log tables. It inserts them in one transaction and moves the highwater forward
 * only after that succeeds. Every public operation locks the shared _locker, so calls on the
 * single connection run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using PQFields = Osprey.Common.DataContracts.Constants.PQFields;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Common.ServerGateway.Interfaces;
using ProvoGraphLib;
using ProvoGraphLib.Raw;
using ProvoGraphLib.RecordTypes;
using ProvoGraphLib.RecordTypes.Data;
using ElreLin.Util;

namespace Osprey.Light.ServerGateway.Legacy
{
    /// <summary>
    /// Meter client for downloading data from a Vecto meter.
    /// </summary>
    public class OspreyLightProvoMeterClient : MeterClientBase, IOspreyLightLegacyMeterClient
    {
        /// <summary>
        /// Create a new instance of <see cref="OspreyLightProvoMeterClient"/>.
        /// </summary>
        /// <param name="meter">Meter data.</param>
        /// <param name="serialNumberVal">Serial number as ushort value.</param>
        /// <param name="legacyServerGateway">Legacy server gateway.</param>
        /// <exception cref="ArgumentNullException">Throws exception if required parameter is null.</exception>
        public OspreyLightProvoMeterClient(Meter meter, int serialNumberVal, OspreyLightLegacyServerGateway legacyServerGateway)
        {
            // Both checks run before any field is set, so a null argument leaves no half-built
            // client. A null TransportParameter on a non-null meter is not checked here and fails
            // further down at the Split call.
            if (meter == null) throw new ArgumentNullException("meter");
            if (legacyServerGateway == null) throw new ArgumentNullException("legacyServerGateway");

            this.Id = meter.Id;
            this.SerialNumber = meter.SerialNumber;
            this.SerialNumberVal = serialNumberVal;
            // IPAddress keeps the whole transport string, port included if present. Only the split
            // pieces below are handed to the connection.
            this.IPAddress = meter.TransportParameter;

            this._legacyServerGateway = legacyServerGateway;
            // The transport string is read as "host" or "host:port". For example, "meterhost:3000"
            // gives host "meterhost" and port 3000. If the port part is missing or does not parse
            // as an integer, the port stays 2000. RemoveEmptyEntries drops empty pieces, so an
            // empty string or one made only of colons gives an empty array, and indexing [0] then
            // throws.
            String[] transportParam = meter.TransportParameter.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string ip = transportParam[0];
            int port = 2000;
            int portVal;
            if (transportParam.Length > 1 && Int32.TryParse(transportParam[1], out portVal))
            {
                port = portVal;
            }
            // The serial number is narrowed to ushort for the connection. In the default unchecked
            // context, values above 65535 wrap around: 70000 becomes 4464.
            this._conn = new ProvoGraphConnection((ushort)serialNumberVal, ip, port);
            // Sets the connection's retry wait to 60 seconds. With MaxNoConnectAttempts set to 1
            // on the next line, the library makes one attempt, and any retrying is left to callers
            // of Connect.
            this._conn.ConnectRetryWait = new TimeSpan(0, 0, 60);
            this._conn.MaxNoConnectAttempts = 1; // Don't retry connection in provo communications libary
        }

        #region IMeterClient Members

        /// <summary>
        /// Connection indicator.
        /// </summary>
        public bool Connected
        {
            // Checking for null first means this property never dereferences a missing connection.
            // It does not take _locker, so the value can change straight after it is read.
            get { return _conn != null && _conn.Connected; }
        }

        /// <summary>
        /// Meter point details.
        /// </summary>
        public MeterPointsMeterTable MeterPoint
        {
            // Builds a new one-row table on every read, copying from whatever configuration the
            // connection holds at that moment. Nothing is cached, so two reads around a
            // SetConfiguration can differ.
            get
            {
                var table = new MeterPointsMeterTable(1);

                table.MeterPointName[0] = _conn.Configuration.MeterPointName;
                table.Description[0] = _conn.Configuration.MeterPointDescription;
                table.SupplyFrequency[0] = (int)_conn.Configuration.Frequency;
                table.Timestamp[0] = _conn.Configuration.ConfigurationDate;
                table.TopologyID[0] = (int)_conn.Configuration.Topology;
                table.VoltageLevel[0] = _conn.Configuration.VoltageLevel;

                return table;
            }
        }

        /// <summary>
        /// Current configuration.
        /// </summary>
        public InstrumentConfigurationMeterTable Configuration
        {
            get
            {
                var table = new InstrumentConfigurationMeterTable(1);

                // The key comes from the serial number and the connection's configuration date
                // (see GetConfigKey). UpdateConfigInDB later uses this same key to find the stored
                // meter configuration.
                table.ConfigKey[0] = GetConfigKey();
                table.MeterPointName[0] = _conn.Configuration.MeterPointName;
                table.Timestamp[0] = _conn.Configuration.ConfigurationDate;
                table.Config[0] = _conn.Configuration.ToString();
                table.LocalConfigId[0] = 1; // Light - only one meter per serial number, so always use 1
                // Reading MeterConfigs builds a new array each time. The same configuration is
                // therefore built again when UpdateConfigInDB also reads MeterConfigs on its own.
                table.MeterConfig = MeterConfigs;

                return table;
            }
        }

        /// <summary>
        /// Meter configurations.
        /// </summary>
        public MeterConfig[] MeterConfigs
        {
            get
            {
                var meterConfig = new MeterConfig();

                meterConfig.MeterPointName = _conn.Configuration.MeterPointName;
                meterConfig.IsCurrentMeter = false;
                meterConfig.Topology = _conn.Configuration.Topology;
                meterConfig.Enable10MinTrend = _conn.Configuration.TrendEnabled;
                meterConfig.Enable10MinHarmonics = false;
                // Integer division of the frequency value by 5. A value of 50 gives 10 cycles per
                // block and 60 gives 12; remainders are dropped, so 52 would also give 10.
                meterConfig.CyclesPerBlock = (int)_conn.Configuration.Frequency / 5;

                // The first three channels share the configured VT ratio. The fourth entry is
                // fixed at 1.0.
                meterConfig.VtRatios = new float[]
                {
                    _conn.Configuration.VTRatio,
                    _conn.Configuration.VTRatio,
                    _conn.Configuration.VTRatio,
                    1.0f,
                };

                meterConfig.ConfigKey = GetConfigKey();
                meterConfig.VoltageLevel = _conn.Configuration.VoltageLevel;
                // The integer declared voltages are fixed at 100 for all four channels. The float
                // versions below carry the configured declared voltage on three channels and 0 on
                // the fourth.
                meterConfig.DeclaredVoltage = new int[] { 100, 100, 100, 100 };
                meterConfig.DeclaredVoltageFloats = new float[] { (float)_conn.Configuration.DeclaredVoltage, (float)_conn.Configuration.DeclaredVoltage, (float)_conn.Configuration.DeclaredVoltage, 0.0f };

                // When dip/surge is disabled, CycleMonitors is never assigned and keeps whatever
                // default MonitorConfig gives it.
                if (_conn.Configuration.DipSurgeEnabled)
                {
                    // three monitors enabled        
                    meterConfig.CycleMonitors = new MonitorConfig[3];
                    for (int i = 0; i < meterConfig.CycleMonitors.Length; i++)
                    {
                        var mon = new MonitorConfig();
                        mon.IsMovingThreshold = false;
                        // All three monitors share the same lower and upper percentage thresholds;
                        // they differ only in ID. Each stores one pre-cycle at start and nothing
                        // else.
                        mon.LowerLimit = (float)_conn.Configuration.DipSurgeLowerThresholdPctDeclaredVoltage;
                        mon.UpperLimit = (float)_conn.Configuration.DipSurgeUpperThresholdPctDeclaredVoltage;
                        mon.StoreCycles = true;
                        mon.NumStartPreCycleStore = 1;
                        mon.NumStartPostCycleStore = 0;
                        mon.NumStopPreCycleStore = 0;
                        mon.NumStopPostCycleStore = 0;
                        mon.MonitorType = MonitorTypes.Cycle;

                        switch (i)
                        {
                            case 0:
                                mon.ID = 5; // channel 1 monitor
                                break;

                            case 1:
                                mon.ID = 7; // channel 2 monitor
                                break;

                            case 2:
                                mon.ID = 9; // channel 3 monitor
                                break;
                        }                        

                        meterConfig.CycleMonitors[i] = mon;
                    }
                }

                return new [] { meterConfig };
            }
        }

        /// <summary>
        /// IP address/connection string of this meter.
        /// </summary>
        public string IPAddress { get; set; }

        /// <summary>
        /// Connect to the meter using the given meter data.
        /// </summary>
        /// <param name="meter">Meter connection data.</param>
        public void Connect(Meter meter)
        {
            // Holding the lock through both the connect and the database update means no other
            // call can use the connection, or read _config, while the configuration rows are still
            // being set up.
            lock (_locker)
            {
                IPAddress = meter.TransportParameter;
                _conn.Connect(meter.Password.Trim()); // OspreyLight now ignores password - password to be removed from legacy code

                // Update meter point, configuration and meter config tables.
                UpdateConfigInDB(meter);
            }
        }

        /// <summary>
        /// Get the current time lag between the vecto device and this client.
        /// </summary>
        /// <returns>Time lag between vecto device and this client.</returns>
        public TimeSpan GetTimeLag()
        {
            // Reads the TimeLag held in the connection's RealtimeData property. Unlike
            // GetBlockInfo, it does not call GetRealtimeData first.
            lock (_locker)
            {
                return _conn.RealtimeData.TimeLag;
            }
        }

        /// <summary>
        /// Synchronise the time clocks of the host machine and the Vecto Device.
        /// </summary>
        public void SyncClock()
        {
            lock (_locker)
            {
                // Passes null as the buffer. DownloadData instead passes a TimeSpan built from its
                // syncClockSeconds argument.
                _conn.SyncClock(null);
            }
        }

        /// <summary>
        /// Do temporary one point recording on the meter.
        /// </summary>
        /// <param name="duration">Length of time to record for.</param>
        /// <param name="progressIndicator">Optional progress indicator.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        public void DoTimedRecording(TimeSpan duration, IProgressIndicator progressIndicator, ICancellation cancellationToken)
        {
            lock (_locker)
            {
                _conn.DoTimedRecording(duration, progressIndicator, cancellationToken);
            }
        }

        /// <summary>
        /// Configure the meter and update the configuration in the DB. If need be the config is added if it does not already exist
        /// </summary>
        /// <param name="meter">Meter data (need for serial number).</param>
        /// <param name="config">New desired configuration</param>
        /// <exception cref="Exception">Thrown if the meter point or its configuration is not found.</exception>
        public void Configure(Meter meter, VectoConfiguration config)
        {
            // Converts and writes the new configuration to the meter, then rebuilds the database
            // rows from the connection's configuration. Any config key or meter point name stored
            // afterwards is therefore what the connection then reports, not necessarily what was
            // passed in.
            lock (_locker)
            {
                var provoConfig = ConvertConfig(config);
                _conn.SetConfiguration(provoConfig);

                // Update meter point, configuration and meter config tables.
                UpdateConfigInDB(meter);
            }
        }

        /// <summary>
        /// Get current block info for the connected meter.
        /// </summary>
        /// <returns>Current block info.</returns>
        public BlockInfo GetBlockInfo()
        {
            lock (_locker)
            {
                // Get real time data.
                var realtimeData = _conn.GetRealtimeData();

                // Block info.
                var blockInfo = new BlockInfo();

                //New shared field -> posible to implement later on
                blockInfo.IsCurrentMeter = false;

                // These three values come from _config, the database copy that UpdateConfigInDB
                // loaded, not from the live connection. If neither Connect nor Configure has run,
                // _config is null and this line throws.
                blockInfo.DeclaredVoltage = (float)_config.DeclaredVoltage;
                blockInfo.Frequency = (double)_config.Frequency;
                blockInfo.Topology = _config.Topology;

                // Voltage Rms
                blockInfo.Rms = new TableData();
                // Each SetTableColumnRow call appends one value to a column of this new TableData,
                // so every column ends up holding exactly one entry for the single realtime
                // sample. The fourth-phase RMS and percentage are written as 0.0. The fundamental
                // magnitudes and angles are null, and the four THD values are 0.0.
                SetTableColumnRow(blockInfo.Rms, "Timestamp", DuoData.ConvertTimestamp(realtimeData.Timestamp));
                SetTableColumnRow(blockInfo.Rms, "Period", realtimeData.CyclePeriod);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VRms", 0), realtimeData.VRms[0]);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VRms", 1), realtimeData.VRms[1]);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VRms", 2), realtimeData.VRms[2]);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VRms", 3), 0.0);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VPercentageDeclared", 0), realtimeData.VRmsPctDeclared[0]);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VPercentageDeclared", 1), realtimeData.VRmsPctDeclared[1]);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VPercentageDeclared", 2), realtimeData.VRmsPctDeclared[2]);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VPercentageDeclared", 3), 0.0);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VFundamMag", 0), null);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VFundamMag", 1), null);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VFundamMag", 2), null);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VFundamMag", 3), null);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VFundamAng", 0), null);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VFundamAng", 1), null);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VFundamAng", 2), null);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VFundamAng", 3), null);
                SetTableColumnRow(blockInfo.Rms, "Frequency", realtimeData.Frequency);
                SetTableColumnRow(blockInfo.Rms, "VUnbalance", realtimeData.VUnbalance);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VTHD", 0), 0.0);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VTHD", 1), 0.0);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VTHD", 2), 0.0);
                SetTableColumnRow(blockInfo.Rms, PQFields.GetFieldName("VTHD", 3), 0.0);

                return blockInfo;
            }
        }

        /// <summary>
        /// Download data on a thread.
        /// </summary>
        /// <param name="workerInfo">Meter worker thread information.</param>
        /// <param name="progressIndicator">Progress indicator.</param>
        /// <param name="cancelToken">Cancellation indicator.</param>
        /// <param name="syncClockSeconds">Optionally run clock sync first with positive value as buffer in seconds.</param>
        /// <returns>True if there is more data waiting, otherwise false.</returns>
        public bool DownloadData(IMeterWorkerInfo workerInfo, IProgressIndicator progressIndicator, ICancellation cancelToken, int syncClockSeconds)
        {
            lock (_locker)
            {
                // The cast throws InvalidCastException if the caller passes any other
                // IMeterWorkerInfo type. This happens before anything is downloaded.
                OspreyLightMeterWorkerInfo wi = (OspreyLightMeterWorkerInfo)workerInfo;

                // The token is stored on the connection so that the following GetData call can be
                // cancelled by the same token that the database inserts check.
                _conn.CancellationToken = cancelToken;

                // Reloads the meter from the database so that the highwater mark and partial
                // records reflect the last committed download, not a copy held in memory.
                Meter meter = _legacyServerGateway.MetersDal.GetMeter(_config.MeterId);

                // Create partial records to give to download process.
                var partialRecords = new Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord>();
                // Each stored partial-record field is paired with one virtual recorder. The
                // finally block below writes the fields back with exactly the same pairs, so the
                // two lists must change together. Empty or null fields are skipped by
                // AddPartialRecord.
                AddPartialRecord(meter.HighwaterMarks.VectoSystemPartialRecord, ProvoGraphVirtualRecorder.System, partialRecords);
                AddPartialRecord(meter.HighwaterMarks.VectoDipSurgePartialRecord, ProvoGraphVirtualRecorder.DipSurge1, partialRecords);
                AddPartialRecord(meter.HighwaterMarks.VectoPhasorPartialRecord, ProvoGraphVirtualRecorder.DipSurge2, partialRecords);
                AddPartialRecord(meter.HighwaterMarks.VectoImpulsePartialRecord, ProvoGraphVirtualRecorder.DipSurge3, partialRecords);
                AddPartialRecord(meter.HighwaterMarks.VectoTrendPartialRecord, ProvoGraphVirtualRecorder.Trend, partialRecords);
                AddPartialRecord(meter.HighwaterMarks.VectoRelayPartialRecord, ProvoGraphVirtualRecorder.DetailTrend, partialRecords);

                // Any value of 0 or more triggers the sync, 0 included; only negative values skip
                // it.
                if (syncClockSeconds >= 0)
                {
                    // Ensure clock is in sync so that the events are not scrapped because of a time lag failure.
                    _conn.SyncClock(TimeSpan.FromSeconds(syncClockSeconds));
                }

                // Download data (nb. will exit early if it times out trying to get more).
                var data = _conn.GetData(meter.HighwaterMarks.VectoHighwater, Int32.MaxValue, partialRecords, progressIndicator);

                // When nothing was downloaded, the method returns the inverse of
                // MoreDataAvailable. It does this without opening a transaction or touching the
                // highwater marks.
                if (data.NoRecords == 0)
                {
                    return !data.MoreDataAvailable;
                }

                // HACK for now just store all against last segment
                var lastSegment = _legacyServerGateway.MeterPointsDal.ListSegments(_config.MeterPointId.Value).OrderBy(rec => rec.TimestampLocal).Last();

                // Starting min at the largest and max at the smallest value lets the first record
                // replace both; they stay meaningful only when trendsDetected is set.
                DateTime min = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
                DateTime max = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
                // Set only by trend and dip/surge records. Timed events and system events never
                // set it, so a batch holding only those skips the IEC flag update.
                bool trendsDetected = false;

                // 10 min trend
                var fieldMapper = _legacyServerGateway.BlobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_10M);
                // Builds the 10-minute trend table from the field mapper the database supplies for
                // that table type. The column names set below must exist in that mapper.
                var healthTrend5Table = new TableDataHandler((int)FieldMapperTypes.MDATA_10M, fieldMapper);

                for (int i = 0; i < data.Trends.Count; i++)
                {
                    var ht = data.Trends[i];
                    // Keeps a running minimum and maximum over the trend timestamps. For trends at
                    // 10:00 and 10:10, min ends at 10:00 and max at 10:10. The tick values are
                    // rebuilt as UTC whatever kind the source timestamps have.
                    min = new DateTime(Math.Min(min.Ticks, ht.Timestamp.Ticks), DateTimeKind.Utc);
                    max = new DateTime(Math.Max(max.Ticks, ht.Timestamp.Ticks), DateTimeKind.Utc);
                    trendsDetected = true;
                    healthTrend5Table.AddRow();

                    healthTrend5Table.SetCellValue("METER_POINT_ID", _config.MeterPointId);
                    healthTrend5Table.SetCellValue("SEG_ID", lastSegment.Id);
                    healthTrend5Table.SetCellValue("METER_ID", _config.MeterId);
                    healthTrend5Table.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);
                    // New trend rows are written with the flag at 0. The SetTrendsIECFlag call
                    // after the inserts then updates the flag across the time window these trends
                    // cover.
                    healthTrend5Table.SetCellValue("IEC_CONF_FLAG", 0);

                    healthTrend5Table.SetCellValue("TIMESTAMP_UTC", DuoData.ConvertTimestamp(ht.Timestamp));
                    healthTrend5Table.SetCellValue("PERIOD", 600000000);
                    healthTrend5Table.SetCellValue("V_RMS_1", ht.VRms[0]);
                    healthTrend5Table.SetCellValue("V_RMS_2", ht.VRms[1]);
                    healthTrend5Table.SetCellValue("V_RMS_3", ht.VRms[2]);
                    healthTrend5Table.SetCellValue("V_RMS_PCT_1", ht.VRmsPctDeclared[0]);
                    healthTrend5Table.SetCellValue("V_RMS_PCT_2", ht.VRmsPctDeclared[1]);
                    healthTrend5Table.SetCellValue("V_RMS_PCT_3", ht.VRmsPctDeclared[2]);
                    // FREQ comes from the configured frequency, not a measured value, so every
                    // trend row in a batch gets the same number.
                    healthTrend5Table.SetCellValue("FREQ", (int)_config.Frequency);
                    healthTrend5Table.SetCellValue("V_RMS_UNDER_1", ht.VRmsUnder[0]);
                    healthTrend5Table.SetCellValue("V_RMS_UNDER_2", ht.VRmsUnder[1]);
                    healthTrend5Table.SetCellValue("V_RMS_UNDER_3", ht.VRmsUnder[2]);
                    healthTrend5Table.SetCellValue("V_RMS_OVER_1", ht.VRmsOver[0]);
                    healthTrend5Table.SetCellValue("V_RMS_OVER_2", ht.VRmsOver[1]);
                    healthTrend5Table.SetCellValue("V_RMS_OVER_3", ht.VRmsOver[2]);
                    healthTrend5Table.SetCellValue("V_UNBALANCE", ht.VUnbalance);
                    healthTrend5Table.SetCellValue("MEASUREMENT_DATE_UTC", ht.Timestamp);
                }

                // Tables
                var evtFieldMapper = _legacyServerGateway.BlobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_EVENTS);
                var evtArchiveFieldMapper = _legacyServerGateway.BlobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_CYCLE);

                // The events table and the cycles table are shared by the dip/surge loop and the
                // voltage-profile loop that follows. Both kinds of record end up in the same two
                // inserts.
                var evtTable = new TableDataHandler(0, evtFieldMapper);
                var evtArchiveTable = new TableDataHandler(0, evtArchiveFieldMapper);

                // Dip/Surge events
                for (int i = 0; i < data.DipSurgeEvents.Count; i++)
                {
                    var ds = data.DipSurgeEvents[i];
                    // A dip/surge widens the window using its start for min and its end for max.
                    // An event that began before the first trend therefore moves min earlier.
                    min = new DateTime(Math.Min(min.Ticks, ds.StartTimestamp.Ticks), DateTimeKind.Utc);
                    max = new DateTime(Math.Max(max.Ticks, ds.EndTimestamp.Ticks), DateTimeKind.Utc);
                    trendsDetected = true;

                    evtTable.AddRow();
                    evtTable.SetCellValue("METER_POINT_ID", _config.MeterPointId);
                    evtTable.SetCellValue("SEG_ID", lastSegment.Id);
                    evtTable.SetCellValue("METER_ID", _config.MeterId);
                    evtTable.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);

                    // The event row is keyed by its end time. The start goes in
                    // START_TIMESTAMP_UTC, and DURATION holds the length in seconds.
                    evtTable.SetCellValue("TIMESTAMP_UTC", DuoData.ConvertTimestamp(ds.EndTimestamp));
                    evtTable.SetCellValue("EVENT_TYPE_ID", (int)PQEventTypes.SinglePhaseVoltageDipOrSwell);
                    evtTable.SetCellValue("GROUP_ID", 1);
                    evtTable.SetCellValue("COMPLETED", 1);
                    evtTable.SetCellValue("MEASUREMENT_DATE_UTC", ds.EndTimestamp);
                    evtTable.SetCellValue("START_TIMESTAMP_UTC", DuoData.ConvertTimestamp(ds.StartTimestamp));
                    evtTable.SetCellValue("DURATION", ds.Duration.TotalSeconds);
                    evtTable.SetCellValue("THRESHOLD_EXCEEDED", null); // N/A
                    evtTable.SetCellValue("TRANSFER_ON_EXCEED", null); // N/A
                    evtTable.SetCellValue("IS_UPPER_THRESHOLD", null); // N/A

                    // The start pre-store reaches back one half-cycle; the other three store
                    // offsets are zero. For example, a 10 ms half-cycle is 100,000 ticks, which
                    // becomes 10,000 µs before the start timestamp in the line below.
                    var halfCyclePeriodTicks = _conn.Configuration.HalfCyclePeriod.Ticks;
                    var startPreStore = halfCyclePeriodTicks;
                    var startPostStore = 0L; // Use same trigger point as end point (to avoid infinite store loop).
                    var stopPreStore = 0L; // only pre + post window stored in the interval
                    var stopPostStore = 0L; // only pre + post window stored in the interval

                    // The store windows are kept as timestamps (microseconds, as TIMESTAMP_UTC): the
                    // start and end less or plus their store times; dividing ticks by 10 gives µs.
                    evtTable.SetCellValue("START_PRE_STORE_TIME", DuoData.ConvertTimestamp(ds.StartTimestamp) - startPreStore / 10);
                    evtTable.SetCellValue("START_POST_STORE_TIME", DuoData.ConvertTimestamp(ds.StartTimestamp) + startPostStore / 10);
                    evtTable.SetCellValue("STOP_PRE_STORE_TIME", DuoData.ConvertTimestamp(ds.EndTimestamp) - stopPreStore / 10);
                    evtTable.SetCellValue("STOP_POST_STORE_TIME", DuoData.ConvertTimestamp(ds.EndTimestamp) + stopPostStore / 10);

                    // Only the MIN/MAX pair and monitor for the event's own channel are set. The
                    // other two phases keep whatever the table gives unset cells. A channel
                    // outside these three cases sets no monitor and no MIN/MAX.
                    switch (ds.Channel)
                    {
                        case Channel.Channel1:
                            evtTable.SetCellValue("MONITOR_ID", (int)Monitors.Channel1Volt);
                            evtTable.SetCellValue("MIN1", ds.VRmsMin);
                            evtTable.SetCellValue("MAX1", ds.VRmsMax);
                            break;

                        case Channel.Channel2:
                            evtTable.SetCellValue("MONITOR_ID", (int)Monitors.Channel2Volt);
                            evtTable.SetCellValue("MIN2", ds.VRmsMin);
                            evtTable.SetCellValue("MAX2", ds.VRmsMax);
                            break;

                        case Channel.Channel3:
                            evtTable.SetCellValue("MONITOR_ID", (int)Monitors.Channel3Volt);
                            evtTable.SetCellValue("MIN3", ds.VRmsMin);
                            evtTable.SetCellValue("MAX3", ds.VRmsMax);
                            break;
                    }

                    evtTable.SetCellValue("SPIKE_COUNT", null);

                    // Cycles
                    var ts = DuoData.ConvertTimestamp(ds.PreTimestamp);
                    // Each dip/surge adds one cycle row at its pre-event timestamp. That row holds
                    // the pre-event RMS and percentage for the affected channel only. The returned
                    // row index is used for every cell so they all land on that row.
                    int rowCycle = evtArchiveTable.AddRow("TIMESTAMP_UTC", ts);
                    evtArchiveTable.SetCellValue("METER_POINT_ID", rowCycle, _config.MeterPointId);
                    evtArchiveTable.SetCellValue("SEG_ID", rowCycle, lastSegment.Id);
                    evtArchiveTable.SetCellValue("METER_ID", rowCycle, _config.MeterId);
                    evtArchiveTable.SetCellValue("SERVICE_PROVIDER_ID", rowCycle, _config.ServiceProviderId);
                    evtArchiveTable.SetCellValue("TIMESTAMP_UTC", rowCycle, ts);
                    // Frequency is worked out from the half-cycle period: 1 divided by the
                    // half-cycle seconds, then halved. A 0.01 s half-cycle gives 1 / 0.01 = 100,
                    // and 100 / 2 = 50.
                    evtArchiveTable.SetCellValue("FREQ", rowCycle, 1.0 / _conn.Configuration.HalfCyclePeriod.TotalSeconds / 2);
                    switch (ds.Channel)
                    {
                        case Channel.Channel1:
                            evtArchiveTable.SetCellValue("V_RMS_1", rowCycle, ds.VRmsPre);
                            evtArchiveTable.SetCellValue("V_RMS_PCT_1", rowCycle, ds.VRmsPrePctDeclared);
                            break;

                        case Channel.Channel2:
                            evtArchiveTable.SetCellValue("V_RMS_2", rowCycle, ds.VRmsPre);
                            evtArchiveTable.SetCellValue("V_RMS_PCT_2", rowCycle, ds.VRmsPrePctDeclared);
                            break;

                        case Channel.Channel3:
                            evtArchiveTable.SetCellValue("V_RMS_3", rowCycle, ds.VRmsPre);
                            evtArchiveTable.SetCellValue("V_RMS_PCT_3", rowCycle, ds.VRmsPrePctDeclared);
                            break;
                    }
                    evtArchiveTable.SetCellValue("MEASUREMENT_DATE_UTC", rowCycle, ds.PreTimestamp);
                }
                
                // Voltage profile
                for (int i = 0; i < data.TimedEvents.Count; i++)
                {
                    // Each timed event becomes one Timer event row, plus one cycle row for every
                    // voltage-profile sample it contains. Timed events do not change min, max or
                    // trendsDetected.
                    var profile = data.TimedEvents[i];
                    evtTable.AddRow();
                    evtTable.SetCellValue("METER_POINT_ID", _config.MeterPointId);
                    evtTable.SetCellValue("SEG_ID", lastSegment.Id);
                    evtTable.SetCellValue("METER_ID", _config.MeterId);
                    evtTable.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);

                    evtTable.SetCellValue("TIMESTAMP_UTC", DuoData.ConvertTimestamp(profile.EndTimestamp));
                    evtTable.SetCellValue("EVENT_TYPE_ID", (int)PQEventTypes.Timer);
                    evtTable.SetCellValue("MONITOR_ID", (int)Monitors.Timer);
                    evtTable.SetCellValue("GROUP_ID", 1);
                    evtTable.SetCellValue("COMPLETED", 1);
                    evtTable.SetCellValue("MEASUREMENT_DATE_UTC", profile.EndTimestamp);
                    evtTable.SetCellValue("START_TIMESTAMP_UTC", DuoData.ConvertTimestamp(profile.StartTimestamp));
                    evtTable.SetCellValue("DURATION", profile.Duration.TotalSeconds);
                    evtTable.SetCellValue("THRESHOLD_EXCEEDED", null); // N/A
                    evtTable.SetCellValue("TRANSFER_ON_EXCEED", null); // N/A
                    evtTable.SetCellValue("IS_UPPER_THRESHOLD", null); // N/A

                    // The store windows span the whole profile. With a 60 s duration and a 1 s
                    // profile period, the start post-store is start + 60 s and the stop pre-store
                    // is end − 60 s, so both equal the opposite endpoint. The stop post-store is
                    // end + 1 s.
                    var startPreStore = 0L;
                    var startPostStore = profile.Duration.Ticks;
                    var stopPreStore = profile.Duration.Ticks;
                    var stopPostStore = profile.VoltageProfilePeriod.Ticks;

                    evtTable.SetCellValue("START_PRE_STORE_TIME", DuoData.ConvertTimestamp(profile.StartTimestamp) - startPreStore / 10);
                    evtTable.SetCellValue("START_POST_STORE_TIME", DuoData.ConvertTimestamp(profile.StartTimestamp) + startPostStore / 10);
                    evtTable.SetCellValue("STOP_PRE_STORE_TIME", DuoData.ConvertTimestamp(profile.EndTimestamp) - stopPreStore / 10);
                    evtTable.SetCellValue("STOP_POST_STORE_TIME", DuoData.ConvertTimestamp(profile.EndTimestamp) + stopPostStore / 10);

                    // Per-phase minimum and maximum RMS are worked out over all samples in this
                    // profile. Each phase is scanned separately, once for Min and once for Max.
                    evtTable.SetCellValue("MIN1", profile.VoltageProfiles.Min(rec => rec.VRms[0]));
                    evtTable.SetCellValue("MIN2", profile.VoltageProfiles.Min(rec => rec.VRms[1]));
                    evtTable.SetCellValue("MIN3", profile.VoltageProfiles.Min(rec => rec.VRms[2]));
                    evtTable.SetCellValue("MAX1", profile.VoltageProfiles.Max(rec => rec.VRms[0]));
                    evtTable.SetCellValue("MAX2", profile.VoltageProfiles.Max(rec => rec.VRms[1]));
                    evtTable.SetCellValue("MAX3", profile.VoltageProfiles.Max(rec => rec.VRms[2]));

                    evtTable.SetCellValue("SPIKE_COUNT", null);

                    // One cycle row per sample. Its FREQ is worked out from the profile period the
                    // same way as for dip/surge: a 1 s period gives 1 / 1 / 2 = 0.5.
                    for (int j = 0; j < profile.VoltageProfiles.Length; j++)
                    {
                        var item = profile.VoltageProfiles[j];

                        var ts = DuoData.ConvertTimestamp(item.Timestamp);
                        evtArchiveTable.AddRow("TIMESTAMP_UTC", ts);
                        evtArchiveTable.SetCellValue("METER_POINT_ID", _config.MeterPointId);
                        evtArchiveTable.SetCellValue("SEG_ID", lastSegment.Id);
                        evtArchiveTable.SetCellValue("METER_ID", _config.MeterId);
                        evtArchiveTable.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);
                        evtArchiveTable.SetCellValue("TIMESTAMP_UTC", ts);
                        evtArchiveTable.SetCellValue("FREQ", 1.0 / profile.VoltageProfilePeriod.TotalSeconds / 2);
                        evtArchiveTable.SetCellValue("V_RMS_1", item.VRms[0]);
                        evtArchiveTable.SetCellValue("V_RMS_2", item.VRms[1]);
                        evtArchiveTable.SetCellValue("V_RMS_3", item.VRms[2]);
                        evtArchiveTable.SetCellValue("V_RMS_PCT_1", item.VRmsPctDeclared[0]);
                        evtArchiveTable.SetCellValue("V_RMS_PCT_2", item.VRmsPctDeclared[1]);
                        evtArchiveTable.SetCellValue("V_RMS_PCT_3", item.VRmsPctDeclared[2]);
                        evtArchiveTable.SetCellValue("MEASUREMENT_DATE_UTC", item.Timestamp);
                    }
                }

                // The table is sized to exactly the number of clock-sync plus mains-failure
                // events. systemRow fills it in order, clock-sync events first and mains failures
                // after them.
                var systemEvents = new SysLogEventTable(data.ClockSyncEvents.Count + data.MainsFailEvents.Count);
                int systemRow = 0;
                for (int i = 0; i < data.ClockSyncEvents.Count; i++)
                {
                    var clockEvt = data.ClockSyncEvents[i];
                    systemEvents.Timestamp[systemRow] = clockEvt.Timestamp;
                    // The adjustment is put into the message using the default string form of
                    // AdjustmentPeriod.
                    systemEvents.Message[systemRow] = String.Format("System clock adjusted by {0} time", clockEvt.AdjustmentPeriod);
                    systemEvents.Severity[systemRow] = (byte)SysLogEventTable.LogSeverity.Info;
                    systemEvents.Type[systemRow] = 0;
                    systemRow++;
                }
                
                for (int i = 0; i < data.MainsFailEvents.Count; i++)
                {
                    var startMainsEvt = data.MainsFailEvents[i];
                    // A mains failure is logged at its end time, with both the start and end
                    // written into the message text to the second.
                    systemEvents.Timestamp[systemRow] = startMainsEvt.EndTimestamp;
                    systemEvents.Message[systemRow] = String.Format("Mains failure event from {0} to {1}", startMainsEvt.StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss"), startMainsEvt.EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss"));
                    systemEvents.Severity[systemRow] = (byte)SysLogEventTable.LogSeverity.Info;
                    systemEvents.Type[systemRow] = 0;
                    systemRow++;
                }

                // The three table inserts, the IEC flag update and the system events share this
                // one transaction. Either all of them are stored or, after a rollback, none are.
                using (var tran = wi.DbConnection.BeginTransaction())
                {
                    var loadSucceeded = true;
                    try
                    {
                        wi.ExecuteInsertTableDataCommand("10min trends", healthTrend5Table, tran, cancelToken.TokenSource);
                        wi.ExecuteInsertTableDataCommand("Events", evtTable, tran, cancelToken.TokenSource);
                        wi.ExecuteInsertTableDataCommand("Cycles", evtArchiveTable, tran, cancelToken.TokenSource);

                        // Only update the IEC6100630 mains signalling flag on the trend records that we have updated (might not be all of the records due to a halt in the download process).
                        if (trendsDetected)
                        {
                            // The window is widened by 10 minutes on each side before the flag
                            // update. Trends from 10:00 to 11:00 update the flag on records from
                            // 09:50 to 11:10.
                            min = min.AddMinutes(-10.0);
                            max = max.AddMinutes(10.0);
                            _legacyServerGateway.MetersDal.SetTrendsIECFlag(meter.Id, min, max, false, wi.DbConnection, tran);
                        }

                        // System events are inserted after the flag update inside the same
                        // transaction. A failure here also rolls back the trends and events
                        // already inserted.
                        wi.InsertSystemEvents(meter.Id, meter.SerialNumber, meter.ServiceProviderId, systemEvents, tran);

                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The rollback runs before the check. A cancellation rethrows the original
                        // exception unchanged, and any other failure is wrapped in a general
                        // Exception that keeps the original as its inner exception.
                        tran.Rollback();
                        if (cancelToken.IsCancellationRequested)
                        {
                            loadSucceeded = false;
                            throw;
                        }

                        // A non-cancellation failure also clears the flag, so the highwater stays
                        // at the rolled-back batch before the wrapped exception is thrown.
                        loadSucceeded = false;

                        throw new Exception("Error while loading data.", ex);
                    }
                    finally
                    {
                        // The highwater and partial records are written only when the flag is
                        // still true; a cancelled or failed load clears it first, so the next download
                        // restarts from the previous highwater and partial records.
                        if (loadSucceeded)
                        {
                            // Successful - update the highwater.
                            HighwaterMarks highwaterMarks = meter.HighwaterMarks;
                            // Reached only after Commit has succeeded. All six partial-record
                            // fields are overwritten from what GetData returned, and a recorder
                            // missing from that result is stored as null.
                            highwaterMarks.VectoHighwater = (long)(int)data.NewDownloadHwm;
                            highwaterMarks.VectoSystemPartialRecord = GetPartial(data.PartialRecords, ProvoGraphVirtualRecorder.System);
                            highwaterMarks.VectoDipSurgePartialRecord = GetPartial(data.PartialRecords, ProvoGraphVirtualRecorder.DipSurge1);
                            highwaterMarks.VectoPhasorPartialRecord = GetPartial(data.PartialRecords, ProvoGraphVirtualRecorder.DipSurge2);
                            highwaterMarks.VectoImpulsePartialRecord = GetPartial(data.PartialRecords, ProvoGraphVirtualRecorder.DipSurge3);
                            highwaterMarks.VectoTrendPartialRecord = GetPartial(data.PartialRecords, ProvoGraphVirtualRecorder.Trend);
                            highwaterMarks.VectoRelayPartialRecord = GetPartial(data.PartialRecords, ProvoGraphVirtualRecorder.DetailTrend);

                            // The highwater update is not given the transaction, which has already
                            // been committed by the time this runs.
                            wi.ExecuteUpdateHighwaterCommand(_config.MeterId, highwaterMarks);
                        }
                    }
                }

                // The same expression as the early return for an empty download, now returned
                // after the data has been stored.
                return !data.MoreDataAvailable;
            }
        }

        /// <summary>
        /// Close connection to meter.
        /// </summary>
        public override void Close()
        {
            lock (_locker)
            {
                // Disconnecting under the lock means an ongoing download or configure finishes
                // before the connection closes.
                _conn.Disconnect();
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// First inserts the meter point and configuration if they are not already present, passing
        /// a new GUID string on each call. It then looks up the meter point id by name and the
        /// meter config id by key, throwing if either is missing. Finally it loads or creates the
        /// stored configuration in _config and notifies clients that meter points have changed. The
        /// caller must already hold _locker.
        /// </summary>
        private void UpdateConfigInDB(Meter meter)
        {
            // Get current meter point, configuration and meter config tables.
            var meterPoint = MeterPoint;
            // The Configuration getter reads MeterConfigs itself, so the separate read on the next
            // line builds a second, equal set of configs.
            var configuration = Configuration;
            var meterConfigs = MeterConfigs;

            // Insert meter point etc... (if does not already exist).
            _legacyServerGateway.MeterPointsDal.InsertNewConfig(
                meterPoint, configuration, meter.SerialNumber, meter.Id, (int)InstrumentTypes.Unknown, (int)IndustryInfoTypes.Unknown, Guid.NewGuid().ToString(),
                meterConfigs);

            // Find meter point id.
            int? meterPointId = _legacyServerGateway.MeterPointsDal.GetMeterPointIDByName(_conn.Configuration.MeterPointName, meter.ServiceProviderId);
            // The meter point is found by the name the connection reports, within the meter's
            // service provider. If none is found, the method stops here and _config keeps its
            // earlier value.
            if (!meterPointId.HasValue) throw new Exception(String.Format("Meter point {0} for service provider for id {1} not found.", _conn.Configuration.MeterPointName, meter.ServiceProviderId));
            MeterPoint meterPoint2 = _legacyServerGateway.MeterPointsDal.GetMeterPoint(meterPointId.Value);

            // Ensure correct case on meter point name.
            if (_conn.Configuration.MeterPointName != meterPoint2.Name && _conn.Configuration.MeterPointName.ToUpper() == meterPoint2.Name.ToUpper())
            {
                // Only the letter case is aligned. For example, a meter reporting "site a" where
                // the database holds "Site A" is renamed to "Site A". A name that differs in any
                // other way is left alone. The rename changes the connection's configuration
                // object, so later config keys and tables use the database spelling.
                _conn.Configuration.MeterPointName = meterPoint2.Name;
            }

            // Find meter config id from key.
            int? meterConfigId = _legacyServerGateway.MeterPointsDal.GetMeteringConfigByMeterPointAndKey(meterPointId, GetConfigKey());
            // GetConfigKey is read again at this point, after any change to the name's case. The
            // key does not include the name, so it matches the key stored a few lines earlier.
            if (!meterConfigId.HasValue) throw new Exception(String.Format("Meter point configuration with key {0} for meter point {1} and service provider for id {2} not found.", GetConfigKey(), _conn.Configuration.MeterPointName, meter.ServiceProviderId));
            _config = _legacyServerGateway.VectoDal.GetVectoConfig(meterConfigId.Value);

            // No stored configuration for this meter config id. The meter's highwater marks are
            // reset to a new, empty HighwaterMarks before the new configuration is inserted, so
            // the next download starts with no highwater and no partial records.
            if (_config == null)
            {
                // Reset highwater in meter table.
                HighwaterMarks newHighwaterMarks = new HighwaterMarks();

                var wi = new OspreyLightMeterWorkerInfo();
                // Uses its own database connection, opened here and closed after the update,
                // separate from any worker connection DownloadData uses.
                wi.Init(DbHelper.CreateDbConnection(_legacyServerGateway.ServerGateway.DatabaseName));
                wi.DbConnection.Open();

                wi.ExecuteUpdateHighwaterCommand(meter.Id, newHighwaterMarks);

                wi.DbConnection.Close();
                
                // Insert vecto config.
                _config = ConvertConfig(_conn.Calibration, _conn.Configuration, meter.ServiceProviderId, meter.Id, meter.SerialNumber, meterPointId.Value, meterConfigId.Value, GetConfigKey());
                // The configuration inserted is built from the connection's calibration and
                // configuration, and from the ids found above, so _config now matches the database
                // row.
                _legacyServerGateway.VectoDal.InsertVectoConfig(_config);
            }
            else
            {
                // Update config.
                _config.ServiceProviderId = meter.ServiceProviderId;
                // For an existing configuration, only the service provider and meter id held in
                // memory are refreshed from the meter. Nothing is written back to the database
                // here.
                _config.MeterId = meter.Id;
            }

            // Notify to trigger refresh of meter configurations dialog.
            _legacyServerGateway.ServerGateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged);
        }

        /// <summary>
        /// Copies the stored array into a new list for the connection and skips null or empty
        /// arrays. Dictionary.Add throws if the same recorder is added twice, so each recorder may
        /// appear only once per download.
        /// </summary>
        private void AddPartialRecord(int[] partialRecord, ProvoGraphVirtualRecorder vr, Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> partialRecords)
        {
            if (partialRecord != null && partialRecord.Length > 0)
            {
                partialRecords.Add(vr, new ProvoGraphRawRecord(vr, new List<int>(partialRecord)));
            }
        }

        /// <summary>
        /// Returns a copy of the recorder's data as an array. It returns null when the recorder is
        /// absent or mapped to null, and a null stored this way is skipped by AddPartialRecord on
        /// the next download.
        /// </summary>
        private int[] GetPartial(Dictionary<ProvoGraphVirtualRecorder, ProvoGraphRawRecord> partialRecords, ProvoGraphVirtualRecorder vr)
        {
            if (partialRecords.ContainsKey(vr) && partialRecords[vr] != null)
            {
                return partialRecords[vr].Data.ToArray();
            }

            return null;
        }

        private string GetConfigKey()
        {
            // The key is the serial number, a hyphen, then the configuration date as 14 digits
            // (year, month, day, hour, minute, second). A new configuration date therefore gives a
            // new key, which makes UpdateConfigInDB store a new configuration.
            return SerialNumber + "-" + _conn.Configuration.ConfigurationDate.ToString("yyyyMMddHHmmss");
        }

        private static ProvoGraphConfiguration ConvertConfig(VectoConfiguration config)
        {
            // NB. Do not store channel names which are unused.
            var result = new ProvoGraphConfiguration(validate: true);

            result.CyclicDataBuffer = config.CyclicDataBuffer;
            result.Topology = config.Topology;
            result.Frequency = config.Frequency;
            result.TimeFromFrequency = config.TimeFromFrequency;
            result.TrendEnabled = config.TrendEnabled;
            result.DipSurgeEnabled = config.DipSurgeEnabled;
            result.DipSurgeLowerThresholdPctDeclaredVoltage = config.DipSurgeLowerThresholdPctDeclaredVoltage;
            result.DipSurgeUpperThresholdPctDeclaredVoltage = config.DipSurgeUpperThresholdPctDeclaredVoltage;
            result.LegacyCompatible = config.LegacyCompatible;
            result.VTRatio = config.VTRatio;
            result.DeclaredVoltage = config.DeclaredVoltage;
            result.MeterPointName = config.MeterPointName;
            result.MeterPointDescription = config.MeterPointDescription;
            result.Metadata = config.Metadata;

            return result;
        }

        /// <summary>
        /// Builds the database form of the configuration from the connection's calibration and
        /// configuration, together with the ids UpdateConfigInDB found. IsVecto is always false
        /// here.
        /// </summary>
        private static VectoConfiguration ConvertConfig(ProvoGraphCalibration calibration, ProvoGraphConfiguration config, int serviceProviderId, int meterId, string meterSerialNumber,
            int meterPointId, int meteringConfigId, string instrumentConfigKey)
        {
            // NB. Do not store channel names which are unused.
            return new VectoConfiguration
            {
                ServiceProviderId = serviceProviderId,
                MeterId = meterId,
                MeteringConfigId = meteringConfigId,
                InstrumentConfigKey = instrumentConfigKey,
                MeterPointId = meterPointId,
                MeterSerialNumber = meterSerialNumber,
                CalibrationLocation = calibration.CalibrationLocation,
                CalibrationDate = calibration.CalibrationDate,
                Calibrator = calibration.Calibrator,
                CalibrationIsValid = calibration.CalibrationIsValid,
                IsVecto = false,

                FirmwareVersion = config.FirmwareVersion,
                ConfigurationDate = config.ConfigurationDate,
                CyclicDataBuffer = config.CyclicDataBuffer,
                Topology = config.Topology,
                Frequency = config.Frequency,
                TimeFromFrequency = config.TimeFromFrequency,
                VTRatio = config.VTRatio,
                TrendEnabled = config.TrendEnabled,
                DipSurgeEnabled = config.DipSurgeEnabled,
                DipSurgeLowerThresholdPctDeclaredVoltage = config.DipSurgeLowerThresholdPctDeclaredVoltage,
                DipSurgeUpperThresholdPctDeclaredVoltage = config.DipSurgeUpperThresholdPctDeclaredVoltage,
                LegacyCompatible = config.LegacyCompatible,
                VoltageLevel = config.VoltageLevel,
                DeclaredVoltage = config.DeclaredVoltage,
                MeterPointName = config.MeterPointName,
                MeterPointDescription = config.MeterPointDescription,

                Metadata = config.Metadata
            };
        }

        /// <summary>
        /// Appends one value to the named column, creating the column first if needed. A new column
        /// gets the next index, equal to the current lookup count: on an empty table, "Timestamp"
        /// becomes column 0 and "Period" column 1. This only stays correct while ColumnLookup and
        /// Columns grow together.
        /// </summary>
        private void SetTableColumnRow(TableData table, string columnName, object value)
        {
            List<object> col = null;
            int id;
            if (table.ColumnLookup.TryGetValue(columnName, out id))
            {
                col = table.Columns[id];
            }
            else
            {
                // Column added
                id = table.ColumnLookup.Count;
                table.ColumnLookup.Add(columnName, id);
                col = new List<object>();
                table.Columns.Add(col);
            }

            // Values are only ever appended, so calling this twice for the same column adds a
            // second row to that column alone.
            col.Add(value);
        }

        #endregion

        /// <summary>
        /// Set once in the constructor. It gives access to the data access objects and the server
        /// gateway that the configuration sync and the download use.
        /// </summary>
        private OspreyLightLegacyServerGateway _legacyServerGateway;
        /// <summary>
        /// The single meter connection. Every public operation except the Connected property uses
        /// it under _locker.
        /// </summary>
        private ProvoGraphConnection _conn;
        private VectoConfiguration _config; // NB. Only for use below and should not be stored!

        /// <summary>
        /// Shared by all public operations so that connect, configure, realtime reads, downloads
        /// and close never overlap on the one connection or on _config.
        /// </summary>
        private object _locker = new object();
        private IOspreyNLogger _logger = OspreyLogManager.GetNLogger();
    }
}
