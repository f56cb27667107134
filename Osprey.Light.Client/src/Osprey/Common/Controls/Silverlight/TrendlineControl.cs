using System.Windows.Controls;

namespace Osprey.Common.Controls.Silverlight
{
    /// <summary>
    /// The strip above the graph charts that lists where trend data is available (the graph view model's
    /// data-availability entries).
    /// </summary>
    public class TrendlineControl : ItemsControl
    {
    }
}
