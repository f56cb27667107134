// Stand-in for Caliburn.Micro's IWindowManager/WindowManager (WPF platform part, not served): shows a view model
// in a window made from its view (ViewLocator), bound by name (ViewModelBinder), activated when shown.
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);

        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, true, context, settings).ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = CreateWindow(rootModel, false, context, settings);
            if (Application.Current != null && Application.Current.MainWindow == null)
                Application.Current.MainWindow = window;
            window.Show();
        }

        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            // This stub never binds the view to the model; Caliburn.Micro's WindowManager does so
            // through ViewModelBinder.
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            if (isDialog && Application.Current?.MainWindow != null && Application.Current.MainWindow != window)
                window.Owner = Application.Current.MainWindow;
            if (rootModel is IHaveDisplayName named)
                window.Title = named.DisplayName;
            if (settings != null)
                foreach (var pair in settings)
                    window.GetType().GetProperty(pair.Key)?.SetValue(window, pair.Value, null);
            (rootModel as IActivate)?.Activate();
            if (rootModel is IDeactivate deactivatable)
                window.Closed += (s, e) => deactivatable.Deactivate(true);
            return window;
        }
    }
}
