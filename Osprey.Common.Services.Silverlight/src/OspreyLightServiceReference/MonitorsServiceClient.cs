namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Services;
    using System.Net;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MonitorsServiceClient : System.ServiceModel.ClientBase<MonitorsService>, MonitorsService {
        
        private BeginOperationDelegate onBeginListMonitorsDelegate;
        
        private EndOperationDelegate onEndListMonitorsDelegate;
        
        private System.Threading.SendOrPostCallback onListMonitorsCompletedDelegate;
        
        private BeginOperationDelegate onBeginListMonitorParameterTypesDelegate;
        
        private EndOperationDelegate onEndListMonitorParameterTypesDelegate;
        
        private System.Threading.SendOrPostCallback onListMonitorParameterTypesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMonitorsDelegate;
        
        private EndOperationDelegate onEndGetMonitorsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMonitorsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMonitorGroupsDelegate;
        
        private EndOperationDelegate onEndGetMonitorGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMonitorGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMeterMonitorGroupsDelegate;
        
        private EndOperationDelegate onEndGetMeterMonitorGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterMonitorGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMonitorsByGroupDelegate;
        
        private EndOperationDelegate onEndGetMonitorsByGroupDelegate;
        
        private System.Threading.SendOrPostCallback onGetMonitorsByGroupCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<ListMonitorsCompletedEventArgs> ListMonitorsCompleted;
        
        public event System.EventHandler<ListMonitorParameterTypesCompletedEventArgs> ListMonitorParameterTypesCompleted;
        
        public event System.EventHandler<GetMonitorsCompletedEventArgs> GetMonitorsCompleted;
        
        public event System.EventHandler<GetMonitorGroupsCompletedEventArgs> GetMonitorGroupsCompleted;
        
        public event System.EventHandler<GetMeterMonitorGroupsCompletedEventArgs> GetMeterMonitorGroupsCompleted;
        
        public event System.EventHandler<GetMonitorsByGroupCompletedEventArgs> GetMonitorsByGroupCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MonitorsService.BeginListMonitors(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListMonitors(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> MonitorsService.EndListMonitors(System.IAsyncResult result) {
            return base.Channel.EndListMonitors(result);
        }
        
        private System.IAsyncResult OnBeginListMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MonitorsService)(this)).BeginListMonitors(callback, asyncState);
        }
        
        private object[] OnEndListMonitors(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> retVal = ((MonitorsService)(this)).EndListMonitors(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListMonitorsCompleted(object state) {
            if ((this.ListMonitorsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ListMonitorsCompleted(this, new ListMonitorsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListMonitorsAsync() {
            this.ListMonitorsAsync(null);
        }
        
        public void ListMonitorsAsync(object userState) {
            if ((this.onBeginListMonitorsDelegate == null)) {
                this.onBeginListMonitorsDelegate = new BeginOperationDelegate(this.OnBeginListMonitors);
            }
            if ((this.onEndListMonitorsDelegate == null)) {
                this.onEndListMonitorsDelegate = new EndOperationDelegate(this.OnEndListMonitors);
            }
            if ((this.onListMonitorsCompletedDelegate == null)) {
                this.onListMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginListMonitorsDelegate, null, this.onEndListMonitorsDelegate, this.onListMonitorsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MonitorsService.BeginListMonitorParameterTypes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListMonitorParameterTypes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorParameterType> MonitorsService.EndListMonitorParameterTypes(System.IAsyncResult result) {
            return base.Channel.EndListMonitorParameterTypes(result);
        }
        
        private System.IAsyncResult OnBeginListMonitorParameterTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MonitorsService)(this)).BeginListMonitorParameterTypes(callback, asyncState);
        }
        
        private object[] OnEndListMonitorParameterTypes(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorParameterType> retVal = ((MonitorsService)(this)).EndListMonitorParameterTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListMonitorParameterTypesCompleted(object state) {
            if ((this.ListMonitorParameterTypesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ListMonitorParameterTypesCompleted(this, new ListMonitorParameterTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListMonitorParameterTypesAsync() {
            this.ListMonitorParameterTypesAsync(null);
        }
        
        public void ListMonitorParameterTypesAsync(object userState) {
            if ((this.onBeginListMonitorParameterTypesDelegate == null)) {
                this.onBeginListMonitorParameterTypesDelegate = new BeginOperationDelegate(this.OnBeginListMonitorParameterTypes);
            }
            if ((this.onEndListMonitorParameterTypesDelegate == null)) {
                this.onEndListMonitorParameterTypesDelegate = new EndOperationDelegate(this.OnEndListMonitorParameterTypes);
            }
            if ((this.onListMonitorParameterTypesCompletedDelegate == null)) {
                this.onListMonitorParameterTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListMonitorParameterTypesCompleted);
            }
            base.InvokeAsync(this.onBeginListMonitorParameterTypesDelegate, null, this.onEndListMonitorParameterTypesDelegate, this.onListMonitorParameterTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MonitorsService.BeginGetMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMonitors(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> MonitorsService.EndGetMonitors(System.IAsyncResult result) {
            return base.Channel.EndGetMonitors(result);
        }
        
        private System.IAsyncResult OnBeginGetMonitors(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return ((MonitorsService)(this)).BeginGetMonitors(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMonitors(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> retVal = ((MonitorsService)(this)).EndGetMonitors(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMonitorsCompleted(object state) {
            if ((this.GetMonitorsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMonitorsCompleted(this, new GetMonitorsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMonitorsAsync(int meteringConfigId) {
            this.GetMonitorsAsync(meteringConfigId, null);
        }
        
        public void GetMonitorsAsync(int meteringConfigId, object userState) {
            if ((this.onBeginGetMonitorsDelegate == null)) {
                this.onBeginGetMonitorsDelegate = new BeginOperationDelegate(this.OnBeginGetMonitors);
            }
            if ((this.onEndGetMonitorsDelegate == null)) {
                this.onEndGetMonitorsDelegate = new EndOperationDelegate(this.OnEndGetMonitors);
            }
            if ((this.onGetMonitorsCompletedDelegate == null)) {
                this.onGetMonitorsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMonitorsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMonitorsDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMonitorsDelegate, this.onGetMonitorsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MonitorsService.BeginGetMonitorGroups(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMonitorGroups(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> MonitorsService.EndGetMonitorGroups(System.IAsyncResult result) {
            return base.Channel.EndGetMonitorGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetMonitorGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MonitorsService)(this)).BeginGetMonitorGroups(callback, asyncState);
        }
        
        private object[] OnEndGetMonitorGroups(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> retVal = ((MonitorsService)(this)).EndGetMonitorGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMonitorGroupsCompleted(object state) {
            if ((this.GetMonitorGroupsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMonitorGroupsCompleted(this, new GetMonitorGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMonitorGroupsAsync() {
            this.GetMonitorGroupsAsync(null);
        }
        
        public void GetMonitorGroupsAsync(object userState) {
            if ((this.onBeginGetMonitorGroupsDelegate == null)) {
                this.onBeginGetMonitorGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetMonitorGroups);
            }
            if ((this.onEndGetMonitorGroupsDelegate == null)) {
                this.onEndGetMonitorGroupsDelegate = new EndOperationDelegate(this.OnEndGetMonitorGroups);
            }
            if ((this.onGetMonitorGroupsCompletedDelegate == null)) {
                this.onGetMonitorGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMonitorGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMonitorGroupsDelegate, null, this.onEndGetMonitorGroupsDelegate, this.onGetMonitorGroupsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MonitorsService.BeginGetMeterMonitorGroups(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterMonitorGroups(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> MonitorsService.EndGetMeterMonitorGroups(System.IAsyncResult result) {
            return base.Channel.EndGetMeterMonitorGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterMonitorGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return ((MonitorsService)(this)).BeginGetMeterMonitorGroups(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetMeterMonitorGroups(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> retVal = ((MonitorsService)(this)).EndGetMeterMonitorGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterMonitorGroupsCompleted(object state) {
            if ((this.GetMeterMonitorGroupsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterMonitorGroupsCompleted(this, new GetMeterMonitorGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterMonitorGroupsAsync(int meteringConfigId) {
            this.GetMeterMonitorGroupsAsync(meteringConfigId, null);
        }
        
        public void GetMeterMonitorGroupsAsync(int meteringConfigId, object userState) {
            if ((this.onBeginGetMeterMonitorGroupsDelegate == null)) {
                this.onBeginGetMeterMonitorGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetMeterMonitorGroups);
            }
            if ((this.onEndGetMeterMonitorGroupsDelegate == null)) {
                this.onEndGetMeterMonitorGroupsDelegate = new EndOperationDelegate(this.OnEndGetMeterMonitorGroups);
            }
            if ((this.onGetMeterMonitorGroupsCompletedDelegate == null)) {
                this.onGetMeterMonitorGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterMonitorGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterMonitorGroupsDelegate, new object[] {
                        meteringConfigId}, this.onEndGetMeterMonitorGroupsDelegate, this.onGetMeterMonitorGroupsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MonitorsService.BeginGetMonitorsByGroup(int groupId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMonitorsByGroup(groupId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> MonitorsService.EndGetMonitorsByGroup(System.IAsyncResult result) {
            return base.Channel.EndGetMonitorsByGroup(result);
        }
        
        private System.IAsyncResult OnBeginGetMonitorsByGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int groupId = ((int)(inValues[0]));
            return ((MonitorsService)(this)).BeginGetMonitorsByGroup(groupId, callback, asyncState);
        }
        
        private object[] OnEndGetMonitorsByGroup(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> retVal = ((MonitorsService)(this)).EndGetMonitorsByGroup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMonitorsByGroupCompleted(object state) {
            if ((this.GetMonitorsByGroupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMonitorsByGroupCompleted(this, new GetMonitorsByGroupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMonitorsByGroupAsync(int groupId) {
            this.GetMonitorsByGroupAsync(groupId, null);
        }
        
        public void GetMonitorsByGroupAsync(int groupId, object userState) {
            if ((this.onBeginGetMonitorsByGroupDelegate == null)) {
                this.onBeginGetMonitorsByGroupDelegate = new BeginOperationDelegate(this.OnBeginGetMonitorsByGroup);
            }
            if ((this.onEndGetMonitorsByGroupDelegate == null)) {
                this.onEndGetMonitorsByGroupDelegate = new EndOperationDelegate(this.OnEndGetMonitorsByGroup);
            }
            if ((this.onGetMonitorsByGroupCompletedDelegate == null)) {
                this.onGetMonitorsByGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMonitorsByGroupCompleted);
            }
            base.InvokeAsync(this.onBeginGetMonitorsByGroupDelegate, new object[] {
                        groupId}, this.onEndGetMonitorsByGroupDelegate, this.onGetMonitorsByGroupCompletedDelegate, userState);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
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
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override MonitorsService CreateChannel() {
            return new MonitorsServiceClientChannel(this);
        }
        
        private class MonitorsServiceClientChannel : ChannelBase<MonitorsService>, MonitorsService {
            
            public MonitorsServiceClientChannel(System.ServiceModel.ClientBase<MonitorsService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginListMonitors(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ListMonitors", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> EndListMonitors(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition>)(base.EndInvoke("ListMonitors", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginListMonitorParameterTypes(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ListMonitorParameterTypes", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorParameterType> EndListMonitorParameterTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorParameterType> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorParameterType>)(base.EndInvoke("ListMonitorParameterTypes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMonitors(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringConfigId;
                System.IAsyncResult _result = base.BeginInvoke("GetMonitors", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> EndGetMonitors(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition>)(base.EndInvoke("GetMonitors", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMonitorGroups(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetMonitorGroups", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> EndGetMonitorGroups(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup>)(base.EndInvoke("GetMonitorGroups", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMeterMonitorGroups(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringConfigId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeterMonitorGroups", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> EndGetMeterMonitorGroups(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorGroup>)(base.EndInvoke("GetMeterMonitorGroups", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMonitorsByGroup(int groupId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = groupId;
                System.IAsyncResult _result = base.BeginInvoke("GetMonitorsByGroup", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> EndGetMonitorsByGroup(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MonitorDefinition>)(base.EndInvoke("GetMonitorsByGroup", _args, result)));
                return _result;
            }
        }
    }
}
