/*
 * Defines the data contracts for report generation: a ReportCriteria request, a ReportResult reply
 * holding PDF and DOCX bytes with their file names and status flags, and AssessmentReportData,
 * which gathers assessment summaries, ten-minute and consumption rows, classified events, metering
 * configurations, change histories and site details into one object. Only members marked
 * [DataMember] pass through the data contract serializer. The unmarked percentage fields,
 * MeterTypeIds and the computed *Local dates exist only on the side that sets or reads them. Each
 * *Local property runs ToLocalTime on its UTC counterpart at every read, so it follows the time
 * zone of the machine doing the reading.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Windows;

namespace Osprey.Common.DataContracts.Reporting
{
    #region IReportService.cs

    /// <summary>
    /// One entry in the declared-voltage change history. Here [Serializable] binds to the empty
    /// attribute of that name in Osprey.Common.DataContracts, which the enclosing namespace reaches
    /// before the System import, so serialization is governed by [DataContract] and [DataMember]
    /// alone.
    /// </summary>
    [Serializable] [DataContract] public class DeclaredVoltageChangedRow
    {
        [DataMember] public double OldDeclaredVoltage { get; set; }
        [DataMember] public double NewDeclaredVoltage { get; set; }
        [DataMember] public DateTime ChangedDate { get; set; }
    }

    /// <summary>
    /// Records an instrument swap as the old and new serial numbers plus the date, listed in
    /// AssessmentReportData.InstrumentChangedRows.
    /// </summary>
    [Serializable] [DataContract] public class InstrumentChangedRow
    {
        [DataMember] public string OldSerialNumber { get; set; }
        [DataMember] public string NewSerialNumber { get; set; }
        [DataMember] public DateTime ChangedDate { get; set; }
    }

    /// <summary>
    /// Request side of report generation. Nothing here checks that DateFrom is not after DateTo,
    /// and the type does not fix whether the two dates are UTC or local.
    /// </summary>
    [DataContract] public class ReportCriteria
    {
        [DataMember] public MeterPoint MeterPoint { get; set; }
        [DataMember] public ClassificationStandardType ClassificationStandardType { get; set; }
        [DataMember] public ReportType ReportType { get; set; }
        [DataMember] public DateTime DateFrom { get; set; }
        [DataMember] public DateTime DateTo { get; set; }
        /// <summary>
        /// Sent with the request; ReportResult has separate DOCX and DOCX_FileName members for
        /// returning such a rendering.
        /// </summary>
        [DataMember] public bool RenderDOCX { get; set; }
    }

    /// <summary>
    /// Reply to a ReportCriteria. NoData, NotEnoughData and HasError are independent booleans
    /// rather than one status, so a caller has to test each one. Each byte array stays null unless
    /// it is set.
    /// </summary>
    [DataContract] public class ReportResult
    {
        [DataMember] public bool NoData { get; set; }
        [DataMember] public bool NotEnoughData { get; set; }
        [DataMember] public string PDF_FileName { get; set; }
        [DataMember] public byte[] PDF { get; set; }
        [DataMember] public string DOCX_FileName { get; set; }
        [DataMember] public byte[] DOCX { get; set; }
        [DataMember] public bool HasError { get; set; }
    }

    /// <summary>
    /// Compare report types by Id. The class defines no equality of its own, so two instances with
    /// equal fields are still unequal references.
    /// </summary>
    [DataContract] public class ReportType
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }
    }

    [Serializable] [DataContract] public class SiteInformation
    {
        [DataMember] public string SerialNumber { get; set; }
        [DataMember] public double DeclaredVoltage { get; set; }
        [DataMember] public double VoltageLevel { get; set; }
        [DataMember] public DateTime MeasurementDateUTC { get; set; }
        [DataMember] public MeterPointTopologyEnum Topology { get; set; }
        /// <summary>
        /// Carries no [DataMember], so the data contract serializer skips this list and it arrives
        /// null after deserialization.
        /// </summary>
        public List<int> MeterTypeIds { get; set; }
    }

    #endregion
    #region IDocumentService.cs

    /// <summary>
    /// Single container for everything one assessment report needs; any list left unset is null,
    /// not empty.
    /// </summary>
    [Serializable] [DataContract] public class AssessmentReportData
    {
        [DataMember] public IList<SevenDayAssessment> SevenDayAssessments { get; set; }
        [DataMember] public IList<TenMinuteRow> TenMinuteRows { get; set; }
        [DataMember] public IList<TenMinuteHarmonicRow> TenMinuteHarmonicRows { get; set; }
        [DataMember] public IList<ConsumptionRow> ConsumptionRows { get; set; }
        [DataMember] public ReportAssessment ReportAssessment { get; set; }
        [DataMember] public ConsumptionSummary ConsumptionSummary { get; set; }
        [DataMember] public IList<AssessmentResult> AssessmentResults { get; set; }
        [DataMember] public DataAvailabilityAssessment DataAvailabilityAssessment { get; set; }
        [DataMember] public IList<ReportClassifiedEvent> ClassifiedEvents { get; set; }
        [DataMember] public IList<ReportMeteringConfig> MeteringConfigs { get; set; }
        [DataMember] public IList<DeclaredVoltageChangedRow> DeclaredVoltageChangedRows { get; set; }
        [DataMember] public IList<InstrumentChangedRow> InstrumentChangedRows { get; set; }
        [DataMember] public SiteInformation SiteInfo { get; set; }
    }

    [Serializable] [DataContract] public class AssessmentResult
    {
        [DataMember] public string ParameterName { get; set; }
        [DataMember] public string CriteriaDescription { get; set; }
        /// <summary>
        /// Criterion and assessed value are decimals, while Result holds the outcome as text; this
        /// type does not derive Result from the two numbers.
        /// </summary>
        [DataMember] public decimal CriteriaValue { get; set; }
        [DataMember] public decimal AssessedValue { get; set; }
        [DataMember] public string Result { get; set; }
        [DataMember] public decimal V1 { get; set; }
        [DataMember] public decimal V2 { get; set; }
        [DataMember] public decimal V3 { get; set; }
        [DataMember] public int ChannelNumber { get; set; }
    }

    [Serializable] [DataContract] public class ConsumptionRow
    {
        [DataMember] public DateTime MEASUREMENT_DATE_UTC { get; set; }
        /// <summary>
        /// ToLocalTime treats a value whose Kind is Unspecified as UTC and returns a Local value
        /// unchanged, so MEASUREMENT_DATE_UTC must hold UTC times for this to be right.
        /// </summary>
        public DateTime MEASUREMENT_DATE_LOCAL { get { return MEASUREMENT_DATE_UTC.ToLocalTime(); } }
        [DataMember] public int IEC_CONF_FLAG { get; set; }
        /// <summary>
        /// These readings are nullable, unlike the date and flag, so a row can lack any of them and
        /// consumers must handle null.
        /// </summary>
        [DataMember] public decimal? P_TOTAL { get; set; }
        [DataMember] public decimal? Q_TOTAL { get; set; }
        [DataMember] public decimal? S_TOTAL { get; set; }
        [DataMember] public decimal? P_FACTOR_TOTAL { get; set; }
        [DataMember] public decimal? I_UNBALANCE { get; set; }
    }

    [Serializable] [DataContract] public class ConsumptionSummary
    {
        [DataMember] public decimal TotalApparantEnergy { get; set; }
        [DataMember] public decimal TotalActiveEnergy { get; set; }
        [DataMember] public decimal AverageReactivePower { get; set; }
        [DataMember] public decimal AverageActivePower { get; set; }
        [DataMember] public decimal AverageApparantPower { get; set; }
        [DataMember] public decimal AveragePF { get; set; }
        [DataMember] public decimal AverageIUnbalance { get; set; }
        [DataMember] public DateTime MaxDemandDateUtc { get; set; }
        /// <summary>
        /// Not serialized: it has only a getter and no [DataMember], and it is recomputed from
        /// MaxDemandDateUtc on each read.
        /// </summary>
        public DateTime MaxDemandDateLocal { get { return MaxDemandDateUtc.ToLocalTime(); } }
        [DataMember] public decimal MaxDemandP { get; set; }
        [DataMember] public decimal MaxDemandQ { get; set; }
        [DataMember] public decimal MaxDemandS { get; set; }
        [DataMember] public decimal MaxDemandPF { get; set; }
        [DataMember] public decimal MaxDemandIUnbalance { get; set; }
    }

    [Serializable] [DataContract] public class DataAvailabilityAssessment
    {
        /// <summary>
        /// Counts and percentages are all doubles and are set independently; nothing here keeps the
        /// percentages consistent with the counts.
        /// </summary>
        [DataMember] public double ExpectedRecords { get; set; }
        [DataMember] public double ValidRecords { get; set; }
        [DataMember] public double FlaggedRecords { get; set; }
        [DataMember] public double MissingRecords { get; set; }
        [DataMember] public double PercentageValid { get; set; }
        [DataMember] public double PercentageFlagged { get; set; }
        [DataMember] public double PercentageMissing { get; set; }
    }

    [Serializable] [DataContract] public class ReportAssessment
    {
        [DataMember] public decimal VRMS_V_MAX { get; set; }
        [DataMember] public decimal VRMS_99 { get; set; }
        [DataMember] public decimal VRMS_95 { get; set; }
        [DataMember] public decimal VRMS_05 { get; set; }
        [DataMember] public decimal VRMS_01 { get; set; }
        [DataMember] public decimal VRMS_MAX { get; set; }
        [DataMember] public decimal VRMS_AVG { get; set; }
        [DataMember] public decimal VRMS_MIN { get; set; }
        [DataMember] public decimal VUNBALANCE_MAX { get; set; }
        [DataMember] public decimal VUNBALANCE_AVG { get; set; }
        [DataMember] public decimal VUNBALANCE_99 { get; set; }
        [DataMember] public decimal VUNBALANCE_95 { get; set; }
        [DataMember] public decimal VTHD_MAX { get; set; }
        [DataMember] public decimal VTHD_AVG { get; set; }
        [DataMember] public decimal VTHD_99 { get; set; }
        [DataMember] public decimal VTHD_95 { get; set; }
        [DataMember] public decimal VFLICKERPLT_MAX { get; set; }
        [DataMember] public decimal VFLICKERPLT_AVG { get; set; }
        [DataMember] public decimal VFLICKERPLT_99 { get; set; }
        [DataMember] public decimal VFLICKERPLT_95 { get; set; }
        [DataMember] public IList<VoltageHarmonicAssessment> VHARM { get; set; }
        /// <summary>
        /// These three values lack [DataMember], so they are lost when the object crosses a data
        /// contract boundary.
        /// </summary>
        public decimal VRMS_90_110 { get; set; }
        public decimal VRMS_85_110 { get; set; }
        public decimal VRMS_85_115 { get; set; }
    }

    [Serializable] [DataContract] public class ReportClassifiedEvent
    {
        [DataMember] public DateTime MeasuredDateUtc { get; set; }
        public DateTime MeasuredDateLocal { get { return MeasuredDateUtc.ToLocalTime(); } }
        /// <summary>
        /// Start is the measured time minus Duration, taken as seconds: the value is scaled to
        /// whole microseconds, truncated by the long cast, and then converted at 10 ticks per
        /// microsecond. For example, Duration 0.5 gives -500000 µs, which is -5,000,000 ticks, so a
        /// MeasuredDateUtc of 12:00:00.000 yields 11:59:59.500. A null Duration makes the start
        /// equal the measured time.
        /// </summary>
        public DateTime StartDateUtc { get { return Duration == null ? MeasuredDateUtc : MeasuredDateUtc.AddTicks(10 * (long)(-Duration.Value * 1000 * 1000)); } }
        public DateTime StartDateLocal { get { return StartDateUtc.ToLocalTime(); } }
        /// <summary>
        /// Stored as given; these are not derived from MeasuredDateUtc in this class.
        /// </summary>
        [DataMember] public int DayofWeek { get; set; }
        [DataMember] public int HourofDay { get; set; }
        [DataMember] public decimal? Duration { get; set; }
        [DataMember] public decimal ThresholdExceeded { get; set; }
        [DataMember] public decimal? ResidualVoltage { get; set; }
        [DataMember] public string EventClassCode { get; set; }
        [DataMember] public string EventClassName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public int EventTypeID { get; set; }
        [DataMember] public bool DipChannel1 { get; set; }
        [DataMember] public bool DipChannel2 { get; set; }
        [DataMember] public bool DipChannel3 { get; set; }
        [DataMember] public string MonitorGroupName { get; set; }
    }

    [Serializable] [DataContract] public class ReportMeteringConfig
    {
        [DataMember] public string MeteringConfigKey { get; set; }
        /// <summary>
        /// Declared voltage is a float here but a double in SiteInformation and
        /// DeclaredVoltageChangedRow, so copying between them can lose precision.
        /// </summary>
        [DataMember] public float DeclaredVoltage { get; set; }
        [DataMember] public DateTime FirstDateUtc { get; set; }
        public DateTime FirstDateLocal { get { return FirstDateUtc.ToLocalTime(); } }
        [DataMember] public DateTime LastDateUtc { get; set; }
        public DateTime LastDateLocal { get { return LastDateUtc.ToLocalTime(); } }
        [DataMember] public int CurrentSensorType { get; set; }        
    }

    [Serializable] [DataContract] public class SevenDayAssessment
    {
        [DataMember] public DateTime AssessmentDateUtc { get; set; }
        public DateTime AssessmentDateLocal { get { return AssessmentDateUtc.ToLocalTime(); } }
        [DataMember] public decimal VRMS_99 { get; set; }
        [DataMember] public decimal VRMS_95 { get; set; }
        [DataMember] public decimal VRMS_05 { get; set; }
        [DataMember] public decimal VRMS_01 { get; set; }
        [DataMember] public decimal VRMS_MAX { get; set; }
        [DataMember] public decimal VRMS_AVG { get; set; }
        [DataMember] public decimal VRMS_MIN { get; set; }
        /// <summary>
        /// Data member names default to property names, so this VRMS_VMAX and ReportAssessment's
        /// VRMS_V_MAX are distinct serialized elements. Renaming either one changes the wire
        /// contract.
        /// </summary>
        [DataMember] public decimal VRMS_VMAX { get; set; }
        [DataMember] public decimal VUNBALANCE_MAX { get; set; }
        [DataMember] public decimal VUNBALANCE_AVG { get; set; }
        [DataMember] public decimal VUNBALANCE_99 { get; set; }
        [DataMember] public decimal VUNBALANCE_95 { get; set; }
        [DataMember] public decimal VTHD_MAX { get; set; }
        [DataMember] public decimal VTHD_AVG { get; set; }
        [DataMember] public decimal VTHD_99 { get; set; }
        [DataMember] public decimal VTHD_95 { get; set; }
        [DataMember] public decimal VFLICKERPLT_MAX { get; set; }
        [DataMember] public decimal VFLICKERPLT_AVG { get; set; }
        [DataMember] public decimal VFLICKERPLT_99 { get; set; }
        [DataMember] public decimal VFLICKERPLT_95 { get; set; }
        [DataMember] public IList<VoltageHarmonicAssessment> VHARM { get; set; }
        [DataMember] public decimal MissingDataAvailability { get; set; }
        /// <summary>
        /// The nine per-channel percentages have no [DataMember] and do not survive data contract
        /// serialization.
        /// </summary>
        public decimal VRMS1_PCT_BETWEEN_90_110 { get; set; }
        public decimal VRMS2_PCT_BETWEEN_90_110 { get; set; }
        public decimal VRMS3_PCT_BETWEEN_90_110 { get; set; }
        public decimal VRMS1_PCT_BETWEEN_85_110 { get; set; }
        public decimal VRMS2_PCT_BETWEEN_85_110 { get; set; }
        public decimal VRMS3_PCT_BETWEEN_85_110 { get; set; }
        public decimal VRMS1_PCT_BETWEEN_85_115 { get; set; }
        public decimal VRMS2_PCT_BETWEEN_85_115 { get; set; }
        public decimal VRMS3_PCT_BETWEEN_85_115 { get; set; }
    }

    /// <summary>
    /// Each row holds one HARM_NUMBER at one timestamp with three values, so a full spectrum for an
    /// interval takes several rows.
    /// </summary>
    [Serializable] [DataContract] public class TenMinuteHarmonicRow
    {
        [DataMember] public DateTime MEASUREMENT_DATE_UTC { get; set; }
        public DateTime MEASUREMENT_DATE_LOCAL { get { return MEASUREMENT_DATE_UTC.ToLocalTime(); } }
        [DataMember]
        public int IEC_CONF_FLAG { get; set; }
        [DataMember]
        public int HARM_NUMBER { get; set; }
        [DataMember]
        public decimal V_HARM_PCT_FUND_1 { get; set; }
        [DataMember]
        public decimal V_HARM_PCT_FUND_2 { get; set; }
        [DataMember]
        public decimal V_HARM_PCT_FUND_3 { get; set; }
    }

    #endregion
}
