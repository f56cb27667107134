/*
 * Code-behind for the system log view that adds a Ctrl+A shortcut selecting every row of the log
 * grid.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Osprey.Light.Client.Features.SystemLog
{
    public partial class SystemLogView : UserControl
    {
        public SystemLogView()
        {
            InitializeComponent();
            KeyDown += SystemLogView_KeyDown;
        }

        void SystemLogView_KeyDown(object sender, KeyEventArgs e)
        {
            //Check for ctrl-a
            if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // The bitwise test also fires when Shift or Alt is held along with Ctrl.
                SysLogsGrid.SelectAll();
            }
        }
    }
}
