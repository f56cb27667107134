/*
 * Drives the connection to the server at startup and after a lost connection. Connect and
 * Reconnect both clear the connected flag, record which mode is in use, and run the client
 * service's connection routine with a matching success callback and a shared error callback. On
 * success the screen closes and the authentication service, update service and meter point
 * registry are initialised, though a reconnect does this only when the server reports a new
 * session and never reinitialises the update service. A server fault closes the screen and shows
 * an error dialog, while any other error before connecting schedules a delayed retry in the mode
 * stored in _reconnect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Events.UserSessionEvents;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services.UserSessionServices;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.Exceptions;
using Osprey.Light.Client.Services;
using System.ServiceModel;
using System.Threading;

namespace Osprey.Light.Client.Features.Shell
{
	[Export(typeof(StartupViewModel))]
	[PartCreationPolicy(CreationPolicy.Shared)]
	public class StartupViewModel : Screen
	{
		/// <summary>
		/// Delay before each retry in milliseconds, so 5000 waits five seconds.
		/// </summary>
		private const int RetryMillisecondTimeout = 5000;

		/// <summary>
		/// Set by Reconnect and cleared by Connect; Retry reads it to pick the success callback for
		/// the next attempt.
		/// </summary>
		private bool _reconnect;
		/// <summary>
		/// Becomes true only in the success callbacks; OnError reads it to decide whether an error
		/// should trigger a retry.
		/// </summary>
		private bool _isConnected;
		private Thread _pingThread;

		[ImportingConstructor]
        public StartupViewModel(OspreyClientService clientService, MeterPointRegistry meterPointRegistry, OspreyUpdateService updateService, OspreyAuthenticationService authenticationService)
		{
			ClientService = clientService;
            UpdateService = updateService;
            AuthenticationService = authenticationService;

			MeterPointRegistry = meterPointRegistry;
		}

		#region Public Nonbinding Properties

		public OspreyClientService ClientService { get; set; }
        public OspreyUpdateService UpdateService { get; set; }
        public OspreyAuthenticationService AuthenticationService { get; set; }
		private MeterPointRegistry MeterPointRegistry { get; set; }
		#endregion

		#region Public Binding Properties
		public bool IsConnected
		{
			get { return _isConnected; }
			set { _isConnected = value; }
		}
		#endregion

		protected override void OnActivate()
		{
			base.OnActivate();

			DisplayName = ApplicationStrings.StartupView_Title;
		}

		#region Public Methods
		/// <summary>
		/// Reconnects to the app and ensures events are subscribed
		/// </summary>
		public void Reconnect()
		{
			_isConnected = false;
			_reconnect = true;
            ClientService.EstablishConnection(OnReconnectSuccess, OnError).Run(null, null);
		}

		public void Connect()
		{
			_isConnected = false;
			_reconnect = false;
            ClientService.EstablishConnection(OnConnectSuccess, OnError).Run(null, null);
		}
		#endregion

		#region Private Methods

		// WCF Callbacks - These get called when connecting or reconnecting to the server
		private void OnConnectSuccess(bool isNewSession)
		{
			_isConnected = true;
			TryClose();

            // The write password comes from the app settings when the key exists; otherwise null
            // is passed to the authentication service.
            var writePassword = ClientService.AppSettings.ContainsKey("WritePassword")
                                      ? ClientService.AppSettings["WritePassword"]
                                      : null;
            AuthenticationService.Initialize(writePassword, isNewSession);
            UpdateService.Initialize();

			MeterPointRegistry.Initialize();
		}

		private void OnReconnectSuccess(bool isNewSession)
		{
			_isConnected = true;
			TryClose();

			// A reconnect that resumes the existing session leaves the services as they were
			// initialised before.
			if (isNewSession)
			{
                var writePassword = ClientService.AppSettings.ContainsKey("WritePassword")
                                      ? ClientService.AppSettings["WritePassword"]
                                      : null;
                AuthenticationService.Initialize(writePassword, isNewSession);
				MeterPointRegistry.Initialize();
			}
		}

		private void OnError(Exception error)
		{
			// If not connected then the error is due to lost connection.
			// If we are already connected then it is just individual service errors which we catch elsewhere, no need to retry

			if (error is FaultException)
			{
				// Server faults are reported rather than retried, and the startup screen closes
				// before the dialog is shown.
				TryClose();
				ErrorHelper.ShowErrorDialog(error);
			}
			else if (!_isConnected)
			{
                // Any other error while not yet connected is treated as a lost connection and
                // starts a retry sequence.
                Retry().Run(null, null);

			}
		}

		private IEnumerable<IResult> Retry()
		{
			// Wait first, then try again; a failure in that attempt comes back through OnError,
			// which starts another Retry, so attempts repeat every five seconds until one succeeds
			// or a fault arrives.
			yield return TimeDelayResult.Create(RetryMillisecondTimeout);

			// If first attempt to connect
			if (!_reconnect)
                yield return ClientService.EstablishConnection(OnConnectSuccess, OnError).Sequence();
			else
                yield return ClientService.EstablishConnection(OnReconnectSuccess, OnError).Sequence();
		}
		#endregion
	}
}
