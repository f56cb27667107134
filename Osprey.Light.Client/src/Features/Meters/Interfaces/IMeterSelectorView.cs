namespace Osprey.Light.Client.Features.Meters.Interfaces
{
    /// <summary>
    /// Marks the meter (instrument) selector.
    /// </summary>
    public interface IMeterSelectorView
    {
    }
}
