using System.Windows.Controls;

namespace Osprey.Light.Client.Framework.UI
{
    /// <summary>
    /// The dialog host the shell and each workspace show (Dialogs): the conductor's active dialog, in its own view.
    /// </summary>
    public partial class DialogConductorView : UserControl
    {
        public DialogConductorView()
        {
            InitializeComponent();
        }
    }
}
