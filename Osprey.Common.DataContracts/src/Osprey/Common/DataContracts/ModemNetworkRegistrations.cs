/*
 * Modem registration states with explicit values 0 to 5; Unknown is 4, and RoamingRegistered comes
 * last at 5.
 */
namespace Osprey.Common.DataContracts
{
    public enum ModemNetworkRegistrations
    {
        HomeNetworkNotRegistered = 0,
        HomeNetworkRegistered = 1,
        NotRegisteredButSearching = 2,
        RegistrationDenied = 3,
        Unknown = 4,
        RoamingRegistered = 5
    }
}
