/*
 * Instrument features identified by index 0 to 4, not by bit flag.
 */
namespace Osprey.Common
{
    public enum InstrumentFeatures
    {
        IEC61850 = 0x00,
        DNP3 = 0x01,
        FtpExportServer = 0x02,
        PTPServer = 0x03,
        ElveTec= 0x04
    }
}
