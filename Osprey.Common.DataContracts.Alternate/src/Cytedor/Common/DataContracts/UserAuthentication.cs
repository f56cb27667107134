/*
 * Carries domain and Radius credentials as independent data-contract properties with no checks, so
 * any of them may be null.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class UserAuthentication
    {
        [DataMember]
        public string Domain { get; set; }

        [DataMember]
        public string DomainUserName { get; set; }

        [DataMember]
        public string DomainPassword { get; set; }

        [DataMember]
        public string RadiusUserName { get; set; }

        [DataMember]
        public string RadiusPassword { get; set; }
    }
}
