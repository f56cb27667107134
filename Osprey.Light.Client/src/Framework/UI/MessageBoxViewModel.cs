using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;

namespace Osprey.Light.Client.Framework.UI
{
    /// <summary>
    /// The message box the dialog manager shows (IDialogManager.ShowMessageBox, e.g. the unsaved-changes box): its
    /// options' buttons are enabled; the one pressed is kept for WasSelected and closes the box.
    /// </summary>
    [Export(typeof(IMessageBox))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MessageBoxViewModel : Screen, IMessageBox
    {
        private string _message;
        private MessageBoxOptions _options;
        private MessageBoxOptions _selection;

        public string Message
        {
            get => _message;
            set { _message = value; NotifyOfPropertyChange(() => Message); }
        }

        public MessageBoxOptions Options
        {
            get => _options;
            // Refresh re-raises every property so the CanOk/CanCancel/CanYes/CanNo button guards
            // follow the new options.
            set { _options = value; Refresh(); }
        }

        public bool CanOk => WasOffered(MessageBoxOptions.Ok);
        public bool CanCancel => WasOffered(MessageBoxOptions.Cancel);
        public bool CanYes => WasOffered(MessageBoxOptions.Yes);
        public bool CanNo => WasOffered(MessageBoxOptions.No);

        public void Ok() => Select(MessageBoxOptions.Ok);
        public void Cancel() => Select(MessageBoxOptions.Cancel);
        public void Yes() => Select(MessageBoxOptions.Yes);
        public void No() => Select(MessageBoxOptions.No);

        /// <summary>
        /// Options are bit flags: with Options = Yes | No, CanYes and CanNo are true and CanOk is
        /// false. A combined argument is true only when every one of its bits is set.
        /// </summary>
        public bool WasSelected(MessageBoxOptions option) => (_selection & option) == option;

        private bool WasOffered(MessageBoxOptions option) => (_options & option) == option;

        private void Select(MessageBoxOptions option)
        {
            // Only the last pressed option is kept, then the box closes.
            _selection = option;
            TryClose();
        }
    }
}
