namespace GSF.COMTRADE;

/// <summary>
/// Indicates the storage format for the data file.
/// </summary>
public enum FileType
{
    /// <summary>
    /// Values are implicit, Ascii 0 through Float32 3, so reordering the members renumbers them.
    /// </summary>
    Ascii,
    Binary,
    Binary32,
    Float32
}
