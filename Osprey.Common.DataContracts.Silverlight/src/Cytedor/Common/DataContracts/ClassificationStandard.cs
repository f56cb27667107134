/*
 * Serializable data contract that pairs a ClassificationStandardType value with a display name and
 * description, and has no behavior.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class ClassificationStandard
    {
        [DataMember]
        public ClassificationStandardType Type { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
