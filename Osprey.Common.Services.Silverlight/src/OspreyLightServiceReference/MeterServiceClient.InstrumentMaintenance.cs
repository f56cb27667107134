/*
 * Runs a set of meter maintenance operations against the remote MeterService without blocking the
 * caller: telnet enabling, storer, gateway and instrument restarts, instrument resets, opkg
 * package queries and commands, cache deletion, and network info. Calls follow one chain: a public
 * XxxAsync method packs its arguments into an object array and hands three cached delegates to
 * ClientBase.InvokeAsync. The OnBegin delegate unpacks the array and calls the explicit
 * MeterService Begin method, which forwards to the channel. When the reply arrives, OnEnd collects
 * any return value into an array, and the completion callback raises the matching Completed event.
 * Operations without a return value give null from OnEnd and report through plain
 * AsyncCompletedEventArgs, while the others wrap their value in a one-element array for typed
 * event args.
 */
namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService {
        /// <summary>
        /// Completion step for EnableTelnet, reached through the SendOrPostCallback that
        /// EnableTelnetAsync passes to InvokeAsync. If nothing has subscribed to
        /// EnableTelnetCompleted, the outcome, including any error, is dropped without notice.
        /// </summary>
        private void OnEnableTelnetCompleted(object state) {
            if ((this.EnableTelnetCompleted != null)) {
                // The cast holds because InvokeAsync hands this callback the
                // InvokeAsyncCompletedEventArgs it built from the finished call. Any exception
                // thrown by the End step arrives here in e.Error instead of being thrown to the
                // caller.
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Results are not passed on because this operation returns nothing, so subscribers
                // get only the error, the cancellation flag and their own user state.
                this.EnableTelnetCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so a subscriber running several EnableTelnet calls at once
        /// cannot tell their completions apart by e.UserState.
        /// </summary>
        public void EnableTelnetAsync(int meterId) {
            this.EnableTelnetAsync(meterId, null);
        }
        
        /// <summary>
        /// Returns as soon as the call is queued. The result comes later through
        /// EnableTelnetCompleted, carrying the userState given here.
        /// </summary>
        public void EnableTelnetAsync(int meterId, object userState) {
            // Each of the three delegates is built on the first call only and then kept in its
            // field, so later calls reuse the same instances instead of allocating new ones.
            if ((this.onBeginEnableTelnetDelegate == null)) {
                this.onBeginEnableTelnetDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginEnableTelnet);
            }
            if ((this.onEndEnableTelnetDelegate == null)) {
                this.onEndEnableTelnetDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndEnableTelnet);
            }
            if ((this.onEnableTelnetCompletedDelegate == null)) {
                this.onEnableTelnetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableTelnetCompleted);
            }
            // The order of the values in this array is the contract with OnBeginEnableTelnet,
            // which reads them back by index.
            base.InvokeAsync(this.onBeginEnableTelnetDelegate, new object[] {
                        meterId}, this.onEndEnableTelnetDelegate, this.onEnableTelnetCompletedDelegate, userState);
        }
        
        /// <summary>
        /// An explicit interface implementation, so it can only be called through a MeterService
        /// reference. The EditorBrowsable Advanced setting keeps it out of the default member lists
        /// that callers see.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginGetConnectedMeterMeterPoints(int meterId, System.AsyncCallback callback, object asyncState) {
            // Forwards straight to the channel proxy. The channel invokes the callback when the
            // reply, or a failure, comes back.
            return base.Channel.BeginGetConnectedMeterMeterPoints(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, bool> MeterService.EndGetConnectedMeterMeterPoints(System.IAsyncResult result) {
            // When called through InvokeAsync, an exception from the channel's End is caught there
            // and surfaces as e.Error in the completion event.
            return base.Channel.EndGetConnectedMeterMeterPoints(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync with the array built in GetConnectedMeterMeterPointsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetConnectedMeterMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxes the stored int. For GetConnectedMeterMeterPointsAsync(42), inValues is { 42
            // } and meterId becomes 42. Any value other than a boxed int at index 0 would make
            // this cast throw an InvalidCastException.
            int meterId = ((int)(inValues[0]));
            // The cast to MeterService is required because BeginGetConnectedMeterMeterPoints is
            // implemented explicitly and cannot be reached through this alone.
            return ((MeterService)(this)).BeginGetConnectedMeterMeterPoints(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Turns the typed reply into the object array that InvokeAsync stores as e.Results.
        /// </summary>
        private object[] OnEndGetConnectedMeterMeterPoints(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, bool> retVal = ((MeterService)(this)).EndGetConnectedMeterMeterPoints(result);
            // A one-element array, so the dictionary sits at Results[0]. A null reply from the
            // channel still yields an array of length one.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Unlike the void operations, this one hands the whole Results array to its typed event
        /// args, which take the place of plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnGetConnectedMeterMeterPointsCompleted(object state) {
            if ((this.GetConnectedMeterMeterPointsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetConnectedMeterMeterPointsCompleted(this, new GetConnectedMeterMeterPointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as the two-argument overload, with a null userState.
        /// </summary>
        public void GetConnectedMeterMeterPointsAsync(int meterId) {
            this.GetConnectedMeterMeterPointsAsync(meterId, null);
        }
        
        /// <summary>
        /// Follows the same lazy delegate caching and queuing as EnableTelnetAsync, with this
        /// operation's own three delegate fields.
        /// </summary>
        public void GetConnectedMeterMeterPointsAsync(int meterId, object userState) {
            if ((this.onBeginGetConnectedMeterMeterPointsDelegate == null)) {
                this.onBeginGetConnectedMeterMeterPointsDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginGetConnectedMeterMeterPoints);
            }
            if ((this.onEndGetConnectedMeterMeterPointsDelegate == null)) {
                this.onEndGetConnectedMeterMeterPointsDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndGetConnectedMeterMeterPoints);
            }
            if ((this.onGetConnectedMeterMeterPointsCompletedDelegate == null)) {
                this.onGetConnectedMeterMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetConnectedMeterMeterPointsCompleted);
            }
            // meterId is boxed into the array here and unboxed again in
            // OnBeginGetConnectedMeterMeterPoints.
            base.InvokeAsync(this.onBeginGetConnectedMeterMeterPointsDelegate, new object[] {
                        meterId}, this.onEndGetConnectedMeterMeterPointsDelegate, this.onGetConnectedMeterMeterPointsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginRestartStorer(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestartStorer(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndRestartStorer(System.IAsyncResult result) {
            base.Channel.EndRestartStorer(result);
        }
        
        /// <summary>
        /// Reads meterId from index 0, the only entry RestartStorerAsync places in the array.
        /// </summary>
        private System.IAsyncResult OnBeginRestartStorer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterService)(this)).BeginRestartStorer(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Calls End for its side effects only: finishing the exchange and throwing on failure.
        /// </summary>
        private object[] OnEndRestartStorer(System.IAsyncResult result) {
            ((MeterService)(this)).EndRestartStorer(result);
            // Null is the value InvokeAsync then records as e.Results, which
            // OnRestartStorerCompleted never reads.
            return null;
        }
        
        /// <summary>
        /// Reports only error, cancellation and user state, because the operation has no result.
        /// </summary>
        private void OnRestartStorerCompleted(object state) {
            if ((this.RestartStorerCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestartStorerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void RestartStorerAsync(int meterId) {
            this.RestartStorerAsync(meterId, null);
        }
        
        /// <summary>
        /// Creates its delegates on first use and then queues the call, as the other Async methods
        /// do.
        /// </summary>
        public void RestartStorerAsync(int meterId, object userState) {
            if ((this.onBeginRestartStorerDelegate == null)) {
                this.onBeginRestartStorerDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginRestartStorer);
            }
            if ((this.onEndRestartStorerDelegate == null)) {
                this.onEndRestartStorerDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndRestartStorer);
            }
            if ((this.onRestartStorerCompletedDelegate == null)) {
                this.onRestartStorerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestartStorerCompleted);
            }
            // The single-element array must line up with the index that OnBeginRestartStorer
            // reads.
            base.InvokeAsync(this.onBeginRestartStorerDelegate, new object[] {
                        meterId}, this.onEndRestartStorerDelegate, this.onRestartStorerCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginRestartMeterGateway(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestartMeterGateway(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndRestartMeterGateway(System.IAsyncResult result) {
            base.Channel.EndRestartMeterGateway(result);
        }
        
        /// <summary>
        /// Unpacks meterId from index 0 of the array built by RestartMeterGatewayAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRestartMeterGateway(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterService)(this)).BeginRestartMeterGateway(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// There is no value to return, so the result array is null.
        /// </summary>
        private object[] OnEndRestartMeterGateway(System.IAsyncResult result) {
            ((MeterService)(this)).EndRestartMeterGateway(result);
            return null;
        }
        
        /// <summary>
        /// If RestartMeterGatewayCompleted has no subscriber, both success and failure go
        /// unreported.
        /// </summary>
        private void OnRestartMeterGatewayCompleted(object state) {
            if ((this.RestartMeterGatewayCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestartMeterGatewayCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void RestartMeterGatewayAsync(int meterId) {
            this.RestartMeterGatewayAsync(meterId, null);
        }
        
        /// <summary>
        /// Shares its shape with the other single-meterId operations. Only the delegate fields and
        /// target methods differ.
        /// </summary>
        public void RestartMeterGatewayAsync(int meterId, object userState) {
            if ((this.onBeginRestartMeterGatewayDelegate == null)) {
                this.onBeginRestartMeterGatewayDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginRestartMeterGateway);
            }
            if ((this.onEndRestartMeterGatewayDelegate == null)) {
                this.onEndRestartMeterGatewayDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndRestartMeterGateway);
            }
            if ((this.onRestartMeterGatewayCompletedDelegate == null)) {
                this.onRestartMeterGatewayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestartMeterGatewayCompleted);
            }
            base.InvokeAsync(this.onBeginRestartMeterGatewayDelegate, new object[] {
                        meterId}, this.onEndRestartMeterGatewayDelegate, this.onRestartMeterGatewayCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginResetInstrument(int meterId, bool isFacotryReset, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetInstrument(meterId, isFacotryReset, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndResetInstrument(System.IAsyncResult result) {
            base.Channel.EndResetInstrument(result);
        }
        
        /// <summary>
        /// Reads two values by position. ResetInstrumentAsync(5, true) yields inValues { 5, true },
        /// so meterId becomes 5 and isFacotryReset becomes true.
        /// </summary>
        private System.IAsyncResult OnBeginResetInstrument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // Unboxes index 1 as bool. If the two array entries were swapped, both casts would
            // throw, because a boxed bool cannot be unboxed as int.
            bool isFacotryReset = ((bool)(inValues[1]));
            return ((MeterService)(this)).BeginResetInstrument(meterId, isFacotryReset, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null, since the reset produces no result.
        /// </summary>
        private object[] OnEndResetInstrument(System.IAsyncResult result) {
            ((MeterService)(this)).EndResetInstrument(result);
            return null;
        }
        
        /// <summary>
        /// Raises ResetInstrumentCompleted with plain AsyncCompletedEventArgs. The isFacotryReset
        /// value is not echoed back, so callers who need it must carry it in userState.
        /// </summary>
        private void OnResetInstrumentCompleted(object state) {
            if ((this.ResetInstrumentCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.ResetInstrumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState. Both reset flags go through the same path.
        /// </summary>
        public void ResetInstrumentAsync(int meterId, bool isFacotryReset) {
            this.ResetInstrumentAsync(meterId, isFacotryReset, null);
        }
        
        /// <summary>
        /// Caches the three ResetInstrument delegates on first use, then queues the call.
        /// </summary>
        public void ResetInstrumentAsync(int meterId, bool isFacotryReset, object userState) {
            if ((this.onBeginResetInstrumentDelegate == null)) {
                this.onBeginResetInstrumentDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginResetInstrument);
            }
            if ((this.onEndResetInstrumentDelegate == null)) {
                this.onEndResetInstrumentDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndResetInstrument);
            }
            if ((this.onResetInstrumentCompletedDelegate == null)) {
                this.onResetInstrumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetInstrumentCompleted);
            }
            // Array order must stay meterId then isFacotryReset to match the index reads in
            // OnBeginResetInstrument.
            base.InvokeAsync(this.onBeginResetInstrumentDelegate, new object[] {
                        meterId,
                        isFacotryReset}, this.onEndResetInstrumentDelegate, this.onResetInstrumentCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginRestartInstrument(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestartInstrument(meter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndRestartInstrument(System.IAsyncResult result) {
            base.Channel.EndRestartInstrument(result);
        }
        
        /// <summary>
        /// Unpacks the Meter reference placed in the array by RestartInstrumentAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRestartInstrument(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A reference cast, so a null meter passed to RestartInstrumentAsync gets through this
            // line as null and is handed on to the channel.
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            return ((MeterService)(this)).BeginRestartInstrument(meter, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because there is no result to carry.
        /// </summary>
        private object[] OnEndRestartInstrument(System.IAsyncResult result) {
            ((MeterService)(this)).EndRestartInstrument(result);
            return null;
        }
        
        /// <summary>
        /// Reports the restart outcome without results, like the other void operations.
        /// </summary>
        private void OnRestartInstrumentCompleted(object state) {
            if ((this.RestartInstrumentCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.RestartInstrumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void RestartInstrumentAsync(Osprey.Common.DataContracts.Meter meter) {
            this.RestartInstrumentAsync(meter, null);
        }
        
        /// <summary>
        /// Queues the restart with the Meter object as the single array entry.
        /// </summary>
        public void RestartInstrumentAsync(Osprey.Common.DataContracts.Meter meter, object userState) {
            if ((this.onBeginRestartInstrumentDelegate == null)) {
                this.onBeginRestartInstrumentDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginRestartInstrument);
            }
            if ((this.onEndRestartInstrumentDelegate == null)) {
                this.onEndRestartInstrumentDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndRestartInstrument);
            }
            if ((this.onRestartInstrumentCompletedDelegate == null)) {
                this.onRestartInstrumentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestartInstrumentCompleted);
            }
            base.InvokeAsync(this.onBeginRestartInstrumentDelegate, new object[] {
                        meter}, this.onEndRestartInstrumentDelegate, this.onRestartInstrumentCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginGetFirmwareFilePackages(string firmwareFilePath, string packagePassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetFirmwareFilePackages(firmwareFilePath, packagePassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo> MeterService.EndGetFirmwareFilePackages(System.IAsyncResult result) {
            return base.Channel.EndGetFirmwareFilePackages(result);
        }
        
        /// <summary>
        /// Reads firmwareFilePath from index 0 and packagePassword from index 1.
        /// </summary>
        private System.IAsyncResult OnBeginGetFirmwareFilePackages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string firmwareFilePath = ((string)(inValues[0]));
            // Both entries are strings, so swapping them in GetFirmwareFilePackagesAsync would
            // throw nothing and would silently send each value as the other parameter.
            string packagePassword = ((string)(inValues[1]));
            return ((MeterService)(this)).BeginGetFirmwareFilePackages(firmwareFilePath, packagePassword, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned list as Results[0] for GetFirmwareFilePackagesCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetFirmwareFilePackages(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo> retVal = ((MeterService)(this)).EndGetFirmwareFilePackages(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Hands e.Results to the typed event args together with error, cancellation and user
        /// state.
        /// </summary>
        private void OnGetFirmwareFilePackagesCompleted(object state) {
            if ((this.GetFirmwareFilePackagesCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetFirmwareFilePackagesCompleted(this, new GetFirmwareFilePackagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void GetFirmwareFilePackagesAsync(string firmwareFilePath, string packagePassword) {
            this.GetFirmwareFilePackagesAsync(firmwareFilePath, packagePassword, null);
        }
        
        /// <summary>
        /// Caches the three GetFirmwareFilePackages delegates on first use, then queues the call.
        /// </summary>
        public void GetFirmwareFilePackagesAsync(string firmwareFilePath, string packagePassword, object userState) {
            if ((this.onBeginGetFirmwareFilePackagesDelegate == null)) {
                this.onBeginGetFirmwareFilePackagesDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginGetFirmwareFilePackages);
            }
            if ((this.onEndGetFirmwareFilePackagesDelegate == null)) {
                this.onEndGetFirmwareFilePackagesDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndGetFirmwareFilePackages);
            }
            if ((this.onGetFirmwareFilePackagesCompletedDelegate == null)) {
                this.onGetFirmwareFilePackagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetFirmwareFilePackagesCompleted);
            }
            // The order of path then password here is what OnBeginGetFirmwareFilePackages expects.
            base.InvokeAsync(this.onBeginGetFirmwareFilePackagesDelegate, new object[] {
                        firmwareFilePath,
                        packagePassword}, this.onEndGetFirmwareFilePackagesDelegate, this.onGetFirmwareFilePackagesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginPerformOpkgCommand(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPerformOpkgCommand(serviceClientId, meterId, updateFile, command, arguments, packagePassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndPerformOpkgCommand(System.IAsyncResult result) {
            base.Channel.EndPerformOpkgCommand(result);
        }
        
        /// <summary>
        /// Unpacks six values by position. PerformOpkgCommandAsync("c1", 7, "f", "cmd", "args",
        /// "pw") yields indexes 0 to 5 holding those values in that order, so meterId is read from
        /// index 1 as 7.
        /// </summary>
        private System.IAsyncResult OnBeginPerformOpkgCommand(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            // The one non-string entry. If the array order shifted, this unboxing would throw, but
            // swaps among the five strings would pass without any error.
            int meterId = ((int)(inValues[1]));
            string updateFile = ((string)(inValues[2]));
            string command = ((string)(inValues[3]));
            string arguments = ((string)(inValues[4]));
            string packagePassword = ((string)(inValues[5]));
            return ((MeterService)(this)).BeginPerformOpkgCommand(serviceClientId, meterId, updateFile, command, arguments, packagePassword, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the command gives no result.
        /// </summary>
        private object[] OnEndPerformOpkgCommand(System.IAsyncResult result) {
            ((MeterService)(this)).EndPerformOpkgCommand(result);
            return null;
        }
        
        /// <summary>
        /// Raises PerformOpkgCommandCompleted without results. Subscribers learn only whether the
        /// call failed or was cancelled.
        /// </summary>
        private void OnPerformOpkgCommandCompleted(object state) {
            if ((this.PerformOpkgCommandCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.PerformOpkgCommandCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the seven-argument overload.
        /// </summary>
        public void PerformOpkgCommandAsync(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword) {
            this.PerformOpkgCommandAsync(serviceClientId, meterId, updateFile, command, arguments, packagePassword, null);
        }
        
        /// <summary>
        /// Caches the three PerformOpkgCommand delegates on first use, then queues the call.
        /// </summary>
        public void PerformOpkgCommandAsync(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword, object userState) {
            if ((this.onBeginPerformOpkgCommandDelegate == null)) {
                this.onBeginPerformOpkgCommandDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginPerformOpkgCommand);
            }
            if ((this.onEndPerformOpkgCommandDelegate == null)) {
                this.onEndPerformOpkgCommandDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndPerformOpkgCommand);
            }
            if ((this.onPerformOpkgCommandCompletedDelegate == null)) {
                this.onPerformOpkgCommandCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPerformOpkgCommandCompleted);
            }
            // The six entries must keep this order to match the index reads in
            // OnBeginPerformOpkgCommand.
            base.InvokeAsync(this.onBeginPerformOpkgCommandDelegate, new object[] {
                        serviceClientId,
                        meterId,
                        updateFile,
                        command,
                        arguments,
                        packagePassword}, this.onEndPerformOpkgCommandDelegate, this.onPerformOpkgCommandCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginGetOpkgPackageVersions(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOpkgPackageVersions(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo> MeterService.EndGetOpkgPackageVersions(System.IAsyncResult result) {
            return base.Channel.EndGetOpkgPackageVersions(result);
        }
        
        /// <summary>
        /// Unpacks meterId from the single-entry array.
        /// </summary>
        private System.IAsyncResult OnBeginGetOpkgPackageVersions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterService)(this)).BeginGetOpkgPackageVersions(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the version list as Results[0].
        /// </summary>
        private object[] OnEndGetOpkgPackageVersions(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo> retVal = ((MeterService)(this)).EndGetOpkgPackageVersions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Uses GetOpkgPackageVersionsCompletedEventArgs, not the firmware-file event args, even
        /// though the list type is the same.
        /// </summary>
        private void OnGetOpkgPackageVersionsCompleted(object state) {
            if ((this.GetOpkgPackageVersionsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOpkgPackageVersionsCompleted(this, new GetOpkgPackageVersionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void GetOpkgPackageVersionsAsync(int meterId) {
            this.GetOpkgPackageVersionsAsync(meterId, null);
        }
        
        /// <summary>
        /// Caches the three GetOpkgPackageVersions delegates on first use, then queues the call.
        /// </summary>
        public void GetOpkgPackageVersionsAsync(int meterId, object userState) {
            if ((this.onBeginGetOpkgPackageVersionsDelegate == null)) {
                this.onBeginGetOpkgPackageVersionsDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginGetOpkgPackageVersions);
            }
            if ((this.onEndGetOpkgPackageVersionsDelegate == null)) {
                this.onEndGetOpkgPackageVersionsDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndGetOpkgPackageVersions);
            }
            if ((this.onGetOpkgPackageVersionsCompletedDelegate == null)) {
                this.onGetOpkgPackageVersionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOpkgPackageVersionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetOpkgPackageVersionsDelegate, new object[] {
                        meterId}, this.onEndGetOpkgPackageVersionsDelegate, this.onGetOpkgPackageVersionsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginDeleteOpkgPackageCache(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteOpkgPackageCache(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndDeleteOpkgPackageCache(System.IAsyncResult result) {
            base.Channel.EndDeleteOpkgPackageCache(result);
        }
        
        /// <summary>
        /// Reads meterId from index 0.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteOpkgPackageCache(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterService)(this)).BeginDeleteOpkgPackageCache(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the deletion gives no result.
        /// </summary>
        private object[] OnEndDeleteOpkgPackageCache(System.IAsyncResult result) {
            ((MeterService)(this)).EndDeleteOpkgPackageCache(result);
            return null;
        }
        
        /// <summary>
        /// Reports the deletion outcome through plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnDeleteOpkgPackageCacheCompleted(object state) {
            if ((this.DeleteOpkgPackageCacheCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteOpkgPackageCacheCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void DeleteOpkgPackageCacheAsync(int meterId) {
            this.DeleteOpkgPackageCacheAsync(meterId, null);
        }
        
        /// <summary>
        /// Caches the three DeleteOpkgPackageCache delegates on first use, then queues the call.
        /// </summary>
        public void DeleteOpkgPackageCacheAsync(int meterId, object userState) {
            if ((this.onBeginDeleteOpkgPackageCacheDelegate == null)) {
                this.onBeginDeleteOpkgPackageCacheDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginDeleteOpkgPackageCache);
            }
            if ((this.onEndDeleteOpkgPackageCacheDelegate == null)) {
                this.onEndDeleteOpkgPackageCacheDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndDeleteOpkgPackageCache);
            }
            if ((this.onDeleteOpkgPackageCacheCompletedDelegate == null)) {
                this.onDeleteOpkgPackageCacheCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteOpkgPackageCacheCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteOpkgPackageCacheDelegate, new object[] {
                        meterId}, this.onEndDeleteOpkgPackageCacheDelegate, this.onDeleteOpkgPackageCacheCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginGetNetworkInfo(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNetworkInfo(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.NetworkInfo MeterService.EndGetNetworkInfo(System.IAsyncResult result) {
            return base.Channel.EndGetNetworkInfo(result);
        }
        
        /// <summary>
        /// Unpacks meterId from the single-entry array built by GetNetworkInfoAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetNetworkInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterService)(this)).BeginGetNetworkInfo(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the NetworkInfo as Results[0]. A null reply still produces a one-element array.
        /// </summary>
        private object[] OnEndGetNetworkInfo(System.IAsyncResult result) {
            Osprey.Common.DataContracts.NetworkInfo retVal = ((MeterService)(this)).EndGetNetworkInfo(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes e.Results to GetNetworkInfoCompletedEventArgs. If e.Error is set, the End step
        /// threw, and Results should not be relied on.
        /// </summary>
        private void OnGetNetworkInfoCompleted(object state) {
            if ((this.GetNetworkInfoCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetNetworkInfoCompleted(this, new GetNetworkInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState to the full overload.
        /// </summary>
        public void GetNetworkInfoAsync(int meterId) {
            this.GetNetworkInfoAsync(meterId, null);
        }
        
        /// <summary>
        /// Caches the three GetNetworkInfo delegates on first use, then queues the call. The result
        /// arrives later through GetNetworkInfoCompleted.
        /// </summary>
        public void GetNetworkInfoAsync(int meterId, object userState) {
            if ((this.onBeginGetNetworkInfoDelegate == null)) {
                this.onBeginGetNetworkInfoDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginGetNetworkInfo);
            }
            if ((this.onEndGetNetworkInfoDelegate == null)) {
                this.onEndGetNetworkInfoDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndGetNetworkInfo);
            }
            if ((this.onGetNetworkInfoCompletedDelegate == null)) {
                this.onGetNetworkInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetNetworkInfoDelegate, new object[] {
                        meterId}, this.onEndGetNetworkInfoDelegate, this.onGetNetworkInfoCompletedDelegate, userState);
        }
    }
}
