/*
 * Workspace user control that loads its XAML layout and is exposed through IWorkspaceView.
 */
using Osprey.Light.Client.Interfaces.Framework;
using System.Windows;
using System.Windows.Controls;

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
