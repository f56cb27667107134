/*
 * Code-behind for the workspace view; it loads its XAML and marks the control as an
 * IWorkspaceView.
 */
using System.Windows.Controls;
using Osprey.Light.Client.Interfaces.Framework;

namespace Osprey.Light.Client.Features.Shell
{
    public partial class WorkspaceView : UserControl, IWorkspaceView
    {
        public WorkspaceView()
        {
            InitializeComponent();
        }
    }
}
