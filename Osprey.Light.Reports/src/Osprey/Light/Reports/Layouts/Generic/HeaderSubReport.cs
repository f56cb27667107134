using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Summary description for HeaderSubReport.
    /// </summary>
    public partial class HeaderSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Initializes a new instance of HeaderSubReport.
        /// </summary>
        public HeaderSubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }
    }
}
