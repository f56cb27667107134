/*
 * Sets up spike detection on the channel-dependent base, changing only which fields it offers.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
      public class SpikeDetectionViewModel : ChannelDependentSetupViewModel
      {
          public SpikeDetectionViewModel()
          {
          }

          public SpikeDetectionViewModel(InstrumentAbilities instrumentAbilities)
              : base(instrumentAbilities)
          { }

          protected override Fields GetSupportedFields()
          {
              // Only limit and diagnostics are offered; hysteresis and holdoff are left out.
              return Fields.Limit | Fields.Diagnostics;
          }
      }
}
