/*
 * Carries credentials for two sign-in schemes, a domain account and a Radius account, as plain
 * serializable strings with no validation.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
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
