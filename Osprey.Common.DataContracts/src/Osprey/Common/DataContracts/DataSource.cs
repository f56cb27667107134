/*
 * Tells whether data came from Osprey (0, the default) or an instrument (1).
 */
namespace Osprey.Common.DataContracts
{
    public enum DataSource
    {
        Osprey = 0,
        Instrument = 1
    }
}
