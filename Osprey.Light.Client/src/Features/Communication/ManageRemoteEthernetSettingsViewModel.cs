/*
 * View model for a dialog that shows and edits a meter's Ethernet settings, either DHCP or a
 * static IPv4 address, netmask and optional DNS and gateway. Each address part is held as four
 * nullable octets that the view binds to, and every octet change re-raises CanSave. OnInitialize
 * asks the web service for the meter's current network info and fills the octets. For a manual
 * setup it also records the loaded values as text snapshots, and CanSave only allows saving once
 * the edited text differs from them. Save only sets IsSuccess and closes; the edited values stay
 * readable through the IP, Netmask, DNS and Gateway properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Shell;
using Osprey.Common.Framework;
using Osprey.Light.Client.Framework;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    /// <summary>
    /// Caliburn.Micro screen whose title carries the meter's serial number and whose octet fields
    /// reset whenever DHCP is switched on.
    /// </summary>
    public class ManageRemoteEthernetSettingsViewModel : Screen
    {
        /// <summary>
        /// Starts false, so the dialog opens in static mode until the service reports "dhcp".
        /// </summary>
        private bool _isDHCP = false;
        private Meter _meter;

        private ushort? _ip1 = 1;
        private ushort? _ip2 = 0;
        private ushort? _ip3 = 0;
        private ushort? _ip4 = 0;

        private ushort? _netmask1 = 1;
        private ushort? _netmask2 = 0;
        private ushort? _netmask3 = 0;
        private ushort? _netmask4 = 0;

        /// <summary>
        /// The DNS and gateway octets start at zero and only count when their checkbox is ticked.
        /// </summary>
        private ushort? _dns1 = 0;
        private ushort? _dns2 = 0;
        private ushort? _dns3 = 0;
        private ushort? _dns4 = 0;

        private ushort? _gateway1 = 0;
        private ushort? _gateway2 = 0;
        private ushort? _gateway3 = 0;
        private ushort? _gateway4 = 0;

        private IBusyWatcher _busyWatcher;
        private string _busyMessage;

        /// <summary>
        /// Text of the settings read in OnInitialize, in the same dotted form as IP, Netmask, DNS
        /// and Gateway. They stay null unless the meter reported a manual setup.
        /// </summary>
        private string _currentIP;
        private string _currentNetmask;
        private string _currentDns;
        private string _currentGateway;

        private InstrumentAbilities _insAbilities;
        /// <summary>
        /// The *Enabled flags drive whether the DNS and gateway inputs are editable, while the
        /// *Checked flags record whether the user wants them at all. DHCP mode clears Enabled but
        /// keeps Checked, so the ticks come back when static mode returns.
        /// </summary>
        private bool _gatewayEnabled = false;
        private bool _dnsEnabled = false;
        private bool _gatewayChecked = false;
        private bool _dnsChecked = false;

        /// <summary>
        /// A null abilities argument is replaced by one with everything enabled, so InsAbilities is
        /// never null after construction.
        /// </summary>
        public ManageRemoteEthernetSettingsViewModel(Meter meter, InstrumentAbilities instrumentAbilities)
        {
            _meter = meter;
            BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = string.Format(ApplicationStrings.ManageRemoteEthernetSettingsView_Title, _meter.SerialNumber);
            if (instrumentAbilities == null)
            {
                instrumentAbilities = new InstrumentAbilities();
                instrumentAbilities.EnableAll();
            }
            _insAbilities = instrumentAbilities;
            if (!instrumentAbilities.HasDhcpEth)
            {
                // Assigning through the property runs the setter's static-mode branch, which tries
                // to focus the IP input; at construction time there is normally no view yet, so
                // only the flag and notifications take effect.
                IsDHCP = false;
            }
            NotifyOfPropertyChange(() => InsAbilities);
        }

        public bool IsDHCP
        {
            get { return _isDHCP; }
            set
            {
                _isDHCP = value;
                if (_isDHCP)
                {
                    IP1 = 1;
                    IP2 = 0;
                    IP3 = 0;
                    IP4 = 0;
                    Netmask1 = 1;
                    Netmask2 = 0;
                    Netmask3 = 0;
                    Netmask4 = 0;
                    DNS1 = 0;
                    DNS2 = 0;
                    DNS3 = 0;
                    DNS4 = 0;
                    Gateway1 = 0;
                    Gateway2 = 0;
                    Gateway3 = 0;
                    Gateway4 = 0;
                    GatewayEnabled = false;
                    DnsEnabled = false;
                }
                else
                {
                    // Leaving DHCP re-enables only the inputs whose checkbox is still ticked.
                    if (GatewayChecked)
                        GatewayEnabled = true;
                    if (DnsChecked)
                        DnsEnabled = true;
                    // Focus moves to the first IP octet only when the view is hosted in a
                    // RadWindow whose content is the matching view.
                    RadWindow radWindow = this.GetView() as RadWindow;
                    if (radWindow != null)
                    {
                        (((ContentControl)radWindow).Content as ManageRemoteEthernetSettingsView).IP1Input.Focus();
                    }
                }
                NotifyOfPropertyChange(() => IsDHCP);
                // CanSave depends on IsDHCP, so bound Save buttons must be told to re-query it.
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        /// <summary>
        /// Each octet setter raises its own change and CanSave's, since any octet can change
        /// whether saving is allowed.
        /// </summary>
        public ushort? IP1
        {
            get { return _ip1; }
            set
            {
                _ip1 = value;
                NotifyOfPropertyChange(() => IP1);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? IP2
        {
            get { return _ip2; }
            set
            {
                _ip2 = value;
                NotifyOfPropertyChange(() => IP2);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? IP3
        {
            get { return _ip3; }
            set
            {
                _ip3 = value;
                NotifyOfPropertyChange(() => IP3);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? IP4
        {
            get { return _ip4; }
            set
            {
                _ip4 = value;
                NotifyOfPropertyChange(() => IP4);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        /// <summary>
        /// A null octet interpolates as empty text, so a form with all four IP boxes cleared reads
        /// "..." here, one of the values CanSave rejects.
        /// </summary>
        public string IP => $"{IP1}.{IP2}.{IP3}.{IP4}";

        public ushort? Netmask1
        {
            get { return _netmask1; }
            set
            {
                _netmask1 = value;
                NotifyOfPropertyChange(() => Netmask1);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Netmask2
        {
            get { return _netmask2; }
            set
            {
                _netmask2 = value;
                NotifyOfPropertyChange(() => Netmask2);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Netmask3
        {
            get { return _netmask3; }
            set
            {
                _netmask3 = value;
                NotifyOfPropertyChange(() => Netmask3);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Netmask4
        {
            get { return _netmask4; }
            set
            {
                _netmask4 = value;
                NotifyOfPropertyChange(() => Netmask4);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public string Netmask => $"{Netmask1}.{Netmask2}.{Netmask3}.{Netmask4}";

        public ushort? DNS1
        {
            get { return _dns1; }
            set
            {
                _dns1 = value;
                NotifyOfPropertyChange(() => DNS1);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? DNS2
        {
            get { return _dns2; }
            set
            {
                _dns2 = value;
                NotifyOfPropertyChange(() => DNS2);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? DNS3
        {
            get { return _dns3; }
            set
            {
                _dns3 = value;
                NotifyOfPropertyChange(() => DNS3);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? DNS4
        {
            get { return _dns4; }
            set
            {
                _dns4 = value;
                NotifyOfPropertyChange(() => DNS4);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        /// <summary>
        /// When DNS is not ticked this is empty, matching the "" snapshot stored when the meter
        /// reported no DNS.
        /// </summary>
        public string DNS => DnsChecked == false ? "" : $"{DNS1}.{DNS2}.{DNS3}.{DNS4}";

        public ushort? Gateway1
        {
            get { return _gateway1; }
            set
            {
                _gateway1 = value;
                NotifyOfPropertyChange(() => Gateway1);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Gateway2
        {
            get { return _gateway2; }
            set
            {
                _gateway2 = value;
                NotifyOfPropertyChange(() => Gateway2);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Gateway3
        {
            get { return _gateway3; }
            set
            {
                _gateway3 = value;
                NotifyOfPropertyChange(() => Gateway3);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        public ushort? Gateway4
        {
            get { return _gateway4; }
            set
            {
                _gateway4 = value;
                NotifyOfPropertyChange(() => Gateway4);
                NotifyOfPropertyChange(() => CanSave);
            }
        }

        /// <summary>
        /// Only raises its own change; it does not touch GatewayChecked or CanSave.
        /// </summary>
        public bool GatewayEnabled
        {
            get { return _gatewayEnabled; }
            set
            {
                _gatewayEnabled = value;
                NotifyOfPropertyChange(() => GatewayEnabled);
            }
        }

        public bool DnsEnabled
        {
            get { return _dnsEnabled; }
            set
            {
                _dnsEnabled = value;
                NotifyOfPropertyChange(() => DnsEnabled);
            }
        }

        /// <summary>
        /// Ticking or unticking also sets GatewayEnabled, so the input follows the checkbox. This
        /// setter does not raise CanSave, so a tick alone does not re-query it until an octet
        /// changes.
        /// </summary>
        public bool GatewayChecked
        {
            get { return _gatewayChecked; }
            set
            {
                _gatewayChecked = value;
                NotifyOfPropertyChange(() => GatewayChecked);
                GatewayEnabled = value;
            }
        }

        /// <summary>
        /// Mirrors GatewayChecked for the DNS input, including not raising CanSave.
        /// </summary>
        public bool DnsChecked
        {
            get { return _dnsChecked; }
            set
            {
                _dnsChecked = value;
                NotifyOfPropertyChange(() => DnsChecked);
                DnsEnabled = value;
            }
        }

        public string Gateway => GatewayChecked == false ? "" : $"{Gateway1}.{Gateway2}.{Gateway3}.{Gateway4}";

        /// <summary>
        /// Set once in the constructor from the IoC container, so it raises no change notification.
        /// </summary>
        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set { _busyWatcher = value; }
        }

        /// <summary>
        /// Notifies only when the text actually changes.
        /// </summary>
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

        /// <summary>
        /// Defaults to false; only Save sets it, so a caller can tell a save from a cancel or a
        /// window close.
        /// </summary>
        public bool IsSuccess
        {
            get;
            set;
        }

        public bool CanSave
        {
            get
            {
                if (!IsDHCP)
                {
                    // Every octet of the address and netmask, and of a ticked DNS or gateway, must
                    // be filled in and at most 255.
                    return (IP != _currentIP || Netmask != _currentNetmask || DNS != _currentDns ||
                            Gateway != _currentGateway)
                           && (IP != "1.0.0.0" && IP != "..." && Netmask != "..." && Netmask != "1.0.0.0")
                           && AreValidOctets(IP1, IP2, IP3, IP4) && AreValidOctets(Netmask1, Netmask2, Netmask3, Netmask4)
                           && (!DnsChecked || AreValidOctets(DNS1, DNS2, DNS3, DNS4))
                           && (!GatewayChecked || AreValidOctets(Gateway1, Gateway2, Gateway3, Gateway4));
                }
                else
                {
                    // In DHCP mode there is nothing to validate, so Save is always available.
                    return true;
                }
            }
        }

        /// <summary>
        /// Lifted comparisons on ushort? give false for null, so an empty octet fails just like
        /// 256. For example, (192, 168, null, 1) returns false.
        /// </summary>
        private static bool AreValidOctets(ushort? a, ushort? b, ushort? c, ushort? d)
        {
            return a <= 255 && b <= 255 && c <= 255 && d <= 255;
        }

        /// <summary>
        /// Falls back to a fresh all-enabled instance if the field was set to null through the
        /// setter.
        /// </summary>
        public InstrumentAbilities InsAbilities
        {
            get
            {
                if (_insAbilities != null)
                {
                    return _insAbilities;
                }
                else
                {
                    InstrumentAbilities instrumentAbilities = new InstrumentAbilities();
                    instrumentAbilities.EnableAll();
                    return instrumentAbilities;
                }
            }
            set
            {
                _insAbilities = value;
                NotifyOfPropertyChange(() => InsAbilities);
            }
        }

        /// <summary>
        /// Closing with IsSuccess set is the only result this dialog produces; no settings are sent
        /// from here.
        /// </summary>
        public void Save()
        {
            IsSuccess = true;
            TryClose();
        }

        /// <summary>
        /// Closes without touching IsSuccess.
        /// </summary>
        public void Cancel()
        {
            TryClose();
        }

        /// <summary>
        /// Returns the parsed value, or 0 when the text is empty, non-numeric, negative or above
        /// 65535. For example, "007" gives 7 and "abc" gives 0.
        /// </summary>
        private ushort TryParseToUInt16WithDefualt(string value, int defualt = 0)
        {
            ushort result;
            if (ushort.TryParse(value, out result))
            {
                return result;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Shows the busy indicator with the read message, then starts an asynchronous
        /// GetNetworkInfo call for this meter's id.
        /// </summary>
        protected override void OnInitialize()
        {
            BusyMessage = ApplicationStrings.ManageRemoteEthernetSettingsView_Read_BusyMessage;
            BusyWatcher.AddWatch(false, 70000);
            new WebServiceResult<NetworkInfo>((IElveTecService s) => s.GetNetworkInfo(_meter.Id), delegate(AsyncCompletedEventArgs<NetworkInfo> e)
                {
                    // The watch is removed before the result is checked, so the busy indicator
                    // clears even when the call fails.
                    BusyWatcher.RemoveWatch();
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        // Any method value other than "dhcp" or "manual" leaves the form at its
                        // initial defaults.
                        switch (e.Result.Method)
                        {
                            case "dhcp":
                                // DHCP needs no octets. The setter resets them, and the snapshots
                                // stay null.
                                IsDHCP = true;
                                break;
                            case "manual":
                                // Switching to static mode first means the octet values set next
                                // are not wiped by a DHCP reset.
                                IsDHCP = false;
                                string[] ss = e.Result.Address.Split('.');
                                IP1 = TryParseToUInt16WithDefualt(ss[0], 1);
                                IP2 = TryParseToUInt16WithDefualt(ss[1], 0);
                                IP3 = TryParseToUInt16WithDefualt(ss[2], 0);
                                IP4 = TryParseToUInt16WithDefualt(ss[3], 0);
                                _currentIP = $"{IP1}.{IP2}.{IP3}.{IP4}";
                                string[] psss = e.Result.Netmask.Split('.');
                                Netmask1 = TryParseToUInt16WithDefualt(psss[0], 1);
                                Netmask2 = TryParseToUInt16WithDefualt(psss[1], 0);
                                Netmask3 = TryParseToUInt16WithDefualt(psss[2], 0);
                                Netmask4 = TryParseToUInt16WithDefualt(psss[3], 0);
                                _currentNetmask = $"{Netmask1}.{Netmask2}.{Netmask3}.{Netmask4}";
                                // A missing DNS is stored as "" with the box unticked, which
                                // matches the "" that DNS returns when unticked.
                                if (e.Result.Dns == null || e.Result.Dns == "")
                                {
                                    _currentDns = "";
                                    DnsChecked = false;
                                }
                                else
                                {
                                    // The box is ticked before the octets are parsed, which also
                                    // enables the DNS input.
                                    DnsChecked = true;
                                    string[] dnsss = e.Result.Dns.Split('.');
                                    DNS1 = TryParseToUInt16WithDefualt(dnsss[0], 0);
                                    DNS2 = TryParseToUInt16WithDefualt(dnsss[1], 0);
                                    DNS3 = TryParseToUInt16WithDefualt(dnsss[2], 0);
                                    DNS4 = TryParseToUInt16WithDefualt(dnsss[3], 0);
                                    _currentDns = $"{DNS1}.{DNS2}.{DNS3}.{DNS4}";
                                }
                                if (e.Result.Gateway == null || e.Result.Gateway == "")
                                {
                                    _currentGateway = "";
                                    GatewayChecked = false;
                                }
                                else
                                {
                                    GatewayChecked = true;
                                    string[] gateways = e.Result.Gateway.Split('.');
                                    Gateway1 = TryParseToUInt16WithDefualt(gateways[0], 0);
                                    Gateway2 = TryParseToUInt16WithDefualt(gateways[1], 0);
                                    Gateway3 = TryParseToUInt16WithDefualt(gateways[2], 0);
                                    Gateway4 = TryParseToUInt16WithDefualt(gateways[3], 0);
                                    _currentGateway = $"{Gateway1}.{Gateway2}.{Gateway3}.{Gateway4}";
                                }
                                // The octet setters re-evaluated CanSave while some snapshots were
                                // still unset. This final notification re-queries it once all four
                                // snapshots match the form, so Save starts disabled.
                                NotifyOfPropertyChange(() => CanSave);
                                break;
                            default:
                                break;
                        }
                    }
                }).BeginExecute();
        }
    }
}
