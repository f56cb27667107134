/*
 * Implements IDialogManager by activating dialogs and message boxes as items of this conductor.
 * Message boxes come from an injected factory, so every ShowMessageBox call builds a fresh box.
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
        private readonly Func<IMessageBox> _createMessageBox;

        [ImportingConstructor]
        public DialogConductorViewModel(Func<IMessageBox> messageBoxFactory)
        {
            _createMessageBox = messageBoxFactory;
        }

        public void ShowDialog(IScreen dialogModel)
        {
            ActivateItem(dialogModel);
        }

        public void ShowMessageBox(string message,
                                   string title = "ElveTec",
                                   MessageBoxOptions options = MessageBoxOptions.Ok,
                                   Action<IMessageBox> callback = null)
        {
            // Title, options and message are set before activation, so the box is complete when
            // shown. The optional callback receives the box when it deactivates, which lets the
            // caller read the box after it closes.
            var box = _createMessageBox();
            box.DisplayName = title;
            box.Options     = options;
            box.Message     = message;
            if (callback != null)
            {
                box.Deactivated += (a, b) => callback(box);
            }
            ActivateItem(box);
        }
    }
}
