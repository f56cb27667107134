namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    /// <summary>
    /// Marks the meter point selector's button bar (view and view model).
    /// </summary>
    public interface IMeterPointSelectorControlsView
    {
    }
}
