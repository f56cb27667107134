/*
 * Carries domain and Radius credentials as a serializable contract, holding each password both as
 * a plain member and as a separate encrypted member. Nothing in the class converts between the two
 * forms or keeps them consistent.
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

        [DataMember]
        public string EncryptedRadiusPassword { get; set; }

        [DataMember]
        public string EncryptedDomainPassword { get; set; }
    }
}
