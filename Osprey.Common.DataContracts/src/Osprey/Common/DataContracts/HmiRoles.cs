/*
 * Roles are numbered 1 to 4, and EveryOne is 99; no member is 0, so default(HmiRoles) names no
 * role.
 */
namespace Osprey.Common.DataContracts
{
    public enum HmiRoles
    {
        SuperUser = 1,
        Administrator = 2,
        InstrumentManager = 3,
        StandardUser = 4,
        EveryOne = 99
    }
}
