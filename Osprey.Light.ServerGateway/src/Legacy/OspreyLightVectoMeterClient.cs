/*
 * Wraps one networked voltage meter connection so the gateway can connect to it, configure it,
 * read live values and download stored records into the database. The constructor parses the
 * transport address and builds the connection. Connect or Configure then runs UpdateConfigInDB,
 * which registers the meter's current configuration and loads the stored one into _config.
 * GetBlockInfo and DownloadData read _config, so they rely on one of those calls having run first.
 * DownloadData resumes from highwater marks and partial records stored with the meter, turns
 * trends and events into table rows, inserts them in one transaction and saves the new marks only
 * after commit. The operations that drive the connection serialize on _locker; the configuration
 * properties read the connection without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using PQFields = Osprey.Common.DataContracts.Constants.PQFields;
using Osprey.Common.Interfaces;
using Osprey.Common.ServerGateway.Interfaces;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.Helpers;
using Osprey.Common.ServerGateway;
using Osprey.Common;
using GaldeRio;
using GaldeRio.Raw;
using GaldeRio.RecordTypes;
using GaldeRio.RecordTypes.Data;

namespace Osprey.Light.ServerGateway.Legacy
{
	public class OspreyLightVectoMeterClient : MeterClientBase, IOspreyLightLegacyMeterClient, IMeterClient
	{
		/// <summary>
		/// Supplies the data-access objects for meters, meter points, the blob decoder and stored
		/// configurations, plus the server gateway used for the database name and change
		/// notifications.
		/// </summary>
		private OspreyLightLegacyServerGateway _legacyServerGateway;
		private VectoGraphConnection _conn;
		/// <summary>
		/// Stored configuration record for this meter. It is null until UpdateConfigInDB loads or
		/// creates it, and it supplies the meter, meter point and service provider ids written into
		/// every downloaded row.
		/// </summary>
		private VectoConfiguration _config;
		/// <summary>
		/// Serializes use of the single shared connection across connect, configure, realtime,
		/// download and close calls.
		/// </summary>
		private object _locker = new object();
		private IOspreyNLogger _logger = OspreyLogManager.GetNLogger();


		/// <summary>
		/// Throws ArgumentNullException for a missing meter or gateway. The transport parameter is
		/// a host with an optional ':port'. For example, "meterhost:2100" connects to port 2100,
		/// while "meterhost" or "meterhost:abc" falls back to 2000. A null transport parameter
		/// throws, and one with no host part leaves parts empty, so parts[0] throws.
		/// </summary>
		public OspreyLightVectoMeterClient(Meter meter, int serialNumberVal, OspreyLightLegacyServerGateway legacyServerGateway)
		{
			if (meter == null)
			{
				throw new ArgumentNullException("meter");
			}
			if (legacyServerGateway == null)
			{
				throw new ArgumentNullException("legacyServerGateway");
			}

			Id = meter.Id;
			SerialNumber = meter.SerialNumber;
			SerialNumberVal = serialNumberVal;
			IPAddress = meter.TransportParameter;
			_legacyServerGateway = legacyServerGateway;

			// split the address and the optional port number
			var parts = meter.TransportParameter.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
			var host = parts[0];
			var port = 2000;
			int parsedPort;
			if (parts.Length > 1 && int.TryParse(parts[1], out parsedPort))
			{
				port = parsedPort;
			}

			// The numeric serial value is narrowed to ushort for the connection, which makes one
			// connect attempt with a 60-second retry wait.
			_conn = new VectoGraphConnection((ushort)serialNumberVal, host, port);
			_conn.ConnectRetryWait = new TimeSpan(0, 0, 60);
			_conn.MaxNoConnectAttempts = 1;
		}


		public bool Connected
		{
			// Reports false instead of throwing when no connection object exists.
			get { return _conn != null && _conn.Connected; }
		}

		public MeterPointsMeterTable MeterPoint
		{
			get
			{
				// Builds a fresh one-row table from the connection's current configuration on
				// every read, storing enum values as their integer codes.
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

		public InstrumentConfigurationMeterTable Configuration
		{
			get
			{
				var table = new InstrumentConfigurationMeterTable(1);
				// Uses the same key that MeterConfigs embeds, so the instrument row and its meter
				// config match. MeterConfig is rebuilt by reading MeterConfigs again.
				table.ConfigKey[0] = GetConfigKey();
				table.MeterPointName[0] = _conn.Configuration.MeterPointName;
				table.Timestamp[0] = _conn.Configuration.ConfigurationDate;
				table.Config[0] = _conn.Configuration.ToString();
				table.LocalConfigId[0] = 1;
				table.MeterConfig = MeterConfigs;
				return table;
			}
		}

		public MeterConfig[] MeterConfigs
		{
			get
			{
				var meterConfig = new MeterConfig();
				meterConfig.MeterPointName = _conn.Configuration.MeterPointName;
				meterConfig.IsCurrentMeter = false;
				meterConfig.Topology = _conn.Configuration.Topology;
				meterConfig.Enable10MinTrend = _conn.Configuration.TrendEnabled;
				meterConfig.Enable10MinHarmonics = _conn.Configuration.TrendHarmonicsEnabled;
				// Block length in cycles is the nominal frequency divided by five; for example, 50
				// Hz gives 10 cycles and 60 Hz gives 12.
				meterConfig.CyclesPerBlock = (int)_conn.Configuration.Frequency / 5;
				// The same VT ratio applies to the three phase channels, and the fourth channel
				// gets a ratio of 1.
				meterConfig.VtRatios = new float[] { _conn.Configuration.VTRatio, _conn.Configuration.VTRatio, _conn.Configuration.VTRatio, 1f };
				meterConfig.ConfigKey = GetConfigKey();
				meterConfig.VoltageLevel = _conn.Configuration.VoltageLevel;
				meterConfig.DeclaredVoltage = new int[] { 100, 100, 100, 100 };
				// The declared voltage goes to the three phase channels and zero to the fourth.
				meterConfig.DeclaredVoltageFloats = new float[] { (float)_conn.Configuration.DeclaredVoltage, (float)_conn.Configuration.DeclaredVoltage, (float)_conn.Configuration.DeclaredVoltage, 0f };

				// Without dip/surge enabled, no three-phase monitor is added and
				// ThreePhaseMonitors keeps whatever a new MeterConfig starts with.
				if (_conn.Configuration.DipSurgeEnabled)
				{
					var dipSurgeMonitor = new MonitorConfig();
					dipSurgeMonitor.IsMovingThreshold = _conn.Configuration.DipSurgeMovingThreshold;
					dipSurgeMonitor.LowerLimit = (float)_conn.Configuration.DipSurgeLowerThresholdPctDeclaredVoltage;
					dipSurgeMonitor.UpperLimit = (float)_conn.Configuration.DipSurgeUpperThresholdPctDeclaredVoltage;
					dipSurgeMonitor.StoreCycles = _conn.Configuration.DipSurgeProfilesEnabled;
					// Cycle storage around the event start is requested only when profiles are
					// enabled: 1 cycle before and 150 after. Otherwise both are zero.
					if (_conn.Configuration.DipSurgeProfilesEnabled)
					{
						dipSurgeMonitor.NumStartPreCycleStore = 1;
						dipSurgeMonitor.NumStartPostCycleStore = 150;
					}
					else
					{
						dipSurgeMonitor.NumStartPreCycleStore = 0;
						dipSurgeMonitor.NumStartPostCycleStore = 0;
					}
					dipSurgeMonitor.NumStopPreCycleStore = 0;
					dipSurgeMonitor.NumStopPostCycleStore = 0;
					dipSurgeMonitor.MonitorType = MonitorTypes.ThreePhase;
					// ID 1 matches the MONITOR_ID written for dip/surge event rows in
					// DownloadData.
					dipSurgeMonitor.ID = 1;
					meterConfig.ThreePhaseMonitors = new MonitorConfig[] { dipSurgeMonitor };
				}

				if (_conn.Configuration.ImpulseEnabled)
				{
					// One spike monitor per phase, each with the threshold multiplier times the
					// declared voltage as its upper limit; for example, 2.0 at 230 V gives 460.
					var spikeMonitors = new MonitorConfig[] { new MonitorConfig(), new MonitorConfig(), new MonitorConfig() };
					for (int mon = 0; mon < 3; mon++)
					{
						spikeMonitors[mon].UpperLimit = (float)(_conn.Configuration.ImpulseThresholdMultiplierForDeclaredVoltage * _conn.Configuration.DeclaredVoltage);
						spikeMonitors[mon].NumStartPreCycleStore = 0;
						spikeMonitors[mon].NumStopPreCycleStore = 0;
						spikeMonitors[mon].NumStartPostCycleStore = 0;
						spikeMonitors[mon].NumStopPostCycleStore = 0;
						spikeMonitors[mon].MonitorType = MonitorTypes.Spike;
					}
					// IDs 38 to 40 match the MONITOR_ID of 38 plus the phase index written for
					// impulse rows in DownloadData, so renumbering one side requires changing the
					// other.
					spikeMonitors[0].ID = 38;
					spikeMonitors[1].ID = 39;
					spikeMonitors[2].ID = 40;
					meterConfig.SpikeMonitors = new MonitorConfig[] { spikeMonitors[0], spikeMonitors[1], spikeMonitors[2] };
				}

				return new MeterConfig[] { meterConfig };
			}
		}

		public string IPAddress { get; set; }


		/// <summary>
		/// Updates the stored address and connects with the trimmed password, using an empty string
		/// when there is none. It then registers the configuration read from the meter. If
		/// connecting throws, UpdateConfigInDB is not reached and _config stays as it was.
		/// </summary>
		public void Connect(Meter meter)
		{
			lock (_locker)
			{
				IPAddress = meter.TransportParameter;

				_conn.Connect(meter.Password == null ? "" : meter.Password.Trim());

				this.UpdateConfigInDB(meter);
			}
		}
		
		public TimeSpan GetTimeLag()
		{
			lock (_locker)
			{
				// Read under the lock so it does not interleave with a download or configuration
				// change on the same connection.
				return _conn.RealtimeData.TimeLag;
			}
		}

		public void SyncClock()
		{
			lock (_locker)
			{
				// Passes null where DownloadData passes a TimeSpan built from its syncClockSeconds
				// argument.
				_conn.SyncClock(null);
			}
		}

		public void DoTimedRecording(TimeSpan duration, IProgressIndicator progressIndicator, ICancellation cancellationToken)
		{
			// Always throws NotSupportedException; this client offers no timed recording.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Converts the stored configuration into the connection's configuration type and sends it.
		/// It then runs UpdateConfigInDB against the connection's configuration, which reloads
		/// _config.
		/// </summary>
		public void Configure(Meter meter, VectoConfiguration config)
		{
			lock (_locker)
			{
				var newConfig = ConvertConfig(config);
				_conn.SetConfiguration(newConfig);
				this.UpdateConfigInDB(meter);
			}
		}

		/// <summary>
		/// Takes one realtime reading and reshapes it into a BlockInfo: RMS values as a one-row
		/// table, harmonics as one row per harmonic index and the waveform as four sample channels.
		/// Declared voltage, frequency and topology come from _config, so Connect or Configure must
		/// have run first.
		/// </summary>
		public BlockInfo GetBlockInfo()
		{
			lock (_locker)
			{
				// This single reading supplies every value below, including the timestamp shared
				// by the RMS table, harmonics and waveform.
				var realtime = _conn.GetRealtimeData(true);

				var blockInfo = new BlockInfo();
				blockInfo.IsCurrentMeter = false;
				blockInfo.DeclaredVoltage = (float)_config.DeclaredVoltage;
				blockInfo.Frequency = (int)_config.Frequency;
				blockInfo.Topology = _config.Topology;

				// rms values
				blockInfo.Rms = new TableData();
				// Each SetTableColumnRow call appends to its own column, so the table ends up with
				// exactly one row from this reading.
				SetTableColumnRow(blockInfo.Rms, "Timestamp", DuoData.ConvertTimestamp(realtime.Timestamp));
				SetTableColumnRow(blockInfo.Rms, "Period", realtime.CyclePeriod);
				// The phase helpers write the three phase values plus a zero for the fourth
				// channel.
				SetPhaseColumnRows(blockInfo.Rms, "VRms", realtime.VRms);
				SetPhaseColumnRows(blockInfo.Rms, "VPercentageDeclared", realtime.VRmsPctDeclared);
				SetPhaseColumnRows(blockInfo.Rms, "VFundamMag", realtime.VFund);
				SetPhaseColumnRows(blockInfo.Rms, "VFundamAng", realtime.VFundAngle);
				SetTableColumnRow(blockInfo.Rms, "Frequency", realtime.Frequency);
				SetTableColumnRow(blockInfo.Rms, "VUnbalance", realtime.VUnbalance);
				SetPhaseColumnRows(blockInfo.Rms, "VTHD", realtime.VThd);

				// harmonics
				blockInfo.Harmonics = new HarmonicsDataTransfer();
				blockInfo.Harmonics.ColumnFieldLookup = new Dictionary<string, int>();
				blockInfo.Harmonics.HasCurrentData = false;
				// MeterPointId is nullable, and .Value throws if the stored configuration has
				// none.
				blockInfo.Harmonics.MeterPointID = _config.MeterPointId.Value;
				blockInfo.Harmonics.Timestamp = realtime.Timestamp;
				// HarmonicNumber is the array index itself, so index 0 is stored as harmonic
				// number 0. Each index appends one row to every harmonic column.
				for (int harmIdx = 0; harmIdx < realtime.Harmonics.Length; harmIdx++)
				{
					var harmonic = realtime.Harmonics[harmIdx];
					SetHarmonicTransferColumnRow(blockInfo.Harmonics, "HarmonicNumber", harmIdx, harmIdx);
					SetHarmonicPhaseColumnRows(blockInfo.Harmonics, "VRms", harmIdx, harmonic.VRms);
					SetHarmonicPhaseColumnRows(blockInfo.Harmonics, "VPercentageFund", harmIdx, harmonic.VRmsPctFundamental);
					SetHarmonicPhaseColumnRows(blockInfo.Harmonics, "VPercentageDeclared", harmIdx, harmonic.VRmsPctDeclared);
				}

				// waveform
				var sampleCount = realtime.Waveform[0].Length;
				// The sample count is taken from phase 0 and used for all three phases and for the
				// fourth channel, which is filled with zeros.
				blockInfo.Wave = new Waveform();
				blockInfo.Wave.StartTime = realtime.Timestamp;
				blockInfo.Wave.VSamples = new float[][] { new float[sampleCount], new float[sampleCount], new float[sampleCount], new float[sampleCount] };
				for (int sampleIdx = 0; sampleIdx < sampleCount; sampleIdx++)
				{
					for (int phase = 0; phase < 3; phase++)
					{
						blockInfo.Wave.VSamples[phase][sampleIdx] = (float)realtime.Waveform[phase][sampleIdx];
					}
					blockInfo.Wave.VSamples[3][sampleIdx] = 0f;
				}

				return blockInfo;
			}
		}

		/// <summary>
		/// Downloads one batch of stored records and writes it to the database. It returns true
		/// when the meter reports no more data, so the caller can stop looping. workerInfo must be
		/// an OspreyLightMeterWorkerInfo, or the cast throws, and its DbConnection must be usable
		/// for a transaction. A negative syncClockSeconds skips the clock sync.
		/// </summary>
		public bool DownloadData(IMeterWorkerInfo workerInfo, IProgressIndicator progressIndicator, ICancellation cancelToken, int syncClockSeconds)
		{
			lock (_locker)
			{ 
				var info = (OspreyLightMeterWorkerInfo)workerInfo;

				// The same token goes to the connection and to each database insert below.
				_conn.CancellationToken = cancelToken;

				// The meter is re-read from the database so the download resumes from the stored
				// highwater marks, not from a copy held by the caller.
				var meter = _legacyServerGateway.MetersDal.GetMeter(_config.MeterId);

				var partialRecords = new Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord>();
				// Leftover partial records from the previous batch, at most one per virtual
				// recorder, are handed back to the connection. Recorders with no stored partial
				// are omitted.
				AddPartialRecord(meter.HighwaterMarks.VectoSystemPartialRecord, VectoGraphVirtualRecorder.System, partialRecords);
				AddPartialRecord(meter.HighwaterMarks.VectoDipSurgePartialRecord, VectoGraphVirtualRecorder.DipSurge, partialRecords);
				AddPartialRecord(meter.HighwaterMarks.VectoPhasorPartialRecord, VectoGraphVirtualRecorder.Phasor, partialRecords);
				AddPartialRecord(meter.HighwaterMarks.VectoImpulsePartialRecord, VectoGraphVirtualRecorder.Impulse, partialRecords);
				AddPartialRecord(meter.HighwaterMarks.VectoTrendPartialRecord, VectoGraphVirtualRecorder.Trend, partialRecords);
				AddPartialRecord(meter.HighwaterMarks.VectoRelayPartialRecord, VectoGraphVirtualRecorder.Relay, partialRecords);

				// check if we should do a time sync
				if (syncClockSeconds >= 0)
				{
					_conn.SyncClock(TimeSpan.FromSeconds(syncClockSeconds));
				}

				// download the data
				var data = _conn.GetData(meter.HighwaterMarks.VectoHighwater, 1000, partialRecords, progressIndicator);

				// When nothing was downloaded, no rows or highwater marks are written; the result
				// still reflects whether more data is pending.
				if (data.NoRecords == 0)
				{
					return !data.MoreDataAvailable;
				}

				// All rows attach to the meter point's latest segment by local timestamp. Last
				// throws InvalidOperationException if the meter point has no segments.
				var localSegs = _legacyServerGateway.MeterPointsDal.ListSegments(_config.MeterPointId.Value);
				var segLocal = localSegs.OrderBy(rec => rec.TimestampLocal).Last();

				// The bounds start inverted, min at the largest date and max at the smallest, so
				// the first timestamp seen sets both.
				var trendTsMin = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
				var trendTsMax = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
				var trendsDownloaded = false;

				// create the field mappers
				var trendMapper = _legacyServerGateway.BlobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_10M);
				var trendHarmMapper = _legacyServerGateway.BlobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_HARM_10M);

				// Each handler starts with zero rows; AddRow followed by SetCellValue fills one
				// row at a time through the mapper's field names.
				var trendData = new TableDataHandler(0, trendMapper);
				var trendHarmData = new TableDataHandler(0, trendHarmMapper);

				for (var i = 0; i < data.Trends.Count; i++)
				{
					var trend = data.Trends[i];

					// update the time range for the 10 minute trends downloaded
					trendTsMin = new DateTime(Math.Min(trendTsMin.Ticks, trend.Timestamp.Ticks), DateTimeKind.Utc);
					trendTsMax = new DateTime(Math.Max(trendTsMax.Ticks, trend.Timestamp.Ticks), DateTimeKind.Utc);
					trendsDownloaded = true;

					trendData.AddRow();

					trendData.SetCellValue("METER_POINT_ID", _config.MeterPointId);
					trendData.SetCellValue("SEG_ID", segLocal.Id);
					trendData.SetCellValue("METER_ID", _config.MeterId);
					trendData.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);
					trendData.SetCellValue("IEC_CONF_FLAG", 0);
					trendData.SetCellValue("TIMESTAMP_UTC", DuoData.ConvertTimestamp(trend.Timestamp));
					trendData.SetCellValue("PERIOD", 600000000);

					trendData.SetCellValue("V_RMS_1", trend.VRms[0]);
					trendData.SetCellValue("V_RMS_2", trend.VRms[1]);
					trendData.SetCellValue("V_RMS_3", trend.VRms[2]);

					trendData.SetCellValue("V_RMS_PCT_1", trend.VRmsPctDeclared[0]);
					trendData.SetCellValue("V_RMS_PCT_2", trend.VRmsPctDeclared[1]);
					trendData.SetCellValue("V_RMS_PCT_3", trend.VRmsPctDeclared[2]);

					trendData.SetCellValue("V_FUND_1", trend.VFund[0]);
					trendData.SetCellValue("V_FUND_2", trend.VFund[1]);
					trendData.SetCellValue("V_FUND_3", trend.VFund[2]);

					// Frequency is the configured nominal value taken from _config, not a value
					// from the trend record.
					trendData.SetCellValue("FREQ", (int)_config.Frequency);

					trendData.SetCellValue("V_RMS_UNDER_1", trend.VRmsUnder[0]);
					trendData.SetCellValue("V_RMS_UNDER_2", trend.VRmsUnder[1]);
					trendData.SetCellValue("V_RMS_UNDER_3", trend.VRmsUnder[2]);

					trendData.SetCellValue("V_RMS_OVER_1", trend.VRmsOver[0]);
					trendData.SetCellValue("V_RMS_OVER_2", trend.VRmsOver[1]);
					trendData.SetCellValue("V_RMS_OVER_3", trend.VRmsOver[2]);

					trendData.SetCellValue("V_UNBALANCE", trend.VUnbalance);

					trendData.SetCellValue("V_FUND_PCT_1", trend.VFundPctDeclared[0]);
					trendData.SetCellValue("V_FUND_PCT_2", trend.VFundPctDeclared[1]);
					trendData.SetCellValue("V_FUND_PCT_3", trend.VFundPctDeclared[2]);

					trendData.SetCellValue("V_THD_1", trend.VThd[0]);
					trendData.SetCellValue("V_THD_2", trend.VThd[1]);
					trendData.SetCellValue("V_THD_3", trend.VThd[2]);
					trendData.SetCellValue("MEASUREMENT_DATE_UTC", trend.Timestamp);

					// trend.Harmonics is indexed in step with the connection's HarmonicsEnabled
					// flags, while HARM_NUMBER comes from the record itself.
					for (int harmIdx = 0; harmIdx < trend.Harmonics.Length; harmIdx++)
					{
						// only export harmonics that are enabled
						if (_conn.Configuration.HarmonicsEnabled[harmIdx])
						{
							var h = trend.Harmonics[harmIdx];
							trendHarmData.AddRow();

							trendHarmData.SetCellValue("METER_POINT_ID", _config.MeterPointId);
							trendHarmData.SetCellValue("SEG_ID", segLocal.Id);
							trendHarmData.SetCellValue("METER_ID", _config.MeterId);
							trendHarmData.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);
							trendHarmData.SetCellValue("HARM_NUMBER", h.HarmonicNumber);
							trendHarmData.SetCellValue("TIMESTAMP_UTC", DuoData.ConvertTimestamp(trend.Timestamp));

							trendHarmData.SetCellValue("V_HARM_1", h.VRms[0]);
							trendHarmData.SetCellValue("V_HARM_2", h.VRms[1]);
							trendHarmData.SetCellValue("V_HARM_3", h.VRms[2]);

							trendHarmData.SetCellValue("V_HARM_PCT_FUND_1", h.VRmsPctFundamental[0]);
							trendHarmData.SetCellValue("V_HARM_PCT_FUND_2", h.VRmsPctFundamental[1]);
							trendHarmData.SetCellValue("V_HARM_PCT_FUND_3", h.VRmsPctFundamental[2]);

							trendHarmData.SetCellValue("V_HARM_PCT_DEC_1", h.VRmsPctDeclared[0]);
							trendHarmData.SetCellValue("V_HARM_PCT_DEC_2", h.VRmsPctDeclared[1]);
							trendHarmData.SetCellValue("V_HARM_PCT_DEC_3", h.VRmsPctDeclared[2]);

							trendHarmData.SetCellValue("MEASUREMENT_DATE_UTC", trend.Timestamp);
						}
					}
				}
				
				// create the field mappers
				var dipSurgeEventMapper = _legacyServerGateway.BlobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_EVENTS);
				var dipSurgeVoltageMapper = _legacyServerGateway.BlobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_CYCLE);

				// Dip/surge and impulse events share one events table; dip/surge voltage profiles
				// go to the cycles table.
				var dipSurgeEventData = new TableDataHandler(0, dipSurgeEventMapper);
				var dipSurgeVoltageData = new TableDataHandler(0, dipSurgeVoltageMapper);

				for (int idx = 0; idx < data.DipSurgeEvents.Count; idx++)
				{
					var evt = data.DipSurgeEvents[idx];

					// update the time range for the 10 minute trends downloaded
					trendTsMin = new DateTime(Math.Min(trendTsMin.Ticks, evt.StartTimestamp.Ticks), DateTimeKind.Utc);
					trendTsMax = new DateTime(Math.Max(trendTsMax.Ticks, evt.EndTimestamp.Ticks), DateTimeKind.Utc);
					trendsDownloaded = true;

					dipSurgeEventData.AddRow();

					dipSurgeEventData.SetCellValue("METER_POINT_ID", _config.MeterPointId);
					dipSurgeEventData.SetCellValue("SEG_ID", segLocal.Id);
					dipSurgeEventData.SetCellValue("METER_ID", _config.MeterId);
					dipSurgeEventData.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);

					// The row is timestamped at the event end; START_TIMESTAMP_UTC carries the
					// start and DURATION the length in seconds.
					dipSurgeEventData.SetCellValue("TIMESTAMP_UTC", DuoData.ConvertTimestamp(evt.EndTimestamp));
					dipSurgeEventData.SetCellValue("EVENT_TYPE_ID", 1);
					dipSurgeEventData.SetCellValue("MONITOR_ID", 1);
					dipSurgeEventData.SetCellValue("GROUP_ID", 1);
					dipSurgeEventData.SetCellValue("COMPLETED", 1);	// all vecto events are completed by the time they are downloaded
					dipSurgeEventData.SetCellValue("MEASUREMENT_DATE_UTC", evt.EndTimestamp);

					dipSurgeEventData.SetCellValue("START_TIMESTAMP_UTC", DuoData.ConvertTimestamp(evt.StartTimestamp));
					dipSurgeEventData.SetCellValue("DURATION", evt.Duration.TotalSeconds);
					dipSurgeEventData.SetCellValue("THRESHOLD_EXCEEDED", null);
					dipSurgeEventData.SetCellValue("TRANSFER_ON_EXCEED", null);
					dipSurgeEventData.SetCellValue("IS_UPPER_THRESHOLD", null);

					// Store times are measured from the captured profiles. Pre-start is how far
					// the first profile precedes the start, post-start is how far the last profile
					// follows it, and pre-stop is how far the first profile precedes the end.
					// Negative values clamp to zero, and with no profiles all three are zero. For
					// example, a first profile 20 ms before the start gives 200000 ticks.
					var hasProfiles = evt.VoltageProfiles.Length > 0;
					var startPreStoreTicks = hasProfiles ? Math.Max(0L, (evt.StartTimestamp - evt.VoltageProfiles[0].Timestamp).Ticks) : 0L;
					var startPostStoreTicks = hasProfiles ? Math.Max(0L, (evt.VoltageProfiles[evt.VoltageProfiles.Length - 1].Timestamp - evt.StartTimestamp).Ticks) : 0L;
					var stopPreStoreTicks = hasProfiles ? Math.Max(0L, (evt.EndTimestamp - evt.VoltageProfiles[0].Timestamp).Ticks) : 0L;
					// The post-stop store is one profile period, however many profiles were
					// captured.
					var stopPostStoreTicks = evt.VoltageProfilePeriod.Ticks;

					// Incomplete profiles report no pre-stop store window.
					if (!evt.VoltageProfilesComplete)
					{
						stopPreStoreTicks = 0L;
					}

					// The store windows are kept as timestamps (microseconds, as TIMESTAMP_UTC): the
					// start and end less or plus their store times, one tick being 100 ns.
					dipSurgeEventData.SetCellValue("START_PRE_STORE_TIME", DuoData.ConvertTimestamp(evt.StartTimestamp) - startPreStoreTicks / 10);
					// Continuing the example, 200000 ticks become 20000 microseconds taken off the
					// start. A last profile 500 ms after the start is 5000000 ticks, so 500000 is
					// added.
					dipSurgeEventData.SetCellValue("START_POST_STORE_TIME", DuoData.ConvertTimestamp(evt.StartTimestamp) + startPostStoreTicks / 10);
					dipSurgeEventData.SetCellValue("STOP_PRE_STORE_TIME", DuoData.ConvertTimestamp(evt.EndTimestamp) - stopPreStoreTicks / 10);
					dipSurgeEventData.SetCellValue("STOP_POST_STORE_TIME", DuoData.ConvertTimestamp(evt.EndTimestamp) + stopPostStoreTicks / 10);

					dipSurgeEventData.SetCellValue("MIN1", evt.VRmsMin[0]);
					dipSurgeEventData.SetCellValue("MIN2", evt.VRmsMin[1]);
					dipSurgeEventData.SetCellValue("MIN3", evt.VRmsMin[2]);
					dipSurgeEventData.SetCellValue("MAX1", evt.VRmsMax[0]);
					dipSurgeEventData.SetCellValue("MAX2", evt.VRmsMax[1]);
					dipSurgeEventData.SetCellValue("MAX3", evt.VRmsMax[2]);

					dipSurgeEventData.SetCellValue("SPIKE_COUNT", null);

					// Every captured profile becomes one cycles row, so an event without profiles
					// adds none.
					for (int cyc = 0; cyc < evt.VoltageProfiles.Length; cyc++)
					{
						var cycleData = evt.VoltageProfiles[cyc];
						dipSurgeVoltageData.AddRow();

						dipSurgeVoltageData.SetCellValue("METER_POINT_ID", _config.MeterPointId);
						dipSurgeVoltageData.SetCellValue("SEG_ID", segLocal.Id);
						dipSurgeVoltageData.SetCellValue("METER_ID", _config.MeterId);
						dipSurgeVoltageData.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);

						dipSurgeVoltageData.SetCellValue("TIMESTAMP_UTC", DuoData.ConvertTimestamp(cycleData.Timestamp));

						// FREQ is half the profile rate; for example, a 10 ms profile period gives
						// 1/0.01 = 100, halved to 50.
						dipSurgeVoltageData.SetCellValue("FREQ", (1.0 / evt.VoltageProfilePeriod.TotalSeconds) / 2.0);
						dipSurgeVoltageData.SetCellValue("V_RMS_1", cycleData.VRms[0]);
						dipSurgeVoltageData.SetCellValue("V_RMS_2", cycleData.VRms[1]);
						dipSurgeVoltageData.SetCellValue("V_RMS_3", cycleData.VRms[2]);
						dipSurgeVoltageData.SetCellValue("V_RMS_PCT_1", cycleData.VRmsPctDeclared[0]);
						dipSurgeVoltageData.SetCellValue("V_RMS_PCT_2", cycleData.VRmsPctDeclared[1]);
						dipSurgeVoltageData.SetCellValue("V_RMS_PCT_3", cycleData.VRmsPctDeclared[2]);

						dipSurgeVoltageData.SetCellValue("MEASUREMENT_DATE_UTC", cycleData.Timestamp);
					}
				}

				// Each impulse event adds one event row per phase flagged in IsImpulse, so a
				// single event yields between zero and three rows.
				for (int impEventIdx = 0; impEventIdx < data.ImpulseEvents.Count; impEventIdx++)
				{
					var evt = data.ImpulseEvents[impEventIdx];
					for (int mon = 0; mon < 3; mon++)
					{
						if (evt.IsImpulse[mon])
						{
							dipSurgeEventData.AddRow();

							dipSurgeEventData.SetCellValue("METER_POINT_ID", _config.MeterPointId);
							dipSurgeEventData.SetCellValue("SEG_ID", segLocal.Id);
							dipSurgeEventData.SetCellValue("METER_ID", _config.MeterId);
							dipSurgeEventData.SetCellValue("SERVICE_PROVIDER_ID", _config.ServiceProviderId);

							dipSurgeEventData.SetCellValue("TIMESTAMP_UTC", DuoData.ConvertTimestamp(evt.Timestamp));
							dipSurgeEventData.SetCellValue("EVENT_TYPE_ID", 8);		// 8 = Impulse event
							// Gives 38, 39 or 40, the spike monitor IDs set up in MeterConfigs.
							dipSurgeEventData.SetCellValue("MONITOR_ID", 38 + mon);
							dipSurgeEventData.SetCellValue("GROUP_ID", 1);
							dipSurgeEventData.SetCellValue("COMPLETED", 1);	// all vecto events are completed by the time they are downloaded
							dipSurgeEventData.SetCellValue("MEASUREMENT_DATE_UTC", evt.Timestamp);

							dipSurgeEventData.SetCellValue("START_TIMESTAMP_UTC", DuoData.ConvertTimestamp(evt.Timestamp));
							dipSurgeEventData.SetCellValue("DURATION", 0);
							dipSurgeEventData.SetCellValue("THRESHOLD_EXCEEDED", evt.VThreshold);
							dipSurgeEventData.SetCellValue("TRANSFER_ON_EXCEED", null);
							dipSurgeEventData.SetCellValue("IS_UPPER_THRESHOLD", null);

							dipSurgeEventData.SetCellValue("START_PRE_STORE_TIME", 0);
							dipSurgeEventData.SetCellValue("START_POST_STORE_TIME", 0);
							dipSurgeEventData.SetCellValue("STOP_PRE_STORE_TIME", 0);
							dipSurgeEventData.SetCellValue("STOP_POST_STORE_TIME", 0);

							dipSurgeEventData.SetCellValue("MIN1", null);
							dipSurgeEventData.SetCellValue("MIN2", null);
							dipSurgeEventData.SetCellValue("MIN3", null);
							// The triggering phase's peak is stored in MAX1 whichever phase it is;
							// the MIN columns are null and the store windows zero for impulses.
							dipSurgeEventData.SetCellValue("MAX1", evt.VPeak[mon]);

							dipSurgeEventData.SetCellValue("SPIKE_COUNT", 1);
						}
					}
				}

				// Sized exactly to both event lists. idx1 runs across both loops, so mains failure
				// rows follow the clock sync rows.
				var systemEventData = new SysLogEventTable(data.ClockSyncEvents.Count + data.MainsFailEvents.Count);

				// process other events
				int idx1 = 0;
				for (int clockSyncEventIdx = 0; clockSyncEventIdx < data.ClockSyncEvents.Count; clockSyncEventIdx++)
				{
					var evt = data.ClockSyncEvents[clockSyncEventIdx];
					systemEventData.Timestamp[idx1] = evt.Timestamp;
					systemEventData.Message[idx1] = string.Format("System clock adjusted by {0} time", evt.AdjustmentPeriod);
					systemEventData.Severity[idx1] = 3;	// Error
					systemEventData.Type[idx1] = 0; // CLOCK_ADJUSTED
					idx1++;
				}

				// process other events
				for (int mainsFailEventIdx = 0; mainsFailEventIdx < data.MainsFailEvents.Count; mainsFailEventIdx++)
				{
					var evt = data.MainsFailEvents[mainsFailEventIdx];
					systemEventData.Timestamp[idx1] = evt.EndTimestamp;
					// Timestamped at the failure end, with both ends written into the message at
					// one-second resolution.
					systemEventData.Message[idx1] = string.Format("Mains failure event from {0} to {1}", evt.StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss"), evt.EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss"));
					systemEventData.Severity[idx1] = 3;	// Error
					systemEventData.Type[idx1] = 0;
					idx1++;
				}

				// perform the database updates within a transaction scope
				using (var tran = info.DbConnection.BeginTransaction())
				{
					// The catch sets completed to false before rethrowing, so the finally block
					// saves highwater marks only after a commit.
					var completed = true;
					try
					{
						// insert trend rows
						info.ExecuteInsertTableDataCommand("10min trends", trendData, tran, cancelToken.TokenSource);
						info.ExecuteInsertTableDataCommand("10min trends harm", trendHarmData, tran, cancelToken.TokenSource);

						// Events are inserted before their cycle rows. All four inserts share the
						// transaction and the cancel token source.
						info.ExecuteInsertTableDataCommand("Events", dipSurgeEventData, tran, cancelToken.TokenSource);
						info.ExecuteInsertTableDataCommand("Cycles", dipSurgeVoltageData, tran, cancelToken.TokenSource);

						if (trendsDownloaded)
						{
							// 1. Get and update IEC flags in trends that we are updating
							trendTsMin = trendTsMin.AddMinutes(-10);
							trendTsMax = trendTsMax.AddMinutes(10);
							// The range is widened by 10 minutes on each side, so 10:00–10:30
							// becomes 09:50–10:40. Stored trends in that window get their IEC flag
							// set to false inside the same transaction.
							_legacyServerGateway.MetersDal.SetTrendsIECFlag(meter.Id, trendTsMin, trendTsMax, false, info.DbConnection, tran);
						}

						// System events are written in the same transaction, after the data rows
						// and flag update.
						info.InsertSystemEvents(meter.Id, meter.SerialNumber, meter.ServiceProviderId, systemEventData, tran);

						tran.Commit();
						completed = true;
					}
					catch (Exception ex)
					{
						tran.Rollback();
						// Both paths roll back first. A cancelled run rethrows the original
						// exception; any other failure is wrapped, keeping the original as the
						// inner exception.
						if (cancelToken.IsCancellationRequested)
						{
							completed = false;
							throw;
						}
						else
						{
							completed = false;
							throw new Exception("Error while loading data.", ex);
						}
					}
					finally
					{
						if (completed)
						{
							// update highwater
							var hwm = meter.HighwaterMarks;
							// The new highwater is narrowed to int. Each recorder's partial record
							// is replaced and becomes null when the batch left none for it.
							hwm.VectoHighwater = (int)data.NewDownloadHwm;
							hwm.VectoSystemPartialRecord = GetPartial(data.PartialRecords, VectoGraphVirtualRecorder.System);
							hwm.VectoDipSurgePartialRecord = GetPartial(data.PartialRecords, VectoGraphVirtualRecorder.DipSurge);
							hwm.VectoPhasorPartialRecord = GetPartial(data.PartialRecords, VectoGraphVirtualRecorder.Phasor);
							hwm.VectoImpulsePartialRecord = GetPartial(data.PartialRecords, VectoGraphVirtualRecorder.Impulse);
							hwm.VectoTrendPartialRecord = GetPartial(data.PartialRecords, VectoGraphVirtualRecorder.Trend);
							hwm.VectoRelayPartialRecord = GetPartial(data.PartialRecords, VectoGraphVirtualRecorder.Relay);
							// Written after commit through the worker info without the
							// transaction, keyed by the meter id from _config.
							info.ExecuteUpdateHighwaterCommand(_config.MeterId, hwm);
						}
					}
				}

				return !data.MoreDataAvailable;
			}
		}

		public override void Close()
		{
			lock (_locker)
			{
				// Disconnects under the lock so a close cannot cut into a running download or
				// configuration call.
				_conn.Disconnect();
			}
		}


		/// <summary>
		/// Registers the connection's current configuration, then resolves its meter point and
		/// metering config and loads or creates the matching stored configuration into _config.
		/// Throws if the meter point name or the config key cannot be found after the insert. Ends
		/// by notifying that meter points changed.
		/// </summary>
		private void UpdateConfigInDB(Meter meter)
		{
			var meterPoint = this.MeterPoint;
			var config = this.Configuration;
			var meterConfigs = this.MeterConfigs;

			// Each call passes a new random GUID string and fresh snapshots of MeterPoint,
			// Configuration and MeterConfigs.
			_legacyServerGateway.MeterPointsDal.InsertNewConfig(meterPoint, config, meter.SerialNumber, meter.Id, 0, 0, Guid.NewGuid().ToString(), meterConfigs);

			// check if this config exists in the database
			var mp = _legacyServerGateway.MeterPointsDal.GetMeterPointIDByName(_conn.Configuration.MeterPointName, meter.ServiceProviderId);
			if (mp == null)
			{
				throw new Exception(string.Format("Meter point {0} for service provider for id {1} not found.", _conn.Configuration.MeterPointName, meter.ServiceProviderId));
			}

			var mpRecord = _legacyServerGateway.MeterPointsDal.GetMeterPoint(mp.Value);
			// When the stored name differs only in letter case, the connection adopts the stored
			// spelling, so later reads of the meter point name match the database.
			if (_conn.Configuration.MeterPointName != mpRecord.Name && _conn.Configuration.MeterPointName.ToUpper() == mpRecord.Name.ToUpper())
			{
				_conn.Configuration.MeterPointName = mpRecord.Name;
			}

			var meterConfigId = _legacyServerGateway.MeterPointsDal.GetMeteringConfigByMeterPointAndKey(mp, GetConfigKey());

			if (meterConfigId == null)
			{
				throw new Exception(string.Format("Meter point configuration with key {0} for meter point {1} and service provider for id {2} not found.", GetConfigKey(), _conn.Configuration.MeterPointName, meter.ServiceProviderId));
			}

			_config = _legacyServerGateway.VectoDal.GetVectoConfig(meterConfigId.Value);
			// With no stored configuration for this key, the meter's highwater marks are replaced
			// by a new HighwaterMarks object on a separate, briefly opened connection. A
			// configuration built from the firmware, calibration and current settings is then
			// inserted.
			if (_config == null)
			{
				// Update the highwater marks to 0
				var hw = new HighwaterMarks();
				var info = new OspreyLightMeterWorkerInfo();
				info.Init(DbHelper.CreateDbConnection(_legacyServerGateway.ServerGateway.DatabaseName));
				info.DbConnection.Open();
				info.ExecuteUpdateHighwaterCommand(meter.Id, hw);
				info.DbConnection.Close();

				_config = ConvertConfig(_conn.FirmwareInfo, _conn.Calibration, _conn.Configuration, meter.ServiceProviderId, meter.Id, meter.SerialNumber, mp.Value, meterConfigId.Value, GetConfigKey());

				_legacyServerGateway.VectoDal.InsertVectoConfig(_config);
			}
			else
			{
				// make sure the service provider and meter ids are correct
				_config.ServiceProviderId = meter.ServiceProviderId;
				_config.MeterId = meter.Id;
			}

			_legacyServerGateway.ServerGateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged, null);
		}


		/// <summary>
		/// Adds an entry only for a non-empty stored array, copying it into a new list. Add throws
		/// on a second entry for the same recorder, and DownloadData adds each recorder once.
		/// </summary>
		private void AddPartialRecord(int[] partialRecord, VectoGraphVirtualRecorder vr, Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord> partialRecords)
		{
			if (partialRecord != null && partialRecord.Length > 0)
			{
				partialRecords.Add(vr, new VectoGraphRawRecord(vr, new List<int>(partialRecord)));
			}
		}

		/// <summary>
		/// Returns the recorder's leftover data as an array, or null when the connection left no
		/// entry, which clears that stored mark.
		/// </summary>
		private int[] GetPartial(Dictionary<VectoGraphVirtualRecorder, VectoGraphRawRecord> partialRecords, VectoGraphVirtualRecorder vr)
		{
			if (partialRecords.ContainsKey(vr) && partialRecords[vr] != null)
			{
				return partialRecords[vr].Data.ToArray();
			}

			return null;
		}


		/// <summary>
		/// The key is the serial number, a hyphen and the configuration date as 14 digits from year
		/// to second; serial ABC gives "ABC-" followed by the yyyyMMddHHmmss digits.
		/// </summary>
		private string GetConfigKey()
		{
			// NOTE: We use the configuration date as the key, since it changes when the user modifies the meter config.
			return this.SerialNumber + "-" + _conn.Configuration.ConfigurationDate.ToString("yyyyMMddHHmmss");
		}


		/// <summary>
		/// Builds the connection's configuration type from a stored configuration. Relays are
		/// copied through CopyRelays, and the legacy flag, voltage level, meter point fields and
		/// metadata are set after the initializer.
		/// </summary>
		private static VectoGraphConfiguration ConvertConfig(VectoConfiguration config)
		{
			var newConfig = new VectoGraphConfiguration(true)
			{
				SystemEventsEnabled = config.SystemEventsEnabled,
				CyclicDataBuffer = config.CyclicDataBuffer,
				Topology = config.Topology,
				Frequency = config.Frequency,
				HarmonicsEnabled = config.HarmonicsEnabled,
				TimeFromFrequency = config.TimeFromFrequency,
				VTRatio = config.VTRatio,
				DeclaredVoltage = config.DeclaredVoltage,
				TrendEnabled = config.TrendEnabled,
				TrendDiscardDuration = config.TrendDiscardDuration,
				TrendDiscardPctDeclaredVoltage = config.TrendDiscardPctDeclaredVoltage,
				TrendRmsEnabled = config.TrendRmsEnabled,
				TrendPhasorsEnabled = config.TrendPhasorsEnabled,
				TrendHarmonicsEnabled = config.TrendHarmonicsEnabled,
				TrendThdEnabled = config.TrendThdEnabled,
				TrendUnbalanceEnabled = config.TrendUnbalanceEnabled,
				DipSurgeEnabled = config.DipSurgeEnabled,
				DipSurgeLowerThresholdPctDeclaredVoltage = config.DipSurgeLowerThresholdPctDeclaredVoltage,
				DipSurgeUpperThresholdPctDeclaredVoltage = config.DipSurgeUpperThresholdPctDeclaredVoltage,
				DipSurgeMovingThreshold = config.DipSurgeMovingThreshold,
				DipSurgeMovingThresholdMaxPctDeclaredVoltage = config.DipSurgeMovingThresholdMaxPctDeclaredVoltage,
				DipSurgeProfilesEnabled = config.DipSurgeProfilesEnabled,
				DipSurgeProfileDuration = config.DipSurgeProfileDuration,
				PhasorEnabled = config.PhasorEnabled,
				PhasorLowerThresholdPctDeclaredVoltage = config.PhasorLowerThresholdPctDeclaredVoltage,
				PhasorUpperThresholdPctDeclaredVoltage = config.PhasorUpperThresholdPctDeclaredVoltage,
				PhasorAngleThreshold = config.PhasorAngleThreshold,
				PhasorProfilesEnabled = config.PhasorProfilesEnabled,
				PhasorProfileDuration = config.PhasorProfileDuration,
				ImpulseEnabled = config.ImpulseEnabled,
				ImpulseThresholdMultiplierForDeclaredVoltage = config.ImpulseThresholdMultiplierForDeclaredVoltage,
				RelaysEnabled = config.RelaysEnabled,
			};

			CopyRelays(config.Relays, newConfig.Relays);

			newConfig.LegacyCompatible = config.LegacyCompatible;
			newConfig.VoltageLevel = config.VoltageLevel;
			newConfig.MeterPointName = config.MeterPointName;
			newConfig.MeterPointDescription = config.MeterPointDescription;
			newConfig.Metadata = config.Metadata;

			return newConfig;
		}

		/// <summary>
		/// Builds a stored configuration from what the connection reports, adds the database ids
		/// and instrument config key, and flags it IsVecto. Only the first two relays are copied,
		/// so both relay lists need at least two entries.
		/// </summary>
		private static VectoConfiguration ConvertConfig(VectoGraphFirmwareInfo firmwareInfo, VectoGraphCalibration calibration, VectoGraphConfiguration config, int serviceProviderId, int meterId, string meterSerialNumber, int meterPointId, int meteringConfigId, string instrumentConfigKey)
		{
			var newConfig = new VectoConfiguration
			{
				ServiceProviderId = serviceProviderId,
				MeterId = meterId,
				MeteringConfigId = meteringConfigId,
				InstrumentConfigKey = instrumentConfigKey,
				MeterPointId = meterPointId,
				MeterSerialNumber = meterSerialNumber,
				IsVecto = true,

				FirmwareVersion = firmwareInfo.FirmwareVersion,
				CalibrationLocation = calibration.CalibrationLocation,
				CalibrationDate = calibration.CalibrationDate,
				Calibrator = calibration.Calibrator,
				CalibrationIsValid = calibration.CalibrationIsValid,

				SystemEventsEnabled = config.SystemEventsEnabled,
				ConfigurationDate = config.ConfigurationDate,
				CyclicDataBuffer = config.CyclicDataBuffer,
				Topology = config.Topology,
				Frequency = config.Frequency,
				HarmonicsEnabled = config.HarmonicsEnabled,
				TimeFromFrequency = config.TimeFromFrequency,
				VTRatio = config.VTRatio,
				DeclaredVoltage = config.DeclaredVoltage,
				TrendEnabled = config.TrendEnabled,
				TrendDiscardDuration = config.TrendDiscardDuration,
				TrendDiscardPctDeclaredVoltage = config.TrendDiscardPctDeclaredVoltage,
				TrendRmsEnabled = config.TrendRmsEnabled,
				TrendPhasorsEnabled = config.TrendPhasorsEnabled,
				TrendHarmonicsEnabled = config.TrendHarmonicsEnabled,
				TrendThdEnabled = config.TrendThdEnabled,
				TrendUnbalanceEnabled = config.TrendUnbalanceEnabled,
				DipSurgeEnabled = config.DipSurgeEnabled,
				DipSurgeLowerThresholdPctDeclaredVoltage = config.DipSurgeLowerThresholdPctDeclaredVoltage,
				DipSurgeUpperThresholdPctDeclaredVoltage = config.DipSurgeUpperThresholdPctDeclaredVoltage,
				DipSurgeMovingThreshold = config.DipSurgeMovingThreshold,
				DipSurgeMovingThresholdMaxPctDeclaredVoltage = config.DipSurgeMovingThresholdMaxPctDeclaredVoltage,
				DipSurgeProfilesEnabled = config.DipSurgeProfilesEnabled,
				DipSurgeProfileDuration = config.DipSurgeProfileDuration,
				PhasorEnabled = config.PhasorEnabled,
				PhasorLowerThresholdPctDeclaredVoltage = config.PhasorLowerThresholdPctDeclaredVoltage,
				PhasorUpperThresholdPctDeclaredVoltage = config.PhasorUpperThresholdPctDeclaredVoltage,
				PhasorAngleThreshold = config.PhasorAngleThreshold,
				PhasorProfilesEnabled = config.PhasorProfilesEnabled,
				PhasorProfileDuration = config.PhasorProfileDuration,
				ImpulseEnabled = config.ImpulseEnabled,
				ImpulseThresholdMultiplierForDeclaredVoltage = config.ImpulseThresholdMultiplierForDeclaredVoltage,
				RelaysEnabled = config.RelaysEnabled,
			};

			for (int relayIdx = 0; relayIdx < 2; relayIdx++)
			{
				var source = config.Relays[relayIdx];
				var target = newConfig.Relays[relayIdx];
				target.OpenByDefault = source.OpenByDefault;
				target.ToggleOnDipSurgeEvent = source.ToggleOnDipSurgeEvent;
				target.ToggleOnThdEvent = source.ToggleOnThdEvent;
				target.ToggleOnUnbalanceEvent = source.ToggleOnUnbalanceEvent;
				target.ToggleOnRegulationEvent = source.ToggleOnRegulationEvent;
				target.ThdThresholdPct = source.ThdThresholdPct;
				target.UnbalanceThresholdPct = source.UnbalanceThresholdPct;
				target.RegulationLowerThresholdPctDeclaredVoltage = source.RegulationLowerThresholdPctDeclaredVoltage;
				target.RegulationUpperThresholdPctDeclaredVoltage = source.RegulationUpperThresholdPctDeclaredVoltage;
			}

			newConfig.LegacyCompatible = config.LegacyCompatible;
			newConfig.VoltageLevel = config.VoltageLevel;
			newConfig.MeterPointName = config.MeterPointName;
			newConfig.MeterPointDescription = config.MeterPointDescription;
			newConfig.Metadata = config.Metadata;

			return newConfig;
		}

		/// <summary>
		/// Copies the settings of the first two relays into the existing target entries. A list
		/// shorter than two throws ArgumentOutOfRangeException.
		/// </summary>
		private static void CopyRelays(IList<VectoRelayConfiguration> source, IList<VectoGraphRelayConfiguration> target)
		{
			for (int relayIdx = 0; relayIdx < 2; relayIdx++)
			{
				target[relayIdx].OpenByDefault = source[relayIdx].OpenByDefault;
				target[relayIdx].ToggleOnDipSurgeEvent = source[relayIdx].ToggleOnDipSurgeEvent;
				target[relayIdx].ToggleOnThdEvent = source[relayIdx].ToggleOnThdEvent;
				target[relayIdx].ToggleOnUnbalanceEvent = source[relayIdx].ToggleOnUnbalanceEvent;
				target[relayIdx].ToggleOnRegulationEvent = source[relayIdx].ToggleOnRegulationEvent;
				target[relayIdx].ThdThresholdPct = source[relayIdx].ThdThresholdPct;
				target[relayIdx].UnbalanceThresholdPct = source[relayIdx].UnbalanceThresholdPct;
				target[relayIdx].RegulationLowerThresholdPctDeclaredVoltage = source[relayIdx].RegulationLowerThresholdPctDeclaredVoltage;
				target[relayIdx].RegulationUpperThresholdPctDeclaredVoltage = source[relayIdx].RegulationUpperThresholdPctDeclaredVoltage;
			}
		}


		/// <summary>
		/// Appends one value to each phase column 0 to 2, named by PQFields for that index, plus 0
		/// to the index-3 column. values needs at least three entries.
		/// </summary>
		private void SetPhaseColumnRows<T>(TableData table, string fieldName, IList<T> values)
		{
			for (int phase = 0; phase < 3; phase++)
			{
				SetTableColumnRow(table, PQFields.GetFieldName(fieldName, phase, null), values[phase]);
			}
			SetTableColumnRow(table, PQFields.GetFieldName(fieldName, 3, null), 0d);
		}

		/// <summary>
		/// Uses the same three-plus-zero layout as SetPhaseColumnRows, writing through the harmonic
		/// column helper.
		/// </summary>
		private void SetHarmonicPhaseColumnRows<T>(HarmonicsDataTransfer data, string fieldName, int harmNumber, IList<T> values)
		{
			for (int phase = 0; phase < 3; phase++)
			{
				SetHarmonicTransferColumnRow(data, PQFields.GetFieldName(fieldName, phase, null), harmNumber, values[phase]);
			}
			SetHarmonicTransferColumnRow(data, PQFields.GetFieldName(fieldName, 3, null), harmNumber, 0d);
		}


		/// <summary>
		/// Finds or creates the named column and appends the value. A new column gets the next
		/// index in ColumnLookup, which keeps Columns and ColumnLookup aligned and columns in
		/// first-use order. Every column must be written the same number of times for rows to line
		/// up.
		/// </summary>
		private void SetTableColumnRow(TableData table, string columnName, object value)
		{
			List<object> columnData = null;
			int columnIdx;
			if (table.ColumnLookup.TryGetValue(columnName, out columnIdx))
			{
				columnData = table.Columns[columnIdx];
			}
			else
			{
				columnIdx = table.ColumnLookup.Count;
				table.ColumnLookup.Add(columnName, columnIdx);
				columnData = new List<object>();
				table.Columns.Add(columnData);
			}

			columnData.Add(value);
		}


		/// <summary>
		/// Uses the same find-or-create scheme as SetTableColumnRow, but over parallel harmonic and
		/// interharmonic lists that share one index. Each harmonic value gets a 0 interharmonic
		/// value, so both lists stay the same length.
		/// </summary>
		private void SetHarmonicTransferColumnRow(HarmonicsDataTransfer data, string columnName, int harmNumber, object value)
		{
			List<object> harmColumn = null;
			List<object> interHarmColumn = null;
			int columnIdx;
			if (data.ColumnFieldLookup.TryGetValue(columnName, out columnIdx))
			{
				harmColumn = data.HarmColumnData[columnIdx];
				interHarmColumn = data.InterHarmColumnData[columnIdx];
			}
			else
			{
				columnIdx = data.ColumnFieldLookup.Count;
				data.ColumnFieldLookup.Add(columnName, columnIdx);
				harmColumn = new List<object>();
				data.HarmColumnData.Add(harmColumn);

				interHarmColumn = new List<object>();
				data.InterHarmColumnData.Add(interHarmColumn);
			}

			harmColumn.Add(value);
			interHarmColumn.Add(0d);
		}

	}
}
