namespace GSF.COMTRADE;

/// <summary>
/// Indicates the quality of the time source used for the recording.
/// </summary>
public enum TimeQualityIndicatorCode : byte
{
    /// <summary>
    /// Values are explicit and listed out of order: a larger code names a wider uncertainty, 1
    /// through 11, and 12 to 14 are unassigned.
    /// </summary>
    Locked = 0,
    Failure = 15,
    Unlocked10Seconds = 11,
    Unlocked1Second = 10,
    UnlockedPoint1Seconds = 9,
    UnlockedPoint01Seconds = 8,
    UnlockedPoint001Seconds = 7,
    UnlockedPoint0001Seconds = 6,
    UnlockedPoint00001Seconds = 5,
    UnlockedPoint000001Seconds = 4,
    UnlockedPoint0000001Seconds = 3,
    UnlockedPoint00000001Seconds = 2,
    UnlockedPoint000000001Seconds = 1
}
