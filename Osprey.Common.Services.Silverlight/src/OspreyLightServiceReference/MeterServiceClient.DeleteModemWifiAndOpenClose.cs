#pragma warning disable 1591

namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService {
        
        /// <summary>
        /// Starts the upload operation with meterId and filename packed in that order and hands
        /// userState to InvokeAsync unchanged. The begin handler receives the values in that array
        /// order.
        /// </summary>
        public void UploadNewDNPClassListAsync(int meterId, string filename, object userState) {
            // Each of the three delegates is built on first use and kept in a field on this
            // instance, so later calls reuse the same delegate objects instead of allocating new
            // ones.
            if ((this.onBeginUploadNewDNPClassListDelegate == null)) {
                this.onBeginUploadNewDNPClassListDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginUploadNewDNPClassList);
            }
            if ((this.onEndUploadNewDNPClassListDelegate == null)) {
                this.onEndUploadNewDNPClassListDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndUploadNewDNPClassList);
            }
            if ((this.onUploadNewDNPClassListCompletedDelegate == null)) {
                this.onUploadNewDNPClassListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadNewDNPClassListCompleted);
            }
            // InvokeAsync calls the begin delegate with this array and runs the end delegate when
            // the call finishes. It then posts the completed callback through the synchronization
            // context captured at this call, carrying userState back.
            base.InvokeAsync(this.onBeginUploadNewDNPClassListDelegate, new object[] {
                        meterId,
                        filename}, this.onEndUploadNewDNPClassListDelegate, this.onUploadNewDNPClassListCompletedDelegate, userState);
        }
        
        /// <summary>
        /// EditorBrowsable Advanced hides this member from default editor listings.
        /// DeleteMeterAsync wraps this Begin/End pair in the event-based style.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginDeleteMeter(int meterId, System.AsyncCallback callback, object asyncState) {
            // This is an explicit interface implementation, so it is reachable only through a
            // MeterService reference. It passes meterId, callback and asyncState straight to
            // base.Channel, the object CreateChannel supplies.
            return base.Channel.BeginDeleteMeter(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndDeleteMeter(System.IAsyncResult result) {
            // Completes the call started by BeginDeleteMeter. A fault from the service surfaces
            // here as an exception, which InvokeAsync records as the Error of the completed event
            // when this is reached through OnEndDeleteMeter.
            base.Channel.EndDeleteMeter(result);
        }
        
        /// <summary>
        /// Begin handler for InvokeAsync. inValues is the array built in DeleteMeterAsync, so index
        /// 0 holds the boxed meterId.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing to int throws if the element is null or a boxed type that is not compatible
            // with int, so DeleteMeterAsync must keep meterId first in its array.
            int meterId = ((int)(inValues[0]));
            // The cast to MeterService is needed because BeginDeleteMeter is implemented
            // explicitly and cannot be reached as an ordinary member of the class.
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginDeleteMeter(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// End handler. It returns the call's results as an object array for the completed event; a
        /// void operation has no results.
        /// </summary>
        private object[] OnEndDeleteMeter(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndDeleteMeter(result);
            // This null becomes the Results of the InvokeAsyncCompletedEventArgs, which
            // OnDeleteMeterCompleted never reads.
            return null;
        }
        
        /// <summary>
        /// Runs as the posted completion, so DeleteMeterCompleted handlers are called on the
        /// context that was current when DeleteMeterAsync was called.
        /// </summary>
        private void OnDeleteMeterCompleted(object state) {
            // When nobody has subscribed, the outcome is dropped without notice, including any
            // Error.
            if ((this.DeleteMeterCompleted != null)) {
                // The state object posted by InvokeAsync is its InvokeAsyncCompletedEventArgs, and
                // this cast depends on that.
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState are copied into a plain
                // AsyncCompletedEventArgs, because the operation returns no data. For example,
                // DeleteMeterAsync(42, "x") that succeeds gives Error null and UserState "x".
                this.DeleteMeterCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Removes a meter from the database including any associated data sets and metadata
        ///</summary>
        public void DeleteMeterAsync(int meterId) {
            // This overload passes a null userState, so handlers cannot tell overlapping
            // DeleteMeterAsync calls apart by UserState.
            this.DeleteMeterAsync(meterId, null);
        }
        
        /// <summary>
        /// Removes a meter from the database including any associated data sets and metadata
        ///</summary>
        public void DeleteMeterAsync(int meterId, object userState) {
            // Worked path: DeleteMeterAsync(42) arrives here with userState null. The array {42}
            // goes to OnBeginDeleteMeter, which reads 42 at index 0 and calls BeginDeleteMeter(42,
            // ...) on the channel.
            if ((this.onBeginDeleteMeterDelegate == null)) {
                this.onBeginDeleteMeterDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDeleteMeter);
            }
            if ((this.onEndDeleteMeterDelegate == null)) {
                this.onEndDeleteMeterDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDeleteMeter);
            }
            if ((this.onDeleteMeterCompletedDelegate == null)) {
                this.onDeleteMeterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMeterCompleted);
            }
            // The array order is the agreement with OnBeginDeleteMeter, which reads meterId from
            // index 0.
            base.InvokeAsync(this.onBeginDeleteMeterDelegate, new object[] {
                        meterId}, this.onEndDeleteMeterDelegate, this.onDeleteMeterCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes only the callback and state, matching an operation with no inputs of its own.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginDeleteUnusedMeters(System.AsyncCallback callback, object asyncState) {
            // Forwards to the channel from CreateChannel with nothing but the callback and state.
            return base.Channel.BeginDeleteUnusedMeters(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndDeleteUnusedMeters(System.IAsyncResult result) {
            // Any service fault from the purge is raised here as an exception. When reached
            // through InvokeAsync, it ends up as the Error of DeleteUnusedMetersCompleted.
            base.Channel.EndDeleteUnusedMeters(result);
        }
        
        /// <summary>
        /// inValues is null for this operation because DeleteUnusedMetersAsync passes no array. The
        /// handler never reads it, so the null does no harm.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteUnusedMeters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginDeleteUnusedMeters(callback, asyncState);
        }
        
        /// <summary>
        /// The operation is void, so there are no results to hand back.
        /// </summary>
        private object[] OnEndDeleteUnusedMeters(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndDeleteUnusedMeters(result);
            // Null results; OnDeleteUnusedMetersCompleted does not read them.
            return null;
        }
        
        /// <summary>
        /// Raises DeleteUnusedMetersCompleted on the captured context, or does nothing when there
        /// are no subscribers.
        /// </summary>
        private void OnDeleteUnusedMetersCompleted(object state) {
            if ((this.DeleteUnusedMetersCompleted != null)) {
                // Casts the posted state; only its Error, Cancelled and UserState are used.
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteUnusedMetersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Purges all unused meters in the database and their associated data.
        ///</summary>
        public void DeleteUnusedMetersAsync() {
            // Passes a null userState, which comes back as UserState null in the completed event.
            this.DeleteUnusedMetersAsync(null);
        }
        
        /// <summary>
        /// Purges all unused meters in the database and their associated data.
        ///</summary>
        public void DeleteUnusedMetersAsync(object userState) {
            // The delegates are created on the first call and reused on every later one.
            if ((this.onBeginDeleteUnusedMetersDelegate == null)) {
                this.onBeginDeleteUnusedMetersDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDeleteUnusedMeters);
            }
            if ((this.onEndDeleteUnusedMetersDelegate == null)) {
                this.onEndDeleteUnusedMetersDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDeleteUnusedMeters);
            }
            if ((this.onDeleteUnusedMetersCompletedDelegate == null)) {
                this.onDeleteUnusedMetersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteUnusedMetersCompleted);
            }
            // Passes null instead of an argument array because the operation takes no inputs.
            // OnBeginDeleteUnusedMeters ignores inValues.
            base.InvokeAsync(this.onBeginDeleteUnusedMetersDelegate, null, this.onEndDeleteUnusedMetersDelegate, this.onDeleteUnusedMetersCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes the meter id and one MeterDatabases value that selects which of that meter's
        /// databases to remove.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginDeleteMeterDb(int meterId, Osprey.Common.DataContracts.MeterDatabases db, System.AsyncCallback callback, object asyncState) {
            // Passes meterId and db through to the channel unchanged.
            return base.Channel.BeginDeleteMeterDb(meterId, db, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndDeleteMeterDb(System.IAsyncResult result) {
            // Finishes the call; a service error is raised here as an exception.
            base.Channel.EndDeleteMeterDb(result);
        }
        
        /// <summary>
        /// Unpacks the two-element array built in DeleteMeterDbAsync: meterId at index 0 and db at
        /// index 1.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteMeterDb(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // Index 1 must hold the boxed db value, which DeleteMeterDbAsync puts in second place.
            Osprey.Common.DataContracts.MeterDatabases db = ((Osprey.Common.DataContracts.MeterDatabases)(inValues[1]));
            // Reaches the explicit BeginDeleteMeterDb through the interface cast.
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginDeleteMeterDb(meterId, db, callback, asyncState);
        }
        
        /// <summary>
        /// The operation is void, so null goes to the completed event args as Results.
        /// </summary>
        private object[] OnEndDeleteMeterDb(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndDeleteMeterDb(result);
            return null;
        }
        
        /// <summary>
        /// Raises DeleteMeterDbCompleted with the outcome of the removal, if anyone has subscribed.
        /// </summary>
        private void OnDeleteMeterDbCompleted(object state) {
            if ((this.DeleteMeterDbCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Error carries any exception from EndDeleteMeterDb, while Cancelled and UserState
                // come straight from InvokeAsync.
                this.DeleteMeterDbCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Removes a single database associated with a single meter.
        ///</summary>
        public void DeleteMeterDbAsync(int meterId, Osprey.Common.DataContracts.MeterDatabases db) {
            // Convenience overload that passes a null userState.
            this.DeleteMeterDbAsync(meterId, db, null);
        }
        
        /// <summary>
        /// Removes a single database associated with a single meter.
        ///</summary>
        public void DeleteMeterDbAsync(int meterId, Osprey.Common.DataContracts.MeterDatabases db, object userState) {
            // Example: DeleteMeterDbAsync(7, db) builds {7, db}. OnBeginDeleteMeterDb reads 7 at
            // index 0 and db at index 1, then calls BeginDeleteMeterDb(7, db, ...).
            if ((this.onBeginDeleteMeterDbDelegate == null)) {
                this.onBeginDeleteMeterDbDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDeleteMeterDb);
            }
            if ((this.onEndDeleteMeterDbDelegate == null)) {
                this.onEndDeleteMeterDbDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDeleteMeterDb);
            }
            if ((this.onDeleteMeterDbCompletedDelegate == null)) {
                this.onDeleteMeterDbCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMeterDbCompleted);
            }
            // The array holds meterId and then db, and this order must match the indexes
            // OnBeginDeleteMeterDb reads.
            base.InvokeAsync(this.onBeginDeleteMeterDbDelegate, new object[] {
                        meterId,
                        db}, this.onEndDeleteMeterDbDelegate, this.onDeleteMeterDbCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends meterId, apn and watchdogIp. The strings go through exactly as given, null or
        /// empty included, because nothing on this side checks them.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginEnableModem(int meterId, string apn, string watchdogIp, System.AsyncCallback callback, object asyncState) {
            // Forwards all three values unchanged to the channel.
            return base.Channel.BeginEnableModem(meterId, apn, watchdogIp, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndEnableModem(System.IAsyncResult result) {
            // Completes the modem setup call, and service faults surface here.
            base.Channel.EndEnableModem(result);
        }
        
        /// <summary>
        /// Reads the three-element array from EnableModemAsync: meterId, apn and watchdogIp at
        /// indexes 0 to 2.
        /// </summary>
        private System.IAsyncResult OnBeginEnableModem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // Casting a null element to string gives null rather than throwing, so a null apn
            // passes straight through to the service.
            string apn = ((string)(inValues[1]));
            string watchdogIp = ((string)(inValues[2]));
            // Reaches the explicit BeginEnableModem through the interface cast.
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginEnableModem(meterId, apn, watchdogIp, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so there are no results for the completed event.
        /// </summary>
        private object[] OnEndEnableModem(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndEnableModem(result);
            return null;
        }
        
        /// <summary>
        /// Reports modem setup completion through EnableModemCompleted when there is a subscriber.
        /// </summary>
        private void OnEnableModemCompleted(object state) {
            if ((this.EnableModemCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Success appears as Error null, so handlers should check Error before treating
                // the call as done.
                this.EnableModemCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Sets the modem configuration for a single meter
        ///</summary>
        public void EnableModemAsync(int meterId, string apn, string watchdogIp) {
            // Forwards with a null userState.
            this.EnableModemAsync(meterId, apn, watchdogIp, null);
        }
        
        /// <summary>
        /// Sets the modem configuration for a single meter
        ///</summary>
        public void EnableModemAsync(int meterId, string apn, string watchdogIp, object userState) {
            // Lazily creates the begin, end and completed delegates, storing each on the instance
            // for reuse.
            if ((this.onBeginEnableModemDelegate == null)) {
                this.onBeginEnableModemDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginEnableModem);
            }
            if ((this.onEndEnableModemDelegate == null)) {
                this.onEndEnableModemDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndEnableModem);
            }
            if ((this.onEnableModemCompletedDelegate == null)) {
                this.onEnableModemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableModemCompleted);
            }
            // The order meterId, apn, watchdogIp matches the indexes 0 to 2 read by
            // OnBeginEnableModem. For example, EnableModemAsync(5, "a", "b") gives {5, "a", "b"}.
            base.InvokeAsync(this.onBeginEnableModemDelegate, new object[] {
                        meterId,
                        apn,
                        watchdogIp}, this.onEndEnableModemDelegate, this.onEnableModemCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes just the meterId, like the other per-meter delete and disable operations here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginDisableModem(int meterId, System.AsyncCallback callback, object asyncState) {
            // Passes straight through to the channel.
            return base.Channel.BeginDisableModem(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndDisableModem(System.IAsyncResult result) {
            // Service faults from disabling the modem come out of this call.
            base.Channel.EndDisableModem(result);
        }
        
        /// <summary>
        /// Reads the single-element array from DisableModemAsync, which holds meterId at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginDisableModem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginDisableModem(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Nothing to return, so the results are null.
        /// </summary>
        private object[] OnEndDisableModem(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndDisableModem(result);
            return null;
        }
        
        /// <summary>
        /// Raises DisableModemCompleted only when at least one handler is attached.
        /// </summary>
        private void OnDisableModemCompleted(object state) {
            if ((this.DisableModemCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Rewraps only the error, the cancellation flag and the user state.
                this.DisableModemCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Disables modem connectivity on a single meter based on its meterId parameter
        ///</summary>
        public void DisableModemAsync(int meterId) {
            // Overload without userState, passing null.
            this.DisableModemAsync(meterId, null);
        }
        
        /// <summary>
        /// Disables modem connectivity on a single meter based on its meterId parameter
        ///</summary>
        public void DisableModemAsync(int meterId, object userState) {
            // Example: DisableModemAsync(5) ends up here with userState null and sends {5}.
            if ((this.onBeginDisableModemDelegate == null)) {
                this.onBeginDisableModemDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDisableModem);
            }
            if ((this.onEndDisableModemDelegate == null)) {
                this.onEndDisableModemDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDisableModem);
            }
            if ((this.onDisableModemCompletedDelegate == null)) {
                this.onDisableModemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDisableModemCompleted);
            }
            // meterId is boxed into this array and unboxed again in OnBeginDisableModem.
            base.InvokeAsync(this.onBeginDisableModemDelegate, new object[] {
                        meterId}, this.onEndDisableModemDelegate, this.onDisableModemCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes meterId, ssid and passphrase for the access-point setup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginEnableWifiAccessPoint(int meterId, string ssid, string passphrase, System.AsyncCallback callback, object asyncState) {
            // All three values go through to the channel unchanged.
            return base.Channel.BeginEnableWifiAccessPoint(meterId, ssid, passphrase, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndEnableWifiAccessPoint(System.IAsyncResult result) {
            // Finishes the call; errors surface here.
            base.Channel.EndEnableWifiAccessPoint(result);
        }
        
        /// <summary>
        /// Reads the three-element array built by EnableWifiAccessPointAsync.
        /// </summary>
        private System.IAsyncResult OnBeginEnableWifiAccessPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            string ssid = ((string)(inValues[1]));
            // Index 2 is the passphrase. If it were swapped with ssid in the array, each value
            // would be sent in the other's place with no error, because both are strings.
            string passphrase = ((string)(inValues[2]));
            // Reaches the explicit Begin method through the interface cast.
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginEnableWifiAccessPoint(meterId, ssid, passphrase, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so the results are null.
        /// </summary>
        private object[] OnEndEnableWifiAccessPoint(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndEnableWifiAccessPoint(result);
            return null;
        }
        
        /// <summary>
        /// Raises EnableWifiAccessPointCompleted on the captured context when there is a
        /// subscriber.
        /// </summary>
        private void OnEnableWifiAccessPointCompleted(object state) {
            if ((this.EnableWifiAccessPointCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies only Error, Cancelled and UserState, because there is no result payload.
                this.EnableWifiAccessPointCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Configures a meter to have wifi access point connectivity
        ///</summary>
        public void EnableWifiAccessPointAsync(int meterId, string ssid, string passphrase) {
            // Forwards with a null userState.
            this.EnableWifiAccessPointAsync(meterId, ssid, passphrase, null);
        }
        
        /// <summary>
        /// Configures a meter to have wifi access point connectivity
        ///</summary>
        public void EnableWifiAccessPointAsync(int meterId, string ssid, string passphrase, object userState) {
            // Creates the three delegates once per instance, on first use.
            if ((this.onBeginEnableWifiAccessPointDelegate == null)) {
                this.onBeginEnableWifiAccessPointDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginEnableWifiAccessPoint);
            }
            if ((this.onEndEnableWifiAccessPointDelegate == null)) {
                this.onEndEnableWifiAccessPointDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndEnableWifiAccessPoint);
            }
            if ((this.onEnableWifiAccessPointCompletedDelegate == null)) {
                this.onEnableWifiAccessPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableWifiAccessPointCompleted);
            }
            // The order meterId, ssid, passphrase must match indexes 0, 1 and 2 in
            // OnBeginEnableWifiAccessPoint.
            base.InvokeAsync(this.onBeginEnableWifiAccessPointDelegate, new object[] {
                        meterId,
                        ssid,
                        passphrase}, this.onEndEnableWifiAccessPointDelegate, this.onEnableWifiAccessPointCompletedDelegate, userState);
        }

        /// <summary>
        /// The infrastructure variant adds watchdogAddress as a fourth value after ssid and
        /// passphrase.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginEnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress, System.AsyncCallback callback, object asyncState) {
            // Forwards all four values to the channel.
            return base.Channel.BeginEnableWifiInfrastructure(meterId, ssid, passphrase, watchdogAddress, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndEnableWifiInfrastructure(System.IAsyncResult result) {
            // Service errors from this call are raised here.
            base.Channel.EndEnableWifiInfrastructure(result);
        }
        
        /// <summary>
        /// Reads the four-element array: meterId, ssid, passphrase and watchdogAddress at indexes 0
        /// to 3.
        /// </summary>
        private System.IAsyncResult OnBeginEnableWifiInfrastructure(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            string ssid = ((string)(inValues[1]));
            string passphrase = ((string)(inValues[2]));
            // Index 3 exists only because EnableWifiInfrastructureAsync builds a four-element
            // array. A shorter array would throw IndexOutOfRangeException here.
            string watchdogAddress = ((string)(inValues[3]));
            // Reaches the explicit Begin method through the interface cast.
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginEnableWifiInfrastructure(meterId, ssid, passphrase, watchdogAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so the results are null.
        /// </summary>
        private object[] OnEndEnableWifiInfrastructure(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndEnableWifiInfrastructure(result);
            return null;
        }
        
        /// <summary>
        /// Raises EnableWifiInfrastructureCompleted, if subscribed, on the captured context.
        /// </summary>
        private void OnEnableWifiInfrastructureCompleted(object state) {
            if ((this.EnableWifiInfrastructureCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Passes on the error, the cancellation flag and the caller's user state.
                this.EnableWifiInfrastructureCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Configures a meter to have wifi infrastructure connectivity.
        ///</summary>
        public void EnableWifiInfrastructureAsync(int meterId, string ssid, string passphrase, string watchdogAddress) {
            // Overload that passes a null userState.
            this.EnableWifiInfrastructureAsync(meterId, ssid, passphrase, watchdogAddress, null);
        }
        
        /// <summary>
        /// Configures a meter to have wifi infrastructure connectivity.
        ///</summary>
        public void EnableWifiInfrastructureAsync(int meterId, string ssid, string passphrase, string watchdogAddress, object userState) {
            // Example: EnableWifiInfrastructureAsync(9, s, p, w) builds {9, s, p, w}, which
            // OnBeginEnableWifiInfrastructure unpacks in the same order.
            if ((this.onBeginEnableWifiInfrastructureDelegate == null)) {
                this.onBeginEnableWifiInfrastructureDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginEnableWifiInfrastructure);
            }
            if ((this.onEndEnableWifiInfrastructureDelegate == null)) {
                this.onEndEnableWifiInfrastructureDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndEnableWifiInfrastructure);
            }
            if ((this.onEnableWifiInfrastructureCompletedDelegate == null)) {
                this.onEnableWifiInfrastructureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableWifiInfrastructureCompleted);
            }
            // The four values keep the order that the begin handler reads back.
            base.InvokeAsync(this.onBeginEnableWifiInfrastructureDelegate, new object[] {
                        meterId,
                        ssid,
                        passphrase,
                        watchdogAddress}, this.onEndEnableWifiInfrastructureDelegate, this.onEnableWifiInfrastructureCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes only the meterId of the meter whose wifi is turned off.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginDisableWifi(int meterId, System.AsyncCallback callback, object asyncState) {
            // Passes through to the channel.
            return base.Channel.BeginDisableWifi(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndDisableWifi(System.IAsyncResult result) {
            // Faults from disabling wifi surface as exceptions here.
            base.Channel.EndDisableWifi(result);
        }
        
        /// <summary>
        /// Reads meterId from index 0 of the array built by DisableWifiAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDisableWifi(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginDisableWifi(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// No results, so null.
        /// </summary>
        private object[] OnEndDisableWifi(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndDisableWifi(result);
            return null;
        }
        
        /// <summary>
        /// Raises DisableWifiCompleted when there is at least one subscriber.
        /// </summary>
        private void OnDisableWifiCompleted(object state) {
            if ((this.DisableWifiCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Error is null on success and holds the exception thrown by EndDisableWifi
                // otherwise.
                this.DisableWifiCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Disables wifi connectivity on a single meter based on its meterId parameter
        ///</summary>
        public void DisableWifiAsync(int meterId) {
            // Overload that passes a null userState.
            this.DisableWifiAsync(meterId, null);
        }
        
        /// <summary>
        /// Disables wifi connectivity on a single meter based on its meterId parameter
        ///</summary>
        public void DisableWifiAsync(int meterId, object userState) {
            // Delegates are built once and reused on later calls.
            if ((this.onBeginDisableWifiDelegate == null)) {
                this.onBeginDisableWifiDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDisableWifi);
            }
            if ((this.onEndDisableWifiDelegate == null)) {
                this.onEndDisableWifiDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDisableWifi);
            }
            if ((this.onDisableWifiCompletedDelegate == null)) {
                this.onDisableWifiCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDisableWifiCompleted);
            }
            // Single-element array matching index 0 in OnBeginDisableWifi.
            base.InvokeAsync(this.onBeginDisableWifiDelegate, new object[] {
                        meterId}, this.onEndDisableWifiDelegate, this.onDisableWifiCompletedDelegate, userState);
        }

        /// <summary>
        /// Takes only the meterId; no mode value is sent alongside it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginSetBillingCalibrationMode(int meterId, System.AsyncCallback callback, object asyncState) {
            // Forwards the meterId to the channel.
            return base.Channel.BeginSetBillingCalibrationMode(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndSetBillingCalibrationMode(System.IAsyncResult result) {
            // Errors from the calibration mode call surface here.
            base.Channel.EndSetBillingCalibrationMode(result);
        }
        
        /// <summary>
        /// Reads meterId from index 0 of the array built by SetBillingCalibrationModeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetBillingCalibrationMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginSetBillingCalibrationMode(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so the results are null.
        /// </summary>
        private object[] OnEndSetBillingCalibrationMode(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndSetBillingCalibrationMode(result);
            return null;
        }
        
        /// <summary>
        /// Raises SetBillingCalibrationModeCompleted on the captured context, if subscribed.
        /// </summary>
        private void OnSetBillingCalibrationModeCompleted(object state) {
            if ((this.SetBillingCalibrationModeCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Copies Error, Cancelled and UserState into the event args.
                this.SetBillingCalibrationModeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Enable billing calibration mode on a single meter.
        ///</summary>
        public void SetBillingCalibrationModeAsync(int meterId) {
            // Overload that passes a null userState.
            this.SetBillingCalibrationModeAsync(meterId, null);
        }
        
        /// <summary>
        /// Enable billing calibration mode on a single meter.
        ///</summary>
        public void SetBillingCalibrationModeAsync(int meterId, object userState) {
            // Lazily creates and caches the three delegates.
            if ((this.onBeginSetBillingCalibrationModeDelegate == null)) {
                this.onBeginSetBillingCalibrationModeDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginSetBillingCalibrationMode);
            }
            if ((this.onEndSetBillingCalibrationModeDelegate == null)) {
                this.onEndSetBillingCalibrationModeDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndSetBillingCalibrationMode);
            }
            if ((this.onSetBillingCalibrationModeCompletedDelegate == null)) {
                this.onSetBillingCalibrationModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetBillingCalibrationModeCompleted);
            }
            // meterId is the only element, read back at index 0.
            base.InvokeAsync(this.onBeginSetBillingCalibrationModeDelegate, new object[] {
                        meterId}, this.onEndSetBillingCalibrationModeDelegate, this.onSetBillingCalibrationModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin handler for OpenAsync. The cast to ICommunicationObject reaches BeginOpen, which
        /// ClientBase implements on that interface.
        /// </summary>
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        /// <summary>
        /// Ends the open; a failure to open surfaces here and becomes the Error of OpenCompleted.
        /// </summary>
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        /// <summary>
        /// Raises OpenCompleted on the captured context when there is a subscriber.
        /// </summary>
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Opens the client without a userState.
        /// </summary>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Applies the same three-delegate pattern as the service operations, but to opening the
        /// client itself.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            // Passes a null argument array because opening takes no inputs; OnBeginOpen ignores
            // inValues.
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Begin handler for CloseAsync, reaching BeginClose through the ICommunicationObject cast.
        /// </summary>
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        /// <summary>
        /// Completes the close; a failure to close comes out here and is reported as the Error of
        /// CloseCompleted.
        /// </summary>
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        /// <summary>
        /// Raises CloseCompleted on the captured context, if subscribed.
        /// </summary>
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Closes the client without a userState.
        /// </summary>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Lazily creates the close delegates, like the other operations.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            // Passes null inputs because closing takes no arguments.
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Supplies the object behind base.Channel, which all the explicit Begin/End members above
        /// forward to.
        /// </summary>
        protected override Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService CreateChannel() {
            return new MeterServiceClientChannel(this);
        }
        
        private partial class MeterServiceClientChannel : System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.ChannelBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService {
            
            /// <summary>
            /// Passes the owning client to ChannelBase, which uses it to send the operations.
            /// </summary>
            public MeterServiceClientChannel(System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// Sends the GetMeters operation by name with no arguments.
            /// </summary>
            public System.IAsyncResult BeginGetMeters(System.AsyncCallback callback, object asyncState) {
                // The array is empty because the operation takes no inputs.
                object[] _args = new object[0];
                // BeginInvoke starts the call named by this string and invokes callback when it
                // completes. The string has to name the contract operation.
                System.IAsyncResult _result = base.BeginInvoke("GetMeters", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Ends GetMeters and returns the list carried in the reply.
            /// </summary>
            public System.Collections.Generic.List<Osprey.Common.DataContracts.Meter> EndGetMeters(System.IAsyncResult result) {
                // This array receives any out parameters from EndInvoke. The operation has none,
                // so it is empty.
                object[] _args = new object[0];
                // EndInvoke returns the reply value as object. The cast gives null for a null
                // value and throws if the value is of another type.
                System.Collections.Generic.List<Osprey.Common.DataContracts.Meter> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.Meter>)(base.EndInvoke("GetMeters", _args, result)));
                return _result;
            }

            /// <summary>
            /// Boxes meterPointId into the single argument slot sent with GetMeterPointMeter.
            /// </summary>
            public System.IAsyncResult BeginGetMeterPointMeter(int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeterPointMeter", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Returns the Meter from the reply; a null reply value stays null through the cast.
            /// </summary>
            public Osprey.Common.DataContracts.Meter EndGetMeterPointMeter(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.Meter _result = ((Osprey.Common.DataContracts.Meter)(base.EndInvoke("GetMeterPointMeter", _args, result)));
                return _result;
            }
        }
    }
}

#pragma warning restore 1591
