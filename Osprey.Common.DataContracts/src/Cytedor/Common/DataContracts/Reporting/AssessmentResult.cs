/*
 * Carries one assessed parameter for a report: the criterion text and its limit, the assessed
 * value, a result string and three further decimal values V1 to V3, serialized like the other
 * report contracts.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts.Reporting
{
    [System.Serializable]
    [DataContract]
    public class AssessmentResult
    {
        [DataMember]
        public string ParameterName { get; set; }

        [DataMember]
        public string CriteriaDescription { get; set; }

        [DataMember]
        public decimal CriteriaValue { get; set; }

        [DataMember]
        public decimal AssessedValue { get; set; }

        [DataMember]
        public string Result { get; set; }

        [DataMember]
        public decimal V1 { get; set; }

        [DataMember]
        public decimal V2 { get; set; }

        [DataMember]
        public decimal V3 { get; set; }

        /// <summary>
        /// Defaults to 0 when a producer does not set it.
        /// </summary>
        [DataMember]
        public int ChannelNumber { get; set; }
    }
}
