using System.Threading;

namespace JalteNia.Meter.Gateway
{
  /// <summary>
  /// Modem hardware public interface
  /// </summary>
  public interface IModemHWInterface
  {
    bool IsPoweredOn { get; set; }

    string ExecuteATCommand( string cmd );
    void PoweroffModem();
    void PoweronModem( CancellationTokenSource tokenSource );

    bool IsModemDetected { get; }

    /// <summary>
    /// Nullable: null means the state could not be determined, not false.
    /// </summary>
    bool? IsSimDetected { get; }

    bool? IsSimPinRequired { get; }

    string ModemInterface { get; }

    /// <summary>
    /// Each out value may be null when the modem gives no answer for it.
    /// </summary>
    void GetRegistration( out int? networkRegisteration, out int? protocol, out string network, out string imei );

    void GetSignalStrenth( out int? ber, out int? rssi );

    //public API to get the Ip for the connected modem
    (bool? success, string ip) GetConnectedModemIp();
    /// <summary>
    /// Both calls take the caller's token source, so cancelling it aborts initialisation or
    /// startup.
    /// </summary>
    void InitModem( ITelemetryLogger telemetryLogger, CancellationTokenSource tokenSource );
    void StartModem( ITelemetryLogger telemetryLogger, CancellationTokenSource tokenSource );

    // unlock the SIM with PUK
    void SetPuk( string puk, string pin );
  }
}
