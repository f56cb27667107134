using Osprey.Common.DataContracts;
using System.ServiceModel;

namespace Osprey.Common.Interfaces.Services
{
  /// <summary>
  /// Name and Namespace fix the wire contract, so renaming the interface leaves clients working but
  /// changing either attribute value does not.
  /// </summary>
  [ServiceContract( Name = "MeterGatewayService", Namespace = "http://www.jaltenia.com/OspreyLightServices/MeterGateway/1.0.0", CallbackContract = typeof( IMeterGatewayServiceCallbackContract ) )]
  public interface IOspreyServerGatewayServiceContract
  {
    /// <summary>
    /// MeterGateway reverse calls this Login method throw regular tcp ports to login to the OspreyServer 
    /// </summary>
    [OperationContract()]
    bool Login( string meterPassKey, int meterSerialNumber, MeterClientTypesEnum clientType );

    /// <summary>
    /// Notifies the OspreyServer that there is new data available to download from this MeterGateway
    /// </summary>
    [OperationContract()]
    void NotifyOfNewDataAvailable();
  }

  /// <summary>
  /// Called by the server on the gateway through the duplex channel of the login session.
  /// </summary>
  public interface IMeterGatewayServiceCallbackContract
  {
    [OperationContract()]
    void TerminatingConnection();

    [OperationContract()]
    void ShutdownMeterGateway();

    /// <summary>
    /// Method to retrieve all available Data from the MeterGateway for this one particular MeterGateway's customer.
    /// </summary>
    [OperationContract()]
    DuoData ReadData( HighwaterMarks highwaterMarks );
  }
}
