/*
 * Error codes with explicit values: -1 Unknown, 0 Ignore, then specific codes; members sharing a
 * name stem still keep distinct numbers.
 */
namespace Osprey.Common;

public enum ElveTecExceptions
{
    Unknown = -1,
    Ignore = 0,
    IllegalMeterPointName = 1,
    UserAuthenticationFailed = 2,
    UserAuthenticationFailed2 = 3,
    UserNotAuthorized = 4,
    UserAuthorizationFailed = 5,
    UserAuthenticationFailed3 = 6,
    MeterAddressNotSet = 7,
    InvalidArgumentException = 8,
}
