/*
 * Lets a DataGridColumn's Header be set through binding by forwarding this behavior's Header
 * dependency property onto the attached column. A value set before attachment is copied over in
 * OnAttached, and later changes are pushed by the property-changed callback.
 */
namespace Osprey.Light.Client.Framework
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;

    public class BindableColumnHeader : Behavior<DataGridColumn>
    {
        public const string HeaderPropertyName = "Header";

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            HeaderPropertyName,
            typeof(object),
            typeof(BindableColumnHeader),
            new PropertyMetadata(HandleHeaderBindingChanged));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        private static void HandleHeaderBindingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            BindableColumnHeader bindableHeaderBehavior = obj as BindableColumnHeader;
            // A change that arrives before the behavior is attached has no column to update, so it
            // is skipped here; OnAttached copies the current value instead.
            if (bindableHeaderBehavior == null || bindableHeaderBehavior.AssociatedObject == null)
                return;

            bindableHeaderBehavior.AssociatedObject.Header = args.NewValue;
        }

        protected override void OnAttached()
        {
            if (this.AssociatedObject == null)
                return;

            this.AssociatedObject.Header = this.Header;

            base.OnAttached();
        }
    }
}
