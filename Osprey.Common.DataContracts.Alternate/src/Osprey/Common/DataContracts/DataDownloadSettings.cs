using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Various settings used to control what is downloaded from a recorder.
    /// </summary>
    [DataContract, Serializable]
    public class DataDownloadSettings : DataContractBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether [get blocks].
        /// </summary>
        /// <value><c>true</c> if [get blocks]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetBlocks { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get trends].
        /// </summary>
        /// <value><c>true</c> if [get trends]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetTrends { get; set; }

        /// <summary>
        /// Indicates that only Harmonics should be downloaded
        /// </summary>
        [DataMember]
        public bool GetHarmonicsOnly { get; set; }

        /// <summary>
        /// Indicates that all Harmonic data should not be downloaded
        /// </summary>
        [DataMember]
        public bool DisableHarmonics { get; set; }

        /// <summary>
        /// Indicates that HF Trends should not be downloaded
        /// </summary>
        [DataMember]
        public bool DisableHFTrends { get; set; }

        /// <summary>
        /// Indicator that HD trends should be downloaded at all possible times
        /// </summary>
        [DataMember]
        public bool IsBruteForceDownload { get; set; }

        /// <summary>
        /// Disables a small block delay -- this may produce unexpected results
        /// for meters with an HD Console
        /// </summary>
        [DataMember]
        public bool DisableBlockDelay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get fast power quality events].
        /// </summary>
        /// <value><c>true</c> if [get fast power quality events]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetPQEvents { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get frequencies].
        /// </summary>
        /// <value><c>true</c> if [get frequencies]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetFrequencies { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get frequency bands].
        /// </summary>
        /// <value><c>true</c> if [get frequency bands]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetFreqBands { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get billing].
        /// </summary>
        /// <value><c>true</c> if [get billing]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetBilling { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get segments].
        /// </summary>
        /// <value><c>true</c> if [get segments]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetSegments { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get synchro phasors].
        /// </summary>
        /// <value><c>true</c> if [get synchro phasors]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetSynchroPhasors { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get system log events].
        /// </summary>
        /// <value><c>true</c> if [get system log events]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetSysLogEvents { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get configurations].
        /// </summary>
        /// <value><c>true</c> if [get configurations]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetConfigurations { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get meter points].
        /// </summary>
        /// <value><c>true</c> if [get meter points]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetMeterPoints { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get telemetry].
        /// </summary>
        /// <value><c>true</c> if [get telemetry]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetTelemetry { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [get continuous waves].
        /// </summary>
        /// <value><c>true</c> if [get continuous waves]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool GetContWaves { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the speed was user set, not the auto retrieval.
        /// </summary>
        [DataMember]
        public bool ManualRetrievalSpeed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the small signals should be downloaded.
        /// </summary>
        [DataMember]
        public bool GetSmallSignals { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user defined data should be downloaded.
        /// </summary>
        [DataMember]
        public bool GetUserDefined { get; set; }

        /// <summary>
        /// Plain fields rather than properties, still serialized through DataMember. The row limits
        /// start at 0 until a retrieval speed is set.
        /// </summary>
        [DataMember]
        public bool DisableCompression;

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

        [DataMember]
        public int MaxSmallSignalRowsOnLoad;

        [DataMember]
        public int MaxUserDefinedRowsOnLoad;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDownloadSettings"/> class.
        /// By default, everything is a false to make a simple connectivity check.
        /// </summary>
        public DataDownloadSettings()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDownloadSettings"/> class.
        /// </summary>
        /// <param name="defaultValue">if set to <c>true</c> default all values to true.</param>
        public DataDownloadSettings(bool defaultValue)
        {
            // Only the Get flags follow defaultValue. The Disable flags, the manual flag and every
            // row limit keep their type defaults (false and 0).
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
            GetSmallSignals = defaultValue;
            GetUserDefined = defaultValue;
        }

        /// <summary>
        /// Each Set...Retrieval method returns its own level number (slow 0 to very fast 3),
        /// matching the values SetRetrievalSpeed tracks. When ManualRetrievalSpeed is set, no limit
        /// is touched, but the number is still returned.
        /// </summary>
        public int SetSlowRetrieval()
        {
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
                MaxSmallSignalRowsOnLoad = Constants.DownloadSettings.MaxSmallSignalsSlow;
                MaxUserDefinedRowsOnLoad = Constants.DownloadSettings.MaxUserDefinedSlow;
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
                MaxSmallSignalRowsOnLoad = Constants.DownloadSettings.MaxSmallSignalsMedium;
                MaxUserDefinedRowsOnLoad = Constants.DownloadSettings.MaxUserDefinedMedium;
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
                MaxSmallSignalRowsOnLoad = Constants.DownloadSettings.MaxSmallSignalsFast;
                MaxUserDefinedRowsOnLoad = Constants.DownloadSettings.MaxUserDefinedFast;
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
                MaxSmallSignalRowsOnLoad = Constants.DownloadSettings.MaxSmallSignalsVeryFast;
                MaxUserDefinedRowsOnLoad = Constants.DownloadSettings.MaxUserDefinedVeryFast;
            }

            return 3;
        }

        /// <summary>
        /// Set the retrieval speed of this config dependent upon the download tranferspeed.
        /// </summary>
        /// <param name="currentTransferSpeed">The transfer speed.</param>
        /// <param name="lastDownloadSpeedSetting">The last download speed setting.</param>
        /// <param name="mayDisableCompression">if set to <c>true</c> [do not compress].</param>
        /// <returns></returns>
        public int SetRetrievalSpeed(double currentTransferSpeed, int lastDownloadSpeedSetting, bool mayDisableCompression)
        {
            // Under a manual speed nothing changes and the incoming level is returned as is.
            if (!ManualRetrievalSpeed)
            {
                if (currentTransferSpeed > 100)
                {
                    // Limits are only rewritten when the level changes, so repeated calls at the
                    // same speed leave any halved values alone.
                    if (lastDownloadSpeedSetting != 3)
                    {
                        lastDownloadSpeedSetting = 3;

                        SetVeryFastRetrieval();

                        // Compression can only be turned off at the very fast level. No other
                        // branch resets it, so it stays as set after the speed drops.
                        DisableCompression = mayDisableCompression;
                    }
                }
                else if (currentTransferSpeed > 50)
                {
                    if (lastDownloadSpeedSetting != 2)
                    {
                        lastDownloadSpeedSetting = 2;

                        SetFastRetrieval();
                    }
                }
                else if (currentTransferSpeed > 30)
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
            // Marking the speed manual stops later automatic calls from undoing the halving.
            ManualRetrievalSpeed = true;

            // Integer halving with a floor: a limit of 1 or less is never reduced, so a positive
            // limit never reaches zero. For example, 5 becomes 2, then 1, then stays 1.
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
            if (MaxContWaveRowsOnLoad > 1)
                MaxContWaveRowsOnLoad /= 2;
        }
    }
}
