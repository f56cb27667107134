using System;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// No ServiceContract attribute, so this is exposed only through derived contracts or direct
    /// calls.
    /// </summary>
    public interface ISecureChannelNegotiatorServiceContract
    {
        void SetInitializationVector( byte[] initializationVector );

        /// <summary>
        /// Allows the application to let the channel know who it is for security purposes. 
        /// </summary>
        /// <param name="clientType">Gets or sets the type of connection this is: SystemConsole, MeterApp, or DataTransferApp was the initial
        ///	idea. Also: PrimaryRemoteConnection, SecondaryRemoteConnection. </param>
        ///	<param name="meterAddress">Gets or sets the meter address for this client so that he can be added to the authorization pool.</param>
        void Login( MeterClientTypesEnum clientType, string meterAddress, float meterGatewayVersion );

        /// <summary>
        /// Returns the challenge that the caller answers in SingleAuthenticate or
        /// AccountAuthenticate.
        /// </summary>
        byte[] GetChallenge();

        [Obsolete]
        byte[] MutualAuthenticate( byte[] meterChallenge, byte[] credentialChallenge );

        /// <summary>
        /// Gives no result, so any failure can only be reported through an exception.
        /// </summary>
        void SingleAuthenticate( byte[] snHat, byte[] challenge );

        string GetServerKey();

        /// <summary>
        /// Like SingleAuthenticate but also binds the serial number and account code, and returns a
        /// string.
        /// </summary>
        string AccountAuthenticate( byte[] snHat, byte[] challenge, string SerialNumber, string accountCode );

        void Ping();
    }
}
