/*
 * Authorisation levels with explicit values running in listed order from None (0) to Admin (8).
 */
namespace Osprey.Common.DataContracts.Framework
{
    public enum AuthorisationLevels
    {
        None = 0,
        ViewConfig = 1,
        ViewData = 2,
        ConfigChange = 3,
        DeleteData = 4,
        ForceValues = 5,
        AuditLog = 6,
        FirmwareChange = 7,
        Admin = 8
    }
}
