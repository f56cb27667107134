using MoonSharp.Interpreter;
using System;
using System.Data.SQLite;
using System.IO.Compression;

namespace MeterDbAccess
{
    public interface IModemHWInterface
    {
        bool IsPoweredOn { get; set; }

        String ExecuteATCommand(String cmd);

        void PoweroffModem();

        void PoweronModem();

        Boolean IsModemDetected { get; }

        /// <summary>
        /// Null means the SIM state could not be determined, as distinct from false.
        /// </summary>
        Boolean? IsSimDetected { get; }

        Boolean? IsSimPinRequired { get; }
        
        String ModemInterface { get; }

        /// <summary>
        /// Each out value is null when the modem response did not provide it.
        /// </summary>
        void GetRegistration(out int? networkRegisteration, out int? protocol, out String network);

        void GetSignalStrenth(out int? ber, out int? rssi);

        // Query the modem for its current IP. If an error occurs IsConnected will be null, otherwise status can be read.
        (Boolean? IsConnected, String Ip) GetConnectedModemIp();
    }
}
