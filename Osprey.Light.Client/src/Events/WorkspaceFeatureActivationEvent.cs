/*
 * Message naming a workspace feature to activate.
 */
namespace Osprey.Light.Client.Events
{
    public class WorkspaceFeatureActivationEvent
    {
        public string FeatureName { get; set; }
    }
}
