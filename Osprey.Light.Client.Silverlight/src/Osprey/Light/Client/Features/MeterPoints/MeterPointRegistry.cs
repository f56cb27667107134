/*
 * Keeps the client's shared, bindable list of meters and meter points, and tracks which meter and
 * meter point are active. Public coroutines call the meter and meter point web services, and only
 * change local state once the completion callback reports success. Server gateway messages start
 * the refresh coroutines. Those refreshes rebuild both collections, a map from meter point name to
 * terminal index, and the connection flags. The ActiveMeter and ActiveMeterPoint setters keep each
 * other in step, publish activation events through the aggregator and raise the two change events,
 * so views and other features follow the current selection.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;

#endregion

namespace Osprey.Light.Client.Features.MeterPoints
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof (MeterPointRegistry))]
    public class MeterPointRegistry :
        PropertyChangedBase,
        IHandle<OspreyClientServiceMessage>,
        IHandle<WorkspaceFeatureActivationEvent>
    {
        /// <summary>
        /// Both change events start with an empty handler, so raising them with no subscribers
        /// still calls a delegate rather than null.
        /// </summary>
        public event EventHandler<ActiveMeterPointChangedEventArgs> ActiveMeterPointChangedEvent = (a, b) => { };

        public event EventHandler<ActiveMeterChangedEventArgs> ActiveMeterChangedEvent = (a, b) => { };

        /// <summary>
        /// Copies the delegate into a local before the null check and invocation, so a handler
        /// removed between the two steps cannot cause a null call.
        /// </summary>
        protected virtual void OnActiveMeterPointChangedEvent(ActiveMeterPointChangedEventArgs args)
        {
            EventHandler<ActiveMeterPointChangedEventArgs> handler = ActiveMeterPointChangedEvent;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        protected virtual void OnActiveMeterChangedEvent(ActiveMeterChangedEventArgs args)
        {
            EventHandler<ActiveMeterChangedEventArgs> handler = ActiveMeterChangedEvent;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        /// <summary>
        /// Subscribes to the aggregator first, so the two IHandle implementations start receiving
        /// server and workspace messages. Then it creates the empty collections and the
        /// name-to-terminal map that every later method reads.
        /// </summary>
        [ImportingConstructor]
        public MeterPointRegistry(IEventAggregator eventAggregator,
                                  IBusyWatcher busyWatcher)
        {
            BusyWatcher = busyWatcher;
            EventAggregator = eventAggregator;
            EventAggregator.Subscribe(this);
            Meters = new BindableCollection<Meter>();
            MeterPoints = new BindableCollection<MeterPoint>();
            OnlineMeterPointToTerminalMap = new Dictionary<string, int>();
        }

        /// <summary>
        /// Asks the service to attach the meter point to the meter at the given terminal index.
        /// Local state changes only when the callback reports success; on failure the meter point
        /// is left untouched.
        /// </summary>
        public IEnumerable<IResult> AttachMeterPoint(MeterPoint meterPoint, Meter meter, int meterIndex)
        {
            bool isOK = false;
            BusyWatcher.AddWatch(false, 20000);
            BusyMessage = ApplicationStrings.MeterPointAttaching;
            yield return
                new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(s =>
                    s.AttachMeterPointAsync(meterPoint.Name, meter.SerialNumber, meterIndex),
                                                                                       e =>
                                                                                       {
                                                                                           BusyWatcher.RemoveWatch();
                                                                                           isOK =
                                                                                               ErrorHelper.
                                                                                                   EnsureExecuteOK(e);
                                                                                       });
            // isOK is set only inside the completion callback, so this check sees the service
            // outcome. If the callback never runs, it stays false.
            if (isOK)
            {
                // Dictionary.Add throws if the name is already mapped, so the name must not
                // already be in the map when the attach succeeds.
                OnlineMeterPointToTerminalMap.Add(meterPoint.Name, meterIndex);
                meterPoint.Connected = true;
                meterPoint.MeterId = meter.Id;
                meterPoint.AttachedInstrumentIsLegacy = meter.IsLegacyInstrument;
                meterPoint.AttachedMeterType = meter.MeterType;
                meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
                // Makes the attached meter active. Through SetActiveMeter this publishes the meter
                // activation and raises ActiveMeterChangedEvent.
                SetActiveMeter(meter);
            }
        }

        /// <summary>
        /// Mirror of AttachMeterPoint. It sends the meter point's ServiceProviderId and clears the
        /// connection and meter link only after the service reports success.
        /// </summary>
        public IEnumerable<IResult> DetachMeterPoint(MeterPoint meterPoint)
        {
            bool isOK = false;
            BusyWatcher.AddWatch(false, 20000);
            BusyMessage = ApplicationStrings.MeterPointDetaching;
            yield return
                new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(s =>
                    s.DetachMeterPointAsync(meterPoint.Name, meterPoint.ServiceProviderId),
                                                                                       e =>
                                                                                       {
                                                                                           BusyWatcher.RemoveWatch();
                                                                                           isOK =
                                                                                               ErrorHelper.
                                                                                                   EnsureExecuteOK(e);
                                                                                       });
            if (isOK)
            {
                if (OnlineMeterPointToTerminalMap.ContainsKey(meterPoint.Name))
                    OnlineMeterPointToTerminalMap.Remove(meterPoint.Name);

                meterPoint.Connected = false;
                meterPoint.MeterId = null;
                meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
                // Clears the active meter but leaves ActiveMeterPoint as it is, because
                // SetActiveMeter does not touch the meter point.
                SetActiveMeter(null);
            }
        }

        /// <summary>
        /// Deletes the meter point's data from the Osprey data source and then removes it locally.
        /// onComplete gets the raw service result on both the error path and the success path, so
        /// callers can inspect Error themselves.
        /// </summary>
        public IEnumerable<IResult> DeleteEverythingForSingleMeterPointFromOspreyAsync(MeterPoint meterPoint, Action<AsyncCompletedEventArgs> onComplete = null)
        {
            AsyncCompletedEventArgs eventArgs = null;
            yield return
                new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                    s =>
                    s.DeleteEverythingForSingleMeterPointAsync(DataSource.Osprey,
                                                               meterPoint.Id),
                    e =>
                    {
                        eventArgs = e;
                    });
            // The callback only stores the arguments, so errors are handled here and no error
            // dialog is shown. On error the local collection is left unchanged.
            if (eventArgs.Error != null)
            {
                if (onComplete != null)
                    onComplete(eventArgs);
                yield break;
            }
            // Picks the neighbour that becomes active after removal. Example: removing index 2 of
            // 4 selects index 1, the previous item. Removing index 0 keeps index 0, which after
            // the removal is the item that used to be second.
            int index = MeterPoints.IndexOf(meterPoint);
            if (index > 0)
                index--;
            MeterPoints.Remove(meterPoint);
            ActiveMeterPoint = (MeterPoints.Count > 0) ? MeterPoints[index] : null;
            if (onComplete != null)
                onComplete(eventArgs);
        }

        /// <summary>
        /// Same call shape as the Osprey variant, but with the Instrument data source. On success
        /// the meter point stays in the collection and is only disconnected and unlinked from its
        /// meter.
        /// </summary>
        public IEnumerable<IResult> DeleteEverythingForSingleMeterPointFromInstrumentAsync(MeterPoint meterPoint, Action<AsyncCompletedEventArgs> onComplete = null)
        {
            AsyncCompletedEventArgs eventArgs = null;
            yield return
                new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                    s =>
                    s.DeleteEverythingForSingleMeterPointAsync(DataSource.Instrument,
                                                               meterPoint.Id),
                    e =>
                    {
                        eventArgs = e;
                    });
            if (eventArgs.Error != null)
            {
                if (onComplete != null)
                    onComplete(eventArgs);
                yield break;
            }
            meterPoint.Connected = false;
            meterPoint.MeterId = null;
            meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
            if (OnlineMeterPointToTerminalMap.ContainsKey(meterPoint.Name)) { OnlineMeterPointToTerminalMap.Remove(meterPoint.Name); }
            if (onComplete != null)
                onComplete(eventArgs);
        }

        /// <summary>
        /// Deletes the data for every meter point on the meter and passes the result straight to
        /// onComplete. No local collection or flag is changed here, even on success.
        /// </summary>
        public IEnumerable<IResult> DeleteDataForAllMeterPointsFromInstrumentAsync(Meter meter, Action<AsyncCompletedEventArgs> onComplete)
        {
            AsyncCompletedEventArgs eventArgs = null;
            yield return
               new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                   s => s.DeleteDataForAllMeterPointsAsync(meter.Id), e => { eventArgs = e; });
            if (onComplete != null)
                onComplete(eventArgs);
        }

        /// <summary>
        /// Wipes everything the instrument holds for its meter points. On success, every local
        /// meter point whose MeterId matches the meter is disconnected, unlinked and dropped from
        /// the terminal map.
        /// </summary>
        public IEnumerable<IResult> DeleteEverythingForAllMeterPointsOnInstrumentAsync(Meter meter, Action<AsyncCompletedEventArgs> onComplete)
        {
            AsyncCompletedEventArgs args = null;
            yield return
                new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                    s => s.DeleteEverythingForAllMeterPointsOnInstrumentAsync(meter.Id), e => { args = e; });
            // The meter points are looked up after the service call, while their MeterId still
            // equals meter.Id. Clearing MeterId inside the loop does not affect the list, because
            // FindMeterPointsForMeter has already copied it with ToList.
            if (args.Error == null)
            {
                foreach (MeterPoint meterPoint in FindMeterPointsForMeter(meter))
                {
                    meterPoint.Connected = false;
                    meterPoint.MeterId = null;
                    meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
                    if (OnlineMeterPointToTerminalMap.ContainsKey(meterPoint.Name))
                        OnlineMeterPointToTerminalMap.Remove(meterPoint.Name);
                }
            }
            if (onComplete != null)
                onComplete(args);
        }

        /// <summary>
        /// Fire-and-forget wrapper that starts the registration coroutine without a caller to wait
        /// on it.
        /// </summary>
        private void RegisterMeters(IList<byte[]> infos, int serviceProviderId)
        {
            RegisterMetersAsync(infos, serviceProviderId).Run();
        }

        /// <summary>
        /// Registers each meter file in order, one service call at a time. isOK starts true, so an
        /// empty list makes no call and goes straight to choosing the active meter.
        /// </summary>
        public IEnumerable<IResult> RegisterMetersAsync(IList<byte[]> infos, int serviceProviderId)
        {
            var isOK = true;
            foreach (byte[] info in infos)
            {
                Meter meter = null;
                yield return new WebServiceResult<MeterServiceClient, AddMeterFromMeterFileCompletedEventArgs>(
                    s => s.AddMeterFromMeterFileAsync(info, 0), e =>
                    {
                        isOK = ErrorHelper.EnsureExecuteOK(e);
                        if (isOK) { meter = e.Result; }
                    });
                // Stops at the first failed registration. Meters added from earlier files stay in
                // the collection, and ActiveMeter is not changed.
                if (!isOK) { yield break; }
                // Duplicates are detected by serial number. A meter whose serial is already listed
                // is not added a second time, and the existing instance is kept.
                if (!Meters.Any(m => m.SerialNumber == meter.SerialNumber)) { Meters.Add(meter); }
            }
            // Activates the last entry in Meters. When the last file was a duplicate, this is
            // whatever meter was last in the list, not the instance the service just returned.
            ActiveMeter = Meters[Meters.Count - 1];
        }

        public MeterPoint FindMeterPointForId(int id)
        {
            return MeterPoints.FirstOrDefault(mp => mp.Id == id);
        }

        public Meter FindMeterBySerialNumber(String serialNumber)
        {
            return Meters.FirstOrDefault(m => m.SerialNumber == serialNumber);
        }

        /// <summary>
        /// Matches on MeterId, and an unlinked meter point is treated as -1 so it never matches a
        /// real Id. A null meter returns null rather than an empty list.
        /// </summary>
        public IList<MeterPoint> FindMeterPointsForMeter(Meter meter)
        {
            return meter == null ? null : MeterPoints.Where(mp => (mp.MeterId ?? -1) == meter.Id).ToList();
        }

        /// <summary>
        /// SingleOrDefault returns null when no meter matches and throws if two meters share the
        /// Id.
        /// </summary>
        public Meter FindMeterForMeterPoint(MeterPoint meterPoint)
        {
            return meterPoint == null ? null : Meters.Where(m => m.Id == (meterPoint.MeterId ?? -1)).SingleOrDefault();
        }

        public Meter FindMeterForId(int meterId)
        {
            return Meters.Where(m => m.Id == meterId).FirstOrDefault();
        }

        /// <summary>
        /// Single throws when no meter, or more than one meter, has the segment's serial number, so
        /// callers need the meter to be loaded exactly once.
        /// </summary>
        public Meter FindMeterForSegment(DataSegment segment)
        {
            return Meters.Where(m => m.SerialNumber == segment.MeterSerialNumber).Single();
        }

        public IList<MeterPoint> FindConnectedMeterPoints()
        {
            return MeterPoints.Where(mp => mp.Connected).ToList();
        }

        public IList<MeterPoint> FindDisconnectedMeterPoints()
        {
            // Disconnected here means not connected but still linked to a meter. Meter points that
            // have no MeterId are excluded.
            return MeterPoints.Where(mp => !mp.Connected && mp.MeterId.HasValue).ToList();
        }

        /// <summary>
        /// Pairs each linked but disconnected meter point with its meter, looking each meter up
        /// once per MeterId group. Any exception, such as a missing meter in Single, shows an error
        /// dialog and returns null instead of a list.
        /// </summary>
        public IList<Tuple<MeterPoint, Meter>> FindDisconnectedMeterPointMeterPairs()
        {
            try
            {
                var tuples = new List<Tuple<MeterPoint, Meter>>();

                foreach (IGrouping<int?, MeterPoint> group in
                    FindDisconnectedMeterPoints().GroupBy(mp => mp.MeterId))
                {
                    // group.Key always has a value, because FindDisconnectedMeterPoints only
                    // returns meter points whose MeterId.HasValue is true.
                    Meter meter = Meters.Where(m => m.Id == group.Key.Value).Single();

                    foreach (MeterPoint meterPoint in group)
                    {
                        tuples.Add(Tuple.Create(meterPoint, meter));
                    }
                }

                return tuples;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
            return null;
        }

        /// <summary>
        /// On an exception, shows the error dialog and returns an empty list, so callers can
        /// enumerate the result without a null check. FindDisconnectedMeters uses the same
        /// fallback.
        /// </summary>
        public IList<Meter> FindConnectedMeters()
        {
            try
            {
                return Meters.Where(m => m.Connected).ToList();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
                return new List<Meter>();
            }
        }

        public bool HasConnectedMeters()
        {
            return (Meters.FirstOrDefault(m => m.Connected) != null);
        }

        public IList<Meter> FindDisconnectedMeters()
        {
            try
            {
                return Meters.Where(m => !m.Connected).ToList();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
                return new List<Meter>();
            }
        }

        /// <summary>
        /// Publishes the current ActiveMeterPoint, possibly null, through the aggregator.
        /// SetActiveMeterPoint calls it only when the selection really changes.
        /// </summary>
        public void ProcessMeterPointActivation()
        {
            EventAggregator.Publish(
                new ItemActivationEvent<MeterPoint>(this, new ItemActivationEventArgs<MeterPoint>(this, ActiveMeterPoint, true)));
        }

        public void ProcessMeterActivation()
        {
            EventAggregator.Publish(
                new ItemActivationEvent<Meter>(this, new ItemActivationEventArgs<Meter>(this, ActiveMeter, true)));
        }

        /// <summary>
        /// Sends both masks to the service. They are copied onto the local meter point only on
        /// success, so a failed call leaves the old masks visible.
        /// </summary>
        public IEnumerable<IResult> UpdateHarmonicMasks(MeterPoint meterPoint, long harmonicMask,
                                                        long interHarmonicMask)
        {
            bool isOK = false;
            yield return
                new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                    s => s.UpdateHarmonicMasksAsync(meterPoint.Id, harmonicMask, interHarmonicMask),
                    e => { isOK = ErrorHelper.EnsureExecuteOK(e); });
            if (isOK)
            {
                meterPoint.HarmonicMask = harmonicMask;
                meterPoint.InterHarmonicMask = interHarmonicMask;
            }
        }

        /// <summary>
        /// Returns the terminal index stored for a connected meter point. It returns -1 when the
        /// point is not connected, or when its name is missing from the map, for example before the
        /// first connection refresh.
        /// </summary>
        public int FindMeterIndexForConnectedMeterPoint(MeterPoint meterPoint)
        {
            if (meterPoint.Connected)
            {
                if (OnlineMeterPointToTerminalMap.ContainsKey(meterPoint.Name))
                    return OnlineMeterPointToTerminalMap[meterPoint.Name];
                else
                    return -1;
            }
            else
                return -1;
        }

        public int FindMeterIndexForMeterPoint(MeterPoint meterPoint)
        {
            return 0;
        }

        /// <summary>
        /// Runs the refreshes as one concatenated coroutine, so they execute in this order.
        /// RefreshConnectionStatusAsync matches against Meters and MeterPoints, so it has to run
        /// after both collections are loaded.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // SelectMany flattens the four lazy sequences into one, and each refresh's web
                // call starts only when the previous sequence has finished.
                new IEnumerable<IResult>[]
                    {
                        RefreshMeterPointsAsync(),
                        RefreshMetersAsync(),
                        RefreshConnectionStatusAsync(),
                        CheckIfAnyMetersOrMeterPointsExist(),
                    }.SelectMany(e => e).Run();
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
        /// Explicit interface implementation: each gateway message starts its own independent
        /// coroutine for the event flags it carries.
        /// </summary>
        void IHandle<OspreyClientServiceMessage>.Handle(OspreyClientServiceMessage msg)
        {
            HandleServerEvent(msg.Event).Run();
        }

        /// <summary>
        /// Feature names are matched by substring, so any feature name containing these words
        /// counts. The "show only attached and connected" flags are on only for
        /// DeleteInstrumentData.
        /// </summary>
        public void Handle(WorkspaceFeatureActivationEvent message)
        {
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

            // The checks run in order, so a name that matches the first group hides all instrument
            // types even if it also contains TimedRecording. TimedRecording hides only the Vecto
            // types, and every other feature clears all four flags.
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
        /// The event is a flag set, and each flag is tested on its own, so one message can trigger
        /// several refreshes. Example: OnlineDataChanged together with ConnectionStatusChanged
        /// refreshes the connection status twice, once in each path.
        /// </summary>
        private IEnumerable<IResult> HandleServerEvent(ServerGatewayEvent @event)
        {
            // online data change?
            if ((@event & ServerGatewayEvent.OnlineDataChanged) == ServerGatewayEvent.OnlineDataChanged)
            {
                // This pair is started as a separate Run rather than yielded, so it proceeds on
                // its own. The offline and connection refreshes below are yielded into the
                // caller's sequence instead.
                new[]
                    {
                        RefreshMeterPointsAsync(),
                        RefreshConnectionStatusAsync()
                    }.SelectMany(e => e).Run();
            }
            // offline data change?
            if ((@event & ServerGatewayEvent.OfflineDataChanged) == ServerGatewayEvent.OfflineDataChanged)
            {
                // Refresh metering info
                foreach (IResult result in RefreshMetersAsync())
                    yield return result;
            }
            // connection status change?
            if ((@event & ServerGatewayEvent.ConnectionStatusChanged) == ServerGatewayEvent.ConnectionStatusChanged)
            {
                foreach (IResult result in RefreshConnectionStatusAsync())
                    yield return result;
            }
        }

        #region CreateMeterPointAsync

        /// <summary>
        /// Links the meter point to the meter before the call, because the service receives the
        /// meter point object. A failure therefore still leaves MeterId set on the caller's
        /// instance.
        /// </summary>
        public IEnumerable<IResult> CreateMeterPointAsync(Meter meter, MeterPoint meterPoint, MeteringConfigExt meteringConfig, int meterIndex)
        {
            var isOK = false;
            meterPoint.MeterId = meter.Id;
            yield return
                new WebServiceResult<MeterPointServiceClient, CreateMeterPointCompletedEventArgs>(
                    s => s.CreateMeterPointAsync(meter, meterPoint, meteringConfig, meterIndex),
                    e =>
                    {
                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            // Id is assigned from the result even when it is zero or negative.
                            // Only a positive Id counts as success and lets the meter point be
                            // added locally.
                            meterPoint.Id = e.Result;
                            if (e.Result > 0)
                                isOK = true;
                        }
                    });
            if (!isOK)
                yield break;

            // Adds the new point, then rebuilds the collection sorted by Name, so bound views
            // always show meter points in name order.
            MeterPoints.Add(meterPoint);
            var meterPoints = MeterPoints.ToArray();
            Array.Sort(meterPoints, (a, b) => a.Name.CompareTo(b.Name));
            MeterPoints.Clear();
            MeterPoints.AddRange(meterPoints);
            ActiveMeterPoint = meterPoint;
            // Dictionary.Add throws if the name is already mapped, which can happen when a
            // connection refresh has already recorded that name.
            OnlineMeterPointToTerminalMap.Add(meterPoint.Name, meterIndex);
            meterPoint.Connected = true;
            meterPoint.NotifyOfPropertyChange(() => meterPoint.Id);
        }

        #endregion

        #region RefreshMeterPointsAsync

        /// <summary>
        /// Reconciles the local MeterPoints with the server list by Id, without replacing the local
        /// instances. Points the server no longer returns are removed, shared ones are refreshed in
        /// place, new ones are added, and then the list is sorted by Name.
        /// </summary>
        private IEnumerable<IResult> RefreshMeterPointsAsync()
        {
            bool isOK = true;
            IList<MeterPoint> serverItems = null;
            yield return
                new WebServiceResult<MeterPointServiceClient, GetMeterPointsCompletedEventArgs>(
                    s => s.GetMeterPointsAsync(), e =>
                    {
                        isOK = ErrorHelper.EnsureExecuteOK(e);
                        if (isOK) { serverItems = e.Result; }
                    });
            if (!isOK) { yield break; }
            // Works on a snapshot, so removing from MeterPoints during reconciliation cannot
            // change the sets computed here.
            var currentItems = new List<MeterPoint>(MeterPoints);
            IList<MeterPoint> sharedItems = GetSharedItems(serverItems, currentItems);
            // Example: local Ids {1,2,3} and server Ids {2,3,4} give shared {2,3} (local
            // instances), new {4} from the server, and remove {1}.
            Func<MeterPoint, MeterPoint, bool> comparer = (mp1, mp2) => mp1.Id == mp2.Id;
            IList<MeterPoint> newItems = SubtractItems(serverItems, sharedItems, comparer);
            IList<MeterPoint> removeItems = SubtractItems(currentItems, sharedItems, comparer);
            if (removeItems.Count > 0)
            {
                MeterPoints.RemoveRange(removeItems);
            }
            // Refresh is called on the existing local instance using the server copy. Single
            // throws if either list holds two meter points with the same Id.
            sharedItems.Apply(sharedItem =>
            {
                MeterPoint serverItem =
                    serverItems.Where(item => item.Id == sharedItem.Id).Single();
                MeterPoints.Where(item => item.Id == sharedItem.Id).Single().
                    Refresh(serverItem);
            });
            MeterPoints.AddRange(newItems);
            var meterPoints = MeterPoints.ToArray();
            Array.Sort(meterPoints, (a, b) => a.Name.CompareTo(b.Name));
            MeterPoints.Clear();
            MeterPoints.AddRange(meterPoints);
            // Keeps the current selection when there is one. It only picks the first point in name
            // order when nothing is active, or sets null when the list is empty.
            if (ActiveMeterPoint == null)
                ActiveMeterPoint = (MeterPoints.Count > 0) ? MeterPoints[0] : null;
        }

        /// <summary>
        /// Cross-joins both sets and keeps the items from setB whose Id appears in setA. The result
        /// holds setB's instances, and a setB item matched by two setA items appears twice.
        /// </summary>
        private IList<MeterPoint> GetSharedItems(IEnumerable<MeterPoint> setA, IEnumerable<MeterPoint> setB)
        {
            return
                setA.SelectMany(a => setB, (a, b) => new { a, b }).Where(a => a.b.Id == a.a.Id).Select(a => a.b).ToList();
        }

        /// <summary>
        /// Multiset difference. It copies x and removes the first element matching each item of y,
        /// so each y item cancels at most one x item. Example: x {A,A,B} minus y {A} leaves {A,B}.
        /// </summary>
        private IList<MeterPoint> SubtractItems(IEnumerable<MeterPoint> x, IEnumerable<MeterPoint> y,
                                                        Func<MeterPoint, MeterPoint, bool> comparer)
        {
            return y.Aggregate(new List<MeterPoint>(x),
                               (acc, item) =>
                               {
                                   var match = acc.FirstOrDefault(mp => comparer(mp, item));
                                   if (match != null)
                                       acc.Remove(match);
                                   return acc;
                               }).ToList();
        }
        #endregion

        #region RefreshMetersAsync

        /// <summary>
        /// Replaces Meters with the server list. Unlike the meter point refresh, the instances are
        /// not kept, so anything holding an old Meter keeps a detached object.
        /// </summary>
        private IEnumerable<IResult> RefreshMetersAsync()
        {
            bool isOK = true;
            IList<Meter> items = null;
            yield return
                new WebServiceResult<MeterServiceClient, GetMetersCompletedEventArgs>(
                    s => s.GetMetersAsync(), e =>
                    {
                        isOK = ErrorHelper.EnsureExecuteOK(e);
                        if (isOK) { items = e.Result; }
                    });
            if (!isOK) { yield break; }

            Meters.Clear();
            Meters.AddRange(items);
            // Always resets the active meter to the first meter, or to null. Through the
            // ActiveMeter setter this also moves ActiveMeterPoint to the first point linked to
            // that meter.
            ActiveMeter = Meters.Count > 0 ? Meters[0] : null;
        }
        #endregion

        #region RefreshConnectionStatusAsync

        /// <summary>
        /// Rebuilds connection state from the list of online instruments. The terminal map, the
        /// Connected flags on meters and meter points, each online meter's transport address and
        /// the three Has… summary flags are all derived from that one list.
        /// </summary>
        private IEnumerable<IResult> RefreshConnectionStatusAsync()
        {
            bool isOK = true;
            IList<InstrumentInfo> meterClients = null;
            yield return
                new WebServiceResult<MeterServiceClient, GetOnlineMeterClientsCompletedEventArgs>(
                    s => s.GetOnlineMeterClientsAsync(), e =>
                    {
                        isOK = ErrorHelper.EnsureExecuteOK(e);
                        if (isOK) { meterClients = e.Result; }
                    });
            if (!isOK) { yield break; }

            List<Int32> meterIds = meterClients.Select(c => c.InstrumentId).ToList();

            // The map is rebuilt from scratch, so a terminal recorded by an earlier attach or
            // create is dropped unless the server still reports it.
            OnlineMeterPointToTerminalMap.Clear();
            meterClients.Apply(AddOnlineMeterPointTerminals);

            // GetMetersForService returns all Meters, so this pairs every online instrument Id
            // with every meter and keeps the meters whose Id matches. An online Id with no local
            // meter contributes nothing.
            List<Meter> onlineMeters = meterIds.SelectMany(GetMetersForService, (onlineMeterId, meter) => new { onlineMeterId, meter })
                .Where(a => a.meter.Id == a.onlineMeterId).Select(a => a.meter).ToList();

            // Offline meters are all Meters minus the online ones, compared by reference through
            // List.Remove.
            List<Meter> offlineMeters = onlineMeters.Aggregate(new List<Meter>(Meters), (a, m) =>
            {
                a.Remove(m);
                return a;
            });

            // A meter point counts as online exactly when its name appears in the rebuilt terminal
            // map.
            List<MeterPoint> onlineMeterPoints = MeterPoints.Where(isMeterPointConnected).ToList();

            // Subtracts by Name, so the online and offline meter points together cover the whole
            // collection.
            IList<MeterPoint> offlineMeterPoints = SubtractItems(MeterPoints, onlineMeterPoints, (mp1, mp2) => mp1.Name == mp2.Name);

            offlineMeters.Apply(m => m.Connected = false);
            onlineMeters.Apply(m => m.Connected = true);
            // First returns the first instrument entry with the meter's Id. It always finds one,
            // because onlineMeters only contains meters matched to an online Id.
            onlineMeters.Apply(m => m.TransportParameter = meterClients.First(c => c.InstrumentId == m.Id).IPAddress);

            offlineMeterPoints.Apply(mp => mp.Connected = false);
            onlineMeterPoints.Apply(mp => mp.Connected = true);

            // HasOnlineMeters counts reported instruments, even ones with no local meter.
            // HasOnlineNextGenMeters and HasOnlineMeterPoints only count items matched locally.
            HasOnlineMeters = (meterIds.Count > 0);
            HasOnlineNextGenMeters = onlineMeters.Where(meter => !meter.IsLegacyInstrument).Any();
            HasOnlineMeterPoints = onlineMeterPoints.Any();

            // Raises an Id change on every meter point, so bindings that watch Id re-read the
            // connection state, followed by a change on the whole collection.
            MeterPoints.Apply(mp => mp.NotifyOfPropertyChange("Id"));
            NotifyOfPropertyChange(() => MeterPoints);
        }

        /// <summary>
        /// Reads the backing field, so it reflects the meter point most recently stored by
        /// SetActiveMeterPoint. Null comes back when no point is active, the point is unlinked, or
        /// its meter is not loaded.
        /// </summary>
        public Meter GetActiveMeterPointMeter()
        {
            if ((_activeMeterPoint == null) || (_activeMeterPoint.MeterId == null))
            {
                return null;
            }
            else
            {
                return Meters.FirstOrDefault(x => x.Id == _activeMeterPoint.MeterId);
            }
        }

        /// <summary>
        /// Maps meter point names to terminal indexes: 0 for the point on meter A and 1 for the
        /// point on meter B. If a name was already added by an earlier instrument, the first index
        /// is kept.
        /// </summary>
        private void AddOnlineMeterPointTerminals(InstrumentInfo c)
        {
            if ((c.MeterPointOnMeterA != null) && !OnlineMeterPointToTerminalMap.ContainsKey(c.MeterPointOnMeterA))
            {
                OnlineMeterPointToTerminalMap.Add(c.MeterPointOnMeterA, 0);
            }
            if ((c.MeterPointOnMeterB != null) && !OnlineMeterPointToTerminalMap.ContainsKey(c.MeterPointOnMeterB))
            {
                OnlineMeterPointToTerminalMap.Add(c.MeterPointOnMeterB, 1);
            }
        }

        private IEnumerable<Meter> GetMetersForService(int onlineMeterId)
        {
            return Meters;
        }

        private bool isMeterPointConnected(MeterPoint mp)
        {
            return OnlineMeterPointToTerminalMap.Keys.Contains(mp.Name);
        }

        #endregion

        public BindableCollection<Meter> Meters { get; private set; }

        public BindableCollection<MeterPoint> MeterPoints { get; private set; }

        /// <summary>
        /// Setting the meter point also selects its meter, and clears the active meter when the
        /// point is null or unlinked. The ActiveMeter setter does the reverse pairing.
        /// </summary>
        public MeterPoint ActiveMeterPoint
        {
            get { return _activeMeterPoint; }
            set
            {
                SetActiveMeterPoint(value);

                SetActiveMeter(GetActiveMeterPointMeter()); // Sets ActiveMeter
            }
        }

        /// <summary>
        /// The event args are built before the field changes, so they hold the true old value.
        /// ActiveMeterPointChangedEvent fires even when the value is the same, and handlers can
        /// check HasChanges to tell.
        /// </summary>
        private void SetActiveMeterPoint(MeterPoint value)
        {
            var args = new ActiveMeterPointChangedEventArgs
                           {
                               OldMeterPoint = _activeMeterPoint,
                               NewMeterPoint = value
                           };

            // PERF: Only set when changed
            if (_activeMeterPoint != value)
            {
                _activeMeterPoint = value;
                ProcessMeterPointActivation();
                NotifyOfPropertyChange(() => ActiveMeterPoint);
                NotifyOfPropertyChange(() => HasActiveMeterPoint);
            }

            // Raised on every call, after the aggregator publish and the property notifications
            // for a real change.
            OnActiveMeterPointChangedEvent(args);
        }

        /// <summary>
        /// Same pattern as SetActiveMeterPoint. It stores the meter, subscribes to its
        /// PropertyChanged, notifies and publishes only on change, and always raises
        /// ActiveMeterChangedEvent.
        /// </summary>
        private void SetActiveMeter(Meter meter)
        {
            var args = new ActiveMeterChangedEventArgs
                           {
                               OldMeter = _activeMeter,
                               NewMeter = meter
                           };

            // PERF: Only set when changed
            if (_activeMeter != meter)
            {
                _activeMeter = meter;

                if (_activeMeter != null)
                {
                    // Removing before adding leaves at most one subscription from this handler on
                    // the meter, even when the same meter is made active again.
                    _activeMeter.PropertyChanged -= Meter_PropertyChanged;
                    _activeMeter.PropertyChanged += Meter_PropertyChanged;
                }
    
                NotifyOfPropertyChange(() => ActiveMeter);
                ProcessMeterActivation();
            }

            OnActiveMeterChangedEvent(args);
        }

        /// <summary>
        /// Forwards a meter's property changes as this registry's own PropertyChanged, with the
        /// same property name.
        /// </summary>
        void Meter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e);
        }

        /// <summary>
        /// Setting the meter first, and then choosing the first meter point linked to it, means a
        /// null meter or a meter with no linked points clears ActiveMeterPoint.
        /// </summary>
        public Meter ActiveMeter
        {
            get { return _activeMeter; }
            set
            {
                SetActiveMeter(value);

                if (value != null)
                {
                    SetActiveMeterPoint(MeterPoints.FirstOrDefault(x => x.MeterId == value.Id)); // Sets the active meter point
                }
                else
                {
                    SetActiveMeterPoint(null);
                }
            }
        }

        public bool HasActiveMeterPoint
        {
            get { return ActiveMeterPoint != null; }
        }

        /// <summary>
        /// The three Has… flags only notify on a real change. BusyMessage, BusyWatcher and the
        /// feature flags below notify on every set.
        /// </summary>
        public bool HasOnlineMeters
        {
            get { return _hasOnlineMeters; }
            set
            {
                if (_hasOnlineMeters == value)
                    return;
                _hasOnlineMeters = value;
                NotifyOfPropertyChange(() => HasOnlineMeters);
            }
        }

        public bool HasOnlineNextGenMeters
        {
            get { return _hasOnlineNextGenMeters; }
            set
            {
                if (_hasOnlineNextGenMeters == value)
                    return;
                _hasOnlineNextGenMeters = value;
                NotifyOfPropertyChange(() => HasOnlineNextGenMeters);
            }
        }

        public bool HasOnlineMeterPoints
        {
            get { return _hasOnlineMeterPoints; }
            set
            {
                if (_hasOnlineMeterPoints == value)
                    return;
                _hasOnlineMeterPoints = value;
                NotifyOfPropertyChange(() => HasOnlineMeterPoints);
            }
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

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set
            {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }

        /// <summary>
        /// Set only from the workspace feature handler. Views read these flags to filter which
        /// meters and meter points are shown.
        /// </summary>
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
        /// Passed with every ActiveMeterPointChangedEvent, including calls where the value did not
        /// change.
        /// </summary>
        public class ActiveMeterPointChangedEventArgs : EventArgs
        {
            public MeterPoint OldMeterPoint { get; set; }

            public MeterPoint NewMeterPoint { get; set; }

            /// <summary>
            /// Compares by reference, so it is false when the same instance, or null, is set again.
            /// </summary>
            public bool HasChanges
            {
                get { return !(OldMeterPoint == NewMeterPoint); }
            }
        }

        /// <summary>
        /// Passed with every ActiveMeterChangedEvent. Its HasChanges also compares OldMeter and
        /// NewMeter by reference.
        /// </summary>
        public class ActiveMeterChangedEventArgs : EventArgs
        {
            public Meter OldMeter { get; set; }

            public Meter NewMeter { get; set; }
            
            public bool HasChanges
            {
                get { return !(OldMeter == NewMeter); }
            }
        }

        /// <summary>
        /// Maps a meter point name to its terminal index. Attach and create write it, detach and
        /// the delete methods remove from it, and the connection refresh rebuilds it. Whether a
        /// meter point counts as online depends on this map.
        /// </summary>
        private IDictionary<String, Int32> OnlineMeterPointToTerminalMap { get; set; }

        /// <summary>
        /// Set once in the constructor. It is used to subscribe to messages and to publish
        /// activation events.
        /// </summary>
        private IEventAggregator EventAggregator { get; set; }

        private bool _hasOnlineMeters;
        private bool _hasOnlineNextGenMeters;
        private Meter _activeMeter;
        private MeterPoint _activeMeterPoint;
        private IBusyWatcher _busyWatcher;
        private String _busyMessage;
        private bool _showOnlyAttachedAndConnectedMeterPoints;
        private bool _showOnlyAttachedAndConnectedMeters;
        private bool _hideProvoInstruments;
        private bool _hideVectoInstruments;
        private bool _hideProvoMeterPoints;
        private bool _hideVectoMeterPoints;
        private bool _hasOnlineMeterPoints;
    }
}
