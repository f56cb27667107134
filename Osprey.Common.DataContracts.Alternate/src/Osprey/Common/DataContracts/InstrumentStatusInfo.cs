/*
 * Serializable snapshot of instrument health and connectivity: meter attachment, storage, time,
 * battery, Wi-Fi, VPN and modem state. Nullable members let a reading be absent rather than
 * default to false or zero.
 */
namespace Osprey.Common.DataContracts
{
    using System;

    [Serializable]
    public class InstrumentStatusInfo
    {
        public bool IsMeterAttachedA;
        public bool IsMeterAttachedB;
        public bool IsStorerRunning;
        public bool HasValidTime;
        public bool IsDatabasesOk;
        public int DriveUsage;
        public int Temperature;
        public int BatteryRemainingCapacity;

        public bool IsBatteryCharging;
        public string TimeSource;
        public DateTime InstrumentTime;

        public string IPAddress;
        public string Firmware;

        public bool? IsMainsFailed;
        public bool? IsRtcBroken;

        public double? WifiReceptionQuality;
        public double? WifiSignalStrength;
        public double? WifiReceiverNoiseLevel;

        public string WifiStatus;
        public string WifiSSID;
        public string WifiIP;
        public bool? WifiIsAccessPoint;

        // VPN
        public bool? VpnConnected { get; set; }

        /// <summary>
        /// These are properties rather than fields, unlike most members here; Clone copies their
        /// backing fields all the same.
        /// </summary>
        public string VpnServer { get; set; }
        public string VpnIp { get; set; }

        // modem
        public bool? ModemDetected;

        public bool? SimDetected;
        public bool? SimPinRequired;
        public int? ModemNetworkRegistered;
        public int? ModemNetworkProtocol;
        public int? ModemBitErrorRate;
        public int? ModemSignalStrengthDbm;
        public bool? ModemConnected;
        public string ModemIp;

        public double? TimeDriftPPM;
        public string ProcessorBoard;

        public bool MeterGatewayStartedHealthy;

        public string ModemNetworkOperator;

        /// <summary>
        /// MemberwiseClone gives a shallow copy, but every member is a value type, a nullable value
        /// or an immutable string, so the copy shares no mutable state with the original.
        /// </summary>
        public InstrumentStatusInfo Clone()
        {
            return (InstrumentStatusInfo)this.MemberwiseClone();
        }
    }
}
