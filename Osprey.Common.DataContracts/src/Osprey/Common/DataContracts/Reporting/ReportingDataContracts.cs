using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.Reporting
{
    /// <summary>
    /// Contract to hold report metering config
    /// </summary>
    [Serializable]
    [DataContract]
    public class ReportMeteringConfig
    {
        /// <summary>
        /// Metering config key
        /// </summary>
        [DataMember]
        public string MeteringConfigKey { get; set; }

        /// <summary>
        /// Declared volatage
        /// </summary>
        [DataMember]
        public float DeclaredVoltage { get; set; }

        /// <summary>
        /// First date available in UTC
        /// </summary>
        [DataMember]
        public DateTime FirstDateUtc { get; set; }

        /// <summary>
        /// First date available in local time of sensor
        /// </summary>
        public DateTime FirstDateLocal => FirstDateUtc.ToLocalTime();

        /// <summary>
        /// Last date available in UTC
        /// </summary>
        [DataMember]
        public DateTime LastDateUtc { get; set; }

        /// <summary>
        /// Last date available in the local time of sensor
        /// </summary>
        public DateTime LastDateLocal => LastDateUtc.ToLocalTime();

        /// <summary>
        /// Flag to mark if configuration for current is available
        /// </summary>
        [DataMember]
        public bool HasCurrent { get; set; }
    }

    /// <summary>
    /// Contract to hold report result
    /// </summary>
    [DataContract]
    public class ReportResult
    {
        /// <summary>
        /// Flag to mark of site has no event data in selected period
        /// </summary>
        [DataMember]
        public bool NoData { get; set; }

        /// <summary>
        /// Flag if site has no sufficient data (site data is less than 60 hours)
        /// </summary>
        [DataMember]
        public bool NotEnoughData { get; set; }

        /// <summary>
        /// PDF report name
        /// </summary>
        [DataMember]
        public string PDF_FileName { get; set; }

        /// <summary>
        /// PDF file stream
        /// </summary>
        [DataMember]
        public byte[] PDF { get; set; }

        /// <summary>
        /// DOCX report name
        /// </summary>
        [DataMember]
        public string DOCX_FileName { get; set; }

        /// <summary>
        /// DOCX file stream
        /// </summary>
        [DataMember]
        public byte[] DOCX { get; set; }

        /// <summary>
        /// Error has occured befor or during report creation
        /// </summary>
        [DataMember]
        public bool HasError { get; set; }
    }

    /// <summary>
    /// Data contract to hold report's classified event
    /// </summary>
    [Serializable]
    [DataContract]
    public class ReportClassifiedEvent
    {
        /// <summary>
        /// Measured date in UTC
        /// </summary>
        [DataMember]
        public DateTime MeasuredDateUtc { get; set; }

        /// <summary>
        /// Measured date in local time of datalogger
        /// </summary>
        public DateTime MeasuredDateLocal => MeasuredDateUtc.ToLocalTime();

        /// <summary>
        /// Start date in UTC (is MeasuredDate if no duration is available)
        /// </summary>
        public DateTime StartDateUtc => Duration == null ? MeasuredDateUtc : MeasuredDateUtc.AddTicks(10L * (long) (-Duration.Value * 1000000));

        /// <summary>
        /// Start date in local time of datalogger
        /// </summary>
        public DateTime StartDateLocal => StartDateUtc.ToLocalTime();

        /// <summary>
        /// Day of week number (0-monday, 1-tuesday, 2-wednesday, 3-thurssday, 4-friday, 5-saturday, 6-sunday)
        /// </summary>
        [DataMember]
        public int DayofWeek { get; set; }

        /// <summary>
        /// Hour of day (0-23)
        /// </summary>
        [DataMember]
        public int HourofDay { get; set; }

        /// <summary>
        /// Duration of event
        /// </summary>
        [DataMember]
        public decimal? Duration { get; set; }

        /// <summary>
        /// Threshold that is exceeded
        /// </summary>
        [DataMember]
        public decimal ThresholdExceeded { get; set; }

        /// <summary>
        /// Residual voltage of event
        /// </summary>
        [DataMember]
        public decimal? ResidualVoltage { get; set; }

        /// <summary>
        /// EQL-N classification code (like I_A4_B3...)
        /// </summary>
        [DataMember]
        public string EventClassCode { get; set; }

        /// <summary>
        /// EQL-N classification name
        /// </summary>
        [DataMember]
        public string EventClassName { get; set; }

        /// <summary>
        /// EQL-N event classification description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Event type id
        /// </summary>
        [DataMember]
        public int EventTypeID { get; set; }

        /// <summary>
        /// DIP Channel 1 (Phase A, True means yes, otherwise false)
        /// </summary>
        [DataMember]
        public bool DipChannel1 { get; set; }

        /// <summary>
        /// DIP Channel 2 (Phase B)
        /// </summary>
        [DataMember]
        public bool DipChannel2 { get; set; }

        /// <summary>
        /// DIP Channel 3 (Phase C)
        /// </summary>
        [DataMember]
        public bool DipChannel3 { get; set; }


        /// <summary>
        /// Monitoring group name
        /// </summary>
        [DataMember]
        public string MonitorGroupName { get; set; }
    }
}
