/*
 * Three network configuration holders that each format themselves as semicolon-separated
 * Name=value text. NetworkInfo is a data contract. IPV6Model and ModemSettings are marked only
 * Serializable, and each has a Validate method that throws a plain Exception on the first bad
 * field.
 */
using System;
using System.Runtime.Serialization;
using System.Net;

namespace Osprey.Common.DataContracts {
    [Serializable]
    [DataContract]
    public class NetworkInfo
    {
        [DataMember]
        public string Method { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Netmask { get; set; }
        [DataMember]
        public string Dns { get; set; }
        [DataMember]
        public string Gateway { get; set; }

        public override string ToString()
        {
            // For example, this gives "Method=x;Address=y;Netmask=z;Dns=;Gateway=", where null
            // properties format as empty text.
            return string.Format("Method={0};Address={1};Netmask={2};Dns={3};Gateway={4}",
                Method, Address, Netmask, Dns, Gateway);
        }
    }

    [Serializable]
    public class IPV6Model
    {
        [DataMember]
        public bool Dhcp {get;set;}
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public byte PrefixLen { get; set; }
        [DataMember]
        public string Gateway { get; set; }
        [DataMember]
        public Ipv6PrivacyMode PrivacyMode { get; set; }

        public override string ToString()
        {
            return string.Format("DHCP={0};Address={1};PrefixLen={2};Gateway={3};PrivacyMode={4}",
                Dhcp, Address, PrefixLen, Gateway, PrivacyMode);
        }

        /// <summary>
        /// When Dhcp is true, nothing is checked. Otherwise Address and then Gateway must be
        /// non-null and parse with IPAddress.TryParse, which also accepts IPv4 text. PrefixLen and
        /// PrivacyMode are not checked.
        /// </summary>
        public void Validate()
        {
            if (!Dhcp)
            {
                IPAddress address;
                if (Address == null)
                    throw new Exception("Address may not be null");
                if (!IPAddress.TryParse(Address, out address))
                    throw new Exception("Address contains illegal value");
                if (Gateway == null)
                    throw new Exception("Gateway may not be null");
                if (!IPAddress.TryParse(Gateway, out address))
                    throw new Exception("Gateway contains illegal value");
            }
        }
    }

    [Serializable]
    public class ModemSettings
    {
        public bool Enabled { get; set; }

        public string Apn { get; set; }

        public string WatchdogAddress { get; set; }

        public void Validate()
        {
            // Only Apn is checked, and only for null, so an empty Apn passes. WatchdogAddress is
            // never checked.
            if (Enabled)
            {
                if (Apn == null)
                    throw new Exception("Apn may not be null");
            }
        }

        public override string ToString()
        {
            return string.Format("Enabled={0};Apn={1};WatchdogAddress={2}",
                Enabled, Apn, WatchdogAddress);
        }
    }
}
