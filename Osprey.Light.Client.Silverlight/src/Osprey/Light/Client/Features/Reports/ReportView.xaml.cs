/*
 * Code-behind for the report view. The constructor only builds the layout defined in markup, and
 * the class holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ImageTools.Utils;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.FixedDocumentViewers;

namespace Osprey.Light.Client.Features.Reports
{
    public partial class ReportView : UserControl
    {
        public ReportView()
        {
            InitializeComponent();
            
        }

    }
}
