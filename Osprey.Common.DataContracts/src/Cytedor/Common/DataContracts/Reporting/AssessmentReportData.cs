/*
 * Holds every piece of one assessment report in a single serializable object: row lists,
 * summaries, assessment results, classified events, metering configuration and change rows, and
 * site information. The class is marked both [Serializable] and [DataContract], so it works with
 * the runtime serializer and with DataContractSerializer, which writes only the [DataMember]
 * properties. Nothing is initialised here, so each list and object stays null until a producer
 * sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts.Reporting
{
    [System.Serializable]
    [DataContract]
    public class AssessmentReportData
    {
        [DataMember]
        public IList<SevenDayAssessment> SevenDayAssessments { get; set; }

        [DataMember]
        public IList<TenMinuteRow> TenMinuteRows { get; set; }

        [DataMember]
        public IList<TenMinuteHarmonicRow> TenMinuteHarmonicRows { get; set; }

        [DataMember]
        public IList<ConsumptionRow> ConsumptionRows { get; set; }

        [DataMember]
        public ReportAssessment ReportAssessment { get; set; }

        [DataMember]
        public ConsumptionSummary ConsumptionSummary { get; set; }

        [DataMember]
        public IList<AssessmentResult> AssessmentResults { get; set; }

        [DataMember]
        public DataAvailabilityAssessment DataAvailabilityAssessment { get; set; }

        [DataMember]
        public IList<ReportClassifiedEvent> ClassifiedEvents { get; set; }

        [DataMember]
        public IList<ReportMeteringConfig> MeteringConfigs { get; set; }

        [DataMember]
        public IList<DeclaredVoltageChangedRow> DeclaredVoltageChangedRows { get; set; }

        [DataMember]
        public IList<InstrumentChangedRow> InstrumentChangedRows { get; set; }

        [DataMember]
        public SiteInformation SiteInfo { get; set; }
    }
}
