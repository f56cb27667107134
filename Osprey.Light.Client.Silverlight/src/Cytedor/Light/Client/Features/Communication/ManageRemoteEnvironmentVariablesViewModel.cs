/*
 * Backs a dialog where the user names an environment variable, fetches its value for the active
 * meter from the meter service, edits it and closes with Save or Cancel. Name and Value setters
 * run validation and refresh CanGet and CanSave, which the buttons follow. Get records the prior
 * Value in _oldValue, and FocusTriggerElement moves keyboard focus between the two text boxes.
 */
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;

namespace Osprey.Light.Client.Features.Communication
{
    public class ManageRemoteEnvironmentVariablesViewModel : DataErrorInfo
    {
        private string _busyMessage;
        private string _name;
        private string _value;
        private string _focusTriggerElement;

        /// <summary>
        /// Holds the Value in place just before the latest successful Get, and CanSave compares
        /// against it. Example: Value "a", Get returns "b", so _oldValue is "a" and Save is
        /// enabled; typing "a" again disables it.
        /// </summary>
        private string _oldValue;
        
        public ManageRemoteEnvironmentVariablesViewModel()
        {
            DisplayName = ApplicationStrings.ManageRemoteEnvironmentVariablesView_Title;
            BusyWatcher = IoC.Get<IBusyWatcher>();
            MeterPointRegistry = IoC.Get<MeterPointRegistry>();
        }

        public IBusyWatcher BusyWatcher { get; set; }
        public MeterPointRegistry MeterPointRegistry { get; set; }
        
        public string BusyMessage
        {
            get { return _busyMessage; }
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
            get { return _name; }
            set
            {
                // A value that fails Validate is dropped and the field keeps its old content;
                // CanGet is refreshed here because it depends only on Name.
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
            get { return _value; }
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
            // Requires a non-empty Name and Value and a Value different from _oldValue; null and
            // empty count the same.
            get { return string.IsNullOrEmpty(Name) == false && string.IsNullOrEmpty(Value) == false && Value != _oldValue; }
        }

        public bool CanGet
        {
            get { return string.IsNullOrEmpty(Name) == false;  }
        }

        public string FocusTriggerElement
        {
            get { return _focusTriggerElement; }
            set
            {
                _focusTriggerElement = value;
                NotifyOfPropertyChange(() => FocusTriggerElement);
            }
        }

        public void Get()
        {
            BusyMessage = ApplicationStrings.ManageRemoteEnvironmentVariablesView_Getting_Busy_Message;
            BusyWatcher.AddWatch(false, 20000);

            new WebServiceResult<MeterServiceClient, GetInstrumentEnvironmentVariableCompletedEventArgs>(s => s.GetInstrumentEnvironmentVariableAsync(MeterPointRegistry.ActiveMeter.Id, Name),
                e =>
                {
                    // The busy watch is removed before the error check, so the indicator clears
                    // even when the call fails; a null result leaves Value and focus untouched.
                    BusyWatcher.RemoveWatch();
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        if (e.Result != null)
                        {
                            // this seems to be the easiest way to ensure this sets focus properly and allows the user to select all the text
                            _oldValue = Value;
                            Value = e.Result.ToString();
                            // The setter notifies on every assignment, so this pair raises two
                            // changes and the view always sees a move to the value box.
                            FocusTriggerElement = string.Empty;
                            FocusTriggerElement = "ValueTextBox";
                        }
                    }
                }).BeginExecute();

        }

        public void Save()
        {
            // Save sends nothing to the service; it only flags success and closes, leaving Name
            // and Value on this object. Cancel leaves IsSuccess unchanged.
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
}
