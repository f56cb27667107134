/*
 * Sets up a digital I/O monitor group in which diagnostics is the only editable field; all other
 * behaviour comes from the base view model.
 */
using System.ComponentModel.DataAnnotations;
using Caliburn.Micro;
using Osprey.Light.Client.Features.MonitorSetup;
using Osprey.Light.Client.Features.MonitorSetup.SetupValueHandlers;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class DigitalIOViewModel : ChannelIndependentSetupViewModel
    {
        protected override Fields GetSupportedFields()
        {
            return Fields.Diagnostics;
        }
    }
}
