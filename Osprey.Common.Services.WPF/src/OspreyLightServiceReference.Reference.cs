/*
 * A client for a remote meter service, built on WCF's ClientBase, where each operation forwards to
 * the shared channel in up to three styles. The first is a blocking call. The second is a
 * Begin/End pair following the IAsyncResult pattern. The third is an event-based XxxAsync method.
 * That method boxes its arguments into an object array and hands ClientBase.InvokeAsync three
 * delegates, cached in per-instance fields. The base class calls OnBeginX to unbox the arguments
 * and start the call, then OnEndX to finish it and box the result. It then posts OnXCompleted,
 * which wraps the outcome in event args and raises the XCompleted event. Operations with no return
 * value box nothing and raise plain AsyncCompletedEventArgs.
 */
namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>, Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService {
        /// <summary>
        /// Starts the meter-point lookup without blocking. The returned IAsyncResult, or the one
        /// handed to callback, must later be passed to EndGetMeterPointMeter to obtain the Meter.
        /// The EditorBrowsable Advanced setting only hides this member from default IntelliSense
        /// listings; callers can still use it normally.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeterPointMeter(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterPointMeter(meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetMeterPointMeter and returns its Meter. If the call
        /// has not finished yet, this waits for it. A failure during the call surfaces here as an
        /// exception, not from the Begin method.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.Meter EndGetMeterPointMeter(System.IAsyncResult result) {
            return base.Channel.EndGetMeterPointMeter(result);
        }
        
        /// <summary>
        /// This is the begin step InvokeAsync runs for GetMeterPointMeterAsync. Slot 0 of inValues
        /// must hold the boxed int that GetMeterPointMeterAsync placed there. Unboxing anything
        /// other than an int, or a null, throws before any request is sent.
        /// </summary>
        private System.IAsyncResult OnBeginGetMeterPointMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return this.BeginGetMeterPointMeter(meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the Meter into a one-element array. InvokeAsync carries this array to
        /// OnGetMeterPointMeterCompleted as e.Results, where the typed event args read it back at
        /// index 0.
        /// </summary>
        private object[] OnEndGetMeterPointMeter(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Meter retVal = this.EndGetMeterPointMeter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this callback on the synchronization context captured when the Async
        /// method was called, so in a WPF application handlers run on the calling thread's
        /// dispatcher. The state object is always the base class's InvokeAsyncCompletedEventArgs.
        /// With no subscriber the result, including any error, is simply dropped.
        /// </summary>
        private void OnGetMeterPointMeterCompleted(object state) {
            if ((this.GetMeterPointMeterCompleted != null)) {
                // The cast cannot fail, because InvokeAsync is the only caller and always supplies
                // this type. Error, Cancelled and UserState are copied across unchanged so that
                // handlers see the same outcome.
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterPointMeterCompleted(this, new GetMeterPointMeterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with no userState. Completion handlers will see null as UserState, so
        /// concurrent calls made this way cannot be told apart by that value.
        /// </summary>
        public void GetMeterPointMeterAsync(int meterPointId) {
            this.GetMeterPointMeterAsync(meterPointId, null);
        }
        
        /// <summary>
        /// Each of the three delegates is created on first use and kept in a field, so later calls
        /// reuse the same instances instead of allocating new ones. userState travels untouched to
        /// the Completed event's UserState, which lets a handler match a result to the call that
        /// produced it.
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
            // InvokeAsync takes its arguments in a fixed order: begin delegate, boxed inputs, end
            // delegate, completion callback, user state. The one-element array here is exactly
            // what OnBeginGetMeterPointMeter reads at index 0.
            base.InvokeAsync(this.onBeginGetMeterPointMeterDelegate, new object[] {
                        meterPointId}, this.onEndGetMeterPointMeterDelegate, this.onGetMeterPointMeterCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A blocking round trip on the channel. Called from the UI thread, it holds that thread
        /// until the reply or a fault arrives. GetMeterAsync is the non-blocking form of the same
        /// call.
        /// </summary>
        public Osprey.Common.DataContracts.Meter GetMeter(int meterId) {
            return base.Channel.GetMeter(meterId);
        }
        
        /// <summary>
        /// Non-blocking start of GetMeter. Pair it with EndGetMeter, passing the IAsyncResult this
        /// returns.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeter(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeter(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Meter for a GetMeter call, or throws whatever went wrong during that call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.Meter EndGetMeter(System.IAsyncResult result) {
            return base.Channel.EndGetMeter(result);
        }
        
        /// <summary>
        /// Unboxes the meter id that GetMeterAsync stored at index 0, then starts the call through
        /// BeginGetMeter. It therefore follows the same channel path as a caller using Begin/End
        /// directly.
        /// </summary>
        private System.IAsyncResult OnBeginGetMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginGetMeter(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single Meter result in an array; GetMeterCompletedEventArgs reads it from
        /// index 0 of e.Results.
        /// </summary>
        private object[] OnEndGetMeter(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Meter retVal = this.EndGetMeter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the captured synchronization context, like the other completion callbacks.
        /// Nothing happens if GetMeterCompleted has no subscribers.
        /// </summary>
        private void OnGetMeterCompleted(object state) {
            if ((this.GetMeterCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterCompleted(this, new GetMeterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterAsync(int meterId) {
            this.GetMeterAsync(meterId, null);
        }
        
        /// <summary>
        /// Uses the same lazy delegate caching as GetMeterPointMeterAsync, but with its own three
        /// fields. Because of that, the GetMeter and GetMeterPointMeter pipelines never share
        /// delegates.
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
            // The single-element input array must line up with the index read in OnBeginGetMeter.
            base.InvokeAsync(this.onBeginGetMeterDelegate, new object[] {
                        meterId}, this.onEndGetMeterDelegate, this.onGetMeterCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The whole Meter object is serialized and sent to the service, which returns a bool. The
        /// client passes the argument through unchecked, so any null handling is left to the
        /// service side.
        /// </summary>
        public bool CheckOnlineStatus(Osprey.Common.DataContracts.Meter meter) {
            return base.Channel.CheckOnlineStatus(meter);
        }
        
        /// <summary>
        /// Asynchronous start of CheckOnlineStatus; the bool result is collected later by
        /// EndCheckOnlineStatus.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckOnlineStatus(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckOnlineStatus(meter, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the service's bool verdict for the call started by BeginCheckOnlineStatus, or
        /// throws the error that call raised.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCheckOnlineStatus(System.IAsyncResult result) {
            return base.Channel.EndCheckOnlineStatus(result);
        }
        
        /// <summary>
        /// A reference-type cast, so a null Meter placed in the array by CheckOnlineStatusAsync
        /// passes through as null rather than failing here.
        /// </summary>
        private System.IAsyncResult OnBeginCheckOnlineStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            return this.BeginCheckOnlineStatus(meter, callback, asyncState);
        }
        
        /// <summary>
        /// The bool is boxed into the one-element result array. For example, a true reply becomes
        /// new object[] { true }, which CheckOnlineStatusCompletedEventArgs unwraps from e.Results.
        /// </summary>
        private object[] OnEndCheckOnlineStatus(System.IAsyncResult result) {
            bool retVal = this.EndCheckOnlineStatus(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the base completion args into CheckOnlineStatusCompletedEventArgs and raises
        /// the event, but only when a handler is attached.
        /// </summary>
        private void OnCheckOnlineStatusCompleted(object state) {
            if ((this.CheckOnlineStatusCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckOnlineStatusCompleted(this, new CheckOnlineStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckOnlineStatusAsync(Osprey.Common.DataContracts.Meter meter) {
            this.CheckOnlineStatusAsync(meter, null);
        }
        
        /// <summary>
        /// Sets up its three cached delegates on first use, then queues the call with the meter as
        /// the only input.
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
            base.InvokeAsync(this.onBeginCheckOnlineStatusDelegate, new object[] {
                        meter}, this.onEndCheckOnlineStatusDelegate, this.onCheckOnlineStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no arguments and returns an InstrumentInfo array. Any array length, including
        /// zero, comes straight from the service without further checks.
        /// </summary>
        public Osprey.Common.DataContracts.InstrumentInfo[] GetOnlineMeterClients() {
            return base.Channel.GetOnlineMeterClients();
        }
        
        /// <summary>
        /// Starts GetOnlineMeterClients without blocking. Only the callback and state are needed,
        /// because the operation has no inputs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOnlineMeterClients(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOnlineMeterClients(callback, asyncState);
        }
        
        /// <summary>
        /// Ends a GetOnlineMeterClients call and returns the array the service sent back.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.InstrumentInfo[] EndGetOnlineMeterClients(System.IAsyncResult result) {
            return base.Channel.EndGetOnlineMeterClients(result);
        }
        
        /// <summary>
        /// inValues is ignored here. GetOnlineMeterClientsAsync passes null for it, because the
        /// operation has nothing to send.
        /// </summary>
        private System.IAsyncResult OnBeginGetOnlineMeterClients(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetOnlineMeterClients(callback, asyncState);
        }
        
        /// <summary>
        /// The whole array becomes the single element of the result array, so e.Results[0] holds
        /// the InstrumentInfo[] itself, not its items.
        /// </summary>
        private object[] OnEndGetOnlineMeterClients(System.IAsyncResult result) {
            Osprey.Common.DataContracts.InstrumentInfo[] retVal = this.EndGetOnlineMeterClients(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Fires GetOnlineMeterClientsCompleted with typed args when someone is listening.
        /// Otherwise the result is discarded.
        /// </summary>
        private void OnGetOnlineMeterClientsCompleted(object state) {
            if ((this.GetOnlineMeterClientsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOnlineMeterClientsCompleted(this, new GetOnlineMeterClientsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOnlineMeterClientsAsync() {
            this.GetOnlineMeterClientsAsync(null);
        }
        
        /// <summary>
        /// Caches the three delegates on first use. The call is queued with null inputs, which
        /// matches OnBeginGetOnlineMeterClients ignoring them.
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
            base.InvokeAsync(this.onBeginGetOnlineMeterClientsDelegate, null, this.onEndGetOnlineMeterClientsDelegate, this.onGetOnlineMeterClientsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Looks up an int by serial string over the channel. The client does no validation, so a
        /// null or empty serial is sent as is.
        /// </summary>
        public int GetOnlineMeterClientId(string serial) {
            return base.Channel.GetOnlineMeterClientId(serial);
        }
        
        /// <summary>
        /// Asynchronous start of GetOnlineMeterClientId; finish it with EndGetOnlineMeterClientId.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOnlineMeterClientId(string serial, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOnlineMeterClientId(serial, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the int the service produced, or throws the fault raised by the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetOnlineMeterClientId(System.IAsyncResult result) {
            return base.Channel.EndGetOnlineMeterClientId(result);
        }
        
        /// <summary>
        /// A string cast of a null slot yields null, so GetOnlineMeterClientIdAsync(null) reaches
        /// the service with a null serial instead of failing here.
        /// </summary>
        private System.IAsyncResult OnBeginGetOnlineMeterClientId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serial = ((string)(inValues[0]));
            return this.BeginGetOnlineMeterClientId(serial, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int result into a one-element array for
        /// GetOnlineMeterClientIdCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetOnlineMeterClientId(System.IAsyncResult result) {
            int retVal = this.EndGetOnlineMeterClientId(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetOnlineMeterClientIdCompleted on the captured context if it has subscribers.
        /// </summary>
        private void OnGetOnlineMeterClientIdCompleted(object state) {
            if ((this.GetOnlineMeterClientIdCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOnlineMeterClientIdCompleted(this, new GetOnlineMeterClientIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOnlineMeterClientIdAsync(string serial) {
            this.GetOnlineMeterClientIdAsync(serial, null);
        }
        
        /// <summary>
        /// Follows the same lazy-delegate and InvokeAsync sequence as the other Async methods, with
        /// serial as the only input.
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
            base.InvokeAsync(this.onBeginGetOnlineMeterClientIdDelegate, new object[] {
                        serial}, this.onEndGetOnlineMeterClientIdDelegate, this.onGetOnlineMeterClientIdCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the service's string array of serial numbers, exactly as received.
        /// </summary>
        public string[] GetAllOnlineMeterClientSerialNumbers() {
            return base.Channel.GetAllOnlineMeterClientSerialNumbers();
        }
        
        /// <summary>
        /// Starts the serial-number query asynchronously. The operation has no inputs, so only
        /// callback and state are passed.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllOnlineMeterClientSerialNumbers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllOnlineMeterClientSerialNumbers(callback, asyncState);
        }
        
        /// <summary>
        /// Completes the serial-number query and returns the array, or rethrows the call's failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndGetAllOnlineMeterClientSerialNumbers(System.IAsyncResult result) {
            return base.Channel.EndGetAllOnlineMeterClientSerialNumbers(result);
        }
        
        /// <summary>
        /// inValues is not read, because GetAllOnlineMeterClientSerialNumbersAsync supplies null
        /// for it.
        /// </summary>
        private System.IAsyncResult OnBeginGetAllOnlineMeterClientSerialNumbers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAllOnlineMeterClientSerialNumbers(callback, asyncState);
        }
        
        /// <summary>
        /// The string array is wrapped as element 0 of the result array consumed by the completed
        /// event args.
        /// </summary>
        private object[] OnEndGetAllOnlineMeterClientSerialNumbers(System.IAsyncResult result) {
            string[] retVal = this.EndGetAllOnlineMeterClientSerialNumbers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAllOnlineMeterClientSerialNumbersCompleted only when a handler is attached.
        /// </summary>
        private void OnGetAllOnlineMeterClientSerialNumbersCompleted(object state) {
            if ((this.GetAllOnlineMeterClientSerialNumbersCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllOnlineMeterClientSerialNumbersCompleted(this, new GetAllOnlineMeterClientSerialNumbersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllOnlineMeterClientSerialNumbersAsync() {
            this.GetAllOnlineMeterClientSerialNumbersAsync(null);
        }
        
        /// <summary>
        /// Delegates are cached after first use, and the call is queued with a null input array.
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
            base.InvokeAsync(this.onBeginGetAllOnlineMeterClientSerialNumbersDelegate, null, this.onEndGetAllOnlineMeterClientSerialNumbersDelegate, this.onGetAllOnlineMeterClientSerialNumbersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a meter id and receives a string-to-string dictionary built by the service. Its
        /// keys and values are returned as received.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> MapMeterSideToMeterPoint(int meterId) {
            return base.Channel.MapMeterSideToMeterPoint(meterId);
        }
        
        /// <summary>
        /// Asynchronous start of MapMeterSideToMeterPoint; pair it with
        /// EndMapMeterSideToMeterPoint.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginMapMeterSideToMeterPoint(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMapMeterSideToMeterPoint(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the dictionary for the matching Begin call, or throws the failure from that
        /// call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<string, string> EndMapMeterSideToMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndMapMeterSideToMeterPoint(result);
        }
        
        /// <summary>
        /// Unboxes the meter id from slot 0, as placed there by MapMeterSideToMeterPointAsync.
        /// </summary>
        private System.IAsyncResult OnBeginMapMeterSideToMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginMapMeterSideToMeterPoint(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// The dictionary is stored whole as element 0 of the result array.
        /// </summary>
        private object[] OnEndMapMeterSideToMeterPoint(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, string> retVal = this.EndMapMeterSideToMeterPoint(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Wraps the results in MapMeterSideToMeterPointCompletedEventArgs and raises the event
        /// when there are subscribers.
        /// </summary>
        private void OnMapMeterSideToMeterPointCompleted(object state) {
            if ((this.MapMeterSideToMeterPointCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.MapMeterSideToMeterPointCompleted(this, new MapMeterSideToMeterPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MapMeterSideToMeterPointAsync(int meterId) {
            this.MapMeterSideToMeterPointAsync(meterId, null);
        }
        
        /// <summary>
        /// Same pattern as the other Async methods: create each delegate once, then queue the call
        /// with the meter id as the only input.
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
            base.InvokeAsync(this.onBeginMapMeterSideToMeterPointDelegate, new object[] {
                        meterId}, this.onEndMapMeterSideToMeterPointDelegate, this.onMapMeterSideToMeterPointCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns nothing. Only an exception from the channel signals that the request failed.
        /// </summary>
        public void DownloadMeterData(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload) {
            base.Channel.DownloadMeterData(serviceClientId, meterId, dataDownload);
        }
        
        /// <summary>
        /// Asynchronous start of DownloadMeterData; the matching End call returns nothing but still
        /// surfaces errors.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDownloadMeterData(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadMeterData(serviceClientId, meterId, dataDownload, callback, asyncState);
        }
        
        /// <summary>
        /// Has no result to return, but calling it is the only way to observe an exception from a
        /// call started with BeginDownloadMeterData.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDownloadMeterData(System.IAsyncResult result) {
            base.Channel.EndDownloadMeterData(result);
        }
        
        /// <summary>
        /// Reads three inputs by position: 0 is the string client id, 1 is the int meter id, 2 is
        /// the settings object. Reordering the array in DownloadMeterDataAsync without matching
        /// changes here would break the casts.
        /// </summary>
        private System.IAsyncResult OnBeginDownloadMeterData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            int meterId = ((int)(inValues[1]));
            Osprey.Common.DataContracts.DataDownloadSettings dataDownload = ((Osprey.Common.DataContracts.DataDownloadSettings)(inValues[2]));
            return this.BeginDownloadMeterData(serviceClientId, meterId, dataDownload, callback, asyncState);
        }
        
        /// <summary>
        /// EndDownloadMeterData is still called so that any failure is raised and reported through
        /// the completed event. The method returns null because the operation produces no values to
        /// box.
        /// </summary>
        private object[] OnEndDownloadMeterData(System.IAsyncResult result) {
            this.EndDownloadMeterData(result);
            return null;
        }
        
        /// <summary>
        /// Uses plain AsyncCompletedEventArgs, because there is no result to expose. Handlers can
        /// only inspect Error, Cancelled and UserState.
        /// </summary>
        private void OnDownloadMeterDataCompleted(object state) {
            if ((this.DownloadMeterDataCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DownloadMeterDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DownloadMeterDataAsync(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload) {
            this.DownloadMeterDataAsync(serviceClientId, meterId, dataDownload, null);
        }
        
        /// <summary>
        /// Queues the call with a three-element input array whose order must match the indices read
        /// in OnBeginDownloadMeterData.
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
            base.InvokeAsync(this.onBeginDownloadMeterDataDelegate, new object[] {
                        serviceClientId,
                        meterId,
                        dataDownload}, this.onEndDownloadMeterDataDelegate, this.onDownloadMeterDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a meter point name and a start/end period along with the download settings. The
        /// client does not check that start precedes end or convert the DateTime values to UTC;
        /// they are sent as given.
        /// </summary>
        public void DownloadSelectiveMeterData(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload) {
            base.Channel.DownloadSelectiveMeterData(serviceClientId, meterId, meterPointName, periodStartUtc, periodEndUtc, dataDownload);
        }
        
        /// <summary>
        /// Asynchronous start of DownloadSelectiveMeterData, taking all six inputs plus callback
        /// and state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDownloadSelectiveMeterData(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadSelectiveMeterData(serviceClientId, meterId, meterPointName, periodStartUtc, periodEndUtc, dataDownload, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the selective download call. No value is returned, but any failure from the
        /// call is thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDownloadSelectiveMeterData(System.IAsyncResult result) {
            base.Channel.EndDownloadSelectiveMeterData(result);
        }
        
        /// <summary>
        /// Unboxes six positional inputs. Slots 3 and 4 are DateTime values, so a null there throws
        /// a NullReferenceException when unboxed, while a null in slot 0, 2 or 5 passes through as
        /// null.
        /// </summary>
        private System.IAsyncResult OnBeginDownloadSelectiveMeterData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            int meterId = ((int)(inValues[1]));
            string meterPointName = ((string)(inValues[2]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[3]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[4]));
            Osprey.Common.DataContracts.DataDownloadSettings dataDownload = ((Osprey.Common.DataContracts.DataDownloadSettings)(inValues[5]));
            return this.BeginDownloadSelectiveMeterData(serviceClientId, meterId, meterPointName, periodStartUtc, periodEndUtc, dataDownload, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the call so that errors surface, then returns null because there are no results
        /// to pass along.
        /// </summary>
        private object[] OnEndDownloadSelectiveMeterData(System.IAsyncResult result) {
            this.EndDownloadSelectiveMeterData(result);
            return null;
        }
        
        /// <summary>
        /// Raises DownloadSelectiveMeterDataCompleted with only error, cancellation and user state,
        /// when subscribed.
        /// </summary>
        private void OnDownloadSelectiveMeterDataCompleted(object state) {
            if ((this.DownloadSelectiveMeterDataCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DownloadSelectiveMeterDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DownloadSelectiveMeterDataAsync(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload) {
            this.DownloadSelectiveMeterDataAsync(serviceClientId, meterId, meterPointName, periodStartUtc, periodEndUtc, dataDownload, null);
        }
        
        /// <summary>
        /// Lazily creates and caches this operation's three delegates before queuing the call.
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
            // The six-element array is positional. Index 0 is serviceClientId and index 5 is
            // dataDownload, exactly as OnBeginDownloadSelectiveMeterData unpacks them.
            base.InvokeAsync(this.onBeginDownloadSelectiveMeterDataDelegate, new object[] {
                        serviceClientId,
                        meterId,
                        meterPointName,
                        periodStartUtc,
                        periodEndUtc,
                        dataDownload}, this.onEndDownloadSelectiveMeterDataDelegate, this.onDownloadSelectiveMeterDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a client id and a meter id and returns nothing; failures arrive as exceptions from
        /// the channel.
        /// </summary>
        public void DownloadMeterTelemetryData(string serviceClientId, int meterId) {
            base.Channel.DownloadMeterTelemetryData(serviceClientId, meterId);
        }
        
        /// <summary>
        /// Asynchronous start of DownloadMeterTelemetryData; finish it with
        /// EndDownloadMeterTelemetryData to observe errors.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDownloadMeterTelemetryData(string serviceClientId, int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDownloadMeterTelemetryData(serviceClientId, meterId, callback, asyncState);
        }
        
        /// <summary>
        /// No return value. This call exists to complete the operation and rethrow any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDownloadMeterTelemetryData(System.IAsyncResult result) {
            base.Channel.EndDownloadMeterTelemetryData(result);
        }
        
        /// <summary>
        /// Slot 0 holds the string client id and slot 1 the boxed int meter id, in the order
        /// DownloadMeterTelemetryDataAsync writes them.
        /// </summary>
        private System.IAsyncResult OnBeginDownloadMeterTelemetryData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            int meterId = ((int)(inValues[1]));
            return this.BeginDownloadMeterTelemetryData(serviceClientId, meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no results. EndDownloadMeterTelemetryData still
        /// runs first so that an error reaches the completed event.
        /// </summary>
        private object[] OnEndDownloadMeterTelemetryData(System.IAsyncResult result) {
            this.EndDownloadMeterTelemetryData(result);
            return null;
        }
        
        /// <summary>
        /// Raises DownloadMeterTelemetryDataCompleted with plain AsyncCompletedEventArgs when a
        /// handler is attached.
        /// </summary>
        private void OnDownloadMeterTelemetryDataCompleted(object state) {
            if ((this.DownloadMeterTelemetryDataCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DownloadMeterTelemetryDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DownloadMeterTelemetryDataAsync(string serviceClientId, int meterId) {
            this.DownloadMeterTelemetryDataAsync(serviceClientId, meterId, null);
        }
        
        /// <summary>
        /// Caches its three delegates on first use and queues the call with a two-element input
        /// array.
        /// </summary>
        public void DownloadMeterTelemetryDataAsync(string serviceClientId, int meterId, object userState) {
            if ((this.onBeginDownloadMeterTelemetryDataDelegate == null)) {
                this.onBeginDownloadMeterTelemetryDataDelegate = new BeginOperationDelegate(this.OnBeginDownloadMeterTelemetryData);
            }
            if ((this.onEndDownloadMeterTelemetryDataDelegate == null)) {
                this.onEndDownloadMeterTelemetryDataDelegate = new EndOperationDelegate(this.OnEndDownloadMeterTelemetryData);
            }
            if ((this.onDownloadMeterTelemetryDataCompletedDelegate == null)) {
                this.onDownloadMeterTelemetryDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadMeterTelemetryDataCompleted);
            }
            base.InvokeAsync(this.onBeginDownloadMeterTelemetryDataDelegate, new object[] {
                        serviceClientId,
                        meterId}, this.onEndDownloadMeterTelemetryDataDelegate, this.onDownloadMeterTelemetryDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole byte array in one request along with a service provider id, and returns
        /// the Meter produced by the service.
        /// </summary>
        public Osprey.Common.DataContracts.Meter AddMeterFromMeterFile(byte[] meterFile, int serviceProviderId) {
            return base.Channel.AddMeterFromMeterFile(meterFile, serviceProviderId);
        }
        
        /// <summary>
        /// Asynchronous start of AddMeterFromMeterFile. The byte array is passed through as given,
        /// with no size or null check.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddMeterFromMeterFile(byte[] meterFile, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddMeterFromMeterFile(meterFile, serviceProviderId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the Meter from a completed AddMeterFromMeterFile call, or throws the failure
        /// that call raised.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.Meter EndAddMeterFromMeterFile(System.IAsyncResult result) {
            return base.Channel.EndAddMeterFromMeterFile(result);
        }
        
        /// <summary>
        /// Slot 0 is cast to byte[] and slot 1 is unboxed to int. A null file passes through as
        /// null, while a null in slot 1 throws on unboxing.
        /// </summary>
        private System.IAsyncResult OnBeginAddMeterFromMeterFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] meterFile = ((byte[])(inValues[0]));
            int serviceProviderId = ((int)(inValues[1]));
            return this.BeginAddMeterFromMeterFile(meterFile, serviceProviderId, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the resulting Meter into a one-element array, in the same shape the other end
        /// handlers use.
        /// </summary>
        private object[] OnEndAddMeterFromMeterFile(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Meter retVal = this.EndAddMeterFromMeterFile(result);
            return new object[] {
                    retVal};
        }
    }
}
