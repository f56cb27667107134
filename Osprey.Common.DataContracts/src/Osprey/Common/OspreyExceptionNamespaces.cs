/*
 * Explicit values with no 0 member, so the default value is unnamed.
 */
namespace Osprey.Common;

public enum OspreyExceptionNamespaces
{
    Unknown = -1,
    OspreyMeter = 1,
    OspreyCommon = 2,
    ElveTec = 3,
}
