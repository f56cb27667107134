using System;
using System.Windows;
using System.Windows.Media;
using Osprey.Common.Log.Silverlight;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Timeline;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// Chooses a timeline template by the event's type. The resource key is EventType followed by
    /// "ItemTemplate", falling back to "UnknownItemTemplate".
    /// </summary>
    public class EventTimelineDataTemplateSelector : DataTemplateSelector
    {
        const string SelectedIndicatorName = "SelectedIndicator";

        #region Overrides of DataTemplateSelector

        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.DataTemplate"/> based on custom logic.
        /// </summary>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
        /// </returns>
        /// <param name="item">The data content. This can be a collection item.</param><param name="container">The element to which the template will be applied.</param>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                // An item that is not a TimelineDataItem throws here; the error is logged and null
                // is returned.
                var eventPoint = ((TimelineDataItem)(item)).DataItem as ClassifiedEventViewModel;
                var template = eventPoint == null ? null : FindTemplate(container, eventPoint.Value.EventType + "ItemTemplate");
                return template ?? FindTemplate(container, "UnknownItemTemplate");
            }
            catch (Exception ex)
            {
                LogError(ex);
            }

            return null;
        }

        /// <summary>
        /// Checks the container's resources, then each visual parent in turn, so the nearest
        /// matching key wins. The search stops with null at the root or at an ancestor that is not
        /// a FrameworkElement. A resource under the key that is not a DataTemplate throws, is
        /// logged and yields null.
        /// </summary>
        static DataTemplate FindTemplate(DependencyObject target, string name)
        {
            try
            {
                var element = target as FrameworkElement;
                return element == null
                    ? null
                    : ((DataTemplate)element.Resources[name]) ??
                      FindTemplate(VisualTreeHelper.GetParent(element), name);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, LogLevel.Error, ex.Message);
            }

            return null;
        }

        public void LogError(Exception err)
        {
            Logger.Log(err, LogLevel.Error, err.Message);
        }

        #endregion
    }
}
