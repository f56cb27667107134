// Stand-in for Caliburn.Micro 2.x's actions (not served as that API): the cal:Message.Attach attached property
// ("[Event E] = [Action M($dataContext, $source, 'text')]" or "M"; calls M on the nearest view model up the tree that has it
// when the element raises E, Click by default; $this passes the element's own value, a toggle's IsChecked; Name.Property
// passes that property of the element so named), ActionMessage and ActionExecutionContext.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;

[assembly: System.Windows.Markup.XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public class ActionMessage
    {
        public string MethodName { get; set; }

        public FrameworkElement Source { get; set; }

        /// <summary>The action's parameters as written ($dataContext, $source, $eventArgs, 'text', Name.Property), empty when none.</summary>
        public string[] Parameters { get; set; } = new string[0];

        public void UpdateAvailability()
        {
            if (Source?.DataContext == null)
                return;
            var guard = Source.DataContext.GetType().GetProperty("Can" + MethodName);
            if (guard != null)
                Source.IsEnabled = (bool)guard.GetValue(Source.DataContext);
        }

        public void Invoke(object eventArgs)
        {
            // As Caliburn does, the target is the first data context up the tree that has the method (a row's button
            // reaches the screen's view model).
            object target = null;
            System.Reflection.MethodInfo method = null;
            for (var element = (DependencyObject)Source; element != null && method == null; element = System.Windows.Media.VisualTreeHelper.GetParent(element))
            {
                target = (element as FrameworkElement)?.DataContext;
                method = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == MethodName);
            }
            if (method == null)
                return;
            var parameters = method.GetParameters();
            var args = parameters.Select((p, i) => i < Parameters.Length && Parameters[i] == "$dataContext" ? Source.DataContext
                : i < Parameters.Length && Parameters[i] == "$source" ? Source
                : i < Parameters.Length && Parameters[i].StartsWith("'") ? Parameters[i].Trim('\'')
                : i < Parameters.Length && Parameters[i] == "$this" ? (object)(Source as System.Windows.Controls.Primitives.ToggleButton)?.IsChecked ?? Source
                : i < Parameters.Length && Parameters[i].Contains(".") ? ElementProperty(Parameters[i])
                : p.ParameterType.IsInstanceOfType(eventArgs) ? eventArgs
                : p.ParameterType.IsInstanceOfType(Source) ? Source : null).ToArray();
            Coroutine.ExecuteReturned(method.Invoke(target, args), new CoroutineExecutionContext { Source = Source, Target = target, View = Source });
        }

        // Name.Property: the property, read as the event fires, of the element of that name in the source's name scope.
        private object ElementProperty(string parameter)
        {
            var dot = parameter.IndexOf('.');
            var element = Source.FindName(parameter.Substring(0, dot));
            return element?.GetType().GetProperty(parameter.Substring(dot + 1))?.GetValue(element);
        }
    }

    public class ActionExecutionContext
    {
        public ActionMessage Message { get; set; }
        // The WPF-typed members are held as object, so the context (a field type of the client's WebServiceResult)
        // loads where WPF is absent (Mono).
        private object _source, _view;
        public FrameworkElement Source { get => (FrameworkElement)_source; set => _source = value; }
        public object EventArgs { get; set; }
        public object Target { get; set; }
        public DependencyObject View { get => (DependencyObject)_view; set => _view = value; }
        public MethodInfo Method { get; set; }
        public Func<bool> CanExecute { get; set; }
    }

    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static void SetAttach(DependencyObject d, string attachText) => d.SetValue(AttachProperty, attachText);

        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element) || !(e.NewValue is string text))
                return;
            foreach (var part in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var eventName = "Click";
                var action = part.Trim();
                var eq = action.IndexOf("] = [", StringComparison.Ordinal);
                if (action.StartsWith("[Event ") && eq > 0)
                {
                    eventName = action.Substring(7, eq - 7).Trim();
                    action = action.Substring(eq + 5).TrimEnd(']');
                }
                if (action.StartsWith("Action "))
                    action = action.Substring(7);
                var paren = action.IndexOf('(');
                var message = new ActionMessage { Source = element, MethodName = (paren < 0 ? action : action.Substring(0, paren)).Trim(),
                    Parameters = paren < 0 ? new string[0] : action.Substring(paren + 1).TrimEnd(')').Split(',').Select(a => a.Trim()).ToArray() };
                var eventInfo = element.GetType().GetEvent(eventName);
                if (eventInfo == null)
                    continue;
                var invoke = typeof(ActionMessage).GetMethod(nameof(ActionMessage.Invoke));
                var handlerParameters = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters()
                    .Select(p => System.Linq.Expressions.Expression.Parameter(p.ParameterType)).ToArray();
                var body = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(message), invoke,
                    System.Linq.Expressions.Expression.Convert(handlerParameters.Last(), typeof(object)));
                eventInfo.AddEventHandler(element, System.Linq.Expressions.Expression.Lambda(eventInfo.EventHandlerType, body, handlerParameters).Compile());
            }
        }
    }
}
