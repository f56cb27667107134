/*
 * Snapshot of instrument health, time, power and network state. Most values are public fields and
 * the VPN values are properties, and there is no logic beyond copying. Nullable members let a
 * reading stay unset instead of defaulting to false or zero.
 */
namespace Osprey.Common.DataContracts
{
  [System.Serializable]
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
    public System.DateTime InstrumentTime;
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
    public bool? ModemDetected;
    public bool? SimDetected;
    public bool? SimPinRequired;
    public int? ModemNetworkRegistered;
    public int? ModemNetworkProtocol;
    public int? ModemBitErrorRate;
    public int? ModemSignalStrengthDbm;
    public bool? ModemConnected;
    public string ModemIp;
    public string Chrony;
    public double? TimeDriftPPM;
    public string ProcessorBoard;
    public bool MeterGatewayStartedHealthy;    
    public string ModemNetworkOperator;
    public float? BusVoltage;
    public string IMEI;
    public bool? VpnConnected { get; set; }
    public string VpnServer { get; set; }
    public bool? VpnEnabled { get; set; }
    public string VpnIp { get; set; }

    /// <summary>
    /// MemberwiseClone makes a shallow copy. Here that copy is fully independent, because every
    /// member is a value type, a nullable value type or an immutable string.
    /// </summary>
    public InstrumentStatusInfo Clone() => (InstrumentStatusInfo)MemberwiseClone();
  }
}
