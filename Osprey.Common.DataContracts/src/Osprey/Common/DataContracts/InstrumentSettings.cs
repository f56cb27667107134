/*
 * Carries the instrument's service switches and modes as a data contract, and every property is a
 * DataMember, so all of them travel when it is serialized. Most settings come with a Has...Changed
 * companion flag that is set independently of the value, so one object can carry both a full
 * configuration and which parts of it were altered.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
  [DataContract]
  public class InstrumentSettings
  {
    [DataMember]
    public bool IsStorerEnabled { get; set; }

    [DataMember]
    public bool IsModbusEnabled { get; set; }

    [DataMember]
    public bool IsDNP3Enabled { get; set; }

    [DataMember]
    public DNP3ServiceMode DNP3Mode { get; set; }

    [DataMember]
    public int DNP3SerialBaud { get; set; }

    [DataMember]
    public int DNP3SerialBits { get; set; }

    [DataMember]
    public string DNP3SerialParity { get; set; }

    [DataMember]
    public int DNP3SerialStopBits { get; set; }

    [DataMember]
    public bool IsFTPExportEnabled { get; set; }

    [DataMember]
    public bool IsIEC61850Enabled { get; set; }

    /// <summary>
    /// SupportSettings and PmuServerEnabled have no matching change flag.
    /// </summary>
    [DataMember]
    public bool SupportSettings { get; set; }

    [DataMember]
    public bool HasStorerChanged { get; set; }

    [DataMember]
    public bool HasModbusChanged { get; set; }

    [DataMember]
    public bool HasDNP3Changed { get; set; }

    [DataMember]
    public bool HasFTPExportChanged { get; set; }

    [DataMember]
    public bool HasIEC61850Changed { get; set; }

    [DataMember]
    public bool HasDNP3ModeChanged { get; set; }

    /// <summary>
    /// One change flag covers all four DNP3 serial fields: baud, bits, parity and stop bits.
    /// </summary>
    [DataMember]
    public bool HasDNP3SerialSettingsChanged { get; set; }

    [DataMember]
    public bool IsPTPEnabled { get; set; }

    [DataMember]
    public PTPServiceMode PTPMode { get; set; }

    [DataMember]
    public bool HasPTPChanged { get; set; }

    [DataMember]
    public bool HasPTPModeChanged { get; set; }

    [DataMember]
    public bool IsHMIEnabled { get; set; }

    /// <summary>
    /// Named differently from the other change flags, but it plays the same paired role for
    /// IsHMIEnabled.
    /// </summary>
    [DataMember]
    public bool IsHMIEnabledChanged { get; set; }

    [DataMember]
    public bool PmuServerEnabled { get; set; }
  }
}
