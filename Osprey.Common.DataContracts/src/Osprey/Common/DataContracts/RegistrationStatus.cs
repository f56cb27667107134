/*
 * Registration kinds with explicit values 0 to 4; None, value 0, is the default.
 */
namespace Osprey.Common.DataContracts
{
    public enum RegistrationStatus
    {
        None = 0,
        Account = 1,
        StandAlone = 2,
        Enterprise = 3,
        StandAloneAndSecured = 4
    }
}
