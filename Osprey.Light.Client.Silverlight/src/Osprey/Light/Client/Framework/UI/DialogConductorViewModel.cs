/*
 * Shows dialog screens and message boxes by making each one this conductor's active item. A
 * message box is configured with a title, options and message, plus an optional callback.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;

namespace Osprey.Light.Client.Framework.UI
{
    [Export(typeof(IDialogManager))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DialogConductorViewModel : Conductor<IScreen>, IDialogManager
    {
        /// <summary>
        /// A new message box is created from this factory on every ShowMessageBox call.
        /// </summary>
        private readonly Func<IMessageBox> _createMessageBox;

        [ImportingConstructor]
        public DialogConductorViewModel(Func<IMessageBox> messageBoxFactory)
        {
            _createMessageBox = messageBoxFactory;
        }

        public void ShowDialog(IScreen dialogModel)
        {
            this.ActivateItem(dialogModel);
        }

        public void ShowMessageBox(string message, string title = "ElveTec", MessageBoxOptions options = MessageBoxOptions.OK, Action<IMessageBox> callback = null)
        {
            var dialog = _createMessageBox();
            dialog.DisplayName = title;
            dialog.Options = options;
            dialog.Message = message;
            if (callback != null)
            {
                // The callback runs when the message box is deactivated and receives the dialog
                // instance, so the caller can inspect it.
                dialog.Deactivated += (a, b) => callback(dialog);
            }
            this.ActivateItem(dialog);
        }
    }
}
