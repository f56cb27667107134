/*
 * Groups a registration status with account, stand-alone and domain strings so they serialize
 * together; the class only carries these values and checks none of them.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts;

[Serializable]
[DataContract]
public class RegistrationSettings
{
    [DataMember]
    public RegistrationStatus RegistrationStatus { get; set; }
    [DataMember]
    public string AccountCode { get; set; }
    [DataMember]
    public string AccountPassword { get; set; }
    [DataMember]
    public string StandAlonePassword { get; set; }
    [DataMember]
    public string DomainServer { get; set; }
    [DataMember]
    public string DomainPassword { get; set; }
}
