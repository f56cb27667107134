/*
 * Message object naming a workspace feature; it has no constructor.
 */
namespace Osprey.Light.Client.Events
{
    public class WorkspaceFeatureActivationEvent
    {
        public string FeatureName { get; set; }
    }
}
