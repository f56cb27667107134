/*
 * Modem network registration states; declaration order sets the values, so Unknown is 4 and
 * RoamingRegistered is 5.
 */
namespace Osprey.Common.DataContracts
{
    public enum ModemNetworkRegistrations
    {
        HomeNetworkNotRegistered,
        HomeNetworkRegistered,
        NotRegisteredButSearching,
        RegistrationDenied,
        Unknown,
        RoamingRegistered
    }
}
