namespace Osprey.Light.Client.Interfaces.Framework
{
    /// <summary>
    /// Marks a workspace's view.
    /// </summary>
    public interface IWorkspaceView
    {
    }
}
