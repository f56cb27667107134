using System.Windows;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Other
{
    public partial class AddressableSelectorView
    {
        public AddressableSelectorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the image load error in the error window, with the original exception, instead
        /// of throwing it out of the event handler.
        /// </summary>
        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            Osprey.Light.Client.Framework.ErrorHelper.ShowErrorDialog(e.ErrorException);
        }
    }        
}
