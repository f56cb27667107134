/*
 * Marks whether data comes from Osprey (0) or from an instrument (1).
 */
namespace Osprey.Common.DataContracts
{
    public enum DataSource
    {
        Osprey,
        Instrument
    }
}
