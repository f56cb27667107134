// Stand-in for Caliburn.Micro's ViewLocator and ViewModelBinder (WPF platform part, not served): the view of
// X.FooViewModel is X.FooView; a named Button calls the model's method of that name (enabled by Can<Name>; the
// results it returns run as an action's do), a
// named ContentControl shows the model's property of that name through its own view, other named controls
// bind their main property to the model's property of that name; a named ItemsControl lists it (see BindItems).
// Bind.ModelWithoutContext binds a nested view (a part with its own XAML name scope) to the model it is given;
// View.Model shows a model's view in a content control.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            var modelType = model.GetType();
            var viewType = modelType.Assembly.GetType(modelType.FullName.Substring(0, modelType.FullName.Length - "Model".Length));
            var view = viewType != null ? (UIElement)Activator.CreateInstance(viewType) : new TextBlock { Text = "No view for " + modelType.FullName };
            if (view is FrameworkElement element)
                ViewModelBinder.Bind(model, element, context);
            return view;
        }
    }

    public static class ViewModelBinder
    {
        private class ModelToViewConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => value == null ? null : ViewLocator.LocateForModel(value, null, null);

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
                => throw new NotSupportedException();
        }

        public static void Bind(object model, FrameworkElement view, object context)
        {
            view.DataContext = model;
            var type = model.GetType();
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.GetParameters().Length == 0 && !m.IsSpecialName))
            {
                if (view.FindName(method.Name) is ButtonBase button)
                {
                    // What the method returns runs as an action's does.
                    button.Click += (s, e) => Coroutine.ExecuteReturned(method.Invoke(model, null), new CoroutineExecutionContext { Source = button, Target = model, View = view });
                    if (type.GetProperty("Can" + method.Name) != null)
                        button.SetBinding(UIElement.IsEnabledProperty, new Binding("Can" + method.Name));
                }
            }
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // As Caliburn: a property without a public setter is bound one way.
                var mode = property.GetSetMethod() != null ? BindingMode.TwoWay : BindingMode.OneWay;
                switch (view.FindName(property.Name))
                {
                    case ContentControl content when !(content is ButtonBase):
                        content.SetBinding(ContentControl.ContentProperty, new Binding(property.Name) { Converter = new ModelToViewConverter() });
                        break;
                    case ToggleButton toggle:
                        toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding(property.Name) { Mode = mode });
                        break;
                    case TextBox textBox:
                        // Each keystroke reaches the model, as Caliburn's TextBox convention does, so guards follow the typing.
                        textBox.SetBinding(TextBox.TextProperty, new Binding(property.Name) { Mode = mode, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                        break;
                    case TextBlock textBlock:
                        textBlock.SetBinding(TextBlock.TextProperty, new Binding(property.Name));
                        break;
                    case RangeBase range:
                        range.SetBinding(RangeBase.ValueProperty, new Binding(property.Name) { Mode = mode });
                        break;
                    case ItemsControl items when typeof(IEnumerable).IsAssignableFrom(property.PropertyType) && BindingOperations.GetBindingBase(items, ItemsControl.ItemsSourceProperty) == null:
                        BindItems(type, property, items);
                        break;
                    case FrameworkElement element when property.PropertyType == typeof(bool):
                        element.SetBinding(UIElement.VisibilityProperty, new Binding(property.Name) { Converter = new BooleanToVisibilityConverter() });
                        break;
                }
            }
            (model as IViewAware)?.AttachView(view, context);
        }

        // An ItemsControl named X lists X; a selector selects Active/Selected/Current + X singular; items that are
        // models (no template, no display path, not a value or a string) show through their own views. Grids
        // (multi-selectors, list views) lay their rows out from their columns.
        private static void BindItems(Type type, PropertyInfo property, ItemsControl items)
        {
            items.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(property.Name));
            var singular = property.Name.EndsWith("ies") ? property.Name.Substring(0, property.Name.Length - 3) + "y" : property.Name.TrimEnd('s');
            var selected = new[] { "Active", "Selected", "Current" }.Select(prefix => prefix + singular).FirstOrDefault(name => type.GetProperty(name) != null);
            if (items is Selector selector && selected != null)
                selector.SetBinding(Selector.SelectedItemProperty, new Binding(selected) { Mode = type.GetProperty(selected).GetSetMethod() != null ? BindingMode.TwoWay : BindingMode.OneWay });
            var itemType = property.PropertyType.IsGenericType ? property.PropertyType.GetGenericArguments()[0] : typeof(object);
            if (items is MultiSelector || items is ListView || items.ItemTemplate != null || items.ItemTemplateSelector != null || !string.IsNullOrEmpty(items.DisplayMemberPath) || itemType.IsValueType || itemType == typeof(string))
                return;
            var content = new FrameworkElementFactory(typeof(ContentControl));
            content.SetBinding(View.ModelProperty, new Binding());
            items.ItemTemplate = new DataTemplate { VisualTree = content };
        }
    }

    public static class Bind
    {
        public static readonly DependencyProperty ModelWithoutContextProperty = DependencyProperty.RegisterAttached(
            "ModelWithoutContext", typeof(object), typeof(Bind), new PropertyMetadata(null, (d, e) =>
            {
                // Attached under a context of its own (its name, else its hash), so the model's main view stays its view.
                if (e.NewValue != null && d is FrameworkElement view)
                    ViewModelBinder.Bind(e.NewValue, view, string.IsNullOrEmpty(view.Name) ? view.GetHashCode().ToString() : view.Name);
            }));

        public static void SetModelWithoutContext(DependencyObject d, object model) => d.SetValue(ModelWithoutContextProperty, model);

        public static object GetModelWithoutContext(DependencyObject d) => d.GetValue(ModelWithoutContextProperty);
    }

    public static class View
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached(
            "Model", typeof(object), typeof(View), new PropertyMetadata(null, (d, e) =>
            {
                if (d is ContentControl host)
                    host.Content = e.NewValue == null ? null : ViewLocator.LocateForModel(e.NewValue, host, null);
            }));

        public static void SetModel(DependencyObject d, object model) => d.SetValue(ModelProperty, model);

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);
    }
}
