/*
 * WCF contract for reading telemetry, either between a start and stop time or from given
 * high-water marks, both shaped by download settings.
 */
using System;
using System.ServiceModel;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
	[ServiceContract]
	public interface ITelemetryManagementContract
	{
		[OperationContract]
        TelemetryData ReadTelemetryData( DateTime startTime, DateTime stopTime, DataDownloadSettings downloadSettings );

		[OperationContract]
        TelemetryData ReadNewTelemetryData( HighwaterMarks highwater, DataDownloadSettings downloadSettings );
	}
}
