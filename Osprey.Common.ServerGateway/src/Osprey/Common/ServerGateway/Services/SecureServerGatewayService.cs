using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using NLog;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Services;

namespace Osprey.Common.ServerGateway.Services
{
    /// <summary>
    /// The server's side of one modern meter's RPC session (27033/27034): the meter signs in
    /// (Login, GetChallenge, SingleAuthenticate/AccountAuthenticate), then tells the server about new
    /// data, configuration changes, alarms and installations, and reads update packages. Once the
    /// meter has authenticated, the server calls the meter's IMeterGatewayServiceContract on the same
    /// session through the OspreyMeterClient it registers with the gateway.
    /// </summary>
    public class SecureServerGatewayService : ICallbackTargetInfo, ISecureServerGatewayServiceContract
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>Methods a meter may call before it has authenticated.</summary>
        private static readonly HashSet<string> NegotiationMethods = new HashSet<string>
        {
            nameof(SetInitializationVector), nameof(Login), nameof(GetChallenge), nameof(SingleAuthenticate),
            nameof(AccountAuthenticate), nameof(GetServerKey), nameof(Ping), nameof(MutualAuthenticate),
            // Another server reads this server's database through the link (its ImportFromDBLink names only a host).
            nameof(PrepareForDownload), nameof(Read), nameof(IsDownloadComplete), nameof(GetDatabaseVersion), nameof(GetDatabaseId)
        };

        private readonly object _lock = new object();
        /// <summary>
        /// Holds the challenge from the latest GetChallenge. It is read and written under _lock
        /// because Authenticate can run while the meter asks for another challenge.
        /// </summary>
        private byte[] _challenge;
        private bool _authenticated;
        private MeterClientTypesEnum _clientType;
        private string _meterAddress;
        private float _meterGatewayVersion;
        private OspreyMeterClient _meterClient;
        private OpkgProxyClient _opkgProxy;
        private IOspreyDatabaseLink _databaseLink;

        public OspreyRemoteSession RemoteSession { get; set; }

        [Import(typeof(OspreyServerGateway), AllowDefault = true)]
        public OspreyServerGateway ServerGateway { get; set; }

        [Import(typeof(IOspreyConfigDal), AllowDefault = true)]
        public IOspreyConfigDal OspreyConfigDal { get; set; }

        /// <summary>The meter client registered for this session once the meter has authenticated.</summary>
        public OspreyMeterClient MeterClient => _meterClient;

        #region ICallbackTargetInfo
        public bool CompressData => false;
        public bool EncryptData => false;
        public string Username => _meterAddress;
        public string OspreyUser => null;
        public TimeSpan InactivityTimeoutPeriod => TimeSpan.Zero;
        public bool DisableCompression { get; set; }
        public int ProtocolVersion { get; set; } = 3;
        public bool StartReceiveCallHandlingOnReceiveConnect => false;
        public object ServiceTarget => this;

        public HashSet<string> AllowedNonAuthenticatedMethods { get; } =
            new HashSet<string>(typeof(ISecureServerGatewayServiceContract).GetInterfaces().Concat(new[] { typeof(ISecureServerGatewayServiceContract) })
                .SelectMany(i => i.GetMethods()).Select(m => m.Name));

        /// <summary>Everything but the sign-in calls needs an authenticated meter.</summary>
        public bool UserMayAccessMethod(string methodName)
        {
            // Calls named in NegotiationMethods pass before sign-in. Every other call needs
            // _authenticated, which only Authenticate sets to true and Login sets back to false.
            return NegotiationMethods.Contains(methodName) || _authenticated;
        }

        public void CloseConnection()
        {
            RemoteSession?.Dispose();
        }

        public void Dispose()
        {
            // The field is cleared before the client is removed. From then on the Notify* handlers
            // see null and return early instead of using a client that is being torn down.
            var client = _meterClient;
            _meterClient = null;
            _databaseLink?.Dispose();
            if (client != null && ServerGateway != null)
            {
                try
                {
                    ServerGateway.RemoveClient(client);
                }
                catch (Exception e)
                {
                    // A failed removal is logged and not rethrown, so Dispose still finishes.
                    _logger.Warn(e, "Removing meter client {0} failed", client);
                }
            }
        }
        #endregion

        #region ISecureChannelNegotiatorServiceContract
        public void SetInitializationVector(byte[] initializationVector)
        {
            // The session carries JSON without encryption (EncryptData is false), so no vector is kept.
        }

        /// <summary>The meter names itself: meterAddress is its serial number.</summary>
        public void Login(MeterClientTypesEnum clientType, string meterAddress, float meterGatewayVersion)
        {
            // Null, empty or whitespace-only names are rejected here. Any other name is stored
            // trimmed, so " 123 " becomes "123".
            if (string.IsNullOrWhiteSpace(meterAddress))
                throw new ArgumentException("Login needs the meter's serial number.");
            lock (_lock)
            {
                _clientType = clientType;
                _meterAddress = meterAddress.Trim();
                _meterGatewayVersion = meterGatewayVersion;
                // Logging in again drops any earlier authentication. The meter must then answer a
                // fresh challenge before it can make non-negotiation calls.
                _authenticated = false;
            }
            _logger.Info("Meter {0} logging in as {1} (gateway version {2})", meterAddress, clientType, meterGatewayVersion);
        }

        public byte[] GetChallenge()
        {
            // Each call replaces the stored challenge, so only the most recent one can be
            // answered.
            var challenge = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(challenge);
            lock (_lock) _challenge = challenge;
            return challenge;
        }

        [Obsolete]
        public byte[] MutualAuthenticate(byte[] meterChallenge, byte[] credentialChallenge)
        {
            throw new NotSupportedException("Mutual authentication is replaced by SingleAuthenticate.");
        }

        /// <summary>
        /// snHat is the HMAC-SHA256 of the challenge under the meter's pass key (the key stored from its meter file).
        /// </summary>
        public void SingleAuthenticate(byte[] snHat, byte[] challenge)
        {
            // This uses the name given to Login. If Login was never called, the serial number is
            // null and Authenticate throws.
            Authenticate(_meterAddress, snHat, challenge);
        }

        public string AccountAuthenticate(byte[] snHat, byte[] challenge, string SerialNumber, string accountCode)
        {
            // A null or empty SerialNumber falls back to the name given to Login. On success the
            // caller gets the database id back.
            Authenticate(string.IsNullOrEmpty(SerialNumber) ? _meterAddress : SerialNumber, snHat, challenge);
            return GetServerKey();
        }

        /// <summary>The identity of this server's database.</summary>
        public string GetServerKey()
        {
            return OspreyConfigDal?.GetDatabaseId();
        }

        public void Ping()
        {
        }

        private void Authenticate(string serialNumber, byte[] snHat, byte[] challenge)
        {
            byte[] issued;
            lock (_lock) issued = _challenge;
            // The answer must be for the challenge this session issued. This check runs before any
            // database lookup.
            if (serialNumber == null || issued == null || challenge == null || !issued.SequenceEqual(challenge))
                throw new Exception("Authentication failed: no matching challenge.");

            var metersDal = ServerGateway.MetersDal;
            var meter = metersDal.GetMeterWithSerialNumber(serialNumber)
                        ?? throw new Exception($"Authentication failed: meter {serialNumber} is not known to this server.");
            byte[] expected;
            // The expected answer is HMAC-SHA256 of the challenge under the meter's stored key,
            // which is 32 bytes.
            using (var hmac = new HMACSHA256(metersDal.GetMeterKey(serialNumber) ?? new byte[0]))
                expected = hmac.ComputeHash(challenge);
            if (!metersDal.ValidatePassKey(snHat, expected))
                throw new Exception($"Authentication failed for meter {serialNumber}.");

            // The challenge is cleared on success, so the same challenge and answer cannot
            // authenticate a second time.
            lock (_lock)
            {
                _authenticated = true;
                _challenge = null;
            }
            _logger.Info("Meter {0} authenticated", serialNumber);
            // The meter is asked for its configuration on another thread, so this call returns first.
            ThreadPool.QueueUserWorkItem(_ => RegisterMeterClient(meter));
        }

        private void RegisterMeterClient(Meter meter)
        {
            try
            {
                // _meterClient is set only after the meter's serial number and configuration have
                // been read, and AddClient runs after that. Notifications that arrive earlier find
                // no client and are ignored. Any failure here closes the session.
                var client = (OspreyMeterClient)ServerGateway.CreateMeterClient(meter.SerialNumber);
                client.SerialNumber = meter.SerialNumber;
                client.Assign(meter);
                client.MeterClientInterfaceType = _clientType;
                client.MeterGatewayVersion = _meterGatewayVersion;
                client.RemoteSession = RemoteSession;
                client.SecureGatewayService = this;
                client.IPAddress = (RemoteSession?.GetRemoteEndpoint() as IPEndPoint)?.Address.ToString();
                // Calls to the meter go back over this same session.
                client.Proxy = SecureProxyFactory<IMeterGatewayServiceContract>.CreateProxy(RemoteSession);
                client.MeterGatewayService = (IMeterGatewayServiceContract)client.Proxy.GetTransparentProxy();
                // If the meter returns no serial number, the serial number stored for it is parsed
                // instead.
                client.SerialNumberVal = ParseSerial(client.MeterGatewayService.GetSerialNumber() ?? meter.SerialNumber);
                client.RetrieveConfig();
                _meterClient = client;
                ServerGateway.AddClient(client, _clientType);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Registering meter {0} failed", meter.SerialNumber);
                CloseConnection();
            }
        }

        private static int ParseSerial(string serialNumber)
        {
            // Only the digits are kept, so "AB-01234" becomes "01234", which parses to 1234. If
            // there are no digits, or the digits overflow int, the result is 0.
            var digits = new string(serialNumber.Where(char.IsDigit).ToArray());
            return int.TryParse(digits, out var value) ? value : 0;
        }
        #endregion

        #region ISecureServerGatewayServiceContract
        public void NotifyOfNewDataAvailable()
        {
            var client = _meterClient;
            if (client == null) return;
            client.MoreDataAvailable = true;
            client.OnNewDataAvailabe();
        }

        public void NotifyInstallationComplete(string installProcessId, Package[] packages, string errorMsg)
        {
            var client = _meterClient;
            if (client == null) return;
            if (string.IsNullOrEmpty(errorMsg))
                _logger.Info("Installation {0} on {1} complete ({2} packages)", installProcessId, client, packages?.Length ?? 0);
            else
                _logger.Error("Installation {0} on {1} failed: {2}", installProcessId, client, errorMsg);
            // The current id is cleared only when this report is for the install in progress, so a
            // report about an older install leaves a newer one marked.
            if (client.CurrentInstallProcessId == installProcessId)
            {
                client.CurrentInstallProcessId = null;
            }
            if (packages != null)
            {
                ServerGateway.MetersDal.UpdatePackages(client.Id, packages);
            }
            // The event is signalled on success and on failure alike, and only after the package
            // list has been stored, so a waiter reads the updated packages.
            client.IsReadyForUpdateEvent.Set();
        }

        public void HandleXTrigger(string meterPointName, XTriggerInfo xTrigger)
        {
            _logger.Info("X-trigger from {0} on {1}", _meterClient, meterPointName);
        }

        public void HandleAlarm(AlarmInfo alarm)
        {
            _logger.Warn("Alarm from {0}: {1}", _meterClient, alarm);
        }

        /// <summary>Whether the meter user is the one this server signs in to meters with.</summary>
        public bool Authorise(string userName, string password)
        {
            var gateway = ServerGateway;
            // This returns false when no gateway has been imported.
            return gateway != null && gateway.Username == userName && gateway.Password == password;
        }

        public bool NotifyConfigurationChanged()
        {
            var client = _meterClient;
            // This returns false until the meter client has been registered after authentication.
            if (client == null) return false;
            client.RetrieveConfig();
            ServerGateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged);
            return true;
        }

        public bool NotifyPowerSupplyFail(bool failed)
        {
            _logger.Warn("Power supply of {0} {1}", _meterClient, failed ? "failed" : "restored");
            return true;
        }

        /// <summary>Sets the update package this meter reads its files from (OpkgProxyClient).</summary>
        public void SetOpkgSource(string updateFile, string packagePassword)
        {
            var proxy = new OpkgProxyClient(_meterClient);
            AttributedModelServices.SatisfyImportsOnce(MefComposer.Instance.Container, proxy);
            proxy.SetUpdateFilePath(updateFile, packagePassword);
            _opkgProxy = proxy;
        }

        public OpkgDownloadInfo PrepareForOpkgDownload(string sourceUrl, string filename)
        {
            return OpkgProxy.PrepareForOpkgDownload(sourceUrl, filename);
        }

        public byte[] ReadOpkgFileData(string fileId, int pos, int count)
        {
            return OpkgProxy.ReadOpkgFileData(fileId, pos, count);
        }

        public bool OpkgFileExists(string sourceUrl, string filename)
        {
            return OpkgProxy.OpkgFileExists(sourceUrl, filename);
        }

        /// <summary>
        /// The update-package calls throw until SetOpkgSource has been called on this session.
        /// </summary>
        private OpkgProxyClient OpkgProxy => _opkgProxy ?? throw new Exception("No update package has been set for this meter.");
        #endregion

        #region IOspreyDatabaseLinkService (this server's database, read by another server)
        private IOspreyDatabaseLink DatabaseLink
        {
            get
            {
                // The link is created and composed on first use, then disposed along with the
                // service.
                if (_databaseLink == null)
                {
                    var link = new OspreyDatabaseLink();
                    AttributedModelServices.SatisfyImportsOnce(MefComposer.Instance.Container, link);
                    _databaseLink = link;
                }
                return _databaseLink;
            }
        }

        public void PrepareForDownload(List<DbLinkTableHighWater> highwaterMarks, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            DatabaseLink.PrepareForDownload(highwaterMarks, useNrbf, useJalteNiaFormat);
        }

        public byte[] Read(int count)
        {
            return DatabaseLink.Read(count);
        }

        public bool IsDownloadComplete()
        {
            return DatabaseLink.IsDownloadComplete();
        }

        public string GetDatabaseVersion()
        {
            return OspreyConfigDal?.GetDatabaseVersion();
        }

        public string GetDatabaseId()
        {
            return OspreyConfigDal?.GetDatabaseId();
        }
        #endregion
    }
}
