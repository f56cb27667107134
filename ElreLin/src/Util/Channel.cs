namespace ElreLin.Util
  {
  /// <summary>
  /// Identifies a VECTO/PROVO measurement channel
  /// </summary>
  public enum Channel
    {
    /// <summary>
    /// The numbering starts at zero, so Channel1 has the value 0.
    /// </summary>
    Channel1 = 0,
    Channel2 = 1,
    Channel3 = 2,
    Channel4 = 3
    }
  }
