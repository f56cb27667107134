using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// An empty Version on upload requests removal of the package, so empty and null carry
    /// different meanings here.
    /// </summary>
    [Serializable]
    [DataContract]
    public class OpkgPackageVersionInfo
    {
        /// <summary>
        /// The name of the package, ie MeterConnect.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The new version of the package, ie 1.5.5-1.
        /// Set to an empty string to remove the package.
        /// Also set in downloads from service, in which case it is set to the
        /// current installed version, ie 1.5.2-1 or an empty string if 
        /// the package does not exist on the instrument.
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// The optional additional arguments to opkg specified when installing 
        /// the package, ie:
        /// "--force-all --force-downgrade"
        /// </summary>
        [DataMember]
        public string OpkgArguments { get; set; }
    }
}
