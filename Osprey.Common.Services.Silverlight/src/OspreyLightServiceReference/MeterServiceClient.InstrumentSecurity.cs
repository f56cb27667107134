/*
 * Gives callers two ways to run a set of meter security and configuration operations. The first is
 * the explicit MeterService Begin/End pairs, which hand each call straight to the WCF channel. The
 * second is the public event-based xxxAsync methods, which build three cached delegates
 * (OnBeginXxx, OnEndXxx, OnXxxCompleted) and pass them, with the boxed arguments, to
 * ClientBase.InvokeAsync. InvokeAsync starts the call through OnBeginXxx, which unboxes the
 * arguments and calls the explicit Begin member; when the call finishes it runs OnEndXxx to
 * collect results, then posts OnXxxCompleted, which raises the matching Completed event. Each
 * xxxAsync method and its OnBeginXxx share one argument order and must change together.
 */
using Osprey.Common.Services.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService {

        /// <summary>
        /// Explicit interface member, reachable only through a MeterService reference, which is why
        /// the OnBegin helpers cast this to MeterService. It passes every argument, plus callback
        /// and asyncState, unchanged to the channel proxy and returns its IAsyncResult, which must
        /// later be handed to EndSetUserAuthentication to finish the call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginSetUserAuthentication(System.Collections.Generic.List<int> meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetUserAuthentication(meterIds, username, password, authorisationLevel, callback, asyncState);
        }

        /// <summary>
        /// Finishes the call started by BeginSetUserAuthentication using the IAsyncResult it
        /// returned. Under the standard Begin/End pattern, any failure of the remote operation
        /// surfaces here as an exception thrown by the channel's End method, not at Begin time.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndSetUserAuthentication(System.IAsyncResult result) {
            base.Channel.EndSetUserAuthentication(result);
        }

        /// <summary>
        /// Begin half handed to InvokeAsync. inValues is the array packed in
        /// SetUserAuthenticationAsync, so index 0 is the meter id list, 1 the username, 2 the
        /// password and 3 the authorisation level. Reordering one side without the other either
        /// makes a cast throw InvalidCastException or, for the two strings, silently sends the
        /// username as the password and the password as the username.
        /// </summary>
        private System.IAsyncResult OnBeginSetUserAuthentication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meterIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            string username = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            // Unboxing must name the exact boxed type; it succeeds because
            // SetUserAuthenticationAsync boxes an AuthorisationLevels value at index 3.
            Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel = ((Osprey.Common.DataContracts.Framework.AuthorisationLevels)(inValues[3]));
            // Goes through the interface cast because Begin is implemented explicitly. callback
            // and asyncState belong to InvokeAsync and are passed on untouched so that it is told
            // when the channel call completes.
            return ((MeterService)(this)).BeginSetUserAuthentication(meterIds, username, password, authorisationLevel, callback, asyncState);
        }

        /// <summary>
        /// End half for InvokeAsync. The operation returns nothing, so null stands for the results,
        /// and the Completed event carries only error, cancellation and user state.
        /// </summary>
        private object[] OnEndSetUserAuthentication(System.IAsyncResult result) {
            ((MeterService)(this)).EndSetUserAuthentication(result);
            return null;
        }

        /// <summary>
        /// Receives the InvokeAsyncCompletedEventArgs posted by InvokeAsync as an untyped state.
        /// When no handler is subscribed, the outcome, including any Error, is dropped without
        /// notice.
        /// </summary>
        private void OnSetUserAuthenticationCompleted(object state) {
            if ((this.SetUserAuthenticationCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Repackages into a plain AsyncCompletedEventArgs because there is no result to
                // carry; a handler learns of failure only through Error.
                this.SetUserAuthenticationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState. Callers that start several of these
        /// calls at once then cannot tell the completions apart by UserState.
        /// </summary>
        public void SetUserAuthenticationAsync(System.Collections.Generic.List<int> meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel) {
            this.SetUserAuthenticationAsync(meterIds, username, password, authorisationLevel, null);
        }
        
        /// <summary>
        /// Main entry point. Each of the three delegates is created on the first call and stored in
        /// its field, so later calls reuse it and only allocate the argument array.
        /// </summary>
        public void SetUserAuthenticationAsync(System.Collections.Generic.List<int> meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel, object userState) {
            if ((this.onBeginSetUserAuthenticationDelegate == null)) {
                this.onBeginSetUserAuthenticationDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetUserAuthentication);
            }
            if ((this.onEndSetUserAuthenticationDelegate == null)) {
                this.onEndSetUserAuthenticationDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetUserAuthentication);
            }
            if ((this.onSetUserAuthenticationCompletedDelegate == null)) {
                this.onSetUserAuthenticationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetUserAuthenticationCompleted);
            }
            // The element order here fixes the indices read in OnBeginSetUserAuthentication.
            // userState travels through InvokeAsync and comes back unchanged as UserState on the
            // Completed event.
            base.InvokeAsync(this.onBeginSetUserAuthenticationDelegate, new object[] {
                        meterIds,
                        username,
                        password,
                        authorisationLevel}, this.onEndSetUserAuthenticationDelegate, this.onSetUserAuthenticationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin for the standalone password operation. It takes the meter id list and a
        /// single password, with no username or authorisation level, and forwards them to the
        /// channel as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginSetStandalonePassword(System.Collections.Generic.List<int> meterIds, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetStandalonePassword(meterIds, password, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult from BeginSetStandalonePassword; a remote failure is
        /// thrown from this call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndSetStandalonePassword(System.IAsyncResult result) {
            base.Channel.EndSetStandalonePassword(result);
        }

        /// <summary>
        /// Reads the two-element array packed by SetStandalonePasswordAsync: index 0 is the meter
        /// list and index 1 the password.
        /// </summary>
        private System.IAsyncResult OnBeginSetStandalonePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meterIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            string password = ((string)(inValues[1]));
            return ((MeterService)(this)).BeginSetStandalonePassword(meterIds, password, callback, asyncState);
        }

        /// <summary>
        /// Nothing to return, so null is handed back as the result array.
        /// </summary>
        private object[] OnEndSetStandalonePassword(System.IAsyncResult result) {
            ((MeterService)(this)).EndSetStandalonePassword(result);
            return null;
        }

        /// <summary>
        /// Forwards error, cancellation and user state to SetStandalonePasswordCompleted, doing
        /// nothing when that event has no subscribers.
        /// </summary>
        private void OnSetStandalonePasswordCompleted(object state) {
            if ((this.SetStandalonePasswordCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetStandalonePasswordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the standalone password call with a null userState.
        /// </summary>
        public void SetStandalonePasswordAsync(System.Collections.Generic.List<int> meterIds, string password) {
            this.SetStandalonePasswordAsync(meterIds, password, null);
        }
        
        /// <summary>
        /// Creates its three delegates on first use, as the other xxxAsync methods do, then lets
        /// InvokeAsync run Begin, End and the completion post.
        /// </summary>
        public void SetStandalonePasswordAsync(System.Collections.Generic.List<int> meterIds, string password, object userState) {
            if ((this.onBeginSetStandalonePasswordDelegate == null)) {
                this.onBeginSetStandalonePasswordDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetStandalonePassword);
            }
            if ((this.onEndSetStandalonePasswordDelegate == null)) {
                this.onEndSetStandalonePasswordDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetStandalonePassword);
            }
            if ((this.onSetStandalonePasswordCompletedDelegate == null)) {
                this.onSetStandalonePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetStandalonePasswordCompleted);
            }
            // Packs meterIds before password, the order OnBeginSetStandalonePassword reads back.
            base.InvokeAsync(this.onBeginSetStandalonePasswordDelegate, new object[] {
                        meterIds,
                        password}, this.onEndSetStandalonePasswordDelegate, this.onSetStandalonePasswordCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin for the SNMP server settings. It forwards the meter list, address string,
        /// port, enable flag, callback and state to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginSetSNMPServer(System.Collections.Generic.List<int> meterIds, string ipAddress, ushort port, bool enable, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSNMPServer(meterIds, ipAddress, port, enable, callback, asyncState);
        }

        /// <summary>
        /// Completes the SNMP server call; its exceptions are the ones InvokeAsync reports as
        /// Error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndSetSNMPServer(System.IAsyncResult result) {
            base.Channel.EndSetSNMPServer(result);
        }

        /// <summary>
        /// Unpacks four values in the order SetSNMPServerAsync boxes them: meter list, address,
        /// port, enable flag.
        /// </summary>
        private System.IAsyncResult OnBeginSetSNMPServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meterIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            string ipAddress = ((string)(inValues[1]));
            // The port arrives boxed as a ushort because SetSNMPServerAsync takes a ushort
            // parameter. Had an int been boxed instead (say 1024 typed as int), this unboxing
            // would throw InvalidCastException even though the value fits in a ushort.
            ushort port = ((ushort)(inValues[2]));
            // Same exact-type rule: index 3 must hold a boxed bool.
            bool enable = ((bool)(inValues[3]));
            return ((MeterService)(this)).BeginSetSNMPServer(meterIds, ipAddress, port, enable, callback, asyncState);
        }

        /// <summary>
        /// Void operation, so null is returned as the result array.
        /// </summary>
        private object[] OnEndSetSNMPServer(System.IAsyncResult result) {
            ((MeterService)(this)).EndSetSNMPServer(result);
            return null;
        }

        /// <summary>
        /// Raises SetSNMPServerCompleted only when it has handlers; otherwise the result is
        /// ignored.
        /// </summary>
        private void OnSetSNMPServerCompleted(object state) {
            if ((this.SetSNMPServerCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSNMPServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// SNMP server call with a null userState.
        /// </summary>
        public void SetSNMPServerAsync(System.Collections.Generic.List<int> meterIds, string ipAddress, ushort port, bool enable) {
            this.SetSNMPServerAsync(meterIds, ipAddress, port, enable, null);
        }
        
        /// <summary>
        /// Lazily builds the delegates for the SNMP operation and hands them to InvokeAsync with
        /// the four arguments.
        /// </summary>
        public void SetSNMPServerAsync(System.Collections.Generic.List<int> meterIds, string ipAddress, ushort port, bool enable, object userState) {
            if ((this.onBeginSetSNMPServerDelegate == null)) {
                this.onBeginSetSNMPServerDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetSNMPServer);
            }
            if ((this.onEndSetSNMPServerDelegate == null)) {
                this.onEndSetSNMPServerDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetSNMPServer);
            }
            if ((this.onSetSNMPServerCompletedDelegate == null)) {
                this.onSetSNMPServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSNMPServerCompleted);
            }
            // The port and enable flag are boxed here as ushort and bool, matching the unboxing
            // casts in OnBeginSetSNMPServer.
            base.InvokeAsync(this.onBeginSetSNMPServerDelegate, new object[] {
                        meterIds,
                        ipAddress,
                        port,
                        enable}, this.onEndSetSNMPServerDelegate, this.onSetSNMPServerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin for the radius server settings: the meter list, a server string and a
        /// password string, passed straight to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginSetRadiusServer(System.Collections.Generic.List<int> meterIds, string radiusServer, string radiusPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRadiusServer(meterIds, radiusServer, radiusPassword, callback, asyncState);
        }

        /// <summary>
        /// Completes the radius server call begun with the matching IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndSetRadiusServer(System.IAsyncResult result) {
            base.Channel.EndSetRadiusServer(result);
        }

        /// <summary>
        /// Index 1 is the server and index 2 the password. Both are strings, so swapping them in
        /// SetRadiusServerAsync would not throw and would send the values the wrong way round.
        /// </summary>
        private System.IAsyncResult OnBeginSetRadiusServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meterIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            string radiusServer = ((string)(inValues[1]));
            string radiusPassword = ((string)(inValues[2]));
            return ((MeterService)(this)).BeginSetRadiusServer(meterIds, radiusServer, radiusPassword, callback, asyncState);
        }

        /// <summary>
        /// Returns null because the operation has no output.
        /// </summary>
        private object[] OnEndSetRadiusServer(System.IAsyncResult result) {
            ((MeterService)(this)).EndSetRadiusServer(result);
            return null;
        }

        /// <summary>
        /// Passes the completion to SetRadiusServerCompleted when a handler is attached.
        /// </summary>
        private void OnSetRadiusServerCompleted(object state) {
            if ((this.SetRadiusServerCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRadiusServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the radius server call with a null userState.
        /// </summary>
        public void SetRadiusServerAsync(System.Collections.Generic.List<int> meterIds, string radiusServer, string radiusPassword) {
            this.SetRadiusServerAsync(meterIds, radiusServer, radiusPassword, null);
        }
        
        /// <summary>
        /// Same delegate caching and InvokeAsync hand-off as the other operations, with three
        /// arguments.
        /// </summary>
        public void SetRadiusServerAsync(System.Collections.Generic.List<int> meterIds, string radiusServer, string radiusPassword, object userState) {
            if ((this.onBeginSetRadiusServerDelegate == null)) {
                this.onBeginSetRadiusServerDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetRadiusServer);
            }
            if ((this.onEndSetRadiusServerDelegate == null)) {
                this.onEndSetRadiusServerDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetRadiusServer);
            }
            if ((this.onSetRadiusServerCompletedDelegate == null)) {
                this.onSetRadiusServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRadiusServerCompleted);
            }
            // Order must stay server before password to match OnBeginSetRadiusServer.
            base.InvokeAsync(this.onBeginSetRadiusServerDelegate, new object[] {
                        meterIds,
                        radiusServer,
                        radiusPassword}, this.onEndSetRadiusServerDelegate, this.onSetRadiusServerCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin for the inactivity period. periodSeconds is a uint, so it cannot be
        /// negative and ranges from 0 to 4294967295; any limit the meters impose is not checked
        /// here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginSetInactivityPeriod(System.Collections.Generic.List<int> meterIds, uint periodSeconds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInactivityPeriod(meterIds, periodSeconds, callback, asyncState);
        }

        /// <summary>
        /// Completes the inactivity period call and surfaces any remote failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndSetInactivityPeriod(System.IAsyncResult result) {
            base.Channel.EndSetInactivityPeriod(result);
        }

        /// <summary>
        /// Reads the meter list and period from the two-element array packed by
        /// SetInactivityPeriodAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetInactivityPeriod(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meterIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            // Unboxing to uint works only because a uint was boxed; an int stored at index 1 would
            // throw.
            uint periodSeconds = ((uint)(inValues[1]));
            return ((MeterService)(this)).BeginSetInactivityPeriod(meterIds, periodSeconds, callback, asyncState);
        }

        /// <summary>
        /// No result for this operation, so null is returned.
        /// </summary>
        private object[] OnEndSetInactivityPeriod(System.IAsyncResult result) {
            ((MeterService)(this)).EndSetInactivityPeriod(result);
            return null;
        }

        /// <summary>
        /// Raises SetInactivityPeriodCompleted with error, cancellation and user state.
        /// </summary>
        private void OnSetInactivityPeriodCompleted(object state) {
            if ((this.SetInactivityPeriodCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetInactivityPeriodCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the inactivity period call with a null userState.
        /// </summary>
        public void SetInactivityPeriodAsync(System.Collections.Generic.List<int> meterIds, uint periodSeconds) {
            this.SetInactivityPeriodAsync(meterIds, periodSeconds, null);
        }
        
        /// <summary>
        /// Creates the inactivity period delegates once and reuses them on later calls.
        /// </summary>
        public void SetInactivityPeriodAsync(System.Collections.Generic.List<int> meterIds, uint periodSeconds, object userState) {
            if ((this.onBeginSetInactivityPeriodDelegate == null)) {
                this.onBeginSetInactivityPeriodDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetInactivityPeriod);
            }
            if ((this.onEndSetInactivityPeriodDelegate == null)) {
                this.onEndSetInactivityPeriodDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetInactivityPeriod);
            }
            if ((this.onSetInactivityPeriodCompletedDelegate == null)) {
                this.onSetInactivityPeriodCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInactivityPeriodCompleted);
            }
            // periodSeconds is boxed as uint here, the type OnBeginSetInactivityPeriod unboxes.
            base.InvokeAsync(this.onBeginSetInactivityPeriodDelegate, new object[] {
                        meterIds,
                        periodSeconds}, this.onEndSetInactivityPeriodDelegate, this.onSetInactivityPeriodCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin for switching the authentication model on the given meters; a single bool
        /// decides on or off for every meter in the list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginSetInstrumentAuthenticationModel(System.Collections.Generic.List<int> meterIds, bool enable, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInstrumentAuthenticationModel(meterIds, enable, callback, asyncState);
        }

        /// <summary>
        /// Ends the authentication model call; exceptions from the channel surface here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndSetInstrumentAuthenticationModel(System.IAsyncResult result) {
            base.Channel.EndSetInstrumentAuthenticationModel(result);
        }

        /// <summary>
        /// Index 0 is the meter list and index 1 the boxed enable flag.
        /// </summary>
        private System.IAsyncResult OnBeginSetInstrumentAuthenticationModel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meterIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            bool enable = ((bool)(inValues[1]));
            return ((MeterService)(this)).BeginSetInstrumentAuthenticationModel(meterIds, enable, callback, asyncState);
        }

        /// <summary>
        /// Void operation, so null is returned as results.
        /// </summary>
        private object[] OnEndSetInstrumentAuthenticationModel(System.IAsyncResult result) {
            ((MeterService)(this)).EndSetInstrumentAuthenticationModel(result);
            return null;
        }

        /// <summary>
        /// Forwards the outcome to SetInstrumentAuthenticationModelCompleted if anyone listens.
        /// </summary>
        private void OnSetInstrumentAuthenticationModelCompleted(object state) {
            if ((this.SetInstrumentAuthenticationModelCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetInstrumentAuthenticationModelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the authentication model call with a null userState.
        /// </summary>
        public void SetInstrumentAuthenticationModelAsync(System.Collections.Generic.List<int> meterIds, bool enable) {
            this.SetInstrumentAuthenticationModelAsync(meterIds, enable, null);
        }
        
        /// <summary>
        /// Builds the three delegates on first use and passes meterIds and enable to InvokeAsync.
        /// </summary>
        public void SetInstrumentAuthenticationModelAsync(System.Collections.Generic.List<int> meterIds, bool enable, object userState) {
            if ((this.onBeginSetInstrumentAuthenticationModelDelegate == null)) {
                this.onBeginSetInstrumentAuthenticationModelDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetInstrumentAuthenticationModel);
            }
            if ((this.onEndSetInstrumentAuthenticationModelDelegate == null)) {
                this.onEndSetInstrumentAuthenticationModelDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetInstrumentAuthenticationModel);
            }
            if ((this.onSetInstrumentAuthenticationModelCompletedDelegate == null)) {
                this.onSetInstrumentAuthenticationModelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstrumentAuthenticationModelCompleted);
            }
            base.InvokeAsync(this.onBeginSetInstrumentAuthenticationModelDelegate, new object[] {
                        meterIds,
                        enable}, this.onEndSetInstrumentAuthenticationModelDelegate, this.onSetInstrumentAuthenticationModelCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The one operation here that targets a single meter (an int, not a list) and returns
        /// data. It forwards to the channel like the others.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginGetInstrumentUsers(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInstrumentUsers(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the list of user names produced by the channel for the call started with this
        /// IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<string> MeterService.EndGetInstrumentUsers(System.IAsyncResult result) {
            return base.Channel.EndGetInstrumentUsers(result);
        }

        /// <summary>
        /// The array holds one element, the boxed int meter id.
        /// </summary>
        private System.IAsyncResult OnBeginGetInstrumentUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterService)(this)).BeginGetInstrumentUsers(meterId, callback, asyncState);
        }

        /// <summary>
        /// Unlike the void operations, this wraps the returned list in a one-element array;
        /// InvokeAsync passes that array along as Results, so the list sits at index 0.
        /// </summary>
        private object[] OnEndGetInstrumentUsers(System.IAsyncResult result) {
            System.Collections.Generic.List<string> retVal = ((MeterService)(this)).EndGetInstrumentUsers(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// The only completion in this group that carries data: e.Results goes into
        /// GetInstrumentUsersCompletedEventArgs together with Error, Cancelled and UserState.
        /// </summary>
        private void OnGetInstrumentUsersCompleted(object state) {
            if ((this.GetInstrumentUsersCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetInstrumentUsersCompleted(this, new GetInstrumentUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Requests the user list for one meter with a null userState.
        /// </summary>
        public void GetInstrumentUsersAsync(int meterId) {
            this.GetInstrumentUsersAsync(meterId, null);
        }
        
        /// <summary>
        /// Lazily creates the three GetInstrumentUsers delegates and starts the call through
        /// InvokeAsync.
        /// </summary>
        public void GetInstrumentUsersAsync(int meterId, object userState) {
            if ((this.onBeginGetInstrumentUsersDelegate == null)) {
                this.onBeginGetInstrumentUsersDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginGetInstrumentUsers);
            }
            if ((this.onEndGetInstrumentUsersDelegate == null)) {
                this.onEndGetInstrumentUsersDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndGetInstrumentUsers);
            }
            if ((this.onGetInstrumentUsersCompletedDelegate == null)) {
                this.onGetInstrumentUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInstrumentUsersCompleted);
            }
            // A single meterId is boxed as int, matching the cast in OnBeginGetInstrumentUsers.
            base.InvokeAsync(this.onBeginGetInstrumentUsersDelegate, new object[] {
                        meterId}, this.onEndGetInstrumentUsersDelegate, this.onGetInstrumentUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin for deleting users. It takes both a meter list and a list of user names
        /// and forwards them as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginDeleteInstrumentUsers(System.Collections.Generic.List<int> meterIds, System.Collections.Generic.List<string> usernames, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteInstrumentUsers(meterIds, usernames, callback, asyncState);
        }

        /// <summary>
        /// Completes the delete call; a remote failure is thrown here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndDeleteInstrumentUsers(System.IAsyncResult result) {
            base.Channel.EndDeleteInstrumentUsers(result);
        }

        /// <summary>
        /// Index 0 is the meter list and index 1 the user name list. Both are lists of different
        /// element types, so a swap would fail the cast rather than pass silently.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteInstrumentUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> meterIds = ((System.Collections.Generic.List<int>)(inValues[0]));
            System.Collections.Generic.List<string> usernames = ((System.Collections.Generic.List<string>)(inValues[1]));
            return ((MeterService)(this)).BeginDeleteInstrumentUsers(meterIds, usernames, callback, asyncState);
        }

        /// <summary>
        /// No result to report, so null is returned.
        /// </summary>
        private object[] OnEndDeleteInstrumentUsers(System.IAsyncResult result) {
            ((MeterService)(this)).EndDeleteInstrumentUsers(result);
            return null;
        }

        /// <summary>
        /// Hands the completion to DeleteInstrumentUsersCompleted when it has subscribers.
        /// </summary>
        private void OnDeleteInstrumentUsersCompleted(object state) {
            if ((this.DeleteInstrumentUsersCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteInstrumentUsersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the delete call with a null userState.
        /// </summary>
        public void DeleteInstrumentUsersAsync(System.Collections.Generic.List<int> meterIds, System.Collections.Generic.List<string> usernames) {
            this.DeleteInstrumentUsersAsync(meterIds, usernames, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other operations, then InvokeAsync with the two lists.
        /// </summary>
        public void DeleteInstrumentUsersAsync(System.Collections.Generic.List<int> meterIds, System.Collections.Generic.List<string> usernames, object userState) {
            if ((this.onBeginDeleteInstrumentUsersDelegate == null)) {
                this.onBeginDeleteInstrumentUsersDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginDeleteInstrumentUsers);
            }
            if ((this.onEndDeleteInstrumentUsersDelegate == null)) {
                this.onEndDeleteInstrumentUsersDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndDeleteInstrumentUsers);
            }
            if ((this.onDeleteInstrumentUsersCompletedDelegate == null)) {
                this.onDeleteInstrumentUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteInstrumentUsersCompleted);
            }
            // The two lists are packed meterIds first and usernames second, the order the OnBegin
            // helper reads them.
            base.InvokeAsync(this.onBeginDeleteInstrumentUsersDelegate, new object[] {
                        meterIds,
                        usernames}, this.onEndDeleteInstrumentUsersDelegate, this.onDeleteInstrumentUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin taking one meter id, forwarded to the channel with the callback and
        /// state.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginConnectWithDefaultFleetPassword(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConnectWithDefaultFleetPassword(meterId, callback, asyncState);
        }

        /// <summary>
        /// Finishes the default fleet password connect call; remote errors surface here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndConnectWithDefaultFleetPassword(System.IAsyncResult result) {
            base.Channel.EndConnectWithDefaultFleetPassword(result);
        }

        /// <summary>
        /// Unboxes the single int meter id from index 0.
        /// </summary>
        private System.IAsyncResult OnBeginConnectWithDefaultFleetPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterService)(this)).BeginConnectWithDefaultFleetPassword(meterId, callback, asyncState);
        }

        /// <summary>
        /// Void operation, so null stands in for the results.
        /// </summary>
        private object[] OnEndConnectWithDefaultFleetPassword(System.IAsyncResult result) {
            ((MeterService)(this)).EndConnectWithDefaultFleetPassword(result);
            return null;
        }

        /// <summary>
        /// Raises ConnectWithDefaultFleetPasswordCompleted with error, cancellation and user state
        /// when a handler is attached.
        /// </summary>
        private void OnConnectWithDefaultFleetPasswordCompleted(object state) {
            if ((this.ConnectWithDefaultFleetPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.ConnectWithDefaultFleetPasswordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the connect call with a null userState.
        /// </summary>
        public void ConnectWithDefaultFleetPasswordAsync(int meterId) {
            this.ConnectWithDefaultFleetPasswordAsync(meterId, null);
        }
        
        /// <summary>
        /// Creates and caches the three connect delegates, then lets InvokeAsync drive Begin, End
        /// and the completion.
        /// </summary>
        public void ConnectWithDefaultFleetPasswordAsync(int meterId, object userState) {
            if ((this.onBeginConnectWithDefaultFleetPasswordDelegate == null)) {
                this.onBeginConnectWithDefaultFleetPasswordDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginConnectWithDefaultFleetPassword);
            }
            if ((this.onEndConnectWithDefaultFleetPasswordDelegate == null)) {
                this.onEndConnectWithDefaultFleetPasswordDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndConnectWithDefaultFleetPassword);
            }
            if ((this.onConnectWithDefaultFleetPasswordCompletedDelegate == null)) {
                this.onConnectWithDefaultFleetPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnConnectWithDefaultFleetPasswordCompleted);
            }
            // One boxed int, read back by OnBeginConnectWithDefaultFleetPassword.
            base.InvokeAsync(this.onBeginConnectWithDefaultFleetPasswordDelegate, new object[] {
                        meterId}, this.onEndConnectWithDefaultFleetPasswordDelegate, this.onConnectWithDefaultFleetPasswordCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit Begin taking one meter id and a filename string, passed unchanged to the
        /// channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterService.BeginUploadNewDNPClassList(int meterId, string filename, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadNewDNPClassList(meterId, filename, callback, asyncState);
        }

        /// <summary>
        /// Completes the upload call started with the matching IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterService.EndUploadNewDNPClassList(System.IAsyncResult result) {
            base.Channel.EndUploadNewDNPClassList(result);
        }

        /// <summary>
        /// Index 0 is the int meter id and index 1 the filename.
        /// </summary>
        private System.IAsyncResult OnBeginUploadNewDNPClassList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            string filename = ((string)(inValues[1]));
            return ((MeterService)(this)).BeginUploadNewDNPClassList(meterId, filename, callback, asyncState);
        }

        /// <summary>
        /// Nothing is returned by the upload, so null is the result array.
        /// </summary>
        private object[] OnEndUploadNewDNPClassList(System.IAsyncResult result) {
            ((MeterService)(this)).EndUploadNewDNPClassList(result);
            return null;
        }

        /// <summary>
        /// Forwards the upload outcome to UploadNewDNPClassListCompleted only when it has handlers.
        /// </summary>
        private void OnUploadNewDNPClassListCompleted(object state) {
            if ((this.UploadNewDNPClassListCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadNewDNPClassListCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState, so a completion for a call started this way carries a
        /// null UserState.
        /// </summary>
        public void UploadNewDNPClassListAsync(int meterId, string filename) {
            this.UploadNewDNPClassListAsync(meterId, filename, null);
        }
    }
}
