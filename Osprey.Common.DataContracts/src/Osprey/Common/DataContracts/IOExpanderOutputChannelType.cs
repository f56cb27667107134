/*
 * Serializable record tying one IO expander output channel to a parameter, an optional phase and a
 * Min–Max range.
 */
namespace Osprey.Common.DataContracts
{
  [System.Serializable]
  public class IOExpanderOutputChannelType
  {
    public int ChannelId { get; set; }
    public PQPhysicalParameters Parameter { get; set; }
    public int? Phase { get; set; }
    public double Min { get; set; }
    public double Max { get; set; }
  }
}
