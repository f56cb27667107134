/*
 * Error codes with explicit values, using the same layout as ElveTecExceptions: -1 Unknown, 0
 * Ignore, then specific codes from 1 to 14.
 */
namespace Osprey.Common;

public enum OspreyCommonExceptions
{
    Unknown = -1,
    Ignore = 0,
    DBFileNotFound = 1,
    ErrorCreatingLuaState = 2,
    ChunkSizeTooBig = 3,
    MethodNotSupported = 4,
    ExceptionCodeInvalidForNamespace = 5,
    DecoderKeysDoNotMatch = 6,
    UserNotAuthorised = 7,
    MeterAuthenticationFailed = 8,
    MeterAuthenticationFailed2 = 9,
    MeterAuthenticationFailed3 = 10,
    MeterAuthenticationFailed4 = 11,
    RpcTransmissionError = 12,
    ErrorSerializingResult = 13,
    MetaDataItemNotFoundException = 14
}
