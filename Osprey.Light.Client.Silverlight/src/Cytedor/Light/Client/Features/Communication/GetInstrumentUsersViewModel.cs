/*
 * Drives a window that lists the connected meters and the users reported for the active meter. The
 * constructor wraps each connected meter from the registry as a selectable row and preselects the
 * active meter if it is connected. User rows arrive later, when the view is attached, from a web
 * service call keyed on the active meter's Id. Select-all handlers, cell clicks and meter row
 * changes all re-raise CanSave, which needs at least one meter and one user selected. Save sets
 * IsSuccess before closing, so a confirmed close differs from Cancel only in that flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Features.Templates;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    public class GetInstrumentUsersViewModel : Screen
    {
        private string _busyMessage;
        /// <summary>
        /// Starts as an empty collection so CanSave can call Users.Any before the service result
        /// arrives.
        /// </summary>
        private BindableCollection<UsersModel> _users = new BindableCollection<UsersModel>();
        private BindableCollection<OnlineMetersModel> _onlineMeters;

        public GetInstrumentUsersViewModel()
        {
            DisplayName = ApplicationStrings.GetInstrumentUsers_Title;

            BusyWatcher = IoC.Get<IBusyWatcher>();
            // The registry must be set before OnlineMeters is assigned below, because that setter
            // reads MeterPointRegistry.ActiveMeter.
            MeterPointRegistry = IoC.Get<MeterPointRegistry>();

            var workspace =
                MeterPointRegistry.Meters.Where(m => m.Connected).Select(s => new OnlineMetersModel {Id = s.Id,SerialNumber = s.SerialNumber});

            // Assigned through the property so its setter preselects the active meter's row.
            OnlineMeters = new BindableCollection<OnlineMetersModel>(workspace);

            // Only meter rows are subscribed. A change in a user row's selection re-evaluates
            // CanSave only through HandleSelectAll or HandleCellClick.
            foreach (var meter in OnlineMeters)
            {
                meter.PropertyChanged += Meter_PropertyChanged;
            }
        }

        /// <summary>
        /// Set to true only by Save; Cancel and other closes leave it false.
        /// </summary>
        public bool IsSuccess { get; set; }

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

        public BindableCollection<UsersModel> Users
        {
            get
            {
                return _users;
            }
            set
            {
                _users = value;
                NotifyOfPropertyChange(() => Users);
            }
        }

        public BindableCollection<OnlineMetersModel> OnlineMeters
        {
            get { return _onlineMeters; }
            set
            {
                _onlineMeters = value;
                NotifyOfPropertyChange(() => OnlineMeters);
                // Single throws unless exactly one row carries the active meter's Id, so a
                // connected active meter must be present once in the assigned collection.
                if (MeterPointRegistry.ActiveMeter.Connected)
                    OnlineMeters.Single(m => m.Id == MeterPointRegistry.ActiveMeter.Id).IsSelected = true;
            }
        }

        public bool CanSave
        {
            // Example: two meters with one selected, but the user list is still empty while
            // loading, so this gives false.
            get { return OnlineMeters.Any(m => m.IsSelected) && Users.Any(m => m.IsSelected); }
        }

        /// <summary>
        /// gridName selects which collection follows the header checkbox; unknown names change
        /// nothing. If IsChecked is null (indeterminate), rows are left as they are, but CanSave is
        /// still re-raised.
        /// </summary>
        public void HandleSelectAll(CheckBox selectAll, string gridName)
        {
            if (selectAll.IsChecked != null)
                switch (gridName)
                {
                    case "GrdUsers":
                        foreach (var user in Users)
                        {
                            user.IsSelected = selectAll.IsChecked.Value;
                        }

                        break;
                    case "GrdMeters":
                        foreach (var meter in OnlineMeters)
                        {
                            meter.IsSelected = selectAll.IsChecked.Value;
                        }

                        break;
                }
            NotifyOfPropertyChange(() => CanSave);
        }

        /// <summary>
        /// If any row in the named grid is unselected, this clears the header checkbox in that
        /// grid's first column. It never sets the header back to checked when every row becomes
        /// selected. It assumes the view is a RadWindow whose Content is a GetInstrumentUsersView.
        /// </summary>
        public void HandleCellClick(string gridName)
        {
            switch (gridName)
            {
                case "GrdUsers":
                    var user = Users.FirstOrDefault(i => !i.IsSelected);
                    if (user != null)
                    {
                        var stackPanel =
                            ((this.GetView() as RadWindow).Content as GetInstrumentUsersView).GrdUsers.Columns[0]
                                .Header as CheckBox;
                        stackPanel.IsChecked = false;
                    }
                    break;
                case "GrdMeters":
                    var meter = OnlineMeters.FirstOrDefault(i => !i.IsSelected);
                    if (meter != null)
                    {
                        var panel =
                            ((this.GetView() as RadWindow).Content as GetInstrumentUsersView).GrdMeters.Columns[0]
                                .Header as CheckBox;
                        panel.IsChecked = false;
                    }
                    break;
            }
            NotifyOfPropertyChange(() => CanSave);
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

        private void Meter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanSave);
        }

        /// <summary>
        /// Shows the busy message, registers a busy watch, then asks the web service for the users
        /// of the active meter.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            BusyMessage = ApplicationStrings.GetInstrumentUsers_GettingUsers_Busy_Message;
            BusyWatcher.AddWatch(false, 20000);
            new WebServiceResult<List<string>>(s => s.GetInstrumentUsers(MeterPointRegistry.ActiveMeter.Id),
                e =>
                {
                    // The watch is removed before the result is checked, so it is cleared on
                    // failure as well as on success.
                    BusyWatcher.RemoveWatch();
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        var usernames = e.Result.Select(s => new UsersModel{ Username = s});
                        // A new collection replaces the old one, so the setter raises a change
                        // notification; each new row starts unselected. On failure, Users keeps
                        // its previous contents.
                        Users = new BindableCollection<UsersModel>(usernames);
                    }
                }
                ).BeginExecute();
        }
    }
}
