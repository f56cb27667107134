/*
 * Code-behind for a Silverlight user control; its constructor only loads the layout declared in
 * the matching XAML.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
   
    public partial class ChangeHighwaterMarksView : UserControl
    {
        public ChangeHighwaterMarksView()
        {
            InitializeComponent();
        }
    }
}
