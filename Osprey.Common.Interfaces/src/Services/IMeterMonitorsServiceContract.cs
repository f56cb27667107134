/*
 * Declares the WCF contract for MeterMonitor records of a metering config: listing and grouping
 * them, fetching one by id, checking existence, inserting, updating, deleting one or all, listing
 * by ids, and reading active spans for a meter point. Its Namespace equals the one on the trends
 * contract, so Name alone tells the two apart.
 */
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System.ServiceModel;
using System;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract(Name="MeterMonitorsService", Namespace="http://www.vendor.example/Osprey/MeterMonitor/1.0.0")]
	public interface IMeterMonitorsServiceContract
	{
		[OperationContract]
		IEnumerable<MeterMonitor> GetMeterMonitors(int meteringConfigId);

		[OperationContract]
		IDictionary<string, IEnumerable<MeterMonitor>> GetMeterGroupsForMeterPoint(int meteringConfigId);

		[OperationContract]
		MeterMonitor GetSelectedMeterMonitor(int meterMonitorId);

		[OperationContract]
		bool CheckMeterMonitorExists(MeterMonitor meterMonitor);

		[OperationContract]
		int InsertMeterMonitor(MeterMonitor meterMonitor);

		[OperationContract]
		void DeleteMeterMonitor(int meterMonitorId);

		[OperationContract]
		void DeleteAllMeterMonitors(int meteringConfigId);

		[OperationContract]
		void UpdateMeterMonitors(MeterMonitor meterMonitor);

        [OperationContract]
        IList<MeterMonitor> ListMeterMonitors(IList<int> ids);

		[OperationContract]
		IEnumerable<MeterMonitorActiveSpan> GetMonitorActivePeriods(int meterPointId, DateTime dateFrom, DateTime dateTo);
	}
}
