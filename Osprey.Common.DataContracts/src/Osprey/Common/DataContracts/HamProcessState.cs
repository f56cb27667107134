/*
 * Process states with implicit values: UNKNOWN 0, RUN 1, STOP 2 and IGNORE 3.
 */
namespace Osprey.Common.DataContracts
{
    public enum HamProcessState
    {
        UNKNOWN = 0,

        RUN,

        STOP,

        IGNORE
    }
}
