/*
 * Rapid voltage change setup for a single monitor. Only UpperLimit, hysteresis and diagnostics are
 * enabled, so the base reads and writes just UpperThreshold, leaving the lower and symmetric
 * limits untouched.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Strings.Silverlight;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class RapidVoltageChangeViewModel : ChannelIndependentSetupViewModel
    {
        #region Methods

        protected override Fields GetSupportedFields()
        {
            return Fields.UpperLimit | Fields.Hysteresis | Fields.Diagnostics;
        }

        #endregion
    }
}
