/*
 * Plain serializable record of a parameter type, holding a numeric id with name, unit, SI and
 * symbol strings, with no validation or change notification.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class MonitorParameterType
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Unit { get; set; }

        [DataMember]
        public string SI { get; set; }

        [DataMember]
        public string Symbol { get; set; }
    }
}
