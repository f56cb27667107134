using NLog;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.ServiceModel.Channels;
using Osprey.Common.ServerGateway.Services;
using Osprey.Light.Services.Services;


namespace Osprey.Common.Services
{
	/// <summary>
	/// Composes the MEF parts and configures the host first, then starts the host thread. That
	/// thread starts the gateway and remote-service threads and keeps polling Running until Stop
	/// clears it.
	/// </summary>
	public abstract class OspreyServiceHostBase
	{
		#region constructor
		protected OspreyServiceHostBase()
		{
			// Logically it seems like MEF composition and configuration should happen
			// in the configuration thread.  But practically, if it doesn't happen first,
			// there can be some non-deterministic errors during MEF initialization
			_container = Compose();
			Configure();

            try
            {
                // Failures while setting the logging level are swallowed, so the host still starts
                // without a config DAL.
                var configDal = _container.GetExport<IOspreyConfigDal>().Value;
                configDal.InitLoggingLevel();
            }
            catch
            { }

			// The host thread is started from the constructor, so it can run before the
			// constructor of a derived class has finished. Running is set before it starts, so a
			// Stop or WaitForKeyPress right after construction finds the host running.
			Running = true;
			_hostThread = new Thread(HostThreadProc);
			_hostThread.Start();
		}
		#endregion constructor

		#region fields
		protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// The field is static, so every instance shares it. Stop joins this thread and then sets
		/// it to null.
		/// </summary>
		protected static Thread _hostThread;


		/// <summary>
		/// The single MEF composition container.  It is composed in the constructor. 
		/// </summary>
		protected CompositionContainer _container = null;

		/// <summary>
		/// WCF service host for the subscription/callback duplex HTTP binding
		/// </summary>
		protected IWcfServiceConfig _ospreyLightClientSubscriptionHttpHostConfig;

		/// <summary>
		/// The Osprey Server Gateway
		/// </summary>
		protected OspreyServerGateway _serverGateway = null;

		/// <summary>
		/// WCF service host for the meter Net.Tcp
		/// </summary>
		protected WcfServiceHost _meterNetTcpHost = null;

		/// <summary>
		/// WCF service host for the Osprey Light client Basic HTTP
		/// </summary>
		protected WcfServiceHost _ospreyClientBasicHttpHost = null;

		/// <summary>
		/// WCF service host for the Osprey Client Duplex HTTP
		/// </summary>
		protected WcfServiceHost _ospreyClientDuplexHttpHost = null;

		/// <summary>
		/// This thread is for starting up remote services
		/// </summary>
		protected Thread _remoteServiceThread = null;

		/// <summary>
		/// Thread in which the Server Gateway runs
		/// </summary>
		protected Thread _serverGatewayThread = null;

		/// <summary>
		/// Flag to indicate when the server gateway is ready to accept
		/// clients.
		/// </summary>
		protected bool _serverGatewayReady = false;

		/// <summary>
		/// Flag to indicate when the meter Net.Tcp channel is ready to accept clients.
		/// </summary>
		protected bool _meterNetTcpHostReady = false;

		/// <summary>
		/// Flag to indicate when the Ospfey Client Basic HTTP channel is ready to accept client.
		/// </summary>
		protected bool _ospreyClientBasicHttpHostReady = false;

		/// <summary>
		/// Flag to indicate when the Osprey Client Duplex HTTP  channel is ready to accept client.
		/// </summary>
		protected bool _ospreyClientDuplexHttpHostReady = false;

		/// <summary>
		/// Flag to indicate when the Secure meter Net.Tcp channel is ready to accept client.
		/// </summary>
		protected bool _meterSecureNetTcpHostReady = false;

		/// <summary>
		/// Flag to indicate if we detected a console
		/// </summary>
		protected bool _consoleMode = false;

		/// <summary>
		/// Service host for reports
		/// </summary>
		protected ServiceHost _reportServiceHost = null;

		#endregion fields

		#region thread proc constants
		protected static class ThreadConstants
		{
			public const string OspreyClientBasicHttpHostThreadName = "OspreyClientWcfBasicHttpHostThread";
			public const string RemoteServiceThreadName = "RemoteServiceThread";
			public const string ServerGatewayThreadName = "ServerGatewayThread";
		}

		#endregion thread proc constants

		#region properties
		public abstract string DbName { get; }
		protected bool Running { get; set; }

		/// <summary>
		/// True only when all five ready flags are set. The two flags set by the methods shown here
		/// take the lock, but the gateway flag is set without it.
		/// </summary>
		protected bool Initialized
		{
			get
			{
                lock (syncRoot)
                {
                    return _serverGatewayReady
                            && _ospreyClientBasicHttpHostReady
                            && _ospreyClientDuplexHttpHostReady
                            && _meterSecureNetTcpHostReady
                            && _meterNetTcpHostReady;
                }
			}
		}		
		#endregion properties

		#region public interface

		/// <summary>
		/// Stop everything in an orderly way.
		/// </summary>
		public virtual void Stop()
		{
			if (Running)
			{
				// The host loop, the gateway thread and the remote-service thread all poll Running
				// and wind down once it is false.
				Running = false; // will cause all the threads to wrap up

                if(_reportServiceHost != null)
                {
                    _reportServiceHost.Close(TimeSpan.FromSeconds(5));
                    _reportServiceHost = null;
                }

				if (_hostThread != null)
				{
					// wait for the host thread finish ensuring all other threads have done that
					// and closed services etc
					_hostThread.Join();
					_hostThread = null;
				}
			}
		}

        public void WaitForKeyPress()
        {
            DoWaitForKeyPress();
        }
		#endregion public interface

		#region private thread

		/// <summary>
		/// The main host thread.  It creates and starts all the server
		/// worker threads, and stops the service when the client requests it
		/// </summary>
		internal void HostThreadProc()
		{
			OutputStartupInfo();

			StartServiceThreads();

			while (Running)
			{
				Thread.Sleep(50);
			}

			// Runs only once Running is false, and gives each worker thread up to 5 seconds.
			WaitForThreads();           
		}
		#endregion private thread

		#region virtual implementation
		/// <summary>
		/// Creates the server gateway hosted by this service.
		/// </summary>
		protected abstract OspreyServerGateway CreateServerGateway();

		/// <summary>
		/// Wait for server threads to finish
		/// </summary>
		protected virtual void WaitForThreads()
		{
			lock (syncRoot)
			{
				// The key prompt is only logged. The joins below do not wait for a key.
				if (_consoleMode)
				{
					_logger.Info("Press any key to finish");
				}

				if (_serverGatewayThread != null)
				{
					_serverGatewayThread.Join(5000);
				}

				if (_remoteServiceThread != null)
				{
					_remoteServiceThread.Join(5000);
				}
			}
		}

		/// <summary>
		/// Wait for Console.ReadLine or the Running flag to become false
		/// </summary>
		protected void DoWaitForKeyPress()
		{
			_consoleMode = true;

			lock (syncRoot)
			{
				Console.WriteLine("Press Q to Stop, B to broadcast msg");
                Console.WriteLine("  Broadcast B:  Will broadcast an available message to all connected clients"); 
			}

			bool waiting = true;

			do
			{
				if (Console.KeyAvailable)
				{
					var key = Console.ReadKey(true);
					// Input is uppercased, so "b" and "q" work the same as "B" and "Q". Other keys
					// are ignored.
					switch (key.KeyChar.ToString().ToUpper())
					{
						case "B":
                            ServerGatewayBase.BroadcastServerAvailable(DataContracts.Constants.ServerGatewayTypes.DnpServer);
							break;
						case "Q":
							waiting = false;
							break;
					}
				}
				else
				{
					Thread.Sleep(100);
				}
			}
			while (waiting && Running);
		}

		/// <summary>
		/// Create subscribable server gateway, add it as an export, and compose it
		/// in the MEF container.  Even derived classes have to call this before composing
		/// their own MEF parts since the server gateway is imported by many parts.
		/// </summary>
		protected void StartServerGatewayHelper()
		{
			// The gateway has to be exported before other parts import it, so it is composed here
			// ahead of any part that depends on it.
			_serverGateway = CreateServerGateway();
			AttributedModelServices.SatisfyImportsOnce(_container, _serverGateway);
			var batch = new CompositionBatch();
			batch.AddExportedValue(_serverGateway);
			_container.Compose(batch);
		}

		protected virtual void StartServiceThreads()
		{
			// The gateway export must exist before either worker thread starts and resolves parts
			// that import it.
			StartServerGatewayHelper();

			_remoteServiceThread = new Thread(RemotingServiceThreadProc)
			{
				Name = ThreadConstants.RemoteServiceThreadName
			};

			_serverGatewayThread = new Thread(ServerGatewayThreadProc)
			{
				Name = ThreadConstants.ServerGatewayThreadName
			};

			_remoteServiceThread.Start();
			_serverGatewayThread.Start();
		}

		protected virtual SecureServerGatewayService CreateSecureServerGateway(OspreyRemoteSession session)
		{
			var secureServerGateway = new SecureServerGatewayService { RemoteSession = session };
			
			AttributedModelServices.SatisfyImportsOnce(_container, secureServerGateway);
			
			return secureServerGateway;            
		}

		protected virtual void RemotingServiceThreadProc()
		{
			try
			{
				var counter = 0;
				while (Running)
				{
					counter++;
					// With the 1-second sleep, Start is called again roughly every 30 seconds: on
					// counts 1, 31, 61 and so on.
					if (counter % 30 == 1)
					{
						OspreyRemoteService
							.Start(ServerGatewayBase.MeterReceivePort, 
							ServerGatewayBase.MeterSendPort,
							CreateSecureServerGateway, 
							TimeSpan.FromSeconds(600), 
							TimeSpan.FromSeconds(300),
							null, 
							false, 
							true,
							null);
					}
					
					Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				_logger.ErrorException("An exception was thrown in the secure services thread: ", e);
			}
			finally
			{
				// Runs whether the loop exits normally or because of an exception, so the remote
				// service is always stopped.
				OspreyRemoteService.Stop();
			}

		}

		protected void ServerGatewayThreadProc()
		{
			// Run is called before the try, so if it throws, Stop(true) is not called and the
			// ready flag stays false.
			_serverGateway.Run();
			try
			{
				_serverGatewayReady = true;

				while (Running)
				{
					Thread.Sleep(50);
				}
			}
			finally
			{
				// The gateway is stopped on this same thread once Running turns false.
				_serverGateway.Stop(true);
			}
		}

		/// <summary>
		/// Create the service config for the subscription HTTP host.
		/// </summary>
		protected virtual void Configure()
		{
			_ospreyLightClientSubscriptionHttpHostConfig = CreateConfigurationForOspreyLightClientSubsciptionHttpHost();
		}

		protected virtual WcfServiceConfig CreateConfigurationForOspreyLightClientSubsciptionHttpHost()
		{
			return new WcfServiceConfig
			{
				BaseServiceUri = "ospreylightclientsubscriptionservice.svc",
				Host = "localhost",
				MexUri = "ospreylightclientsubscriptionservice.svc/mex",
				Port = 27030,
				BindingType = WcfServiceBindingType.HTTP,
				Compress = false,
				Encrypt = false,
				CreatePolicyRetrieverEndpoint = true,
				UseSilverlightFaultBehavior = true,
			};
		}

		/// <summary>
		/// Compose the MEF container so that all parts are accessible
		/// </summary>
		protected virtual CompositionContainer Compose()
		{
			// Each catalog adds the assembly that contains the given type. All of them have to be
			// added before Compose is called.
			MefComposer.Instance.AddCatalog(new AssemblyCatalog(Assembly.GetAssembly(typeof(IMeterPointService))));
			MefComposer.Instance.AddCatalog(new AssemblyCatalog(Assembly.GetAssembly(typeof(DataAccess.MeterPointsDal))));
			MefComposer.Instance.AddCatalog(new AssemblyCatalog(Assembly.GetAssembly(typeof(LogService))));

			MefComposer.Instance.AddCatalog(new AssemblyCatalog(Assembly.GetAssembly(typeof(Osprey.Light.Reports.Interfaces.IReportTask))));

			MefComposer.Instance.Compose();
			
			return MefComposer.Instance.Container;
		}
		#endregion virtual implementation

		#region protected utility functions
		/// <summary>
		/// Mark the client service as ready
		/// </summary>
		protected void OutputOspreyLightClientServiceHttpHostStartupInfo()
		{
			lock (syncRoot)
			{
				_ospreyClientBasicHttpHostReady = true;
			}
		}

		protected void OutputOspreyClientSubscriptionServiceHttpHostStartupInfo()
		{
			lock (syncRoot)
			{
				_ospreyClientDuplexHttpHostReady = true;
			}
		}

		/// <summary>
		/// Log the version information
		/// </summary>
		protected void OutputStartupInfo()
		{
			lock (syncRoot)
			{
				// The second placeholder is the current UTC year.
				_logger.Info("Osprey Server {0}.  (c) Continental Ralralin 2003-{1}", DataContracts.Constants.VersionString,
					DateTime.UtcNow.Date.Year);
			}
		}
		#endregion protected utility functions

        protected readonly object syncRoot = new object();
    }
}
