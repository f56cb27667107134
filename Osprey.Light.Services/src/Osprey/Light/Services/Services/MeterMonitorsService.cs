/*
 * Exposes meter monitor reads and writes to other composed parts by passing each call, arguments
 * unchanged, to the data access object that composition puts in MeterMonitorsDal; no method adds
 * checks or transformation of its own.
 */
using System;
using Osprey.Common.DataContracts;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.DataAccess;

namespace Osprey.Light.Services.Services
{
    /// <summary>
    /// NonShared gives each import a fresh instance, and the export is keyed on this concrete type
    /// rather than on an interface.
    /// </summary>
    [Export(typeof (MeterMonitorsService))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterMonitorsService
    {
        #region Imports
        /// <summary>
        /// Interface to Data Access
        /// </summary>
        [Import(typeof (IMeterMonitorsDal))]
        public IMeterMonitorsDal MeterMonitorsDal { get; set; }
        #endregion


        /// <summary>
        /// Every method dereferences MeterMonitorsDal, so the instance must be composed first or
        /// calls throw on null.
        /// </summary>
        public List<MeterMonitor> GetMeterMonitors(int meteringConfigId)
        {
            return MeterMonitorsDal.GetMeterMonitors(meteringConfigId);
        }

        public Dictionary<string, List<MeterMonitor>> GetMeterGroupsForMeterPoint(int meteringConfigId)
        {
            return MeterMonitorsDal.GetMeterGroupsForMeterPoint(meteringConfigId);
        }

        public MeterMonitor GetSelectedMeterMonitor(int meterMonitorId)
        {
            return MeterMonitorsDal.GetSelectedMeterMonitor(meterMonitorId);
        }

        /// <summary>
        /// InsertMeterMonitor does not call this check, so callers must run it themselves before
        /// inserting if they need it.
        /// </summary>
        public bool CheckMeterMonitorExists(MeterMonitor meterMonitor)
        {
            return MeterMonitorsDal.CheckMeterMonitorExists(meterMonitor);
        }

        public int InsertMeterMonitor(MeterMonitor meterMonitor)
        {
            return MeterMonitorsDal.InsertMeterMonitor(meterMonitor);
        }

        public void DeleteMeterMonitor(int meterMonitorId)
        {
            MeterMonitorsDal.DeleteMeterMonitor(meterMonitorId);
        }

        /// <summary>
        /// Takes a metering configuration id, unlike DeleteMeterMonitor's single monitor id; both
        /// are int, so passing one for the other still compiles.
        /// </summary>
        public void DeleteAllMeterMonitors(int meteringConfigId)
        {
            MeterMonitorsDal.DeleteAllMeterMonitors(meteringConfigId);
        }

        public void UpdateMeterMonitors(MeterMonitor meterMonitor)
        {
            MeterMonitorsDal.UpdateMeterMonitors(meterMonitor);
        }

        public List<MeterMonitor> ListMeterMonitors(IList<int> ids)
        {
            return MeterMonitorsDal.ListMeterMonitors(ids);
        }

        /// <summary>
        /// The date range is not validated here, so an inverted range reaches the data layer as
        /// given.
        /// </summary>
        public List<MeterMonitorActiveSpan> GetMonitorActivePeriods(int meterPointId, DateTime dateFrom, DateTime dateTo)
        {
            return MeterMonitorsDal.GetMonitorActivePeriods(meterPointId, dateFrom, dateTo);
        }
    }
}
