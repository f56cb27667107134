/*
 * Carries several unrelated settings as one data contract, each paired with its own boolean change
 * flag. Nothing in the class links a flag to its value or sets it automatically, so the sender
 * must set both. The log level's flag is named LogLevelChanged rather than following the
 * Has...Changed pattern.
 */
using Osprey.Common.DataContracts.Framework;
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[Serializable()]
    [System.Runtime.Serialization.DataContract()]
    public class MiscellaneousSettings
    {
        /// <summary>
        /// Groups the space-reclaimer settings as one nested object, tracked by the single flag
        /// HasSpaceReclaimerSettingsChanged.
        /// </summary>
        [DataMember()]
        public SpaceReclaimerSettings SpaceReclaimerSettings { get; set; }

        [DataMember()]
        public bool HasSpaceReclaimerSettingsChanged { get; set; }


        [DataMember()]
        public string TimeSource { get; set; }

        [DataMember()]
        public bool HasTimeSourceChanged { get; set; }


        [DataMember()]
        public string NetworkTimeCustomServer { get; set; }

        [DataMember()]
        public bool HasNetworkTimeCustomServerChanged { get; set; }


        [DataMember()]
        public string ModbusPassword { get; set; }

        [DataMember()]
        public bool HasModbusPasswordChanged { get; set; }


        [DataMember()]
        public LogLevelEnum LogLevel { get; set; }

        [DataMember()]
        public bool LogLevelChanged { get; set; }
    }
}
