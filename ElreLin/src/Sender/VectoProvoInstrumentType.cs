namespace ElreLin.Sender
  {
  /// <summary>
  /// Identifies an instrument type in the VECTO/PROVO product range.
  /// </summary>
  /// <remarks>
  /// Values of this enum correspond to the protocol instrument identifier values used by VECTO/PROVO and must not be modified.
  /// </remarks>
  public enum VectoProvoInstrumentType
    {
    /// <summary>
    /// The receive constructor matches the low seven bits of byte 1 against these values, so each
    /// must stay below 128.
    /// </summary>
    VectoGraph = 102,
    ProvoGraph = 104
    }
  }
