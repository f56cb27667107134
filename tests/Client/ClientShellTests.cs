extern alias client;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using MessageBoxOptions = client::Osprey.Common.Interfaces.Framework.MessageBoxOptions;
using Xunit;
using ApplicationStrings = client::Osprey.Light.Client.Assets.Resources.ApplicationStrings;
using StartupViewModel = client::Osprey.Light.Client.Features.Shell.StartupViewModel;
using DialogConductorViewModel = client::Osprey.Light.Client.Framework.UI.DialogConductorViewModel;
using MessageBoxViewModel = client::Osprey.Light.Client.Framework.UI.MessageBoxViewModel;
using IMonitorGroupViewModel = client::Osprey.Light.Client.Features.Configuration.IMonitorGroupViewModel;
using MonitorGroupViewModel = client::Osprey.Light.Client.Features.Configuration.MonitorGroupViewModel;
using OscillationPhasorViewModel = client::Osprey.Light.Client.Features.Configuration.MonitorGroups.OscillationPhasorViewModel;
using Osprey.Common.DataContracts;

namespace Osprey.Tests.Client
{
    /// <summary>
    /// The WPF client's start path and dialog host, in the parts that run without WPF (Mono).
    /// </summary>
    public class ClientShellTests
    {
        /// <summary>The startup dialog reads its title from the client's string resources (its documented text) as it
        /// opens; the client is the ElveTec.exe the installer (009 LaunchUI) starts.</summary>
        [Fact]
        public void StartupDialogReadsItsTitleFromTheStringResourcesOfElveTecExe()
        {
            var startup = new StartupViewModel(null, null, null, null);
            startup.Activate();
            Assert.Equal("OspreyLight", startup.DisplayName);
            Assert.Equal("ElveTec", typeof(ApplicationStrings).Assembly.GetName().Name);
        }

        /// <summary>ElveTec.exe's one file version, which the start (OspreyApp) and the shell read for the window title,
        /// is the product version the server reports; with none every start ended in the error dialog. (The shell
        /// itself does not load without WPF.)</summary>
        [Fact]
        public void ElveTecCarriesTheProductVersionTheServerReports()
        {
            var attribute = (System.Reflection.AssemblyFileVersionAttribute)typeof(ApplicationStrings).Assembly
                .GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), true).Single();
            Assert.Equal(Osprey.Common.DataContracts.Constants.VersionString + ".0", attribute.Version);
        }

        /// <summary>The dialog host's message box (the unsaved-changes box) hands the button pressed to its caller as it closes.</summary>
        [Fact]
        public void MessageBoxAnswerReachesTheCallerWhenItCloses()
        {
            Execute.ResetWithoutDispatcher();
            var dialogs = new DialogConductorViewModel(() => new MessageBoxViewModel());
            dialogs.Activate(); // as the shell does when it imports its dialog host
            bool? closeAnyway = null;
            dialogs.ShowMessageBox("unsaved", "Unsaved Data", MessageBoxOptions.YesNo, box => closeAnyway = box.WasSelected(MessageBoxOptions.Yes));
            var shown = (MessageBoxViewModel)dialogs.ActiveItem;
            Assert.False(shown.CanOk);
            shown.Yes();
            Assert.True(closeAnyway);
            Assert.Null(dialogs.ActiveItem);
        }

        /// <summary>The oscillation phasor setup (a replicate group) writes what it shows to the replicate it edits:
        /// its limit, its enable option over an unset flag, and its bands once however often it is applied.</summary>
        [Fact]
        public void OscillationPhasorSetupWritesItsReplicateOnce()
        {
            Execute.ResetWithoutDispatcher();
            var point = new MeterPoint { SupplyFrequency = SupplyFrequenciesEnum.Hertz50 };
            var prototypes = new[] { 94, 95 }.Select(id => new MonitorDefinition { MonitorId = id, MonitorType = MonitorTypes.OscillationPhasor }).ToList();
            var group = new MonitorGroupViewModel(point, null, new MonitorGroup { MonitorGroupId = (int)MonitorGroupType.OscillationPhasorVoltage }, prototypes, 2);
            var setup = new PhasorSetup { ChannelUpperLimit = 12, EnableFreqDurationExt = true, Specialization = new double[] { 1, 2 } };
            setup.Apply(group);
            setup.Apply(group);
            var replicate = group.GetMonitorAt(1).DTO;
            Assert.Equal(12f, replicate.UpperThreshold);
            Assert.False(replicate.DisableFreqDurationExt);
            Assert.Equal(new List<double> { 1, 2 }, replicate.Specialization);
        }

        /// <summary>The setup's write to its group, as its OK button (Apply) does, without the workspace around it.</summary>
        private sealed class PhasorSetup : OscillationPhasorViewModel
        {
            public void Apply(IMonitorGroupViewModel group)
            {
                MonitorGroup = group;
                SupportedFields = GetSupportedFields();
                WriteToMonitorGroup();
            }
        }
    }
}
