using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.Reporting
{


    /// <summary>
    /// Raw data record 
    /// </summary>
    [Serializable]
    [DataContract]
    public class TenMinuteRow
    {
        /// <summary>
        /// Measurement date in UTC
        /// </summary>
        [DataMember]
        public DateTime MEASUREMENT_DATE_UTC { get; set; }

        /// <summary>
        /// Measurement date in logger's local time
        /// </summary>
        public DateTime MEASUREMENT_DATE_LOCAL => MEASUREMENT_DATE_UTC.ToLocalTime();

        /// <summary>
        /// Confidence flag (see data dictionary)
        /// </summary>
        [DataMember]
        public int IEC_CONF_FLAG { get; set; }

        /// <summary>
        /// V RMS for channel 1 (percentage of declared voltage)
        /// </summary>
        [DataMember]
        public decimal V_RMS_PCT_1 { get; set; }

        /// <summary>
        /// V RMS for channel 2 (percentage of declared voltage)
        /// </summary>
        [DataMember]
        public decimal V_RMS_PCT_2 { get; set; }

        /// <summary>
        /// V RMS for channel 3 (percentage of declared voltage)
        /// </summary>
        [DataMember]
        public decimal V_RMS_PCT_3 { get; set; }

        /// <summary>
        /// V RMS for channel 1
        /// </summary>
        [DataMember]
        public decimal V_RMS_1 { get; set; }

        /// <summary>
        /// V RMS for channel 2
        /// </summary>
        [DataMember]
        public decimal V_RMS_2 { get; set; }

        /// <summary>
        /// V RMS for channel 3
        /// </summary>
        [DataMember]
        public decimal V_RMS_3 { get; set; }

       
        /// <summary>
        /// V Unbalance
        /// </summary>
        [DataMember]
        public decimal V_UNBALANCE { get; set; }

        /// <summary>
        /// V THD for channel 1
        /// </summary>
        [DataMember]
        public decimal V_THD_1 { get; set; }

        /// <summary>
        /// V THD for channel 2
        /// </summary>
        [DataMember]
        public decimal V_THD_2 { get; set; }

        /// <summary>
        /// V THD for channel 3
        /// </summary>
        [DataMember]
        public decimal V_THD_3 { get; set; }

        /// <summary>
        /// Short term flicker for channel 1
        /// </summary>
        [DataMember]
        public decimal FLICKER_PST_1 { get; set; }
        /// <summary>
        /// Short term flicker for channel 2
        /// </summary>
        [DataMember]
        public decimal FLICKER_PST_2 { get; set; }
        /// <summary>
        /// Short term flicker for channel 3
        /// </summary>
        [DataMember]
        public decimal FLICKER_PST_3 { get; set; }

        /// <summary>
        /// Long term flicker for channel 1
        /// </summary>
        [DataMember]
        public decimal FLICKER_PLT_1 { get; set; }
        /// <summary>
        /// Long term flicker for channel 2
        /// </summary>
        [DataMember]
        public decimal FLICKER_PLT_2 { get; set; }
        /// <summary>
        /// Long term flicker for channel 3
        /// </summary>
        [DataMember]
        public decimal FLICKER_PLT_3 { get; set; }

        /// <summary>
        /// P total
        /// </summary>
        [DataMember]
        public decimal? P_TOTAL { get; set; }

        /// <summary>
        /// Q total
        /// </summary>
        [DataMember]
        public decimal? Q_TOTAL { get; set; }

        /// <summary>
        /// S total
        /// </summary>
        [DataMember]
        public decimal? S_TOTAL { get; set; }

        /// <summary>
        /// P factor total
        /// </summary>
        [DataMember]
        public decimal? P_FACTOR_TOTAL { get; set; }


        /// <summary>
        /// I Unbalance
        /// </summary>
        [DataMember]
        public decimal? I_UNBALANCE { get; set; }

        /// <summary>
        /// I Total harmonic distortion for channel 1
        /// </summary>
        [DataMember]
        public decimal I_THD_1 { get; set; }

        /// <summary>
        /// I Total harmonic distortion for channel 2
        /// </summary>
        [DataMember]
        public decimal I_THD_2 { get; set; }

        /// <summary>
        /// I Total harmonic distortion for channel 3
        /// </summary>
        [DataMember]
        public decimal I_THD_3 { get; set; }
    }

    /// <summary>
    /// Raw data record
    /// </summary>
    [Serializable]
    [DataContract]
    public class TenMinuteHarmonicRow
    {
        /// <summary>
        /// Measurement date in UTC
        /// </summary>
        [DataMember]
        public DateTime MEASUREMENT_DATE_UTC { get; set; }

        /// <summary>
        /// Measurement date in logger's local time
        /// </summary>
        public DateTime MEASUREMENT_DATE_LOCAL => MEASUREMENT_DATE_UTC.ToLocalTime();

        /// <summary>
        /// Confidence flag (see data dictionary)
        /// </summary>
        [DataMember]
        public int IEC_CONF_FLAG { get; set; }

        /// <summary>
        /// Harmonic number 
        /// </summary>
        [DataMember]
        public int HARM_NUMBER { get; set; }

        /// <summary>
        /// Harmonic in channel 1 in % if fundamental
        /// </summary>
        [DataMember]
        public decimal V_HARM_PCT_FUND_1 { get; set; }

        /// <summary>
        /// Harmonic in channel 2 in % if fundamental
        /// </summary>
        [DataMember]
        public decimal V_HARM_PCT_FUND_2 { get; set; }

        /// <summary>
        /// Harmonic in channel 3 in % if fundamental
        /// </summary>
        [DataMember]
        public decimal V_HARM_PCT_FUND_3 { get; set; }

    }

    /// <summary>
    /// Assessment for each harmonic number
    /// </summary>
    [Serializable]
    [DataContract]
    public class VoltageHarmonicAssessment
    {
        /// <summary>
        /// Harmonic number (2 - 51)
        /// </summary>
        [DataMember]
        public int HarmonicNumber { get; set; }

        /// <summary>
        /// Maximum value aggregated from 10 minute data
        /// </summary>
        [DataMember]
        public decimal VHARM_MAX { get; set; }

        /// <summary>
        /// 99 percentile aggregated from 10 minute data
        /// </summary>
        [DataMember]
        public decimal VHARM_99 { get; set; }

        /// <summary>
        /// 95 percentile aggregated from 10 minute data
        /// </summary>
        [DataMember]
        public decimal VHARM_95 { get; set; }

        /// <summary>
        /// Average aggregated from 10 minute data
        /// </summary>
        [DataMember]
        public decimal VHARM_AVG { get; set; }


        /// <summary>
        /// Channel number
        /// </summary>
        [DataMember]
        public int ChannelNumber { get; set; }
    }


    /// <summary>
    /// Assessment values represents all statistic validation values calculations 
    /// </summary>
    [Serializable]
    [DataContract]
    public class ReportAssessment
    {
        /// <summary>
        /// Maximum of daily maximums
        /// </summary>
        [DataMember]
        public decimal VRMS_V_MAX { get; set; }

        /// <summary>
        /// 99% of 10-min-averages
        /// </summary>
        [DataMember]
        public decimal VRMS_99 { get; set; }
        /// <summary>
        /// 95% of 10-min averages
        /// </summary>
        [DataMember]
        public decimal VRMS_95 { get; set; }
        /// <summary>
        /// 5 % of 10-min-averages
        /// </summary>
        [DataMember]
        public decimal VRMS_05 { get; set; }
        /// <summary>
        /// 1 % of 10-min averages
        /// </summary>
        [DataMember]
        public decimal VRMS_01 { get; set; }
        /// <summary>
        /// Max of weekly averages
        /// </summary>
        [DataMember]
        public decimal VRMS_MAX { get; set; }
        /// <summary>
        /// average of weekly averages
        /// </summary>
        [DataMember]
        public decimal VRMS_AVG { get; set; }
        /// <summary>
        /// min of weekly averages
        /// </summary>
        [DataMember]
        public decimal VRMS_MIN { get; set; }

        /// <summary>
        /// Max of 10 minute voltage unbalance measurements
        /// </summary>
        [DataMember]
        public decimal VUNBALANCE_MAX { get; set; }
        /// <summary>
        /// Average of 10 minute voltage unbalance measurements
        /// </summary>
        [DataMember]
        public decimal VUNBALANCE_AVG { get; set; }

        /// <summary>
        /// 99 percentile value of 10 minute voltage unbalance
        /// </summary>
        [DataMember]
        public decimal VUNBALANCE_99 { get; set; }
        /// <summary>
        /// 95 percentile value of 10 minute voltage unbalance
        /// </summary>
        [DataMember]
        public decimal VUNBALANCE_95 { get; set; }

        /// <summary>
        /// Max value of 10 minute THD voltage value
        /// </summary>
        [DataMember]
        public decimal VTHD_MAX { get; set; }
        /// <summary>
        /// Average of 10 minute THD voltage value
        /// </summary>
        [DataMember]
        public decimal VTHD_AVG { get; set; }

        /// <summary>
        /// 99 percentile of 10 minute THD voltage value
        /// </summary>
        [DataMember]
        public decimal VTHD_99 { get; set; }
        /// <summary>
        /// 95 percentile of 10 minute THD voltage value
        /// </summary>
        [DataMember]
        public decimal VTHD_95 { get; set; }


        /// <summary>
        /// Max value of 10 minute flicker PLT values
        /// </summary>
        [DataMember]
        public decimal VFLICKERPLT_MAX { get; set; }
        /// <summary>
        /// Average of 10 minute flicker PLT values
        /// </summary>
        [DataMember]
        public decimal VFLICKERPLT_AVG { get; set; }
        /// <summary>
        /// 99% of 10 minutes PLT values
        /// </summary>
        [DataMember]
        public decimal VFLICKERPLT_99 { get; set; }
        /// <summary>
        /// 95% of 10 minutes PLT values
        /// </summary>
        [DataMember]
        public decimal VFLICKERPLT_95 { get; set; }

        /// <summary>
        /// Harmonics
        /// </summary>
        [DataMember]
        public IList<VoltageHarmonicAssessment> VHARM { get; set; }

        /// <summary>
        /// Percentage of 10 minute values in the range 90%-110%
        /// </summary>
        public decimal VRMS_90_110 { get; set; }
        /// <summary>
        /// Percentage of 10 minute values in the range 85%-110%
        /// </summary>
        public decimal VRMS_85_110 { get; set; }
        /// <summary>
        /// Percentage of 10 minute values in the range 85%-115%. Like the two range properties
        /// above, it has no DataMember attribute, so DataContractSerializer does not carry it
        /// across the wire.
        /// </summary>
        public decimal VRMS_85_115 { get; set; }
    }

    /// <summary>
    /// Data availability assessment values
    /// </summary>
    [Serializable]
    [DataContract]
    public class DataAvailabilityAssessment
    {
        /// <summary>
        /// Number of expected records
        /// </summary>
        [DataMember]
        public double ExpectedRecords { get; set; }

        /// <summary>
        /// Number of valid records
        /// </summary>
        [DataMember]
        public double ValidRecords { get; set; }

        /// <summary>
        /// Number of flagged records (only algorithm, not events)
        /// </summary>
        [DataMember]
        public double FlaggedRecords { get; set; }

        /// <summary>
        /// Number of missing records
        /// </summary>
        [DataMember]
        public double MissingRecords { get; set; }

        /// <summary>
        /// Percentage of valid records
        /// </summary>
        [DataMember]
        public double PercentageValid { get; set; }

        /// <summary>
        /// Percentage of flagged records
        /// </summary>
        [DataMember]
        public double PercentageFlagged { get; set; }

        /// <summary>
        /// Percentage of missing records
        /// </summary>
        [DataMember]
        public double PercentageMissing { get; set; }
    }

    /// <summary>
    /// Instrument changed row information
    /// </summary>
    [Serializable]
    [DataContract]
    public class InstrumentChangedRow
    {
        /// <summary>
        /// Old serial number
        /// </summary>
        [DataMember]
        public string OldSerialNumber { get; set; }
        /// <summary>
        /// New serial number
        /// </summary>
        [DataMember]
        public string NewSerialNumber { get; set; }
        /// <summary>
        /// Date info
        /// </summary>
        [DataMember]
        public DateTime ChangedDate { get; set; }
    }

    /// <summary>
    /// Declared voltage changed row information
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeclaredVoltageChangedRow
    {
        /// <summary>
        /// Old declared voltage
        /// </summary>
        [DataMember]
        public double OldDeclaredVoltage { get; set; }
        /// <summary>
        /// New declared voltage
        /// </summary>
        [DataMember]
        public double NewDeclaredVoltage { get; set; }
        /// <summary>
        /// Date info
        /// </summary>
        [DataMember]
        public DateTime ChangedDate { get; set; }
    }

    /// <summary>
    /// 7-day assessment contract
    /// </summary>
    [Serializable]
    [DataContract]
    public class SevenDayAssessment
    {
        /// <summary>
        /// Assessment date
        /// </summary>
        [DataMember]
        public DateTime AssessmentDateUtc { get; set; }

        /// <summary>
        /// Assessment date in local time of datalogger
        /// </summary>
        public DateTime AssessmentDateLocal => AssessmentDateUtc.ToLocalTime();

        /// <summary>
        /// 99% of 10-min-averages
        /// </summary>
        [DataMember]
        public decimal VRMS_99 { get; set; }
        /// <summary>
        /// 95% of 10-min averages
        /// </summary>
        [DataMember]
        public decimal VRMS_95 { get; set; }
        /// <summary>
        /// 5 % of 10-min-averages
        /// </summary>
        [DataMember]
        public decimal VRMS_05 { get; set; }
        /// <summary>
        /// 1 % of 10-min averages
        /// </summary>
        [DataMember]
        public decimal VRMS_01 { get; set; }
        /// <summary>
        /// Max voltage rms of all channels
        /// </summary>
        [DataMember]
        public decimal VRMS_MAX { get; set; }
        /// <summary>
        /// Average of 10 min voltage rms of all channels
        /// </summary>
        [DataMember]
        public decimal VRMS_AVG { get; set; }
        /// <summary>
        /// Minimum of 10 min voltage rms of all channel
        /// </summary>
        [DataMember]
        public decimal VRMS_MIN { get; set; }
        /// <summary>
        /// Maximum of  target voltage
        /// </summary>
        [DataMember]
        public decimal VRMS_VMAX { get; set; }

        /// <summary>
        /// Max of 10 minute voltage unbalance measurements
        /// </summary>
        [DataMember]
        public decimal VUNBALANCE_MAX { get; set; }
        /// <summary>
        /// Average of 10 minute voltage unbalance measurements
        /// </summary>
        [DataMember]
        public decimal VUNBALANCE_AVG { get; set; }

        /// <summary>
        /// 99 percentile value of 10 minute voltage unbalance
        /// </summary>
        [DataMember]
        public decimal VUNBALANCE_99 { get; set; }
        /// <summary>
        /// 95 percentile value of 10 minute voltage unbalance
        /// </summary>
        [DataMember]
        public decimal VUNBALANCE_95 { get; set; }

        /// <summary>
        /// Max value of 10 minute THD voltage value
        /// </summary>
        [DataMember]
        public decimal VTHD_MAX { get; set; }
        /// <summary>
        /// Average of 10 minute THD voltage value
        /// </summary>
        [DataMember]
        public decimal VTHD_AVG { get; set; }

        /// <summary>
        /// 99 percentile of 10 minute THD voltage value
        /// </summary>
        [DataMember]
        public decimal VTHD_99 { get; set; }
        /// <summary>
        /// 95 percentile of 10 minute THD voltage value
        /// </summary>
        [DataMember]
        public decimal VTHD_95 { get; set; }

       
        /// <summary>
        /// Max value of 10 minute flicker PLT values
        /// </summary>
        [DataMember]
        public decimal VFLICKERPLT_MAX { get; set; }
        /// <summary>
        /// Average of 10 minute flicker PLT values
        /// </summary>
        [DataMember]
        public decimal VFLICKERPLT_AVG { get; set; }
        /// <summary>
        /// 99% of 10 minutes PLT values
        /// </summary>
        [DataMember]
        public decimal VFLICKERPLT_99 { get; set; }
        /// <summary>
        /// 95% of 10 minutes PLT values
        /// </summary>
        [DataMember]
        public decimal VFLICKERPLT_95 { get; set; }

        /// <summary>
        /// Harmonics
        /// </summary>
        [DataMember]
        public IList<VoltageHarmonicAssessment> VHARM { get; set; }

        /// <summary>
        /// Missing data availability percentage for every day from 1-st block to last block (value 10-min)
        /// </summary>
        [DataMember]
        public decimal MissingDataAvailability { get; set; }


        /// <summary>
        /// Percentage of 10 minute values of first voltage channel in the range 90%-110%
        /// </summary>
        public decimal VRMS1_PCT_BETWEEN_90_110 { get; set; }
        /// <summary>
        /// Percentage of 10 minute values of second voltage channel in the range 90%-110%
        /// </summary>
        public decimal VRMS2_PCT_BETWEEN_90_110 { get; set; }
        /// <summary>
        /// Percentage of 10 minute values of third voltage channel in the range 90%-110%
        /// </summary>
        public decimal VRMS3_PCT_BETWEEN_90_110 { get; set; }

        /// <summary>
        /// Percentage of 10 minute values of first voltage channel in the range 85%-110%
        /// </summary>
        public decimal VRMS1_PCT_BETWEEN_85_110 { get; set; }
        /// <summary>
        /// Percentage of 10 minute values of second voltage channel in the range 85%-110%
        /// </summary>
        public decimal VRMS2_PCT_BETWEEN_85_110 { get; set; }
        /// <summary>
        /// Percentage of 10 minute values of third voltage channel in the range 85%-110%
        /// </summary>
        public decimal VRMS3_PCT_BETWEEN_85_110 { get; set; }

        /// <summary>
        /// Percentage of 10 minute values of first voltage channel in the range 85%-115%
        /// </summary>
        public decimal VRMS1_PCT_BETWEEN_85_115 { get; set; }
        /// <summary>
        /// Percentage of 10 minute values of second voltage channel in the range 85%-115%
        /// </summary>
        public decimal VRMS2_PCT_BETWEEN_85_115 { get; set; }
        /// <summary>
        /// Percentage of 10 minute values of third voltage channel in the range 85%-115%
        /// </summary>
        public decimal VRMS3_PCT_BETWEEN_85_115 { get; set; }
    }
}
