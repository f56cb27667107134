namespace Osprey.Common;

/// <summary>
/// Provides a common interface for creating Osprey applications log files
/// </summary>
public interface IOspreyLogFactory
{
    /// <summary>
    /// T must be a value type, and it is the code type the returned logger accepts.
    /// </summary>
    IOspreyLogger<T> CreateLogger<T>(OspreyLogNamespaces logNamespace, object state) where T : struct;
}
