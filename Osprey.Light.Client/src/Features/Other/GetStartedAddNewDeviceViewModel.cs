/*
 * Walks a user through adding a device in three steps: register a meter from a key file, connect
 * to it, then create a meter point. Each step reports success to the shared selector view model by
 * setting its success flag and enabling its Next button. Browse runs as a Caliburn coroutine that
 * opens a file picker, asks the web service for the serial number in the key file, registers the
 * file through MeterPointRegistry and makes the matching meter active. Connect and Create both
 * read MeterPointRegistry.ActiveMeter, so Browse has to succeed before either of them is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel;
using System.IO;
using System.Linq;

using Microsoft.Win32;
using Caliburn.Micro;
using Osprey.Light.Client.Features.Meters;
using Osprey.Light.Client.Features.Meters.Interfaces;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Common.DataContracts;
using ServerGatewayTypes = Osprey.Common.DataContracts.Constants.ServerGatewayTypes;
using Osprey.Common.Framework;
using Osprey.Light.Client.Features.Configuration;
using Osprey.Light.Client.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Light.Client.Features.Other
{
    /// <summary>
    /// The part is exported under a contract name and under its own type. The Shared creation
    /// policy gives one instance per container, so its fields survive leaving and re-entering the
    /// step, and OnActivate resets them for that reason.
    /// </summary>
    [Export("GetStartedAddNewDevice.Detail", typeof(GetStartedAddNewDeviceViewModel))]
    [Export(typeof(GetStartedAddNewDeviceViewModel)), PartCreationPolicy(CreationPolicy.Shared)]
    public class GetStartedAddNewDeviceViewModel : DetailViewPart<Meter>, IImportMetersViewModel
    {
        private string fileName;
        private GetStartedAddNewDeviceSelectorViewModel _getStartedAddNewDeviceSelectorViewModel;

        public BindableCollection<string> ListMetersCollection { get; private set; }

        private List<string> _fileNames = new List<string>();

        [ImportingConstructor]
        public GetStartedAddNewDeviceViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry)
        : base(events)
        {
            MeterPointRegistry = meterPointRegistry;
            ListMetersCollection = new BindableCollection<string>();
            // CanRegister is derived from this collection, so every add, remove or clear raises a
            // change for it and Caliburn re-evaluates the Register guard.
            ListMetersCollection.CollectionChanged += ListMetersCollection_CollectionChanged;
            BusyWatcher = new BusyWatcher();
            this.DisplayName = "Configure device";
            // All of this step's success flags and Next-button changes go to this selector
            // instance.
            GetStartedAddNewDeviceSelectorViewModel = IoC.Get<GetStartedAddNewDeviceSelectorViewModel>();
        }


        public GetStartedAddNewDeviceSelectorViewModel GetStartedAddNewDeviceSelectorViewModel
        {
            get { return _getStartedAddNewDeviceSelectorViewModel; }
            set
            {
                if (_getStartedAddNewDeviceSelectorViewModel != value)
                {
                    _getStartedAddNewDeviceSelectorViewModel = value;
                    NotifyOfPropertyChange(() => GetStartedAddNewDeviceSelectorViewModel);
                }
            }
        }

        public string SerialNumber { get; set; }

        public bool Connected { get; set; }

        public bool MeterPointCreatedSuccess { get; set; }

        public void Browse()
        {
            CoroutineExtensions.Run(BrowseAsync(), null, null);
        }

        #region IImportMetersViewModel

        private OpenFileDialog _openFileDialog = null;
        public MeterPointRegistry MeterPointRegistry { get; set; }

        private void MeterConnected(object sender, PropertyChangedEventArgs e)
        {
            // Runs on every property change of the active meter, so Connected is re-read each
            // time. A null ActiveMeter or a false Connected value both yield false.
            Connected = MeterPointRegistry.ActiveMeter?.Connected ?? false;
            NotifyOfPropertyChange(() => Connected);

            GetStartedAddNewDeviceSelectorViewModel.SetupDeviceIPAddressSuccess = true;
            GetStartedAddNewDeviceSelectorViewModel.ButtonIsEnabledNextButton = true;
        }

        private IEnumerable<IResult> BrowseAsync()
        {
            _openFileDialog = new OpenFileDialog();
            _openFileDialog.Filter = "Key Files (.key)|*.key|All Files (*.*)|*.*";
            _openFileDialog.FilterIndex = 1;
            _openFileDialog.Multiselect = false;

            // ShowDialog returns a nullable bool, and a cancel (false or null) ends the coroutine
            // before anything is read or registered.
            if (!_openFileDialog.ShowDialog().GetValueOrDefault())
            {
                yield break;
            }

            var isOK = false;
            fileName = _openFileDialog.FileNames[0];
            // The coroutine resumes only after this callback has run. That is why isOK, captured
            // in the closure, can be tested on the next line.
            yield return new WebServiceResult<string>(x => x.GetMeterSerialFromMeterFile(File.ReadAllBytes(fileName)),
                 e =>
                 {
                     isOK = ErrorHelper.EnsureExecuteOK(e);
                     SerialNumber = e.Result;
                 });
            if (!isOK)
            {
                yield break;
            }
            // Registration takes a list of file contents, so the single key file is read again and
            // wrapped as a one-item list.
            var infos = new List<byte[]>();
            // we only can instanstiate an active meter if we have meter information or key file.

            infos.Add(File.ReadAllBytes(fileName));

            // Each registration result is passed on to the coroutine runner, so registration
            // finishes before the active meter is looked up.
            foreach (var action in MeterPointRegistry.RegisterMetersAsync(infos, (int)ServerGatewayTypes.MainServer))
            {
                yield return action;
            }
            // The serial number returned by the service is what links the key file to one of the
            // meters the registry now holds.
            MeterPointRegistry.ActiveMeter = MeterPointRegistry.Meters.FirstOrDefault(a => a.SerialNumber == this.SerialNumber);

            MeterPointRegistry.ActiveMeter.PropertyChanged += MeterConnected;
            GetStartedAddNewDeviceSelectorViewModel.RegisterSuccess = true;
            GetStartedAddNewDeviceSelectorViewModel.ButtonIsEnabledNextButton = true;
            NotifyOfPropertyChange(() => SerialNumber);
            TelerikWindowManager.Alert(ApplicationStrings.Done, ApplicationStrings.ImportComplete, ApplicationStrings.OkButton);
        }

        private IEnumerable<IResult> RegisterAsync()
        {
            if (_fileNames.Count > 0)
            {
                // Every listed file is read in list order, and all of them are sent to the server
                // gateway in a single registration call.
                var infos = _fileNames.Select(File.ReadAllBytes).ToList();
                foreach (var action in MeterPointRegistry.RegisterMetersAsync(infos, (int)ServerGatewayTypes.MainServer))
                {
                    yield return action;
                }
                // after import we don't need to keep the list.
                ListMetersCollection.Clear();
                TelerikWindowManager.Alert(ApplicationStrings.Done, ApplicationStrings.ImportComplete, ApplicationStrings.OkButton);
                _fileNames.Clear();
            }
            else
            {
                // With an empty list nothing is registered, and only an Information alert is
                // shown.
                TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.ImportComplete, ApplicationStrings.OkButton);
            }
        }

        public void Register()
        {
            CoroutineExtensions.Run(RegisterAsync(), null, null);
        }

        public bool CanRegister
        {
            get
            {
                // Caliburn's Can-prefix convention binds this to the Register action, which stays
                // disabled until the collection holds at least one entry.
                return ListMetersCollection != null && ListMetersCollection.Any();
            }
        }

        private void ListMetersCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyButtons();
        }

        private void NotifyButtons()
        {
            NotifyOfPropertyChange(() => CanRegister);
        }

        public IResult Discover()
        {
            // Caliburn executes the returned result, and any service error is shown through
            // EnsureExecuteOK.
            return new WebServiceResult(
                  x => x.DiscoverMeters(ServerGatewayTypes.MainServer),
                  e => ErrorHelper.EnsureExecuteOK(e));
        }

        public IResult Connect()
        {
            // Reads the serial number now. The view enables Connect only on the device IP step,
            // which Next opens once Browse has registered the meter and made it active; called
            // with no active meter this would throw.
            var name = MeterPointRegistry.ActiveMeter.SerialNumber;
            return new WebServiceResult(
                x => x.Connect(MeterPointRegistry.ActiveMeter, ServerGatewayTypes.MainServer),
                e =>
                {
                    // Lower-casing the message makes the match case-insensitive. Only this failure
                    // gets the friendly message naming the serial read before the call, and every
                    // other error falls through to EnsureExecuteOK.
                    if (e.Error != null && e.Error.Message.ToLower().Contains("unable to connect to instrument"))
                    {
                        TelerikWindowManager.Alert(ApplicationStrings.Error,
                            String.Format(ApplicationStrings.AddressableControlView_ConnectFailure_Error_Message, name),
                            ApplicationStrings.OkButton);
                    }
                    else
                    {
                        ErrorHelper.EnsureExecuteOK(e);
                    }
                });
        }

        public void Create()
        {
            var window = new TelerikWindowManager();

            try
            {
                // The selector calls back with the chosen meter and index, and that callback opens
                // the meter point dialog. An exception thrown while the selector is shown is
                // reported in an error dialog and not passed to the caller.
                window.ShowDialog(new SelectInstrumentViewModel(MeterPointRegistry, (meter, index) => CreateMeterPoint(meter, index), false, true, true), null, null);
            }
            catch (Exception error)
            {
                ErrorHelper.ShowErrorDialog(error);
            }
        }

        private void CreateMeterPoint(Meter instrument, MeterIndex meterIndex)
        {
            // The create screen shares this step's BusyWatcher and is built for the registry's
            // active meter at the chosen index.
            var screen = new CreateMeterPointViewModel(MeterPointRegistry, BusyWatcher, MeterPointRegistry.ActiveMeter, meterIndex);
            var window = new TelerikWindowManager();

            // The dialog is marshalled onto the UI thread. Because ShowDialog blocks, the
            // configuration flags are set only after the dialog has closed.
            UIThreadMarshal.BeginInvoke(() =>
            {
                var result = window.ShowDialog(screen, null, null);
                GetStartedAddNewDeviceSelectorViewModel.SetupDeviceConfigurationSuccess = true;
                GetStartedAddNewDeviceSelectorViewModel.ButtonIsEnabledNextButton = true;
            });
        }
        #endregion

        protected override void OnActivate()
        {
            base.OnActivate();
            // Clear all fields because of return to last step register
            if (GetStartedAddNewDeviceSelectorViewModel.viewCurrentState == "RegisterIntrument")
            {
                this.SerialNumber = "";
                this.Connected = false;
                this.MeterPointCreatedSuccess = false;
            }
        }

        #region Busy

        /// <summary>
        /// Created in the constructor and handed to each CreateMeterPointViewModel so the dialogs
        /// can report busy state.
        /// </summary>
        private IBusyWatcher BusyWatcher { get; set; }

        #endregion Busy
    }
}
