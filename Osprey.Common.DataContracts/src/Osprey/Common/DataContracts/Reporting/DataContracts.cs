using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.Reporting
{
    /// <summary>
    /// Contract to hold report criteria used to create new report request
    /// </summary>
    [DataContract]
    public class ReportCriteria
    {
        /// <summary>
        /// Meter point
        /// </summary>
        [DataMember]
        public MeterPoint MeterPoint { get; set; }
        /// <summary>
        /// Classification standard to use for classified events
        /// </summary>
        [DataMember]
        public ClassificationStandardType ClassificationStandardType { get; set; }
        /// <summary>
        /// Report type
        /// </summary>
        [DataMember]
        public ReportType ReportType { get; set; }
        /// <summary>
        /// Start period of report
        /// </summary>
        [DataMember]
        public DateTime DateFrom { get; set; }
        /// <summary>
        /// End period of report
        /// </summary>
        [DataMember]
        public DateTime DateTo { get; set; }
        /// <summary>
        /// Specified if DOCX should also be rendered
        /// </summary>
        [DataMember]
        public bool RenderDOCX { get; set; }
    }

    /// <summary>
    /// Contract to hold site info
    /// </summary>
    [Serializable]
    [DataContract]
    public class SiteInformation
    {
        /// <summary>
        /// Meter serial number
        /// </summary>
        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Declared voltage of feeder
        /// </summary>
        [DataMember]
        public double DeclaredVoltage { get; set; }

        /// <summary>
        /// Voltage level encompasses feeder (Either Low, high or medium)
        /// </summary>
        [DataMember]
        public double VoltageLevel { get; set; }

        /// <summary>
        /// First date of measurement for site
        /// </summary>
        [DataMember]
        public DateTime MeasurementDateUTC { get; set; }

        /// <summary>
        /// Meter point topology
        /// </summary>
        [DataMember]
        public MeterPointTopologyEnum Topology { get; set; }

        /// <summary>
        /// Meter type ids
        /// </summary>
        public List<int> MeterTypeIds { get; set; }
    }

    /// <summary>
    /// Contract to hold report type
    /// </summary>
    [DataContract]
    public class ReportType
    {

        /// <summary>
        /// Report type id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Report type name (100-report, registration, redundancy check etc.)
        /// </summary>
        [DataMember]
        public string Name { get; set; }
    }

}
