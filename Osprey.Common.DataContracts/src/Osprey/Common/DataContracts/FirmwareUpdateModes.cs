/*
 * Selects the component a firmware update targets, or All or Manual.
 */
namespace Osprey.Common.DataContracts
{
    public enum FirmwareUpdateModes
    {
        MeterGateway = 0,
        Storer = 1,
        Kernel = 2,
        Android = 3,
        All = 4,
        Manual = 5,
    }
}
