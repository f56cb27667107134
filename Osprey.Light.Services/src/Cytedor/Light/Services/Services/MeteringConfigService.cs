/*
 * Serves metering configuration for meter points and pushes saved configuration templates to
 * instruments. Stored configs come from the metering config DAL. When none is stored for a meter
 * point, the two lookup methods try to read the config from the meter through the server gateway,
 * then log and throw a not-found error. Space reclaimer settings go to and from a meter's gateway
 * channel, with a fallback to separate environment variables. Template saving builds the monitor
 * configs synchronously, then schedules a thread-pool task that writes the template to the listed
 * meters in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Light.Services.Services
{
    [Export(typeof(MeteringConfigService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MeteringConfigService
    {
        /// <summary>
        /// One logger per service instance, used for the not-found messages and for errors raised
        /// while preparing a template push.
        /// </summary>
        private readonly IOspreyNLogger Logger = OspreyLogManager.GetNLogger();

        [Import(typeof(IMeteringConfigDal))]
        public IMeteringConfigDal MeteringConfigDal { get; set; }

        [Import(typeof (OspreyServerGateway), RequiredCreationPolicy = CreationPolicy.Shared)]
        public OspreyServerGateway Gateway { get; set; }

        [Import(typeof (IMeterPointsDal), RequiredCreationPolicy = CreationPolicy.Shared)]
        public IMeterPointsDal MeterPointsDal { get; set; }

        [Import(typeof(IMetersDal))]
        private IMetersDal MetersDal { get; set; }

        [Import(typeof(IMeteringTemplateDal))]
        public IMeteringTemplateDal MeteringTemplateDal { get; set; }

        [Import(typeof(IMeterMonitorsDal))]
        public IMeterMonitorsDal MeterMonitorsDal { get; set; }

        [Import(typeof(IMonitorsDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
        public IMonitorsDal MonitorsDal { get; set; }

        public List<MeteringConfigExt> GetAllMeteringConfigsForMeterPoint(int meterPointId)
        {
            // Sorting by CreationTime ascending puts the newest config last, so LastOrDefault
            // below picks it; an empty list gives null.
            var configs = MeteringConfigDal.ListMeteringConfigsForMeterPoint(meterPointId).OrderBy(x => x.CreationTime).ToList();
            
            var newestConfig = configs.LastOrDefault();

            // Fallback text for the error message when the meter point cannot be resolved to a
            // name, e.g. "meter point ID: 42".
            var meterpointName = "meter point ID: " + meterPointId;

            if (newestConfig == null)
            {
                // Any failure in this block (missing meter point, no gateway client, read error)
                // is swallowed, so the caller receives the not-found exception below rather than
                // the underlying error.
                try 
                {
                    // meterpointName is replaced by the real name before the gateway lookup, so
                    // the error message names the meter point whenever GetMeterPoint succeeded.
                    var meterPoint = MeterPointsDal.GetMeterPoint(meterPointId);
                    meterpointName = meterPoint.Name;
                    OspreyMeterClient client;

                    if (Gateway.TryGetMeterDataClientByMeterPointName(meterpointName, out client))
                    {
                        var config = MeteringConfig.Create<MeteringConfigExt>(client.MeterGatewayService.ReadMeterPointConfig(meterpointName),
                            meterPointId);
                        MeteringConfigDal.InitializeTrendFilters(config);
                    }
                }
                catch
                {
                    // ignored
                }

                var msg = $"An error occured while retrieving config for meterpoint.  Metering config not found for {meterpointName}";
                Logger.Error(msg);

                throw new Exception(msg);
            }

            // Configs come back oldest first.
            return configs; 
        }

        /// <summary>
        /// Same lookup-and-fallback flow as GetAllMeteringConfigsForMeterPoint, but for the single
        /// config the DAL returns; a null from the DAL ends in the logged not-found exception.
        /// </summary>
        public MeteringConfigExt GetMeteringConfigForMeterPoint(int meterPointId)
        {
            var config = MeteringConfigDal.GetMeteringConfigForMeterPoint(meterPointId);
            var meterpointName = "meter point ID: " + meterPointId;
            
            if (config == null)
            {
                try
                {
                    var meterPoint = MeterPointsDal.GetMeterPoint(meterPointId);
                    meterpointName = meterPoint.Name;
                    OspreyMeterClient client;

                    if (Gateway.TryGetMeterDataClientByMeterPointName(meterpointName, out client))
                    {
                        var mConfig = MeteringConfig.Create<MeteringConfigExt>(client.MeterGatewayService.ReadMeterPointConfig(meterpointName), meterPointId);
                        MeteringConfigDal.InitializeTrendFilters(mConfig);
                    }
                }
                catch
                {
                    // ignored
                }

                var msg = $"An error occured while retrieving config for meterpoint.  Metering config not found for {meterpointName}";
                Logger.Error(msg);

                throw new Exception(msg);
            }

            return config;
        }

        public void SetSpaceReclaimerSettings(int meterId, SpaceReclaimerSettings spaceReclaimerSettings)
        {
            // The direct cast throws InvalidCastException if the gateway returns a client of
            // another type.
            var client = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);

            client.MeterGatewayService.SetSpaceReclaimerSettings(spaceReclaimerSettings.MaxUsagePercentage,
                                                                 spaceReclaimerSettings.MinFreeMegaBytes,
                                                                 spaceReclaimerSettings.CheckPeriodSeconds,
                                                                 spaceReclaimerSettings.DeleteCurrentMeterpointsOnly);
        }

        public SpaceReclaimerSettings GetSpaceReclaimerSettings(int meterId)
        {
            var client = (OspreyMeterClient)Gateway.GetMeterDataClientByMeterId(meterId);
            var channel = client.MeterGatewayService;

            // GetSpaceReclaimerSettingsV2 is tried first; any exception switches to reading the
            // four settings one by one.
            try
            {
                return channel.GetSpaceReclaimerSettingsV2();
            }
            catch
            {
                //if the firmware version does not support the above call it returns default values missing items

                var checkPeriodSeconds = channel.GetEnvironmentVariable("SpaceReclaimier.CheckPeriodSeconds", null)?.ToString();
                var maxUsagePercentage = channel.GetEnvironmentVariable("SpaceReclaimier.MaxUsagePercentage", null)?.ToString();
                var minFreeMegaBytes = channel.GetEnvironmentVariable("SpaceReclaimier.MinFreeMegaBytes", null)?.ToString();
                var deleteCurrentMeterpointsOnly = channel.GetEnvironmentVariable("SpaceReclaimier.DeleteCurrentMeterpointsOnly", null)?.ToString();

                // Each missing variable falls back to a default: a 30 second check period, 90
                // percent max usage, 0 MB minimum free space and delete-current-only false. If
                // only MaxUsagePercentage comes back, as 80, the result is 30/80/0/false. A value
                // that does not parse makes int.Parse or bool.Parse throw out of the method, since
                // this code already runs inside the catch.
                return new SpaceReclaimerSettings
                {
                    CheckPeriodSeconds = int.Parse(checkPeriodSeconds ?? "30"),
                    MaxUsagePercentage = int.Parse(maxUsagePercentage ?? "90"),
                    MinFreeMegaBytes = int.Parse(minFreeMegaBytes ?? "0"),
                    DeleteCurrentMeterpointsOnly = bool.Parse(deleteCurrentMeterpointsOnly ?? "false")
                };
            }
        }
        
        public MeteringConfigExt GetMeteringConfig(int meteringConfigId)
        {
            return MeteringConfigDal.GetMeteringConfig(meteringConfigId);
        }

        public bool MeterIdExists(int meterPointId)
        {
            return MeteringConfigDal.MeterIdExists(meterPointId);
        }

        public bool MeterConfigExists(int meterPointId)
        {
            return MeteringConfigDal.MeterConfigExists(meterPointId);
        }

        public int GetMeterId(int meterPointId)
        {
            return MeteringConfigDal.GetMeterId(meterPointId);
        }

        public List<CurrentSensorType> ListCurrentSensorTypes()
        {
            return MeteringConfigDal.ListCurrentSensorTypes();
        }

        public List<MeteringConfigExt> ListMeteringConfigForIds(int[] meteringConfigIds)
        {
            return MeteringConfigDal.ListMeteringConfigForIds(meteringConfigIds);
        }

        public void InsertMeteringTemplate(MeteringConfigExt meteringConfig, List<MeterMonitor> meterMonitors, MeteringTemplates meteringTemplate)
        {
            MeteringConfigDal.InsertMeteringConfig(meteringConfig, meterMonitors, meteringTemplate);
        }

        public void InsertMeteringTemplateForVecto(VectoConfiguration config, MeteringTemplates meteringTemplate)
        {
            MeteringConfigDal.InsertMeteringConfig(config, meteringTemplate);
        }

        public GraphNode GetTrendFilterGraph()
        {
            return MeteringConfigDal.GetTrendFilterGraph();
        }

        /// <summary>
        /// Loads the named template's metering config, meter monitors and monitor definitions, and
        /// builds one MonitorConfig per meter monitor. It then schedules a task that saves the
        /// template to the meters in meterIds in list order. Exceptions raised before and during
        /// scheduling are logged and rethrown.
        /// </summary>
        public void SaveConfigTemplateToInstruments(List<int> meterIds, string templateName, MeteringTemplateTypeEnum templateType)
        {
            MeteringConfigExt meteringConfig;
            List<MonitorConfig> monitorConfigs;

            try
            {
                //Get Template
                var template = MeteringTemplateDal.GetMeterTemplateByName(templateName, templateType);

                //Get MeteringConfigId, MeterMonitors, MonitorDefinitions
                meteringConfig = GetMeteringConfig(template.MeteringConfigID);
                // Both lists are fetched with the template's MeteringConfigID, the same id used to
                // load meteringConfig.
                var meterMonitors = MeterMonitorsDal.GetMeterMonitors(template.MeteringConfigID).ToList();
                var monitorDefinitions = MonitorsDal.GetMonitors(template.MeteringConfigID).ToList();

                monitorConfigs = new List<MonitorConfig>();

                //Get MeterConfig
                var meterConfig = MeterConfig.Create(new MeterPoint { TopologyId = 1, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 },
                    meteringConfig, monitorConfigs.ToArray(), false);

                //Get MonitorConfigs
                foreach (var meterMonitor in meterMonitors)
                {
                    // First throws InvalidOperationException when no definition has the meter
                    // monitor's MonitorId; that aborts the operation before any task is scheduled,
                    // and the outer catch logs it.
                    var monitorDefinition = monitorDefinitions.First(m => m.MonitorId == meterMonitor.MonitorId);

                    var monitorConfig = MonitorConfig.Create(meteringConfig, meterConfig, meterMonitor, monitorDefinition);

                    monitorConfigs.Add(monitorConfig);
                }

                //Schedule a Task
                Gateway.ScheduleThreadPoolTask(
                    $"Saving Config Template to Instruments ({Guid.NewGuid()})",
                    null,
                    (cancellationToken, progressIndicator) =>
                    {
                        // The captured meterIds list is read on each pass, so Count and the items
                        // reflect the list as it stands when the task runs.
                        for (var index = 0; index < meterIds.Count; index++)
                        {
                            var meterId = meterIds[index];
                            var client = Gateway.GetMeterDataClientByMeterId(meterId) as OspreyMeterClient;
                            // Progress is 1-based: with three meter ids, the second pass reports
                            // "Instrument 2 of 3..." followed by the meter's serial number.
                            progressIndicator.Update($"Instrument {index + 1} of {meterIds.Count}... [{client.SerialNumber}]");

                            try
                            {
                                client.MeterGatewayService.SaveTemplateExt(templateName, meteringConfig, monitorConfigs.ToArray());
                            }
                            catch (Exception e)
                            {
                                // Exception could be a cross talk issue so we'll attempt to re-save without the PhaseMonitoringDevices parameter.
                                // This will fail silently on firmware that supports he PhaseMonitoringDevices parameter.
                                // This retry attempt won't be required once this cross talk issue is fixed in firmware.
                                if (e.Message.Contains("Couldn't find type"))
                                {
                                    // The fallback sends the plain MeteringConfig form through
                                    // SaveTemplate, with the same monitor configs.
                                    client.MeterGatewayService.SaveTemplate(templateName, meteringConfig.ToMeteringConfig(), monitorConfigs.ToArray());
                                }
                                else
                                {
                                    // Any other error leaves the loop, so meters that come after
                                    // the failing one in meterIds are not saved.
                                    throw;
                                }
                            }
                        }
                    },
                    null,
                    TaskType.PushingConfigTemplateToInstruments,
                    templateName,
                    null);
            }
            catch (Exception exp)
            {
                // Logs the full exception text, stack trace included, before a bare throw that
                // keeps the original stack.
                Logger.Error(exp.ToString());
                throw;
            }
        }
    }
}
