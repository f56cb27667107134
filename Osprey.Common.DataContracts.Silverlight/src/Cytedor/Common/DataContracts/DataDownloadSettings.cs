/*
 * Holds download options: which record kinds to fetch, flags that turn features off, and a row
 * limit per kind for each load. The ten row limits start at zero and are filled by one of four
 * speed presets. A preset is chosen directly or by SetRetrievalSpeed from a measured transfer
 * speed. Each preset returns a level code from 0 to 3, which the caller passes back as
 * lastDownloadSpeedSetting on the next call. HalveRetrievalSpeed switches to manual mode and
 * halves the limits, and after that every preset leaves them untouched.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class DataDownloadSettings : DataContractBase
    {
        #region Constructors
        /// <summary>
        /// The parameterless constructor turns on every fetch flag that the bool constructor
        /// controls.
        /// </summary>
        public DataDownloadSettings()
            : this(true)
        {

        }

        /// <summary>
        /// Only the thirteen Get* fetch flags listed here follow defaultValue. GetHarmonicsOnly,
        /// DisableCompression, DisableHarmonics, ManualRetrievalSpeed, DisableHFTrends,
        /// IsBruteForceDownload and DisableBlockDelay stay false, and every Max*RowsOnLoad limit
        /// stays 0 until a preset runs.
        /// </summary>
        public DataDownloadSettings(bool defaultValue)
        {
            GetBlocks = defaultValue;
            GetTrends = defaultValue;
            GetFreqBands = defaultValue;
            GetPQEvents = defaultValue;
            GetFrequencies = defaultValue;
            GetBilling = defaultValue;
            GetSegments = defaultValue;
            GetSynchroPhasors = defaultValue;
            GetSysLogEvents = defaultValue;
            GetConfigurations = defaultValue;
            GetMeterPoints = defaultValue;
            GetTelemetry = defaultValue;
            GetContWaves = defaultValue;
        }
        #endregion

        [DataMember]
        public bool GetBlocks { get; set; }
        [DataMember]
        public bool GetTrends { get; set; }
        [DataMember]
        public bool GetHarmonicsOnly { get; set; }
        /// <summary>
        /// This is a field, not a property. Within this class, only SetRetrievalSpeed assigns it,
        /// and only when it switches to the very fast level. The other levels leave it as it was.
        /// </summary>
        [DataMember]
        public bool DisableCompression;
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
        public bool GetSysLogEvents { get; set; }
        [DataMember]
        public bool GetConfigurations { get; set; }
        [DataMember]
        public bool GetMeterPoints { get; set; }
        [DataMember]
        public bool GetTelemetry { get; set; }
        /// <summary>
        /// When true, all four presets and SetRetrievalSpeed skip their assignments, so limits set
        /// by hand or halved stay in place. HalveRetrievalSpeed sets it.
        /// </summary>
        [DataMember]
        public bool ManualRetrievalSpeed { get; set; }
        [DataMember]
        public bool DisableHFTrends { get; set; }
        [DataMember]
        public bool IsBruteForceDownload { get; set; } //brute force search the SD card when no records for event exist
        //in the DB. May be time consuming.
        [DataMember]
        public bool DisableBlockDelay { get; set; }
        [DataMember]
        public bool GetFreqBands { get; set; }
        [DataMember]
        public bool GetContWaves { get; set; }
        /// <summary>
        /// This and the nine limits below it are all written together by each preset. They are 0
        /// until the first preset call.
        /// </summary>
        [DataMember]
        public int MaxBlockRowsOnLoad;
        [DataMember]
        public int MaxTrendRowsOnLoad;
        [DataMember]
        public int MaxFrequencyRowsOnLoad;
        [DataMember]
        public int MaxPhasorRowsOnLoad;
        [DataMember]
        public int MaxTelemetryRowsOnLoad;
        [DataMember]
        public int MaxPQEventsRowsOnLoad;
        [DataMember]
        public int MaxSysLogEventsRowsOnLoad;
        [DataMember]
        public int MaxBillingRowsOnLoad;
        [DataMember]
        public int MaxFreqBandRowsOnLoad;
        [DataMember]
        public int MaxContWaveRowsOnLoad;

        //the following methods set the retrieval speed and return a corresponding integer setting
        //so the Main form can track the retrieval speed selected.
        public int SetSlowRetrieval()
        {
            // The level code below is returned even when manual mode skips the assignments, so the
            // caller's recorded level can differ from the limits actually in force.
            if (!ManualRetrievalSpeed)
            {
                MaxBlockRowsOnLoad = Constants.DownloadSettings.MaxBlocksSlow;
                MaxContWaveRowsOnLoad = Constants.DownloadSettings.MaxContWavesSlow;
                MaxTrendRowsOnLoad = Constants.DownloadSettings.MaxTrendSlow;
                MaxFreqBandRowsOnLoad = Constants.DownloadSettings.MaxFreqBandSlow;
                MaxFrequencyRowsOnLoad = Constants.DownloadSettings.MaxFrequencySlow;
                MaxPhasorRowsOnLoad = Constants.DownloadSettings.MaxPhasorsSlow;
                MaxBillingRowsOnLoad = Constants.DownloadSettings.MaxBillingSlow;
                MaxTelemetryRowsOnLoad = Constants.DownloadSettings.MaxTelemetrySlow;
                MaxPQEventsRowsOnLoad = Constants.DownloadSettings.MaxPQEventsSlow;
                MaxSysLogEventsRowsOnLoad = Constants.DownloadSettings.MaxSysLogEventsSlow;
            }
            return 0;
        }

        public int SetMediumRetrieval()
        {
            if (!ManualRetrievalSpeed)
            {
                MaxBlockRowsOnLoad = Constants.DownloadSettings.MaxBlocksMedium;
                MaxContWaveRowsOnLoad = Constants.DownloadSettings.MaxContWavesMedium;
                MaxTrendRowsOnLoad = Constants.DownloadSettings.MaxTrendMedium;
                MaxFreqBandRowsOnLoad = Constants.DownloadSettings.MaxFreqBandMedium;
                MaxFrequencyRowsOnLoad = Constants.DownloadSettings.MaxFrequencyMedium;
                MaxBillingRowsOnLoad = Constants.DownloadSettings.MaxBillingMedium;
                MaxPhasorRowsOnLoad = Constants.DownloadSettings.MaxPhasorsMedium;
                MaxTelemetryRowsOnLoad = Constants.DownloadSettings.MaxTelemetryMedium;
                MaxPQEventsRowsOnLoad = Constants.DownloadSettings.MaxPQEventsMedium;
                MaxSysLogEventsRowsOnLoad = Constants.DownloadSettings.MaxSysLogEventsMedium;
            }
            return 1;
        }

        public int SetFastRetrieval()
        {
            if (!ManualRetrievalSpeed)
            {
                MaxBlockRowsOnLoad = Constants.DownloadSettings.MaxBlocksFast;
                MaxContWaveRowsOnLoad = Constants.DownloadSettings.MaxContWavesFast;
                MaxTrendRowsOnLoad = Constants.DownloadSettings.MaxTrendFast;
                MaxFreqBandRowsOnLoad = Constants.DownloadSettings.MaxFreqBandFast;
                MaxFrequencyRowsOnLoad = Constants.DownloadSettings.MaxFrequencyFast;
                MaxPhasorRowsOnLoad = Constants.DownloadSettings.MaxPhasorsFast;
                MaxBillingRowsOnLoad = Constants.DownloadSettings.MaxBillingFast;
                MaxTelemetryRowsOnLoad = Constants.DownloadSettings.MaxTelemetryFast;
                MaxPQEventsRowsOnLoad = Constants.DownloadSettings.MaxPQEventsFast;
                MaxSysLogEventsRowsOnLoad = Constants.DownloadSettings.MaxSysLogEventsFast;
            }
            return 2;
        }

        public int SetVeryFastRetrieval()
        {
            if (!ManualRetrievalSpeed)
            {
                MaxBlockRowsOnLoad = Constants.DownloadSettings.MaxBlocksVeryFast;
                MaxContWaveRowsOnLoad = Constants.DownloadSettings.MaxContWavesVeryFast;
                MaxTrendRowsOnLoad = Constants.DownloadSettings.MaxTrendVeryFast;
                MaxFrequencyRowsOnLoad = Constants.DownloadSettings.MaxFrequencyVeryFast;
                MaxFreqBandRowsOnLoad = Constants.DownloadSettings.MaxFreqBandVeryFast;
                MaxPhasorRowsOnLoad = Constants.DownloadSettings.MaxPhasorsVeryFast;
                MaxBillingRowsOnLoad = Constants.DownloadSettings.MaxBillingVeryFast;
                MaxTelemetryRowsOnLoad = Constants.DownloadSettings.MaxTelemetryVeryFast;
                MaxPQEventsRowsOnLoad = Constants.DownloadSettings.MaxPQEventsVeryFast;
                MaxSysLogEventsRowsOnLoad = Constants.DownloadSettings.MaxSysLogEventsVeryFast;
            }
            return 3;
        }

        /// <summary>
        /// Maps the measured speed to a level: above 100 gives 3, above 50 gives 2, above 30 gives
        /// 1, and anything else, including NaN, gives 0. Boundaries fall to the lower level, so
        /// exactly 50.0 gives 1. A preset runs only when the level changes. For example, speed 75
        /// with last level 3 applies Fast and returns 2, while speed 75 with last level 2 changes
        /// nothing and returns 2. In manual mode the passed level is returned unchanged.
        /// </summary>
        public int SetRetrievalSpeed(double currentTransferSpeed, int lastDownloadSpeedSetting, bool mayDisableCompression)
        {
            if (!ManualRetrievalSpeed)
            {
                if (currentTransferSpeed > 100.0)
                {
                    if (lastDownloadSpeedSetting != 3)
                    {
                        lastDownloadSpeedSetting = 3;
                        SetVeryFastRetrieval();
                        // Compression is switched on or off here only when first entering the very
                        // fast level.
                        DisableCompression = mayDisableCompression;
                    }
                }
                else if (currentTransferSpeed > 50.0)
                {
                    if (lastDownloadSpeedSetting != 2)
                    {
                        lastDownloadSpeedSetting = 2;
                        SetFastRetrieval();
                    }
                }
                else if (currentTransferSpeed > 30.0)
                {
                    if (lastDownloadSpeedSetting != 1)
                    {
                        lastDownloadSpeedSetting = 1;
                        SetMediumRetrieval();
                    }
                }
                else
                {
                    if (lastDownloadSpeedSetting != 0)
                    {
                        lastDownloadSpeedSetting = 0;
                        SetSlowRetrieval();
                    }
                }
            }

            return lastDownloadSpeedSetting;
        }

        public void HalveRetrievalSpeed()
        {
            // Manual mode is set first so that later preset or SetRetrievalSpeed calls cannot
            // restore the larger limits.
            ManualRetrievalSpeed = true;
            // Integer halving that stops at 1. For example, 7 becomes 3, then 1, then stays 1, and
            // a limit of 0 stays 0.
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
            if (MaxContWaveRowsOnLoad > 1)
                MaxContWaveRowsOnLoad /= 2;
        }

    }
}
