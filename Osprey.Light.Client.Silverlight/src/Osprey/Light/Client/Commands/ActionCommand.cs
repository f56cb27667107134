namespace Osprey.Light.Client.Commands
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// A command created around an <see cref="Action"/> ideal for use in XAML.
    /// </summary>
    public class ActionCommand : ICommand
    {
        private Action<object> _onExecute;
        private bool _enabled = true;

        /// <summary>
        /// A null action is accepted here and fails only when Execute runs.
        /// </summary>
        public ActionCommand(Action<object> onExecute)
        {
            _onExecute = onExecute;
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                // CanExecuteChanged fires only on an actual change. The handler is copied to a
                // local so an unsubscribe between the check and the call cannot null it.
                if (_enabled != value)
                {
                    _enabled = value;

                    var handler = CanExecuteChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Subclasses can override this if needed for example based on the currently selected items.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return Enabled;
        }

        public void Execute(object parameter)
        {
            // Runs even when Enabled is false, since only CanExecute reports the flag; the
            // parameter is passed through.
            _onExecute(parameter);
        }
    }
}
