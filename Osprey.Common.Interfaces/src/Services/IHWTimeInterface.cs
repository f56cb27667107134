/*
 * Reads and sets hardware time: raw RTC and Preproc timestamps, syncing between RTC and system
 * time, choosing a timekeeping source (GPS, PTP, external GPS, RTC, NTP), lock indicators and GPS
 * lock changes. LeapBroadcast carries a leap time and a delete-second flag.
 */
using System;

namespace Osprey.Common.Interfaces.Services
{
	public interface IHWTimeInterface
	{
		DateTime GetRawRtcTime();

		bool SyncRtcToSysTime();

		DateTime GetPreprocTimestamp();

		void SetPreprocTimestamp(DateTime value);

		void SetGpsTimekeeping();
		void SetPtpTimekeeping();
		void SetExtGpsTimekeeping(bool hasPps);
		void SetRtcTimekeeping();
		void SetTimeSourceSynced(bool isStable, bool forceUpdate = false);
		void SetTimeIndicator(bool isLocked);
		void SetInvalidTimeIndicator();
		void SetNtpTimekeeping();

		bool HasPreproc { get; }

		void ForceSyncRtcToSysTime();

		void ForceSyncSysTimeToRtc();

		bool CheckFrequency();

		event Action<DateTime, bool> LeapBroadcast;
		void OnLeapBroadcast(DateTime leapTime, bool deleteSecond);

		void GpsUnlocked();
		void GpsLocked();
	}
}
