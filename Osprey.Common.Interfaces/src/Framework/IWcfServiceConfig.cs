using System.Security.Cryptography.X509Certificates;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Framework
{
    /// <summary>
    /// WCF service configuration interface
    /// </summary>
    public interface IWcfServiceConfig
    {        
        /// <summary>
        /// Service host
        /// </summary>
        string Host { get; set; }

        /// <summary>
        /// Base service URI
        /// </summary>
        string BaseServiceUri { get; set; }

        /// <summary>
        /// Service mex URI
        /// </summary>
        string MexUri { get; set; }
        
        /// <summary>
        /// Service port
        /// </summary>
        int? Port { get; set; }

        /// <summary>
        /// Service binding type.
        /// default BinddingType.DuplexHttp
        /// </summary>
        WcfServiceBindingType BindingType { get; set; }

        /// <summary>
        /// Enable encryption.
        /// default false.
        /// </summary>
        bool Encrypt { get; set; }

        /// <summary>
        /// Enable compression
        /// default false.
        /// </summary>
        bool Compress { get; set; }

        /// <summary>
        /// Create policy retriever endpoint for cross domain access
        /// default false
        /// </summary>
        bool CreatePolicyRetrieverEndpoint { get; set; }

        /// <summary>
        /// Use Silverlight fault behavior.
        /// default false
        /// </summary>
        bool UseSilverlightFaultBehavior { get; set; }
        
        /// <summary>
        /// Server gateway type this service configuration applies to.
        /// </summary>
        Constants.ServerGatewayTypes ServerType { get; set; }
    }

    /// <summary>
    /// Transport used for a WCF service endpoint; DuplexHttp is the first member and so the enum's
    /// default value. HTTP and HTTPS are the plain and secured HTTP transports the host factory tests for.
    /// </summary>
    public enum WcfServiceBindingType
    { 
        DuplexHttp, BasicHttp, NetTcp, HTTP, HTTPS
    }
}
