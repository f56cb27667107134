using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Other
{
    /// <summary>
    /// Represents the content for the region defined by the 
    /// <see cref="Osprey.Light.Client.Assets.Resources.ShellRegions.ActiveScreen"/> view constant.
    /// </summary>
    /// <remarks>Project: Osprey.Light.Client, 
    /// Assembly: Osprey.Light.Client, 
    /// File path: Features/Other/AddressableControlView.xaml.cs
    /// </remarks>
    public partial class AddressableControlView : UserControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressableControlView"/> class.
        /// </summary>
        public AddressableControlView()
        {
            // Loads the XAML layout; the view model is attached by Caliburn.Micro by naming
            // convention, so this class holds no logic of its own.
            InitializeComponent();
        }
        #endregion
    }
}
