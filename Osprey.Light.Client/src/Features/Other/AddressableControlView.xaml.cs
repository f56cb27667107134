using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Other
{
    public partial class AddressableControlView
    {
        /// <summary>
        /// The x:Name values Connect, Disconnect, Discover, ReverseConnect and ConnectAll are matched
        /// by Caliburn.Micro conventions to view-model actions, so renaming them unbinds the buttons.
        /// </summary>
        public AddressableControlView()
        {
            InitializeComponent();
        }
    }        
}
