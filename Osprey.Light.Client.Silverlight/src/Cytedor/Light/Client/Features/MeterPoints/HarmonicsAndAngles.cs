/*
 * Holds one block's harmonics and angle data so both publish together.
 */
using Osprey.Common.DataContracts.DataTables;

namespace Osprey.Light.Client.Features.MeterPoints
{
  public class HarmonicsAndAngles
  {
    public HarmonicsAngles Angles { get; set; }

    public HarmonicsDataTransfer Harmonics { get; set; }
  }
}
