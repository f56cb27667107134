/*
 * Drives a firmware-update screen for the active meter. It lists the packages installed on the
 * meter, reads the packages contained in an update file the user picks, and asks the meter service
 * to run an opkg upgrade, an opkg install or a manual update. Each service call goes through
 * WebServiceResult with a completion callback, and all but the file read show a busy indicator
 * that the callback removes. Caliburn's Can* guards depend on the meter being connected, the
 * chosen file, the password and the selected package, and any registry change re-raises them. The
 * password must be entered before browsing, because picking a file immediately sends the path and
 * password to read its package list.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Services;
using System.IO;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// Exported under the "UpdateFirmware.Detail" contract as MeterUpdateFirmwareViewModel, and created
    /// anew for each import because the policy is NonShared.
    /// </summary>
    [Export("UpdateFirmware.Detail", typeof(MeterUpdateFirmwareViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterUpdateFirmwareViewModel : Screen
    {
        #region Member Variables

        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private MeterPointRegistry _meterPointRegistry;
        private BindableCollection<OpkgPackageVersionInfo> _installedPackages;
        private BindableCollection<OpkgPackageVersionInfo> _availablePackages;
        private bool _isInstalledPackagesVisible;
        private string _packageUpdateFile;
        private bool _isAvailablePackagesVisible;
        private string _packagePassword;
        /// <summary>
        /// Starts at Auto so the installed-packages row stays collapsed until a package list is
        /// shown.
        /// </summary>
        private GridLength _installedPackagesHeight = GridLength.Auto;
        /// <summary>
        /// Read directly by CanInstall, so the guard sees the selection without going through the
        /// property.
        /// </summary>
        private OpkgPackageVersionInfo _selectedAvailablePackage;
        /// <summary>
        /// Used only to supply its Id when an update is performed.
        /// </summary>
        private OspreyClientService _clientService;

        #endregion

        #region Constructors

        /// <summary>
        /// MEF supplies the three services when it creates each new instance.
        /// </summary>
        [ImportingConstructor]
        public MeterUpdateFirmwareViewModel(
            IBusyWatcher busyWatcher,
            MeterPointRegistry meterPointRegistry,
            OspreyClientService clientService)
        {
            BusyWatcher = busyWatcher;
            MeterPointRegistry = meterPointRegistry;
            // Subscribing here lets the guards follow the registry, for example when another meter
            // becomes active or the connection state changes.
            MeterPointRegistry.PropertyChanged += MeterPointRegistry_PropertyChanged;

            DisplayName = ApplicationStrings.NavBar_Item_UpdateFirmware;

            _clientService = clientService;
        }

        #endregion

        #region Public Members

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set { _busyWatcher = value; }
        }

        public String BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        public MeterPointRegistry MeterPointRegistry
        {
            get { return _meterPointRegistry; }
            set { _meterPointRegistry = value; }
        }

        public BindableCollection<OpkgPackageVersionInfo> InstalledPackages
        {
            get { return _installedPackages; }
            set
            {
                _installedPackages = value;
                NotifyOfPropertyChange(() => InstalledPackages);
            }
        }

        public BindableCollection<OpkgPackageVersionInfo> AvailablePackages
        {
            get { return _availablePackages; }
            set
            {
                _availablePackages = value;
                NotifyOfPropertyChange(() => AvailablePackages);
            }
        }

        public string PackagePassword
        {
            get { return _packagePassword; }
            set
            {
                // Only a real change raises notifications, and CanBrowsePackagePath is re-raised
                // because it requires a non-blank password.
                if (value != _packagePassword)
                {
                    _packagePassword = value;
                    NotifyOfPropertyChange(() => PackagePassword);
                    NotifyOfPropertyChange(() => CanBrowsePackagePath);
                }
            }
        }

        public bool IsInstrumentConnected
        {
            // Requires both an active meter and its Connected flag; every Can* guard below
            // includes this check.
            get { return MeterPointRegistry.ActiveMeter != null && MeterPointRegistry.ActiveMeter.Connected; }
        }

        public bool CanGetPackages
        {
            get { return IsInstrumentConnected; }
        }

        public bool CanClearCache
        {
            get { return IsInstrumentConnected; }
        }

        public bool CanUpgrade
        {
            // Needs a chosen file but no selection, because Upgrade falls back to upgrading
            // everything when nothing or "all" is selected.
            get { return IsInstrumentConnected && !string.IsNullOrEmpty(PackageUpdateFile); }
        }

        public bool CanInstall
        {
            // Excludes the "all" entry, which only Upgrade treats specially; Install passes the
            // selected name to opkg.
            get { return IsInstrumentConnected && !string.IsNullOrEmpty(PackageUpdateFile) && _selectedAvailablePackage != null && _selectedAvailablePackage.Name != "all"; }
        }

        public bool CanManual
        {
            get { return IsInstrumentConnected && !string.IsNullOrEmpty(PackageUpdateFile); }
        }

        public bool CanBrowsePackagePath
        {
            // A whitespace-only password counts as missing, so browsing stays disabled until a
            // real password is entered.
            get { return IsInstrumentConnected && !string.IsNullOrWhiteSpace(_packagePassword); }
        }

        public GridLength InstalledPackagesHeight
        {
            get { return _installedPackagesHeight; }
            set
            {
                _installedPackagesHeight = value;
                NotifyOfPropertyChange(() => InstalledPackagesHeight);
            }
        }

        public bool IsInstalledPackagesVisible
        {
            get { return _isInstalledPackagesVisible; }
            set
            {
                _isInstalledPackagesVisible = value;
                // Showing the list gives its row a star height so it fills the remaining space;
                // hiding it shrinks the row back to Auto.
                if (_isInstalledPackagesVisible)
                {
                    InstalledPackagesHeight = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    InstalledPackagesHeight = GridLength.Auto;
                }
                NotifyOfPropertyChange(() => IsInstalledPackagesVisible);
            }
        }

        public string PackageUpdateFile
        {
            get
            {
                return _packageUpdateFile;
            }
            set
            {
                _packageUpdateFile = value;
                NotifyOfPropertyChange(() => PackageUpdateFile);
            }
        }

        public bool IsAvailablePackagesVisible
        {
            get { return _isAvailablePackagesVisible; }
            set
            {
                _isAvailablePackagesVisible = value;
                NotifyOfPropertyChange(() => IsAvailablePackagesVisible);
            }
        }

        public OpkgPackageVersionInfo SelectedAvailablePackage
        {
            get { return _selectedAvailablePackage; }
            set
            {
                _selectedAvailablePackage = value;
                NotifyOfPropertyChange(() => SelectedAvailablePackage);
                // Re-raises the two guards that read the selection, so the buttons update as the
                // user picks a package.
                NotifyOfPropertyChange(() => CanUpgrade);
                NotifyOfPropertyChange(() => CanInstall);
            }
        }

        /// <summary>
        /// Fetches the package versions installed on the active meter; on success it replaces
        /// InstalledPackages and shows the list, and on failure leaves the old list in place.
        /// </summary>
        public void GetPackages()
        {
            BusyMessage = ApplicationStrings.MeterUpdateFirmwareView_GetPackages_BusyMessage;

            BusyWatcher.AddWatch(false, 20000);

            new WebServiceResult<MeterServiceClient, GetOpkgPackageVersionsCompletedEventArgs>(s => s.GetOpkgPackageVersionsAsync(this.MeterPointRegistry.ActiveMeter.Id),
                e =>
                {
                    // Removed before the result is checked, so the busy indicator clears on
                    // failure as well as on success.
                    BusyWatcher.RemoveWatch();

                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        InstalledPackages = new BindableCollection<OpkgPackageVersionInfo>(e.Result);
                        IsInstalledPackagesVisible = true;
                    }
                })
                .BeginExecute(null);
        }

        /// <summary>
        /// Deletes the opkg package cache on the active meter and, on success, shows an alert
        /// naming the meter's serial number.
        /// </summary>
        public void ClearCache()
        {
            BusyMessage = ApplicationStrings.MeterUpdateFirmwareView_ClearCache_BusyMessage;

            BusyWatcher.AddWatch(false, 20000);

            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.DeleteOpkgPackageCacheAsync(this.MeterPointRegistry.ActiveMeter.Id),
                e =>
                {
                    BusyWatcher.RemoveWatch();

                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        TelerikWindowManager.Alert(
                            ApplicationStrings.Information,
                            string.Format(ApplicationStrings.MeterUpdateFirmwareView_ClearCache_SuccessMessage, MeterPointRegistry.ActiveMeter.SerialNumber),
                            ApplicationStrings.OkButton);
                    }
                })
                .BeginExecute(null);
        }

        public void BrowsePackagePath()
        {
            // Offers .upk files first, allowing a single file only.
            var openFileDialog = new OpenFileDialog
            {
                Filter = "Update Package (.upk)|*.upk|All Files (*.*)|*.*",
                FilterIndex = 1,
                Multiselect = false
            };

            if (openFileDialog.ShowDialog() == true)
            {
                this.PackageUpdateFile = openFileDialog.File.FullName;
                // These guards all depend on PackageUpdateFile, so they are re-raised once the new
                // path is set.
                NotifyOfPropertyChange(() => CanUpgrade);
                NotifyOfPropertyChange(() => CanInstall);
                NotifyOfPropertyChange(() => CanManual);

                // Loads the file's package list with the current password right after selection.
                GetUpdatePackages();
            }
        }

        /// <summary>
        /// Builds an opkg argument string, inserting extra arguments taken from the first available
        /// package's OpkgArguments. For example, with OpkgArguments "--opt", ("upgrade", "pkgA")
        /// gives "upgrade --opt pkgA" and ("upgrade", null) gives "upgrade --opt". With no package
        /// list or blank arguments they give "upgrade pkgA" and "upgrade".
        /// </summary>
        private string FormatOpkgCommand(string command, string filename)
        {
            if (_availablePackages == null || _availablePackages.Count == 0 || string.IsNullOrWhiteSpace(_availablePackages[0].OpkgArguments))
            {
                if (filename != null)
                {
                    return string.Format("{0} {1}", command, filename);
                }
                else
                {
                    return command;
                }
            }
            else
            {
                if (filename == null)
                {
                    return string.Format("{0} {1}", command, _availablePackages[0].OpkgArguments);
                }
                else
                {
                    return string.Format("{0} {1} {2}", command, _availablePackages[0].OpkgArguments, filename);
                }
            }
        }

        public void Upgrade()
        {
            // No selection or the "all" entry means a general upgrade with no package name.
            if (SelectedAvailablePackage == null || SelectedAvailablePackage.Name == "all")
            {
                this.PerformUpdate("opkg", FormatOpkgCommand("upgrade", null));
            }
            else
            {
                this.PerformUpdate("opkg", FormatOpkgCommand("upgrade", SelectedAvailablePackage.Name));
            }
        }

        /// <summary>
        /// Relies on CanInstall having ensured a selection exists that is not "all"; calling it
        /// otherwise would dereference a null selection.
        /// </summary>
        public void Install()
        {
            this.PerformUpdate("opkg", FormatOpkgCommand("install", SelectedAvailablePackage.Name));
        }

        /// <summary>
        /// Sends a null command and arguments, so the service receives only the meter, the file
        /// path and the password.
        /// </summary>
        public void Manual()
        {
            this.PerformUpdate(null, null);
        }

        #endregion

        #region Private Methods
        private void MeterPointRegistry_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new active meter invalidates the installed list, which belonged to the previous
            // meter, so it is hidden and cleared.
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => this.MeterPointRegistry.ActiveMeter))
            {
                this.IsInstalledPackagesVisible = false;
                this.InstalledPackages = null;
            }

            // Raised for every registry property change, not only ActiveMeter, because the
            // connection state behind the guards may have changed.
            this.NotifyOfPropertyChange(() => CanGetPackages);
            this.NotifyOfPropertyChange(() => CanUpgrade);
            this.NotifyOfPropertyChange(() => CanManual);
            this.NotifyOfPropertyChange(() => CanInstall);
            this.NotifyOfPropertyChange(() => CanClearCache);
            this.NotifyOfPropertyChange(() => CanBrowsePackagePath);
        }

        /// <summary>
        /// Reads the packages inside the chosen update file without a busy indicator.
        /// FormatOpkgCommand also reads this list, so its result determines the extra opkg
        /// arguments used later.
        /// </summary>
        private void GetUpdatePackages()
        {
            new WebServiceResult<MeterServiceClient, GetFirmwareFilePackagesCompletedEventArgs>(s => s.GetFirmwareFilePackagesAsync(this.PackageUpdateFile, this.PackagePassword),
                e =>
                {
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        this.AvailablePackages = new BindableCollection<OpkgPackageVersionInfo>(e.Result);
                        this.IsAvailablePackagesVisible = true;
                    }
                    else
                    {
                        // On failure the list is cleared and hidden so packages from an earlier
                        // file cannot be selected or supply arguments.
                        this.AvailablePackages = null;
                        this.IsAvailablePackagesVisible = false;
                    }
                })
                .BeginExecute(null);
        }

        /// <summary>
        /// Sends the client service Id, the active meter Id, the file path, the opkg command and
        /// arguments, and the password to the meter service, then shows a success alert naming the
        /// meter's serial number.
        /// </summary>
        private void PerformUpdate(string command, string arguments)
        {
            BusyMessage = ApplicationStrings.MeterUpdateFirmwareView_Update_BusyMessage;

            BusyWatcher.AddWatch(false, 20000);

            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.PerformOpkgCommandAsync(this._clientService.Id, this.MeterPointRegistry.ActiveMeter.Id, this.PackageUpdateFile, command, arguments, this.PackagePassword),
                e =>
                {
                    BusyWatcher.RemoveWatch();

                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        TelerikWindowManager.Alert(
                            ApplicationStrings.Information,
                            string.Format(ApplicationStrings.MeterUpdateFirmwareView_Update_SuccessMessage, MeterPointRegistry.ActiveMeter.SerialNumber),
                            ApplicationStrings.OkButton);
                    }
                })
                .BeginExecute(null);
        }
        
        #endregion
    }
}
