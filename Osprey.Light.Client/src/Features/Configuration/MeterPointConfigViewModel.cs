/*
 * Wraps a MeteringConfig as a private DTO for change notification; the constructor sets nothing,
 * so DTO starts as null.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using System.ComponentModel.Composition;

namespace Osprey.Light.Client.Features.Configuration
{
	public class MeterPointConfigViewModel : PropertyChangedBase
    {
		public MeterPointConfigViewModel()
		{

        }

        #region DTO fields

        private MeteringConfig DTO { get; set; }

        #endregion
    }
}
