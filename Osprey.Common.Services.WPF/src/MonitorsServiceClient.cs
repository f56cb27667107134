namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MonitorsServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>, Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService {
        
        private System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate onBeginListMonitorsDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate onEndListMonitorsDelegate;
        
        private System.Threading.SendOrPostCallback onListMonitorsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate onBeginListMonitorParameterTypesDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate onEndListMonitorParameterTypesDelegate;
        
        private System.Threading.SendOrPostCallback onListMonitorParameterTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate onBeginGetMonitorsDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate onEndGetMonitorsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMonitorsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate onBeginGetMonitorGroupsDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate onEndGetMonitorGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMonitorGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate onBeginGetMeterMonitorGroupsDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate onEndGetMeterMonitorGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterMonitorGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate onBeginGetMonitorsByGroupDelegate;
        
        private System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate onEndGetMonitorsByGroupDelegate;
        
        private System.Threading.SendOrPostCallback onGetMonitorsByGroupCompletedDelegate;
        
        public MonitorsServiceClient() {
        }
        
        public MonitorsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MonitorsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MonitorsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MonitorsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ListMonitorsCompletedEventArgs> ListMonitorsCompleted;
        
        public event System.EventHandler<ListMonitorParameterTypesCompletedEventArgs> ListMonitorParameterTypesCompleted;
        
        public event System.EventHandler<GetMonitorsCompletedEventArgs> GetMonitorsCompleted;
        
        public event System.EventHandler<GetMonitorGroupsCompletedEventArgs> GetMonitorGroupsCompleted;
        
        public event System.EventHandler<GetMeterMonitorGroupsCompletedEventArgs> GetMeterMonitorGroupsCompleted;
        
        public event System.EventHandler<GetMonitorsByGroupCompletedEventArgs> GetMonitorsByGroupCompleted;
        
        public Osprey.Common.DataContracts.MonitorDefinition[] ListMonitors() {
            return base.Channel.ListMonitors();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListMonitors(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListMonitors(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MonitorDefinition[] EndListMonitors(System.IAsyncResult result) {
            return base.Channel.EndListMonitors(result);
        }
        
        private System.IAsyncResult OnBeginListMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginListMonitors(callback, asyncState);
        }
        
        private object[] OnEndListMonitors(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MonitorDefinition[] retVal = this.EndListMonitors(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListMonitorsCompleted(object state) {
            if ((this.ListMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListMonitorsCompleted(this, new ListMonitorsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListMonitorsAsync() {
            this.ListMonitorsAsync(null);
        }
        
        public void ListMonitorsAsync(object userState) {
            if ((this.onBeginListMonitorsDelegate == null)) {
                this.onBeginListMonitorsDelegate = new System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate(this.OnBeginListMonitors);
            }
            if ((this.onEndListMonitorsDelegate == null)) {
                this.onEndListMonitorsDelegate = new System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate(this.OnEndListMonitors);
            }
            if ((this.onListMonitorsCompletedDelegate == null)) {
                this.onListMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginListMonitorsDelegate, null, this.onEndListMonitorsDelegate, this.onListMonitorsCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.MonitorParameterType[] ListMonitorParameterTypes() {
            return base.Channel.ListMonitorParameterTypes();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListMonitorParameterTypes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListMonitorParameterTypes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MonitorParameterType[] EndListMonitorParameterTypes(System.IAsyncResult result) {
            return base.Channel.EndListMonitorParameterTypes(result);
        }
        
        private System.IAsyncResult OnBeginListMonitorParameterTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginListMonitorParameterTypes(callback, asyncState);
        }
        
        private object[] OnEndListMonitorParameterTypes(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MonitorParameterType[] retVal = this.EndListMonitorParameterTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListMonitorParameterTypesCompleted(object state) {
            if ((this.ListMonitorParameterTypesCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListMonitorParameterTypesCompleted(this, new ListMonitorParameterTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListMonitorParameterTypesAsync() {
            this.ListMonitorParameterTypesAsync(null);
        }
        
        public void ListMonitorParameterTypesAsync(object userState) {
            if ((this.onBeginListMonitorParameterTypesDelegate == null)) {
                this.onBeginListMonitorParameterTypesDelegate = new System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate(this.OnBeginListMonitorParameterTypes);
            }
            if ((this.onEndListMonitorParameterTypesDelegate == null)) {
                this.onEndListMonitorParameterTypesDelegate = new System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate(this.OnEndListMonitorParameterTypes);
            }
            if ((this.onListMonitorParameterTypesCompletedDelegate == null)) {
                this.onListMonitorParameterTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListMonitorParameterTypesCompleted);
            }
            base.InvokeAsync(this.onBeginListMonitorParameterTypesDelegate, null, this.onEndListMonitorParameterTypesDelegate, this.onListMonitorParameterTypesCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.MonitorDefinition[] GetMonitors(int meteringConfigId) {
            return base.Channel.GetMonitors(meteringConfigId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMonitors(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MonitorDefinition[] EndGetMonitors(System.IAsyncResult result) {
            return base.Channel.EndGetMonitors(result);
        }
        
        private System.IAsyncResult OnBeginGetMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return this.BeginGetMonitors(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMonitors(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MonitorDefinition[] retVal = this.EndGetMonitors(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMonitorsCompleted(object state) {
            if ((this.GetMonitorsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMonitorsCompleted(this, new GetMonitorsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMonitorsAsync(int meteringConfigId) {
            this.GetMonitorsAsync(meteringConfigId, null);
        }
        
        public void GetMonitorsAsync(int meteringConfigId, object userState) {
            if ((this.onBeginGetMonitorsDelegate == null)) {
                this.onBeginGetMonitorsDelegate = new System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate(this.OnBeginGetMonitors);
            }
            if ((this.onEndGetMonitorsDelegate == null)) {
                this.onEndGetMonitorsDelegate = new System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate(this.OnEndGetMonitors);
            }
            if ((this.onGetMonitorsCompletedDelegate == null)) {
                this.onGetMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMonitorsDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMonitorsDelegate, this.onGetMonitorsCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.MonitorGroup[] GetMonitorGroups() {
            return base.Channel.GetMonitorGroups();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMonitorGroups(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMonitorGroups(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MonitorGroup[] EndGetMonitorGroups(System.IAsyncResult result) {
            return base.Channel.EndGetMonitorGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetMonitorGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetMonitorGroups(callback, asyncState);
        }
        
        private object[] OnEndGetMonitorGroups(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MonitorGroup[] retVal = this.EndGetMonitorGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMonitorGroupsCompleted(object state) {
            if ((this.GetMonitorGroupsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMonitorGroupsCompleted(this, new GetMonitorGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMonitorGroupsAsync() {
            this.GetMonitorGroupsAsync(null);
        }
        
        public void GetMonitorGroupsAsync(object userState) {
            if ((this.onBeginGetMonitorGroupsDelegate == null)) {
                this.onBeginGetMonitorGroupsDelegate = new System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate(this.OnBeginGetMonitorGroups);
            }
            if ((this.onEndGetMonitorGroupsDelegate == null)) {
                this.onEndGetMonitorGroupsDelegate = new System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate(this.OnEndGetMonitorGroups);
            }
            if ((this.onGetMonitorGroupsCompletedDelegate == null)) {
                this.onGetMonitorGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMonitorGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMonitorGroupsDelegate, null, this.onEndGetMonitorGroupsDelegate, this.onGetMonitorGroupsCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.MonitorGroup[] GetMeterMonitorGroups(int meteringConfigId) {
            return base.Channel.GetMeterMonitorGroups(meteringConfigId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeterMonitorGroups(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterMonitorGroups(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MonitorGroup[] EndGetMeterMonitorGroups(System.IAsyncResult result) {
            return base.Channel.EndGetMeterMonitorGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterMonitorGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return this.BeginGetMeterMonitorGroups(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMeterMonitorGroups(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MonitorGroup[] retVal = this.EndGetMeterMonitorGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterMonitorGroupsCompleted(object state) {
            if ((this.GetMeterMonitorGroupsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterMonitorGroupsCompleted(this, new GetMeterMonitorGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterMonitorGroupsAsync(int meteringConfigId) {
            this.GetMeterMonitorGroupsAsync(meteringConfigId, null);
        }
        
        public void GetMeterMonitorGroupsAsync(int meteringConfigId, object userState) {
            if ((this.onBeginGetMeterMonitorGroupsDelegate == null)) {
                this.onBeginGetMeterMonitorGroupsDelegate = new System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate(this.OnBeginGetMeterMonitorGroups);
            }
            if ((this.onEndGetMeterMonitorGroupsDelegate == null)) {
                this.onEndGetMeterMonitorGroupsDelegate = new System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate(this.OnEndGetMeterMonitorGroups);
            }
            if ((this.onGetMeterMonitorGroupsCompletedDelegate == null)) {
                this.onGetMeterMonitorGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterMonitorGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterMonitorGroupsDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMeterMonitorGroupsDelegate, this.onGetMeterMonitorGroupsCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.MonitorDefinition[] GetMonitorsByGroup(int groupId) {
            return base.Channel.GetMonitorsByGroup(groupId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMonitorsByGroup(int groupId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMonitorsByGroup(groupId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MonitorDefinition[] EndGetMonitorsByGroup(System.IAsyncResult result) {
            return base.Channel.EndGetMonitorsByGroup(result);
        }
        
        private System.IAsyncResult OnBeginGetMonitorsByGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int groupId = ((int)(inValues[0]));
            return this.BeginGetMonitorsByGroup(groupId, callback, asyncState);
        }
        
        private object[] OnEndGetMonitorsByGroup(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MonitorDefinition[] retVal = this.EndGetMonitorsByGroup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMonitorsByGroupCompleted(object state) {
            if ((this.GetMonitorsByGroupCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.WPF.OspreyLightServiceReference.MonitorsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMonitorsByGroupCompleted(this, new GetMonitorsByGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMonitorsByGroupAsync(int groupId) {
            this.GetMonitorsByGroupAsync(groupId, null);
        }
        
        public void GetMonitorsByGroupAsync(int groupId, object userState) {
            if ((this.onBeginGetMonitorsByGroupDelegate == null)) {
                this.onBeginGetMonitorsByGroupDelegate = new System.ServiceModel.ClientBase<MonitorsService>.BeginOperationDelegate(this.OnBeginGetMonitorsByGroup);
            }
            if ((this.onEndGetMonitorsByGroupDelegate == null)) {
                this.onEndGetMonitorsByGroupDelegate = new System.ServiceModel.ClientBase<MonitorsService>.EndOperationDelegate(this.OnEndGetMonitorsByGroup);
            }
            if ((this.onGetMonitorsByGroupCompletedDelegate == null)) {
                this.onGetMonitorsByGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMonitorsByGroupCompleted);
            }
            base.InvokeAsync(this.onBeginGetMonitorsByGroupDelegate, new object[] {
                        groupId}, this.onEndGetMonitorsByGroupDelegate, this.onGetMonitorsByGroupCompletedDelegate, userState);
        }
    }
}
