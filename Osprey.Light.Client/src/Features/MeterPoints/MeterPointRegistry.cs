/*
 * Keeps the client's shared lists of meters and meter points, the active meter and meter point,
 * and the view filter flags, and keeps them in step with a web service. The coroutine methods
 * return IResult sequences that yield one WebServiceResult per service call and change local state
 * only after the completion callback reports success. Because they are iterators, nothing happens
 * until a caller runs them. Choosing a meter or a meter point also selects its partner through
 * MeterId, raises the C# change events and publishes activation events on the event aggregator. A
 * name-to-terminal dictionary records which meter points are online; the connection refresh
 * rebuilds it, and attach, detach and delete calls patch it.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.ComponentModel;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// MEF's Shared policy gives one instance per container, so every importer sees the same
    /// collections, active selection and flags.
    /// </summary>
    [Export(typeof(MeterPointRegistry))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MeterPointRegistry : PropertyChangedBase, IHandle<OspreyClientServiceMessage>, IHandle<WorkspaceFeatureActivationEvent>
    {
        /// <summary>
        /// Both events start with an empty delegate, so they always have at least one handler. They
        /// fire on every set of the active item, even when it did not change; subscribers can check
        /// HasChanges.
        /// </summary>
        public event EventHandler<ActiveMeterPointChangedEventArgs> ActiveMeterPointChangedEvent = delegate { };
        public event EventHandler<ActiveMeterChangedEventArgs> ActiveMeterChangedEvent = delegate { };

        /// <summary>
        /// Backing fields for the active selection. Only SetActiveMeter and SetActiveMeterPoint
        /// write them, and those methods handle the change notification and events.
        /// </summary>
        private Meter _activeMeter;
        private MeterPoint _activeMeterPoint;

        /// <summary>
        /// Both start true, so HMI links and online items show until the first
        /// WorkspaceFeatureActivationEvent arrives.
        /// </summary>
        private bool _showHMILinks = true;
        private bool _showOnline = true;
        /// <summary>
        /// Set by RefreshConnectionStatusAsync from the online-client list returned by the server.
        /// </summary>
        private bool _hasOnlineMeters;
        private bool _hasOnlineNextGenMeters;

        private IBusyWatcher _busyWatcher;
        private string _busyMessage;

        /// <summary>
        /// These filter flags change only in Handle(WorkspaceFeatureActivationEvent). Their private
        /// setters notify bindings on every assignment, even when the value is the same.
        /// </summary>
        private bool _showOnlyAttachedAndConnectedMeterPoints;
        private bool _showOnlyAttachedAndConnectedMeters;
        private bool _hideProvoInstruments;
        private bool _hideVectoInstruments;
        private bool _hideProvoMeterPoints;
        private bool _hideVectoMeterPoints;
        private bool _hasOnlineMeterPoints;

        [ImportingConstructor]
        public MeterPointRegistry(IEventAggregator eventAggregator, IBusyWatcher busyWatcher)
        {
            BusyWatcher = busyWatcher;
            EventAggregator = eventAggregator;
            // Subscribe registers this instance for both IHandle interfaces it implements, so
            // server messages and feature activations reach it from now on.
            EventAggregator.Subscribe(this);
            Meters = new BindableCollection<Meter>();
            MeterPoints = new BindableCollection<MeterPoint>();
            // Maps meter point name to terminal index. RefreshConnectionStatusAsync uses 0 for a
            // point on meter A and 1 for meter B.
            OnlineMeterPointToTerminalMap = new Dictionary<string, int>();
        }

        /// <summary>
        /// Raises ActiveMeterPointChangedEvent. Derived classes can override it to react before or
        /// instead of the subscribers.
        /// </summary>
        protected virtual void OnActiveMeterPointChangedEvent(ActiveMeterPointChangedEventArgs args)
        {
            var handler = ActiveMeterPointChangedEvent;
            if (handler != null) handler(this, args);
        }

        protected virtual void OnActiveMeterChangedEvent(ActiveMeterChangedEventArgs args)
        {
            var handler = ActiveMeterChangedEvent;
            if (handler != null) handler(this, args);
        }

        /// <summary>
        /// Asks the service to attach the point to terminal meterIndex of the meter, then updates
        /// the point locally. If the call fails, nothing local changes.
        /// </summary>
        public IEnumerable<IResult> AttachMeterPoint(MeterPoint meterPoint, Meter meter, int meterIndex)
        {
            var isOK = false;
            // The busy watch opened here is closed in the completion callback, whether the call
            // succeeded or failed.
            BusyWatcher.AddWatch(false, 20000);                                         // 20 seconds timeout
            BusyMessage = ApplicationStrings.MeterPointAttaching;
            yield return new WebServiceResult(s => s.AttachMeterPoint(meterPoint.Name, meter.SerialNumber, meterIndex), e =>
            {
                BusyWatcher.RemoveWatch();
                isOK = ErrorHelper.EnsureExecuteOK(e);
            });
            if (!isOK) yield break;
            // Dictionary.Add throws if the name is already mapped, for example after a connection
            // refresh has already listed this point.
            OnlineMeterPointToTerminalMap.Add(meterPoint.Name, meterIndex);
            meterPoint.Connected = true;
            meterPoint.MeterId = meter.Id;
            meterPoint.AttachedInstrumentIsLegacy = meter.IsLegacyInstrument;
            meterPoint.AttachedMeterType = meter.MeterType;
            // Raising a change for Id makes anything bound to Id re-read the point, so views pick
            // up the new Connected and MeterId values.
            meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
            // Calls the private setter directly, so the active meter changes but ActiveMeterPoint
            // is left as it is.
            SetActiveMeter(meter);
        }

        /// <summary>
        /// Mirror of AttachMeterPoint: after the service detaches the point, its terminal mapping
        /// and MeterId are cleared and the active meter is reset to none.
        /// </summary>
        public IEnumerable<IResult> DetachMeterPoint(MeterPoint meterPoint)
        {
            var isOK = false;
            BusyWatcher.AddWatch(false, 20000);
            BusyMessage = ApplicationStrings.MeterPointDetaching;
            yield return new WebServiceResult(s => s.DetachMeterPoint(meterPoint.Name, meterPoint.ServiceProviderId), e =>
            {
                BusyWatcher.RemoveWatch();
                isOK = ErrorHelper.EnsureExecuteOK(e);
            });
            if (!isOK) yield break;
            // A point that was never mapped, or was removed by a refresh, is skipped rather than
            // treated as an error.
            if (OnlineMeterPointToTerminalMap.ContainsKey(meterPoint.Name))
            {
                OnlineMeterPointToTerminalMap.Remove(meterPoint.Name);
            }
            meterPoint.Connected = false;
            meterPoint.MeterId = null;
            meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
            SetActiveMeter(null);
        }

        /// <summary>
        /// Deletes the point on the server and removes it from MeterPoints. onComplete gets the
        /// service result on both success and failure.
        /// </summary>
        public IEnumerable<IResult> DeleteEverythingForSingleMeterPointFromOspreyAsync(MeterPoint meterPoint, Action<AsyncCompletedEventArgs> onComplete = null)
        {
            AsyncCompletedEventArgs eventArgs = null;
            yield return new WebServiceResult(s => s.DeleteEverythingForSingleMeterPoint(DataSource.Osprey, meterPoint.Id), e =>
            {
                eventArgs = e;
            });
            if(eventArgs.Error != null)
            {
                if (onComplete != null) onComplete(eventArgs);
                yield break;
            }

            // Picks the neighbour to activate after removal. Example: with [A, B, C], deleting B
            // gives index 1, which becomes 0, so A becomes active in [A, C]. Deleting A keeps
            // index 0, so B becomes active in [B, C].
            var index = MeterPoints.IndexOf(meterPoint);
            if (index > 0) index--;

            MeterPoints.Remove(meterPoint);
            // Setting ActiveMeterPoint also moves the active meter to the one the new point is
            // attached to, or to none.
            ActiveMeterPoint = MeterPoints.Count > 0 ? MeterPoints[index] : null;

            if (onComplete != null) onComplete(eventArgs);
        }

        /// <summary>
        /// Deletes the point's data on the instrument side only. The point stays in MeterPoints but
        /// is marked disconnected and unattached locally.
        /// </summary>
        public IEnumerable<IResult> DeleteEverythingForSingleMeterPointFromInstrumentAsync(MeterPoint meterPoint, Action<AsyncCompletedEventArgs> onComplete = null)
        {
            AsyncCompletedEventArgs eventArgs = null;
            yield return new WebServiceResult(s => s.DeleteEverythingForSingleMeterPoint(DataSource.Instrument, meterPoint.Id), e =>
            {
                eventArgs = e;
            });
            if(eventArgs.Error != null)
            {
                if (onComplete != null) onComplete(eventArgs);
                yield break;
            }

            meterPoint.Connected = false;
            meterPoint.MeterId = null;
            meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);

            if (OnlineMeterPointToTerminalMap.ContainsKey(meterPoint.Name))
            {
                OnlineMeterPointToTerminalMap.Remove(meterPoint.Name);
            }

            if (onComplete != null) onComplete(eventArgs);
        }

        /// <summary>
        /// Makes no local change. onComplete always receives the service arguments, and the caller
        /// must inspect Error itself.
        /// </summary>
        public IEnumerable<IResult> DeleteDataForAllMeterPointsFromInstrumentAsync(Meter meter, Action<AsyncCompletedEventArgs> onComplete)
        {
            AsyncCompletedEventArgs eventArgs = null;
            yield return new WebServiceResult(s => s.DeleteDataForAllMeterPoints(meter.Id), e =>
            {
                eventArgs = e;
            });
            if (onComplete != null) onComplete(eventArgs);
        }

        /// <summary>
        /// On success, detaches every local point that was attached to this meter. onComplete is
        /// called in both outcomes.
        /// </summary>
        public IEnumerable<IResult> DeleteEverythingForAllMeterPointsOnInstrument(Meter meter, Action<AsyncCompletedEventArgs> onComplete)
        {
            AsyncCompletedEventArgs args = null;

            yield return new WebServiceResult(s => s.DeleteEverythingForAllMeterPointsOnInstrument(meter.Id), e =>
            {
                args = e;
            });

            if (args.Error == null)
            {
                // Collected before the loop, so clearing MeterId inside the loop does not change
                // the set being iterated.
                var meterPoints = FindMeterPointsForMeter(meter);

                foreach (var meterPoint in meterPoints)
                {
                    meterPoint.Connected = false;
                    meterPoint.MeterId = null;
                    meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
                    if (OnlineMeterPointToTerminalMap.ContainsKey(meterPoint.Name))
                    {
                        OnlineMeterPointToTerminalMap.Remove(meterPoint.Name);
                    }
                }
            }

            if (onComplete != null)
            {
                onComplete(args);
            }
        }

        /// <summary>
        /// Runs the coroutine without giving the caller a way to wait for it.
        /// </summary>
        private void RegisterMeters(IList<byte[]> infos, int serviceProviderId)
        {
            RegisterMetersAsync(infos, serviceProviderId).Run();
        }

        /// <summary>
        /// Registers each meter file in order and stops at the first failure; meters already added
        /// stay in Meters. A meter whose serial number is already in Meters is not added again.
        /// </summary>
        public IEnumerable<IResult> RegisterMetersAsync(IList<byte[]> infos, int serviceProviderId)
        {
            var isOK = true;
            foreach (var info in infos)
            {
                Meter meter = null;
                yield return new WebServiceResult<Meter>(s => s.AddMeterFromMeterFile(info, 0), e =>
                {
                    isOK = ErrorHelper.EnsureExecuteOK(e);
                    meter = e.Result;
                });
                if (!isOK) yield break;
                if (!Meters.Any(m => m.SerialNumber == meter.SerialNumber))
                {
                    Meters.Add(meter);
                }
            }

            // The last meter in the collection becomes active. This may not be the one just
            // registered: if the last file was a duplicate, the meter already in the list stays
            // where it was.
            ActiveMeter = Meters[Meters.Count - 1];
        }

        public BindableCollection<Meter> Meters
        {
            get;
            private set;
        }

        public BindableCollection<MeterPoint> MeterPoints
        {
            get;
            private set;
        }

        /// <summary>
        /// Resolves the active point's meter through its MeterId. Returns null when there is no
        /// active point, the point is unattached, or no meter with that Id is loaded.
        /// </summary>
        public Meter GetActiveMeterPointMeter()
        {
            if (_activeMeterPoint == null || !_activeMeterPoint.MeterId.HasValue)
            {
                return null;
            }
            else
            {
                return Meters.FirstOrDefault(x => x.Id == _activeMeterPoint.MeterId);
            }
        }

        public MeterPoint ActiveMeterPoint
        {
            get { return _activeMeterPoint; }
            // Sets the point first, so GetActiveMeterPointMeter reads the new point when choosing
            // the meter.
            set
            {
                SetActiveMeterPoint(value);
                SetActiveMeter(GetActiveMeterPointMeter());
            }
        }

        /// <summary>
        /// Builds the args before the assignment so they capture the old value.
        /// </summary>
        private void SetActiveMeterPoint(MeterPoint value)
        {
            var args = new ActiveMeterPointChangedEventArgs
            {
                OldMeterPoint = _activeMeterPoint,
                NewMeterPoint = value,
            };

            // The left operand is read before the assignment runs, so this compares the old value
            // with the new one and stores the new one. Notification and publishing happen only on
            // a real change; the C# event below always fires.
            if (_activeMeterPoint != (_activeMeterPoint = value))
            {
                ProcessMeterPointActivation();
                NotifyOfPropertyChange(() => ActiveMeterPoint);
                NotifyOfPropertyChange(() => HasActiveMeterPoint);
            }

            OnActiveMeterPointChangedEvent(args);
        }

        private void SetActiveMeter(Meter meter)
        {
            var args = new ActiveMeterChangedEventArgs
            {
                OldMeter = _activeMeter,
                NewMeter = meter,
            };

            // Same old-versus-new comparison as in SetActiveMeterPoint.
            if (_activeMeter != (_activeMeter = meter))
            {
                if (_activeMeter != null)
                {
                    // Removing the handler before adding it keeps it from being attached twice
                    // when a meter becomes active again.
                    _activeMeter.PropertyChanged -= Meter_PropertyChanged;
                    _activeMeter.PropertyChanged += Meter_PropertyChanged;
                }
                NotifyOfPropertyChange(() => ActiveMeter);
                ProcessMeterActivation();
            }

            OnActiveMeterChangedEvent(args);
        }

        /// <summary>
        /// Re-raises the active meter's property changes as this registry's own PropertyChanged,
        /// with the same property name.
        /// </summary>
        private void Meter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e);
        }

        public Meter ActiveMeter
        {
            get { return _activeMeter; }
            set
            {
                // Mirror of the ActiveMeterPoint setter: the meter is set first, then the first
                // point attached to it, or none. Both calls use the private setters, so the two
                // setters never call each other.
                SetActiveMeter(value);

                if (value != null)
                {
                    SetActiveMeterPoint(MeterPoints.FirstOrDefault(x => x.MeterId == value.Id));
                }
                else
                {
                    SetActiveMeterPoint(null);
                }
            }
        }

        public bool ShowHMILinks
        {
            get { return _showHMILinks; }
            set
            {
                _showHMILinks = value;
                NotifyOfPropertyChange(() => ShowHMILinks);
            }
        }

        public bool ShowOnline
        {
            get { return _showOnline; }
            set
            {
                _showOnline = value;
                NotifyOfPropertyChange(() => ShowOnline);
            }
        }

        public bool HasActiveMeterPoint
        {
            get { return ActiveMeterPoint != null; }
        }

        /// <summary>
        /// Unlike the display flags, the three HasOnline setters notify only when the value
        /// actually changes.
        /// </summary>
        public bool HasOnlineMeters
        {
            get { return _hasOnlineMeters; }
            set
            {
                if (_hasOnlineMeters != value)
                {
                    _hasOnlineMeters = value;
                    NotifyOfPropertyChange(() => HasOnlineMeters);
                }
            }
        }

        public bool HasOnlineNextGenMeters
        {
            get { return _hasOnlineNextGenMeters; }
            set
            {
                if (_hasOnlineNextGenMeters != value)
                {
                    _hasOnlineNextGenMeters = value;
                    NotifyOfPropertyChange(() => HasOnlineNextGenMeters);
                }
            }
        }

        public bool HasOnlineMeterPoints
        {
            get { return _hasOnlineMeterPoints; }
            set
            {
                if (_hasOnlineMeterPoints != value)
                {
                    _hasOnlineMeterPoints = value;
                    NotifyOfPropertyChange(() => HasOnlineMeterPoints);
                }
            }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        /// <summary>
        /// Public and notifying, so the busy watcher given to the constructor can be swapped later.
        /// </summary>
        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set
            {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }

        public bool ShowOnlyAttachedAndConnectedMeterPoints
        {
            get { return _showOnlyAttachedAndConnectedMeterPoints; }
            private set
            {
                _showOnlyAttachedAndConnectedMeterPoints = value;
                NotifyOfPropertyChange(() => ShowOnlyAttachedAndConnectedMeterPoints);
            }
        }

        public bool ShowOnlyAttachedAndConnectedMeters
        {
            get { return _showOnlyAttachedAndConnectedMeters; }
            private set
            {
                _showOnlyAttachedAndConnectedMeters = value;
                NotifyOfPropertyChange(() => ShowOnlyAttachedAndConnectedMeters);
            }
        }

        public bool HideProvoInstruments
        {
            get { return _hideProvoInstruments; }
            private set
            {
                _hideProvoInstruments = value;
                NotifyOfPropertyChange(() => HideProvoInstruments);
            }
        }

        public bool HideVectoInstruments
        {
            get { return _hideVectoInstruments; }
            private set
            {
                _hideVectoInstruments = value;
                NotifyOfPropertyChange(() => HideVectoInstruments);
            }
        }

        public bool HideProvoMeterPoints
        {
            get { return _hideProvoMeterPoints; }
            private set
            {
                _hideProvoMeterPoints = value;
                NotifyOfPropertyChange(() => HideProvoMeterPoints);
            }
        }

        public bool HideVectoMeterPoints
        {
            get { return _hideVectoMeterPoints; }
            private set
            {
                _hideVectoMeterPoints = value;
                NotifyOfPropertyChange(() => HideVectoMeterPoints);
            }
        }

        /// <summary>
        /// Unattached points are compared as -1, so they never match a meter unless that meter's Id
        /// is -1. Returns null, not an empty list, for a null meter.
        /// </summary>
        public IList<MeterPoint> FindMeterPointsForMeter(Meter meter)
        {
            return meter == null ? null : MeterPoints.Where(mp => (mp.MeterId ?? -1) == meter.Id).ToList();
        }

        public Meter FindMeterForMeterPoint(MeterPoint meterPoint)
        {
            // SingleOrDefault throws if more than one loaded meter has the point's MeterId.
            return meterPoint == null ? null : Meters.Where(m => m.Id == (meterPoint.MeterId ?? -1)).SingleOrDefault();
        }

        public MeterPoint FindMeterPointForId(int id)
        {
            return MeterPoints.FirstOrDefault(mp => mp.Id == id);
        }

        public Meter FindMeterForId(int meterId)
        {
            return Meters.Where(m => m.Id == meterId).FirstOrDefault();
        }

        /// <summary>
        /// Single throws when no meter, or more than one, has the segment's serial number.
        /// </summary>
        public Meter FindMeterForSegment(DataSegment segment)
        {
            return Meters.Where(m => m.SerialNumber == segment.MeterSerialNumber).Single();
        }

        public Meter FindMeterBySerialNumber(string serialNumber)
        {
            return Meters.FirstOrDefault(m => m.SerialNumber == serialNumber);
        }

        public IList<MeterPoint> FindConnectedMeterPoints()
        {
            return MeterPoints.Where(mp => mp.Connected == true).ToList();
        }

        /// <summary>
        /// Returns points that are attached to a meter but whose Connected flag is false.
        /// </summary>
        public IList<MeterPoint> FindDisconnectedMeterPoints()
        {
            return MeterPoints.Where(mp => mp.Connected == false && mp.MeterId != null).ToList();
        }

        /// <summary>
        /// Pairs each disconnected attached point with its meter. If any MeterId has no unique
        /// meter in Meters, Single throws. The error is then shown in a dialog and null is returned
        /// instead of a partial list.
        /// </summary>
        public IList<Tuple<MeterPoint, Meter>> FindDisconnectedMeterPointMeterPairs()
        {
            try
            {
                var pairs = new List<Tuple<MeterPoint, Meter>>();
                // Grouping looks up each meter once per distinct MeterId rather than once per
                // point.
                var groupsPerMeter = FindDisconnectedMeterPoints().GroupBy(mp => mp.MeterId);

                foreach (var group in groupsPerMeter)
                {
                    var meter = Meters.Where(m => m.Id == group.Key.Value).Single();

                    foreach (var meterPoint in group)
                    {
                        pairs.Add(Tuple.Create<MeterPoint, Meter>(meterPoint, meter));
                    }
                }

                return pairs;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
                return null;
            }
        }

        public IList<Meter> FindConnectedMeters()
        {
            try
            {
                return Meters.Where(m => m.Connected == true).ToList();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
                return new List<Meter>();
            }
        }

        public bool HasConnectedMeters()
        {
            return Meters.FirstOrDefault(m => m.Connected == true) != null;
        }

        public IList<Meter> FindDisconnectedMeters()
        {
            try
            {
                return Meters.Where(m => m.Connected == false).ToList();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
                return new List<Meter>();
            }
        }

        /// <summary>
        /// Publishes the activation to other features through the aggregator. SetActiveMeterPoint
        /// calls it only when the active point actually changes.
        /// </summary>
        public void ProcessMeterPointActivation()
        {
            EventAggregator.Publish(new ItemActivationEvent<MeterPoint>(this, new ItemActivationEventArgs<MeterPoint>(this, this.ActiveMeterPoint, true)));
        }

        public void ProcessMeterActivation()
        {
            EventAggregator.Publish(new ItemActivationEvent<Meter>(this, new ItemActivationEventArgs<Meter>(this, this.ActiveMeter, true)));
        }

        /// <summary>
        /// The local masks are overwritten only after the service accepts them, so a failed call
        /// leaves the point's previous masks in place.
        /// </summary>
        public IEnumerable<IResult> UpdateHarmonicMasks(MeterPoint meterPoint, long harmonicMask, long interHarmonicMask)
        {
            var isOK = false;
            yield return new WebServiceResult(s => s.UpdateHarmonicMasks(meterPoint.Id, harmonicMask, interHarmonicMask), e =>
            {
                isOK = ErrorHelper.EnsureExecuteOK(e);
            });
            if (!isOK) yield break;
            meterPoint.HarmonicMask = harmonicMask;
            meterPoint.InterHarmonicMask = interHarmonicMask;
        }

        /// <summary>
        /// Gives the terminal index recorded in the map, such as 0 for A or 1 for B. Returns -1
        /// when the point is not connected or has no mapping.
        /// </summary>
        public int FindMeterIndexForConnectedMeterPoint(MeterPoint meterPoint)
        {
            return meterPoint.Connected ? OnlineMeterPointToTerminalMap.ContainsKey(meterPoint.Name) ? OnlineMeterPointToTerminalMap[meterPoint.Name] : -1 : -1;
        }

        public int FindMeterIndexForMeterPoint(MeterPoint meterPoint)
        {
            var meterIndex = 0;

            return meterIndex;
        }

        /// <summary>
        /// SelectMany joins the coroutines into one sequence that runs in order: meter points, then
        /// meters, then connection status. Connection status needs both lists loaded to mark items
        /// online. The meter refresh then re-selects the first meter and its point, replacing the
        /// point chosen first. If one step fails, its yield break just moves on to the next step.
        /// </summary>
        public void Initialize()
        {
            try
            {
                var actions = new[]
                {
                    RefreshMeterPointsAsync(),
                    RefreshMetersAsync(),
                    RefreshConnectionStatusAsync(),
                    CheckIfAnyMetersOrMeterPointsExist()
                };
                actions.SelectMany(e => e).Run();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        private IEnumerable<IResult> CheckIfAnyMetersOrMeterPointsExist()
        {
            yield break;
        }

        /// <summary>
        /// Explicit implementation. It turns each server message into a coroutine and runs it at
        /// once.
        /// </summary>
        void IHandle<OspreyClientServiceMessage>.Handle(OspreyClientServiceMessage msg)
        {
            HandleServerEvent(msg.Event).Run();
        }

        /// <summary>
        /// Sets the display flags from substring matches on the feature name, checked in order.
        /// Example: a name containing "TimedRecording." shows HMI links and online items, clears
        /// both attached-only filters, and hides only the Vecto instruments and meter points.
        /// </summary>
        public void Handle(WorkspaceFeatureActivationEvent message)
        {
            if (message.FeatureName.Contains("Home.") ||
                       message.FeatureName.Contains("AddressBook.") ||
                       message.FeatureName.Contains("Download.") ||
                       message.FeatureName.Contains("TimedRecording.") ||
                       message.FeatureName.Contains("DeleteInstrumentData.") ||
                       message.FeatureName.Contains("RealTimeView.") ||
                       message.FeatureName.Contains("UpdateFirmware.") ||
                       message.FeatureName.Contains("ManageInstrument."))
            {
                ShowHMILinks = true;
                ShowOnline = true;
            }
            else if (message.FeatureName.Contains("Config.") ||
                 message.FeatureName.Contains("Templates.") ||
                 message.FeatureName.Contains("ChangeHarmonicDownloadMask.") ||
                 message.FeatureName.Contains("ImportMeters.") ||
                 message.FeatureName.Contains("Preferences."))
            {
                ShowHMILinks = false;
                ShowOnline = true;
            }
            else
            {
                ShowHMILinks = false;
                ShowOnline = false;
            }

            // Only the delete-instrument-data feature limits the lists to attached and connected
            // items. This and the check below match without the trailing dot.
            if (message.FeatureName.Contains("DeleteInstrumentData"))
            {
                ShowOnlyAttachedAndConnectedMeterPoints = true;
                ShowOnlyAttachedAndConnectedMeters = true;
            }
            else
            {
                ShowOnlyAttachedAndConnectedMeterPoints = false;
                ShowOnlyAttachedAndConnectedMeters = false;
            }

            // A name matching one of these hides both Provo and Vecto items, even if it would also
            // match TimedRecording.
            if (message.FeatureName.Contains("DeleteInstrumentData") ||
                message.FeatureName.Contains("UpdateFirmware") ||
                message.FeatureName.Contains("TelemetryViewer") ||
                message.FeatureName.Contains("ChangeHarmonicDownloadMask"))
            {
                HideProvoInstruments = true;
                HideProvoMeterPoints = true;
                HideVectoInstruments = true;
                HideVectoMeterPoints = true;
            }
            else if (message.FeatureName.Contains("TimedRecording"))
            {
                HideProvoInstruments = false;
                HideProvoMeterPoints = false;
                HideVectoInstruments = true;
                HideVectoMeterPoints = true;
            }
            else
            {
                HideProvoInstruments = false;
                HideProvoMeterPoints = false;
                HideVectoInstruments = false;
                HideVectoMeterPoints = false;
            }
        }

        /// <summary>
        /// The flags are tested one by one, so a combined event can trigger several refreshes. The
        /// meter point refresh starts its own run right away, while the meter and connection
        /// refreshes are yielded to whoever runs this sequence.
        /// </summary>
        private IEnumerable<IResult> HandleServerEvent(ServerGatewayEvent @event)
        {
            if (@event.HasFlag(ServerGatewayEvent.MeterPointsChanged))
            {
                var seq = new[]
                {
                    RefreshMeterPointsAsync(),
                    RefreshConnectionStatusAsync()
                };
                seq.SelectMany(e => e).Run();
            }
            if (@event.HasFlag(ServerGatewayEvent.MetersChanged))
            {
                foreach (var action in RefreshMetersAsync()) yield return action;
            }
            if (@event.HasFlag(ServerGatewayEvent.ConnectedMetersChanged))
            {
                foreach (var action in RefreshConnectionStatusAsync()) yield return action;
            }
        }

        /// <summary>
        /// The MeterId is set before the call so the point sent to the service carries it. Success
        /// needs both an OK result and a returned Id above zero. The returned Id is stored on the
        /// point either way.
        /// </summary>
        public IEnumerable<IResult> CreateMeterPointAsync(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig, int meterIndex)
        {
            var isOK = false;
            meterPoint.MeterId = meter.Id;
            yield return new WebServiceResult<int>(s => s.CreateMeterPoint(meter, meterPoint, meteringConfig, meterIndex), e =>
            {
                if (ErrorHelper.EnsureExecuteOK(e) == true)
                {
                    meterPoint.Id = e.Result;
                    if (e.Result > 0)
                    {
                        isOK = true;
                    }
                }
            });
            if (!isOK) yield break;
            MeterPoints.Add(meterPoint);

            // sort items
            var items = MeterPoints.ToArray();
            // string.CompareTo compares with the current culture. Clearing and refilling makes
            // bound views show the sorted order.
            Array.Sort(items, (a, b) => a.Name.CompareTo(b.Name));
            MeterPoints.Clear();
            MeterPoints.AddRange(items);

            // activate meter point
            ActiveMeterPoint = meterPoint;

            // Runs after activation, so handlers of the activation events still see the point as
            // not connected and unmapped.
            OnlineMeterPointToTerminalMap.Add(meterPoint.Name, meterIndex);
            meterPoint.Connected = true;

            meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
        }

        /// <summary>
        /// Cross-joins the sets and keeps setB's instances whose Id appears in setA. A duplicate Id
        /// in setA returns the same setB item twice.
        /// </summary>
        private IList<MeterPoint> GetSharedItems(IEnumerable<MeterPoint> setA, IEnumerable<MeterPoint> setB)
        {
            return setA.SelectMany(a => setB, (a, b) => new { a, b })
                       .Where(a => a.b.Id == a.a.Id)
                       .Select(a => a.b)
                       .ToList();
        }

        /// <summary>
        /// Copies x, then for each item of y removes the first copy entry that comparer matches.
        /// Example: x with Ids [1, 2, 3] and y with [2] gives [1, 3]. x itself is never changed.
        /// </summary>
        private IList<MeterPoint> SubtractItems(IEnumerable<MeterPoint> x, IEnumerable<MeterPoint> y, Func<MeterPoint, MeterPoint, bool> comparer)
        {
            return y.Aggregate(new List<MeterPoint>(x), (acc, item) =>
            {
                var tmp = acc.FirstOrDefault(mp => comparer(mp, item));
                if (tmp != null) acc.Remove(tmp);
                return acc;
            }).ToList();
        }

        /// <summary>
        /// Merges the server's meter points into MeterPoints by Id. Example: client {1, 2} and
        /// server {2, 3} give shared [client 2], add [server 3] and delete [client 1].
        /// </summary>
        private IEnumerable<IResult> RefreshMeterPointsAsync()
        {
            IList<MeterPoint> serverItems = null;
            var isOK = true;
            yield return new WebServiceResult<List<MeterPoint>>(s => s.GetMeterPoints(), e =>
            {
                isOK = ErrorHelper.EnsureExecuteOK(e);
                serverItems = e.Result;
            });
            if (!isOK) yield break;

            var clientItems = new List<MeterPoint>(MeterPoints);
            // Called with the server set first, so sharedItems holds the client instances. Those
            // are updated in place below, and existing references such as ActiveMeterPoint stay
            // valid.
            var sharedItems = GetSharedItems(serverItems, clientItems);
            Func<MeterPoint, MeterPoint, bool> comparer = (mp1, mp2) => mp1.Id == mp2.Id;
            var itemsToAdd = SubtractItems(serverItems, sharedItems, comparer);
            var itemsToDelete = SubtractItems(clientItems, sharedItems, comparer);

            if (itemsToDelete.Count > 0)
            {
                this.MeterPoints.RemoveRange(itemsToDelete);
            }

            sharedItems.Apply(sharedItem =>
            {
                var serverItem = serverItems.Where(item => item.Id == sharedItem.Id).Single();
                var clientItem = MeterPoints.Where(item => item.Id == sharedItem.Id).Single();
                // Refresh copies the server state onto the existing client object instead of
                // replacing it.
                clientItem.Refresh(serverItem);
            });

            this.MeterPoints.AddRange(itemsToAdd);

            var items = MeterPoints.ToArray();
            Array.Sort(items, (a, b) => a.Name.CompareTo(b.Name));
            MeterPoints.Clear();
            MeterPoints.AddRange(items);

            // An existing active point is kept; the first point is chosen only when none is
            // active.
            if (ActiveMeterPoint == null)
            {
                ActiveMeterPoint = MeterPoints.Count > 0 ? MeterPoints[0] : null;
            }
        }

        /// <summary>
        /// Replaces every Meter instance with new ones from the server, so references held from
        /// before no longer sit in Meters.
        /// </summary>
        private IEnumerable<IResult> RefreshMetersAsync()
        {
            IList<Meter> items = null;
            var isOK = true;
            yield return new WebServiceResult<List<Meter>>(s => s.GetMeters(), e =>
            {
                isOK = ErrorHelper.EnsureExecuteOK(e);
                items = e.Result;
            });
            if (!isOK) yield break;
            Meters.Clear();
            Meters.AddRange(items);

            // activate first item, when session started or after meter has been deleted
            ActiveMeter = Meters.Count > 0 ? Meters[0] : null;
        }

        /// <summary>
        /// Rebuilds the online state from the server's list of connected instruments. The map is
        /// cleared and refilled, then meters and points are split into online and offline and
        /// flagged.
        /// </summary>
        private IEnumerable<IResult> RefreshConnectionStatusAsync()
        {
            IList<InstrumentInfo> meterClients = null;
            var isOK = true;
            yield return new WebServiceResult<List<InstrumentInfo>>(s => s.GetOnlineMeterClients(), e =>
            {
                isOK = ErrorHelper.EnsureExecuteOK(e);
                meterClients = e.Result;
            });
            if (!isOK) yield break;

            var onlineMeterIds = meterClients.Select(c => c.InstrumentId).ToList();

            OnlineMeterPointToTerminalMap.Clear();

            meterClients.Apply(c =>
            {
                // If two clients report the same point name, the first one's terminal wins because
                // of the ContainsKey check.
                if (c.MeterPointOnMeterA != null && !OnlineMeterPointToTerminalMap.ContainsKey(c.MeterPointOnMeterA)) OnlineMeterPointToTerminalMap.Add(c.MeterPointOnMeterA, 0);
                if (c.MeterPointOnMeterB != null && !OnlineMeterPointToTerminalMap.ContainsKey(c.MeterPointOnMeterB)) OnlineMeterPointToTerminalMap.Add(c.MeterPointOnMeterB, 1);
            });

            // Keeps only reported instrument Ids that match a loaded meter. Ids without a local
            // meter are dropped here.
            var onlineMeters = onlineMeterIds.SelectMany(onlineMeterId => Meters, (onlineMeterId, meter) => new { onlineMeterId, meter }).Where(a => a.meter.Id == a.onlineMeterId).Select(a => a.meter).ToList();

            var offlineMeters = onlineMeters.Aggregate(new List<Meter>(Meters), (a, m) => { a.Remove(m); return a; });

            // A point counts as online when its name is in the rebuilt map; its Connected flag
            // plays no part.
            var onlineMeterPoints = MeterPoints.Where(mp => OnlineMeterPointToTerminalMap.Keys.Contains(mp.Name)).ToList();
            var offlineMeterPoints = SubtractItems(MeterPoints, onlineMeterPoints, (mp1, mp2) => mp1.Name == mp2.Name);

            offlineMeters.Apply(m => m.Connected = false);
            onlineMeters.Apply(m => m.Connected = true);
            // Each online meter takes the IP address of the first client reporting its Id.
            onlineMeters.Apply(m => m.TransportParameter = meterClients.First(c => c.InstrumentId == m.Id).IPAddress);

            offlineMeterPoints.Apply(mp => mp.Connected = false);
            onlineMeterPoints.Apply(mp => mp.Connected = true);

            // Counts every reported Id, even ones with no loaded meter, so this can be true while
            // onlineMeters is empty.
            HasOnlineMeters = onlineMeterIds.Count > 0;
            HasOnlineNextGenMeters = onlineMeters.Where(meter => !meter.IsLegacyInstrument).Any();
            HasOnlineMeterPoints = onlineMeterPoints.Any();

            // Raising a change for Id on every point makes bindings re-read the Connected flags
            // just set.
            MeterPoints.Apply(mp => mp.NotifyOfPropertyChange("Id"));
            NotifyOfPropertyChange(() => MeterPoints);
        }

        private IDictionary<string, int> OnlineMeterPointToTerminalMap
        {
            get;
            set;
        }

        private IEventAggregator EventAggregator
        {
            get;
            set;
        }

        public class ActiveMeterPointChangedEventArgs : EventArgs
        {
            public MeterPoint OldMeterPoint { get; set; }
            public MeterPoint NewMeterPoint { get; set; }

            /// <summary>
            /// True when the old and new point differ by !=, which lets subscribers ignore the
            /// events raised on every set.
            /// </summary>
            public bool HasChanges
            {
                get
                {
                    return OldMeterPoint != NewMeterPoint;
                }
            }
        }

        public class ActiveMeterChangedEventArgs : EventArgs
        {
            public Meter OldMeter { get; set; }
            public Meter NewMeter { get; set; }

            public bool HasChanges
            {
                get
                {
                    return OldMeter != NewMeter;
                }
            }
        }
    }
}
