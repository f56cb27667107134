using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Passwords are carried as plain strings in this contract.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RegistrationSettings
    {
        /// <summary>
        /// Gets or sets the registration status.
        /// </summary>
        /// <value>
        /// The registration status.
        /// </value>
        [DataMember]
        public RegistrationStatus RegistrationStatus { get; set; }

        /// <summary>
        /// Gets or sets the account code.
        /// </summary>
        /// <value>
        /// The account code.
        /// </value>
        [DataMember]
        public string AccountCode { get; set; }

        /// <summary>
        /// Gets or sets the account password.
        /// </summary>
        /// <value>
        /// The account password.
        /// </value>
        [DataMember]
        public string AccountPassword { get; set; }

        /// <summary>
        /// Gets or sets the stand alone password.
        /// </summary>
        /// <value>
        /// The stand alone password.
        /// </value>
        [DataMember]
        public string StandAlonePassword { get; set; }

        /// <summary>
        /// Gets or sets the domain server.
        /// </summary>
        /// <value>
        /// The domain server.
        /// </value>
        [DataMember]
        public string DomainServer { get; set; }

        /// <summary>
        /// Gets or sets the domain password.
        /// </summary>
        /// <value>
        /// The domain password.
        /// </value>
        [DataMember]
        public string DomainPassword { get; set; }
    }
}
