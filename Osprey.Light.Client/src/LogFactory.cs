using Osprey.Common;

namespace Osprey.Light.Client
{
    /// <summary>
    /// The client's log factory: every logger it makes writes through Log.Silverlight.Logger (OspreyLogger).
    /// </summary>
    internal class LogFactory : IOspreyLogFactory
    {
        public IOspreyLogger<T> CreateLogger<T>(OspreyLogNamespaces logNamespace, object state) where T : struct
        {
            return new OspreyLogger<T>(logNamespace);
        }
    }
}
