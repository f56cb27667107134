/*
 * Instrument features with implicit values 0 to 7; inserting a member renumbers later ones.
 */
namespace Osprey.Common;

public enum InstrumentFeatures
{
    IEC61850,
    DNP3,
    FtpExportServer,
    PTPServer,
    ElveTec,
    PMUServer,
    UserDefinedTypes,
    OscillationPMU
}
