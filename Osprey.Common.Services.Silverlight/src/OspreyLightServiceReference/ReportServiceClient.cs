namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ReportServiceClient : System.ServiceModel.ClientBase<ReportService>, ReportService {
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginRunReportDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndRunReportDelegate;
        
        private System.Threading.SendOrPostCallback onRunReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportTypesDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportTypesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public ReportServiceClient() {
        }
        
        public ReportServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ReportServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReportServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCooki" +
                            "eContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<RunReportCompletedEventArgs> RunReportCompleted;
        
        public event System.EventHandler<GetReportTypesCompletedEventArgs> GetReportTypesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginRunReport(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRunReport(reportCriteria, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.Reporting.ReportResult ReportService.EndRunReport(System.IAsyncResult result) {
            return base.Channel.EndRunReport(result);
        }
        
        private System.IAsyncResult OnBeginRunReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria = ((Osprey.Common.DataContracts.Reporting.ReportCriteria)(inValues[0]));
            return ((ReportService)(this)).BeginRunReport(reportCriteria, callback, asyncState);
        }
        
        private object[] OnEndRunReport(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Reporting.ReportResult retVal = ((ReportService)(this)).EndRunReport(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRunReportCompleted(object state) {
            if ((this.RunReportCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.RunReportCompleted(this, new RunReportCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RunReportAsync(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria) {
            this.RunReportAsync(reportCriteria, null);
        }
        
        public void RunReportAsync(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria, object userState) {
            if ((this.onBeginRunReportDelegate == null)) {
                this.onBeginRunReportDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginRunReport);
            }
            if ((this.onEndRunReportDelegate == null)) {
                this.onEndRunReportDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndRunReport);
            }
            if ((this.onRunReportCompletedDelegate == null)) {
                this.onRunReportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRunReportCompleted);
            }
            base.InvokeAsync(this.onBeginRunReportDelegate, new object[] {
                        reportCriteria}, this.onEndRunReportDelegate, this.onRunReportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult ReportService.BeginGetReportTypes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportTypes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.Reporting.ReportType> ReportService.EndGetReportTypes(System.IAsyncResult result) {
            return base.Channel.EndGetReportTypes(result);
        }
        
        private System.IAsyncResult OnBeginGetReportTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((ReportService)(this)).BeginGetReportTypes(callback, asyncState);
        }
        
        private object[] OnEndGetReportTypes(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.Reporting.ReportType> retVal = ((ReportService)(this)).EndGetReportTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportTypesCompleted(object state) {
            if ((this.GetReportTypesCompleted != null)) {
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReportTypesCompleted(this, new GetReportTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportTypesAsync() {
            this.GetReportTypesAsync(null);
        }
        
        public void GetReportTypesAsync(object userState) {
            if ((this.onBeginGetReportTypesDelegate == null)) {
                this.onBeginGetReportTypesDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginGetReportTypes);
            }
            if ((this.onEndGetReportTypesDelegate == null)) {
                this.onEndGetReportTypesDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndGetReportTypes);
            }
            if ((this.onGetReportTypesCompletedDelegate == null)) {
                this.onGetReportTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportTypesCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportTypesDelegate, null, this.onEndGetReportTypesDelegate, this.onGetReportTypesCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReportService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override ReportService CreateChannel() {
            return new ReportServiceClientChannel(this);
        }
        
        private class ReportServiceClientChannel : System.ServiceModel.ClientBase<ReportService>.ChannelBase<ReportService>, ReportService {
            
            public ReportServiceClientChannel(System.ServiceModel.ClientBase<ReportService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginRunReport(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = reportCriteria;
                System.IAsyncResult _result = base.BeginInvoke("RunReport", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.Reporting.ReportResult EndRunReport(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.Reporting.ReportResult _result = ((Osprey.Common.DataContracts.Reporting.ReportResult)(base.EndInvoke("RunReport", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetReportTypes(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetReportTypes", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.Reporting.ReportType> EndGetReportTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.Reporting.ReportType> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.Reporting.ReportType>)(base.EndInvoke("GetReportTypes", _args, result)));
                return _result;
            }
        }
    }
}
