/*
 * Shows dialog screens and message boxes; message boxes default to OK only, no title, no callback.
 */
using Caliburn.Micro;

namespace Osprey.Common.Interfaces.Framework
{
    public interface IDialogManager
    {
        void ShowDialog(IScreen dialogModel);
        void ShowMessageBox(string message, string title = null, MessageBoxOptions options = MessageBoxOptions.Ok, System.Action<IMessageBox> callback = null);
    }
}
