/*
 * Exposes one WCF client's meter-maintenance operations in several calling styles: restarts,
 * instrument reset, opkg firmware package queries and commands, package cache deletion, network
 * info and miscellaneous settings. Each operation has a blocking call and a Begin/End pair, both
 * of which forward straight to the ClientBase channel. Many operations also have event-based Async
 * methods. These pack their arguments into an object array and hand three delegates to
 * ClientBase.InvokeAsync: an OnBegin adapter that unpacks the array and calls Begin, an OnEnd
 * adapter that calls End and wraps any return value, and an OnCompleted callback that raises the
 * matching Completed event. The delegates are cached in instance fields on first use.
 */
namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService {
        
        /// <summary>
        /// Finishes a call started by BeginGetConnectedMeterMeterPoints and returns the service's
        /// string-to-bool dictionary. The IAsyncResult must be the one that Begin call returned. A
        /// service fault or communication failure is thrown here rather than from Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<string, bool> EndGetConnectedMeterMeterPoints(System.IAsyncResult result) {
            return base.Channel.EndGetConnectedMeterMeterPoints(result);
        }
        
        /// <summary>
        /// Fits the BeginOperationDelegate signature that ClientBase.InvokeAsync expects.
        /// InvokeAsync hands back the object array built in GetConnectedMeterMeterPointsAsync, and
        /// this method turns it into a typed Begin call.
        /// </summary>
        private System.IAsyncResult OnBeginGetConnectedMeterMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxes slot 0. It only succeeds because the Async method puts the int meterId at
            // index 0; a value of any other type there would throw InvalidCastException.
            int meterId = ((int)(inValues[0]));
            return this.BeginGetConnectedMeterMeterPoints(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Runs once the channel signals completion. The one-element array it returns becomes
        /// InvokeAsyncCompletedEventArgs.Results. If EndGetConnectedMeterMeterPoints throws,
        /// InvokeAsync records the exception as the Error of the completion args instead of letting
        /// it escape.
        /// </summary>
        private object[] OnEndGetConnectedMeterMeterPoints(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, bool> retVal = this.EndGetConnectedMeterMeterPoints(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// ClientBase posts this callback through the synchronization context captured when
        /// InvokeAsync was called. A call started on the WPF UI thread therefore raises the event
        /// back on that thread. With no subscribers the result is simply dropped.
        /// </summary>
        private void OnGetConnectedMeterMeterPointsCompleted(object state) {
            if ((this.GetConnectedMeterMeterPointsCompleted != null)) {
                // The state argument is always the InvokeAsyncCompletedEventArgs that ClientBase
                // built, so this cast is the only unpacking needed.
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are passed through unchanged. When Error
                // is set, Results comes from a failed End call and should not be relied on by
                // handlers.
                this.GetConnectedMeterMeterPointsCompleted(this, new GetConnectedMeterMeterPointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null userState, so handlers cannot tell which of several
        /// overlapping calls a completion event belongs to.
        /// </summary>
        public void GetConnectedMeterMeterPointsAsync(int meterId) {
            this.GetConnectedMeterMeterPointsAsync(meterId, null);
        }
        
        /// <summary>
        /// Returns at once; the result arrives only through GetConnectedMeterMeterPointsCompleted.
        /// userState is handed back unchanged in the event args, so callers can use it to match
        /// completions to requests.
        /// </summary>
        public void GetConnectedMeterMeterPointsAsync(int meterId, object userState) {
            // The three delegates are created on the first call and stored in fields, so later
            // calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginGetConnectedMeterMeterPointsDelegate == null)) {
                this.onBeginGetConnectedMeterMeterPointsDelegate = new BeginOperationDelegate(this.OnBeginGetConnectedMeterMeterPoints);
            }
            if ((this.onEndGetConnectedMeterMeterPointsDelegate == null)) {
                this.onEndGetConnectedMeterMeterPointsDelegate = new EndOperationDelegate(this.OnEndGetConnectedMeterMeterPoints);
            }
            if ((this.onGetConnectedMeterMeterPointsCompletedDelegate == null)) {
                this.onGetConnectedMeterMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetConnectedMeterMeterPointsCompleted);
            }
            // InvokeAsync runs OnBegin with this array, then OnEnd when the channel completes,
            // then posts the completed callback. The array order must match the indexes that
            // OnBeginGetConnectedMeterMeterPoints reads.
            base.InvokeAsync(this.onBeginGetConnectedMeterMeterPointsDelegate, new object[] {
                        meterId}, this.onEndGetConnectedMeterMeterPointsDelegate, this.onGetConnectedMeterMeterPointsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the service replies or faults. Any failure surfaces as
        /// an exception from this call.
        /// </summary>
        public void RestartStorer(int meterId) {
            base.Channel.RestartStorer(meterId);
        }
        
        /// <summary>
        /// Raw asynchronous-pattern entry point, hidden from default IntelliSense listings by the
        /// EditorBrowsable attribute. The returned IAsyncResult must later be passed to
        /// EndRestartStorer, which reports any failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestartStorer(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestartStorer(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns nothing, but it is still the point where the outcome of the call is observed: a
        /// fault or communication error from the restart is thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestartStorer(System.IAsyncResult result) {
            base.Channel.EndRestartStorer(result);
        }
        
        private System.IAsyncResult OnBeginRestartStorer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginRestartStorer(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no return value, so null is returned and the completion args carry
        /// null Results.
        /// </summary>
        private object[] OnEndRestartStorer(System.IAsyncResult result) {
            this.EndRestartStorer(result);
            return null;
        }
        
        /// <summary>
        /// Uses the plain AsyncCompletedEventArgs because there is no result to expose. Handlers
        /// should check Error to learn whether the restart call failed.
        /// </summary>
        private void OnRestartStorerCompleted(object state) {
            if ((this.RestartStorerCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestartStorerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestartStorerAsync(int meterId) {
            this.RestartStorerAsync(meterId, null);
        }
        
        /// <summary>
        /// Follows the same lazy-delegate and InvokeAsync sequence as
        /// GetConnectedMeterMeterPointsAsync, with meterId as the only packed argument.
        /// </summary>
        public void RestartStorerAsync(int meterId, object userState) {
            if ((this.onBeginRestartStorerDelegate == null)) {
                this.onBeginRestartStorerDelegate = new BeginOperationDelegate(this.OnBeginRestartStorer);
            }
            if ((this.onEndRestartStorerDelegate == null)) {
                this.onEndRestartStorerDelegate = new EndOperationDelegate(this.OnEndRestartStorer);
            }
            if ((this.onRestartStorerCompletedDelegate == null)) {
                this.onRestartStorerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestartStorerCompleted);
            }
            base.InvokeAsync(this.onBeginRestartStorerDelegate, new object[] {
                        meterId}, this.onEndRestartStorerDelegate, this.onRestartStorerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous restart request keyed only by meterId. It blocks until the service
        /// acknowledges the request or throws.
        /// </summary>
        public void RestartMeterGateway(int meterId) {
            base.Channel.RestartMeterGateway(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestartMeterGateway(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestartMeterGateway(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestartMeterGateway(System.IAsyncResult result) {
            base.Channel.EndRestartMeterGateway(result);
        }
        
        /// <summary>
        /// Slot 0 holds the meterId boxed by RestartMeterGatewayAsync; the unboxing cast depends on
        /// that order.
        /// </summary>
        private System.IAsyncResult OnBeginRestartMeterGateway(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginRestartMeterGateway(meterId, callback, asyncState);
        }
        
        private object[] OnEndRestartMeterGateway(System.IAsyncResult result) {
            this.EndRestartMeterGateway(result);
            return null;
        }
        
        /// <summary>
        /// Raises RestartMeterGatewayCompleted on the captured context. Like the other void
        /// operations, it exposes only Error, Cancelled and UserState.
        /// </summary>
        private void OnRestartMeterGatewayCompleted(object state) {
            if ((this.RestartMeterGatewayCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestartMeterGatewayCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestartMeterGatewayAsync(int meterId) {
            this.RestartMeterGatewayAsync(meterId, null);
        }
        
        /// <summary>
        /// Lazily creates and caches this operation's three delegates, then starts the call.
        /// Completion is reported only through RestartMeterGatewayCompleted.
        /// </summary>
        public void RestartMeterGatewayAsync(int meterId, object userState) {
            if ((this.onBeginRestartMeterGatewayDelegate == null)) {
                this.onBeginRestartMeterGatewayDelegate = new BeginOperationDelegate(this.OnBeginRestartMeterGateway);
            }
            if ((this.onEndRestartMeterGatewayDelegate == null)) {
                this.onEndRestartMeterGatewayDelegate = new EndOperationDelegate(this.OnEndRestartMeterGateway);
            }
            if ((this.onRestartMeterGatewayCompletedDelegate == null)) {
                this.onRestartMeterGatewayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestartMeterGatewayCompleted);
            }
            base.InvokeAsync(this.onBeginRestartMeterGatewayDelegate, new object[] {
                        meterId}, this.onEndRestartMeterGatewayDelegate, this.onRestartMeterGatewayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Passes meterId and the isFacotryReset flag to the service unchanged. No local check is
        /// made on either value.
        /// </summary>
        public void ResetInstrument(int meterId, bool isFacotryReset) {
            base.Channel.ResetInstrument(meterId, isFacotryReset);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginResetInstrument(int meterId, bool isFacotryReset, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetInstrument(meterId, isFacotryReset, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndResetInstrument(System.IAsyncResult result) {
            base.Channel.EndResetInstrument(result);
        }
        
        /// <summary>
        /// Reads two slots in a fixed order. For example, ResetInstrumentAsync(7, true) packs {7,
        /// true}, so slot 0 unboxes to int 7 and slot 1 to bool true. Swapping the packing order
        /// would make both casts throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginResetInstrument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            bool isFacotryReset = ((bool)(inValues[1]));
            return this.BeginResetInstrument(meterId, isFacotryReset, callback, asyncState);
        }
        
        /// <summary>
        /// No return value to wrap. The End call still matters because it rethrows a reset failure,
        /// which InvokeAsync then moves into the completion Error.
        /// </summary>
        private object[] OnEndResetInstrument(System.IAsyncResult result) {
            this.EndResetInstrument(result);
            return null;
        }
        
        private void OnResetInstrumentCompleted(object state) {
            if ((this.ResetInstrumentCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.ResetInstrumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResetInstrumentAsync(int meterId, bool isFacotryReset) {
            this.ResetInstrumentAsync(meterId, isFacotryReset, null);
        }
        
        /// <summary>
        /// The two-argument overload forwards here with a null userState. Both arguments are boxed
        /// into the array in the order OnBeginResetInstrument expects.
        /// </summary>
        public void ResetInstrumentAsync(int meterId, bool isFacotryReset, object userState) {
            if ((this.onBeginResetInstrumentDelegate == null)) {
                this.onBeginResetInstrumentDelegate = new BeginOperationDelegate(this.OnBeginResetInstrument);
            }
            if ((this.onEndResetInstrumentDelegate == null)) {
                this.onEndResetInstrumentDelegate = new EndOperationDelegate(this.OnEndResetInstrument);
            }
            if ((this.onResetInstrumentCompletedDelegate == null)) {
                this.onResetInstrumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetInstrumentCompleted);
            }
            base.InvokeAsync(this.onBeginResetInstrumentDelegate, new object[] {
                        meterId,
                        isFacotryReset}, this.onEndResetInstrumentDelegate, this.onResetInstrumentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes a whole Meter data contract instead of a meterId, so the service receives whatever
        /// the caller has filled into that object.
        /// </summary>
        public void RestartInstrument(Osprey.Common.DataContracts.Meter meter) {
            base.Channel.RestartInstrument(meter);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestartInstrument(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestartInstrument(meter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRestartInstrument(System.IAsyncResult result) {
            base.Channel.EndRestartInstrument(result);
        }
        
        /// <summary>
        /// The Meter slot is a reference-type cast, so a null meter passed to
        /// RestartInstrumentAsync reaches BeginRestartInstrument as null instead of failing here.
        /// </summary>
        private System.IAsyncResult OnBeginRestartInstrument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            return this.BeginRestartInstrument(meter, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because RestartInstrument has no output. Failures thrown by
        /// EndRestartInstrument become the completion Error.
        /// </summary>
        private object[] OnEndRestartInstrument(System.IAsyncResult result) {
            this.EndRestartInstrument(result);
            return null;
        }
        
        private void OnRestartInstrumentCompleted(object state) {
            if ((this.RestartInstrumentCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestartInstrumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestartInstrumentAsync(Osprey.Common.DataContracts.Meter meter) {
            this.RestartInstrumentAsync(meter, null);
        }
        
        /// <summary>
        /// Same three-delegate pattern as the other Async methods; the array carries the Meter
        /// reference as its only element.
        /// </summary>
        public void RestartInstrumentAsync(Osprey.Common.DataContracts.Meter meter, object userState) {
            if ((this.onBeginRestartInstrumentDelegate == null)) {
                this.onBeginRestartInstrumentDelegate = new BeginOperationDelegate(this.OnBeginRestartInstrument);
            }
            if ((this.onEndRestartInstrumentDelegate == null)) {
                this.onEndRestartInstrumentDelegate = new EndOperationDelegate(this.OnEndRestartInstrument);
            }
            if ((this.onRestartInstrumentCompletedDelegate == null)) {
                this.onRestartInstrumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestartInstrumentCompleted);
            }
            base.InvokeAsync(this.onBeginRestartInstrumentDelegate, new object[] {
                        meter}, this.onEndRestartInstrumentDelegate, this.onRestartInstrumentCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the firmware file path and package password as plain parameters and returns the
        /// service's array of package version entries. The path is only forwarded; it is not
        /// checked locally.
        /// </summary>
        public Osprey.Common.DataContracts.OpkgPackageVersionInfo[] GetFirmwareFilePackages(string firmwareFilePath, string packagePassword) {
            return base.Channel.GetFirmwareFilePackages(firmwareFilePath, packagePassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetFirmwareFilePackages(string firmwareFilePath, string packagePassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFirmwareFilePackages(firmwareFilePath, packagePassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.OpkgPackageVersionInfo[] EndGetFirmwareFilePackages(System.IAsyncResult result) {
            return base.Channel.EndGetFirmwareFilePackages(result);
        }
        
        /// <summary>
        /// Both slots are string casts, so null path or password values pass through to
        /// BeginGetFirmwareFilePackages without error.
        /// </summary>
        private System.IAsyncResult OnBeginGetFirmwareFilePackages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string firmwareFilePath = ((string)(inValues[0]));
            string packagePassword = ((string)(inValues[1]));
            return this.BeginGetFirmwareFilePackages(firmwareFilePath, packagePassword, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the package array as the single element of Results.
        /// GetFirmwareFilePackagesCompletedEventArgs receives that array through e.Results in the
        /// completed callback.
        /// </summary>
        private object[] OnEndGetFirmwareFilePackages(System.IAsyncResult result) {
            Osprey.Common.DataContracts.OpkgPackageVersionInfo[] retVal = this.EndGetFirmwareFilePackages(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the context captured at InvokeAsync time. Results, Error, Cancelled and
        /// UserState are handed to the typed event args as they are.
        /// </summary>
        private void OnGetFirmwareFilePackagesCompleted(object state) {
            if ((this.GetFirmwareFilePackagesCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFirmwareFilePackagesCompleted(this, new GetFirmwareFilePackagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetFirmwareFilePackagesAsync(string firmwareFilePath, string packagePassword) {
            this.GetFirmwareFilePackagesAsync(firmwareFilePath, packagePassword, null);
        }
        
        /// <summary>
        /// Packs path then password. OnBeginGetFirmwareFilePackages reads index 0 as the path and
        /// index 1 as the password, so this order is the contract between the two.
        /// </summary>
        public void GetFirmwareFilePackagesAsync(string firmwareFilePath, string packagePassword, object userState) {
            if ((this.onBeginGetFirmwareFilePackagesDelegate == null)) {
                this.onBeginGetFirmwareFilePackagesDelegate = new BeginOperationDelegate(this.OnBeginGetFirmwareFilePackages);
            }
            if ((this.onEndGetFirmwareFilePackagesDelegate == null)) {
                this.onEndGetFirmwareFilePackagesDelegate = new EndOperationDelegate(this.OnEndGetFirmwareFilePackages);
            }
            if ((this.onGetFirmwareFilePackagesCompletedDelegate == null)) {
                this.onGetFirmwareFilePackagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFirmwareFilePackagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetFirmwareFilePackagesDelegate, new object[] {
                        firmwareFilePath,
                        packagePassword}, this.onEndGetFirmwareFilePackagesDelegate, this.onGetFirmwareFilePackagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards all six arguments in their declared order: the service client id, meterId,
        /// update file, command, arguments and package password. Nothing is interpreted or
        /// validated on the client side.
        /// </summary>
        public void PerformOpkgCommand(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword) {
            base.Channel.PerformOpkgCommand(serviceClientId, meterId, updateFile, command, arguments, packagePassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPerformOpkgCommand(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPerformOpkgCommand(serviceClientId, meterId, updateFile, command, arguments, packagePassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPerformOpkgCommand(System.IAsyncResult result) {
            base.Channel.EndPerformOpkgCommand(result);
        }
        
        /// <summary>
        /// Unpacks six slots. Only slot 1 is an int, so the packing in PerformOpkgCommandAsync must
        /// keep meterId second; a swap with a string slot would throw InvalidCastException when
        /// this delegate runs.
        /// </summary>
        private System.IAsyncResult OnBeginPerformOpkgCommand(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            int meterId = ((int)(inValues[1]));
            string updateFile = ((string)(inValues[2]));
            string command = ((string)(inValues[3]));
            string arguments = ((string)(inValues[4]));
            string packagePassword = ((string)(inValues[5]));
            return this.BeginPerformOpkgCommand(serviceClientId, meterId, updateFile, command, arguments, packagePassword, callback, asyncState);
        }
        
        /// <summary>
        /// A void operation, so null Results. A failure of the opkg command surfaces through
        /// EndPerformOpkgCommand and then as the completion Error.
        /// </summary>
        private object[] OnEndPerformOpkgCommand(System.IAsyncResult result) {
            this.EndPerformOpkgCommand(result);
            return null;
        }
        
        private void OnPerformOpkgCommandCompleted(object state) {
            if ((this.PerformOpkgCommandCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.PerformOpkgCommandCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PerformOpkgCommandAsync(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword) {
            this.PerformOpkgCommandAsync(serviceClientId, meterId, updateFile, command, arguments, packagePassword, null);
        }
        
        /// <summary>
        /// Builds a six-element array whose positions mirror the parameter list. Adding or
        /// reordering parameters means updating this array and the indexes in
        /// OnBeginPerformOpkgCommand together.
        /// </summary>
        public void PerformOpkgCommandAsync(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword, object userState) {
            if ((this.onBeginPerformOpkgCommandDelegate == null)) {
                this.onBeginPerformOpkgCommandDelegate = new BeginOperationDelegate(this.OnBeginPerformOpkgCommand);
            }
            if ((this.onEndPerformOpkgCommandDelegate == null)) {
                this.onEndPerformOpkgCommandDelegate = new EndOperationDelegate(this.OnEndPerformOpkgCommand);
            }
            if ((this.onPerformOpkgCommandCompletedDelegate == null)) {
                this.onPerformOpkgCommandCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPerformOpkgCommandCompleted);
            }
            base.InvokeAsync(this.onBeginPerformOpkgCommandDelegate, new object[] {
                        serviceClientId,
                        meterId,
                        updateFile,
                        command,
                        arguments,
                        packagePassword}, this.onEndPerformOpkgCommandDelegate, this.onPerformOpkgCommandCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the package version array the service reports for the given meterId. It has the
        /// same element type as GetFirmwareFilePackages, but is keyed by meter instead of by file.
        /// </summary>
        public Osprey.Common.DataContracts.OpkgPackageVersionInfo[] GetOpkgPackageVersions(int meterId) {
            return base.Channel.GetOpkgPackageVersions(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOpkgPackageVersions(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOpkgPackageVersions(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.OpkgPackageVersionInfo[] EndGetOpkgPackageVersions(System.IAsyncResult result) {
            return base.Channel.EndGetOpkgPackageVersions(result);
        }
        
        private System.IAsyncResult OnBeginGetOpkgPackageVersions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginGetOpkgPackageVersions(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// The single-element array becomes Results for GetOpkgPackageVersionsCompletedEventArgs.
        /// An exception from End leaves Error set instead.
        /// </summary>
        private object[] OnEndGetOpkgPackageVersions(System.IAsyncResult result) {
            Osprey.Common.DataContracts.OpkgPackageVersionInfo[] retVal = this.EndGetOpkgPackageVersions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetOpkgPackageVersionsCompleted(object state) {
            if ((this.GetOpkgPackageVersionsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOpkgPackageVersionsCompleted(this, new GetOpkgPackageVersionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOpkgPackageVersionsAsync(int meterId) {
            this.GetOpkgPackageVersionsAsync(meterId, null);
        }
        
        /// <summary>
        /// Lazily creates and caches the three delegates, then starts the call through InvokeAsync;
        /// the version array arrives in GetOpkgPackageVersionsCompleted.
        /// </summary>
        public void GetOpkgPackageVersionsAsync(int meterId, object userState) {
            if ((this.onBeginGetOpkgPackageVersionsDelegate == null)) {
                this.onBeginGetOpkgPackageVersionsDelegate = new BeginOperationDelegate(this.OnBeginGetOpkgPackageVersions);
            }
            if ((this.onEndGetOpkgPackageVersionsDelegate == null)) {
                this.onEndGetOpkgPackageVersionsDelegate = new EndOperationDelegate(this.OnEndGetOpkgPackageVersions);
            }
            if ((this.onGetOpkgPackageVersionsCompletedDelegate == null)) {
                this.onGetOpkgPackageVersionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOpkgPackageVersionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetOpkgPackageVersionsDelegate, new object[] {
                        meterId}, this.onEndGetOpkgPackageVersionsDelegate, this.onGetOpkgPackageVersionsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous cache deletion for one meterId. It blocks until the service acknowledges the
        /// request or throws.
        /// </summary>
        public void DeleteOpkgPackageCache(int meterId) {
            base.Channel.DeleteOpkgPackageCache(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteOpkgPackageCache(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteOpkgPackageCache(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteOpkgPackageCache(System.IAsyncResult result) {
            base.Channel.EndDeleteOpkgPackageCache(result);
        }
        
        private System.IAsyncResult OnBeginDeleteOpkgPackageCache(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginDeleteOpkgPackageCache(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// No result to wrap; a deletion failure is rethrown by EndDeleteOpkgPackageCache and
        /// captured as the completion Error.
        /// </summary>
        private object[] OnEndDeleteOpkgPackageCache(System.IAsyncResult result) {
            this.EndDeleteOpkgPackageCache(result);
            return null;
        }
        
        private void OnDeleteOpkgPackageCacheCompleted(object state) {
            if ((this.DeleteOpkgPackageCacheCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteOpkgPackageCacheCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteOpkgPackageCacheAsync(int meterId) {
            this.DeleteOpkgPackageCacheAsync(meterId, null);
        }
        
        /// <summary>
        /// Same Async pattern with meterId as the only argument. Handlers tell requests apart by
        /// userState.
        /// </summary>
        public void DeleteOpkgPackageCacheAsync(int meterId, object userState) {
            if ((this.onBeginDeleteOpkgPackageCacheDelegate == null)) {
                this.onBeginDeleteOpkgPackageCacheDelegate = new BeginOperationDelegate(this.OnBeginDeleteOpkgPackageCache);
            }
            if ((this.onEndDeleteOpkgPackageCacheDelegate == null)) {
                this.onEndDeleteOpkgPackageCacheDelegate = new EndOperationDelegate(this.OnEndDeleteOpkgPackageCache);
            }
            if ((this.onDeleteOpkgPackageCacheCompletedDelegate == null)) {
                this.onDeleteOpkgPackageCacheCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteOpkgPackageCacheCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteOpkgPackageCacheDelegate, new object[] {
                        meterId}, this.onEndDeleteOpkgPackageCacheDelegate, this.onDeleteOpkgPackageCacheCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the NetworkInfo data contract the service sends for meterId, deserialized into a
        /// client-side object.
        /// </summary>
        public Osprey.Common.DataContracts.NetworkInfo GetNetworkInfo(int meterId) {
            return base.Channel.GetNetworkInfo(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNetworkInfo(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNetworkInfo(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.NetworkInfo EndGetNetworkInfo(System.IAsyncResult result) {
            return base.Channel.EndGetNetworkInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetNetworkInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return this.BeginGetNetworkInfo(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the NetworkInfo reply as the only element of Results, which
        /// GetNetworkInfoCompletedEventArgs then receives.
        /// </summary>
        private object[] OnEndGetNetworkInfo(System.IAsyncResult result) {
            Osprey.Common.DataContracts.NetworkInfo retVal = this.EndGetNetworkInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNetworkInfoCompleted(object state) {
            if ((this.GetNetworkInfoCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNetworkInfoCompleted(this, new GetNetworkInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNetworkInfoAsync(int meterId) {
            this.GetNetworkInfoAsync(meterId, null);
        }
        
        public void GetNetworkInfoAsync(int meterId, object userState) {
            if ((this.onBeginGetNetworkInfoDelegate == null)) {
                this.onBeginGetNetworkInfoDelegate = new BeginOperationDelegate(this.OnBeginGetNetworkInfo);
            }
            if ((this.onEndGetNetworkInfoDelegate == null)) {
                this.onEndGetNetworkInfoDelegate = new EndOperationDelegate(this.OnEndGetNetworkInfo);
            }
            if ((this.onGetNetworkInfoCompletedDelegate == null)) {
                this.onGetNetworkInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetNetworkInfoDelegate, new object[] {
                        meterId}, this.onEndGetNetworkInfoDelegate, this.onGetNetworkInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the caller's NetworkInfo for meterId to the service. It is the write counterpart
        /// of GetNetworkInfo, using the same data contract type.
        /// </summary>
        public void SetNetworkInfo(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo) {
            base.Channel.SetNetworkInfo(meterId, networkInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkInfo(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNetworkInfo(meterId, networkInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetNetworkInfo(System.IAsyncResult result) {
            base.Channel.EndSetNetworkInfo(result);
        }
        
        /// <summary>
        /// Slot 0 is unboxed to int and slot 1 cast to NetworkInfo. A null networkInfo passes this
        /// cast and reaches BeginSetNetworkInfo as null.
        /// </summary>
        private System.IAsyncResult OnBeginSetNetworkInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            Osprey.Common.DataContracts.NetworkInfo networkInfo = ((Osprey.Common.DataContracts.NetworkInfo)(inValues[1]));
            return this.BeginSetNetworkInfo(meterId, networkInfo, callback, asyncState);
        }
        
        private object[] OnEndSetNetworkInfo(System.IAsyncResult result) {
            this.EndSetNetworkInfo(result);
            return null;
        }
        
        private void OnSetNetworkInfoCompleted(object state) {
            if ((this.SetNetworkInfoCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetNetworkInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNetworkInfoAsync(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo) {
            this.SetNetworkInfoAsync(meterId, networkInfo, null);
        }
        
        /// <summary>
        /// Packs meterId then networkInfo, matching the indexes OnBeginSetNetworkInfo reads.
        /// Completion is reported through SetNetworkInfoCompleted with only Error, Cancelled and
        /// UserState.
        /// </summary>
        public void SetNetworkInfoAsync(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo, object userState) {
            if ((this.onBeginSetNetworkInfoDelegate == null)) {
                this.onBeginSetNetworkInfoDelegate = new BeginOperationDelegate(this.OnBeginSetNetworkInfo);
            }
            if ((this.onEndSetNetworkInfoDelegate == null)) {
                this.onEndSetNetworkInfoDelegate = new EndOperationDelegate(this.OnEndSetNetworkInfo);
            }
            if ((this.onSetNetworkInfoCompletedDelegate == null)) {
                this.onSetNetworkInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkInfoCompleted);
            }
            base.InvokeAsync(this.onBeginSetNetworkInfoDelegate, new object[] {
                        meterId,
                        networkInfo}, this.onEndSetNetworkInfoDelegate, this.onSetNetworkInfoCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the MiscellaneousSettings data contract for one meterId. Faults surface
        /// as exceptions from this call.
        /// </summary>
        public Osprey.Common.DataContracts.MiscellaneousSettings GetMiscellaneousSettings(int meterId) {
            return base.Channel.GetMiscellaneousSettings(meterId);
        }
        
        /// <summary>
        /// Starts the settings read without blocking. The returned IAsyncResult must be passed to
        /// the matching End method to get the settings or the fault.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMiscellaneousSettings(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMiscellaneousSettings(meterId, callback, asyncState);
        }
    }
}
