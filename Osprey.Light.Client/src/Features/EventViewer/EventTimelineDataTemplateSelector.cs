/*
 * Chooses a timeline item's DataTemplate from its event type. The key is the type name plus
 * "ItemTemplate", so type Sag gives "SagItemTemplate". SelectTemplate builds the key and
 * FindTemplate looks it up in the resources of the container and then each visual ancestor. If no
 * template matches, or the item is not a classified event, it falls back to "UnknownItemTemplate".
 * Any exception is logged and the result is null.
 */
using Telerik.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Timeline;
using Osprey.Common.Log.Silverlight;
using System.Windows.Media;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventTimelineDataTemplateSelector : DataTemplateSelector
    {
        #region Constants

        const string SelectedIndicatorName = "SelectedIndicator";

        #endregion

        #region DataTemplateSelector Overrides

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                var tdi = item as TimelineDataItem;
                var ce = tdi.DataItem as ClassifiedEventViewModel;
                // When the data item is not a ClassifiedEventViewModel, no specific key is tried
                // and only the fallback is searched.
                var foundTemplate = ce != null ? FindTemplate(container, ce.Value.EventType.ToString() + "ItemTemplate") : null;
                return foundTemplate ?? FindTemplate(container, "UnknownItemTemplate");
            }
            catch (Exception e)
            {
                LogError(e);
            }
            return null;
        }

        private static DataTemplate FindTemplate(DependencyObject target, string name)
        {
            try
            {
                var fe = target as FrameworkElement;
                // Recurses up the visual tree through VisualTreeHelper.GetParent. The search stops
                // at the first element whose resources hold the key, or returns null once a parent
                // is not a FrameworkElement. A resource under that key that is not a DataTemplate
                // throws on the cast, which is logged, and null is returned.
                return fe == null ? null : (DataTemplate)fe.Resources[name] ?? FindTemplate(VisualTreeHelper.GetParent(fe), name);
            }
            catch (Exception e)
            {
                Logger.Log(e, LogLevel.Error, e.Message);
            }
            return null;
        }

        #endregion

        #region Public methods
        public void LogError(Exception err)
        {
            Logger.Log(err, LogLevel.Error, err.Message);
        }

        #endregion
    }
}
