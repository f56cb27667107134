/*
 * Gives read access to monitor definitions, monitor parameter types and monitor groups, either all
 * of them or filtered by a metering configuration or group id. Each method passes straight through
 * to an IMonitorsDal without caching or changing the result. MEF creates a new service per export
 * request and requires a NonShared DAL, so each service instance holds its own data-access object.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.DataAccess;

namespace Osprey.Light.Services.Services
{
    [Export(typeof(MonitorsService))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MonitorsService
    {
        /// <summary>
        /// Must be composed by MEF before any method is called, or the calls dereference null.
        /// </summary>
        [Import(typeof(IMonitorsDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
        public IMonitorsDal MonitorsDal { get; set; }

        public List<MonitorDefinition> ListMonitors()
        {
            return MonitorsDal.ListMonitors();
        }

        public List<MonitorParameterType> ListMonitorParameterTypes()
        {
            return MonitorsDal.ListMonitorParameterTypes();
        }

        public List<MonitorDefinition> GetMonitors(int meteringConfigId)
        {
            return MonitorsDal.GetMonitors(meteringConfigId);
        }

        public List<MonitorGroup> GetMonitorGroups()
        {
            return MonitorsDal.GetMonitorGroups();
        }

        public List<MonitorGroup> GetMeterMonitorGroups(int meteringConfigId)
        {
            return MonitorsDal.GetMeterMonitorGroups(meteringConfigId);
        }

        public List<MonitorDefinition> GetMonitorsByGroup(int groupId)
        {
            return MonitorsDal.GetMonitorsByGroup(groupId);
        }
    }
}
