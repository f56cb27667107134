/*
 * Code-behind for the system log view, whose only logic makes Ctrl+A select every row in the log
 * grid.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Osprey.Light.Client.Features.SystemLog
{
    /// <summary>
    /// Interaction logic for SystemLogView.xaml
    /// </summary>
    public partial class SystemLogView : UserControl
    {
        public SystemLogView()
        {
            InitializeComponent();

            KeyDown += SystemLogView_KeyDown;
        }

        private void SystemLogView_KeyDown(object sender, KeyEventArgs e)
        {
            // The modifiers are tested as a bit mask, so Ctrl+Shift+A or Ctrl+Alt+A also selects
            // all rows.
            if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                SysLogsGrid.SelectAll();
            }
        }
    }
}
