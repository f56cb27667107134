/*
 * Code-behind for the help view; its website button opens a fixed web address through
 * HyperlinkHelper.
 */
namespace Osprey.Light.Client.Features.Other
{
    using System.Windows;
    using System.Windows.Controls;
    using Framework;

    public partial class HelpView : UserControl
    {
        public HelpView()
        {
            InitializeComponent();
        }

        private void WebsiteHyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            HyperlinkHelper.Show("http://www.vendor.example");
        }
    }
}
