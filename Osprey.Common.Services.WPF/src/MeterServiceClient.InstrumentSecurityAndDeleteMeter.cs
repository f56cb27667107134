namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService>, Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterService {
        
        /// <remarks/>
        public void SetStandalonePasswordAsync(int[] meterIds, string password) {
            // A null userState leaves nothing for handlers to tell overlapping calls apart. Use
            // the three-argument overload when several calls can be in flight at once.
            this.SetStandalonePasswordAsync(meterIds, password, null);
        }
        
        /// <remarks/>
        public void SetStandalonePasswordAsync(int[] meterIds, string password, object userState) {
            // The three delegates are built on the first async call and kept in fields, so later
            // calls reuse them instead of allocating new ones. Each pair of Begin and End
            // delegates must belong to the same operation; crossing them would end a call with the
            // wrong End method.
            if ((this.onBeginSetStandalonePasswordDelegate == null)) {
                this.onBeginSetStandalonePasswordDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetStandalonePassword);
            }
            if ((this.onEndSetStandalonePasswordDelegate == null)) {
                this.onEndSetStandalonePasswordDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetStandalonePassword);
            }
            if ((this.onSetStandalonePasswordCompletedDelegate == null)) {
                this.onSetStandalonePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetStandalonePasswordCompleted);
            }
            // InvokeAsync captures the SynchronizationContext of the calling thread when the call
            // starts. The completed callback is later posted back to that context, so when this is
            // called from the WPF UI thread, SetStandalonePasswordCompleted handlers run on the
            // dispatcher and may touch controls directly.
            this.InvokeAsync(this.onBeginSetStandalonePasswordDelegate, new object[] {
                        meterIds,
                        password}, this.onEndSetStandalonePasswordDelegate, this.onSetStandalonePasswordCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void SetSNMPServer(int[] meterIds, string ipAddress, ushort port, bool enable) {
            // This blocks the calling thread until the service replies or the binding times out.
            // Calling it on the UI thread freezes the window for that whole time.
            base.Channel.SetSNMPServer(meterIds, ipAddress, port, enable);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSNMPServer(int[] meterIds, string ipAddress, ushort port, bool enable, System.AsyncCallback callback, object asyncState) {
            // This starts the call without waiting. The IAsyncResult it returns must be passed to
            // EndSetSNMPServer, which completes the call and surfaces any fault.
            return base.Channel.BeginSetSNMPServer(meterIds, ipAddress, port, enable, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSNMPServer(System.IAsyncResult result) {
            // This blocks until the call started by BeginSetSNMPServer finishes and rethrows a
            // fault from the service. It must get the IAsyncResult from that same Begin call.
            base.Channel.EndSetSNMPServer(result);
        }
        
        private System.IAsyncResult OnBeginSetSNMPServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The positions and types here must match the object array built in
            // SetSNMPServerAsync: meterIds, ipAddress, port, enable. Reordering either side breaks
            // the casts at run time, not at compile time.
            int[] meterIds = ((int[])(inValues[0]));
            string ipAddress = ((string)(inValues[1]));
            // Unboxing needs the exact boxed type. A boxed ushort 161 unboxes here, but a boxed
            // int 161 would throw InvalidCastException. The array in SetSNMPServerAsync boxes the
            // typed ushort parameter, which keeps this working.
            ushort port = ((ushort)(inValues[2]));
            bool enable = ((bool)(inValues[3]));
            return this.BeginSetSNMPServer(meterIds, ipAddress, port, enable, callback, asyncState);
        }
        
        private object[] OnEndSetSNMPServer(System.IAsyncResult result) {
            this.EndSetSNMPServer(result);
            // A void operation has no results, so null is returned. The completed handler then
            // reports only Error, Cancelled and UserState, and never reads e.Results.
            return null;
        }
        
        private void OnSetSNMPServerCompleted(object state) {
            // Faults from the Begin or End call reach the caller only as e.Error, not as a thrown
            // exception. With no subscriber attached, a failed call goes unnoticed.
            if ((this.SetSNMPServerCompleted != null)) {
                // The state posted by InvokeAsync is always InvokeAsyncCompletedEventArgs, so this
                // cast holds for every call started through SetSNMPServerAsync.
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSNMPServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetSNMPServerAsync(int[] meterIds, string ipAddress, ushort port, bool enable) {
            // The default overload passes a null userState. Handlers then see e.UserState as null
            // for these calls.
            this.SetSNMPServerAsync(meterIds, ipAddress, port, enable, null);
        }
        
        /// <remarks/>
        public void SetSNMPServerAsync(int[] meterIds, string ipAddress, ushort port, bool enable, object userState) {
            if ((this.onBeginSetSNMPServerDelegate == null)) {
                this.onBeginSetSNMPServerDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetSNMPServer);
            }
            if ((this.onEndSetSNMPServerDelegate == null)) {
                this.onEndSetSNMPServerDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetSNMPServer);
            }
            if ((this.onSetSNMPServerCompletedDelegate == null)) {
                this.onSetSNMPServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSNMPServerCompleted);
            }
            // The boxed order ipAddress, port, enable must match what OnBeginSetSNMPServer reads
            // from each index.
            this.InvokeAsync(this.onBeginSetSNMPServerDelegate, new object[] {
                        meterIds,
                        ipAddress,
                        port,
                        enable}, this.onEndSetSNMPServerDelegate, this.onSetSNMPServerCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void SetRadiusServer(int[] meterIds, string radiusServer, string radiusPassword) {
            base.Channel.SetRadiusServer(meterIds, radiusServer, radiusPassword);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRadiusServer(int[] meterIds, string radiusServer, string radiusPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRadiusServer(meterIds, radiusServer, radiusPassword, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRadiusServer(System.IAsyncResult result) {
            base.Channel.EndSetRadiusServer(result);
        }
        
        private System.IAsyncResult OnBeginSetRadiusServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The indices follow the array built in SetRadiusServerAsync: meterIds at 0,
            // radiusServer at 1, radiusPassword at 2. The two strings share a type, so swapping
            // them would still cast cleanly and send the values the wrong way round.
            int[] meterIds = ((int[])(inValues[0]));
            string radiusServer = ((string)(inValues[1]));
            string radiusPassword = ((string)(inValues[2]));
            return this.BeginSetRadiusServer(meterIds, radiusServer, radiusPassword, callback, asyncState);
        }
        
        private object[] OnEndSetRadiusServer(System.IAsyncResult result) {
            this.EndSetRadiusServer(result);
            return null;
        }
        
        private void OnSetRadiusServerCompleted(object state) {
            if ((this.SetRadiusServerCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRadiusServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetRadiusServerAsync(int[] meterIds, string radiusServer, string radiusPassword) {
            this.SetRadiusServerAsync(meterIds, radiusServer, radiusPassword, null);
        }
        
        /// <remarks/>
        public void SetRadiusServerAsync(int[] meterIds, string radiusServer, string radiusPassword, object userState) {
            if ((this.onBeginSetRadiusServerDelegate == null)) {
                this.onBeginSetRadiusServerDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetRadiusServer);
            }
            if ((this.onEndSetRadiusServerDelegate == null)) {
                this.onEndSetRadiusServerDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetRadiusServer);
            }
            if ((this.onSetRadiusServerCompletedDelegate == null)) {
                this.onSetRadiusServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRadiusServerCompleted);
            }
            // The server name must stay before the password here, because OnBeginSetRadiusServer
            // reads them by position and no type check would catch a swap.
            this.InvokeAsync(this.onBeginSetRadiusServerDelegate, new object[] {
                        meterIds,
                        radiusServer,
                        radiusPassword}, this.onEndSetRadiusServerDelegate, this.onSetRadiusServerCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void SetInactivityPeriod(int[] meterIds, uint periodSeconds) {
            base.Channel.SetInactivityPeriod(meterIds, periodSeconds);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetInactivityPeriod(int[] meterIds, uint periodSeconds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInactivityPeriod(meterIds, periodSeconds, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetInactivityPeriod(System.IAsyncResult result) {
            base.Channel.EndSetInactivityPeriod(result);
        }
        
        private System.IAsyncResult OnBeginSetInactivityPeriod(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int[] meterIds = ((int[])(inValues[0]));
            // This must be unboxed as uint because SetInactivityPeriodAsync boxes a uint. If the
            // parameter type changed to int on one side only, this cast would throw
            // InvalidCastException even for a value such as 300.
            uint periodSeconds = ((uint)(inValues[1]));
            return this.BeginSetInactivityPeriod(meterIds, periodSeconds, callback, asyncState);
        }
        
        private object[] OnEndSetInactivityPeriod(System.IAsyncResult result) {
            this.EndSetInactivityPeriod(result);
            return null;
        }
        
        private void OnSetInactivityPeriodCompleted(object state) {
            if ((this.SetInactivityPeriodCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetInactivityPeriodCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetInactivityPeriodAsync(int[] meterIds, uint periodSeconds) {
            this.SetInactivityPeriodAsync(meterIds, periodSeconds, null);
        }
        
        /// <remarks/>
        public void SetInactivityPeriodAsync(int[] meterIds, uint periodSeconds, object userState) {
            if ((this.onBeginSetInactivityPeriodDelegate == null)) {
                this.onBeginSetInactivityPeriodDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetInactivityPeriod);
            }
            if ((this.onEndSetInactivityPeriodDelegate == null)) {
                this.onEndSetInactivityPeriodDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetInactivityPeriod);
            }
            if ((this.onSetInactivityPeriodCompletedDelegate == null)) {
                this.onSetInactivityPeriodCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInactivityPeriodCompleted);
            }
            // periodSeconds is boxed from a uint here, which is the only type
            // OnBeginSetInactivityPeriod can unbox it to.
            this.InvokeAsync(this.onBeginSetInactivityPeriodDelegate, new object[] {
                        meterIds,
                        periodSeconds}, this.onEndSetInactivityPeriodDelegate, this.onSetInactivityPeriodCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void SetInstrumentAuthenticationModel(int[] meterIds, bool enable) {
            base.Channel.SetInstrumentAuthenticationModel(meterIds, enable);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetInstrumentAuthenticationModel(int[] meterIds, bool enable, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInstrumentAuthenticationModel(meterIds, enable, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetInstrumentAuthenticationModel(System.IAsyncResult result) {
            base.Channel.EndSetInstrumentAuthenticationModel(result);
        }
        
        private System.IAsyncResult OnBeginSetInstrumentAuthenticationModel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // This reads the fields in the order SetInstrumentAuthenticationModelAsync writes
            // them: the int array first, then the bool.
            int[] meterIds = ((int[])(inValues[0]));
            bool enable = ((bool)(inValues[1]));
            return this.BeginSetInstrumentAuthenticationModel(meterIds, enable, callback, asyncState);
        }
        
        private object[] OnEndSetInstrumentAuthenticationModel(System.IAsyncResult result) {
            this.EndSetInstrumentAuthenticationModel(result);
            return null;
        }
        
        private void OnSetInstrumentAuthenticationModelCompleted(object state) {
            if ((this.SetInstrumentAuthenticationModelCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetInstrumentAuthenticationModelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetInstrumentAuthenticationModelAsync(int[] meterIds, bool enable) {
            this.SetInstrumentAuthenticationModelAsync(meterIds, enable, null);
        }
        
        /// <remarks/>
        public void SetInstrumentAuthenticationModelAsync(int[] meterIds, bool enable, object userState) {
            if ((this.onBeginSetInstrumentAuthenticationModelDelegate == null)) {
                this.onBeginSetInstrumentAuthenticationModelDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetInstrumentAuthenticationModel);
            }
            if ((this.onEndSetInstrumentAuthenticationModelDelegate == null)) {
                this.onEndSetInstrumentAuthenticationModelDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetInstrumentAuthenticationModel);
            }
            if ((this.onSetInstrumentAuthenticationModelCompletedDelegate == null)) {
                this.onSetInstrumentAuthenticationModelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstrumentAuthenticationModelCompleted);
            }
            this.InvokeAsync(this.onBeginSetInstrumentAuthenticationModelDelegate, new object[] {
                        meterIds,
                        enable}, this.onEndSetInstrumentAuthenticationModelDelegate, this.onSetInstrumentAuthenticationModelCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public string[] GetInstrumentUsers(int meterId) {
            return base.Channel.GetInstrumentUsers(meterId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetInstrumentUsers(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInstrumentUsers(meterId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndGetInstrumentUsers(System.IAsyncResult result) {
            return base.Channel.EndGetInstrumentUsers(result);
        }
        
        private System.IAsyncResult OnBeginGetInstrumentUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The single meterId is boxed as int by GetInstrumentUsersAsync, so this unbox
            // matches.
            int meterId = ((int)(inValues[0]));
            return this.BeginGetInstrumentUsers(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetInstrumentUsers(System.IAsyncResult result) {
            // EndGetInstrumentUsers rethrows any fault. InvokeAsync reports that as e.Error
            // instead of letting it escape the callback.
            string[] retVal = this.EndGetInstrumentUsers(result);
            // The reply is wrapped in a one-element array even when it is null. This array becomes
            // e.Results in OnGetInstrumentUsersCompleted, so its index and length must stay as
            // they are.
            return new object[] {
                    retVal};
        }
        
        private void OnGetInstrumentUsersCompleted(object state) {
            if ((this.GetInstrumentUsersCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Unlike the void operations, this passes e.Results on, so subscribers can reach
                // the returned user names through the event args.
                this.GetInstrumentUsersCompleted(this, new Osprey.Common.Services.WPF.OspreyLightServiceReference.GetInstrumentUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetInstrumentUsersAsync(int meterId) {
            this.GetInstrumentUsersAsync(meterId, null);
        }
        
        /// <remarks/>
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
            // Only the meter id is sent. The user list comes back through
            // GetInstrumentUsersCompleted, not as a return value of this method.
            this.InvokeAsync(this.onBeginGetInstrumentUsersDelegate, new object[] {
                        meterId}, this.onEndGetInstrumentUsersDelegate, this.onGetInstrumentUsersCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DeleteInstrumentUsers(int[] meterIds, string[] usernames) {
            base.Channel.DeleteInstrumentUsers(meterIds, usernames);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteInstrumentUsers(int[] meterIds, string[] usernames, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteInstrumentUsers(meterIds, usernames, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteInstrumentUsers(System.IAsyncResult result) {
            base.Channel.EndDeleteInstrumentUsers(result);
        }
        
        private System.IAsyncResult OnBeginDeleteInstrumentUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int[] meterIds = ((int[])(inValues[0]));
            // The usernames array is read from index 1, matching DeleteInstrumentUsersAsync. Both
            // arguments are arrays of different element types, so a swap fails here with
            // InvalidCastException.
            string[] usernames = ((string[])(inValues[1]));
            return this.BeginDeleteInstrumentUsers(meterIds, usernames, callback, asyncState);
        }
        
        private object[] OnEndDeleteInstrumentUsers(System.IAsyncResult result) {
            this.EndDeleteInstrumentUsers(result);
            return null;
        }
        
        private void OnDeleteInstrumentUsersCompleted(object state) {
            if ((this.DeleteInstrumentUsersCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteInstrumentUsersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteInstrumentUsersAsync(int[] meterIds, string[] usernames) {
            this.DeleteInstrumentUsersAsync(meterIds, usernames, null);
        }
        
        /// <remarks/>
        public void DeleteInstrumentUsersAsync(int[] meterIds, string[] usernames, object userState) {
            if ((this.onBeginDeleteInstrumentUsersDelegate == null)) {
                this.onBeginDeleteInstrumentUsersDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginDeleteInstrumentUsers);
            }
            if ((this.onEndDeleteInstrumentUsersDelegate == null)) {
                this.onEndDeleteInstrumentUsersDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndDeleteInstrumentUsers);
            }
            if ((this.onDeleteInstrumentUsersCompletedDelegate == null)) {
                this.onDeleteInstrumentUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteInstrumentUsersCompleted);
            }
            // Both arrays are placed in the argument list as references, not copies.
            this.InvokeAsync(this.onBeginDeleteInstrumentUsersDelegate, new object[] {
                        meterIds,
                        usernames}, this.onEndDeleteInstrumentUsersDelegate, this.onDeleteInstrumentUsersCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void ConnectWithDefaultFleetPassword(int meterId) {
            base.Channel.ConnectWithDefaultFleetPassword(meterId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginConnectWithDefaultFleetPassword(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConnectWithDefaultFleetPassword(meterId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndConnectWithDefaultFleetPassword(System.IAsyncResult result) {
            base.Channel.EndConnectWithDefaultFleetPassword(result);
        }
        
        private System.IAsyncResult OnBeginConnectWithDefaultFleetPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // This is the only argument in the array built by
            // ConnectWithDefaultFleetPasswordAsync.
            int meterId = ((int)(inValues[0]));
            return this.BeginConnectWithDefaultFleetPassword(meterId, callback, asyncState);
        }
        
        private object[] OnEndConnectWithDefaultFleetPassword(System.IAsyncResult result) {
            this.EndConnectWithDefaultFleetPassword(result);
            return null;
        }
        
        private void OnConnectWithDefaultFleetPasswordCompleted(object state) {
            if ((this.ConnectWithDefaultFleetPasswordCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.ConnectWithDefaultFleetPasswordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ConnectWithDefaultFleetPasswordAsync(int meterId) {
            this.ConnectWithDefaultFleetPasswordAsync(meterId, null);
        }
        
        /// <remarks/>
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
            this.InvokeAsync(this.onBeginConnectWithDefaultFleetPasswordDelegate, new object[] {
                        meterId}, this.onEndConnectWithDefaultFleetPasswordDelegate, this.onConnectWithDefaultFleetPasswordCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UploadNewDNPClassList(int meterId, string filename) {
            base.Channel.UploadNewDNPClassList(meterId, filename);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadNewDNPClassList(int meterId, string filename, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadNewDNPClassList(meterId, filename, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUploadNewDNPClassList(System.IAsyncResult result) {
            base.Channel.EndUploadNewDNPClassList(result);
        }
        
        private System.IAsyncResult OnBeginUploadNewDNPClassList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // filename is read from index 1, after meterId, matching UploadNewDNPClassListAsync.
            string filename = ((string)(inValues[1]));
            return this.BeginUploadNewDNPClassList(meterId, filename, callback, asyncState);
        }
        
        private object[] OnEndUploadNewDNPClassList(System.IAsyncResult result) {
            this.EndUploadNewDNPClassList(result);
            return null;
        }
        
        private void OnUploadNewDNPClassListCompleted(object state) {
            if ((this.UploadNewDNPClassListCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.UploadNewDNPClassListCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UploadNewDNPClassListAsync(int meterId, string filename) {
            this.UploadNewDNPClassListAsync(meterId, filename, null);
        }
        
        /// <remarks/>
        public void UploadNewDNPClassListAsync(int meterId, string filename, object userState) {
            if ((this.onBeginUploadNewDNPClassListDelegate == null)) {
                this.onBeginUploadNewDNPClassListDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginUploadNewDNPClassList);
            }
            if ((this.onEndUploadNewDNPClassListDelegate == null)) {
                this.onEndUploadNewDNPClassListDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndUploadNewDNPClassList);
            }
            if ((this.onUploadNewDNPClassListCompletedDelegate == null)) {
                this.onUploadNewDNPClassListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadNewDNPClassListCompleted);
            }
            // meterId must stay first and filename second, because OnBeginUploadNewDNPClassList
            // reads them by position.
            this.InvokeAsync(this.onBeginUploadNewDNPClassListDelegate, new object[] {
                        meterId,
                        filename}, this.onEndUploadNewDNPClassListDelegate, this.onUploadNewDNPClassListCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DeleteMeter(int meterId) {
            base.Channel.DeleteMeter(meterId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteMeter(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteMeter(meterId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteMeter(System.IAsyncResult result) {
            base.Channel.EndDeleteMeter(result);
        }
        
        private System.IAsyncResult OnBeginDeleteMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // The meter id is the only input. DeleteMeterCompleted carries no result, only Error,
            // Cancelled and UserState.
            return this.BeginDeleteMeter(meterId, callback, asyncState);
        }
        
        private object[] OnEndDeleteMeter(System.IAsyncResult result) {
            this.EndDeleteMeter(result);
            return null;
        }
        
        private void OnDeleteMeterCompleted(object state) {
            if ((this.DeleteMeterCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteMeterCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteMeterAsync(int meterId) {
            this.DeleteMeterAsync(meterId, null);
        }
        
        /// <remarks/>
        public void DeleteMeterAsync(int meterId, object userState) {
            if ((this.onBeginDeleteMeterDelegate == null)) {
                this.onBeginDeleteMeterDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginDeleteMeter);
            }
            if ((this.onEndDeleteMeterDelegate == null)) {
                this.onEndDeleteMeterDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndDeleteMeter);
            }
            if ((this.onDeleteMeterCompletedDelegate == null)) {
                this.onDeleteMeterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMeterCompleted);
            }
            // The meter id is boxed as int, matching the cast in OnBeginDeleteMeter.
            this.InvokeAsync(this.onBeginDeleteMeterDelegate, new object[] {
                        meterId}, this.onEndDeleteMeterDelegate, this.onDeleteMeterCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DeleteUnusedMeters() {
            base.Channel.DeleteUnusedMeters();
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteUnusedMeters(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteUnusedMeters(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteUnusedMeters(System.IAsyncResult result) {
            base.Channel.EndDeleteUnusedMeters(result);
        }
        
        private System.IAsyncResult OnBeginDeleteUnusedMeters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // This operation takes no arguments, so inValues is ignored and may be null.
            return this.BeginDeleteUnusedMeters(callback, asyncState);
        }
        
        private object[] OnEndDeleteUnusedMeters(System.IAsyncResult result) {
            this.EndDeleteUnusedMeters(result);
            return null;
        }
        
        private void OnDeleteUnusedMetersCompleted(object state) {
            if ((this.DeleteUnusedMetersCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteUnusedMetersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteUnusedMetersAsync() {
            this.DeleteUnusedMetersAsync(null);
        }
        
        /// <remarks/>
        public void DeleteUnusedMetersAsync(object userState) {
            if ((this.onBeginDeleteUnusedMetersDelegate == null)) {
                this.onBeginDeleteUnusedMetersDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginDeleteUnusedMeters);
            }
            if ((this.onEndDeleteUnusedMetersDelegate == null)) {
                this.onEndDeleteUnusedMetersDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndDeleteUnusedMeters);
            }
            if ((this.onDeleteUnusedMetersCompletedDelegate == null)) {
                this.onDeleteUnusedMetersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteUnusedMetersCompleted);
            }
            // The argument array is null because OnBeginDeleteUnusedMeters never reads it.
            this.InvokeAsync(this.onBeginDeleteUnusedMetersDelegate, null, this.onEndDeleteUnusedMetersDelegate, this.onDeleteUnusedMetersCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void DeleteMeterDb(int meterId, Osprey.Common.DataContracts.MeterDatabases db) {
            base.Channel.DeleteMeterDb(meterId, db);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteMeterDb(int meterId, Osprey.Common.DataContracts.MeterDatabases db, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteMeterDb(meterId, db, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteMeterDb(System.IAsyncResult result) {
            base.Channel.EndDeleteMeterDb(result);
        }
        
        private System.IAsyncResult OnBeginDeleteMeterDb(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // The enum is unboxed to MeterDatabases, the type the caller boxed. Unboxing an enum
            // also succeeds when the boxed value is its underlying integral type.
            Osprey.Common.DataContracts.MeterDatabases db = ((Osprey.Common.DataContracts.MeterDatabases)(inValues[1]));
            return this.BeginDeleteMeterDb(meterId, db, callback, asyncState);
        }
        
        /// <summary>
        /// No value comes back from EndDeleteMeterDb, so null is returned as for the other void
        /// operations.
        /// </summary>
        private object[] OnEndDeleteMeterDb(System.IAsyncResult result) {
            this.EndDeleteMeterDb(result);
            return null;
        }
        
        private void OnDeleteMeterDbCompleted(object state) {
            if ((this.DeleteMeterDbCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteMeterDbCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteMeterDbAsync(int meterId, Osprey.Common.DataContracts.MeterDatabases db) {
            // This passes a null userState on to the overload that takes one, so
            // DeleteMeterDbCompleted handlers see e.UserState as null.
            this.DeleteMeterDbAsync(meterId, db, null);
        }
    }
}
