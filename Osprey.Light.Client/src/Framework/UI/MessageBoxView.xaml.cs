using System.Windows.Controls;

namespace Osprey.Light.Client.Framework.UI
{
    public partial class MessageBoxView : UserControl
    {
        /// <summary>
        /// Code-behind only loads the XAML; all behaviour is in MessageBoxViewModel.
        /// </summary>
        public MessageBoxView()
        {
            InitializeComponent();
        }
    }
}
