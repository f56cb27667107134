using System.Collections.Generic;
using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
   /// <summary>
   /// Contract for service that provides monitors related methods.
   /// </summary>
   [ServiceContract(Namespace = "http://www.meteringvendor.example/Osprey/Monitors/1.0.0", Name = "MonitorsService")]
   public interface IMonitorsServiceContract
   {
      /// <summary>
      /// List Monitors.
      /// </summary>
      /// <returns>List of all monitors</returns>
      [OperationContract]
      IEnumerable<MonitorDefinition> ListMonitors();

      /// <summary>
      /// List Monitor parameter types
      /// </summary>
      /// <returns>Monitor parameter types</returns>
      [OperationContract]
      IEnumerable<MonitorParameterType> ListMonitorParameterTypes();

      /// <summary>
      /// Get Monitors.
      /// </summary>
      /// <param name="meteringConfigId">
      /// Id of the Metering config to return
      /// monitors for.
      /// </param>
      /// <returns>List of monitors for requested met config</returns>
      [OperationContract]
      IEnumerable<MonitorDefinition> GetMonitors(int meteringConfigId);

      /// <summary>
      /// List Monitor Groups.
      /// </summary>
      /// <returns>List of Monitor Groups for all meters</returns>
      [OperationContract]
      IEnumerable<MonitorGroup> GetMonitorGroups();

      /// <summary>
      /// Get Monitor Groups (for a given meter).
      /// </summary>
      /// <param name="meteringConfigId">
      /// Id of the Metering config to return
      /// Monitor Groups for.
      /// </param>
      /// <returns>List of Monitor Groups for this meter</returns>
      [OperationContract]
      IEnumerable<MonitorGroup> GetMeterMonitorGroups(int meteringConfigId);

      /// <summary>
      /// Get Monitors
      /// </summary>
      /// <param name="groupId">
      /// Id of the Monitor Group
      /// </param>
      /// <returns>List of Monitors for this group</returns>
      [OperationContract]
      IEnumerable<MonitorDefinition> GetMonitorsByGroup(int groupId);
   }
}
