namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MeterMonitorsServiceClient : System.ServiceModel.ClientBase<MeterMonitorsService>, MeterMonitorsService {
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginGetMeterMonitorsDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndGetMeterMonitorsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterMonitorsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginGetMeterGroupsForMeterPointDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndGetMeterGroupsForMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterGroupsForMeterPointCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginGetSelectedMeterMonitorDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndGetSelectedMeterMonitorDelegate;
        
        private System.Threading.SendOrPostCallback onGetSelectedMeterMonitorCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginCheckMeterMonitorExistsDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndCheckMeterMonitorExistsDelegate;
        
        private System.Threading.SendOrPostCallback onCheckMeterMonitorExistsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginInsertMeterMonitorDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndInsertMeterMonitorDelegate;
        
        private System.Threading.SendOrPostCallback onInsertMeterMonitorCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginDeleteMeterMonitorDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndDeleteMeterMonitorDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMeterMonitorCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginDeleteAllMeterMonitorsDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndDeleteAllMeterMonitorsDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteAllMeterMonitorsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginUpdateMeterMonitorsDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndUpdateMeterMonitorsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateMeterMonitorsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginListMeterMonitorsDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndListMeterMonitorsDelegate;
        
        private System.Threading.SendOrPostCallback onListMeterMonitorsCompletedDelegate;

        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginGetMonitorActivePeriodsDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndGetMonitorActivePeriodsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMonitorActivePeriodsCompletedDelegate;


        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <remarks/>
        public MeterMonitorsServiceClient() {
        }
        
        /// <remarks/>
        public MeterMonitorsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public MeterMonitorsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public MeterMonitorsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public MeterMonitorsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCoo" +
                            "kieContainerBindingElement.");
                }
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetMeterMonitorsCompletedEventArgs> GetMeterMonitorsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetMeterGroupsForMeterPointCompletedEventArgs> GetMeterGroupsForMeterPointCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetSelectedMeterMonitorCompletedEventArgs> GetSelectedMeterMonitorCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CheckMeterMonitorExistsCompletedEventArgs> CheckMeterMonitorExistsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<InsertMeterMonitorCompletedEventArgs> InsertMeterMonitorCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteMeterMonitorCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteAllMeterMonitorsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateMeterMonitorsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ListMeterMonitorsCompletedEventArgs> ListMeterMonitorsCompleted;

        /// <remarks/>
        public event System.EventHandler<GetMonitorActivePeriodsCompletedEventArgs> GetMonitorActivePeriodsCompleted;

        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginGetMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterMonitors(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> MeterMonitorsService.EndGetMeterMonitors(System.IAsyncResult result) {
            return base.Channel.EndGetMeterMonitors(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginGetMeterMonitors(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMeterMonitors(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> retVal = ((MeterMonitorsService)(this)).EndGetMeterMonitors(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterMonitorsCompleted(object state) {
            if ((this.GetMeterMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterMonitorsCompleted(this, new GetMeterMonitorsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMeterMonitorsAsync(int meteringConfigId) {
            this.GetMeterMonitorsAsync(meteringConfigId, null);
        }
        
        /// <remarks/>
        public void GetMeterMonitorsAsync(int meteringConfigId, object userState) {
            if ((this.onBeginGetMeterMonitorsDelegate == null)) {
                this.onBeginGetMeterMonitorsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginGetMeterMonitors);
            }
            if ((this.onEndGetMeterMonitorsDelegate == null)) {
                this.onEndGetMeterMonitorsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndGetMeterMonitors);
            }
            if ((this.onGetMeterMonitorsCompletedDelegate == null)) {
                this.onGetMeterMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterMonitorsDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMeterMonitorsDelegate, this.onGetMeterMonitorsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginGetMeterGroupsForMeterPoint(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterGroupsForMeterPoint(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>> MeterMonitorsService.EndGetMeterGroupsForMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndGetMeterGroupsForMeterPoint(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterGroupsForMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginGetMeterGroupsForMeterPoint(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMeterGroupsForMeterPoint(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>> retVal = ((MeterMonitorsService)(this)).EndGetMeterGroupsForMeterPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterGroupsForMeterPointCompleted(object state) {
            if ((this.GetMeterGroupsForMeterPointCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterGroupsForMeterPointCompleted(this, new GetMeterGroupsForMeterPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMeterGroupsForMeterPointAsync(int meteringConfigId) {
            this.GetMeterGroupsForMeterPointAsync(meteringConfigId, null);
        }
        
        /// <remarks/>
        public void GetMeterGroupsForMeterPointAsync(int meteringConfigId, object userState) {
            if ((this.onBeginGetMeterGroupsForMeterPointDelegate == null)) {
                this.onBeginGetMeterGroupsForMeterPointDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginGetMeterGroupsForMeterPoint);
            }
            if ((this.onEndGetMeterGroupsForMeterPointDelegate == null)) {
                this.onEndGetMeterGroupsForMeterPointDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndGetMeterGroupsForMeterPoint);
            }
            if ((this.onGetMeterGroupsForMeterPointCompletedDelegate == null)) {
                this.onGetMeterGroupsForMeterPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterGroupsForMeterPointCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterGroupsForMeterPointDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMeterGroupsForMeterPointDelegate, this.onGetMeterGroupsForMeterPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginGetSelectedMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSelectedMeterMonitor(meterMonitorId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.MeterMonitor MeterMonitorsService.EndGetSelectedMeterMonitor(System.IAsyncResult result) {
            return base.Channel.EndGetSelectedMeterMonitor(result);
        }
        
        private System.IAsyncResult OnBeginGetSelectedMeterMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterMonitorId = ((int)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginGetSelectedMeterMonitor(meterMonitorId, callback, asyncState);
        }
        
        private object[] OnEndGetSelectedMeterMonitor(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeterMonitor retVal = ((MeterMonitorsService)(this)).EndGetSelectedMeterMonitor(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSelectedMeterMonitorCompleted(object state) {
            if ((this.GetSelectedMeterMonitorCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSelectedMeterMonitorCompleted(this, new GetSelectedMeterMonitorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetSelectedMeterMonitorAsync(int meterMonitorId) {
            this.GetSelectedMeterMonitorAsync(meterMonitorId, null);
        }
        
        /// <remarks/>
        public void GetSelectedMeterMonitorAsync(int meterMonitorId, object userState) {
            if ((this.onBeginGetSelectedMeterMonitorDelegate == null)) {
                this.onBeginGetSelectedMeterMonitorDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginGetSelectedMeterMonitor);
            }
            if ((this.onEndGetSelectedMeterMonitorDelegate == null)) {
                this.onEndGetSelectedMeterMonitorDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndGetSelectedMeterMonitor);
            }
            if ((this.onGetSelectedMeterMonitorCompletedDelegate == null)) {
                this.onGetSelectedMeterMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSelectedMeterMonitorCompleted);
            }
            base.InvokeAsync(this.onBeginGetSelectedMeterMonitorDelegate, new object[] {
                        meterMonitorId}, this.onEndGetSelectedMeterMonitorDelegate, this.onGetSelectedMeterMonitorCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginCheckMeterMonitorExists(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckMeterMonitorExists(meterMonitor, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool MeterMonitorsService.EndCheckMeterMonitorExists(System.IAsyncResult result) {
            return base.Channel.EndCheckMeterMonitorExists(result);
        }
        
        private System.IAsyncResult OnBeginCheckMeterMonitorExists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeterMonitor meterMonitor = ((Osprey.Common.DataContracts.MeterMonitor)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginCheckMeterMonitorExists(meterMonitor, callback, asyncState);
        }
        
        private object[] OnEndCheckMeterMonitorExists(System.IAsyncResult result) {
            bool retVal = ((MeterMonitorsService)(this)).EndCheckMeterMonitorExists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckMeterMonitorExistsCompleted(object state) {
            if ((this.CheckMeterMonitorExistsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.CheckMeterMonitorExistsCompleted(this, new CheckMeterMonitorExistsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CheckMeterMonitorExistsAsync(Osprey.Common.DataContracts.MeterMonitor meterMonitor) {
            this.CheckMeterMonitorExistsAsync(meterMonitor, null);
        }
        
        /// <remarks/>
        public void CheckMeterMonitorExistsAsync(Osprey.Common.DataContracts.MeterMonitor meterMonitor, object userState) {
            if ((this.onBeginCheckMeterMonitorExistsDelegate == null)) {
                this.onBeginCheckMeterMonitorExistsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginCheckMeterMonitorExists);
            }
            if ((this.onEndCheckMeterMonitorExistsDelegate == null)) {
                this.onEndCheckMeterMonitorExistsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndCheckMeterMonitorExists);
            }
            if ((this.onCheckMeterMonitorExistsCompletedDelegate == null)) {
                this.onCheckMeterMonitorExistsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckMeterMonitorExistsCompleted);
            }
            base.InvokeAsync(this.onBeginCheckMeterMonitorExistsDelegate, new object[] {
                        meterMonitor}, this.onEndCheckMeterMonitorExistsDelegate, this.onCheckMeterMonitorExistsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginInsertMeterMonitor(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertMeterMonitor(meterMonitor, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int MeterMonitorsService.EndInsertMeterMonitor(System.IAsyncResult result) {
            return base.Channel.EndInsertMeterMonitor(result);
        }
        
        private System.IAsyncResult OnBeginInsertMeterMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeterMonitor meterMonitor = ((Osprey.Common.DataContracts.MeterMonitor)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginInsertMeterMonitor(meterMonitor, callback, asyncState);
        }
        
        private object[] OnEndInsertMeterMonitor(System.IAsyncResult result) {
            int retVal = ((MeterMonitorsService)(this)).EndInsertMeterMonitor(result);
            return new object[] {
                    retVal};
        }
        
        private void OnInsertMeterMonitorCompleted(object state) {
            if ((this.InsertMeterMonitorCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.InsertMeterMonitorCompleted(this, new InsertMeterMonitorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void InsertMeterMonitorAsync(Osprey.Common.DataContracts.MeterMonitor meterMonitor) {
            this.InsertMeterMonitorAsync(meterMonitor, null);
        }
        
        /// <remarks/>
        public void InsertMeterMonitorAsync(Osprey.Common.DataContracts.MeterMonitor meterMonitor, object userState) {
            if ((this.onBeginInsertMeterMonitorDelegate == null)) {
                this.onBeginInsertMeterMonitorDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginInsertMeterMonitor);
            }
            if ((this.onEndInsertMeterMonitorDelegate == null)) {
                this.onEndInsertMeterMonitorDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndInsertMeterMonitor);
            }
            if ((this.onInsertMeterMonitorCompletedDelegate == null)) {
                this.onInsertMeterMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertMeterMonitorCompleted);
            }
            base.InvokeAsync(this.onBeginInsertMeterMonitorDelegate, new object[] {
                        meterMonitor}, this.onEndInsertMeterMonitorDelegate, this.onInsertMeterMonitorCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginDeleteMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteMeterMonitor(meterMonitorId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterMonitorsService.EndDeleteMeterMonitor(System.IAsyncResult result) {
            base.Channel.EndDeleteMeterMonitor(result);
        }
        
        private System.IAsyncResult OnBeginDeleteMeterMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterMonitorId = ((int)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginDeleteMeterMonitor(meterMonitorId, callback, asyncState);
        }
        
        private object[] OnEndDeleteMeterMonitor(System.IAsyncResult result) {
            ((MeterMonitorsService)(this)).EndDeleteMeterMonitor(result);
            return null;
        }
        
        private void OnDeleteMeterMonitorCompleted(object state) {
            if ((this.DeleteMeterMonitorCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteMeterMonitorCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteMeterMonitorAsync(int meterMonitorId) {
            this.DeleteMeterMonitorAsync(meterMonitorId, null);
        }
        
        /// <remarks/>
        public void DeleteMeterMonitorAsync(int meterMonitorId, object userState) {
            if ((this.onBeginDeleteMeterMonitorDelegate == null)) {
                this.onBeginDeleteMeterMonitorDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginDeleteMeterMonitor);
            }
            if ((this.onEndDeleteMeterMonitorDelegate == null)) {
                this.onEndDeleteMeterMonitorDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndDeleteMeterMonitor);
            }
            if ((this.onDeleteMeterMonitorCompletedDelegate == null)) {
                this.onDeleteMeterMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMeterMonitorCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteMeterMonitorDelegate, new object[] {
                        meterMonitorId}, this.onEndDeleteMeterMonitorDelegate, this.onDeleteMeterMonitorCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginDeleteAllMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteAllMeterMonitors(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterMonitorsService.EndDeleteAllMeterMonitors(System.IAsyncResult result) {
            base.Channel.EndDeleteAllMeterMonitors(result);
        }
        
        private System.IAsyncResult OnBeginDeleteAllMeterMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginDeleteAllMeterMonitors(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndDeleteAllMeterMonitors(System.IAsyncResult result) {
            ((MeterMonitorsService)(this)).EndDeleteAllMeterMonitors(result);
            return null;
        }
        
        private void OnDeleteAllMeterMonitorsCompleted(object state) {
            if ((this.DeleteAllMeterMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteAllMeterMonitorsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteAllMeterMonitorsAsync(int meteringConfigId) {
            this.DeleteAllMeterMonitorsAsync(meteringConfigId, null);
        }
        
        /// <remarks/>
        public void DeleteAllMeterMonitorsAsync(int meteringConfigId, object userState) {
            if ((this.onBeginDeleteAllMeterMonitorsDelegate == null)) {
                this.onBeginDeleteAllMeterMonitorsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginDeleteAllMeterMonitors);
            }
            if ((this.onEndDeleteAllMeterMonitorsDelegate == null)) {
                this.onEndDeleteAllMeterMonitorsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndDeleteAllMeterMonitors);
            }
            if ((this.onDeleteAllMeterMonitorsCompletedDelegate == null)) {
                this.onDeleteAllMeterMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteAllMeterMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteAllMeterMonitorsDelegate, new object[] {
                        meteringConfigId}, this.onEndDeleteAllMeterMonitorsDelegate, this.onDeleteAllMeterMonitorsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginUpdateMeterMonitors(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateMeterMonitors(meterMonitor, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterMonitorsService.EndUpdateMeterMonitors(System.IAsyncResult result) {
            base.Channel.EndUpdateMeterMonitors(result);
        }
        
        private System.IAsyncResult OnBeginUpdateMeterMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeterMonitor meterMonitor = ((Osprey.Common.DataContracts.MeterMonitor)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginUpdateMeterMonitors(meterMonitor, callback, asyncState);
        }
        
        private object[] OnEndUpdateMeterMonitors(System.IAsyncResult result) {
            ((MeterMonitorsService)(this)).EndUpdateMeterMonitors(result);
            return null;
        }
        
        private void OnUpdateMeterMonitorsCompleted(object state) {
            if ((this.UpdateMeterMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateMeterMonitorsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateMeterMonitorsAsync(Osprey.Common.DataContracts.MeterMonitor meterMonitor) {
            this.UpdateMeterMonitorsAsync(meterMonitor, null);
        }
        
        /// <remarks/>
        public void UpdateMeterMonitorsAsync(Osprey.Common.DataContracts.MeterMonitor meterMonitor, object userState) {
            if ((this.onBeginUpdateMeterMonitorsDelegate == null)) {
                this.onBeginUpdateMeterMonitorsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginUpdateMeterMonitors);
            }
            if ((this.onEndUpdateMeterMonitorsDelegate == null)) {
                this.onEndUpdateMeterMonitorsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndUpdateMeterMonitors);
            }
            if ((this.onUpdateMeterMonitorsCompletedDelegate == null)) {
                this.onUpdateMeterMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateMeterMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateMeterMonitorsDelegate, new object[] {
                        meterMonitor}, this.onEndUpdateMeterMonitorsDelegate, this.onUpdateMeterMonitorsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginListMeterMonitors(System.Collections.Generic.List<int> ids, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListMeterMonitors(ids, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> MeterMonitorsService.EndListMeterMonitors(System.IAsyncResult result) {
            return base.Channel.EndListMeterMonitors(result);
        }
        
        private System.IAsyncResult OnBeginListMeterMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<int> ids = ((System.Collections.Generic.List<int>)(inValues[0]));
            return ((MeterMonitorsService)(this)).BeginListMeterMonitors(ids, callback, asyncState);
        }
        
        private object[] OnEndListMeterMonitors(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> retVal = ((MeterMonitorsService)(this)).EndListMeterMonitors(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListMeterMonitorsCompleted(object state) {
            if ((this.ListMeterMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListMeterMonitorsCompleted(this, new ListMeterMonitorsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ListMeterMonitorsAsync(System.Collections.Generic.List<int> ids) {
            this.ListMeterMonitorsAsync(ids, null);
        }
        
        /// <remarks/>
        public void ListMeterMonitorsAsync(System.Collections.Generic.List<int> ids, object userState) {
            if ((this.onBeginListMeterMonitorsDelegate == null)) {
                this.onBeginListMeterMonitorsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginListMeterMonitors);
            }
            if ((this.onEndListMeterMonitorsDelegate == null)) {
                this.onEndListMeterMonitorsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndListMeterMonitors);
            }
            if ((this.onListMeterMonitorsCompletedDelegate == null)) {
                this.onListMeterMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListMeterMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginListMeterMonitorsDelegate, new object[] {
                        ids}, this.onEndListMeterMonitorsDelegate, this.onListMeterMonitorsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterMonitorsService.BeginGetMonitorActivePeriods(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetMonitorActivePeriods(meterPointId, dateFrom, dateTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitorActiveSpan> MeterMonitorsService.EndGetMonitorActivePeriods(System.IAsyncResult result)
        {
            return base.Channel.EndGetMonitorActivePeriods(result);
        }
        
        private System.IAsyncResult OnBeginGetMonitorActivePeriods(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterPointId = ((int)(inValues[0]));
            System.DateTime dateFrom = ((System.DateTime)(inValues[1]));
            System.DateTime dateTo = ((System.DateTime)(inValues[2]));
            return ((MeterMonitorsService)(this)).BeginGetMonitorActivePeriods(meterPointId, dateFrom, dateTo, callback, asyncState);
        }
        
        private object[] OnEndGetMonitorActivePeriods(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitorActiveSpan> retVal = ((MeterMonitorsService)(this)).EndGetMonitorActivePeriods(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMonitorActivePeriodsCompleted(object state)
        {
            if ((this.GetMonitorActivePeriodsCompleted != null))
            {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMonitorActivePeriodsCompleted(this, new GetMonitorActivePeriodsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMonitorActivePeriodsAsync(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo)
        {
            this.GetMonitorActivePeriodsAsync(meterPointId, dateFrom, dateTo, null);
        }
        
        /// <remarks/>
        public void GetMonitorActivePeriodsAsync(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, object userState)
        {
            if ((this.onBeginGetMonitorActivePeriodsDelegate == null))
            {
                this.onBeginGetMonitorActivePeriodsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginGetMonitorActivePeriods);
            }
            if ((this.onEndGetMonitorActivePeriodsDelegate == null))
            {
                this.onEndGetMonitorActivePeriodsDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndGetMonitorActivePeriods);
            }
            if ((this.onGetMonitorActivePeriodsCompletedDelegate == null))
            {
                this.onGetMonitorActivePeriodsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMonitorActivePeriodsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMonitorActivePeriodsDelegate, new object[] {
                        meterPointId,
                        dateFrom,
                        dateTo}, this.onEndGetMonitorActivePeriodsDelegate, this.onGetMonitorActivePeriodsCompletedDelegate, userState);
        }
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <remarks/>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <remarks/>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<MeterMonitorsService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override MeterMonitorsService CreateChannel() {
            return new MeterMonitorsServiceClientChannel(this);
        }
        
        private class MeterMonitorsServiceClientChannel : System.ServiceModel.ClientBase<MeterMonitorsService>.ChannelBase<MeterMonitorsService>, MeterMonitorsService {
            
            public MeterMonitorsServiceClientChannel(System.ServiceModel.ClientBase<MeterMonitorsService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringConfigId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeterMonitors", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> EndGetMeterMonitors(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>)(base.EndInvoke("GetMeterMonitors", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMeterGroupsForMeterPoint(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringConfigId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeterGroupsForMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>> EndGetMeterGroupsForMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>> _result = ((System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>>)(base.EndInvoke("GetMeterGroupsForMeterPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetSelectedMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterMonitorId;
                System.IAsyncResult _result = base.BeginInvoke("GetSelectedMeterMonitor", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.MeterMonitor EndGetSelectedMeterMonitor(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.MeterMonitor _result = ((Osprey.Common.DataContracts.MeterMonitor)(base.EndInvoke("GetSelectedMeterMonitor", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginCheckMeterMonitorExists(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterMonitor;
                System.IAsyncResult _result = base.BeginInvoke("CheckMeterMonitorExists", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndCheckMeterMonitorExists(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("CheckMeterMonitorExists", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginInsertMeterMonitor(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterMonitor;
                System.IAsyncResult _result = base.BeginInvoke("InsertMeterMonitor", _args, callback, asyncState);
                return _result;
            }
            
            public int EndInsertMeterMonitor(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("InsertMeterMonitor", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginDeleteMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterMonitorId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteMeterMonitor", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteMeterMonitor(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteMeterMonitor", _args, result);
            }
            
            public System.IAsyncResult BeginDeleteAllMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringConfigId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteAllMeterMonitors", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteAllMeterMonitors(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteAllMeterMonitors", _args, result);
            }
            
            public System.IAsyncResult BeginUpdateMeterMonitors(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterMonitor;
                System.IAsyncResult _result = base.BeginInvoke("UpdateMeterMonitors", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateMeterMonitors(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateMeterMonitors", _args, result);
            }
            
            public System.IAsyncResult BeginListMeterMonitors(System.Collections.Generic.List<int> ids, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = ids;
                System.IAsyncResult _result = base.BeginInvoke("ListMeterMonitors", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> EndListMeterMonitors(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor>)(base.EndInvoke("ListMeterMonitors", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMonitorActivePeriods(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState)
            {
                object[] _args = new object[3];
                _args[0] = meterPointId;
                _args[1] = dateFrom;
                _args[2] = dateTo;
                System.IAsyncResult _result = base.BeginInvoke("GetMonitorActivePeriods", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitorActiveSpan> EndGetMonitorActivePeriods(System.IAsyncResult result)
            {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitorActiveSpan> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitorActiveSpan>)(base.EndInvoke("GetMonitorActivePeriods", _args, result)));
                return _result;
            }
        }
    }
}
