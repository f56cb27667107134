/*
 * Handles meter-point requests for service callers. Each request goes to one of three places: the
 * database access objects, the gateway for current instruments, or the legacy gateway for
 * instruments whose IsLegacyInstrument flag is set. MEF fills the imported properties before any
 * method runs, and the methods use them without null checks. Configuration changes follow one
 * path: prepare the metering config, push it to the meter client, then call
 * RefreshMeterClientState to copy newly reported meter points and configurations into the
 * database. Merges, database deletes, exports and imports are queued through
 * Gateway.ScheduleThreadPoolTask and return before that work finishes.
 */
using Osprey.Common;
using ServerGatewayTypes = Osprey.Common.DataContracts.Constants.ServerGatewayTypes;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Interfaces;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Light.ServerGateway;
using Osprey.Light.ServerGateway.Legacy;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Osprey.Light.Services.Services
{
    /// <summary>
    /// Exported as NonShared, so each import gets its own instance. Apart from the logger and the
    /// imported parts, an instance keeps no state between calls.
    /// </summary>
    [Export(typeof(MeterPointService))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointService
    {
        private IOspreyNLogger _logger = OspreyLogManager.GetNLogger();

        #region MEF

        /// <summary>
        /// Requires a Shared part, so every importer sees one meter points DAL. The DALs and
        /// gateways below marked NonShared require a part created for this import alone.
        /// </summary>
        [Import(typeof(IMeterPointsDal), RequiredCreationPolicy = CreationPolicy.Shared)]
		public IMeterPointsDal MeterPointsDal { get; set; }

		[Import(typeof(IVectoDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
		public IVectoDal VectoDal { get; set; }

		[Import(typeof(IMetersDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
		public IMetersDal MetersDal { get; set; }

		[Import(typeof(IMeteringConfigDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
		public IMeteringConfigDal MeteringConfigDal { get; set; }

		[Import(typeof(IMeterMonitorsDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
		public IMeterMonitorsDal MeterMonitorsDal { get; set; }

		[Import(typeof(IMonitorsDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
		public IMonitorsDal MonitorsDal { get; set; }

		[Import(typeof(OspreyServerGateway), RequiredCreationPolicy = CreationPolicy.NonShared)]
        public OspreyServerGateway Gateway { get; set; }

        [Import(typeof(OspreyLightLegacyServerGateway), RequiredCreationPolicy = CreationPolicy.NonShared)]
		public OspreyLightLegacyServerGateway LegacyGateway { get; set; }

		[Import(typeof(IBlobDecoderDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
		public IBlobDecoderDal BlobDecoderDal { get; set; }

		[Import(typeof(IOspreyConfigDal))]
		public IOspreyConfigDal ConfigDal { get; set; }

		[Import(typeof(IElvolioExportDal))]
		public IElvolioExportDal ElvolioExportDal { get; set; }

		[Import(typeof(IPQDifExportDal))]
		public IPQDifExportDal PQDifExportDal { get; set; }

		[Import(typeof(IComtradeExportDal))]
		public IComtradeExportDal ComtradeExportDal { get; set; }

		[Import(typeof(IPQDifImportDal))]
		public IPQDifImportDal PQDifImportDal { get; set; }

		#endregion

		#region IMeterPointService implementation

		public List<MeterPoint> GetMeterPoints()
		{
			return MeterPointsDal.GetMeterPoints();
		}

		public List<MeterPointTopology> GetMeterPointTopologies()
		{
			return MeterPointsDal.GetMeterPointTopologies();
		}

		/// <summary>
		/// The client is cast to the legacy interface. A meter whose client does not implement it
		/// makes the cast throw InvalidCastException, so pass legacy meters only.
		/// </summary>
		public TimeSpan GetLegacyInstrumentTimeLag(Meter meter)
		{
			IOspreyLightLegacyMeterClient legacyMeterClient = (IOspreyLightLegacyMeterClient)LegacyGateway.GetMeterDataClientByMeterId(meter.Id);
			return legacyMeterClient.GetTimeLag();
		}

		/// <summary>
		/// Legacy instruments sync their own clock. Other instruments are sent the server's current
		/// UTC time, with overrideValidTime passed through unchanged.
		/// </summary>
		public void SetInstrumentTime(Meter meter, bool overrideValidTime)
		{
			if (meter.IsLegacyInstrument)
			{
				IOspreyLightLegacyMeterClient legacyMeterClient = (IOspreyLightLegacyMeterClient)LegacyGateway.GetMeterDataClientByMeterId(meter.Id);
				try
				{
					legacyMeterClient.SyncClock();
				}
				catch
				{
					// A failed legacy sync drops the legacy connection for this meter, then
					// rethrows the original exception with its stack trace intact.
					LegacyGateway.Disconnect(meter);
					throw;
				}
			}
			else
			{
				OspreyMeterClient meterClient;
				try
				{
					 meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meter.Id);
				}
				catch (Exception)
				{
					// Any failure to find or cast the client becomes "Meter not online". The
					// original exception is not kept as an inner exception.
					throw new Exception("Meter not online");
				}
				// The time is read once, so the value logged below is exactly the value sent to
				// the meter.
				DateTime currentTime = DateTime.UtcNow;
				meterClient.MeterGatewayService.SetTime(currentTime, overrideValidTime);
				_logger.Info($"Instrument time set to {currentTime} on {meterClient.SerialNumber} {(overrideValidTime ? "overriding" : "not overriding")} valid time");
			}
		}

		/// <summary>
		/// Osprey reads the range from the database. Instrument asks the online meter that holds
		/// the point. Every failure is logged and returned as null, including the ArgumentException
		/// for an unknown source, so callers must check for null. ListSegments rethrows instead.
		/// </summary>
		public DateRange GetDataDateRange(DataSource source, int meterPointId)
		{

			try
			{
				switch (source)
				{
				case DataSource.Osprey:
					return MeterPointsDal.GetDataDateRange(meterPointId);

				case DataSource.Instrument:
					{
						// The instrument side addresses meter points by name, so the id is first
						// resolved to a name through the database. An unknown id fails here.
						string meterPointName = GetMeterPoint(meterPointId).Name;
						return Gateway.GetMeterDataClientByMeterPointName(meterPointName).MeterGatewayService.GetDataDateRange(meterPointName);
					}

				default:
					throw new ArgumentException("source");
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException("An error occurred while retrieving date range of available data for meter point.", ex);
				return null;
			}
		}

		/// <summary>
		/// Routes the same way as GetDataDateRange, but failures are logged and rethrown. The
		/// meter's sequence of segments is copied into a list.
		/// </summary>
		public List<DataSegment> ListSegments(DataSource source, int meterPointId)
		{
			try
			{
				switch (source)
				{
				case DataSource.Osprey:
					return MeterPointsDal.ListSegments(meterPointId);

				case DataSource.Instrument:
					{
						string meterPointName = GetMeterPoint(meterPointId).Name;
						return Gateway.GetMeterDataClientByMeterPointName(meterPointName).MeterGatewayService.ListSegments(meterPointName).ToList();
					}

				default:
					throw new ArgumentException("source");
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException("An error occurred while retrieving segemnts for meter point.", ex);
				throw;
			}
		}

		/// <summary>
		/// Queues the merge and returns at once. The task tag is both ids joined by a comma, so ids
		/// 4 and 9 give "4,9". The Guid keeps each task name unique. The delegate ignores the
		/// cancellation token.
		/// </summary>
		public void MergeMeterPointData(int meterPointId1, int meterPointId2)
		{
			Gateway.ScheduleThreadPoolTask("Merging Meter Point Data (" + Guid.NewGuid() + ")", null, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				MeterPointsDal.MergeMeterPointData(meterPointId1, meterPointId2, progressIndicator);
			}, null, TaskType.MergingOspreyMeterPoints, string.Format("{0},{1}", meterPointId1, meterPointId2));
		}

		/// <summary>
		/// A static broadcast on the gateway type. It discovers nothing itself and returns no
		/// result.
		/// </summary>
		public void DiscoverMeters(ServerGatewayTypes serverType)
		{
			OspreyServerGateway.BroadcastServerAvailable(serverType);
		}

		/// <summary>
		/// For non-legacy meters, every client the gateway lists under the serial number is
		/// removed, because one serial number may have several clients.
		/// </summary>
		public void Disconnect(Meter meter)
		{
			if (meter.IsLegacyInstrument)
			{
				LegacyGateway.Disconnect(meter);
			}
			else
			{
				foreach (OspreyMeterClient meterClient in Gateway.GetMeterClients(meter.SerialNumber))
				{
					Gateway.RemoveClient(meterClient, false);
				}
			}
		}

		/// <summary>
		/// Collects the MeterPointID of every non-null config on every online gateway client. Null
		/// entries are skipped. Duplicates are not removed, and the list is empty when no client is
		/// online.
		/// </summary>
		public List<int> GetOnlineMeterPointIds()
		{
			List<int> ret = new List<int>();
			foreach (OspreyMeterClient meterClient in Gateway.GetOnlineMeterClients(MeterClientTypesEnum.MeterGateway).Where(x=>x is OspreyMeterClient))
			{
				// Gateway may not contain all meter configs at this point, just because.
				ret.AddRange(meterClient.MeterConfigs.Where(x => x != null).Select(x => x.MeterPointID));
			}
			return ret;
		}

		/// <summary>
		/// Vecto and Provo go through the legacy gateway. Virtual meters throw
		/// NotSupportedException. Every other type connects through its TransportParameter on the
		/// given server type.
		/// </summary>
		public void Connect(Meter meter, ServerGatewayTypes serverType)
		{
			switch (meter.MeterType)
			{
			case MeterTypeEnum.Vecto:
			case MeterTypeEnum.Provo:
				LegacyGateway.LegacyConnect(meter);
				break;
			case MeterTypeEnum.Virtual:
				throw new NotSupportedException("Virtual meters cannot be connected.");
			default:
				OspreyServerGateway.Connect(meter.TransportParameter, serverType);
				break;
			}
		}

		/// <summary>
		/// Returns without work when the DAL yields null or no meters. When autoOnly is true, only
		/// meters with AutoConnect set are processed.
		/// </summary>
		public void ConnectAll(bool autoOnly)
		{
			List<Meter> meterSet = MetersDal.GetMeters();
			if (meterSet != null && meterSet.Any())
			{
				IEnumerable<Meter> meterSetToProcess = null;
				if (autoOnly)
				{
					meterSetToProcess = meterSet.Where(m => m.AutoConnect);
				}
				else
				{
					meterSetToProcess = meterSet;
				}

				// Each meter is queued separately, so this returns before any connection
				// completes. Since C# 5 the foreach variable is fresh on each pass, so each queued
				// delegate sees its own meter.
				foreach (var meter in meterSetToProcess)
				{
					// The below now runs through the thread pool to allow seperate instruments to connect in parallel.
					ThreadPool.QueueUserWorkItem(obj =>
					{
						try
						{
							if (meter.IsLegacyInstrument)
							{
								// Legacy clients are matched on DBSerialNumber and gateway clients
								// on SerialNumber. A meter already online is skipped, and any
								// error is swallowed so one meter cannot stop the others.
								if (!LegacyGateway.GetOnlineMeterClients<IOspreyLightLegacyMeterClient>().Any(m => m.DBSerialNumber == meter.SerialNumber))
                                {
                                    Connect(meter, ServerGatewayTypes.Network);
								}
							}
							else
							{
								if (!Gateway.GetOnlineMeterClients<OspreyLightMeterClient>().Any(m => m.SerialNumber == meter.SerialNumber))
								{
                                    Connect(meter, ServerGatewayTypes.Network);
								}
							}
						}
						catch
						{
							// Quietly fail
						}
					});
				}
			}
		}

		/// <summary>
		/// Passes straight through to the static ReverseConnect. The arguments keep the same order.
		/// </summary>
		public void SendAvailability(string iPAddress, bool disconnectExisting, ServerGatewayTypes serverType, int port)
		{
			OspreyServerGateway.ReverseConnect(iPAddress,disconnectExisting,serverType,port);
		}

		/// <summary>
		/// Returns the new database id, or -1 when a point with this name already exists for the
		/// meter's service provider. Creation happens in this order: prepare the config, create the
		/// point on the meter, insert the point into the database, refresh the client state, then
		/// attach the point to side meterIndex.
		/// </summary>
		public int CreateMeterPoint(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig, int meterIndex)
		{
			int meterPointId = 0;
			try
			{
				// Apostrophes are rejected before any lookup or meter call, so a rejected name
				// leaves nothing behind.
				if (meterPoint.Name.Contains("'"))
				{
					throw OspreyExceptionManager.CreateException<ElveTecExceptions>(ElveTecExceptions.InvalidArgumentException, "Meter point names may not contain an apostrophe");
				}

				// database will do most of the checking, but doing it here so that we can
				// avoid  finishing the whole meterpoint creation process (just to delete it later).
				int? existingMeterPointId = MeterPointsDal.GetMeterPointIDByName(meterPoint.Name, meter.ServiceProviderId);
				// The name check is scoped to the meter's service provider, so two providers may
				// use the same name.
				if (!existingMeterPointId.HasValue)
				{
					//!!HACK!! cannot change until no more Vecto/Provos
					if (meter.IsLegacyInstrument)
						throw new Exception("Decide what to do here");
					else
					{
						// The cast assumes a gateway client. A legacy meter never reaches this
						// line because of the branch above.
						OspreyMeterClient meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meter.Id);
						
						// The config is prepared for this meter type and the client's
						// MeterGatewayVersion before it is sent with the new point.
						MeteringConfigDal.PrepareMeteringConfigForUpload(meter.MeterType, meteringConfig, meterClient.MeterGatewayVersion);
						meterClient.CreateMeterPoint(meterPoint, meteringConfig);
						// MeterId and ServiceProviderId are set before the insert, so the stored
						// row is linked to this instrument and provider from the start.
						meterPoint.MeterId = meter.Id;
                        meterPoint.ServiceProviderId = meter.ServiceProviderId;
						meterPoint.Id = MeterPointsDal.CreateMeterPoint(meterPoint);
						// The meter now reports the new point. Refreshing before the attach
						// records it in the database under the client's current high-water marks.
						RefreshMeterClientState(meterClient);

						meterClient.AttachMeterPoint(meterPoint.Name, meterIndex);
						_logger.Info(string.Format("Meterpoint {0} created on {1}", meterPoint.Name, meterClient.SerialNumber));

						meterPointId = meterPoint.Id;
					}
				}
				else
				{
					// A name clash is reported through the return value, not an exception. Check
					// for -1 before using the result as an id.
					meterPointId = -1; // meterpoint already exists
				}
				return meterPointId;
			}
			catch (Exception ex)
			{
				// Every failure is logged with the instrument serial number and rethrown
				// unchanged.
				_logger.ErrorException("An error occurred while creating a new meter point on " + meter.SerialNumber, ex);
				throw;
			}
		}

        /// <summary>
        /// Pushes a changed point configuration, with its monitors, to the online instrument that
        /// holds the point. Afterwards, only the database fields compared below are written back.
        /// </summary>
        public void UpdateMeterPointConfig(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig, MeterMonitor[] meterMonitors)
        {
            int minimumSynchrophasorCycleInterval = 1;
            try
            {
                // When no meter is given, it is looked up from the meter point's id.
                if (meter == null)
                {
                    meter = MetersDal.GetMeterPointMeter(meterPoint.Id);
                }
                if (meter.IsLegacyInstrument)
                {
                    throw new Exception("A legacy instrument should be configured via another path (such as UpdateVectoGraphConfig).");
                }

                // The client is found by meter point name, so the point must already be attached
                // to an online gateway client.
                OspreyMeterClient meterClient = Gateway.GetMeterDataClientByMeterPointName(meterPoint.Name);
                int meterPointIndex = meterClient.GetMeterPointIndex(meterPoint.Name);

                List<MonitorConfig> monitorConfigs = new List<MonitorConfig>();
                Dictionary<int, MonitorDefinition> monitorDefinitions = MonitorsDal.GetMonitorDefLookup();

				// Raises an interval below 1 to 1 on firmware that is null, below 10, or exactly
				// 10.0. For example, 0 on firmware 9.x or 10.0 becomes 1, while 0 on 10.1 or 11.x
				// stays 0. Values of 1 or more are left alone.
				if (meteringConfig.SynchrophasorCycleIntervalDec < minimumSynchrophasorCycleInterval)
	            {
		            if (meterClient.FirmwareVersion == null ||
			            meterClient.FirmwareVersion.Major < 10 ||
			            (meterClient.FirmwareVersion.Major == 10 && meterClient.FirmwareVersion.Minor == 0))
		            {
						meteringConfig.SynchrophasorCycleIntervalDec = minimumSynchrophasorCycleInterval;
						meteringConfig.SynchrophasorCycleInterval = 1; // for SRS, SVx+ not effected
		            }
	            }

                // This MeterConfig has no monitors and is built before the config is prepared for
                // upload. It serves only for IsCurrentMeter and as input to MonitorConfig.Create
                // below.
                MeterConfig meterConfig = MeterConfig.Create(meterPoint, meteringConfig, new MonitorConfig[0]); // assume this is only communicated to normal meters
                MeteringConfigDal.PrepareMeteringConfigForUpload(meter.MeterType, meteringConfig, meterClient.MeterGatewayVersion);
				foreach (MeterMonitor meterMonitor in meterMonitors)
				{
					// The dictionary indexer throws KeyNotFoundException when a monitor's
					// MonitorId is not in the definition lookup.
					var monitorDefinition = monitorDefinitions[meterMonitor.MonitorId];
					// Waveform monitors are kept only when the meter config is a current meter.
					// Monitors of every other parameter type are always kept.
					if (monitorDefinition.ParameterType != MonitorParameterTypes.Waveform || meterConfig.IsCurrentMeter)
						monitorConfigs.Add(MonitorConfig.Create(meteringConfig, meterConfig, meterMonitor, monitorDefinition));
				}
                // The point and its filtered monitors are written to the meter before the refresh.
                // This lets the refresh pick up whatever new configuration the meter reports for
                // them.
                meterClient.CreateOrUpdateMeterPoint(meterPoint, meteringConfig, monitorConfigs.ToArray());
                _logger.Info(string.Format("Meterpoint config updated for {0} on {1}", meterPoint.Name, meterClient.SerialNumber));
                RefreshMeterClientState(meterClient);

                // Only topology, supply frequency, voltage level and description are compared. The
                // database row is written only when at least one of them differs.
                MeterPoint originalMeterPoint = MeterPointsDal.GetMeterPoint(meterPoint.Id);
                // be careful to so nothing which might cause a key change
                if (meterPoint.TopologyId != originalMeterPoint.TopologyId ||
                    meterPoint.SupplyFrequency != originalMeterPoint.SupplyFrequency ||
                    meterPoint.VoltageLevel != originalMeterPoint.VoltageLevel ||
                    meterPoint.Description != originalMeterPoint.Description)
                {
                    MeterPointsDal.UpdateMeterPoint(meterPoint);
                }
            }
            catch (Exception ex)
            {
                _logger.ErrorException("An error occurred while creating or updating meterpoint configuration " + meterPoint.Name + " on: " + meter.SerialNumber, ex);
                // A deserialization failure carrying this message is wrapped in a message naming
                // the instrument. Every other exception is rethrown unchanged after logging.
                if (ex.Message.StartsWith("The ObjectManager found an invalid number of fixups"))
                {
                    throw new Exception("Unable to apply configuration. This may be due to ElveTec using configuration features not yet implemented on " + meter.SerialNumber, ex);
                }
                throw;
            }
        }

		/// <summary>
		/// Attaches an existing database meter point to side meterIndex of an online instrument. It
		/// checks both slots, builds the config from the database or the meter, uploads it,
		/// attaches, and records the new link in the database.
		/// </summary>
		public void AttachMeterPoint(string meterPointName, string instrumentSerialNumber, int meterIndex)
		{
			try
			{
				// get meter
				OspreyMeterClient meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientBySerial(instrumentSerialNumber);
				// The index must be below the number of configs. With two configs, sides 0 and 1
				// pass and 2 throws, naming the side through MeterIndex.
				if (meterIndex > meterClient.MeterConfigs.Count() - 1)
				{
					throw new Exception(meterClient.SerialNumber + " does not support meter side " + ((MeterIndex)meterIndex).ToString());
				}
				// A non-null entry means that side already holds a meter point.
				if (meterClient.MeterConfigs[meterIndex] != null)
				{
					throw new Exception(string.Format("The meter '{0}' on instrument '{1}' is already attached to meter point '{2}'.", meterIndex, instrumentSerialNumber, meterClient.MeterConfigs[meterIndex].MeterPointName));
				}
				MeterPoint meterPoint = MeterPointsDal.GetMeterPoint(meterPointName, meterClient.ServiceProviderId);
				// The ownership check runs only for MeterGateway clients whose point already
				// records a MeterId. A point with no MeterId skips it.
				if (meterPoint.MeterId.HasValue && meterClient.Type==MeterTypeEnum.MeterGateway)
				{
					Meter meter = MetersDal.GetMeter(meterPoint.MeterId.Value);
					if (meter.SerialNumber == meterClient.SerialNumber)
					{
						// With two sides, the other side is 1 for index 0. For index 1 it is 2,
						// which wraps to 0.
						int otherSide = meterIndex + 1;
						if (otherSide > 1)
						{
							otherSide = 0;
						}
						// The same instrument may re-attach the point to another side only when
						// the other side does not already hold this name. A point owned by a
						// different instrument is rejected below.
						if (meterClient.MeterConfigs[otherSide] != null && meterClient.MeterConfigs[otherSide].MeterPointName == meterPointName)
						{
							throw new Exception(string.Format("The meter point '{0}' is already attached to instrument '{1}' on side {2}.", meterPoint.Name, meter.SerialNumber,(MeterIndex)otherSide));
						}
					}
					else
					{
						throw new Exception(string.Format("The meter point '{0}' is already attached to instrument '{1}'.", meterPoint.Name, meter.SerialNumber));
					}
				}

				// get meter configs
				MeterConfig meterConfig = meterClient.MeterGatewayService.ReadMeterPointConfig(meterPoint.Name);
				// The database config is used first. When it is missing, one is built from the
				// config read off the meter. If that build fails, the attach stops with the
				// message below.
				MeteringConfigExt meterPointMeteringConfig = MeteringConfigDal.GetMeteringConfigForMeterPoint(meterPoint.Id);
				if (meterPointMeteringConfig == null) // Must have been deleted at some stage
				{
					try
					{
						meterPointMeteringConfig = MeteringConfig.Create<MeteringConfigExt>(meterConfig, meterPoint.Id);
					}
					catch
					{
						throw new Exception("Unable to attach meter point - configuration for this meterpoint not found in DB or on meter");
					}
				}

				// get meter monitor configs
				List<MeterMonitor> meterPointMeterMonitors = MeterMonitorsDal.GetMeterMonitors(meterPointMeteringConfig.MeteringConfigID);
				// The definition lookup is indexed by MonitorId below. A missing id throws
				// KeyNotFoundException and aborts the attach.
				Dictionary<int, MonitorDefinition> monitorDefinitions = MonitorsDal.GetMonitorDefLookup();

				// HACK write the meter/meter point config to the meter (Just as a Provo)...
				if (meterConfig == null) // standalone Provo
				{
					// When the meter holds no config for this name, one is built from the database
					// point and metering config, without monitors.
					meterConfig = MeterConfig.Create(meterPoint, meterPointMeteringConfig, new MonitorConfig[0]);
				}
				// Unlike UpdateMeterPointConfig, waveform monitors are not filtered out here.
				// Every stored monitor becomes a monitor config.
				MonitorConfig[] monitorConfigs = meterPointMeterMonitors.Select(
					meterMonitor => MonitorConfig.Create(meterPointMeteringConfig, meterConfig, meterMonitor, monitorDefinitions[meterMonitor.MonitorId])).ToArray();

				// This call uses the client's Type, where the other callers use the database
				// meter's MeterType.
				MeteringConfigDal.PrepareMeteringConfigForUpload(meterClient.Type, meterPointMeteringConfig, meterClient.MeterGatewayVersion);
				meterClient.CreateOrUpdateMeterPoint(meterPoint, meterPointMeteringConfig, monitorConfigs);

				// attach
				meterClient.AttachMeterPoint(meterPointName, meterIndex);
				_logger.Info(string.Format("Attached {0} to {1}", meterPointName, meterClient.SerialNumber));
			
				meterPoint.MeterId = meterClient.Id;
				// The database link is written only after the meter accepts the attach, so a
				// failed attach leaves the stored MeterId as it was.
				MeterPointsDal.UpdateMeterPointMeterId(meterPointName, meterClient.Id);
				RefreshMeterClientState(meterClient);
			}
			catch (Exception ex)
			{
				// Every failure is wrapped in a new Exception whose message includes the inner
				// message, with the original kept as InnerException.
				string message = string.Format("An error occurred while attaching meter point '{0}': {1}", meterPointName, ex.Message);
				_logger.ErrorException(message, ex);
				throw new Exception(message, ex);
			}
		}

		/// <summary>
		/// Clears the instrument link of a named meter point. The two database lookups run outside
		/// the try, so their failures propagate without the wrapping message.
		/// </summary>
		public void DetachMeterPoint(string meterPointName, int serviceProviderId)
		{
			// DB contains the required information
			MeterPoint meterPoint = MeterPointsDal.GetMeterPoint(meterPointName, serviceProviderId);
			Meter meter = MetersDal.GetMeterPointMeter(meterPoint.Id);

			try
			{
				// For non-legacy meters, a failed instrument-side detach is logged and ignored,
				// unless its code is MetaDataItemNotFoundException. This way an offline instrument
				// still gets its database link cleared.
				if (!meter.IsLegacyInstrument)
				{
					try
					{
						OspreyMeterClient meterClient = Gateway.GetMeterDataClientByMeterPointName(meterPointName);
						meterClient.DetachMeterPoint(meterPointName);
						_logger.Info(string.Format("Detached {0} from {1}", meterPointName, meterClient.SerialNumber));
					}
					catch (Exception ex)
					{
						if (OspreyExceptionManager.GetCode<OspreyCommonExceptions>(ex) == OspreyCommonExceptions.MetaDataItemNotFoundException)
						{
							throw;
						}
						_logger.Info("Detaching meter point '{0}', that is currently not connected.", meterPointName);
					}
				}
				// Legacy points skip the instrument step and reach this line directly.
				MeterPointsDal.UpdateMeterPointMeterId(meterPointName, null);	// meter ids are now null for legacy too
			}
			catch (Exception ex)
			{
				string message = string.Format("An error occurred while detaching meter point '{0}'.",meterPointName);
				_logger.ErrorException(message, ex);
				throw new Exception(message,ex);
			}
		}

		/// <summary>
		/// Brings the database up to date with what the meter reports. The client's high-water
		/// marks ensure only entries past the last read are inserted.
		/// </summary>
		private void RefreshMeterClientState(OspreyMeterClient meterClient)
		{
			// Work out if the high water marks need to be reset
			string currentMetaDatabaseId = meterClient.MeterGatewayService.GetMetaDatabaseId().ToString();
			// A different meta database id means the meter's metadata store has changed. The marks
			// are reset and the new id is passed to InsertNewConfig. When the id is unchanged,
			// null is passed.
			if (currentMetaDatabaseId != meterClient.HighWater.MetaDatabaseId)
			{
				meterClient.HighWater.ResetMeta(currentMetaDatabaseId);
			}
			else
			{
				currentMetaDatabaseId = null;
			}

			// Load new meter point info from the meter, and update to the database.
			MeterPointsMeterTable newMeterPoints = meterClient.ReadNewMeterPoints();
			InstrumentConfigurationMeterTable newInstrumentConfigurations = meterClient.ReadNewConfigurations();
			// Inserts when either table is non-null and has at least one row. For example, no new
			// points but two new configurations still inserts.
			if ((newMeterPoints != null && newMeterPoints.MeterPointName.Length > 0) ||
				(newInstrumentConfigurations != null && newInstrumentConfigurations.ConfigKey.Length > 0))
			{
				Tuple<int,int> newHighWater = MeterPointsDal.InsertNewConfig(
					newMeterPoints,
					newInstrumentConfigurations,
					meterClient.DBSerialNumber,
					meterClient.Id, 
					meterClient.HighWater.MeterPointsHighwater, 
					meterClient.HighWater.ConfigurationsHighwater, 
					currentMetaDatabaseId, 
					meterClient.MeterConfigs
				);
				// Item1 becomes the meter points mark and Item2 the configurations mark. Both move
				// only after InsertNewConfig returns, so a failed insert leaves the old marks in
				// place.
				meterClient.HighWater.MeterPointsHighwater = newHighWater.Item1;
				meterClient.HighWater.ConfigurationsHighwater = newHighWater.Item2;
			}
		}

		/// <summary>
		/// The meter id comes through the metering config DAL, not the meter points DAL.
		/// </summary>
		public int GetMeterId(int meterPointId)
		{
			return MeteringConfigDal.GetMeterId(meterPointId);
		}

		public MeterPoint GetMeterPoint(int meterPointId)
		{
			return MeterPointsDal.GetMeterPoint(meterPointId);
		}

		/// <summary>
		/// Pass-through lookup by name within one service provider.
		/// </summary>
		public MeterPoint GetConnectedMeterPoint(string meterPointName, int serviceProviderId)
		{
			return MeterPointsDal.GetConnectedMeterPoint(meterPointName, serviceProviderId);
		}

		public List<MeterPoint> GetMeterMeterPoints(int meterId)
		{
			return MeterPointsDal.GetMeterMeterPoints(meterId);
		}

        #region VectoGraph config methods
	    /// <summary>
	    /// Returns the latest configuration for the point. The next method returns the one tied to
	    /// a specific metering config id.
	    /// </summary>
	    public VectoConfiguration GetVectoGraphConfiguration(int meterPointId)
	    {
		    return VectoDal.GetVectoConfigLatest(meterPointId);
	    }

		public VectoConfiguration GetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId)
		{
			return VectoDal.GetVectoConfig(meteringConfigId);
		}

		/// <summary>
		/// Both branches make the same call. Dynamic binding resolves Configure(meter, config)
		/// against the client's runtime type, so a client without a matching Configure fails at run
		/// time with RuntimeBinderException.
		/// </summary>
		public void UpdateVectoGraphConfiguration(Meter meter, VectoConfiguration config)
        {
            if (config.IsVecto)
            {
				dynamic meterClient = LegacyGateway.GetMeterDataClientByMeterId(meter.Id); // OspreyLightVectoMeterClient
                meterClient.Configure(meter, config);
            }
            else
            {
				dynamic meterClient = LegacyGateway.GetMeterDataClientByMeterId(meter.Id); // OspreyLightProvoMeterClient
                meterClient.Configure(meter, config);
            }
            _logger.Info(string.Format("Meterpoint config updated for {0} on {1}", config.MeterPointName, meter.SerialNumber));
        }
        #endregion

		public bool MeterPointWithNameExists(string name, int serviceProviderId)
		{
			return MeterPointsDal.MeterPointWithNameExists(name, serviceProviderId);
		}

		/// <summary>
		/// Legacy points return the client's block info directly. Other points decode the meter's
		/// current block blob with the point's config and scale factors.
		/// </summary>
		public BlockInfo ReadCurrentBlock(int meterPointId)
		{
			MeterPoint meterPoint = GetMeterPoint(meterPointId);
			Meter meter = MetersDal.GetMeterPointMeter(meterPointId);
			if (meter.IsLegacyInstrument)
			{
				IOspreyLightLegacyMeterClient legacyMeterClient = LegacyGateway.GetMeterDataClient(meterPoint.Name);
				try
				{
					return legacyMeterClient.GetBlockInfo();
				}
				catch
				{
					// The legacy client is disconnected only if it has already lost its
					// connection. The original exception is then rethrown.
					if (!legacyMeterClient.Connected)
					{
						LegacyGateway.Disconnect(meter);
					}
					throw;
				}
			}
			OspreyMeterClient meterClient = Gateway.GetMeterDataClientByMeterPointName(meterPoint.Name);
			BlockInfoBlob blockInfoBlob = meterClient.MeterGatewayService.ReadCurrentBlock(meterPoint.Name);
			MeterConfig meterConfig = meterClient.FindMeterConfigForMeterPoint(meterPoint);
			// Scale factors are created on the meter config before ToBlockInfo uses it for
			// decoding.
			meterConfig.CreateScaleFactors();
			// Runs with the blob's decoder set key before that set is fetched from BlobDecoderDal
			// below.
			meterClient.CheckDecoderSets(BlobDecoderDal,new string[] { blockInfoBlob.DecoderSetKey});
			DecoderSet decoderSet = BlobDecoderDal.GetDecoderSet(blockInfoBlob.DecoderSetKey);
			// Two decoders from the same set are passed: the table with harmonics and the table
			// without.
			return blockInfoBlob.ToBlockInfo(meterConfig, decoderSet[BlobDecoderTypes.LastMeasurementMeteringAndHarmonicsTable], decoderSet[BlobDecoderTypes.LastMeasurementMeteringTable]);
		}

		/// <summary>
		/// If the legacy gateway resolves the name, an empty TableData is returned. If that lookup
		/// throws, the gateway path reads and decodes the meter's latest synchrophasors. Exceptions
		/// on that path reach the caller.
		/// </summary>
		public TableData ReadLastSynchroPhasors(string meterPointName)
		{

			try
			{
				LegacyGateway.GetMeterDataClient(meterPointName);

				return new TableData();
			}
			catch
			{
               
				SynchroPhasorInfo synchroPhasorInfo = Gateway.GetMeterDataClientByMeterPointName(meterPointName).MeterGatewayService.ReadCurrentSynchrophasors(meterPointName);
				BlobDecoder blobDecoder = BlobDecoderDal.GetDecoderSet(synchroPhasorInfo.DecoderSetKey)[BlobDecoderTypes.LastSynchrophasors];
				// A single-row table is built for the decoder, then filled by decoding from offset
				// 0 with the blob's scale factors and its HasCurrent flag.
				TableData tableData = TableDataHandler.Create(1, blobDecoder);
				BinaryReader reader = new BinaryReader(new MemoryStream(synchroPhasorInfo.Data));
				blobDecoder.Decode(reader, tableData, 0, synchroPhasorInfo.ScaleFactors, synchroPhasorInfo.ScaleFactors.HasCurrent);

				return tableData;
			}
		}
		public void UpdateMeterPointMeterId(string mpName, int? Id)
        {
            MeterPointsDal.UpdateMeterPointMeterId(mpName, Id);
        }

		/// <summary>
		/// The cast assumes the meter id resolves to a gateway client.
		/// </summary>
		public DiskInfo GetDiskInfo(int meterId)
		{
			OspreyMeterClient meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);
			return meterClient.MeterGatewayService.GetDiskInfo();
		}

		public void UpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask)
		{
			MeterPointsDal.UpdateHarmonicMasks(meterPointId, harmonicMask, interHarmonicMask);
		}

		/// <summary>
		/// Rejects both Local and Unspecified kinds. It is used by
		/// DeleteDataForSingleMeterPointForDateRange.
		/// </summary>
		private static void EnsureUniversalTime(DateTime value)
		{
			if (value.Kind != DateTimeKind.Utc)
			{
				throw new ArgumentException("UTC date time expected.");
			}
		}

		/// <summary>
		/// The name is resolved first, so an unknown id fails before either path runs. Osprey
		/// queues deletion of the stored point and returns. Instrument deletes on the meter at
		/// once, then clears the database link.
		/// </summary>
		public void DeleteEverythingForSingleMeterPoint(DataSource source, int meterPointId)
		{
			try
			{
				string meterPointName = GetMeterPoint(meterPointId).Name;

				switch (source)
				{
				case DataSource.Osprey:
					Gateway.ScheduleThreadPoolTask("Deleting Osprey data (" + Guid.NewGuid() + ")", null, delegate (ICancellation x, IProgressIndicator progressIndicator)
					{
						MeterPointsDal.DeleteMeterPoint(meterPointId, progressIndicator);
					}, null, TaskType.DeletingOspreyData, meterPointId.ToString());
					_logger.Info("Starting deletion of " + meterPointName);
					break;

				case DataSource.Instrument:
					OspreyMeterClient meterClient = Gateway.GetMeterDataClientByMeterPointName(meterPointName);
					_logger.Info("Issuing command to delete " + meterPointName + " from " + meterClient.SerialNumber);
					meterClient.DeleteEverythingForSingleMeterPoint(meterPointName);
					MeterPointsDal.UpdateMeterPointMeterId(meterPointName, null);
					break;

				default:
					throw new ArgumentException("source");
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException("An error occurred while deleting data for meter point.", ex);
				throw;
			}
		}

		/// <summary>
		/// Acts on the meter only. Unlike DeleteEverythingForAllMeterPointsOnInstrument, the
		/// database links are left unchanged.
		/// </summary>
		public void DeleteDataForAllMeterPoints(int meterId)
		{
			try
			{
				// Get the meter client to issue the command:
				OspreyMeterClient meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);

				// Tell the meter to delete all the data, meta and meter point links
				_logger.Info("Issuing delete command for all data for all meterpoints from " + meterClient.SerialNumber);
				meterClient.MeterGatewayService.DeleteDataForAllMeterPoints();
			}
			catch (Exception e)
			{
				_logger.ErrorException("An error occurred while deleting data for all meter points.", e);
				throw;
			}
			
		}

		/// <summary>
		/// A null meter point id deletes the range for every point. Kind is not checked here, and
		/// the times are logged in local time.
		/// </summary>
		public void DeleteDataForAllMeterPointsForDateRange(DateTime periodStart, DateTime periodEnd)
		{
			Gateway.ScheduleThreadPoolTask("Deleting Osprey data for range " + periodStart.ToLocalTime() + " to " + periodEnd.ToLocalTime() + " (" + Guid.NewGuid() + ")", null, delegate (ICancellation x, IProgressIndicator progressIndicator)
			{
				MeterPointsDal.DeleteDataByDateRange(null, periodStart, periodEnd, progressIndicator);
			}, null, TaskType.DeletingOspreyData);
			_logger.Info("Starting deletion of Osprey data for range " + periodStart.ToLocalTime() + " to " + periodEnd.ToLocalTime());
		}

		/// <summary>
		/// Osprey deletes from DateTime.MinValue to DateTime.MaxValue for one point. Instrument
		/// deletes on the meter and keeps the database link, unlike
		/// DeleteEverythingForSingleMeterPoint.
		/// </summary>
		public void DeleteDataForSingleMeterPoint(DataSource source, int meterPointId)
		{
			try
			{
				string meterPointName = GetMeterPoint(meterPointId).Name;

				switch (source)
				{
				case DataSource.Osprey:
					Gateway.ScheduleThreadPoolTask("Deleting Osprey data for " + meterPointName + " (" + Guid.NewGuid() + ")", null, delegate (ICancellation x, IProgressIndicator progressIndicator)
					{
						MeterPointsDal.DeleteDataByDateRange(meterPointId, DateTime.MinValue, DateTime.MaxValue, progressIndicator);
					}, null, TaskType.DeletingOspreyData, meterPointName);
					_logger.Info("Starting deletion of all data for " + meterPointName);
					break;

				case DataSource.Instrument:
					OspreyMeterClient meterClient = Gateway.GetMeterDataClientByMeterPointName(meterPointName);
					_logger.Info("Issuing delete command for all data for " + meterPointName + " from " + meterClient.SerialNumber);
					meterClient.MeterGatewayService.DeleteDataForSingleMeterPoint(meterPointName);
					break;

				default:
					throw new ArgumentException("source");
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException("An error occurred while deleting data for meter point.", ex);
				throw;
			}
		}

		/// <summary>
		/// Deletes everything on the instrument, then clears the link of every database point
		/// listed for this meter id. The log says Unknown when the client lookup itself failed.
		/// </summary>
		public void DeleteEverythingForAllMeterPointsOnInstrument(int meterId)
		{
			OspreyMeterClient meterClient = null;
			try
			{
				meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);
				_logger.Info("Issuing delete command for all data and metadata from " + meterClient.SerialNumber);
				meterClient.DeleteEverythingForAllMeterPoints();

				foreach (MeterPoint meterPoint in MeterPointsDal.GetMeterMeterPoints(meterId))
				{
					MeterPointsDal.UpdateMeterPointMeterId(meterPoint.Name, null);
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException("An error occurred while deleting all instrument data for " + (meterClient == null ? "Unknown" : meterClient.ToString()), ex);
				throw;
			}
		}

		/// <summary>
		/// The UTC checks sit outside the try, so an ArgumentException for a wrong kind is not
		/// logged.
		/// </summary>
		public void DeleteDataForSingleMeterPointForDateRange(DataSource source, int meterPointId, DateTime periodStart, DateTime periodEnd)
		{
			EnsureUniversalTime(periodStart);
			EnsureUniversalTime(periodEnd);
			try
			{
				string meterPointName = GetMeterPoint(meterPointId).Name;
				switch (source)
				{
				case DataSource.Osprey:
					_logger.Info($"Starting deletion of data between {periodStart} UTC and {periodEnd} UTC for {meterPointName}");
					Gateway.ScheduleThreadPoolTask($"Deleting Osprey data {meterPointName} {Guid.NewGuid()}", null, delegate (ICancellation x, IProgressIndicator progressIndicator)
					{
						MeterPointsDal.DeleteDataByDateRange(meterPointId, periodStart, periodEnd, progressIndicator);
					}, null, TaskType.DeletingOspreyData);
					break;
				case DataSource.Instrument:
					OspreyMeterClient meterClient = Gateway.GetMeterDataClientByMeterPointName(meterPointName);
					_logger.Info($"Issuing delete command for data between {periodStart} UTC and {periodEnd} UTC for {meterPointName} on {meterClient.SerialNumber}");
					meterClient.MeterGatewayService.DeleteDataForSingleMeterPointForDateRange(meterPointName, periodStart, periodEnd);
					break;
				default:
					throw new ArgumentException("source");
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException("An error occurred while deleting data for meter point.", ex);
				throw;
			}
		}

		public void DeleteSelectedEvent(int meterPointId, DateTime eventStartTime, int monitorId)
		{
			MeterPointsDal.DeleteSelectedEvent(meterPointId, eventStartTime, monitorId);
		}

		/// <summary>
		/// Deletes each named point on the meter, one by one. The client is looked up again for
		/// each name. The last name and serial number are kept so the error log shows where it
		/// stopped. Points already deleted stay deleted, and an empty list does nothing.
		/// </summary>
		public void DeleteDataForSelectedMeterPoints(int meterId, List<string> meterPointNames)
		{
			string meterPointName = string.Empty;
			string serialNumber = string.Empty;

			try
			{
				foreach (string meterPoint in meterPointNames)
				{
					meterPointName = meterPoint;
					OspreyMeterClient meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);
					IMeterGatewayServiceContract meterGatewayClient = meterClient.MeterGatewayService;
					serialNumber = meterClient.SerialNumber;

					_logger.Debug($"Meter Client found for Meter Point {meterPoint} on {serialNumber}. Proceeding to delete...");
					meterGatewayClient.DeleteEverythingForSingleMeterPoint(meterPoint);
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException($"An error occurred while deleting Meter Point '{meterPointName}' from {serialNumber}", ex);
				throw;
			}

		}

		/// <summary>
		/// The cast assumes a gateway client. The index comes from the client's own view of the
		/// point's name.
		/// </summary>
		public int GetMeterPointIndex(Meter meter, MeterPoint meterPoint)
		{
			OspreyMeterClient meterClient=(OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meter.Id);
			return meterClient.GetMeterPointIndex(meterPoint.Name);
		}

		/// <summary>
		/// Legacy meters start a timed recording lasting Duration milliseconds, so 60000 records
		/// for one minute, and meterPointName is not used. Other meters receive the timer config
		/// for the named point.
		/// </summary>
		public void WriteTimerConfig(string serviceClientId, int meterId, string meterPointName, TimerConfig timerConfig)
		{
			Meter meter = MetersDal.GetMeter(meterId);
			if (meter.IsLegacyInstrument)
			{
				IOspreyLightLegacyMeterClient meterClient = (IOspreyLightLegacyMeterClient)LegacyGateway.GetMeterDataClientByMeterId(meter.Id);
				LegacyGateway.DoTimedRecording(serviceClientId, meterClient, TimeSpan.FromMilliseconds(timerConfig.Duration));
			}
			else
			{
				Gateway.GetMeterDataClientByMeterPointName(meterPointName).MeterGatewayService.WriteTimerConfig(timerConfig, meterPointName);
			}
		}

		/// <summary>
		/// The meter is renamed first. The database row is then found under the old name, since the
		/// stored name has not yet changed. Last, the client re-reads its config and service
		/// clients are told the meter points changed.
		/// </summary>
		public void RenameMeterpoint(Meter meter, string meterpointNameOld, string meterpointNameNew)
		{
			try
			{
				OspreyMeterClient meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meter.Id);
				meterClient.MeterGatewayService.RenameMeterpoint(meterpointNameOld, meterpointNameNew);
				// The stored meter point takes the new name, under which the meter hands over its data from now on.
				MeterPoint meterPoint = MeterPointsDal.GetMeterPoint(meterpointNameOld, meterClient.ServiceProviderId);
				meterPoint.Name = meterpointNameNew;
				MeterPointsDal.UpdateMeterPoint(meterPoint);
				meterClient.RetrieveConfig();
				Gateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged, meter.SerialNumber);
			}
			catch (Exception ex)
			{
				_logger.ErrorException("An error occurred while renaming meter points.", ex);
				throw;
			}
		}

		/// <summary>
		/// Merges on the instrument only. MergeMeterPointData merges stored data instead.
		/// </summary>
		public void MergeMeterPoints(Meter meter, string meterpointNameKeep, string meterpointNameMerge)
		{
			try
			{
				OspreyMeterClient meterClient = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meter.Id);
				_logger.Info($"Issuing command to merge {meterpointNameMerge} into {meterpointNameKeep} on {meterClient.SerialNumber}");
				meterClient.MeterGatewayService.MergeMeterPoints(meterpointNameKeep, meterpointNameMerge);
			}
			catch (Exception ex)
			{
				_logger.ErrorException("An error occurred while merging meter points.", ex);
				throw;
			}
		}

		/// <summary>
		/// Every export below queues a task named after the file name with a unique Guid, and
		/// returns before the file is written. The clientId goes both to the scheduler and to the
		/// DAL call.
		/// </summary>
		public void ExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml, bool includeContDiagnostics, string clientId)
		{
			Gateway.ScheduleThreadPoolTask($"Exporting CSV to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				MeterPointsDal.ExportMeterPointDataToTxt(filename, meterPointId, clientId, isXml, includeContDiagnostics, progressIndicator, cancellationToken);
			}, null, TaskType.CsvExport);
		}

		public void ExportMeterPointDataByRangeToTxt(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, bool isXml, bool includeContDiagnostics, string clientId)
		{
			Gateway.ScheduleThreadPoolTask($"Exporting CSV to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				MeterPointsDal.ExportMeterPointDataByRangeToTxt(filename, meterPointID, periodStartUtc, periodEndUtc, clientId, isXml, includeContDiagnostics, progressIndicator, cancellationToken);
			}, null, TaskType.CsvExport);
		}

		public void ExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId)
		{
			// The PQDIF exports do not pass the cancellation token to the DAL, so cancellation
			// cannot reach them through it. The CSV, COMTRADE and DbTransfer exports do pass it.
			Gateway.ScheduleThreadPoolTask($"Exporting PQDIF to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				PQDifExportDal.ExportPQDif(filename, meterPointId, progressIndicator);
			}, null, TaskType.PqdifExport);
		}

		public void ExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, string clientId)
		{
			Gateway.ScheduleThreadPoolTask($"Exporting PQDIF to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				PQDifExportDal.ExportPQDif(filename, meterPointID, periodStartUtc, periodEndUtc, progressIndicator);
			}, null, TaskType.PqdifExport);
		}

		public void ExportMeterPointDataToComtrade(string filename, int meterPointId, string clientId)
		{
			Gateway.ScheduleThreadPoolTask($"Exporting COMTRADE zip to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				// The unranged COMTRADE export covers DateTime.MinValue to DateTime.MaxValue. It
				// uses the same flags as the ranged export.
				ComtradeExportDal.ExportComtrade(filename, meterPointId, DateTime.MinValue, DateTime.MaxValue, true, true, true, cancellationToken, progressIndicator);
			}, null, TaskType.ComtradeExport);
		}

		public void ExportMeterPointDataByRangeToComtrade(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, string clientId)
		{
			Gateway.ScheduleThreadPoolTask($"Exporting COMTRADE zip to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				ComtradeExportDal.ExportComtrade(filename, meterPointID, periodStartUtc, periodEndUtc, true, true, true, cancellationToken, progressIndicator);
			}, null, TaskType.ComtradeExport);
		}

		/// <summary>
		/// By default the export uses NRBF and not the alternate format. Both flags reach the DAL
		/// unchanged.
		/// </summary>
		public void ExportAllDataToDbTransfer(string filename, string clientId, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false)
		{
			Gateway.ScheduleThreadPoolTask($"Exporting DB to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				MeterPointsDal.ExportAllDataToDbTransfer(filename, clientId, progressIndicator, cancellationToken, exportMeterKeys, useNrbf, useJalteNiaFormat);
			}, null, TaskType.DbExport);
		}

		public void ExportMeterPointDataToDbTransfer(string filename, int meterPointID, string clientId, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false)
		{
			Gateway.ScheduleThreadPoolTask($"Exporting DB to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				MeterPointsDal.ExportMeterPointDataToDbTransfer(filename, meterPointID, clientId, progressIndicator, cancellationToken, exportMeterKeys, useNrbf, useJalteNiaFormat);
			}, null, TaskType.DbExport);
		}
		public void ExportMeterPointRangeDataToDbTransfer(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, string clientId, bool exportMeterKeys, bool useNrbf, bool useJalteNiaFormat)
		{
			Gateway.ScheduleThreadPoolTask($"Exporting DB to {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				MeterPointsDal.ExportMeterPointRangeDataToDbTransfer(filename, meterPointID, periodStartUtc, periodEndUtc, clientId, progressIndicator, cancellationToken, exportMeterKeys, useNrbf, useJalteNiaFormat);
			}, null, TaskType.DbExport);
		}

		/// <summary>
		/// Notification to service clients happens only after a successful import, because a
		/// failure is rethrown before that line.
		/// </summary>
		public void ImportMeterPointDataFromDbTransfer(string filename, string clientId, bool useNrbf = true, bool useJalteNiaFormat = false)
		{
			Gateway.ScheduleThreadPoolTask($"Importing from {System.IO.Path.GetFileName(filename)} ({Guid.NewGuid()})", clientId, delegate (ICancellation cancellationToken, IProgressIndicator progressIndicator)
			{
				try
				{
					_logger.Info("Commencing importing data from " + filename);
					MeterPointsDal.ImportDataFromDbTransferFile(filename, clientId, progressIndicator, cancellationToken, useNrbf, useJalteNiaFormat);
					_logger.Info("Completed importing data from " + filename);
				}
				catch (Exception ex)
				{
					_logger.ErrorException("An error occurred while importing data", ex);
					throw; // Will add a more informative message somewhere else, but the actual error will be lost if I catch and add a new message.
				}

				// A null serial number reports a meter points change not tied to one instrument.
				Gateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged, null);

			}, null, TaskType.DbImport);
		}

		public void UpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled)
		{
			MeterPointsDal.UpdateMeterPointElvolioExportEnabled(meterPointId, enabled);
		}

		public void ElvolioExportNew(MeterPoint meterPoint, string clientId)
		{
			// Export runs through the legacy gateway. In the ranged call below, clientId comes
			// before the timestamps.
			LegacyGateway.ElvolioExportNew(meterPoint, clientId);
		}

		public void ElvolioExportRange(MeterPoint meterPoint, DateTime timestampFrom, DateTime timestampTo, string clientId)
		{
			LegacyGateway.ElvolioExportRange(meterPoint, clientId, timestampFrom, timestampTo);
		}

		public List<HarmonicLinearization> GetTransducerTypes()
		{
			return MeterPointsDal.GetTransducerTypes();
		}

		// This is a once-off solution to meter points that were connected and then had their configuration (e.g. Harmonic Number of Points) changed without changing the attached instrument.
		public List<MeterPoint> GetInvalidAttachedMeterPoints()
		{
			// Lists attached meter points on non-legacy meters that have a monitor with a negative
			// PreStartDuration. The check runs only while the environment flag reads true, with
			// true as the default.
			List<MeterPoint> ret = new List<MeterPoint>();

			//Hot fix to break this out the release
			if (ConfigDal.GetEnvironmentValue("Osprey.MustCheckForInvalidConfig", true))
			{
				// Next gen clients
				IEnumerable<Meter> nextGenInstruments = MetersDal.GetMeters().Where(m => !m.IsLegacyInstrument);
				// Only points attached to a meter in the non-legacy set are checked. Points whose
				// metering config or monitor list is null are skipped.
				foreach (MeterPoint meterPoint in MeterPointsDal.GetMeterPoints().Where(mp => mp.IsAttachedToInstrument && nextGenInstruments.Any(i => i.Id == mp.MeterId)))
				{
					MeteringConfigExt meteringConfig = MeteringConfigDal.GetMeteringConfigForMeterPoint(meterPoint.Id);
					if (meteringConfig != null)
					{
						List<MeterMonitor> meterMonitors = MeterMonitorsDal.GetMeterMonitors(meteringConfig.MeteringConfigID);
						if (meterMonitors != null)
						{
							// A null PreStartDuration counts as valid. A value of -5 flags the
							// point, while 0 does not.
							if (meterMonitors.Any(mm => mm.PreStartDuration.HasValue ? mm.PreStartDuration.Value < 0 : false))
							{
								ret.Add(meterPoint);
							}
						}
					}
				}
				if (!ret.Any())
				{
					// When nothing is found, the flag is stored as false. Later calls then skip
					// the scan and return an empty list.
					ConfigDal.SetEnvironmentValue("Osprey.MustCheckForInvalidConfig", false);
				}
			}

			return ret;
		}
		#endregion
	}
}
