/*
 * Turns a command invocation into a published message: Execute sends the same stored message
 * object through the Caliburn.Micro event aggregator each time and ignores the command parameter.
 * When a marshal action is supplied, it goes along with the message to the aggregator's Publish
 * overload, which decides how handlers get invoked. The Enabled flag is what CanExecute reports,
 * and CanExecuteChanged fires only when that flag actually changes.
 */
namespace Osprey.Light.Client.Commands
{
    using System;
    using Caliburn.Micro;
    using System.Windows.Input;

    /// <summary>
    /// A command that wraps an <see cref="IEventAggregator"/> ideal for use in XAML.
    /// </summary>
    public class EventForwardingCommand : ICommand
    {
        private IEventAggregator _aggregator;
        private object _message;
        private Action<Action> _marshal;
        private bool _enabled = true;

        public EventForwardingCommand(IEventAggregator aggregator, object message)
        {
            _aggregator = aggregator;
            _message = message;
        }

        /// <summary>
        /// The two-argument constructor runs first, so aggregator and message are set before the
        /// marshal action is stored.
        /// </summary>
        public EventForwardingCommand(IEventAggregator aggregator, object message, Action<Action> marshal)
            : this(aggregator, message)
        {
            _marshal = marshal;
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                // Assigning the current value again raises no event, so bound controls are not
                // asked to re-query for nothing.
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
            // Without a marshal action the plain Publish overload is used, leaving dispatch up to
            // the aggregator.
            if (_marshal == null)
            {
                _aggregator.Publish(_message);
            }
            else
            {
                _aggregator.Publish(_message, _marshal);
            }
        }
    }
}
