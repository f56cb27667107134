namespace Osprey.Light.Client.Features.Meters.Interfaces
{
    /// <summary>
    /// Marks the view model that adds meters (instruments) from meter files.
    /// </summary>
    public interface IImportMetersViewModel
    {
    }
}
