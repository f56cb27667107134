using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Services
{
	/// <summary>
	/// Merges channel negotiation with the database link so the gateway uses a single contract.
	/// </summary>
	public interface ISecureServerGatewayServiceContract : ISecureChannelNegotiatorServiceContract, IOspreyDatabaseLinkService
	{
        /// <summary>
        /// Gateway tells this server there is new data so that we may push objects to the client. 
        /// </summary>
        void NotifyOfNewDataAvailable();

        void NotifyInstallationComplete( string installProcessId, Package[] packages, string errorMsg );

        void HandleXTrigger( string meterPointName, XTriggerInfo xTrigger );

		void HandleAlarm( AlarmInfo alarm );

        bool Authorise( string userName, string password );

        bool NotifyConfigurationChanged();

        bool NotifyPowerSupplyFail( bool failed );

        /// <summary>
        /// Prepares a download and returns an id, which ReadOpkgFileData then reads in chunks.
        /// </summary>
        OpkgDownloadInfo PrepareForOpkgDownload( string sourceUrl, string filename );

        /// <summary>
        /// Reads up to count bytes from offset pos; callers advance pos by the length returned.
        /// </summary>
        byte[] ReadOpkgFileData( string fileId, int pos, int count );

        bool OpkgFileExists( string sourceUrl, string filename );
     }
}
