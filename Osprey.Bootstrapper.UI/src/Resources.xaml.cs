using System.Windows;

namespace Osprey.Bootstrapper.UI
{
    /// <summary>
    /// Interaction logic for Resources.xaml
    /// </summary>
    public partial class Resources : ResourceDictionary
    {
        /// <summary>
        /// Loads the dictionary declared in Resources.xaml.
        /// </summary>
        public Resources()
        {
            InitializeComponent();
        }
    }
}
