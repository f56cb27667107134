namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    /// <summary>
    /// Marks the meter point selector (view and view model) for the workspace's selector pane.
    /// </summary>
    public interface IMeterPointSelectorView
    {
    }
}
