/*
 * PTP clock role: Slave (0, the default) or Boundary (1).
 */
namespace Osprey.Common.DataContracts
{
    public enum PtpClockMode
    {
        Slave = 0,
        Boundary = 1
    }
}
