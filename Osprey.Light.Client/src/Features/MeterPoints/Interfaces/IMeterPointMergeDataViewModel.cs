namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    /// <summary>
    /// Marks the merge-meter-points detail view model.
    /// </summary>
    public interface IMeterPointMergeDataViewModel
    {
    }
}
