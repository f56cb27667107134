using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// The configuration workspace's loading of a meter point (with its instrument's abilities, which decide the
    /// monitor setups offered) and its commit to the instrument.
    /// </summary>
    public partial class ConfigurationWorkspaceViewModel
    {
        private InstrumentAbilities _insAbilities;

        /// <summary>
        /// The abilities of the loaded meter point's instrument; all enabled when unknown.
        /// </summary>
        public InstrumentAbilities InsAbilities
        {
            get
            {
                if (_insAbilities == null)
                {
                    _insAbilities = new InstrumentAbilities();
                    _insAbilities.EnableAll();
                }

                return _insAbilities;
            }
        }

        /// <summary>
        /// Fetches the abilities of the meter point's instrument (when it is attached to one), then loads the lookups, configuration and monitors of the meter point
        /// (CompositeLoadAsync). A failed abilities lookup leaves every ability enabled.
        /// </summary>
        private IEnumerable<IResult> LoadAsync(MeterPoint src)
        {
            _insAbilities = null;
            var meterId = src?.MeterId;
            if (meterId != null)
            {
                yield return new WebServiceResult<InstrumentAbilities>(s => s.GetInstrumentAbilities(meterId.Value), e =>
                {
                    if (e.Error == null)
                    {
                        _insAbilities = e.Result;
                    }

                    NotifyOfPropertyChange(() => InsAbilities);
                });
            }

            foreach (var result in CompositeLoadAsync(src))
            {
                yield return result;
            }
        }

        /// <summary>
        /// Writes the meter point's configuration and monitors to its instrument through the server (the server
        /// finds the instrument from the meter point).
        /// </summary>
        private IEnumerable<IResult> CommitAsync(MeterPoint meterPoint, MeteringConfigExt configuration, List<MeterMonitor> monitors)
        {
            BusyMessage = ApplicationStrings.SavingConfigurationMessage;
            BusyWatcher.AddWatch(false, 20000);

            yield return new WebServiceResult(
                s => s.UpdateMeterPointConfig(null, meterPoint, configuration, monitors.ToArray()),
                e =>
                {
                    if (ErrorHelper.EnsureExecuteOK(e.Error))
                    {
                        TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ChangesApplied, ApplicationStrings.OkButton);
                    }
                });

            BusyWatcher.RemoveWatch();
        }
    }
}
