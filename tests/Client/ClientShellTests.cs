extern alias client;
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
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
using ApplicationCloseStrategy = client::Osprey.Light.Client.Framework.ApplicationCloseStrategy;
using IHaveShutdownTask = client::Osprey.Common.Interfaces.Framework.IHaveShutdownTask;
using IDialogManager = client::Osprey.Common.Interfaces.Framework.IDialogManager;
using IWorkspace = client::Osprey.Light.Client.Interfaces.Framework.IWorkspace;
using DockingPinEvent = client::Osprey.Light.Client.Events.DockingPinEvent;
using MeterPointTimedRecordingViewModel = client::Osprey.Light.Client.Features.MeterPoints.MeterPointTimedRecordingViewModel;
using IBusyWatcher = client::Osprey.Light.Client.Framework.IBusyWatcher;
using ManageRemoteEthernetSettingsViewModel = client::Osprey.Light.Client.Features.Communication.ManageRemoteEthernetSettingsViewModel;
using GraphNewChartViewModel = client::Osprey.Light.Client.Features.Graphs.GraphNewChartViewModel;
using GraphMode = client::Osprey.Light.Client.Features.Graphs.Enums.GraphMode;
using ChartType = client::Osprey.Light.Client.Features.Graphs.Enums.ChartType;

namespace Osprey.Tests.Client
{
    /// <summary>
    /// The WPF client's start path and dialog host, in the parts that run without WPF (Mono).
    /// </summary>
    public class ClientShellTests
    {
        /// <summary>The startup dialog reads its title from the client's string resources (its documented text) as it
        /// opens; the client is the ElveTec.exe the installer (Osprey.Bootstrapper.UI LaunchUI) starts.</summary>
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

        /// <summary>Closing the program with unsaved data on a workspace's screen, answered No in the message box: the
        /// shell's close is refused, and its workspace stays open.</summary>
        [Fact]
        public void CloseAnsweredNoIsRefused()
        {
            Execute.ResetWithoutDispatcher();
            var dialogs = new DialogConductorViewModel(() => new MessageBoxViewModel());
            dialogs.Activate();
            var shell = new Conductor<IWorkspace>.Collection.OneActive { CloseStrategy = new ApplicationCloseStrategy() };
            var workspace = new Workspace();
            shell.ActivateItem(workspace);
            workspace.ActivateItem(new UnsavedScreen { Dialogs = dialogs });
            var buildUp = IoC.BuildUp;
            IoC.BuildUp = instance => { }; // the shutdown task imports nothing
            bool? closes = null;
            try
            {
                shell.CanClose(result => closes = result);
                ((MessageBoxViewModel)dialogs.ActiveItem).No();
            }
            finally
            {
                IoC.BuildUp = buildUp;
            }
            Assert.False(closes);
            Assert.Same(workspace, shell.ActiveItem);
        }

        /// <summary>Start on the timed recording screen with a box cleared (the binding stores null): nothing is sent
        /// to the meter, neither a failed interval nor a repetition count of -1.</summary>
        [Fact]
        public void TimedRecordingWithAClearedBoxSendsNothing()
        {
            var timedRecording = new MeterPointTimedRecordingViewModel(new EventAggregator(), null) { IsWaveformRecordingEnabled = true };
            timedRecording.Activate();
            Assert.ThrowsAny<Exception>(() => timedRecording.IntervalSeconds = null);
            Assert.Null(timedRecording.Commit());
            timedRecording.IntervalSeconds = 10;
            Assert.ThrowsAny<Exception>(() => timedRecording.Repetitions = null);
            Assert.Null(timedRecording.Commit());
        }

        private class Workspace : Conductor<IScreen>.Collection.AllActive, IWorkspace
        {
            public string FeatureName => "Test.";
            public Screen ControlsViewPart { get; set; }
            public List<DockingPinEvent> Pins { get; set; }
            public void Show() { }
            public void Hide() { }
            public void Close() { }
            public void LoadFeature(string featureName) { }
            public void DisablePinEventsSub() { }
            public void EnablePinEventsSub() { }
        }

        /// <summary>A screen with unsaved data, whose shutdown task asks as DetailViewPart's close check does.</summary>
        private class UnsavedScreen : Screen, IHaveShutdownTask, IResult
        {
            public IDialogManager Dialogs;

            public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

            public IResult GetShutdownTask() => this;

            public void Execute(CoroutineExecutionContext context) => Dialogs.ShowMessageBox("unsaved", "Unsaved Data", MessageBoxOptions.YesNo,
                box => Completed(this, new ResultCompletionEventArgs { WasCancelled = !box.WasSelected(MessageBoxOptions.Yes) }));
        }

        /// <summary>The meter's Ethernet settings dialog does not save a manual address with an octet above 255.</summary>
        [Fact]
        public void EthernetSettingsCannotBeSavedWithAnOctetAbove255()
        {
            Execute.ResetWithoutDispatcher();
            var getInstance = IoC.GetInstance;
            // The dialog takes its busy watcher from IoC; it has none here.
            IoC.GetInstance = (type, key) => type == typeof(IBusyWatcher) ? null : getInstance(type, key);
            try
            {
                var dialog = new ManageRemoteEthernetSettingsViewModel(new Meter { SerialNumber = "Nod000000046" }, new InstrumentAbilities { HasDhcpEth = true })
                    { IP1 = 192, IP2 = 168, IP3 = 1, IP4 = 300, Netmask1 = 255, Netmask2 = 255, Netmask3 = 255, Netmask4 = 0 };
                Assert.False(dialog.CanSave);
                dialog.IP4 = 30;
                Assert.True(dialog.CanSave);
            }
            finally
            {
                IoC.GetInstance = getInstance;
            }
        }

        /// <summary>The new-chart dialog of the event graphs, opened for a plain parameter (neither spectrum nor phasor),
        /// offers and picks the line chart, not a phasor chart.</summary>
        [Fact]
        public void NewEventChartForAPlainParameterIsALineChart()
        {
            Execute.ResetWithoutDispatcher();
            var dialog = new GraphNewChartViewModel(GraphMode.Events, new GraphNode { Name = "Vrms" });
            Assert.True(dialog.IsLineChartAllowed);
            Assert.False(dialog.IsPhasorChartAllowed);
            Assert.Equal(ChartType.Line, dialog.GetSelectedChartType());
        }
    }
}
