/*
 * Carries a snapshot of an instrument's state as public fields: meter attachment, storage,
 * battery, clock, Wi-Fi and modem readings. It can also copy itself. Nullable fields can be left
 * null, which keeps "no value" apart from false or zero.
 */
using System;

namespace Osprey.Common.DataContracts
{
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

        // Information screen fields
        public string IPAddress;
        public string Firmware;

        /// <summary>
        /// These flags have three states, so callers must handle null separately from false.
        /// </summary>
        public bool? IsMainsFailed;
        public bool? IsRtcBroken;

        public double? WifiReceptionQuality;
        public double? WifiSignalStrength;
        public double? WifiReceiverNoiseLevel;
        public string WifiStatus;
        public string WifiSSID;
        public string WifiIP;
        public bool? WifiIsAccessPoint;

        public bool? ModemDetected;
        public bool? SimDetected;
        public bool? SimPinRequired;
        /// <summary>
        /// Not registered = 0; Registered = 1; Pending = 2; Roaming = 3.
        /// </summary>
        public int? ModemNetworkRegistered;
        /// <summary>
        /// GSM = 0; GPRS (2.5G) = 1; EDGE = 2; 3G = 3; HSDPA = 4; HSUPA = 5;
        /// HSDPA and HSUPA = 6; HSPA+ = 7; LTE = 8.
        /// </summary>
        public int? ModemNetworkProtocol;
        public int? ModemBitErrorRate;
        public int? ModemSignalStrengthDbm;
        public bool? ModemConnected;
        public string ModemIp;

        public double? TimeDriftPPM;

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every field is a value type, a nullable value type
        /// or an immutable string, so the copy shares nothing mutable and changing it leaves the
        /// original untouched.
        /// </summary>
        public InstrumentStatusInfo Clone()
        {
            return (InstrumentStatusInfo)this.MemberwiseClone();
        }
    }
}
