/*
 * Code-behind for the tasks view; only loads its XAML layout.
 */
namespace Osprey.Light.Client.Features.Other
{
    using System.Windows.Controls;

    public partial class TasksView : UserControl
    {
        public TasksView()
        {
            InitializeComponent();
        }
    }
}
