/*
 * Serializable download options. Get flags choose which kinds of data to fetch, Disable flags
 * switch parts off, and thirteen Max...RowsOnLoad fields cap the rows per load for each data kind.
 * Four presets fill all thirteen caps from Constants.DownloadSettings and return a tier code from
 * 0 (slow) to 3 (very fast). SetRetrievalSpeed maps a measured transfer speed to a tier and
 * applies that preset. ManualRetrievalSpeed stops the presets from changing the caps, and
 * HalveRetrievalSpeed sets it, so after a halving later speed changes leave the caps alone.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class DataDownloadSettings : Framework.DataContractBase
    {
        /// <summary>
        /// The constructors leave it false; SetRetrievalSpeed writes it only when it picks tier 3.
        /// </summary>
        [DataMember]
        public bool DisableCompression;

        public DataDownloadSettings() : this(false) { }

        /// <summary>
        /// Sets eighteen Get flags to defaultValue. GetHarmonicsOnly, GetHarmonicStatsOnly and
        /// every other member keep their defaults (false, 0 or null), so the row caps stay 0 until
        /// a preset runs or they are set directly.
        /// </summary>
        public DataDownloadSettings(bool defaultValue)
        {
            GetBlocks = defaultValue;
            GetTrends = defaultValue;
            GetStats = defaultValue;
            GetFreqBands = defaultValue;
            GetPQEvents = defaultValue;
            GetFrequencies = defaultValue;
            GetBilling = defaultValue;
            GetSegments = defaultValue;
            GetSynchroPhasors = defaultValue;
            GetOscillationPhasors = defaultValue;
            GetSysLogEvents = defaultValue;
            GetConfigurations = defaultValue;
            GetMeterPoints = defaultValue;
            GetTelemetry = defaultValue;
            GetContWaves = defaultValue;
            GetHyperWaves = defaultValue;
            GetSmallSignals = defaultValue;
            GetUserDefined = defaultValue;
        }

        [DataMember]
        public bool GetBlocks { get; set; }

        [DataMember]
        public bool GetTrends { get; set; }

        [DataMember]
        public bool GetStats { get; set; }

        [DataMember]
        public bool GetHarmonicsOnly { get; set; }

        [DataMember]
        public bool DisableHarmonics { get; set; }

        [DataMember]
        public bool GetPQEvents { get; set; }

        [DataMember]
        public bool GetFrequencies { get; set; }

        [DataMember]
        public bool GetBilling { get; set; }

        [DataMember]
        public bool GetSegments { get; set; }

        [DataMember]
        public bool GetSynchroPhasors { get; set; }

        [DataMember]
        public bool GetOscillationPhasors { get; set; }

        [DataMember]
        public bool GetSysLogEvents { get; set; }

        [DataMember]
        public bool GetConfigurations { get; set; }

        [DataMember]
        public bool GetMeterPoints { get; set; }

        [DataMember]
        public bool GetTelemetry { get; set; }

        /// <summary>
        /// When true, the four presets and SetRetrievalSpeed leave the row caps as they are;
        /// HalveRetrievalSpeed sets it.
        /// </summary>
        [DataMember]
        public bool ManualRetrievalSpeed { get; set; }

        [DataMember]
        public bool DisableHFTrends { get; set; }

        [DataMember]
        public bool IsBruteForceDownload { get; set; }

        [DataMember]
        public bool DisableBlockDelay { get; set; }

        [DataMember]
        public bool GetFreqBands { get; set; }

        [DataMember]
        public bool GetContWaves { get; set; }

        [DataMember]
        public bool GetSmallSignals { get; set; }

        [DataMember]
        public bool GetUserDefined { get; set; }

        [DataMember]
        public bool GetHyperWaves { get; set; }

        [DataMember]
        public bool DisableVarMin { get; set; }

        [DataMember]
        public bool DisableVarBlock { get; set; }

        [DataMember]
        public bool DisableThreeSec { get; set; }

        [DataMember]
        public bool DisableVarMinHarm { get; set; }

        [DataMember]
        public bool DisableVarBlockHarm { get; set; }

        [DataMember]
        public bool DisableThreeSecHarm { get; set; }

        /// <summary>
        /// Not a data member, so data-contract serialization leaves it out.
        /// </summary>
        public int? MaxPhasorsToLoad { get; set;  }

		[DataMember]
		public bool GetHarmonicStatsOnly { get; set; }

		[DataMember]
		public bool DisableHarmonicStats { get; set; }

		[DataMember]
		public bool DisableTenMinuteDailyStats { get; set; }

		[DataMember]
		public bool DisableThreeSecDailyStats { get; set; }

		[DataMember]
		public bool DisableThreeSecHourlyStats { get; set; }

		/// <summary>
		/// Tier 0. Returns 0 whether or not ManualRetrievalSpeed let it change the caps.
		/// </summary>
		public int SetSlowRetrieval()
		{
			if (!ManualRetrievalSpeed)
			{
				MaxBlockRowsOnLoad = Constants.DownloadSettings.MaxBlocksSlow;
                MaxContWaveRowsOnLoad = Constants.DownloadSettings.MaxContWavesSlow;
                MaxHyperWaveRowsOnLoad = Constants.DownloadSettings.MaxHyperWavesSlow;
                MaxTrendRowsOnLoad = Constants.DownloadSettings.MaxTrendSlow;
                MaxFreqBandRowsOnLoad = Constants.DownloadSettings.MaxFreqBandSlow;
                MaxFrequencyRowsOnLoad = Constants.DownloadSettings.MaxFrequencySlow;
                MaxPhasorRowsOnLoad = Constants.DownloadSettings.MaxPhasorsSlow;
                MaxBillingRowsOnLoad = Constants.DownloadSettings.MaxBillingSlow;
                MaxTelemetryRowsOnLoad = Constants.DownloadSettings.MaxTelemetrySlow;
                MaxPQEventsRowsOnLoad = Constants.DownloadSettings.MaxPQEventsSlow;
                MaxSysLogEventsRowsOnLoad = Constants.DownloadSettings.MaxSysLogEventsSlow;
                MaxSmallSignalRowsOnLoad = Constants.DownloadSettings.MaxSmallSignalsSlow;
                MaxUserDefinedRowsOnLoad = Constants.DownloadSettings.MaxUserDefinedSlow;
            }

            return 0;
		}

		/// <summary>
		/// Tier 1, the same pattern with the Medium constants; returns 1 either way.
		/// </summary>
		public int SetMediumRetrieval()
		{
			if (!ManualRetrievalSpeed)
			{
				MaxBlockRowsOnLoad = Constants.DownloadSettings.MaxBlocksMedium;
                MaxContWaveRowsOnLoad = Constants.DownloadSettings.MaxContWavesMedium;
                MaxHyperWaveRowsOnLoad = Constants.DownloadSettings.MaxHyperWavesMedium;
                MaxTrendRowsOnLoad = Constants.DownloadSettings.MaxTrendMedium;
                MaxFreqBandRowsOnLoad = Constants.DownloadSettings.MaxFreqBandMedium;
                MaxFrequencyRowsOnLoad = Constants.DownloadSettings.MaxFrequencyMedium;
                MaxBillingRowsOnLoad = Constants.DownloadSettings.MaxBillingMedium;
                MaxPhasorRowsOnLoad = Constants.DownloadSettings.MaxPhasorsMedium;
                MaxTelemetryRowsOnLoad = Constants.DownloadSettings.MaxTelemetryMedium;
                MaxPQEventsRowsOnLoad = Constants.DownloadSettings.MaxPQEventsMedium;
                MaxSysLogEventsRowsOnLoad = Constants.DownloadSettings.MaxSysLogEventsMedium;
                MaxSmallSignalRowsOnLoad = Constants.DownloadSettings.MaxSmallSignalsMedium;
                MaxUserDefinedRowsOnLoad = Constants.DownloadSettings.MaxUserDefinedMedium;
            }

            return 1;
		}

		/// <summary>
		/// Tier 2, with the Fast constants; returns 2 either way.
		/// </summary>
		public int SetFastRetrieval()
		{
			if (!ManualRetrievalSpeed)
			{
				MaxBlockRowsOnLoad = Constants.DownloadSettings.MaxBlocksFast;
                MaxContWaveRowsOnLoad = Constants.DownloadSettings.MaxContWavesFast;
                MaxHyperWaveRowsOnLoad = Constants.DownloadSettings.MaxHyperWavesFast;
                MaxTrendRowsOnLoad = Constants.DownloadSettings.MaxTrendFast;
                MaxFreqBandRowsOnLoad = Constants.DownloadSettings.MaxFreqBandFast;
                MaxFrequencyRowsOnLoad = Constants.DownloadSettings.MaxFrequencyFast;
                MaxPhasorRowsOnLoad = Constants.DownloadSettings.MaxPhasorsFast;
                MaxBillingRowsOnLoad = Constants.DownloadSettings.MaxBillingFast;
                MaxTelemetryRowsOnLoad = Constants.DownloadSettings.MaxTelemetryFast;
                MaxPQEventsRowsOnLoad = Constants.DownloadSettings.MaxPQEventsFast;
                MaxSysLogEventsRowsOnLoad = Constants.DownloadSettings.MaxSysLogEventsFast;
                MaxSmallSignalRowsOnLoad = Constants.DownloadSettings.MaxSmallSignalsFast;
                MaxUserDefinedRowsOnLoad = Constants.DownloadSettings.MaxUserDefinedFast;
			}

			return 2;
		}

		/// <summary>
		/// Tier 3, with the VeryFast constants. It does not touch DisableCompression, which only
		/// SetRetrievalSpeed writes.
		/// </summary>
		public int SetVeryFastRetrieval()
		{
			if (!ManualRetrievalSpeed)
			{
				MaxBlockRowsOnLoad = Constants.DownloadSettings.MaxBlocksVeryFast;
                MaxContWaveRowsOnLoad = Constants.DownloadSettings.MaxContWavesVeryFast;
                MaxHyperWaveRowsOnLoad = Constants.DownloadSettings.MaxHyperWavesVeryFast;
                MaxTrendRowsOnLoad = Constants.DownloadSettings.MaxTrendVeryFast;
                MaxFrequencyRowsOnLoad = Constants.DownloadSettings.MaxFrequencyVeryFast;
                MaxFreqBandRowsOnLoad = Constants.DownloadSettings.MaxFreqBandVeryFast;
                MaxPhasorRowsOnLoad = Constants.DownloadSettings.MaxPhasorsVeryFast;
                MaxBillingRowsOnLoad = Constants.DownloadSettings.MaxBillingVeryFast;
                MaxTelemetryRowsOnLoad = Constants.DownloadSettings.MaxTelemetryVeryFast;
                MaxPQEventsRowsOnLoad = Constants.DownloadSettings.MaxPQEventsVeryFast;
                MaxSysLogEventsRowsOnLoad = Constants.DownloadSettings.MaxSysLogEventsVeryFast;
                MaxSmallSignalRowsOnLoad = Constants.DownloadSettings.MaxSmallSignalsVeryFast;
                MaxUserDefinedRowsOnLoad = Constants.DownloadSettings.MaxUserDefinedVeryFast;
            }

			return 3;
        }

		/// <summary>
		/// Picks a tier from currentTransferSpeed with strict thresholds: above 100 is 3, above 50
		/// is 2, above 30 is 1, otherwise 0, so exactly 100 gives 2. The preset runs only when the
		/// tier differs from lastDownloadSpeedSetting or setIfSame is true. For example, speed 120
		/// with last 3 changes nothing and returns 3, while speed 40 with last 3 applies the Medium
		/// preset and returns 1. In manual mode the input tier comes back unchanged.
		/// </summary>
		public int SetRetrievalSpeed(double currentTransferSpeed, int lastDownloadSpeedSetting, bool mayDisableCompression, bool setIfSame = false)
		{
            if (!ManualRetrievalSpeed)
			{
				if(currentTransferSpeed > 100)
				{
					if (lastDownloadSpeedSetting != 3 || setIfSame)
					{
						lastDownloadSpeedSetting = 3;
						SetVeryFastRetrieval();

						// Only the very-fast branch writes DisableCompression, so moving to a
						// slower tier leaves it at whatever it was.
						DisableCompression = mayDisableCompression;
					}
				}
				else if(currentTransferSpeed > 50)
				{
					if (lastDownloadSpeedSetting != 2 || setIfSame)
					{
						lastDownloadSpeedSetting = 2;
						SetFastRetrieval();
					}
				}
				else if(currentTransferSpeed > 30)
				{
					if (lastDownloadSpeedSetting != 1 || setIfSame)
					{
						lastDownloadSpeedSetting = 1;
						SetMediumRetrieval();
					}
				}
				else
				{
					if (lastDownloadSpeedSetting != 0 || setIfSame)
					{
						lastDownloadSpeedSetting = 0;
						SetSlowRetrieval();
					}
				}
			}

			return lastDownloadSpeedSetting;
		}

		/// <summary>
		/// Sets manual mode first so later presets cannot overwrite the halved caps. Integer
		/// halving stops at 1: a cap of 5 goes 5, 2, 1, 1, and caps of 0 or 1 stay unchanged.
		/// </summary>
		public void HalveRetrievalSpeed()
		{
			ManualRetrievalSpeed = true;

			if (MaxBlockRowsOnLoad > 1)
				MaxBlockRowsOnLoad /= 2;

			if (MaxTrendRowsOnLoad > 1)
				MaxTrendRowsOnLoad /= 2;

			if (MaxFrequencyRowsOnLoad > 1)
				MaxFrequencyRowsOnLoad /= 2;

			if (MaxFreqBandRowsOnLoad > 1)
				MaxFreqBandRowsOnLoad /= 2;

			if (MaxPhasorRowsOnLoad > 1)
				MaxPhasorRowsOnLoad /= 2;

			if (MaxBillingRowsOnLoad > 1)
				MaxBillingRowsOnLoad /= 2;

			if (MaxTelemetryRowsOnLoad > 1)
				MaxTelemetryRowsOnLoad /= 2;

			if (MaxPQEventsRowsOnLoad > 1)
				MaxPQEventsRowsOnLoad /= 2;

			if (MaxSysLogEventsRowsOnLoad > 1)
				MaxSysLogEventsRowsOnLoad /= 2;

			if (MaxSmallSignalRowsOnLoad > 1)
				MaxSmallSignalRowsOnLoad /= 2;

			if (MaxUserDefinedRowsOnLoad > 1)
				MaxUserDefinedRowsOnLoad /= 2;

			if (MaxHyperWaveRowsOnLoad > 1)
				MaxHyperWaveRowsOnLoad /= 2;

			if (MaxContWaveRowsOnLoad > 1)
				MaxContWaveRowsOnLoad /= 2;
		}

		/// <summary>
		/// Row caps are 0 until set; the four presets write all thirteen and HalveRetrievalSpeed
		/// halves them.
		/// </summary>
		[DataMember]
		public int MaxTelemetryRowsOnLoad;
		[DataMember]
		public int MaxSysLogEventsRowsOnLoad;
		[DataMember]
		public int MaxPhasorRowsOnLoad;
		[DataMember]
		public int MaxBillingRowsOnLoad;
		[DataMember]
		public int MaxBlockRowsOnLoad;
		[DataMember]
		public int MaxTrendRowsOnLoad;
		[DataMember]
		public int MaxFrequencyRowsOnLoad;
		[DataMember]
		public int MaxFreqBandRowsOnLoad;
		[DataMember]
		public int MaxPQEventsRowsOnLoad;
		[DataMember]
		public int MaxContWaveRowsOnLoad;
		[DataMember]
		public int MaxSmallSignalRowsOnLoad;
		[DataMember]
		public int MaxUserDefinedRowsOnLoad;
		[DataMember]
		public int MaxHyperWaveRowsOnLoad;
    }
}
