/*
 * Client-side asynchronous calls for segment listing, data date ranges, meter point topologies,
 * merging and several delete operations, each following the same event-based pattern on top of
 * ClientBase. A public XxxAsync method stores its Begin, End and completion delegates in fields on
 * first use. It then hands its arguments, packed into an object array, to InvokeAsync. InvokeAsync
 * calls the OnBeginXxx method, which unpacks the array and calls the explicit interface Begin
 * method that forwards to the channel. When the reply arrives, OnEndXxx wraps any result in an
 * array, and OnXxxCompleted raises the matching Completed event.
 */
namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ComponentModel;
    using System.Windows;
    using OspreyLightServiceReference;
    using System.Collections.Generic;
    using Osprey.Common.DataContracts;
    
    
    public partial class MeterPointServiceClient : System.ServiceModel.ClientBase<MeterPointService>, MeterPointService
    {
        
        /// <summary>
        /// Called by InvokeAsync once the reply arrives; EndListSegments is reached through a cast
        /// to the interface because it is implemented explicitly, and the list it returns is
        /// wrapped as the single element of the results array that the completed event args
        /// receive.
        /// </summary>
        private object[] OnEndListSegments(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment> retVal = ((MeterPointService)(this)).EndListSegments(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts back through the operation's
        /// synchronization context, so handlers run on the thread that started the call; the state
        /// is the InvokeAsyncCompletedEventArgs holding results, error, cancellation flag and user
        /// state.
        /// </summary>
        private void OnListSegmentsCompleted(object state)
        {
            // With no handler subscribed the outcome, including any error captured from the End
            // call, is not reported anywhere.
            if ((this.ListSegmentsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ListSegmentsCompleted(this, new ListSegmentsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload; handlers receive a null UserState, so concurrent calls made
        /// through it cannot be told apart by state.
        /// </summary>
        public void ListSegmentsAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId)
        {
            this.ListSegmentsAsync(source, meterPointId, null);
        }
        
        /// <summary>
        /// Starts a ListSegments call without blocking and reports its outcome only through the
        /// ListSegmentsCompleted event.
        /// </summary>
        public void ListSegmentsAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId, object userState)
        {
            // The three delegates are built on first use and kept in fields, so later calls reuse
            // the same instances instead of allocating new ones each time.
            if ((this.onBeginListSegmentsDelegate == null))
            {
                this.onBeginListSegmentsDelegate = new BeginOperationDelegate(this.OnBeginListSegments);
            }
            if ((this.onEndListSegmentsDelegate == null))
            {
                this.onEndListSegmentsDelegate = new EndOperationDelegate(this.OnEndListSegments);
            }
            if ((this.onListSegmentsCompletedDelegate == null))
            {
                this.onListSegmentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListSegmentsCompleted);
            }
            // The array order must match the indexes OnBeginListSegments reads: source at index 0
            // and meterPointId, boxed, at index 1.
            base.InvokeAsync(this.onBeginListSegmentsDelegate, new object[] {
                        source,
                        meterPointId}, this.onEndListSegmentsDelegate, this.onListSegmentsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface implementation that forwards straight to the channel; EditorBrowsable
        /// Advanced hides it from default IntelliSense listings, so callers normally use
        /// GetDataDateRangeAsync instead.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetDataDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetDataDateRange(source, meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the call begun by BeginGetDataDateRange; any fault from the service surfaces
        /// from this call, which InvokeAsync captures into the completed event's Error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.DateRange MeterPointService.EndGetDataDateRange(System.IAsyncResult result)
        {
            return base.Channel.EndGetDataDateRange(result);
        }
        
        /// <summary>
        /// Adapts InvokeAsync's untyped object array back into the typed Begin call; callback and
        /// asyncState come from InvokeAsync and must be passed through unchanged so it can pair the
        /// reply with this operation.
        /// </summary>
        private System.IAsyncResult OnBeginGetDataDateRange(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Osprey.Common.DataContracts.DataSource source = ((Osprey.Common.DataContracts.DataSource)(inValues[0]));
            // Unboxing needs the exact boxed type, so an element stored as anything other than
            // int, such as a long, throws InvalidCastException here.
            int meterPointId = ((int)(inValues[1]));
            return ((MeterPointService)(this)).BeginGetDataDateRange(source, meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// The single DateRange becomes element 0 of the results array later handed to
        /// GetDataDateRangeCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetDataDateRange(System.IAsyncResult result)
        {
            Osprey.Common.DataContracts.DateRange retVal = ((MeterPointService)(this)).EndGetDataDateRange(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Copies results, error, cancellation flag and user state from the InvokeAsync args into
        /// the operation-specific args type before raising the event.
        /// </summary>
        private void OnGetDataDateRangeCompleted(object state)
        {
            if ((this.GetDataDateRangeCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetDataDateRangeCompleted(this, new GetDataDateRangeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataDateRangeAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId)
        {
            this.GetDataDateRangeAsync(source, meterPointId, null);
        }
        
        /// <summary>
        /// Same lazy-delegate pattern as ListSegmentsAsync; if the call fails, the exception is
        /// reported through the event args rather than thrown from this method.
        /// </summary>
        public void GetDataDateRangeAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId, object userState)
        {
            if ((this.onBeginGetDataDateRangeDelegate == null))
            {
                this.onBeginGetDataDateRangeDelegate = new BeginOperationDelegate(this.OnBeginGetDataDateRange);
            }
            if ((this.onEndGetDataDateRangeDelegate == null))
            {
                this.onEndGetDataDateRangeDelegate = new EndOperationDelegate(this.OnEndGetDataDateRange);
            }
            if ((this.onGetDataDateRangeCompletedDelegate == null))
            {
                this.onGetDataDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataDateRangeCompleted);
            }
            // Packs source at index 0 and meterPointId at index 1, matching the reads in
            // OnBeginGetDataDateRange.
            base.InvokeAsync(this.onBeginGetDataDateRangeDelegate, new object[] {
                        source,
                        meterPointId}, this.onEndGetDataDateRangeDelegate, this.onGetDataDateRangeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no service arguments, so only the callback and state pass through to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetMeterPointTopologies(System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetMeterPointTopologies(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPointTopology> MeterPointService.EndGetMeterPointTopologies(System.IAsyncResult result)
        {
            return base.Channel.EndGetMeterPointTopologies(result);
        }
        
        /// <summary>
        /// inValues is ignored here; GetMeterPointTopologiesAsync passes null for it, which is
        /// harmless only because nothing indexes into it.
        /// </summary>
        private System.IAsyncResult OnBeginGetMeterPointTopologies(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return ((MeterPointService)(this)).BeginGetMeterPointTopologies(callback, asyncState);
        }
        
        /// <summary>
        /// The returned topology list is the sole element of the results array used by
        /// GetMeterPointTopologiesCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetMeterPointTopologies(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPointTopology> retVal = ((MeterPointService)(this)).EndGetMeterPointTopologies(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised through the posted callback, so handlers touching UI elements run on the thread
        /// that issued GetMeterPointTopologiesAsync when that thread has a synchronization context.
        /// </summary>
        private void OnGetMeterPointTopologiesCompleted(object state)
        {
            if ((this.GetMeterPointTopologiesCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterPointTopologiesCompleted(this, new GetMeterPointTopologiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterPointTopologiesAsync()
        {
            this.GetMeterPointTopologiesAsync(null);
        }
        
        /// <summary>
        /// No service arguments are needed, so only the user state distinguishes one call from
        /// another when handlers inspect the event args.
        /// </summary>
        public void GetMeterPointTopologiesAsync(object userState)
        {
            if ((this.onBeginGetMeterPointTopologiesDelegate == null))
            {
                this.onBeginGetMeterPointTopologiesDelegate = new BeginOperationDelegate(this.OnBeginGetMeterPointTopologies);
            }
            if ((this.onEndGetMeterPointTopologiesDelegate == null))
            {
                this.onEndGetMeterPointTopologiesDelegate = new EndOperationDelegate(this.OnEndGetMeterPointTopologies);
            }
            if ((this.onGetMeterPointTopologiesCompletedDelegate == null))
            {
                this.onGetMeterPointTopologiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterPointTopologiesCompleted);
            }
            // A null argument array is passed because the operation has no parameters;
            // OnBeginGetMeterPointTopologies never reads it.
            base.InvokeAsync(this.onBeginGetMeterPointTopologiesDelegate, null, this.onEndGetMeterPointTopologiesDelegate, this.onGetMeterPointTopologiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both ids go to the channel in the order given; the client does not compare them or check
        /// whether they are equal.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginMergeMeterPointData(int meterPointId1, int meterPointId2, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginMergeMeterPointData(meterPointId1, meterPointId2, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndMergeMeterPointData(System.IAsyncResult result)
        {
            base.Channel.EndMergeMeterPointData(result);
        }
        
        /// <summary>
        /// Order matters: with MergeMeterPointDataAsync(5, 9) the array is {5, 9}, so 5 travels as
        /// meterPointId1 and 9 as meterPointId2; swapping the packing order would swap the ids sent
        /// to the service.
        /// </summary>
        private System.IAsyncResult OnBeginMergeMeterPointData(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterPointId1 = ((int)(inValues[0]));
            int meterPointId2 = ((int)(inValues[1]));
            return ((MeterPointService)(this)).BeginMergeMeterPointData(meterPointId1, meterPointId2, callback, asyncState);
        }
        
        /// <summary>
        /// The operation returns nothing, so End is called only to complete the call and surface
        /// any fault.
        /// </summary>
        private object[] OnEndMergeMeterPointData(System.IAsyncResult result)
        {
            ((MeterPointService)(this)).EndMergeMeterPointData(result);
            // A null results array is what the completed handler expects for a void operation; it
            // never reads e.Results.
            return null;
        }
        
        private void OnMergeMeterPointDataCompleted(object state)
        {
            if ((this.MergeMeterPointDataCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Plain AsyncCompletedEventArgs is used because there is no result to carry, only
                // error, cancellation and user state.
                this.MergeMeterPointDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MergeMeterPointDataAsync(int meterPointId1, int meterPointId2)
        {
            this.MergeMeterPointDataAsync(meterPointId1, meterPointId2, null);
        }
        
        /// <summary>
        /// Starts the merge without blocking; success is signalled only by
        /// MergeMeterPointDataCompleted firing with a null Error.
        /// </summary>
        public void MergeMeterPointDataAsync(int meterPointId1, int meterPointId2, object userState)
        {
            if ((this.onBeginMergeMeterPointDataDelegate == null))
            {
                this.onBeginMergeMeterPointDataDelegate = new BeginOperationDelegate(this.OnBeginMergeMeterPointData);
            }
            if ((this.onEndMergeMeterPointDataDelegate == null))
            {
                this.onEndMergeMeterPointDataDelegate = new EndOperationDelegate(this.OnEndMergeMeterPointData);
            }
            if ((this.onMergeMeterPointDataCompletedDelegate == null))
            {
                this.onMergeMeterPointDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeMeterPointDataCompleted);
            }
            // meterPointId1 goes at index 0 and meterPointId2 at index 1, matching the reads in
            // OnBeginMergeMeterPointData.
            base.InvokeAsync(this.onBeginMergeMeterPointDataDelegate, new object[] {
                        meterPointId1,
                        meterPointId2}, this.onEndMergeMeterPointDataDelegate, this.onMergeMeterPointDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards source and meterPointId unchanged; the scope of what is deleted is decided by
        /// the service, not by this client.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDeleteEverythingForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteEverythingForSingleMeterPoint(source, meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDeleteEverythingForSingleMeterPoint(System.IAsyncResult result)
        {
            base.Channel.EndDeleteEverythingForSingleMeterPoint(result);
        }
        
        /// <summary>
        /// Reads source at index 0 and meterPointId at index 1, the same layout used by the other
        /// source-plus-id operations in this class.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteEverythingForSingleMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Osprey.Common.DataContracts.DataSource source = ((Osprey.Common.DataContracts.DataSource)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            return ((MeterPointService)(this)).BeginDeleteEverythingForSingleMeterPoint(source, meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// Completing the call is the only purpose here; a service fault thrown by End is captured
        /// by InvokeAsync and delivered as the event's Error.
        /// </summary>
        private object[] OnEndDeleteEverythingForSingleMeterPoint(System.IAsyncResult result)
        {
            ((MeterPointService)(this)).EndDeleteEverythingForSingleMeterPoint(result);
            return null;
        }
        
        /// <summary>
        /// Handlers should check Error before treating the delete as done, since the event is
        /// raised for failures as well as successes.
        /// </summary>
        private void OnDeleteEverythingForSingleMeterPointCompleted(object state)
        {
            if ((this.DeleteEverythingForSingleMeterPointCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteEverythingForSingleMeterPointCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteEverythingForSingleMeterPointAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId)
        {
            this.DeleteEverythingForSingleMeterPointAsync(source, meterPointId, null);
        }
        
        /// <summary>
        /// Same lazy-delegate and InvokeAsync pattern; because each delegate field is checked
        /// separately, a null field is rebuilt on its own without touching the others.
        /// </summary>
        public void DeleteEverythingForSingleMeterPointAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId, object userState)
        {
            if ((this.onBeginDeleteEverythingForSingleMeterPointDelegate == null))
            {
                this.onBeginDeleteEverythingForSingleMeterPointDelegate = new BeginOperationDelegate(this.OnBeginDeleteEverythingForSingleMeterPoint);
            }
            if ((this.onEndDeleteEverythingForSingleMeterPointDelegate == null))
            {
                this.onEndDeleteEverythingForSingleMeterPointDelegate = new EndOperationDelegate(this.OnEndDeleteEverythingForSingleMeterPoint);
            }
            if ((this.onDeleteEverythingForSingleMeterPointCompletedDelegate == null))
            {
                this.onDeleteEverythingForSingleMeterPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteEverythingForSingleMeterPointCompleted);
            }
            // Array layout {source, meterPointId} must stay in step with
            // OnBeginDeleteEverythingForSingleMeterPoint.
            base.InvokeAsync(this.onBeginDeleteEverythingForSingleMeterPointDelegate, new object[] {
                        source,
                        meterPointId}, this.onEndDeleteEverythingForSingleMeterPointDelegate, this.onDeleteEverythingForSingleMeterPointCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a meter id, not a meter point id, and forwards it unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDeleteDataForAllMeterPoints(int meterId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteDataForAllMeterPoints(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDeleteDataForAllMeterPoints(System.IAsyncResult result)
        {
            base.Channel.EndDeleteDataForAllMeterPoints(result);
        }
        
        /// <summary>
        /// The array holds one element, so only index 0 is read.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteDataForAllMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            return ((MeterPointService)(this)).BeginDeleteDataForAllMeterPoints(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation: nothing to return, and any fault surfaces from the End call.
        /// </summary>
        private object[] OnEndDeleteDataForAllMeterPoints(System.IAsyncResult result)
        {
            ((MeterPointService)(this)).EndDeleteDataForAllMeterPoints(result);
            return null;
        }
        
        /// <summary>
        /// Raises DeleteDataForAllMeterPointsCompleted with error, cancellation flag and user state
        /// only.
        /// </summary>
        private void OnDeleteDataForAllMeterPointsCompleted(object state)
        {
            if ((this.DeleteDataForAllMeterPointsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteDataForAllMeterPointsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteDataForAllMeterPointsAsync(int meterId)
        {
            this.DeleteDataForAllMeterPointsAsync(meterId, null);
        }
        
        /// <summary>
        /// Sends a one-element argument array; adding a parameter later means changing both this
        /// array and the indexes read in OnBeginDeleteDataForAllMeterPoints.
        /// </summary>
        public void DeleteDataForAllMeterPointsAsync(int meterId, object userState)
        {
            if ((this.onBeginDeleteDataForAllMeterPointsDelegate == null))
            {
                this.onBeginDeleteDataForAllMeterPointsDelegate = new BeginOperationDelegate(this.OnBeginDeleteDataForAllMeterPoints);
            }
            if ((this.onEndDeleteDataForAllMeterPointsDelegate == null))
            {
                this.onEndDeleteDataForAllMeterPointsDelegate = new EndOperationDelegate(this.OnEndDeleteDataForAllMeterPoints);
            }
            if ((this.onDeleteDataForAllMeterPointsCompletedDelegate == null))
            {
                this.onDeleteDataForAllMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDataForAllMeterPointsCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteDataForAllMeterPointsDelegate, new object[] {
                        meterId}, this.onEndDeleteDataForAllMeterPointsDelegate, this.onDeleteDataForAllMeterPointsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the same arguments as the delete-everything variant but calls a different service
        /// operation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDeleteDataForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteDataForSingleMeterPoint(source, meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDeleteDataForSingleMeterPoint(System.IAsyncResult result)
        {
            base.Channel.EndDeleteDataForSingleMeterPoint(result);
        }
        
        /// <summary>
        /// Reads the same two-element layout packed by DeleteDataForSingleMeterPointAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteDataForSingleMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            Osprey.Common.DataContracts.DataSource source = ((Osprey.Common.DataContracts.DataSource)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            return ((MeterPointService)(this)).BeginDeleteDataForSingleMeterPoint(source, meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the completed handler wraps no result for this void call.
        /// </summary>
        private object[] OnEndDeleteDataForSingleMeterPoint(System.IAsyncResult result)
        {
            ((MeterPointService)(this)).EndDeleteDataForSingleMeterPoint(result);
            return null;
        }
        
        /// <summary>
        /// Without a subscribed handler, neither success nor failure of this delete is observable
        /// to the caller.
        /// </summary>
        private void OnDeleteDataForSingleMeterPointCompleted(object state)
        {
            if ((this.DeleteDataForSingleMeterPointCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteDataForSingleMeterPointCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteDataForSingleMeterPointAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId)
        {
            this.DeleteDataForSingleMeterPointAsync(source, meterPointId, null);
        }
        
        /// <summary>
        /// The user state comes back unchanged in the event args, letting one handler match
        /// overlapping delete calls to their requests.
        /// </summary>
        public void DeleteDataForSingleMeterPointAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId, object userState)
        {
            if ((this.onBeginDeleteDataForSingleMeterPointDelegate == null))
            {
                this.onBeginDeleteDataForSingleMeterPointDelegate = new BeginOperationDelegate(this.OnBeginDeleteDataForSingleMeterPoint);
            }
            if ((this.onEndDeleteDataForSingleMeterPointDelegate == null))
            {
                this.onEndDeleteDataForSingleMeterPointDelegate = new EndOperationDelegate(this.OnEndDeleteDataForSingleMeterPoint);
            }
            if ((this.onDeleteDataForSingleMeterPointCompletedDelegate == null))
            {
                this.onDeleteDataForSingleMeterPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDataForSingleMeterPointCompleted);
            }
            // Index 0 holds source and index 1 holds meterPointId, matching
            // OnBeginDeleteDataForSingleMeterPoint.
            base.InvokeAsync(this.onBeginDeleteDataForSingleMeterPointDelegate, new object[] {
                        source,
                        meterPointId}, this.onEndDeleteDataForSingleMeterPointDelegate, this.onDeleteDataForSingleMeterPointCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Both DateTime values go to the channel as given; this client does not check that
        /// periodStart precedes periodEnd or normalise their Kind.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDeleteDataForAllMeterPointsForDateRange(System.DateTime periodStart, System.DateTime periodEnd, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteDataForAllMeterPointsForDateRange(periodStart, periodEnd, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDeleteDataForAllMeterPointsForDateRange(System.IAsyncResult result)
        {
            base.Channel.EndDeleteDataForAllMeterPointsForDateRange(result);
        }
        
        private System.IAsyncResult OnBeginDeleteDataForAllMeterPointsForDateRange(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // DateTime is a struct boxed into the array, so the cast unboxes it and needs an
            // element of exactly that type at each index.
            System.DateTime periodStart = ((System.DateTime)(inValues[0]));
            System.DateTime periodEnd = ((System.DateTime)(inValues[1]));
            return ((MeterPointService)(this)).BeginDeleteDataForAllMeterPointsForDateRange(periodStart, periodEnd, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the void call; a fault, for example from a range the service rejects, surfaces
        /// here and reaches the handler as Error.
        /// </summary>
        private object[] OnEndDeleteDataForAllMeterPointsForDateRange(System.IAsyncResult result)
        {
            ((MeterPointService)(this)).EndDeleteDataForAllMeterPointsForDateRange(result);
            return null;
        }
        
        /// <summary>
        /// Forwards only error, cancellation and user state, since the operation has no result.
        /// </summary>
        private void OnDeleteDataForAllMeterPointsForDateRangeCompleted(object state)
        {
            if ((this.DeleteDataForAllMeterPointsForDateRangeCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteDataForAllMeterPointsForDateRangeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteDataForAllMeterPointsForDateRangeAsync(System.DateTime periodStart, System.DateTime periodEnd)
        {
            this.DeleteDataForAllMeterPointsForDateRangeAsync(periodStart, periodEnd, null);
        }
        
        /// <summary>
        /// Starts the range delete without blocking; the period is packed start first, end second.
        /// </summary>
        public void DeleteDataForAllMeterPointsForDateRangeAsync(System.DateTime periodStart, System.DateTime periodEnd, object userState)
        {
            if ((this.onBeginDeleteDataForAllMeterPointsForDateRangeDelegate == null))
            {
                this.onBeginDeleteDataForAllMeterPointsForDateRangeDelegate = new BeginOperationDelegate(this.OnBeginDeleteDataForAllMeterPointsForDateRange);
            }
            if ((this.onEndDeleteDataForAllMeterPointsForDateRangeDelegate == null))
            {
                this.onEndDeleteDataForAllMeterPointsForDateRangeDelegate = new EndOperationDelegate(this.OnEndDeleteDataForAllMeterPointsForDateRange);
            }
            if ((this.onDeleteDataForAllMeterPointsForDateRangeCompletedDelegate == null))
            {
                this.onDeleteDataForAllMeterPointsForDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDataForAllMeterPointsForDateRangeCompleted);
            }
            // Reversing these two elements would send the range backwards, because
            // OnBeginDeleteDataForAllMeterPointsForDateRange reads start from index 0 and end from
            // index 1.
            base.InvokeAsync(this.onBeginDeleteDataForAllMeterPointsForDateRangeDelegate, new object[] {
                        periodStart,
                        periodEnd}, this.onEndDeleteDataForAllMeterPointsForDateRangeDelegate, this.onDeleteDataForAllMeterPointsForDateRangeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a meter id and forwards it unchanged to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDeleteEverythingForAllMeterPointsOnInstrument(int meterId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteEverythingForAllMeterPointsOnInstrument(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDeleteEverythingForAllMeterPointsOnInstrument(System.IAsyncResult result)
        {
            base.Channel.EndDeleteEverythingForAllMeterPointsOnInstrument(result);
        }
        
        /// <summary>
        /// Single-element array: meterId at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteEverythingForAllMeterPointsOnInstrument(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            return ((MeterPointService)(this)).BeginDeleteEverythingForAllMeterPointsOnInstrument(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Called by InvokeAsync when the reply arrives; returns null as there is nothing to report
        /// beyond completion.
        /// </summary>
        private object[] OnEndDeleteEverythingForAllMeterPointsOnInstrument(System.IAsyncResult result)
        {
            ((MeterPointService)(this)).EndDeleteEverythingForAllMeterPointsOnInstrument(result);
            return null;
        }
        
        /// <summary>
        /// Raises DeleteEverythingForAllMeterPointsOnInstrumentCompleted through the posted
        /// callback, with Error set if the End call threw.
        /// </summary>
        private void OnDeleteEverythingForAllMeterPointsOnInstrumentCompleted(object state)
        {
            if ((this.DeleteEverythingForAllMeterPointsOnInstrumentCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteEverythingForAllMeterPointsOnInstrumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteEverythingForAllMeterPointsOnInstrumentAsync(int meterId)
        {
            this.DeleteEverythingForAllMeterPointsOnInstrumentAsync(meterId, null);
        }
        
        /// <summary>
        /// Uses the same three cached delegate fields pattern, keyed to this operation only.
        /// </summary>
        public void DeleteEverythingForAllMeterPointsOnInstrumentAsync(int meterId, object userState)
        {
            if ((this.onBeginDeleteEverythingForAllMeterPointsOnInstrumentDelegate == null))
            {
                this.onBeginDeleteEverythingForAllMeterPointsOnInstrumentDelegate = new BeginOperationDelegate(this.OnBeginDeleteEverythingForAllMeterPointsOnInstrument);
            }
            if ((this.onEndDeleteEverythingForAllMeterPointsOnInstrumentDelegate == null))
            {
                this.onEndDeleteEverythingForAllMeterPointsOnInstrumentDelegate = new EndOperationDelegate(this.OnEndDeleteEverythingForAllMeterPointsOnInstrument);
            }
            if ((this.onDeleteEverythingForAllMeterPointsOnInstrumentCompletedDelegate == null))
            {
                this.onDeleteEverythingForAllMeterPointsOnInstrumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteEverythingForAllMeterPointsOnInstrumentCompleted);
            }
            // meterId is the only argument, so the array has one element.
            base.InvokeAsync(this.onBeginDeleteEverythingForAllMeterPointsOnInstrumentDelegate, new object[] {
                        meterId}, this.onEndDeleteEverythingForAllMeterPointsOnInstrumentDelegate, this.onDeleteEverythingForAllMeterPointsOnInstrumentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The widest call in this class: source, meterPointId and a period, forwarded in that
        /// order.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDeleteDataForSingleMeterPointForDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.DateTime periodStart, System.DateTime periodEnd, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteDataForSingleMeterPointForDateRange(source, meterPointId, periodStart, periodEnd, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDeleteDataForSingleMeterPointForDateRange(System.IAsyncResult result)
        {
            base.Channel.EndDeleteDataForSingleMeterPointForDateRange(result);
        }
        
        private System.IAsyncResult OnBeginDeleteDataForSingleMeterPointForDateRange(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Four elements are expected: source, meterPointId, periodStart and periodEnd at
            // indexes 0 to 3; a shorter array would throw IndexOutOfRangeException.
            Osprey.Common.DataContracts.DataSource source = ((Osprey.Common.DataContracts.DataSource)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            System.DateTime periodStart = ((System.DateTime)(inValues[2]));
            System.DateTime periodEnd = ((System.DateTime)(inValues[3]));
            return ((MeterPointService)(this)).BeginDeleteDataForSingleMeterPointForDateRange(source, meterPointId, periodStart, periodEnd, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation; End is called only to finish the call and raise any service fault.
        /// </summary>
        private object[] OnEndDeleteDataForSingleMeterPointForDateRange(System.IAsyncResult result)
        {
            ((MeterPointService)(this)).EndDeleteDataForSingleMeterPointForDateRange(result);
            return null;
        }
        
        /// <summary>
        /// Builds plain AsyncCompletedEventArgs, so handlers see no result, only error,
        /// cancellation and user state.
        /// </summary>
        private void OnDeleteDataForSingleMeterPointForDateRangeCompleted(object state)
        {
            if ((this.DeleteDataForSingleMeterPointForDateRangeCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteDataForSingleMeterPointForDateRangeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that forwards with a null user state, so its handlers get UserState
        /// null.
        /// </summary>
        public void DeleteDataForSingleMeterPointForDateRangeAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.DateTime periodStart, System.DateTime periodEnd)
        {
            this.DeleteDataForSingleMeterPointForDateRangeAsync(source, meterPointId, periodStart, periodEnd, null);
        }
    }
}
