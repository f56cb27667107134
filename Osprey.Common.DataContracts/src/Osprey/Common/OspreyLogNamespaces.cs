namespace Osprey.Common;

/// <summary>
/// Defines the various namespaces used for logging osprey diagnostic information
/// </summary>
public enum OspreyLogNamespaces
{
    /// <summary>
    /// Implicit values place OspreyMeter, OspreyCommon and ElveTec at 1 to 3, matching
    /// OspreyExceptionNamespaces.
    /// </summary>
    None,
    OspreyMeter,
    OspreyCommon,
    ElveTec,
    DbAccess,
    MongooseHMI
}
