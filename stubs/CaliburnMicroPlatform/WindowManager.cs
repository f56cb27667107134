// Stand-in for Caliburn.Micro's IWindowManager/WindowManager (WPF platform part, not served): shows a view model
// in a window made from its view (ViewLocator), bound by name (ViewModelBinder), activated when shown.
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var view = ViewLocator.LocateForModel(rootModel);
            var window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            if (rootModel is IHaveDisplayName named)
                window.Title = named.DisplayName;
            if (Application.Current != null && Application.Current.MainWindow == null)
                Application.Current.MainWindow = window;
            (rootModel as IActivate)?.ActivateAsync();
            window.Show();
        }
    }
}
