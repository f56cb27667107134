using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Other
{
    public partial class AddressBookView
    {
        /// <summary>
        /// Caliburn.Micro binds the Name, Description, IpAddress, AutoConnect, Apply and Revert
        /// elements by their x:Name values.
        /// </summary>
        public AddressBookView()
        {
            InitializeComponent();
        }
    }        
}
