using System.Reactive.Linq;

using Caliburn.Micro;

namespace Osprey.Light.Client.Framework
{
    internal static class ExtensionMethods
    {
        /// <summary>
        /// Every Publish call is delivered on the UI thread, so handlers may touch controls
        /// directly.
        /// </summary>
        public static void Publish(this IEventAggregator x, object message) { x.PublishOnUIThread(message); }
    }
}
