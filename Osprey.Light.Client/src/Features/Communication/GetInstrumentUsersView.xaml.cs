/*
 * WPF user control with no logic of its own; the constructor only loads the control's XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    public partial class GetInstrumentUsersView : UserControl
    {
        public GetInstrumentUsersView()
        {
            InitializeComponent();
        }
    }
}
