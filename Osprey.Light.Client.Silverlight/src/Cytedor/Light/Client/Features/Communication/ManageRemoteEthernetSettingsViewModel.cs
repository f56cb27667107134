/*
 * A dialog view model that reads a meter's network settings from a web service and lets the user
 * switch between DHCP and a manual address made of sixteen nullable octets. Each octet setter
 * raises its own change and CanSave. The IP, Netmask, DNS and Gateway strings are composed from
 * those octets and compared against the _current baselines captured during the load. Loading goes
 * in a fixed order: set IsDHCP, then fill the octets, then record the baselines, then raise
 * CanSave again. The caller reads IsSuccess and the composed strings after the dialog closes.
 */
using System;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Communication
{
    /// <summary>
    /// Loads the meter's network settings once, in OnInitialize. Save only marks IsSuccess and
    /// closes; nothing here sends the values.
    /// </summary>
    public class ManageRemoteEthernetSettingsViewModel : Screen
    {
        /// <summary>
        /// The IsDHCP setter has no equality guard, so assigning true again clears the octets a
        /// second time.
        /// </summary>
        private bool _isDHCP;
        /// <summary>
        /// Supplies the Id for the service call and the SerialNumber for the title; the constructor
        /// dereferences it, so a null meter throws there.
        /// </summary>
        private Meter _meter;
        private Framework.IBusyWatcher _busyWatcher;
        private string _busyMessage;
        /// <summary>
        /// Each octet is null when empty. The "###" mask in the view accepts up to 999; CanSave
        /// limits an octet to 255.
        /// </summary>
        private ushort? _ip1;
        private ushort? _ip2;
        private ushort? _ip3;
        private ushort? _ip4;
        private ushort? _netmask1;
        private ushort? _netmask2;
        private ushort? _netmask3;
        private ushort? _netmask4;
        /// <summary>
        /// The DNS and gateway octets may all stay null in manual mode; CanSave then treats that
        /// group as not given.
        /// </summary>
        private ushort? _dns1;
        private ushort? _dns2;
        private ushort? _dns3;
        private ushort? _dns4;
        private ushort? _gateway1;
        private ushort? _gateway2;
        private ushort? _gateway3;
        private ushort? _gateway4;

        public ManageRemoteEthernetSettingsViewModel(Meter meter)
        {
            _meter = meter;

            // Resolved through Caliburn's static IoC locator, which must be configured before this
            // dialog is constructed.
            BusyWatcher = IoC.Get<Framework.IBusyWatcher>();

            DisplayName = string.Format(ApplicationStrings.ManageRemoteEthernetSettingsView_Title, _meter.SerialNumber);
        }

        /// <summary>
        /// Setting false keeps whatever octets are present, which are all null if DHCP had just
        /// been on.
        /// </summary>
        public bool IsDHCP 
        {
            get
            {
                return _isDHCP;
            }
            set
            {
                // The field is stored before clearing, so each CanSave re-evaluation raised by the
                // octet setters already sees DHCP mode.
                _isDHCP = value;

                // Turning DHCP on clears all sixteen octets. Each cleared octet re-raises CanSave.
                if (_isDHCP)
                {
                    // Each of the sixteen assignments raises two notifications, the octet and
                    // CanSave, so turning DHCP on fires 32 events before the IsDHCP one.
                    IP1 = null;
                    IP2 = null;
                    IP3 = null;
                    IP4 = null;
                    Netmask1 = null;
                    Netmask2 = null;
                    Netmask3 = null;
                    Netmask4 = null;
                    DNS1 = null;
                    DNS2 = null;
                    DNS3 = null;
                    DNS4 = null;
                    Gateway1 = null;
                    Gateway2 = null;
                    Gateway3 = null;
                    Gateway4 = null;
                }
                else
                {
                    // Focus moves only when the view is hosted directly as a RadWindow's content.
                    Telerik.Windows.Controls.RadWindow window = this.GetView() as Telerik.Windows.Controls.RadWindow;
                    // When the view is not a RadWindow, including when no view is attached yet,
                    // focus is left where it is.
                    if (window != null)
                    {
                        ManageRemoteEthernetSettingsView contentView = window.Content as ManageRemoteEthernetSettingsView;

                        // Puts keyboard focus in the first IP octet box once manual mode is
                        // chosen.
                        contentView.IP1Input.Focus();

                    }
                }

                // Raised after the side effects, so bindings to IsDHCP see the cleared octets
                // already in place.
                NotifyOfPropertyChange(() => IsDHCP);
            }
        }

        /// <summary>
        /// The octet setters do not raise IP, Netmask, DNS or Gateway, so bindings to those
        /// composed strings are never told they changed.
        /// </summary>
        public ushort? IP1
        {
            get
            {
                return _ip1;
            }
            set
            {
                _ip1 = value;
                NotifyOfPropertyChange(() => IP1);
                // Re-raising CanSave lets Caliburn's convention re-check the guard for the Save
                // method on every keystroke.
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? IP2
        {
            get
            {
                return _ip2;
            }
            set
            {
                _ip2 = value;
                NotifyOfPropertyChange(() => IP2);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? IP3
        {
            get
            {
                return _ip3;
            }
            set
            {
                _ip3 = value;
                NotifyOfPropertyChange(() => IP3);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? IP4
        {
            get
            {
                return _ip4;
            }
            set
            {
                _ip4 = value;
                NotifyOfPropertyChange(() => IP4);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        /// <summary>
        /// For example, octets 192, 168, null, 5 give "192.168..5", which is still a non-empty
        /// string.
        /// </summary>
        public string IP
        {
            get
            {
                // Null octets format as empty text, so all four null gives "...". It never gives
                // "".
                return string.Format("{0}.{1}.{2}.{3}", IP1, IP2, IP3, IP4);
            }
        }

        public ushort? Netmask1
        {
            get
            {
                return _netmask1;
            }
            set
            {
                _netmask1 = value;
                NotifyOfPropertyChange(() => Netmask1);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Netmask2
        {
            get
            {
                return _netmask2;
            }
            set
            {
                _netmask2 = value;
                NotifyOfPropertyChange(() => Netmask2);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Netmask3
        {
            get
            {
                return _netmask3;
            }
            set
            {
                _netmask3 = value;
                NotifyOfPropertyChange(() => Netmask3);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Netmask4
        {
            get
            {
                return _netmask4;
            }
            set
            {
                _netmask4 = value;
                NotifyOfPropertyChange(() => Netmask4);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public string Netmask
        {
            get
            {
                return string.Format("{0}.{1}.{2}.{3}", Netmask1, Netmask2, Netmask3, Netmask4);
            }
        }

        public ushort? DNS1
        {
            get
            {
                return _dns1;
            }
            set
            {
                _dns1 = value;
                NotifyOfPropertyChange(() => DNS1);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? DNS2
        {
            get
            {
                return _dns2;
            }
            set
            {
                _dns2 = value;
                NotifyOfPropertyChange(() => DNS2);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? DNS3
        {
            get
            {
                return _dns3;
            }
            set
            {
                _dns3 = value;
                NotifyOfPropertyChange(() => DNS3);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? DNS4
        {
            get
            {
                return _dns4;
            }
            set
            {
                _dns4 = value;
                NotifyOfPropertyChange(() => DNS4);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public string DNS
        {
            get
            {
                // Unlike IP and Netmask, this is "" unless all four octets are set. For example,
                // 8.8.null.4 yields "".
                if (DNS1 == null || DNS2 == null || DNS3 == null || DNS4 == null)
                {
                    // A meter that reported no DNS stores _currentDns as "", so leaving DNS empty
                    // counts as no change.
                    return "";
                }
                else
                {
                    return string.Format("{0}.{1}.{2}.{3}", DNS1, DNS2, DNS3, DNS4);
                }
            }
        }

        public ushort? Gateway1
        {
            get
            {
                return _gateway1;
            }
            set
            {
                _gateway1 = value;
                NotifyOfPropertyChange(() => Gateway1);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Gateway2
        {
            get
            {
                return _gateway2;
            }
            set
            {
                _gateway2 = value;
                NotifyOfPropertyChange(() => Gateway2);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Gateway3
        {
            get
            {
                return _gateway3;
            }
            set
            {
                _gateway3 = value;
                NotifyOfPropertyChange(() => Gateway3);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Gateway4
        {
            get
            {
                return _gateway4;
            }
            set
            {
                _gateway4 = value;
                NotifyOfPropertyChange(() => Gateway4);
                NotifyOfPropertyChange(() => CanSave);
            }
        }
        public string Gateway
        {
            get
            {
                // Same rule as DNS: any null octet gives "".
                if (Gateway1 == null || Gateway2 == null || Gateway3 == null || Gateway4 == null)
                {
                    return "";
                }
                else
                {
                    return string.Format("{0}.{1}.{2}.{3}", Gateway1, Gateway2, Gateway3, Gateway4);
                }
            }
        }

        /// <summary>
        /// Set once in the constructor; OnInitialize pairs one AddWatch with one RemoveWatch on it.
        /// </summary>
        public Framework.IBusyWatcher BusyWatcher 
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

        public string BusyMessage 
        {
            get
            {
                return _busyMessage;
            }
            set
            {
                // The guard avoids a redundant notification when the same message is assigned
                // again.
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        /// <summary>
        /// Stays false unless Save runs; Cancel, or closing the window any other way, leaves it
        /// false.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// The baselines are null until a "manual" load. If the meter reported DHCP and the user
        /// then switches to manual, any IP string differs from null, so the change test passes once
        /// the octets are valid.
        /// </summary>
        private string _currentIP;
        private string _currentNetmask;
        private string _currentDns;
        private string _currentGateway;

        public bool CanSave
        {
            get
            {
                // DHCP mode always allows Save. In manual mode, Save needs a complete IP and
                // netmask, octets up to 255 (also in a DNS or gateway that is given), and a
                // composed string that
                // differs from the one read at load. The _current fields stay null unless the
                // meter reported "manual".
                return IsDHCP || (AreValidOctets(IP1, IP2, IP3, IP4)
                    && AreValidOctets(Netmask1, Netmask2, Netmask3, Netmask4)
                    && (DNS == "" || AreValidOctets(DNS1, DNS2, DNS3, DNS4))
                    && (Gateway == "" || AreValidOctets(Gateway1, Gateway2, Gateway3, Gateway4))
                    && (IP != _currentIP 
                    || Netmask != _currentNetmask
                    || DNS != _currentDns
                    || Gateway != _currentGateway));
            }
        }

        /// <summary>
        /// A lifted comparison with a null operand is false, so any null octet fails. For example,
        /// (10, 0, null, 5) gives false, and (10, 0, 256, 5) fails on 256.
        /// </summary>
        private static bool AreValidOctets(ushort? a, ushort? b, ushort? c, ushort? d)
        {
            return a <= 255 && b <= 255 && c <= 255 && d <= 255;
        }

        public void Save()
        {
            IsSuccess = true;
            TryClose();
        }

        /// <summary>
        /// Closes without touching IsSuccess, so the caller sees it as not saved.
        /// </summary>
        public void Cancel()
        {
            TryClose();
        }

        /// <summary>
        /// Caliburn runs OnInitialize on the first activation only, so the network settings are
        /// read once per dialog instance.
        /// </summary>
        protected override void OnInitialize()
        {
            // The message is set before AddWatch so the busy indicator has its text as soon as it
            // appears.
            BusyMessage = ApplicationStrings.ManageRemoteEthernetSettingsView_Read_BusyMessage;
            // The busy watch lasts 20 * 1000 = 20000 ms and is removed first thing in the
            // callback.
            BusyWatcher.AddWatch(false, 20 * 1000);
            
            // The first lambda issues GetNetworkInfoAsync for the meter's Id and the second
            // handles the completed event args; nothing is sent until BeginExecute.
            new WebServiceResult<MeterServiceClient, GetNetworkInfoCompletedEventArgs>(s => s.GetNetworkInfoAsync(_meter.Id),
                e =>
                {
                    // Removing the watch before the error check ends the busy state on failure as
                    // well as on success.
                    BusyWatcher.RemoveWatch();
                    // On failure nothing is loaded: the octets stay empty and the baselines stay
                    // null.
                    if (Framework.ErrorHelper.EnsureExecuteOK(e))
                    {
                        // Any other method value leaves every field and IsDHCP as they were.
                        switch (e.Result.Method)
                        {
                            //When currently have a DHCP
                            case "dhcp":
                                // This clears all the octets and leaves the baselines null;
                                // CanSave is true because IsDHCP short-circuits it.
                                IsDHCP = true;
                                break;
                            case "manual":
                                // IsDHCP is set before the octets are filled. Setting it later to
                                // true would clear them.
                                IsDHCP = false;

                                // Each address must split into at least four dotted parts, or the
                                // indexing throws. A non-numeric part makes Convert.ToUInt16
                                // throw.
                                string[] ip= e.Result.Address.Split('.');
                                // Convert.ToUInt16 accepts values up to 65535, so a part such as
                                // "300" parses here and CanSave then rejects it through
                                // AreValidOctets.
                                IP1 = Convert.ToUInt16(ip[0]);
                                IP2 = Convert.ToUInt16(ip[1]);
                                IP3 = Convert.ToUInt16(ip[2]);
                                IP4 = Convert.ToUInt16(ip[3]);
                                // The baseline is rebuilt from the parsed octets, so "010" is
                                // stored as "10" and compares equal to IP.
                                _currentIP = String.Format("{0}.{1}.{2}.{3}", IP1, IP2, IP3, IP4);

                                string[] nm = e.Result.Netmask.Split('.');
                                Netmask1 = Convert.ToUInt16(nm[0]);
                                Netmask2 = Convert.ToUInt16(nm[1]);
                                Netmask3 = Convert.ToUInt16(nm[2]);
                                Netmask4 = Convert.ToUInt16(nm[3]);
                                _currentNetmask = String.Format("{0}.{1}.{2}.{3}", Netmask1, Netmask2, Netmask3, Netmask4);

                                // Reset to "" before the check, so a missing DNS compares equal to
                                // the DNS property, which is also "" while its octets are null.
                                _currentDns = "";
                                if (!string.IsNullOrEmpty(e.Result.Dns))
                                {
                                string[] dns = e.Result.Dns.Split('.');
                                DNS1 = Convert.ToUInt16(dns[0]);
                                DNS2 = Convert.ToUInt16(dns[1]);
                                DNS3 = Convert.ToUInt16(dns[2]);
                                DNS4 = Convert.ToUInt16(dns[3]);
                                _currentDns = String.Format("{0}.{1}.{2}.{3}", DNS1, DNS2, DNS3, DNS4);
                                }

                                // Same rule as DNS: with no gateway reported, the baseline ""
                                // matches the empty Gateway property.
                                _currentGateway = "";
                                if (!string.IsNullOrEmpty(e.Result.Gateway))
                                {
                                string[] gateway = e.Result.Gateway.Split('.');
                                Gateway1 = Convert.ToUInt16(gateway[0]);
                                Gateway2 = Convert.ToUInt16(gateway[1]);
                                Gateway3 = Convert.ToUInt16(gateway[2]);
                                Gateway4 = Convert.ToUInt16(gateway[3]);
                                _currentGateway = String.Format("{0}.{1}.{2}.{3}", Gateway1, Gateway2, Gateway3, Gateway4);
                                }
                                // Leaving through break skips nothing: the CanSave notification
                                // below runs for both "dhcp" and "manual", and for unknown methods
                                // too.
                                break;
                        }

                        // The octet setters raised CanSave before the baselines existed. This
                        // re-evaluates it against the loaded values.
                        NotifyOfPropertyChange(() => CanSave);

                    }
                }).BeginExecute();
        }
    }
}
