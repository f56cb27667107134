using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Osprey.Bootstrapper.UI.Wizard;
using Xunit;

namespace Osprey.Tests.Apps
{
    /// <summary>Osprey.Bootstrapper.UI installer wizard (built, not run here: no WPF under Mono), followed through its compiled views.</summary>
    public class InstallerViewsTests
    {
        /// <summary>
        /// Each wizard page's compiled XAML names every property and action its view model declares, as Caliburn binds
        /// them by name, and the shell names its Exit action.
        /// </summary>
        [Fact]
        public void WizardPagesNameWhatTheirViewModelsOfferAndTheShellItsExit()
        {
            var assembly = typeof(OptionsViewModel).Assembly;
            string Baml(string view)
            {
                using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
                {
                    reader.GetResourceData("src/" + view.ToLowerInvariant() + ".baml", out _, out var data);
                    return Encoding.UTF8.GetString(data);
                }
            }
            const BindingFlags declared = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            foreach (var model in new[] { typeof(OptionsViewModel), typeof(PathViewModel), typeof(ProgressViewModel), typeof(FinishedViewModel) })
            {
                var baml = Baml("wizard/" + model.Name.Replace("ViewModel", "View"));
                foreach (var name in model.GetProperties(declared).Select(p => p.Name).Concat(model.GetMethods(declared).Where(m => !m.IsSpecialName).Select(m => m.Name)))
                    Assert.Contains(name, baml);
            }
            Assert.Contains("Exit", Baml("ShellView"));
        }
    }
}
