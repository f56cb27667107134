using Caliburn.Micro;
using Microsoft.Win32;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// Provides firmware update operations for the active instrument.
    /// </summary>
    [Export("UpdateFirmware.Detail", typeof(MeterUpdateFirmwareViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterUpdateFirmwareViewModel : Screen
    {
        /// <summary>
        /// Exported as the detail part of the update-firmware feature. A new instance is created
        /// for each import.
        /// </summary>
        IBusyWatcher _busyWatcher;
        string _busyMessage;
        MeterPointRegistry _meterPointRegistry;
        BindableCollection<OpkgPackageVersionInfo> _installedPackages;
        BindableCollection<OpkgPackageVersionInfo> _availablePackages;
        /// <summary>
        /// Starts at Auto so the installed-packages row takes no spare space until packages have
        /// been loaded.
        /// </summary>
        GridLength _installedPackagesHeight = GridLength.Auto;
        bool _isInstalledPackagesVisible;
        string _packageUpdateFile;
        bool _isAvailablePackagesVisible;
        string _packagePassword;
        OpkgPackageVersionInfo _selectedAvailablePackage;
        OspreyClientService _clientService;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeterUpdateFirmwareViewModel"/> class.
        /// </summary>
        [ImportingConstructor]
        public MeterUpdateFirmwareViewModel(IBusyWatcher busyWatcher, MeterPointRegistry meterPointRegistry, OspreyClientService clientService)
        {
            BusyWatcher = busyWatcher;
            MeterPointRegistry = meterPointRegistry;
            // The subscription is never removed. Any registry property change re-evaluates every
            // Can* guard below.
            MeterPointRegistry.PropertyChanged += MeterPointRegistry_PropertyChanged;

            DisplayName = ApplicationStrings.NavBar_Item_UpdateFirmware;

            _clientService = clientService;
        }

        /// <summary>
        /// Gets the busy watcher.
        /// </summary>
        public IBusyWatcher BusyWatcher
        {
            get
            {
                return _busyWatcher;
            }
            set
            {
                _busyWatcher = value;
            }
        }

        /// <summary>
        /// Gets the busy message.
        /// </summary>
        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        /// <summary>
        /// Gets the meter point registry.
        /// </summary>
        public MeterPointRegistry MeterPointRegistry
        {
            get
            {
                return _meterPointRegistry;
            }
            set
            {
                _meterPointRegistry = value;
            }
        }

        /// <summary>
        /// Gets the install version items.
        /// </summary>
        public BindableCollection<OpkgPackageVersionInfo> InstalledPackages
        {
            get
            {
                return _installedPackages;
            }
            set
            {
                _installedPackages = value;
                NotifyOfPropertyChange(() => InstalledPackages);
            }
        }

        /// <summary>
        /// Gets the available version items.
        /// </summary>
        public BindableCollection<OpkgPackageVersionInfo> AvailablePackages
        {
            get
            {
                return _availablePackages;
            }
            set
            {
                _availablePackages = value;
                NotifyOfPropertyChange(() => AvailablePackages);
            }
        }

        /// <summary>
        /// Gets or sets the password used to decrypt the firmware file.
        /// </summary>
        public string PackagePassword
        {
            get
            {
                return _packagePassword;
            }
            set
            {
                // The notification fires only on an actual change. A non-blank password is one of
                // the conditions for browsing to a package file.
                if (value != _packagePassword)
                {
                    _packagePassword = value;
                    NotifyOfPropertyChange(() => PackagePassword);
                    NotifyOfPropertyChange(() => CanBrowsePackagePath);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the instrument is connected.
        /// </summary>
        public bool IsInstrumentConnected
        {
            get
            {
                // There is no active meter until one is selected, which is why null is checked
                // before Connected.
                return MeterPointRegistry.ActiveMeter != null && MeterPointRegistry.ActiveMeter.Connected;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the get versions operation is allowed.
        /// </summary>
        public bool CanGetPackages
        {
            get
            {
                return IsInstrumentConnected;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the clear cache operation is allowed.
        /// </summary>
        public bool CanClearCache
        {
            get
            {
                return IsInstrumentConnected;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the upgrade operation is allowed.
        /// </summary>
        public bool CanUpgrade
        {
            get
            {
                return IsInstrumentConnected && !string.IsNullOrEmpty(PackageUpdateFile);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the custom operation is allowed.
        /// </summary>
        public bool CanCustom
        {
            get
            {
                return CanUpgrade;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the install operation is allowed.
        /// </summary>
        public bool CanInstall
        {
            get
            {
                // The pseudo-package named "all" cannot be installed. Upgrade treats it as
                // upgrading everything.
                return IsInstrumentConnected && !string.IsNullOrEmpty(PackageUpdateFile) && _selectedAvailablePackage != null && _selectedAvailablePackage.Name != "all";
            }
        }

        /// <summary>
        /// Gets a value indicating whether the manaul operation is allowed.
        /// </summary>
        public bool CanManual
        {
            get
            {
                return IsInstrumentConnected && !string.IsNullOrEmpty(PackageUpdateFile);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the firmware file can be browsed.
        /// </summary>
        public bool CanBrowsePackagePath
        {
            get
            {
                // Browsing needs the password first, because GetUpdatePackages immediately opens
                // the chosen file with it.
                return IsInstrumentConnected && !string.IsNullOrWhiteSpace(_packagePassword);
            }
        }

        /// <summary>
        /// Gets or sets the installed version height.
        /// </summary>
        public GridLength InstalledPackagesHeight
        {
            get
            {
                return _installedPackagesHeight;
            }
            set
            {
                _installedPackagesHeight = value;
                NotifyOfPropertyChange(() => InstalledPackagesHeight);
            }
        }

        /// <summary>
        /// Gets or sets whether the installed packages are visible.
        /// </summary>
        public bool IsInstalledPackagesVisible
        {
            get
            {
                return _isInstalledPackagesVisible;
            }
            set
            {
                _isInstalledPackagesVisible = value;
                // Star sizing lets the visible list fill the remaining height, while Auto
                // collapses the row to its content.
                if (_isInstalledPackagesVisible)
                    InstalledPackagesHeight = new GridLength(1, GridUnitType.Star);
                else
                    InstalledPackagesHeight = GridLength.Auto;
                NotifyOfPropertyChange(() => IsInstalledPackagesVisible);
            }
        }

        /// <summary>
        /// Gets or sets the firmware file path.
        /// </summary>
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

        /// <summary>
        /// Gets or sets whether the available packages are visible.
        /// </summary>
        public bool IsAvailablePackagesVisible
        {
            get
            {
                return _isAvailablePackagesVisible;
            }
            set
            {
                _isAvailablePackagesVisible = value;
                NotifyOfPropertyChange(() => IsAvailablePackagesVisible);
            }
        }

        /// <summary>
        /// Gets or sets the currently selected available package.
        /// </summary>
        public OpkgPackageVersionInfo SelectedAvailablePackage
        {
            get
            {
                return _selectedAvailablePackage;
            }
            // CanManual is not re-raised here, because its result does not depend on the
            // selection.
            set
            {
                _selectedAvailablePackage = value;
                NotifyOfPropertyChange(() => SelectedAvailablePackage);
                NotifyOfPropertyChange(() => CanUpgrade);
                NotifyOfPropertyChange(() => CanCustom);
                NotifyOfPropertyChange(() => CanInstall);
            }
        }

        /// <summary>
        /// Gets the installed packages on the instrument.
        /// </summary>
        public void GetPackages()
        {
            BusyMessage = ApplicationStrings.MeterUpdateFirmwareView_GetPackages_BusyMessage;
            // The watch is released only in the completion callback, so the busy indicator stays
            // up until the service answers. 20000 is passed straight through to the watcher.
            BusyWatcher.AddWatch(false, 20000);

            // ActiveMeter is dereferenced inside the lambda, so the meter active when the call
            // runs is the one used.
            new WebServiceResult<List<OpkgPackageVersionInfo>>(
                s => s.GetOpkgPackageVersions(MeterPointRegistry.ActiveMeter.Id),
                e =>
                {
                    BusyWatcher.RemoveWatch();

                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        // A new collection is assigned so the property setter raises its change
                        // notification.
                        InstalledPackages = new BindableCollection<OpkgPackageVersionInfo>(e.Result);
                        IsInstalledPackagesVisible = true;
                    }
                }).BeginExecute();
        }

        /// <summary>
        /// Clears the cache on the instrument.
        /// </summary>
        public void ClearCache()
        {
            BusyMessage = ApplicationStrings.MeterUpdateFirmwareView_ClearCache_BusyMessage;
            BusyWatcher.AddWatch(false, 20000);

            new WebServiceResult(
                s => s.DeleteOpkgPackageCache(MeterPointRegistry.ActiveMeter.Id),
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
                }).BeginExecute();
        }

        /// <summary>
        /// Displays the open file dialog to browse for an update package.
        /// </summary>
        public void BrowsePackagePath()
        {
            OpenFileDialog ofd = new OpenFileDialog
            {
                Filter = "Update Package (.upk)|*.upk|All Files (*.*)|*.*",
                FilterIndex = 1,
                Multiselect = false,
            };

            var results = ofd.ShowDialog();
            if (results == true)
            {
                PackageUpdateFile = ofd.FileName;
                // Every guard that depends on PackageUpdateFile is re-raised here.
                NotifyOfPropertyChange(() => CanUpgrade);
                NotifyOfPropertyChange(() => CanInstall);
                NotifyOfPropertyChange(() => CanCustom);
                NotifyOfPropertyChange(() => CanManual);
                // Loads the package list from the chosen file using the current password. That
                // list supplies the arguments for FormatOpkgCommand.
                GetUpdatePackages();
            }
        }

        /// <summary>
        /// Builds the opkg argument line as "command [args] [filename]". Extra arguments come only
        /// from the first available package, and only when they are not blank. For example, upgrade
        /// with args "-f" and file "pkg" gives "upgrade -f pkg", and with no packages loaded gives
        /// "upgrade pkg".
        /// </summary>
        private string FormatOpkgCommand(string command, string filename)
        {
            if (_availablePackages != null && _availablePackages.Count != 0 && !string.IsNullOrWhiteSpace(_availablePackages[0].OpkgArguments))
            {
                if (filename == null)
                    return string.Format("{0} {1}", command, _availablePackages[0].OpkgArguments);
                else
                    return string.Format("{0} {1} {2}", command, _availablePackages[0].OpkgArguments, filename);
            }
            else
            {
                return filename == null ? command : string.Format("{0} {1}", command, filename);
            }
        }

        /// <summary>
        /// Performs an opkg upgrade on the instrument.
        /// </summary>
        public void Upgrade()
        {
            // With no selection or the "all" entry, no package name is passed, so the upgrade
            // covers every package.
            if (SelectedAvailablePackage == null || SelectedAvailablePackage.Name == "all")
            {
                PerformUpdate("opkg", FormatOpkgCommand("upgrade", null));
            }
            else
            {
                PerformUpdate("opkg", FormatOpkgCommand("upgrade", SelectedAvailablePackage.Name));
            }
        }

        /// <summary>
        /// Performs an opkg install on the instrument.
        /// </summary>
        public void Install()
        {
            // Relies on CanInstall having blocked a null or "all" selection.
            PerformUpdate("opkg", FormatOpkgCommand("install", SelectedAvailablePackage.Name));
        }

        /// <summary>
        /// Performs a custom firmware update package.
        /// </summary>
        public void Custom()
        {
            // Does nothing unless the selected package defines a custom command. That package's
            // OpkgArguments are passed unchanged, without FormatOpkgCommand.
            if (SelectedAvailablePackage != null && !string.IsNullOrWhiteSpace(SelectedAvailablePackage.CustomCommand))
            {
                PerformUpdate(SelectedAvailablePackage.CustomCommand, SelectedAvailablePackage.OpkgArguments);
            }
        }

        /// <summary>
        /// Performs a manual firmware update package.
        /// </summary>
        public void Manual()
        {
            // Passes null for both the command and its arguments. Only the file and password
            // identify the update.
            PerformUpdate(null, null);
        }

        private void MeterPointRegistry_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Switching meters invalidates the installed list, which belonged to the previous
            // instrument.
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => MeterPointRegistry.ActiveMeter))
            {
                IsInstalledPackagesVisible = false;
                InstalledPackages = null;
            }

            // Every guard is refreshed on any registry change, because each one depends on the
            // active meter's connection.
            NotifyOfPropertyChange(() => CanGetPackages);
            NotifyOfPropertyChange(() => CanUpgrade);
            NotifyOfPropertyChange(() => CanCustom);
            NotifyOfPropertyChange(() => CanManual);
            NotifyOfPropertyChange(() => CanInstall);
            NotifyOfPropertyChange(() => CanClearCache);
            NotifyOfPropertyChange(() => CanBrowsePackagePath);
        }

        /// <summary>
        /// This call has no busy watch. On any failure, the available list is cleared and hidden,
        /// so stale arguments from an earlier file are not used.
        /// </summary>
        private void GetUpdatePackages()
        {
            new WebServiceResult<List<OpkgPackageVersionInfo>>(
                s => s.GetFirmwareFilePackages(PackageUpdateFile, PackagePassword),
                e =>
                {
                    if (!ErrorHelper.EnsureExecuteOK(e))
                    {
                        AvailablePackages = null;
                        IsAvailablePackagesVisible = false;
                    }
                    else
                    {
                        AvailablePackages = new BindableCollection<OpkgPackageVersionInfo>(e.Result);
                        IsAvailablePackagesVisible = true;
                    }
                }).BeginExecute();
        }

        /// <summary>
        /// Performs a command on the instrument.
        /// </summary>
        /// <param name="command">The firmware update command.</param>
        /// <param name="arguments">The firmware update command arguments.</param>
        private void PerformUpdate(string command, string arguments)
        {
            BusyMessage = ApplicationStrings.MeterUpdateFirmwareView_Update_BusyMessage;
            // The same 20-second watch as the other instrument operations. It is removed on both
            // success and failure.
            BusyWatcher.AddWatch(false, 20000);

            new WebServiceResult(
                s => s.PerformOpkgCommand(_clientService.Id, MeterPointRegistry.ActiveMeter.Id, PackageUpdateFile, command, arguments, PackagePassword),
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
                }).BeginExecute();
        }
    }
}
