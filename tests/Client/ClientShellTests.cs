extern alias client;
using System.Linq;
using Caliburn.Micro;
using MessageBoxOptions = client::Osprey.Common.Interfaces.Framework.MessageBoxOptions;
using Xunit;
using ApplicationStrings = client::Osprey.Light.Client.Assets.Resources.ApplicationStrings;
using StartupViewModel = client::Osprey.Light.Client.Features.Shell.StartupViewModel;
using DialogConductorViewModel = client::Osprey.Light.Client.Framework.UI.DialogConductorViewModel;
using MessageBoxViewModel = client::Osprey.Light.Client.Framework.UI.MessageBoxViewModel;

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
    }
}
