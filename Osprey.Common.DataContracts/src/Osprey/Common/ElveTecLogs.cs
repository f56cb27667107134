/*
 * Log event codes with explicit values from 1 to 34, so the numbers do not depend on member order.
 * No member is 0, so default(ElveTecLogs) matches no name. Several names share a stem with a
 * numeric suffix and are separate codes. Being an enum, it satisfies the struct constraint on
 * IOspreyLogger<T>.
 */
namespace Osprey.Common;

public enum ElveTecLogs
{
    EmailEventNotifieryStarted = 1,
    ErrorRetrievingConfig = 2,
    RemoteLinkLogin = 3,
    CredentialsFailed = 4,
    ErrorAuthentication = 5,
    MeterNotRegistred = 6,
    ErrorAuthentication2 = 7,
    InstrumentLogin = 8,
    MeterGatewayVersionUnexpected = 9,
    UserAuthFailed = 10,
    NoUserForAuth = 11,
    UserNotAuthorized = 12,
    ErrorRetrievingMeta = 13,
    NoUserForAuth2 = 14,
    UserAuthFailed2 = 15,
    NoValidTimeOnMeter = 16,
    InstrumetTimeSuspect = 17,
    InstrumentDBError = 18,
    NoUserForAuth3 = 19,
    UserNotAuthorized2 = 20,
    ErrorRetrievingConfig2 = 21,
    LoginError = 22,
    PongFailed = 23,
    MeterPointDefChanged = 24,
    ErrorInvokingXTRigger = 25,
    MeterUpdateComplete = 26,
    MeterUpdateCompleteWithErrors = 27,
    AlreadyAuthed = 28,
    NotAuthenticated = 29,
    LoginOrderWrong = 30,
    MeterClientDisconnected = 31,
    ErrorRetrievingInstrumentStatus = 32,
    InvlidMeterConfigDetected = 33,
    InvlidMeterConfigUpdated = 34
}
