/*
 * A change-notifying view model that holds a private MeteringConfig object.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration
{
    public class MeterPointConfigViewModel : PropertyChangedBase
    {
        private MeteringConfig DTO { get; set; }
    }
}
