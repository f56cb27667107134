/*
 * Declares a legacy meter client contract on top of IMeterClient, adding connection and address
 * state, meter tables, clock lag and sync, timed recording, block info and data download.
 */
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway.Interfaces;
using System;

namespace Osprey.Light.ServerGateway.Legacy
{
	public interface IOspreyLightLegacyMeterClient : IMeterClient
	{
		bool Connected { get; }
		MeterPointsMeterTable MeterPoint { get; }
		InstrumentConfigurationMeterTable Configuration { get; }

		MeterConfig[] MeterConfigs {
			get;
		}
		string IPAddress { get; set; }

		void Connect(Meter meter);

		TimeSpan GetTimeLag();
		void SyncClock();

		void DoTimedRecording(TimeSpan duration,
			IProgressIndicator progressIndicator,
			ICancellation cancellationToken);

		BlockInfo GetBlockInfo();

		/// <summary>
		/// The clock sync setting here is a plain count of seconds, whereas GetTimeLag uses
		/// TimeSpan.
		/// </summary>
		bool DownloadData(IMeterWorkerInfo workerInfo,
			IProgressIndicator progressIndicator,
			ICancellation	  cancelToken,
			Int32 syncClockSeconds
			);
	}
}
