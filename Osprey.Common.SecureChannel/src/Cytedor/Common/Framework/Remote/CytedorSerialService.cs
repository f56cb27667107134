/*
 * Runs one process-wide serial-port listener on a background thread. Start creates the single
 * instance under a static lock and starts the thread, which polls the port once a second. When
 * bytes arrive, the thread settles a protocol byte, authenticates over the port, and builds a
 * session, callback target and secure stub. It then hands the port to the session until that
 * session ends, and reopens the port for the next session unless cancelled. Stop detaches the
 * static instance and disposes it, which cancels the thread, waits up to five seconds and closes
 * the port.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Services;

namespace Osprey.Common.Framework.Remote
{
	public class OspreySerialService : IDisposable
	{
        /// <summary>
        /// Private so that instances only come from Start; the thread is created here but not
        /// started.
        /// </summary>
        private OspreySerialService(string serialDeviceName, TimeSpan timeout, Func<OspreySerialSession, ICallbackTargetInfo> targetFactoryMethod, Func<SerialPort, SecurityProvider> authenticate)
        {
            _serialDeviceName = serialDeviceName;
            _timeout = timeout;
            _authenticate = authenticate;
            _targetFactoryMethod = targetFactoryMethod;

	        _serviceThread = new CancelableThread(ServiceThreadEntry, "SerialReceiveService", new CancellationTokenSource());
        }

        /// <summary>
        /// A second Start while a service is running does nothing, and its arguments are ignored.
        /// </summary>
        public static void Start(string serialDeviceName, TimeSpan timeout, Func<OspreySerialSession, ICallbackTargetInfo> targetFactoryMethod, Func<SerialPort, SecurityProvider> authenticate)
		{
			lock (_syncLock)
			{
				if (_service != null)
				{
					return;
				}

                _service = new OspreySerialService(serialDeviceName, timeout, targetFactoryMethod, authenticate);
				_service._serviceThread.Start();
			}
		}

		/// <summary>
		/// The instance is detached under the lock but disposed outside it, so the
		/// up-to-five-second thread join does not hold _syncLock.
		/// </summary>
		public static void Stop()
		{
            OspreySerialService service = null;
			lock (_syncLock)
			{
                service = _service;
                _service = null;
			}
            service?.Dispose();
		}

        /// <summary>
        /// The port is disposed only after the join, so a thread that stopped in time is no longer
        /// using it.
        /// </summary>
        public void Dispose()
        {
	        _serviceThread?.Cancel();
	        _serviceThread?.Thread.Join(TimeSpan.FromSeconds(5));
	        if (_serviceThread?.Thread.IsAlive == true)
	        {
		        _logger.Warn(OspreyCommonLogs.ServiceThreadNotTerminated, "Serial port service thread failed to shutdown timeously");
	        }
            _serialPort?.Dispose();
            _serialPort = null;
        }

        /// <summary>
        /// Thread body: registers with the watchdog and runs the listen loop. The finally clears
        /// the thread and static instance fields whether the loop ended normally or with an error.
        /// </summary>
        private void ServiceThreadEntry(CancellationTokenSource tokenSource)
        {
			try
			{
    			_logger.Info(OspreyCommonLogs.SerialServiceInitialise, "Starting listing for incoming serial connection on port: " + _serialDeviceName);
				WatchdogService.DefaultService.AddWatch(_serviceThread, false);

                ServiceThread(tokenSource);
				_logger.Info(OspreyCommonLogs.SerialServiceTerminate, "Serial listening terminated on port: " + _serialDeviceName);

			}
			catch (Exception e)
			{
				Console.WriteLine("An error cause the RPC serial server thread to exit: " + e);
				_logger.Error(OspreyCommonLogs.ConnectionListenerMethodCallReceive, "An error cause the RPC server thread to exit", e);

	            // Raised only when the loop exits with an exception, not on a normal cancellation.
	            ServiceTerminatedWithError?.Invoke(this, EventArgs.Empty);
			}
        	finally
			{
				WatchdogService.DefaultService.RemoveWatch();
				_serviceThread = null;
				_service?.Dispose();
				_service = null;
			}
        }

		private void ServiceThread(CancellationTokenSource tokenSource)
		{
			// The port is opened at 115200 baud, 8 data bits, no parity and one stop bit, with
			// read and write timeouts taken from the service timeout.
			_serialPort = new SerialPort(_serialDeviceName, 115200, Parity.None, 8, StopBits.One)
			              {
				              ReadTimeout = (int)_timeout.TotalMilliseconds,
				              WriteTimeout = (int)_timeout.TotalMilliseconds
			              };
			_serialPort.Open();

            byte[] protocolRequest = new byte[1];
		    CancellationToken ct = tokenSource.Token;
			while (!ct.IsCancellationRequested)
			{
				// While idle, the loop sleeps one second per pass and pats the watchdog, so a
				// cancellation is noticed within about a second.
				if (_serialPort.BytesToRead > 0)
				{
                    _logger.Info(OspreyCommonLogs.SerialServiceConnecting, "Handling incoming serial connection on: " + _serialDeviceName);

	                // The first byte is the requested protocol version, capped at 3 and echoed
	                // back: a request of 5 gets 3, and a request of 2 gets 2.
	                _serialPort.Read(protocolRequest, 0, 1);
	                int version = Math.Min((int)protocolRequest[0], 3);
	                protocolRequest[0] = (byte)version;
	                _serialPort.Write(protocolRequest, 0, 1);

                    OspreySerialSession session = new OspreySerialSession(_timeout, tokenSource)
                    {
	                    ProtocolVersion = version
                    };
                    // Order matters: authentication runs over the port first, then the target
                    // factory receives the session, and the stub is built around the session with
                    // that security provider.
                    SecurityProvider securityProvider = _authenticate(_serialPort);
                    ICallbackTargetInfo callbackTarget = _targetFactoryMethod(session);

                    session.CallbackTarget = callbackTarget;
                    var stub = SecureStubFactory.Create(session);
                    stub.SecurityProvider = securityProvider;

                    _serialPort.WriteLine(8.4f.ToString());

                    _logger.Info(OspreyCommonLogs.SerialServiceInitialised, "Completed initialization, handling communication on: " + _serialDeviceName);
                    
                    // This call blocks for the whole session; afterwards the session and port are
                    // disposed, and a fresh port is opened only if no cancellation is pending.
                    session.HandleIncomingCalls(_serialPort, stub, callbackTarget);
			        session.Dispose();
					_serialPort.Dispose();

                    if (!ct.IsCancellationRequested)
					{
						_serialPort = new SerialPort(_serialDeviceName, 115200, Parity.None, 8, StopBits.One)
						              {
							              ReadTimeout = (int) _timeout.TotalMilliseconds,
							              WriteTimeout = (int) _timeout.TotalMilliseconds
						              };
						_serialPort.Open();

						_logger.Info(OspreyCommonLogs.SerialServiceReady,
							"Closed serial session, ready to serve new session on: " + _serialDeviceName);

					}
            	}
				else
				{
					Thread.Sleep(1000);
					WatchdogService.DefaultService.Pat();
				}
			}
		}

	    public static event EventHandler ServiceTerminatedWithError = (s, e) => { };

        public static bool UseLatestProtocol { get; set; }
	    private static object _syncLock = new object();
        private string _serialDeviceName;
        private static OspreySerialService _service = null;
        private SerialPort _serialPort;
		private CancelableThread _serviceThread;
        private Func<OspreySerialSession, ICallbackTargetInfo> _targetFactoryMethod;
        private TimeSpan _timeout;
        private IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();
        private Func<SerialPort, SecurityProvider> _authenticate;
	}
}
