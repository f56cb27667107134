using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Telerik.Windows.Controls;

namespace Osprey.Common.Framework
{
    /// <summary>
    /// The client's window manager: view models are shown as dialogs through Caliburn's window manager (not blocking), and
    /// alerts, confirmations and prompts as Telerik's predefined RadWindow dialogs.
    /// </summary>
    [Export(typeof(TelerikWindowManager)), PartCreationPolicy(CreationPolicy.Shared)]
    public class TelerikWindowManager : WindowManager
    {
        /// <summary>
        /// As a Telerik RadWindow dialog: the view (unless a RadWindow itself) hosted in a RadWindow, which becomes the
        /// model's view (models read their view as the window's Content); modal, but the call returns at once, without
        /// a result; the model's Deactivated handler, which callers attach after this call, runs when the window closes.
        /// </summary>
        public override bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var window = view as RadWindow ?? new RadWindow { Content = view, WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen };
            if (window != view)
                (rootModel as IViewAware)?.AttachView(window, context);
            if (settings != null)
                foreach (var pair in settings)
                    window.GetType().GetProperty(pair.Key)?.SetValue(window, pair.Value, null);
            (rootModel as IActivate)?.Activate();
            window.Header = window.Header ?? (rootModel as IHaveDisplayName)?.DisplayName;
            if (rootModel is IDeactivate deactivatable)
                window.Closed += (s, e) => deactivatable.Deactivate(true);
            window.Dispatcher.BeginInvoke(new Action(() => window.ShowDialog()));
            return null;
        }

        public static void Alert(string header, string content, string okButtonContent)
        {
            Execute.OnUIThread(() => RadWindow.Alert(new DialogParameters
            {
                Header = header,
                Content = content,
                OkButtonContent = okButtonContent
            }));
        }

        /// <summary>
        /// onOk runs when the user confirms; onCancel, when given, when the user declines or closes the window.
        /// </summary>
        public static void Confirm(string header, string content, System.Action onOk, System.Action onCancel = null)
        {
            Execute.OnUIThread(() => RadWindow.Confirm(new DialogParameters
            {
                Header = header,
                Content = content,
                Closed = (sender, e) =>
                {
                    if (e.DialogResult == true)
                        onOk?.Invoke();
                    else
                        onCancel?.Invoke();
                }
            }));
        }

        /// <summary>
        /// onResult gets the text the user entered, or null when the prompt was cancelled.
        /// </summary>
        public static void Prompt(string header, string content, string defaultPromptResultValue, Action<string> onResult)
        {
            Execute.OnUIThread(() => RadWindow.Prompt(new DialogParameters
            {
                Header = header,
                Content = content,
                DefaultPromptResultValue = defaultPromptResultValue,
                Closed = (sender, e) => onResult?.Invoke(e.DialogResult == true ? e.PromptResult : null)
            }));
        }
    }
}
