using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Osprey.Bootstrapper.UI;

// The Burn host creates the bootstrapper application this attribute names.
[assembly: BootstrapperApplication(typeof(WixBootstrapper))]
