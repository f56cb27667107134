/*
 * Declares a WCF contract for a meter point's event data over a time window: classified events
 * under a chosen standard, the standards themselves, sixth-cycle data points, waveforms, and a
 * spark-line returned as bytes.
 */
using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract(Name="MeterPointEventService", Namespace="http://www.vendor.example/Osprey/MeterPointEventService/1.0.0")]
	public interface IMeterPointEventServiceContract
	{
		[OperationContract]
		IEnumerable<ClassifiedEvent> ListEvents(ClassificationStandardType standard, int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, bool searchFromLastEvent);

		/// <summary>
		/// The byte[] result travels base64-encoded in text encodings, so its size counts against
		/// the binding's message limit.
		/// </summary>
		[OperationContract]
		byte[] CreateSixthCycleSparkLine(ClassificationStandardType classificationStandardType, ClassifiedEvent cevent, SixthCycleSparkLineCategory category);

		[OperationContract]
		IEnumerable<ClassificationStandard> ListClassificationStandards();

		[OperationContract]
		IEnumerable<SixthCycleDataPoint> ListSixthCycleData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc);

		[OperationContract]
		List<Waveform> ListWaveforms(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc);
	}
}
