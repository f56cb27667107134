/*
 * Gives the meter service client its event-based asynchronous calls: fetching meters, checking and
 * listing online meter clients, mapping meter sides to meter points, and starting data downloads.
 * The operations share one chain. A public ...Async method caches three delegates and hands them,
 * with a boxed argument array, to ClientBase.InvokeAsync. InvokeAsync runs the OnBegin delegate,
 * which unpacks the array by position and calls the explicit Begin member on the channel; when the
 * call finishes, the OnEnd delegate calls the explicit End member and wraps its result in an
 * object array. The completion callback then raises the matching ...Completed event on the
 * caller's synchronization context, so the order of values packed in each array must match the
 * indexes its OnBegin method reads.
 */
namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Collections.Generic;
    using Osprey.Common.DataContracts;

    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService {

        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once GetMeters finishes. Its state
        /// is the InvokeAsyncCompletedEventArgs built by ClientBase: Results holds the array
        /// returned by the end delegate, and Error holds any exception thrown while ending the
        /// call.
        /// </summary>
        private void OnGetMetersCompleted(object state) {
            // With no subscriber attached, the completion, including any Error, is dropped and
            // nothing is raised.
            if ((this.GetMetersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are handed unchanged to the typed event
                // arguments, so the caller gets back the same userState object it passed in and
                // can match this completion to its request.
                this.GetMetersCompleted(this, new GetMetersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload for callers that need no correlation token; it forwards null as
        /// userState.
        /// </summary>
        public void GetMetersAsync() {
            this.GetMetersAsync(null);
        }

        /// <summary>
        /// Returns at once; the meter list arrives later through GetMetersCompleted, raised by
        /// OnGetMetersCompleted.
        /// </summary>
        public void GetMetersAsync(object userState) {
            // The begin, end and completion delegates are created on the first call and kept in
            // fields, so later calls on this client reuse the same instances instead of allocating
            // new ones.
            if ((this.onBeginGetMetersDelegate == null)) {
                this.onBeginGetMetersDelegate = new BeginOperationDelegate(this.OnBeginGetMeters);
            }
            if ((this.onEndGetMetersDelegate == null)) {
                this.onEndGetMetersDelegate = new EndOperationDelegate(this.OnEndGetMeters);
            }
            if ((this.onGetMetersCompletedDelegate == null)) {
                this.onGetMetersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetersCompleted);
            }
            // GetMeters takes no arguments, so null is passed where the other operations pass
            // their packed argument array.
            base.InvokeAsync(this.onBeginGetMetersDelegate, null, this.onEndGetMetersDelegate, this.onGetMetersCompletedDelegate, userState);
        }

        /// <summary>
        /// Explicit interface member that forwards straight to the channel proxy. EditorBrowsable
        /// Advanced hides it from default IntelliSense lists, leaving the ...Async form as the
        /// visible entry point.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginGetMeterPointMeter(int meterPointId, System.AsyncCallback callback, object asyncState) {
            // base.Channel is the MeterService proxy that ClientBase creates. The callback and
            // asyncState pass through untouched so InvokeAsync's own callback runs when the call
            // completes.
            return base.Channel.BeginGetMeterPointMeter(meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetMeterPointMeter; result must be the IAsyncResult
        /// that Begin returned, and a fault from the service is thrown from here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.Meter OspreyLightServiceReference.MeterService.EndGetMeterPointMeter(System.IAsyncResult result) {
            return base.Channel.EndGetMeterPointMeter(result);
        }
        
        /// <summary>
        /// Begin delegate for InvokeAsync. inValues is the array built in GetMeterPointMeterAsync,
        /// so index 0 holds the boxed meter point id.
        /// </summary>
        private System.IAsyncResult OnBeginGetMeterPointMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing cast: anything other than a boxed int in slot 0 throws InvalidCastException
            // here.
            int meterPointId = ((int)(inValues[0]));
            // The cast to MeterService is needed because an explicit interface implementation
            // cannot be called through the class type itself.
            return ((MeterService)(this)).BeginGetMeterPointMeter(meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate. It wraps the single Meter in a one-element array, which InvokeAsync stores
        /// as Results in the completion state; if End throws, InvokeAsync reports the exception as
        /// Error instead.
        /// </summary>
        private object[] OnEndGetMeterPointMeter(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Meter retVal = ((MeterService)(this)).EndGetMeterPointMeter(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Completion callback for GetMeterPointMeter; it is marshalled to the context captured
        /// when the call started, the same way as OnGetMetersCompleted.
        /// </summary>
        private void OnGetMeterPointMeterCompleted(object state) {
            if ((this.GetMeterPointMeterCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Results is the one-element array from OnEndGetMeterPointMeter, or is not set
                // when the call failed and Error is filled.
                this.GetMeterPointMeterCompleted(this, new GetMeterPointMeterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the lookup with no userState, so handlers of GetMeterPointMeterCompleted see null
        /// there.
        /// </summary>
        public void GetMeterPointMeterAsync(int meterPointId) {
            this.GetMeterPointMeterAsync(meterPointId, null);
        }
        
        /// <summary>
        /// Same lazy delegate caching as GetMetersAsync; the three fields are filled once and then
        /// reused.
        /// </summary>
        public void GetMeterPointMeterAsync(int meterPointId, object userState) {
            if ((this.onBeginGetMeterPointMeterDelegate == null)) {
                this.onBeginGetMeterPointMeterDelegate = new BeginOperationDelegate(this.OnBeginGetMeterPointMeter);
            }
            if ((this.onEndGetMeterPointMeterDelegate == null)) {
                this.onEndGetMeterPointMeterDelegate = new EndOperationDelegate(this.OnEndGetMeterPointMeter);
            }
            if ((this.onGetMeterPointMeterCompletedDelegate == null)) {
                this.onGetMeterPointMeterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterPointMeterCompleted);
            }
            // The id is boxed into a one-element array: for example, GetMeterPointMeterAsync(42)
            // passes new object[] { 42 }, which OnBeginGetMeterPointMeter reads back at index 0.
            base.InvokeAsync(this.onBeginGetMeterPointMeterDelegate, new object[] {
                        meterPointId}, this.onEndGetMeterPointMeterDelegate, this.onGetMeterPointMeterCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards the meter lookup by id to the channel proxy unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginGetMeter(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeter(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the GetMeter call; result must come from the matching BeginGetMeter.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.Meter OspreyLightServiceReference.MeterService.EndGetMeter(System.IAsyncResult result) {
            return base.Channel.EndGetMeter(result);
        }
        
        /// <summary>
        /// Reads the meter id from slot 0 of the array that GetMeterAsync packs.
        /// </summary>
        private System.IAsyncResult OnBeginGetMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // Goes through the interface cast so the explicit BeginGetMeter above is the member
            // invoked.
            return ((MeterService)(this)).BeginGetMeter(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the returned Meter, null included, as the only element of the result array.
        /// </summary>
        private object[] OnEndGetMeter(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Meter retVal = ((MeterService)(this)).EndGetMeter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetMeterCompleted on the captured context, or discards the outcome when nobody
        /// has subscribed.
        /// </summary>
        private void OnGetMeterCompleted(object state) {
            if ((this.GetMeterCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterCompleted(this, new GetMeterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void GetMeterAsync(int meterId) {
            this.GetMeterAsync(meterId, null);
        }
        
        /// <summary>
        /// Lazily builds and caches its three delegates, then queues the call without blocking the
        /// caller.
        /// </summary>
        public void GetMeterAsync(int meterId, object userState) {
            if ((this.onBeginGetMeterDelegate == null)) {
                this.onBeginGetMeterDelegate = new BeginOperationDelegate(this.OnBeginGetMeter);
            }
            if ((this.onEndGetMeterDelegate == null)) {
                this.onEndGetMeterDelegate = new EndOperationDelegate(this.OnEndGetMeter);
            }
            if ((this.onGetMeterCompletedDelegate == null)) {
                this.onGetMeterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterCompleted);
            }
            // The array order here, with only meterId at index 0, is the contract OnBeginGetMeter
            // depends on.
            base.InvokeAsync(this.onBeginGetMeterDelegate, new object[] {
                        meterId}, this.onEndGetMeterDelegate, this.onGetMeterCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards the online check for a full Meter object rather than an id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginCheckOnlineStatus(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckOnlineStatus(meter, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the service's true or false answer, or throws the service fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool OspreyLightServiceReference.MeterService.EndCheckOnlineStatus(System.IAsyncResult result) {
            return base.Channel.EndCheckOnlineStatus(result);
        }
        
        /// <summary>
        /// The cast on a reference type lets a null Meter through without error, so what happens
        /// with null is decided by the channel call that follows.
        /// </summary>
        private System.IAsyncResult OnBeginCheckOnlineStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            return ((MeterService)(this)).BeginCheckOnlineStatus(meter, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into a one-element array to fit the object[] result shape that
        /// InvokeAsync expects.
        /// </summary>
        private object[] OnEndCheckOnlineStatus(System.IAsyncResult result) {
            bool retVal = ((MeterService)(this)).EndCheckOnlineStatus(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Delivers the online status to CheckOnlineStatusCompleted subscribers, carrying the
        /// caller's userState back with it.
        /// </summary>
        private void OnCheckOnlineStatusCompleted(object state) {
            if ((this.CheckOnlineStatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CheckOnlineStatusCompleted(this, new CheckOnlineStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void CheckOnlineStatusAsync(Osprey.Common.DataContracts.Meter meter) {
            this.CheckOnlineStatusAsync(meter, null);
        }
        
        /// <summary>
        /// Delegates are created on first use and cached. The Meter instance itself is stored in
        /// the argument array, not a copy of its values.
        /// </summary>
        public void CheckOnlineStatusAsync(Osprey.Common.DataContracts.Meter meter, object userState) {
            if ((this.onBeginCheckOnlineStatusDelegate == null)) {
                this.onBeginCheckOnlineStatusDelegate = new BeginOperationDelegate(this.OnBeginCheckOnlineStatus);
            }
            if ((this.onEndCheckOnlineStatusDelegate == null)) {
                this.onEndCheckOnlineStatusDelegate = new EndOperationDelegate(this.OnEndCheckOnlineStatus);
            }
            if ((this.onCheckOnlineStatusCompletedDelegate == null)) {
                this.onCheckOnlineStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckOnlineStatusCompleted);
            }
            // meter sits at index 0, matching the read in OnBeginCheckOnlineStatus.
            base.InvokeAsync(this.onBeginCheckOnlineStatusDelegate, new object[] {
                        meter}, this.onEndCheckOnlineStatusDelegate, this.onCheckOnlineStatusCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes only the callback and state, because the operation has no input parameters.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginGetOnlineMeterClients(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOnlineMeterClients(callback, asyncState);
        }
        
        /// <summary>
        /// Returns the list of InstrumentInfo entries the service reports as online.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.InstrumentInfo> OspreyLightServiceReference.MeterService.EndGetOnlineMeterClients(System.IAsyncResult result) {
            return base.Channel.EndGetOnlineMeterClients(result);
        }
        
        /// <summary>
        /// inValues is ignored here: GetOnlineMeterClientsAsync passes null as the argument array,
        /// so reading it would fail.
        /// </summary>
        private System.IAsyncResult OnBeginGetOnlineMeterClients(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MeterService)(this)).BeginGetOnlineMeterClients(callback, asyncState);
        }
        
        /// <summary>
        /// The whole list is placed as one element, so Results[0] holds the List, not its items.
        /// </summary>
        private object[] OnEndGetOnlineMeterClients(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.InstrumentInfo> retVal = ((MeterService)(this)).EndGetOnlineMeterClients(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetOnlineMeterClientsCompleted with the boxed list, or does nothing when no
        /// handler is attached.
        /// </summary>
        private void OnGetOnlineMeterClientsCompleted(object state) {
            if ((this.GetOnlineMeterClientsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOnlineMeterClientsCompleted(this, new GetOnlineMeterClientsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void GetOnlineMeterClientsAsync() {
            this.GetOnlineMeterClientsAsync(null);
        }
        
        /// <summary>
        /// Same lazy caching pattern; the cached fields are set once per client instance.
        /// </summary>
        public void GetOnlineMeterClientsAsync(object userState) {
            if ((this.onBeginGetOnlineMeterClientsDelegate == null)) {
                this.onBeginGetOnlineMeterClientsDelegate = new BeginOperationDelegate(this.OnBeginGetOnlineMeterClients);
            }
            if ((this.onEndGetOnlineMeterClientsDelegate == null)) {
                this.onEndGetOnlineMeterClientsDelegate = new EndOperationDelegate(this.OnEndGetOnlineMeterClients);
            }
            if ((this.onGetOnlineMeterClientsCompletedDelegate == null)) {
                this.onGetOnlineMeterClientsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOnlineMeterClientsCompleted);
            }
            // Passes null for the arguments, which is why OnBeginGetOnlineMeterClients never
            // touches inValues.
            base.InvokeAsync(this.onBeginGetOnlineMeterClientsDelegate, null, this.onEndGetOnlineMeterClientsDelegate, this.onGetOnlineMeterClientsCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards the lookup of a client id by serial string to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginGetOnlineMeterClientId(string serial, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOnlineMeterClientId(serial, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int id produced by the service.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int OspreyLightServiceReference.MeterService.EndGetOnlineMeterClientId(System.IAsyncResult result) {
            return base.Channel.EndGetOnlineMeterClientId(result);
        }
        
        /// <summary>
        /// The string cast accepts null; only a non-string value in slot 0 would throw.
        /// </summary>
        private System.IAsyncResult OnBeginGetOnlineMeterClientId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serial = ((string)(inValues[0]));
            return ((MeterService)(this)).BeginGetOnlineMeterClientId(serial, callback, asyncState);
        }
        
        /// <summary>
        /// The int id is boxed as the single element of the result array.
        /// </summary>
        private object[] OnEndGetOnlineMeterClientId(System.IAsyncResult result) {
            int retVal = ((MeterService)(this)).EndGetOnlineMeterClientId(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Hands the id result to GetOnlineMeterClientIdCompleted subscribers on the captured
        /// context.
        /// </summary>
        private void OnGetOnlineMeterClientIdCompleted(object state) {
            if ((this.GetOnlineMeterClientIdCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetOnlineMeterClientIdCompleted(this, new GetOnlineMeterClientIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void GetOnlineMeterClientIdAsync(string serial) {
            this.GetOnlineMeterClientIdAsync(serial, null);
        }
        
        /// <summary>
        /// Caches its three delegates on the first call, then queues the request with serial as the
        /// only argument.
        /// </summary>
        public void GetOnlineMeterClientIdAsync(string serial, object userState) {
            if ((this.onBeginGetOnlineMeterClientIdDelegate == null)) {
                this.onBeginGetOnlineMeterClientIdDelegate = new BeginOperationDelegate(this.OnBeginGetOnlineMeterClientId);
            }
            if ((this.onEndGetOnlineMeterClientIdDelegate == null)) {
                this.onEndGetOnlineMeterClientIdDelegate = new EndOperationDelegate(this.OnEndGetOnlineMeterClientId);
            }
            if ((this.onGetOnlineMeterClientIdCompletedDelegate == null)) {
                this.onGetOnlineMeterClientIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOnlineMeterClientIdCompleted);
            }
            // serial at index 0 is what OnBeginGetOnlineMeterClientId reads back.
            base.InvokeAsync(this.onBeginGetOnlineMeterClientIdDelegate, new object[] {
                        serial}, this.onEndGetOnlineMeterClientIdDelegate, this.onGetOnlineMeterClientIdCompletedDelegate, userState);
        }

        /// <summary>
        /// Parameterless operation, so only the callback and state are forwarded.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginGetAllOnlineMeterClientSerialNumbers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllOnlineMeterClientSerialNumbers(callback, asyncState);
        }
        
        /// <summary>
        /// Returns the serial numbers as a List of strings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<string> OspreyLightServiceReference.MeterService.EndGetAllOnlineMeterClientSerialNumbers(System.IAsyncResult result) {
            return base.Channel.EndGetAllOnlineMeterClientSerialNumbers(result);
        }
        
        /// <summary>
        /// Ignores inValues, since GetAllOnlineMeterClientSerialNumbersAsync passes null as the
        /// argument array.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllOnlineMeterClientSerialNumbers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MeterService)(this)).BeginGetAllOnlineMeterClientSerialNumbers(callback, asyncState);
        }
        
        /// <summary>
        /// The list is stored whole at index 0 of the result array.
        /// </summary>
        private object[] OnEndGetAllOnlineMeterClientSerialNumbers(System.IAsyncResult result) {
            System.Collections.Generic.List<string> retVal = ((MeterService)(this)).EndGetAllOnlineMeterClientSerialNumbers(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetAllOnlineMeterClientSerialNumbersCompleted if anyone is listening; otherwise
        /// the result and any error are dropped.
        /// </summary>
        private void OnGetAllOnlineMeterClientSerialNumbersCompleted(object state) {
            if ((this.GetAllOnlineMeterClientSerialNumbersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAllOnlineMeterClientSerialNumbersCompleted(this, new GetAllOnlineMeterClientSerialNumbersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void GetAllOnlineMeterClientSerialNumbersAsync() {
            this.GetAllOnlineMeterClientSerialNumbersAsync(null);
        }
        
        /// <summary>
        /// Lazily creates and reuses the delegate trio, as the other operations do.
        /// </summary>
        public void GetAllOnlineMeterClientSerialNumbersAsync(object userState) {
            if ((this.onBeginGetAllOnlineMeterClientSerialNumbersDelegate == null)) {
                this.onBeginGetAllOnlineMeterClientSerialNumbersDelegate = new BeginOperationDelegate(this.OnBeginGetAllOnlineMeterClientSerialNumbers);
            }
            if ((this.onEndGetAllOnlineMeterClientSerialNumbersDelegate == null)) {
                this.onEndGetAllOnlineMeterClientSerialNumbersDelegate = new EndOperationDelegate(this.OnEndGetAllOnlineMeterClientSerialNumbers);
            }
            if ((this.onGetAllOnlineMeterClientSerialNumbersCompletedDelegate == null)) {
                this.onGetAllOnlineMeterClientSerialNumbersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllOnlineMeterClientSerialNumbersCompleted);
            }
            // null is passed as the argument array because the operation has no parameters.
            base.InvokeAsync(this.onBeginGetAllOnlineMeterClientSerialNumbersDelegate, null, this.onEndGetAllOnlineMeterClientSerialNumbersDelegate, this.onGetAllOnlineMeterClientSerialNumbersCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards the meter id for the side-to-meter-point mapping request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginMapMeterSideToMeterPoint(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMapMeterSideToMeterPoint(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the mapping as a string-to-string Dictionary built by the service.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, string> OspreyLightServiceReference.MeterService.EndMapMeterSideToMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndMapMeterSideToMeterPoint(result);
        }
        
        /// <summary>
        /// Unboxes meterId from slot 0 of the array built in MapMeterSideToMeterPointAsync.
        /// </summary>
        private System.IAsyncResult OnBeginMapMeterSideToMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterService)(this)).BeginMapMeterSideToMeterPoint(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// The dictionary is wrapped as the single element of the result array.
        /// </summary>
        private object[] OnEndMapMeterSideToMeterPoint(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, string> retVal = ((MeterService)(this)).EndMapMeterSideToMeterPoint(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises MapMeterSideToMeterPointCompleted with the wrapped dictionary or the error, plus
        /// the caller's userState.
        /// </summary>
        private void OnMapMeterSideToMeterPointCompleted(object state) {
            if ((this.MapMeterSideToMeterPointCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.MapMeterSideToMeterPointCompleted(this, new MapMeterSideToMeterPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void MapMeterSideToMeterPointAsync(int meterId) {
            this.MapMeterSideToMeterPointAsync(meterId, null);
        }
        
        /// <summary>
        /// Caches its delegates on the first call and reuses them on later calls.
        /// </summary>
        public void MapMeterSideToMeterPointAsync(int meterId, object userState) {
            if ((this.onBeginMapMeterSideToMeterPointDelegate == null)) {
                this.onBeginMapMeterSideToMeterPointDelegate = new BeginOperationDelegate(this.OnBeginMapMeterSideToMeterPoint);
            }
            if ((this.onEndMapMeterSideToMeterPointDelegate == null)) {
                this.onEndMapMeterSideToMeterPointDelegate = new EndOperationDelegate(this.OnEndMapMeterSideToMeterPoint);
            }
            if ((this.onMapMeterSideToMeterPointCompletedDelegate == null)) {
                this.onMapMeterSideToMeterPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMapMeterSideToMeterPointCompleted);
            }
            // meterId at index 0 is the only argument, matching the read in
            // OnBeginMapMeterSideToMeterPoint.
            base.InvokeAsync(this.onBeginMapMeterSideToMeterPointDelegate, new object[] {
                        meterId}, this.onEndMapMeterSideToMeterPointDelegate, this.onMapMeterSideToMeterPointCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards all three download arguments to the channel in the same order as the contract
        /// signature.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginDownloadMeterData(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadMeterData(serviceClientId, meterId, dataDownload, callback, asyncState);
        }
        
        /// <summary>
        /// A void End method: it returns nothing, but it still throws if the service reported a
        /// fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyLightServiceReference.MeterService.EndDownloadMeterData(System.IAsyncResult result) {
            base.Channel.EndDownloadMeterData(result);
        }
        
        /// <summary>
        /// Reads three positional values; their indexes 0, 1 and 2 must stay in step with the array
        /// built in DownloadMeterDataAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDownloadMeterData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            // An unboxing cast, so slot 1 must hold a boxed int.
            int meterId = ((int)(inValues[1]));
            Osprey.Common.DataContracts.DataDownloadSettings dataDownload = ((Osprey.Common.DataContracts.DataDownloadSettings)(inValues[2]));
            return ((MeterService)(this)).BeginDownloadMeterData(serviceClientId, meterId, dataDownload, callback, asyncState);
        }
        
        /// <summary>
        /// With no return value there is nothing to wrap, so the result array is null; the
        /// completion handler below never reads Results.
        /// </summary>
        private object[] OnEndDownloadMeterData(System.IAsyncResult result) {
            ((MeterService)(this)).EndDownloadMeterData(result);
            // Returning null leaves Results empty in the completion state, which is why the event
            // uses plain AsyncCompletedEventArgs.
            return null;
        }

        /// <summary>
        /// Reports only success, error or cancellation for the download, because the operation
        /// yields no data.
        /// </summary>
        private void OnDownloadMeterDataCompleted(object state) {
            if ((this.DownloadMeterDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // A base AsyncCompletedEventArgs is enough here since there are no Results to
                // expose; handlers should check Error to learn whether the download request
                // failed.
                this.DownloadMeterDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void DownloadMeterDataAsync(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload) {
            this.DownloadMeterDataAsync(serviceClientId, meterId, dataDownload, null);
        }
        
        /// <summary>
        /// Caches the three delegates on the first call, then queues the download without waiting
        /// for it.
        /// </summary>
        public void DownloadMeterDataAsync(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, object userState) {
            if ((this.onBeginDownloadMeterDataDelegate == null)) {
                this.onBeginDownloadMeterDataDelegate = new BeginOperationDelegate(this.OnBeginDownloadMeterData);
            }
            if ((this.onEndDownloadMeterDataDelegate == null)) {
                this.onEndDownloadMeterDataDelegate = new EndOperationDelegate(this.OnEndDownloadMeterData);
            }
            if ((this.onDownloadMeterDataCompletedDelegate == null)) {
                this.onDownloadMeterDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadMeterDataCompleted);
            }
            // For example, DownloadMeterDataAsync("c1", 7, settings) packs { "c1", 7, settings },
            // and OnBeginDownloadMeterData reads them back at indexes 0, 1 and 2.
            base.InvokeAsync(this.onBeginDownloadMeterDataDelegate, new object[] {
                        serviceClientId,
                        meterId,
                        dataDownload}, this.onEndDownloadMeterDataDelegate, this.onDownloadMeterDataCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards six arguments to the channel; the period start and end travel as DateTime
        /// values whose names mark them as UTC.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginDownloadSelectiveMeterData(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadSelectiveMeterData(serviceClientId, meterId, meterPointName, periodStartUtc, periodEndUtc, dataDownload, callback, asyncState);
        }

        /// <summary>
        /// Returns nothing but rethrows any fault from the service.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyLightServiceReference.MeterService.EndDownloadSelectiveMeterData(System.IAsyncResult result) {
            base.Channel.EndDownloadSelectiveMeterData(result);
        }

        /// <summary>
        /// Unpacks six positional values; reordering the array in DownloadSelectiveMeterDataAsync
        /// without changing these indexes would break the casts or swap arguments.
        /// </summary>
        private System.IAsyncResult OnBeginDownloadSelectiveMeterData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            int meterId = ((int)(inValues[1]));
            string meterPointName = ((string)(inValues[2]));
            // DateTime is a value type, so both period values come back through unboxing casts
            // that require boxed DateTime objects at indexes 3 and 4.
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[3]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[4]));
            // The settings object at index 5 may be null, since a reference cast does not reject
            // null.
            Osprey.Common.DataContracts.DataDownloadSettings dataDownload = ((Osprey.Common.DataContracts.DataDownloadSettings)(inValues[5]));
            return ((MeterService)(this)).BeginDownloadSelectiveMeterData(serviceClientId, meterId, meterPointName, periodStartUtc, periodEndUtc, dataDownload, callback, asyncState);
        }

        /// <summary>
        /// Void operation, so the result array is null and the completion reports no Results.
        /// </summary>
        private object[] OnEndDownloadSelectiveMeterData(System.IAsyncResult result) {
            ((MeterService)(this)).EndDownloadSelectiveMeterData(result);
            return null;
        }

        /// <summary>
        /// Raises DownloadSelectiveMeterDataCompleted with only error, cancellation and userState.
        /// </summary>
        private void OnDownloadSelectiveMeterDataCompleted(object state) {
            if ((this.DownloadSelectiveMeterDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DownloadSelectiveMeterDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Overload without userState; it forwards null.
        /// </summary>
        public void DownloadSelectiveMeterDataAsync(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload) {
            this.DownloadSelectiveMeterDataAsync(serviceClientId, meterId, meterPointName, periodStartUtc, periodEndUtc, dataDownload, null);
        }

        /// <summary>
        /// Builds and caches its delegates on the first call, then queues the six-argument call.
        /// </summary>
        public void DownloadSelectiveMeterDataAsync(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, object userState) {
            if ((this.onBeginDownloadSelectiveMeterDataDelegate == null)) {
                this.onBeginDownloadSelectiveMeterDataDelegate = new BeginOperationDelegate(this.OnBeginDownloadSelectiveMeterData);
            }
            if ((this.onEndDownloadSelectiveMeterDataDelegate == null)) {
                this.onEndDownloadSelectiveMeterDataDelegate = new EndOperationDelegate(this.OnEndDownloadSelectiveMeterData);
            }
            if ((this.onDownloadSelectiveMeterDataCompletedDelegate == null)) {
                this.onDownloadSelectiveMeterDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadSelectiveMeterDataCompleted);
            }
            // The order here is serviceClientId, meterId, meterPointName, periodStartUtc,
            // periodEndUtc, dataDownload, which maps to indexes 0 to 5 in
            // OnBeginDownloadSelectiveMeterData.
            base.InvokeAsync(this.onBeginDownloadSelectiveMeterDataDelegate, new object[] {
                        serviceClientId,
                        meterId,
                        meterPointName,
                        periodStartUtc,
                        periodEndUtc,
                        dataDownload}, this.onEndDownloadSelectiveMeterDataDelegate, this.onDownloadSelectiveMeterDataCompletedDelegate, userState);
        }

        /// <summary>
        /// Forwards the telemetry download request with a client id and a meter id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult OspreyLightServiceReference.MeterService.BeginDownloadMeterTelemetryData(string serviceClientId, int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadMeterTelemetryData(serviceClientId, meterId, callback, asyncState);
        }

        /// <summary>
        /// Void End: it returns nothing but surfaces any service fault as an exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void OspreyLightServiceReference.MeterService.EndDownloadMeterTelemetryData(System.IAsyncResult result) {
            base.Channel.EndDownloadMeterTelemetryData(result);
        }

        /// <summary>
        /// Reads serviceClientId from index 0 and meterId from index 1 of the argument array.
        /// </summary>
        private System.IAsyncResult OnBeginDownloadMeterTelemetryData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            int meterId = ((int)(inValues[1]));
            return ((MeterService)(this)).BeginDownloadMeterTelemetryData(serviceClientId, meterId, callback, asyncState);
        }

        /// <summary>
        /// No result to wrap, so it returns null after ending the call; an exception from End
        /// propagates to the caller of this delegate.
        /// </summary>
        private object[] OnEndDownloadMeterTelemetryData(System.IAsyncResult result) {
            ((MeterService)(this)).EndDownloadMeterTelemetryData(result);
            return null;
        }
    }
}
