/*
 * Wraps a fixed message in a WPF ICommand, so executing the command publishes that message on a
 * Caliburn.Micro event aggregator. The Enabled flag alone drives CanExecute, and changing it
 * raises CanExecuteChanged so bound controls query it again. An optional marshal action is passed
 * to the aggregator to control how handlers are invoked.
 */
using System;
using System.Windows.Input;
using Caliburn.Micro;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Commands
{
    public class EventForwardingCommand : ICommand
    {
        private IEventAggregator _aggregator;
        private readonly object _message;
        /// <summary>
        /// Null when the two-argument constructor is used, which makes Execute call the plain
        /// Publish overload.
        /// </summary>
        private Action<Action> _marshal;

        public event EventHandler CanExecuteChanged;
        private bool _enabled = true;

        public EventForwardingCommand(
            IEventAggregator aggregator,
            object message)
        {
            _aggregator = aggregator;
            _message = message;
        }

        public EventForwardingCommand(
            IEventAggregator aggregator,
            object message,
            Action<Action> marshal)
            : this(aggregator, message)
        {
            _marshal = marshal;
        }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                // Raising only on an actual change spares bound controls redundant re-queries.
                if (_enabled != value)
                {
                    _enabled = value;
                    CanExecuteChanged?.Invoke(this,EventArgs.Empty);
                }
            }
        }

        public virtual bool CanExecute(object parameter)
        {
            return Enabled;
        }

        public void Execute(object parameter)
        {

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
