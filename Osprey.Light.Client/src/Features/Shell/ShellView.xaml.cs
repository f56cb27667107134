/*
 * Lets the shell view hide or show a Telerik split container through a bool attached property,
 * IsHidden. Setting it to true pins the panes of every pane group inside the container and then
 * collapses the container. Setting it to false makes the container visible again. The constructor
 * binds the selector container's IsHidden to the data context's SelectorViewPart. When a non-null
 * data context arrives, the current IsHidden value is applied again.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Properties;
using Osprey.Light.Client.Services;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

#pragma warning disable 1587

namespace Osprey.Light.Client.Features.Shell
{
    /// <summary>
    ///   Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView
    {
        /// <summary>
        /// The owner type is RadSplitContainer and the default is false. WPF calls the change
        /// callback only when the value actually changes, so a container that stays at the default
        /// never reaches Show from here.
        /// </summary>
        public static readonly DependencyProperty IsHiddenProperty =
            DependencyProperty.RegisterAttached("IsHidden", typeof (bool), typeof (RadSplitContainer),
                                                new PropertyMetadata(false, (s, e) =>
                {
                    // The callback casts the target to RadSplitContainer, so attaching IsHidden to
                    // any other element type throws InvalidCastException.
                    var splitContainer = (RadSplitContainer) s;
                    if ((bool) e.NewValue) Hide((RadSplitContainer) s);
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

        /// <summary>
        /// Pinning happens before collapsing. Show does not unpin anything, so panes come back
        /// pinned after a hide/show cycle.
        /// </summary>
        private static void Hide(RadSplitContainer splitContainer)
        {
            foreach (var pg in splitContainer.ChildrenOfType<RadPaneGroup>()) pg.PinAllPanes();
            splitContainer.Visibility = Visibility.Collapsed;
        }


        private static void Show(RadSplitContainer splitContainer)
        {
            splitContainer.Visibility = Visibility.Visible;
        }

        public ShellView()
        {
#pragma warning disable 612
            // This is a process-wide WPF preference. It is set before InitializeComponent so that
            // it is in place before this view's text boxes are created.
            FrameworkCompatibilityPreferences.KeepTextBoxDisplaySynchronizedWithTextProperty = false;
#pragma warning restore 612

            InitializeComponent();

            // The binding has no Source, so it resolves SelectorViewPart against the view's
            // DataContext. It updates IsHidden whenever the view model raises a change for that
            // name.
            var isHidden =
                SelectorSplitContainer.SetBinding(IsHiddenProperty, new Binding
                {
                    Path = new PropertyPath("SelectorViewPart"),
                    Converter = new NulltoBooleanConverter(),
                    ConverterParameter = "not"
                });
        }

        /// <summary>
        /// Collapses whichever container raised the event; the sender must be a RadSplitContainer.
        /// </summary>
        private void CollapseSplitter(object sender, RoutedEventArgs e)
        {
            ((RadSplitContainer) sender).Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The property callback does not run when IsHidden keeps its value. Reapplying the state
        /// here makes the container's visibility match IsHidden once a view model is attached. A
        /// null new context is ignored.
        /// </summary>
        private void FrameworkElement_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                var splitContainer = (RadSplitContainer) sender;
                if ((bool) splitContainer.GetValue(IsHiddenProperty)) Hide((RadSplitContainer) sender);
                else Show((RadSplitContainer) sender);
            }
        }
    }
}
