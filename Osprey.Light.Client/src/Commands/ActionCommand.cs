/*
 * Wraps a delegate as an ICommand whose availability is a settable flag, raising CanExecuteChanged
 * only when that flag changes so bound controls re-query CanExecute.
 */
using System;
using System.Windows.Input;

namespace Osprey.Light.Client.Commands
{
  public class ActionCommand : ICommand
  {
    private Action<object> _onExecute;
    bool _enabled = true;
    public ActionCommand(Action<object> onExecute)
    {
      _onExecute = onExecute;
    }
    public event EventHandler CanExecuteChanged;
    public bool Enabled
    {
      get { return _enabled; }
      set
      {
        // Assigning the current value again raises no event.
        if (_enabled != value)
        {
          _enabled = value;
          EventHandler handler = CanExecuteChanged;
          if (handler != null)
            handler(this, EventArgs.Empty);
        }
      }
    }

    public virtual bool CanExecute(object parameter)
    {
      return Enabled;
    }

    public void Execute(object parameter)
    {
      // Execute does not check Enabled itself.
      _onExecute.Invoke(parameter);
    }
  }
}
