#pragma warning disable 1591

namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReportServiceClient : System.ServiceModel.ClientBase<ReportService>, ReportService {
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginRunReportDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndRunReportDelegate;
        
        private System.Threading.SendOrPostCallback onRunReportCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.BeginOperationDelegate onBeginGetReportTypesDelegate;
        
        private System.ServiceModel.ClientBase<ReportService>.EndOperationDelegate onEndGetReportTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportTypesCompletedDelegate;
        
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
        
        public event System.EventHandler<RunReportCompletedEventArgs> RunReportCompleted;
        
        public event System.EventHandler<GetReportTypesCompletedEventArgs> GetReportTypesCompleted;
        
        public Osprey.Common.DataContracts.Reporting.ReportResult RunReport(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria) {
            return base.Channel.RunReport(reportCriteria);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRunReport(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRunReport(reportCriteria, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.Reporting.ReportResult EndRunReport(System.IAsyncResult result) {
            return base.Channel.EndRunReport(result);
        }
        
        private System.IAsyncResult OnBeginRunReport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria = ((Osprey.Common.DataContracts.Reporting.ReportCriteria)(inValues[0]));
            return this.BeginRunReport(reportCriteria, callback, asyncState);
        }
        
        private object[] OnEndRunReport(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Reporting.ReportResult retVal = this.EndRunReport(result);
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
        
        public Osprey.Common.DataContracts.Reporting.ReportType[] GetReportTypes() {
            return base.Channel.GetReportTypes();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReportTypes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportTypes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.Reporting.ReportType[] EndGetReportTypes(System.IAsyncResult result) {
            return base.Channel.EndGetReportTypes(result);
        }
        
        private System.IAsyncResult OnBeginGetReportTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetReportTypes(callback, asyncState);
        }
        
        private object[] OnEndGetReportTypes(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Reporting.ReportType[] retVal = this.EndGetReportTypes(result);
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TaskControlClient : System.ServiceModel.ClientBase<ITaskControl>, ITaskControl {
        
        private System.ServiceModel.ClientBase<ITaskControl>.BeginOperationDelegate onBeginListTasksDelegate;
        
        private System.ServiceModel.ClientBase<ITaskControl>.EndOperationDelegate onEndListTasksDelegate;
        
        private System.Threading.SendOrPostCallback onListTasksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ITaskControl>.BeginOperationDelegate onBeginCancelTaskDelegate;
        
        private System.ServiceModel.ClientBase<ITaskControl>.EndOperationDelegate onEndCancelTaskDelegate;
        
        private System.Threading.SendOrPostCallback onCancelTaskCompletedDelegate;
        
        public TaskControlClient() {
        }
        
        public TaskControlClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TaskControlClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TaskControlClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TaskControlClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<ListTasksCompletedEventArgs> ListTasksCompleted;
        
        public event System.EventHandler<CancelTaskCompletedEventArgs> CancelTaskCompleted;
        
        public Osprey.Common.DataContracts.TaskInfo[] ListTasks() {
            return base.Channel.ListTasks();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListTasks(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListTasks(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.TaskInfo[] EndListTasks(System.IAsyncResult result) {
            return base.Channel.EndListTasks(result);
        }
        
        private System.IAsyncResult OnBeginListTasks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginListTasks(callback, asyncState);
        }
        
        private object[] OnEndListTasks(System.IAsyncResult result) {
            Osprey.Common.DataContracts.TaskInfo[] retVal = this.EndListTasks(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListTasksCompleted(object state) {
            if ((this.ListTasksCompleted != null)) {
                System.ServiceModel.ClientBase<ITaskControl>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ITaskControl>.InvokeAsyncCompletedEventArgs)(state));
                this.ListTasksCompleted(this, new ListTasksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListTasksAsync() {
            this.ListTasksAsync(null);
        }
        
        public void ListTasksAsync(object userState) {
            if ((this.onBeginListTasksDelegate == null)) {
                this.onBeginListTasksDelegate = new System.ServiceModel.ClientBase<ITaskControl>.BeginOperationDelegate(this.OnBeginListTasks);
            }
            if ((this.onEndListTasksDelegate == null)) {
                this.onEndListTasksDelegate = new System.ServiceModel.ClientBase<ITaskControl>.EndOperationDelegate(this.OnEndListTasks);
            }
            if ((this.onListTasksCompletedDelegate == null)) {
                this.onListTasksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListTasksCompleted);
            }
            base.InvokeAsync(this.onBeginListTasksDelegate, null, this.onEndListTasksDelegate, this.onListTasksCompletedDelegate, userState);
        }
        
        public bool CancelTask(string id) {
            return base.Channel.CancelTask(id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCancelTask(string id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCancelTask(id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCancelTask(System.IAsyncResult result) {
            return base.Channel.EndCancelTask(result);
        }
        
        private System.IAsyncResult OnBeginCancelTask(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string id = ((string)(inValues[0]));
            return this.BeginCancelTask(id, callback, asyncState);
        }
        
        private object[] OnEndCancelTask(System.IAsyncResult result) {
            bool retVal = this.EndCancelTask(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCancelTaskCompleted(object state) {
            if ((this.CancelTaskCompleted != null)) {
                System.ServiceModel.ClientBase<ITaskControl>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ITaskControl>.InvokeAsyncCompletedEventArgs)(state));
                this.CancelTaskCompleted(this, new CancelTaskCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CancelTaskAsync(string id) {
            this.CancelTaskAsync(id, null);
        }
        
        public void CancelTaskAsync(string id, object userState) {
            if ((this.onBeginCancelTaskDelegate == null)) {
                this.onBeginCancelTaskDelegate = new System.ServiceModel.ClientBase<ITaskControl>.BeginOperationDelegate(this.OnBeginCancelTask);
            }
            if ((this.onEndCancelTaskDelegate == null)) {
                this.onEndCancelTaskDelegate = new System.ServiceModel.ClientBase<ITaskControl>.EndOperationDelegate(this.OnEndCancelTask);
            }
            if ((this.onCancelTaskCompletedDelegate == null)) {
                this.onCancelTaskCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCancelTaskCompleted);
            }
            base.InvokeAsync(this.onBeginCancelTaskDelegate, new object[] {
                        id}, this.onEndCancelTaskDelegate, this.onCancelTaskCompletedDelegate, userState);
        }
    }
}

#pragma warning restore 1591
