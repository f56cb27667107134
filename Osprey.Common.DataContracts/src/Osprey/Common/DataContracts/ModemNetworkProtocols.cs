/*
 * Radio access technologies with explicit values 0 to 7, running from Gsm to Eutran.
 */
namespace Osprey.Common.DataContracts
{
    public enum ModemNetworkProtocols
    {
        Gsm = 0,
        GsmCompact = 1,
        Utran = 2,
        GsmEgprs = 3,
        UtranHsdpa = 4,
        UtranHsupa = 5,
        UtranHsdpaHsupa = 6,
        Eutran = 7
    }
}
