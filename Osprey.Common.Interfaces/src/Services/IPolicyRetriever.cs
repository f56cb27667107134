using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Osprey.Common.Interfaces.Services
{
    /// <summary>
    /// Interface for retrieving a flash and silverlight policy for existing in service.
    /// </summary>
    [ServiceContract]
    public interface IPolicyRetriever
    {
        /// <summary>
        /// Served over HTTP GET at the fixed path the Silverlight runtime requests before allowing
        /// cross-domain calls.
        /// </summary>
        [OperationContract][WebGet( UriTemplate = "/clientaccesspolicy.xml" )]
        Stream GetSilverlightPolicy();

        /// <summary>
        /// Served at the fixed path Flash requests; the path must not change or those clients are
        /// refused.
        /// </summary>
        [OperationContract][WebGet( UriTemplate = "/crossdomain.xml" )]
        Stream GetFlashPolicy();
    }
}
