/*
 * Code-behind for a user control that holds no logic or state and only builds its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class MeterPointDeleteCriteriaView : UserControl
    {
        public MeterPointDeleteCriteriaView()
        {
            // This must run before any element named in the XAML is used, because this call
            // creates those elements.
            InitializeComponent();
        }
    }
}
