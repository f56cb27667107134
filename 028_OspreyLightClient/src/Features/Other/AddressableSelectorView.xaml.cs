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
        /// Rethrows the image load error as a general exception, keeping its message and inner
        /// exception but not the original stack trace.
        /// </summary>
        private void OnImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
            throw new System.Exception(e.ErrorException.Message, e.ErrorException.InnerException);
        }
    }        
}
