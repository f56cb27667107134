/*
 * Serializable data contract holding a classification standard's type, name and description, with
 * no logic of its own.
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
