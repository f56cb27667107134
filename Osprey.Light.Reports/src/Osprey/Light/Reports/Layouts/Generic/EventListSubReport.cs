using Osprey.Light.Reports.Sources;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>The list of classified events; ClassTextBox names the classification of the selected standard.</summary>
    public class EventListSubReport : Telerik.Reporting.Report
    {
        public TextBox ClassTextBox;
        public Table EventListTable;

        public EventListSubReport()
        {
            Name = "EventListSubReport";
            ClassTextBox = LayoutParts.Text("ClassTextBox", null, 10, true);
            EventListTable = LayoutParts.Table("EventListTable", typeof(EventListSource));
            LayoutParts.Detail(this, ClassTextBox, EventListTable);
        }
    }
}
