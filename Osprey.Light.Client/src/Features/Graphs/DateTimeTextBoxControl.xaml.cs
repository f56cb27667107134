/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class DateTimeTextBoxControl : UserControl
    {
        public DateTimeTextBoxControl()
        {
            InitializeComponent();
        }
    }
}
