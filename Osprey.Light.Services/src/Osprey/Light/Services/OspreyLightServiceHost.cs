using Osprey.Common;
using Osprey.Common.DataAccess;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Common.Services;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Osprey.Common.Framework;
using Osprey.Light.Providers;
using Osprey.Light.ServerGateway;
using Osprey.Light.ServerGateway.Legacy;

namespace Osprey.Light.Services
{
    /// <summary>
    /// Service host for Osprey Light, working on the OspreyLightDb database.
    /// </summary>
    public sealed class OspreyLightServiceHost : OspreyLightServiceHostBase
    {
        public override string DbName { get { return "OspreyLightDb"; } }
    }

    public abstract class OspreyLightServiceHostBase : OspreyServiceHostBase
    {
        /// <summary>
        /// Method to determine if the running service is compatible with the data layer
        /// </summary>
        /// <param name="reqVersion">required service version</param>
        /// <param name="dbVersion">current database version</param>
        /// <returns>true if the database version is at least the required version</returns>
        private bool DbIsCompatible(string reqVersion, string dbVersion)
        {
            // This compares strings by character, so the versions must keep the zero-padded width:
            // "005.012.001" sorts below "005.013.000", but an unpadded "5.9" would sort above
            // "5.12".
            return (reqVersion.CompareTo(dbVersion) <= 0);
        }

        public OspreyLightServiceHostBase()
        {
            try
            {
                // wait a while for a server gateway to start itself.
                int waitCount = 10;

                // At most ten checks with 100 ms pauses, about one second, and then startup goes
                // on without a gateway.
                while (waitCount-- > 0)
                {
                    // stop waiting as soon as we get any server gateway
                    if (MefComposer.Instance.Container.GetExports<OspreyServerGateway>().GetEnumerator().MoveNext())
                        break;

                    Thread.Sleep(100);
                }

                // add the legacy gateway unless it is disabled in the configuration
                while (!ConfigurationManager.AppSettings.AllKeys.Contains("DisableLegacyGateway"))
                {
                    // The loop body runs at most once because of the break, so it acts as an if on
                    // the key.
                    var psaGateway = new OspreyLightLegacyServerGateway(0);
                    AttributedModelServices.SatisfyImportsOnce(_container, psaGateway);

                    var batch = new CompositionBatch();
                    batch.AddExportedValue(psaGateway);
                    _container.Compose(batch);

                    break;
                }

                // retrieve the current db veresion number
                OspreyConfigDal oConfigDal = new OspreyConfigDal();
                AttributedModelServices.SatisfyImportsOnce(_container, oConfigDal);

                // this is the required database version number for any new service executable
                var reqVersion = "005.012.001";
                var prefVersion = "005.012.001";
                // A database version below the required version stops startup unless forced; one
                // below the preferred version only produces a warning.
                var dbVersion = oConfigDal.GetDatabaseVersion();

                if (!this.DbIsCompatible(reqVersion, dbVersion))
                {
                    _logger.Error(string.Format("Database version is not compatible with the application. Version required: {0}; Version found: {1}"
                                                , reqVersion, dbVersion));

                    // Only the exact lowercase value "true" forces startup; a missing key or any
                    // other value leads to the exit branch.
                    string forceStart = ConfigurationManager.AppSettings["ForceDBVersionMismatchStartup"];
                    if (forceStart != null && forceStart.Equals("true"))
                    {
                        _logger.Warn("Starting up regardless as {0}=true", "ForceDBVersionMismatchStartup");
                    }
                    else
                    {
                        _logger.Error("Exiting as {0}=false", "ForceDBVersionMismatchStartup");
                        // Throwing here stops the host from being constructed.
                        throw new InvalidOperationException(string.Format("Database version is not compatible with the application. Version required: {0}; Version found: {1}"
                                                , reqVersion, dbVersion));
                    }
                }

                if (!this.DbIsCompatible(prefVersion, dbVersion))
                {
                    _logger.Warn(string.Format("Database version is not preferred for the application, but should continue to work. Version preferred: {0}; Version found: {1}"
                                                , prefVersion, dbVersion));
                }
            }
            catch (ReflectionTypeLoadException le)
            {
                StringBuilder b = new StringBuilder();
                // Every loader exception is listed, with its fusion log when it is a missing file,
                // because the outer exception alone does not name the assembly.
                foreach (Exception exSub in le.LoaderExceptions)
                {
                    b.AppendLine(exSub.Message);
                    System.IO.FileNotFoundException exFileNotFound = exSub as System.IO.FileNotFoundException;
                    if (exFileNotFound != null)
                    {
                        if (!string.IsNullOrEmpty(exFileNotFound.FusionLog))
                        {
                            b.AppendLine("Fusion Log:");
                            b.AppendLine(exFileNotFound.FusionLog);
                        }
                    }
                    b.AppendLine();
                }

                Console.WriteLine(b.ToString());
                _logger.Error("Exiting...");
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception was thrown reading the database version: " + ex.Message);
                _logger.Error("Exiting...");
                throw;
            }
        }

        protected override OspreyServerGateway CreateServerGateway()
        {
            // return a server gateway that can talk to both Osprey and Osprey Light
            return new OspreyLightServerGateway(5) { IsOspreyLight = true };
        }

        protected override void StartServiceThreads()
        {
            base.StartServiceThreads();
            // Remote client sessions use fixed ports 27032 and 27030 with a one-minute time span.
            OspreyRemoteService.Start(27032, 27030, new TimeSpan(0, 1, 0), CreateLiteServices, null, true, null);
        }

        private ICallbackTargetInfo CreateLiteServices(OspreyRemoteSession session)
        {
            // The service is cast to the concrete type, so an export of another type would give
            // null and fail on the next line.
            OspreyLightServices service = MefComposer.Instance.Container.GetExport<IElveTecService>().Value as OspreyLightServices;
            service.RemoteSession = session;
            // Each session gets its own callback proxy, so client callbacks go back to the session
            // that opened them.
            var proxy = SecureProxyFactory<IOspreyClientCallback>.CreateProxy(session, null);
            service.ClientService = (IOspreyClientCallback)proxy.GetTransparentProxy();
            return service;
        }

        protected override CompositionContainer Compose()
        {
            // Reference the provider type so that its assembly gets loaded.
            Type cqType = typeof(FbOspreySqlProvider);
            // The provider catalog is added first.
            MefComposer.Instance.AddCatalog(new TypeCatalog(cqType));
            // These catalogs have to be registered before the base composition builds the
            // container.
            MefComposer.Instance.AddCatalog(new AssemblyCatalog(Assembly.GetAssembly(typeof(OspreyLightServices))));

            return base.Compose();
        }
    }
}
