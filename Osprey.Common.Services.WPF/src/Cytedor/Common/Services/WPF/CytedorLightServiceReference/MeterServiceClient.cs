/*
 * Exposes meter-service operations to client code through a WCF ClientBase proxy, each in three
 * calling styles: deleting a meter database, enabling or disabling the modem, the Wi-Fi access
 * point or Wi-Fi infrastructure mode, and setting billing calibration mode. The plain method calls
 * base.Channel and blocks. The Begin/End pair forwards to the channel's asynchronous contract. The
 * XAsync method goes through ClientBase.InvokeAsync, which calls the private OnBeginX with a
 * packed object array, then OnEndX when the call finishes, and finally posts OnXCompleted to the
 * synchronization context captured when XAsync was called, which raises the XCompleted event. The
 * three delegates for each operation live in instance fields that are built on the first XAsync
 * call and reused afterward.
 */
namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    using System;
    
    
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>, Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService {
        
        /// <summary>
        /// Starts DeleteMeterDb without blocking; the outcome arrives only through the completion
        /// callback, never as a return value or thrown exception. The arguments are packed as
        /// meterId then db, and OnBeginDeleteMeterDb must read them back at indexes 0 and 1 in that
        /// order.
        /// </summary>
        public void DeleteMeterDbAsync(int meterId, Osprey.Common.DataContracts.MeterDatabases db, object userState) {
            // Each of the three delegate fields is built only while it is still null, so the first
            // call on a client instance allocates them and later calls reuse the same instances.
            if ((this.onBeginDeleteMeterDbDelegate == null)) {
                this.onBeginDeleteMeterDbDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDeleteMeterDb);
            }
            // InvokeAsync calls the end delegate once the channel reports completion; a service
            // fault surfaces there, and InvokeAsync stores that exception for the completed
            // callback instead of letting it escape.
            if ((this.onEndDeleteMeterDbDelegate == null)) {
                this.onEndDeleteMeterDbDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDeleteMeterDb);
            }
            // SendOrPostCallback is the type the captured SynchronizationContext needs to post the
            // completion; in a WPF app that starts the call on the UI thread, the completed event
            // is raised back on that thread.
            if ((this.onDeleteMeterDbCompletedDelegate == null)) {
                this.onDeleteMeterDbCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMeterDbCompleted);
            }
            // userState is passed through untouched and comes back as UserState in the completed
            // event args, which lets a caller tell apart several overlapping DeleteMeterDb calls
            // on the same client.
            base.InvokeAsync(this.onBeginDeleteMeterDbDelegate, new object[] {
                        meterId,
                        db}, this.onEndDeleteMeterDbDelegate, this.onDeleteMeterDbCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call over the channel; it returns once the service replies, and any
        /// communication or fault exception is thrown straight to the caller.
        /// </summary>
        public void EnableModem(int meterId, string apn, string watchdogIp) {
            base.Channel.EnableModem(meterId, apn, watchdogIp);
        }
        
        /// <summary>
        /// EditorBrowsableState.Advanced hides this member from default IntelliSense lists; it
        /// still compiles and can be called normally.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEnableModem(int meterId, string apn, string watchdogIp, System.AsyncCallback callback, object asyncState) {
            // Returns the channel's IAsyncResult unchanged; the caller must later pass that same
            // object to EndEnableModem, which is where errors from the call appear.
            return base.Channel.BeginEnableModem(meterId, apn, watchdogIp, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEnableModem(System.IAsyncResult result) {
            // Completes the call started by BeginEnableModem; errors from the service surface here
            // rather than in the Begin method.
            base.Channel.EndEnableModem(result);
        }
        
        /// <summary>
        /// Adapter with the BeginOperationDelegate signature that InvokeAsync expects: it unpacks
        /// the object array built in EnableModemAsync and forwards it to BeginEnableModem.
        /// </summary>
        private System.IAsyncResult OnBeginEnableModem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Indexes must match the packing order in EnableModemAsync: 0 is meterId, 1 is apn, 2
            // is watchdogIp. If apn were packed first, index 0 would hold a string, and the
            // unboxing cast to int would throw InvalidCastException.
            int meterId = ((int)(inValues[0]));
            // A null apn passes through unchanged, since casting null to string succeeds.
            string apn = ((string)(inValues[1]));
            string watchdogIp = ((string)(inValues[2]));
            return this.BeginEnableModem(meterId, apn, watchdogIp, callback, asyncState);
        }
        
        /// <summary>
        /// EnableModem has no return value, so there are no outputs to hand back; the null becomes
        /// the Results of the completion args, and OnEnableModemCompleted never reads it.
        /// </summary>
        private object[] OnEndEnableModem(System.IAsyncResult result) {
            // Calling EndEnableModem here completes the channel call; any exception it throws is
            // caught by InvokeAsync and delivered as Error instead.
            this.EndEnableModem(result);
            return null;
        }
        
        /// <summary>
        /// Runs on the captured synchronization context after the call has ended, whether it
        /// succeeded or failed.
        /// </summary>
        private void OnEnableModemCompleted(object state) {
            // With no subscriber, the completion and any error are discarded and nothing is
            // raised.
            if ((this.EnableModemCompleted != null)) {
                // InvokeAsync posts an InvokeAsyncCompletedEventArgs as the state, so this cast
                // holds for calls routed through EnableModemAsync.
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Results is dropped because the operation returns nothing. Subscribers must check
                // Error before treating the call as done, since a failed call raises the same
                // event.
                this.EnableModemCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so the completion args carry a null
        /// UserState.
        /// </summary>
        public void EnableModemAsync(int meterId, string apn, string watchdogIp) {
            this.EnableModemAsync(meterId, apn, watchdogIp, null);
        }
        
        /// <summary>
        /// Follows the same delegate-caching and packing steps as DeleteMeterDbAsync, with three
        /// values in the order OnBeginEnableModem reads them back.
        /// </summary>
        public void EnableModemAsync(int meterId, string apn, string watchdogIp, object userState) {
            if ((this.onBeginEnableModemDelegate == null)) {
                this.onBeginEnableModemDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginEnableModem);
            }
            if ((this.onEndEnableModemDelegate == null)) {
                this.onEndEnableModemDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndEnableModem);
            }
            if ((this.onEnableModemCompletedDelegate == null)) {
                this.onEnableModemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableModemCompleted);
            }
            // The array order meterId, apn, watchdogIp must match OnBeginEnableModem's indexes 0,
            // 1 and 2.
            base.InvokeAsync(this.onBeginEnableModemDelegate, new object[] {
                        meterId,
                        apn,
                        watchdogIp}, this.onEndEnableModemDelegate, this.onEnableModemCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking single-argument call; exceptions from the channel reach the caller directly.
        /// </summary>
        public void DisableModem(int meterId) {
            base.Channel.DisableModem(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDisableModem(int meterId, System.AsyncCallback callback, object asyncState) {
            // The returned IAsyncResult must be handed to EndDisableModem to finish the call and
            // observe any error.
            return base.Channel.BeginDisableModem(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDisableModem(System.IAsyncResult result) {
            base.Channel.EndDisableModem(result);
        }
        
        /// <summary>
        /// Only one value is packed for this operation, so only index 0 is read.
        /// </summary>
        private System.IAsyncResult OnBeginDisableModem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginDisableModem(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because DisableModem has no outputs; the End call is still needed to
        /// complete the request and surface faults.
        /// </summary>
        private object[] OnEndDisableModem(System.IAsyncResult result) {
            this.EndDisableModem(result);
            return null;
        }
        
        /// <summary>
        /// Uses the same completion path as OnEnableModemCompleted: nothing happens without a
        /// DisableModemCompleted subscriber, and a failed call still raises the event with Error
        /// set.
        /// </summary>
        private void OnDisableModemCompleted(object state) {
            if ((this.DisableModemCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DisableModemCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState.
        /// </summary>
        public void DisableModemAsync(int meterId) {
            this.DisableModemAsync(meterId, null);
        }
        
        /// <summary>
        /// Builds its three delegates on first use and reuses them for later DisableModem calls on
        /// this client.
        /// </summary>
        public void DisableModemAsync(int meterId, object userState) {
            if ((this.onBeginDisableModemDelegate == null)) {
                this.onBeginDisableModemDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDisableModem);
            }
            if ((this.onEndDisableModemDelegate == null)) {
                this.onEndDisableModemDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDisableModem);
            }
            if ((this.onDisableModemCompletedDelegate == null)) {
                this.onDisableModemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDisableModemCompleted);
            }
            // OnBeginDisableModem unpacks this single-element array at index 0.
            base.InvokeAsync(this.onBeginDisableModemDelegate, new object[] {
                        meterId}, this.onEndDisableModemDelegate, this.onDisableModemCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends ssid and passphrase as given; this method does no checks of its own, so null or
        /// empty strings reach the service unchanged.
        /// </summary>
        public void EnableWifiAccessPoint(int meterId, string ssid, string passphrase) {
            base.Channel.EnableWifiAccessPoint(meterId, ssid, passphrase);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEnableWifiAccessPoint(int meterId, string ssid, string passphrase, System.AsyncCallback callback, object asyncState) {
            // Returns the channel's IAsyncResult, which must go to EndEnableWifiAccessPoint.
            return base.Channel.BeginEnableWifiAccessPoint(meterId, ssid, passphrase, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEnableWifiAccessPoint(System.IAsyncResult result) {
            base.Channel.EndEnableWifiAccessPoint(result);
        }
        
        /// <summary>
        /// Unpacks three values in the order EnableWifiAccessPointAsync packs them: meterId, ssid,
        /// passphrase. Because ssid and passphrase are both strings, swapping them in the packing
        /// would not throw here but would send each value in the other's place.
        /// </summary>
        private System.IAsyncResult OnBeginEnableWifiAccessPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            string ssid = ((string)(inValues[1]));
            string passphrase = ((string)(inValues[2]));
            return this.BeginEnableWifiAccessPoint(meterId, ssid, passphrase, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so the results are null; the End call completes the request.
        /// </summary>
        private object[] OnEndEnableWifiAccessPoint(System.IAsyncResult result) {
            this.EndEnableWifiAccessPoint(result);
            return null;
        }
        
        /// <summary>
        /// Raises EnableWifiAccessPointCompleted with the finished call's error, cancellation flag
        /// and user state, or does nothing if no handler is attached.
        /// </summary>
        private void OnEnableWifiAccessPointCompleted(object state) {
            if ((this.EnableWifiAccessPointCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.EnableWifiAccessPointCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EnableWifiAccessPointAsync(int meterId, string ssid, string passphrase) {
            this.EnableWifiAccessPointAsync(meterId, ssid, passphrase, null);
        }
        
        /// <summary>
        /// All three delegates must exist before InvokeAsync is called, since it invokes the begin
        /// delegate right away and keeps the other two for later.
        /// </summary>
        public void EnableWifiAccessPointAsync(int meterId, string ssid, string passphrase, object userState) {
            if ((this.onBeginEnableWifiAccessPointDelegate == null)) {
                this.onBeginEnableWifiAccessPointDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginEnableWifiAccessPoint);
            }
            if ((this.onEndEnableWifiAccessPointDelegate == null)) {
                this.onEndEnableWifiAccessPointDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndEnableWifiAccessPoint);
            }
            if ((this.onEnableWifiAccessPointCompletedDelegate == null)) {
                this.onEnableWifiAccessPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableWifiAccessPointCompleted);
            }
            base.InvokeAsync(this.onBeginEnableWifiAccessPointDelegate, new object[] {
                        meterId,
                        ssid,
                        passphrase}, this.onEndEnableWifiAccessPointDelegate, this.onEnableWifiAccessPointCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Four-argument blocking call; watchdogAddress is forwarded as is.
        /// </summary>
        public void EnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress) {
            base.Channel.EnableWifiInfrastructure(meterId, ssid, passphrase, watchdogAddress);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress, System.AsyncCallback callback, object asyncState) {
            // Returns the channel's IAsyncResult for EndEnableWifiInfrastructure.
            return base.Channel.BeginEnableWifiInfrastructure(meterId, ssid, passphrase, watchdogAddress, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEnableWifiInfrastructure(System.IAsyncResult result) {
            base.Channel.EndEnableWifiInfrastructure(result);
        }
        
        /// <summary>
        /// Reads four values, indexes 0 to 3, matching the packing order in
        /// EnableWifiInfrastructureAsync. The ssid, passphrase and watchdogAddress are all strings,
        /// so a misordered array would pass the casts and send the wrong values.
        /// </summary>
        private System.IAsyncResult OnBeginEnableWifiInfrastructure(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            string ssid = ((string)(inValues[1]));
            string passphrase = ((string)(inValues[2]));
            string watchdogAddress = ((string)(inValues[3]));
            return this.BeginEnableWifiInfrastructure(meterId, ssid, passphrase, watchdogAddress, callback, asyncState);
        }
        
        /// <summary>
        /// Null results for a void operation; EndEnableWifiInfrastructure still has to run so that
        /// faults reach Error.
        /// </summary>
        private object[] OnEndEnableWifiInfrastructure(System.IAsyncResult result) {
            this.EndEnableWifiInfrastructure(result);
            return null;
        }
        
        /// <summary>
        /// Raises EnableWifiInfrastructureCompleted only when a handler is attached, with Error set
        /// if the call failed.
        /// </summary>
        private void OnEnableWifiInfrastructureCompleted(object state) {
            if ((this.EnableWifiInfrastructureCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.EnableWifiInfrastructureCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EnableWifiInfrastructureAsync(int meterId, string ssid, string passphrase, string watchdogAddress) {
            this.EnableWifiInfrastructureAsync(meterId, ssid, passphrase, watchdogAddress, null);
        }
        
        /// <summary>
        /// Packs meterId, ssid, passphrase and watchdogAddress in that order for
        /// OnBeginEnableWifiInfrastructure.
        /// </summary>
        public void EnableWifiInfrastructureAsync(int meterId, string ssid, string passphrase, string watchdogAddress, object userState) {
            if ((this.onBeginEnableWifiInfrastructureDelegate == null)) {
                this.onBeginEnableWifiInfrastructureDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginEnableWifiInfrastructure);
            }
            if ((this.onEndEnableWifiInfrastructureDelegate == null)) {
                this.onEndEnableWifiInfrastructureDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndEnableWifiInfrastructure);
            }
            if ((this.onEnableWifiInfrastructureCompletedDelegate == null)) {
                this.onEnableWifiInfrastructureCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableWifiInfrastructureCompleted);
            }
            base.InvokeAsync(this.onBeginEnableWifiInfrastructureDelegate, new object[] {
                        meterId,
                        ssid,
                        passphrase,
                        watchdogAddress}, this.onEndEnableWifiInfrastructureDelegate, this.onEnableWifiInfrastructureCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call; faults are thrown to the caller.
        /// </summary>
        public void DisableWifi(int meterId) {
            base.Channel.DisableWifi(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDisableWifi(int meterId, System.AsyncCallback callback, object asyncState) {
            // The IAsyncResult must be passed to EndDisableWifi to complete the call.
            return base.Channel.BeginDisableWifi(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDisableWifi(System.IAsyncResult result) {
            base.Channel.EndDisableWifi(result);
        }
        
        /// <summary>
        /// Reads a single index, matching the one-element array in DisableWifiAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDisableWifi(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginDisableWifi(meterId, callback, asyncState);
        }
        
        private object[] OnEndDisableWifi(System.IAsyncResult result) {
            this.EndDisableWifi(result);
            return null;
        }
        
        /// <summary>
        /// Raises DisableWifiCompleted only when a handler is attached.
        /// </summary>
        private void OnDisableWifiCompleted(object state) {
            if ((this.DisableWifiCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DisableWifiCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DisableWifiAsync(int meterId) {
            this.DisableWifiAsync(meterId, null);
        }
        
        /// <summary>
        /// Caches the three DisableWifi delegates on first use, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void DisableWifiAsync(int meterId, object userState) {
            if ((this.onBeginDisableWifiDelegate == null)) {
                this.onBeginDisableWifiDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDisableWifi);
            }
            if ((this.onEndDisableWifiDelegate == null)) {
                this.onEndDisableWifiDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDisableWifi);
            }
            if ((this.onDisableWifiCompletedDelegate == null)) {
                this.onDisableWifiCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDisableWifiCompleted);
            }
            base.InvokeAsync(this.onBeginDisableWifiDelegate, new object[] {
                        meterId}, this.onEndDisableWifiDelegate, this.onDisableWifiCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call that takes only the meter id.
        /// </summary>
        public void SetBillingCalibrationMode(int meterId) {
            base.Channel.SetBillingCalibrationMode(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetBillingCalibrationMode(int meterId, System.AsyncCallback callback, object asyncState) {
            // The IAsyncResult must go to EndSetBillingCalibrationMode to finish the call and
            // observe errors.
            return base.Channel.BeginSetBillingCalibrationMode(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetBillingCalibrationMode(System.IAsyncResult result) {
            base.Channel.EndSetBillingCalibrationMode(result);
        }
        
        /// <summary>
        /// Index 0 holds the boxed meterId packed in SetBillingCalibrationModeAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetBillingCalibrationMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginSetBillingCalibrationMode(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Null results, since the operation returns nothing; EndSetBillingCalibrationMode still
        /// has to run to finish the call and move any fault into Error.
        /// </summary>
        private object[] OnEndSetBillingCalibrationMode(System.IAsyncResult result) {
            this.EndSetBillingCalibrationMode(result);
            return null;
        }
        
        /// <summary>
        /// Final step of the SetBillingCalibrationModeAsync path, run on the captured context.
        /// </summary>
        private void OnSetBillingCalibrationModeCompleted(object state) {
            if ((this.SetBillingCalibrationModeCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetBillingCalibrationModeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SetBillingCalibrationModeAsync(int meterId) {
            this.SetBillingCalibrationModeAsync(meterId, null);
        }
        
        /// <summary>
        /// Follows the same caching and packing steps as the other Async methods, with a
        /// one-element array.
        /// </summary>
        public void SetBillingCalibrationModeAsync(int meterId, object userState) {
            if ((this.onBeginSetBillingCalibrationModeDelegate == null)) {
                this.onBeginSetBillingCalibrationModeDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginSetBillingCalibrationMode);
            }
            if ((this.onEndSetBillingCalibrationModeDelegate == null)) {
                this.onEndSetBillingCalibrationModeDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndSetBillingCalibrationMode);
            }
            if ((this.onSetBillingCalibrationModeCompletedDelegate == null)) {
                this.onSetBillingCalibrationModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetBillingCalibrationModeCompleted);
            }
            // The request may still be in flight when this method returns; completion is reported
            // only through SetBillingCalibrationModeCompleted.
            base.InvokeAsync(this.onBeginSetBillingCalibrationModeDelegate, new object[] {
                        meterId}, this.onEndSetBillingCalibrationModeDelegate, this.onSetBillingCalibrationModeCompletedDelegate, userState);
        }
    }
}
