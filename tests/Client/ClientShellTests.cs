extern alias client;
using Xunit;
using ApplicationStrings = client::Osprey.Light.Client.Assets.Resources.ApplicationStrings;
using StartupViewModel = client::Osprey.Light.Client.Features.Shell.StartupViewModel;

namespace Osprey.Tests.Client
{
    /// <summary>
    /// The WPF client's start path, in the part that runs without WPF (Mono).
    /// </summary>
    public class ClientShellTests
    {
        /// <summary>The startup dialog reads its title from the client's string resources (value = key) as it
        /// opens; the client is the ElveTec.exe the installer (009 LaunchUI) starts.</summary>
        [Fact]
        public void StartupDialogReadsItsTitleFromTheStringResourcesOfElveTecExe()
        {
            var startup = new StartupViewModel(null, null, null, null);
            startup.Activate();
            Assert.Equal("StartupView_Title", startup.DisplayName);
            Assert.Equal("ElveTec", typeof(ApplicationStrings).Assembly.GetName().Name);
        }
    }
}
