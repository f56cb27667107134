using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Other
{
    /// <summary>
    /// Represents the content for the region defined by the 
    /// <see cref="Osprey.Light.Client.Assets.Resources.ShellRegions.ActiveScreen"/> view constant.
    /// </summary>
    /// <remarks>Project: Osprey.Light.Client, 
    /// Assembly: Osprey.Light.Client, 
    /// File path: Features/Other/AddressBookView.xaml.cs
    /// </remarks>
    public partial class AddressBookView : UserControl
    {
        public AddressBookView()
        {
            // Loads the XAML layout; it has no code-behind logic, and its data context is supplied
            // by convention.
            InitializeComponent();
        }
    }
}
