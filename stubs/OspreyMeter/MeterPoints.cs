// Stand-in for a modern Osprey meter (device): the meter points it keeps (create, update, attach, rename, merge) and its package updates.
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts;

namespace OspreyMeter
{
    public sealed partial class StandInOspreyMeter
    {
        /// <summary>The id of the meter's meta database; the server resets its high-water marks when it changes.</summary>
        public Guid MetaDatabaseId { get; } = Guid.NewGuid();

        /// <summary>The status text of the package update in progress (null when none runs).</summary>
        public string OpkgStatus;

        public sealed partial class MeterGateway
        {
            // The meter points created on the meter, by name: the point and its configuration.
            private readonly Dictionary<string, Tuple<MeterPoint, MeteringConfig, MonitorConfig[]>> _points =
                new Dictionary<string, Tuple<MeterPoint, MeteringConfig, MonitorConfig[]>>();

            // The configurations stored on the meter, in order (local configuration id = position + 1), with when each was stored.
            private readonly List<Tuple<DateTime, MeterConfig>> _configurations = new List<Tuple<DateTime, MeterConfig>>();

            public void CreateMeterPoint(MeterPoint meterPoint, MeteringConfig meterPointConfig)
            {
                if (_points.ContainsKey(meterPoint.Name))
                    throw new InvalidOperationException($"Meter point '{meterPoint.Name}' exists");
                _points[meterPoint.Name] = Tuple.Create(meterPoint, meterPointConfig, new MonitorConfig[0]);
                StoreConfiguration(meterPoint, meterPointConfig, new MonitorConfig[0]);
            }

            private void StoreConfiguration(MeterPoint meterPoint, MeteringConfig meterPointConfig, MonitorConfig[] monitorConfigs)
            {
                var config = MeterConfig.Create(meterPoint, meterPointConfig, monitorConfigs);
                config.ConfigKey = meterPointConfig.InstrumentConfigKey;
                lock (_configurations)
                    _configurations.Add(Tuple.Create(DateTime.UtcNow, config));
            }

            /// <summary>Stores the point's configuration; an attached point runs with it at once.</summary>
            public void CreateOrUpdateMeterPoint(MeterPoint meterPoint, MeteringConfig meterPointConfig, MonitorConfig[] monitorConfigs)
            {
                _points[meterPoint.Name] = Tuple.Create(meterPoint, meterPointConfig, monitorConfigs ?? new MonitorConfig[0]);
                StoreConfiguration(meterPoint, meterPointConfig, monitorConfigs ?? new MonitorConfig[0]);
                var slot = _meter.MeterConfigs.FindIndex(c => c != null && c.MeterPointName == meterPoint.Name);
                if (slot >= 0)
                    _meter.MeterConfigs[slot] = MeterConfig.Create(meterPoint, meterPointConfig, monitorConfigs ?? new MonitorConfig[0]);
            }

            public void AttachMeterPoint(MeterIndex meterIndex, string meterPointName)
            {
                var point = _points[meterPointName];
                _meter.MeterConfigs[(int)meterIndex] = MeterConfig.Create(point.Item1, point.Item2, point.Item3);
                _meter.StartSegment(_meter.MeterConfigs[(int)meterIndex], point.Item2.InstrumentConfigKey, point.Item2.DeclaredVoltage);
            }

            public void RenameMeterpoint(string meterpointNameOld, string meterpointNameNew)
            {
                var point = _points[meterpointNameOld];
                _points.Remove(meterpointNameOld);
                point.Item1.Name = meterpointNameNew;
                _points[meterpointNameNew] = point;
                // Its recorded segments are named anew too: each keeps the configuration it started with, which an update replaces in the slot.
                lock (_meter._dataLock)
                    foreach (var config in _meter.MeterConfigs.Concat(_meter._segments.Select(s => s.Config)).Where(c => c != null && c.MeterPointName == meterpointNameOld))
                        config.MeterPointName = meterpointNameNew;
            }

            /// <summary>
            /// As the meter's data store merges: the merged point's segments, and with them its data and configurations,
            /// go to the kept point, and the merged point is removed.
            /// </summary>
            public void MergeMeterPoints(string meterpointNameKeep, string meterpointNameMerge)
            {
                if (!_points.ContainsKey(meterpointNameKeep) || !_points.Remove(meterpointNameMerge))
                    throw new InvalidOperationException($"Meter points '{meterpointNameKeep}' and '{meterpointNameMerge}' are not both on the meter");
                lock (_meter._dataLock)
                {
                    var keep = _meter._segments.FirstOrDefault(s => s.Config.MeterPointName == meterpointNameKeep);
                    foreach (var segment in _meter._segments.Where(s => s.Config.MeterPointName == meterpointNameMerge))
                    {
                        segment.MeterPointId = segment.Config.MeterPointID = keep?.MeterPointId ?? segment.MeterPointId;
                        segment.Config.MeterPointName = meterpointNameKeep;
                    }
                }
            }

            public Guid GetMetaDatabaseId() => _meter.MetaDatabaseId;

            // Meter points come to the server with downloaded data (ReadNewData); this meter records no meter-point history.
            public MeterPointsMeterTable ReadNewMeterPoints(int highwater) => null;

            /// <summary>The configurations stored past highwater (a local configuration id), with their Lua text.</summary>
            public InstrumentConfigurationMeterTable ReadNewConfigurations(int highwater)
            {
                lock (_configurations)
                {
                    var table = new InstrumentConfigurationMeterTable(Math.Max(0, _configurations.Count - highwater));
                    for (var i = 0; i < table.LocalConfigId.Length; i++)
                    {
                        var stored = _configurations[highwater + i];
                        table.LocalConfigId[i] = highwater + i + 1;
                        table.Timestamp[i] = stored.Item1;
                        table.MeterConfig[i] = stored.Item2;
                        table.ConfigKey[i] = stored.Item2.ConfigKey;
                        table.MeterPointName[i] = stored.Item2.MeterPointName;
                        table.Config[i] = MeterDbAccess.LuaSerializers.MeterConfigSerializer.Serialize(stored.Item2);
                    }
                    return table;
                }
            }

            public void PerformOpkgUpdate(string opkSourceUrl, string opkgCommand, string opkgArgs)
            {
                _meter.OpkgStatus = $"{opkgCommand} {opkgArgs} from {opkSourceUrl}: running";
            }

            public string GetOpkgUpdateStatus() => _meter.OpkgStatus;

            public void StopOpkgUpdate()
            {
                _meter.OpkgStatus = null;
            }
        }
    }
}
