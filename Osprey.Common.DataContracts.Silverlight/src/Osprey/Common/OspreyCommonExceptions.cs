/*
 * Error codes for the common namespace, numbered from Unknown at -1 and Ignore at 0, and the
 * namespaces that such codes belong to.
 */
namespace Osprey.Common
{
    public enum OspreyCommonExceptions
    {
        Unknown = -1,
        Ignore,
        DBFileNotFound,
        ErrorCreatingLuaState,
        ChunkSizeTooBig,
        MethodNotSupported,
        ExceptionCodeInvalidForNamespace,
        DecoderKeysDoNotMatch,
        UserNotAuthorised,
        MeterAuthenticationFailed,
        MeterAuthenticationFailed2,
        MeterAuthenticationFailed3,
        MeterAuthenticationFailed4,
        RpcTransmissionError,
    }

    /// <summary>
    /// Namespaces start at 1 after Unknown at -1, so the value 0 names none.
    /// </summary>
    public enum OspreyExceptionNamespaces
    {
        Unknown = -1,
        OspreyMeter = 1,
        OspreyCommon,
        ElveTec,
    }
}
