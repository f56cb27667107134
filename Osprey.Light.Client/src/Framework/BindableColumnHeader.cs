/*
 * Lets a data grid column's header be set through binding. The behavior holds a dependency
 * property and copies its value onto the attached column's Header, both when it attaches and on
 * every later change.
 */
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Controls;
using System.Reactive.Linq;
using System.Windows.Media.Animation;
using Caliburn.Micro;
using Osprey.Light.Client.Services;

namespace Osprey.Light.Client.Framework
{
	public class BindableColumnHeader : Behavior<DataGridColumn>
	{
		public const string HeaderPropertyName = "Header";

		public object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }

		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(HeaderPropertyName, typeof(object), typeof(BindableColumnHeader), new PropertyMetadata(HandleHeaderBindingChanged));

		private static void HandleHeaderBindingChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			var typedObject = obj as BindableColumnHeader;
			// A change that arrives before attachment is skipped here, and OnAttached copies the
			// current value once the column is known.
			if(typedObject == null || typedObject.AssociatedObject == null)
				return;

			typedObject.AssociatedObject.Header = args.NewValue;
		}

		protected override void OnAttached()
		{
			if(AssociatedObject == null)
				return;

			AssociatedObject.Header = Header;

			base.OnAttached();
		}
	}
}
