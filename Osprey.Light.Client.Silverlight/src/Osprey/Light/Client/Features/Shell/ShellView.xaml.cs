/*
 * Lets XAML hide or show Telerik split containers through an attached IsHidden flag. Changing the
 * flag runs Hide or Show; Hide pins the panes of the container's pane groups before collapsing it.
 * The data-context handler reapplies the flag's current value whenever a non-null context arrives.
 */
using System.Windows;
using System.Windows.Controls;
using ImageTools.Helpers;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Shell
{
    public partial class ShellView : UserControl
    {
        /// <summary>
        /// The change callback casts its target to RadSplitContainer, so the flag only works on
        /// split containers. It runs only when the value changes, so the default of false alone
        /// never calls Show.
        /// </summary>
        public static readonly DependencyProperty IsHiddenProperty =
            DependencyProperty.RegisterAttached("IsHidden", typeof(bool), typeof(RadSplitContainer),
                new PropertyMetadata(false, (s, e) =>
                {
                    var container = (RadSplitContainer) s;
                    if ((bool) e.NewValue)
                        Hide((RadSplitContainer) s);
                    else Show((RadSplitContainer) s);
                }));

        public static bool GetIsHidden(DependencyObject obj)
        {
            return (bool) obj.GetValue(IsHiddenProperty);
        }

        public static void SetIsHidden(DependencyObject obj, bool value)
        {
            obj.SetValue(IsHiddenProperty, value);
        }

        private static void Hide(RadSplitContainer splitContainer)
        {
            // Pins every pane in each RadPaneGroup found under the container before collapsing it.
            splitContainer.ChildrenOfType<RadPaneGroup>().Foreach(g => g.PinAllPanes());
            splitContainer.Visibility = Visibility.Collapsed; // hide the complete container
        }

        private static void Show(RadSplitContainer splitContainer)
        {
            splitContainer.Visibility = Visibility.Visible;
        }

        public ShellView()
        {
            InitializeComponent();
        }

        private void CollapseSplitter(object sender, RoutedEventArgs e)
        {
            ((RadSplitContainer) sender).Visibility = Visibility.Collapsed;
        }

        private void FrameworkElement_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A null context is ignored, so the flag is reapplied only when a context is set.
            if (e.NewValue==null) return;
            var splitContainer = (RadSplitContainer) sender;
            if ((bool) splitContainer.GetValue(IsHiddenProperty))
                Hide(splitContainer);
            else Show(splitContainer);
        }
    }
}
