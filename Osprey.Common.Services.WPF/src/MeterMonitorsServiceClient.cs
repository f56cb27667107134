namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MeterMonitorsServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>, Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService {
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginGetMeterMonitorsDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndGetMeterMonitorsDelegate;
        private System.Threading.SendOrPostCallback onGetMeterMonitorsCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginGetMeterGroupsForMeterPointDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndGetMeterGroupsForMeterPointDelegate;
        private System.Threading.SendOrPostCallback onGetMeterGroupsForMeterPointCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginGetSelectedMeterMonitorDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndGetSelectedMeterMonitorDelegate;
        private System.Threading.SendOrPostCallback onGetSelectedMeterMonitorCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginCheckMeterMonitorExistsDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndCheckMeterMonitorExistsDelegate;
        private System.Threading.SendOrPostCallback onCheckMeterMonitorExistsCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginInsertMeterMonitorDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndInsertMeterMonitorDelegate;
        private System.Threading.SendOrPostCallback onInsertMeterMonitorCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginDeleteMeterMonitorDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndDeleteMeterMonitorDelegate;
        private System.Threading.SendOrPostCallback onDeleteMeterMonitorCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginDeleteAllMeterMonitorsDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndDeleteAllMeterMonitorsDelegate;
        private System.Threading.SendOrPostCallback onDeleteAllMeterMonitorsCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginUpdateMeterMonitorsDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndUpdateMeterMonitorsDelegate;
        private System.Threading.SendOrPostCallback onUpdateMeterMonitorsCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginListMeterMonitorsDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndListMeterMonitorsDelegate;
        private System.Threading.SendOrPostCallback onListMeterMonitorsCompletedDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate onBeginGetMonitorActivePeriodsDelegate;
        private System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate onEndGetMonitorActivePeriodsDelegate;
        private System.Threading.SendOrPostCallback onGetMonitorActivePeriodsCompletedDelegate;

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
        public Osprey.Common.DataContracts.MeterMonitor[] GetMeterMonitors(int meteringConfigId) {
            return base.Channel.GetMeterMonitors(meteringConfigId);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterMonitors(meteringConfigId, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MeterMonitor[] EndGetMeterMonitors(System.IAsyncResult result) {
            return base.Channel.EndGetMeterMonitors(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return this.BeginGetMeterMonitors(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMeterMonitors(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeterMonitor[] retVal = this.EndGetMeterMonitors(result);
            return new object[] {
                    retVal};
        }

        private void OnGetMeterMonitorsCompleted(object state) {
            if ((this.GetMeterMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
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
                this.onBeginGetMeterMonitorsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginGetMeterMonitors);
            }
            if ((this.onEndGetMeterMonitorsDelegate == null)) {
                this.onEndGetMeterMonitorsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndGetMeterMonitors);
            }
            if ((this.onGetMeterMonitorsCompletedDelegate == null)) {
                this.onGetMeterMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterMonitorsDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMeterMonitorsDelegate, this.onGetMeterMonitorsCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.Generic.Dictionary<string, Osprey.Common.DataContracts.MeterMonitor[]> GetMeterGroupsForMeterPoint(int meteringConfigId) {
            return base.Channel.GetMeterGroupsForMeterPoint(meteringConfigId);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeterGroupsForMeterPoint(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterGroupsForMeterPoint(meteringConfigId, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<string, Osprey.Common.DataContracts.MeterMonitor[]> EndGetMeterGroupsForMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndGetMeterGroupsForMeterPoint(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterGroupsForMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return this.BeginGetMeterGroupsForMeterPoint(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMeterGroupsForMeterPoint(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, Osprey.Common.DataContracts.MeterMonitor[]> retVal = this.EndGetMeterGroupsForMeterPoint(result);
            return new object[] {
                    retVal};
        }

        private void OnGetMeterGroupsForMeterPointCompleted(object state) {
            if ((this.GetMeterGroupsForMeterPointCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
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
                this.onBeginGetMeterGroupsForMeterPointDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginGetMeterGroupsForMeterPoint);
            }
            if ((this.onEndGetMeterGroupsForMeterPointDelegate == null)) {
                this.onEndGetMeterGroupsForMeterPointDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndGetMeterGroupsForMeterPoint);
            }
            if ((this.onGetMeterGroupsForMeterPointCompletedDelegate == null)) {
                this.onGetMeterGroupsForMeterPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterGroupsForMeterPointCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterGroupsForMeterPointDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMeterGroupsForMeterPointDelegate, this.onGetMeterGroupsForMeterPointCompletedDelegate, userState);
        }

        /// <remarks/>
        public Osprey.Common.DataContracts.MeterMonitor GetSelectedMeterMonitor(int meterMonitorId) {
            return base.Channel.GetSelectedMeterMonitor(meterMonitorId);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSelectedMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSelectedMeterMonitor(meterMonitorId, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MeterMonitor EndGetSelectedMeterMonitor(System.IAsyncResult result) {
            return base.Channel.EndGetSelectedMeterMonitor(result);
        }
        
        private System.IAsyncResult OnBeginGetSelectedMeterMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterMonitorId = ((int)(inValues[0]));
            return this.BeginGetSelectedMeterMonitor(meterMonitorId, callback, asyncState);
        }
        
        private object[] OnEndGetSelectedMeterMonitor(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeterMonitor retVal = this.EndGetSelectedMeterMonitor(result);
            return new object[] {
                    retVal};
        }

        private void OnGetSelectedMeterMonitorCompleted(object state) {
            if ((this.GetSelectedMeterMonitorCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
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
                this.onBeginGetSelectedMeterMonitorDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginGetSelectedMeterMonitor);
            }
            if ((this.onEndGetSelectedMeterMonitorDelegate == null)) {
                this.onEndGetSelectedMeterMonitorDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndGetSelectedMeterMonitor);
            }
            if ((this.onGetSelectedMeterMonitorCompletedDelegate == null)) {
                this.onGetSelectedMeterMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSelectedMeterMonitorCompleted);
            }
            base.InvokeAsync(this.onBeginGetSelectedMeterMonitorDelegate, new object[] {
                        meterMonitorId}, this.onEndGetSelectedMeterMonitorDelegate, this.onGetSelectedMeterMonitorCompletedDelegate, userState);
        }

        /// <remarks/>
        public bool CheckMeterMonitorExists(Osprey.Common.DataContracts.MeterMonitor meterMonitor) {
            return base.Channel.CheckMeterMonitorExists(meterMonitor);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckMeterMonitorExists(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckMeterMonitorExists(meterMonitor, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCheckMeterMonitorExists(System.IAsyncResult result) {
            return base.Channel.EndCheckMeterMonitorExists(result);
        }
        
        private System.IAsyncResult OnBeginCheckMeterMonitorExists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeterMonitor meterMonitor = ((Osprey.Common.DataContracts.MeterMonitor)(inValues[0]));
            return this.BeginCheckMeterMonitorExists(meterMonitor, callback, asyncState);
        }
        
        private object[] OnEndCheckMeterMonitorExists(System.IAsyncResult result) {
            bool retVal = this.EndCheckMeterMonitorExists(result);
            return new object[] {
                    retVal};
        }

        private void OnCheckMeterMonitorExistsCompleted(object state) {
            if ((this.CheckMeterMonitorExistsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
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
                this.onBeginCheckMeterMonitorExistsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginCheckMeterMonitorExists);
            }
            if ((this.onEndCheckMeterMonitorExistsDelegate == null)) {
                this.onEndCheckMeterMonitorExistsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndCheckMeterMonitorExists);
            }
            if ((this.onCheckMeterMonitorExistsCompletedDelegate == null)) {
                this.onCheckMeterMonitorExistsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckMeterMonitorExistsCompleted);
            }
            base.InvokeAsync(this.onBeginCheckMeterMonitorExistsDelegate, new object[] {
                        meterMonitor}, this.onEndCheckMeterMonitorExistsDelegate, this.onCheckMeterMonitorExistsCompletedDelegate, userState);
        }

        /// <remarks/>
        public int InsertMeterMonitor(Osprey.Common.DataContracts.MeterMonitor meterMonitor) {
            return base.Channel.InsertMeterMonitor(meterMonitor);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginInsertMeterMonitor(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginInsertMeterMonitor(meterMonitor, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndInsertMeterMonitor(System.IAsyncResult result) {
            return base.Channel.EndInsertMeterMonitor(result);
        }
        
        private System.IAsyncResult OnBeginInsertMeterMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeterMonitor meterMonitor = ((Osprey.Common.DataContracts.MeterMonitor)(inValues[0]));
            return this.BeginInsertMeterMonitor(meterMonitor, callback, asyncState);
        }
        
        private object[] OnEndInsertMeterMonitor(System.IAsyncResult result) {
            int retVal = this.EndInsertMeterMonitor(result);
            return new object[] {
                    retVal};
        }

        private void OnInsertMeterMonitorCompleted(object state) {
            if ((this.InsertMeterMonitorCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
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
                this.onBeginInsertMeterMonitorDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginInsertMeterMonitor);
            }
            if ((this.onEndInsertMeterMonitorDelegate == null)) {
                this.onEndInsertMeterMonitorDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndInsertMeterMonitor);
            }
            if ((this.onInsertMeterMonitorCompletedDelegate == null)) {
                this.onInsertMeterMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnInsertMeterMonitorCompleted);
            }
            base.InvokeAsync(this.onBeginInsertMeterMonitorDelegate, new object[] {
                        meterMonitor}, this.onEndInsertMeterMonitorDelegate, this.onInsertMeterMonitorCompletedDelegate, userState);
        }

        /// <remarks/>
        public void DeleteMeterMonitor(int meterMonitorId) {
            base.Channel.DeleteMeterMonitor(meterMonitorId);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteMeterMonitor(int meterMonitorId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteMeterMonitor(meterMonitorId, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteMeterMonitor(System.IAsyncResult result) {
            base.Channel.EndDeleteMeterMonitor(result);
        }
        
        private System.IAsyncResult OnBeginDeleteMeterMonitor(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterMonitorId = ((int)(inValues[0]));
            return this.BeginDeleteMeterMonitor(meterMonitorId, callback, asyncState);
        }
        
        private object[] OnEndDeleteMeterMonitor(System.IAsyncResult result) {
            this.EndDeleteMeterMonitor(result);
            return null;
        }

        private void OnDeleteMeterMonitorCompleted(object state) {
            if ((this.DeleteMeterMonitorCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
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
                this.onBeginDeleteMeterMonitorDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginDeleteMeterMonitor);
            }
            if ((this.onEndDeleteMeterMonitorDelegate == null)) {
                this.onEndDeleteMeterMonitorDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndDeleteMeterMonitor);
            }
            if ((this.onDeleteMeterMonitorCompletedDelegate == null)) {
                this.onDeleteMeterMonitorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMeterMonitorCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteMeterMonitorDelegate, new object[] {
                        meterMonitorId}, this.onEndDeleteMeterMonitorDelegate, this.onDeleteMeterMonitorCompletedDelegate, userState);
        }

        /// <remarks/>
        public void DeleteAllMeterMonitors(int meteringConfigId) {
            base.Channel.DeleteAllMeterMonitors(meteringConfigId);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteAllMeterMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteAllMeterMonitors(meteringConfigId, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteAllMeterMonitors(System.IAsyncResult result) {
            base.Channel.EndDeleteAllMeterMonitors(result);
        }
        
        private System.IAsyncResult OnBeginDeleteAllMeterMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return this.BeginDeleteAllMeterMonitors(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndDeleteAllMeterMonitors(System.IAsyncResult result) {
            this.EndDeleteAllMeterMonitors(result);
            return null;
        }

        private void OnDeleteAllMeterMonitorsCompleted(object state) {
            if ((this.DeleteAllMeterMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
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
                this.onBeginDeleteAllMeterMonitorsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginDeleteAllMeterMonitors);
            }
            if ((this.onEndDeleteAllMeterMonitorsDelegate == null)) {
                this.onEndDeleteAllMeterMonitorsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndDeleteAllMeterMonitors);
            }
            if ((this.onDeleteAllMeterMonitorsCompletedDelegate == null)) {
                this.onDeleteAllMeterMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteAllMeterMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteAllMeterMonitorsDelegate, new object[] {
                        meteringConfigId}, this.onEndDeleteAllMeterMonitorsDelegate, this.onDeleteAllMeterMonitorsCompletedDelegate, userState);
        }

        /// <remarks/>
        public void UpdateMeterMonitors(Osprey.Common.DataContracts.MeterMonitor meterMonitor) {
            base.Channel.UpdateMeterMonitors(meterMonitor);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateMeterMonitors(Osprey.Common.DataContracts.MeterMonitor meterMonitor, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateMeterMonitors(meterMonitor, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateMeterMonitors(System.IAsyncResult result) {
            base.Channel.EndUpdateMeterMonitors(result);
        }
        
        private System.IAsyncResult OnBeginUpdateMeterMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeterMonitor meterMonitor = ((Osprey.Common.DataContracts.MeterMonitor)(inValues[0]));
            return this.BeginUpdateMeterMonitors(meterMonitor, callback, asyncState);
        }
        
        private object[] OnEndUpdateMeterMonitors(System.IAsyncResult result) {
            this.EndUpdateMeterMonitors(result);
            return null;
        }

        private void OnUpdateMeterMonitorsCompleted(object state) {
            if ((this.UpdateMeterMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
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
                this.onBeginUpdateMeterMonitorsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginUpdateMeterMonitors);
            }
            if ((this.onEndUpdateMeterMonitorsDelegate == null)) {
                this.onEndUpdateMeterMonitorsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndUpdateMeterMonitors);
            }
            if ((this.onUpdateMeterMonitorsCompletedDelegate == null)) {
                this.onUpdateMeterMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateMeterMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateMeterMonitorsDelegate, new object[] {
                        meterMonitor}, this.onEndUpdateMeterMonitorsDelegate, this.onUpdateMeterMonitorsCompletedDelegate, userState);
        }

        /// <remarks/>
        public Osprey.Common.DataContracts.MeterMonitor[] ListMeterMonitors(int[] ids) {
            return base.Channel.ListMeterMonitors(ids);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListMeterMonitors(int[] ids, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListMeterMonitors(ids, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MeterMonitor[] EndListMeterMonitors(System.IAsyncResult result) {
            return base.Channel.EndListMeterMonitors(result);
        }
        
        private System.IAsyncResult OnBeginListMeterMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int[] ids = ((int[])(inValues[0]));
            return this.BeginListMeterMonitors(ids, callback, asyncState);
        }
        
        private object[] OnEndListMeterMonitors(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeterMonitor[] retVal = this.EndListMeterMonitors(result);
            return new object[] {
                    retVal};
        }

        private void OnListMeterMonitorsCompleted(object state) {
            if ((this.ListMeterMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListMeterMonitorsCompleted(this, new ListMeterMonitorsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ListMeterMonitorsAsync(int[] ids) {
            this.ListMeterMonitorsAsync(ids, null);
        }

        /// <remarks/>
        public void ListMeterMonitorsAsync(int[] ids, object userState) {
            if ((this.onBeginListMeterMonitorsDelegate == null)) {
                this.onBeginListMeterMonitorsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginListMeterMonitors);
            }
            if ((this.onEndListMeterMonitorsDelegate == null)) {
                this.onEndListMeterMonitorsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndListMeterMonitors);
            }
            if ((this.onListMeterMonitorsCompletedDelegate == null)) {
                this.onListMeterMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListMeterMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginListMeterMonitorsDelegate, new object[] {
                        ids}, this.onEndListMeterMonitorsDelegate, this.onListMeterMonitorsCompletedDelegate, userState);
        }

        /// <remarks/>
        public Osprey.Common.DataContracts.MeterMonitorActiveSpan[] GetMonitorActivePeriods(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo) {
            return base.Channel.GetMonitorActivePeriods(meterPointId, dateFrom, dateTo);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMonitorActivePeriods(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMonitorActivePeriods(meterPointId, dateFrom, dateTo, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MeterMonitorActiveSpan[] EndGetMonitorActivePeriods(System.IAsyncResult result) {
            return base.Channel.EndGetMonitorActivePeriods(result);
        }
        
        private System.IAsyncResult OnBeginGetMonitorActivePeriods(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            System.DateTime dateFrom = ((System.DateTime)(inValues[1]));
            System.DateTime dateTo = ((System.DateTime)(inValues[2]));
            return this.BeginGetMonitorActivePeriods(meterPointId, dateFrom, dateTo, callback, asyncState);
        }
        
        private object[] OnEndGetMonitorActivePeriods(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeterMonitorActiveSpan[] retVal = this.EndGetMonitorActivePeriods(result);
            return new object[] {
                    retVal};
        }

        private void OnGetMonitorActivePeriodsCompleted(object state) {
            if ((this.GetMonitorActivePeriodsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMonitorActivePeriodsCompleted(this, new GetMonitorActivePeriodsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetMonitorActivePeriodsAsync(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo) {
            this.GetMonitorActivePeriodsAsync(meterPointId, dateFrom, dateTo, null);
        }

        /// <remarks/>
        public void GetMonitorActivePeriodsAsync(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, object userState) {
            if ((this.onBeginGetMonitorActivePeriodsDelegate == null)) {
                this.onBeginGetMonitorActivePeriodsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.BeginOperationDelegate(this.OnBeginGetMonitorActivePeriods);
            }
            if ((this.onEndGetMonitorActivePeriodsDelegate == null)) {
                this.onEndGetMonitorActivePeriodsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MeterMonitorsService>.EndOperationDelegate(this.OnEndGetMonitorActivePeriods);
            }
            if ((this.onGetMonitorActivePeriodsCompletedDelegate == null)) {
                this.onGetMonitorActivePeriodsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMonitorActivePeriodsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMonitorActivePeriodsDelegate, new object[] {
                        meterPointId,
                        dateFrom,
                        dateTo}, this.onEndGetMonitorActivePeriodsDelegate, this.onGetMonitorActivePeriodsCompletedDelegate, userState);
        }
    }
}
