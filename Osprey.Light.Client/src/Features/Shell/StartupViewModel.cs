/*
 * Drives the client's startup connection. Connect or Reconnect asks the client service to
 * establish a connection, and on success the screen closes and two chained web-service calls load
 * the culture list and then the configuration. The configuration supplies the decrypted write
 * password and the culture applied to the current thread before the authentication, update and
 * meter-point services are initialised. On failure the connection is retried every five seconds
 * until a success sets the connected flag, and a shared mode flag decides whether a retry runs the
 * first-connect or the reconnect callback.
 */
namespace Osprey.Light.Client.Features.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Reactive;
    using System.Security;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Markup;
    using Caliburn.Micro;
    using Osprey.Common;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Framework;
    using Osprey.Common.Interfaces.Services;
    using Osprey.Light.Client.Framework;
    using Osprey.Light.Client.Services;

    /// <summary>
    /// Shared creation policy gives one instance per MEF container, so the connection flags below
    /// are seen by every importer.
    /// </summary>
    [Export(typeof(StartupViewModel)), PartCreationPolicy(CreationPolicy.Shared)]
    public class StartupViewModel : Screen
    {
        /// <summary>
        /// Delay before each retry: if the first attempt fails and its retry fails too, the third
        /// attempt starts at least 10,000 ms after the first failure.
        /// </summary>
        private const int RetryMillisecondTimeout = 5000;

        /// <summary>
        /// Chooses the success callback a retry uses: false runs OnConnectSuccess and true runs
        /// OnReconnectSuccess. Connect and Reconnect set it.
        /// </summary>
        private bool _reconnect;
        /// <summary>
        /// Set on success and cleared by Connect and Reconnect; OnError retries only while it is
        /// false.
        /// </summary>
        private bool _isConnected;
        /// <summary>
        /// Culture list from the first web call, searched when the configuration's CultureId is
        /// resolved.
        /// </summary>
        private IList<OspreyCulture> _cultures;

        [ImportingConstructor]
        public StartupViewModel(OspreyClientService clientService, Features.MeterPoints.MeterPointRegistry meterPointRegistry, OspreyUpdateService updateService, OspreyAuthenticationService authenticationService)
        {
            ClientService = clientService;
            UpdateService = updateService;
            AuthenticationService = authenticationService;
            MeterPointRegistry = meterPointRegistry;
        }

        public OspreyClientService ClientService { get; set; }

        public OspreyUpdateService UpdateService { get; set; }

        public OspreyAuthenticationService AuthenticationService { get; set; }

        private Features.MeterPoints.MeterPointRegistry MeterPointRegistry { get; set; }

        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            DisplayName = Assets.Resources.ApplicationStrings.StartupView_Title;
        }

        /// <summary>
        /// Closes the startup screen at once, then loads data in order. The cultures must be stored
        /// before the configuration callback runs, because the culture is looked up in _cultures.
        /// If either call fails EnsureExecuteOK, the chain stops and none of the services is
        /// initialised.
        /// </summary>
        private void OnConnectSuccess(bool isNewSession)
        {
            _isConnected = true;
            TryClose();

            new WebServiceResult<List<OspreyCulture>>(s1 => s1.ListCultures(), e1 =>
                {
                    if (e1.EnsureExecuteOK())
                    {
                        _cultures = e1.Result;

                        new WebServiceResult<OspreyConfig>(s2 => s2.ListConfig(), e2 =>
                        {
                            if (e2.EnsureExecuteOK())
                            {
                                SecureString password = null;                                

                                // When decryption succeeds, the UTF-8 bytes become a SecureString
                                // via NetworkCredential; otherwise password stays null and is
                                // passed on as null.
                                if (StringEncryption.DecryptString(e2.Result.EncryptedWritePassword, out byte[] bytes))
                                    password = new NetworkCredential("", Encoding.UTF8.GetString(bytes)).SecurePassword;

                                // Picks the culture whose Id equals the configured CultureId. With
                                // no match the next two lines fall back to "en", so a CultureId of
                                // 7 with no culture of Id 7 gives "en" for both thread cultures.
                                var culture = e2.Result != null ? _cultures.FirstOrDefault(c => c.Id == e2.Result.CultureId) : null;

                                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture?.Name ?? "en");
                                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture?.Name ?? "en");

                                // Makes WPF elements format with the chosen culture by default.
                                // WPF accepts this override once per type, and the reconnect path
                                // does not repeat it.
                                FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));

                                // Authentication receives the password before the update and
                                // meter-point services start.
                                AuthenticationService.Initialize(password, isNewSession);

                                UpdateService.Initialize();

                                MeterPointRegistry.Initialize();
                            }
                        }).BeginExecute();
                    }
                }).BeginExecute();
        }

        /// <summary>
        /// Follows the same chain as OnConnectSuccess, except that the configuration, password and
        /// meter points are reloaded only for a new session. Neither the update service nor the
        /// language override is touched here.
        /// </summary>
        private void OnReconnectSuccess(bool isNewSession)
        {
            _isConnected = true;
            TryClose();

            new WebServiceResult<List<OspreyCulture>>(s1 => s1.ListCultures(), e1 =>
            {
                if (e1.EnsureExecuteOK())
                {
                    _cultures = e1.Result;

                    // With an existing session only the culture list is refreshed.
                    if (isNewSession)
                    {
                        new WebServiceResult<OspreyConfig>(s2 => s2.ListConfig(), e2 =>
                        {
                            if (e2.EnsureExecuteOK())
                            {
                                SecureString password = null;

                                if (StringEncryption.DecryptString(e2.Result.EncryptedWritePassword, out byte[] bytes))
                                    password = new NetworkCredential("", Encoding.UTF8.GetString(bytes)).SecurePassword;

                                var culture = e2.Result != null ? _cultures.FirstOrDefault(c => c.Id == e2.Result.CultureId) : null;

                                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture?.Name ?? "en");
                                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture?.Name ?? "en");

                                AuthenticationService.Initialize(password, isNewSession);

                                MeterPointRegistry.Initialize();
                            }
                        }).BeginExecute();
                    }
                }
            }).BeginExecute();
        }

        /// <summary>
        /// Errors that arrive after a success are ignored. Before one, each failure starts one
        /// delayed retry, and a failing retry calls back here, so attempts repeat until one
        /// succeeds.
        /// </summary>
        private void OnError(Exception error)
        {
            if (!_isConnected)
                Retry().Run();
        }

        /// <summary>
        /// Caliburn coroutine: the delay result completes before the connection attempt is yielded,
        /// so every retry waits the full timeout first.
        /// </summary>
        private IEnumerable<IResult> Retry()
        {
            yield return TimeDelayResult.Create(RetryMillisecondTimeout);

            if (!_reconnect)
                yield return ClientService.EstablishConnection(OnConnectSuccess, OnError).Sequence();
            else
                yield return ClientService.EstablishConnection(OnReconnectSuccess, OnError).Sequence();
        }

        /// <summary>
        /// Clearing _isConnected lets OnError retry, and setting _reconnect makes those retries use
        /// the reconnect callback as well.
        /// </summary>
        public void Reconnect()
        {
            _isConnected = false;
            _reconnect = true;
            ClientService.EstablishConnection(OnReconnectSuccess, OnError).Run();
        }

        /// <summary>
        /// Only publishes a disconnected message on the UI thread; any reconnection is left to
        /// subscribers of that message.
        /// </summary>
        public void FireReconnect()
        {
            ClientService.EventAggregator.PublishOnUIThreadAsync(new OspreyClientServiceMessage(ServerGatewayEvent.ServiceDisconnected));
        }

        /// <summary>
        /// First-connect entry point. Its retries run OnConnectSuccess, which also initialises the
        /// update service and overrides the WPF language.
        /// </summary>
        public void Connect()
        {
            _isConnected = false;
            _reconnect = false;
            ClientService.EstablishConnection(OnConnectSuccess, OnError).Run();
        }
    }
}
