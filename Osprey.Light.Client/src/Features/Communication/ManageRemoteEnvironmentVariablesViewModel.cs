/*
 * Drives a dialog that reads a named environment variable from the active meter through a web
 * service call and lets the user edit the value. The Name and Value setters validate input and
 * re-notify the CanGet and CanSave guards. Get shows the busy watcher while the call runs, stores
 * the previous Value and then moves focus to the value box. Save sends nothing itself: it only
 * sets IsSuccess and closes the dialog.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;

namespace Osprey.Light.Client.Features.Communication;

public class ManageRemoteEnvironmentVariablesViewModel : DataErrorInfo
{
    private string _busyMessage;

    private string _name;

    private string _value;

    private string _focusTriggerElement;

    /// <summary>
    /// Value from before the last successful Get; it starts null, so before any fetch any non-empty
    /// Value enables Save.
    /// </summary>
    private string _oldValue;

    public IBusyWatcher BusyWatcher { get; set; }

    public MeterPointRegistry MeterPointRegistry { get; set; }

    public string BusyMessage
    {
        get
        {
            return _busyMessage;
        }
        set
        {
            if (_busyMessage != value)
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }
    }

    public bool IsSuccess { get; set; }

    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            // Input that fails Validate leaves the stored name unchanged; on a real change both
            // guards are re-notified because each depends on Name.
            if (Validate(value, () => Name) && _name != value)
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => CanSave);
                NotifyOfPropertyChange(() => CanGet);
            }
        }
    }

    public string Value
    {
        get
        {
            return _value;
        }
        set
        {
            if (Validate(value, () => Value) && _value != value)
            {
                _value = value;
                NotifyOfPropertyChange(() => Value);
                NotifyOfPropertyChange(() => CanSave);
            }
        }
    }

    public bool CanSave
    {
        get
        {
            // Both fields must be non-empty and Value must differ from the value before the last
            // fetch, e.g. Value "A", Get returns "B": _oldValue is "A", Value is "B", so Save is
            // enabled.
            if (!string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Value))
            {
                return Value != _oldValue;
            }
            return false;
        }
    }

    public bool CanGet => !string.IsNullOrEmpty(Name);

    public string FocusTriggerElement
    {
        get
        {
            return _focusTriggerElement;
        }
        set
        {
            _focusTriggerElement = value;
            NotifyOfPropertyChange(() => FocusTriggerElement);
        }
    }

    public ManageRemoteEnvironmentVariablesViewModel()
    {
        base.DisplayName = ApplicationStrings.ManageRemoteEnvironmentVariablesView_Title;
        BusyWatcher = IoC.Get<IBusyWatcher>();
        MeterPointRegistry = IoC.Get<MeterPointRegistry>();
    }

    public void Get()
    {
        BusyMessage = ApplicationStrings.ManageRemoteEnvironmentVariablesView_Getting_Busy_Message;
        BusyWatcher.AddWatch(false, 20000);
        new WebServiceResult<string>((IElveTecService s) => s.GetInstrumentEnvironmentVariable(MeterPointRegistry.ActiveMeter.Id, Name), delegate(AsyncCompletedEventArgs<string> e)
        {
            // The watch is removed before the result is checked, so failed calls also clear the
            // busy state.
            BusyWatcher.RemoveWatch();
            if (ErrorHelper.EnsureExecuteOK(e) && e.Result != null)
            {
                // Captured before Value changes, because the Value setter re-notifies CanSave,
                // which compares against it.
                _oldValue = Value;
                Value = e.Result.ToString();
                // Clearing first gives the view a distinct change, so repeated fetches still move
                // focus to the value box.
                FocusTriggerElement = string.Empty;
                FocusTriggerElement = "ValueTextBox";
            }
        }).BeginExecute();
    }

    public void Save()
    {
        IsSuccess = true;
        TryClose();
    }

    public void Cancel()
    {
        TryClose();
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        // Each activation puts focus back on the name box.
        FocusTriggerElement = "NameTextBox";
    }
}
