/*
 * Declares a WCF contract for metering configurations: fetching one by meter point or config id,
 * existence checks, inserting templates, space-reclaimer settings, sensor types, batch lookup by
 * ids, saving a template to instruments, and the trend filter graph.
 */
using Osprey.Common.DataContracts;
using System.Collections.Generic;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract(Name="MeteringConfigService", Namespace="http://www.vendor.example/Osprey/MeteringConfig/1.0.0")]
	public interface IMeteringConfigServiceContract
	{
		[OperationContract]
		MeteringConfigExt GetMeteringConfigForMeterPoint(int meterPointId);

		[OperationContract]
		MeteringConfigExt GetMeteringConfig(int meteringConfigId);

		[OperationContract]
		bool MeterIdExists(int meterPointId);

		[OperationContract]
		bool MeterConfigExists(int meterId);

		[OperationContract]
		void InsertMeteringTemplate(MeteringConfigExt meteringConfig, List<MeterMonitor> meterMonitors, MeteringTemplates meteringTemplate);

		[OperationContract]
		void InsertMeteringTemplateForVecto(VectoConfiguration config, MeteringTemplates meteringTemplate);

		/// <summary>
		/// FaultContract with typeof(FaultException) declares a fault the service may send for this
		/// operation; the same attribute recurs on the next three operations.
		/// </summary>
		[OperationContract]
        [FaultContract(typeof(FaultException))]
        int GetMeterId(int meterPointId);

		[OperationContract]
        [FaultContract(typeof(FaultException))]
		SpaceReclaimerSettings GetSpaceReclaimerSettings(int meterId);

		[OperationContract]
        [FaultContract(typeof(FaultException))]
        void SetSpaceReclaimerSettings(int meterId, SpaceReclaimerSettings spaceReclaimerSettings);

		[OperationContract]
        [FaultContract(typeof(FaultException))]
        IEnumerable<CurrentSensorType> ListCurrentSensorTypes();

		/// <summary>
		/// Takes an int array of ids and returns a sequence; the contract promises nothing about
		/// order or about ids with no match.
		/// </summary>
		[OperationContract]
		IEnumerable<MeteringConfigExt> ListMeteringConfigForIds(int[] meteringConfigIds);

		[OperationContract]
		void SaveConfigTemplateToInstruments(List<int> meterIds, string templateName, MeteringTemplateTypeEnum templateType);
        
        [OperationContract]
        GraphNode GetTrendFilterGraph();
    }
}
