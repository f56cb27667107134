/*
 * Selects which firmware component an update targets, or All, or Manual.
 */
namespace Osprey.Common.DataContracts
{
    public enum FirmwareUpdateModes
    {
        MeterGateway,
        Storer,
        Kernel,
        Android,
        All,
        Manual
    }
}
