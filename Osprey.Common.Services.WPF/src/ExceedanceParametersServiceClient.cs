namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    public class ExceedanceParametersServiceClient : System.ServiceModel.ClientBase<ExceedanceParametersService>, ExceedanceParametersService {
        
        private BeginOperationDelegate onBeginGetExceedanceParametersDelegate;
        
        private EndOperationDelegate onEndGetExceedanceParametersDelegate;
        
        private System.Threading.SendOrPostCallback onGetExceedanceParametersCompletedDelegate;
        
        public ExceedanceParametersServiceClient() {
        }
        
        public ExceedanceParametersServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ExceedanceParametersServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExceedanceParametersServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ExceedanceParametersServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<GetExceedanceParametersCompletedEventArgs> GetExceedanceParametersCompleted;
        
        public Osprey.Common.DataContracts.ExceedanceParameters[] GetExceedanceParameters() {
            return base.Channel.GetExceedanceParameters();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetExceedanceParameters(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetExceedanceParameters(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.ExceedanceParameters[] EndGetExceedanceParameters(System.IAsyncResult result) {
            return base.Channel.EndGetExceedanceParameters(result);
        }
        
        private System.IAsyncResult OnBeginGetExceedanceParameters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetExceedanceParameters(callback, asyncState);
        }
        
        private object[] OnEndGetExceedanceParameters(System.IAsyncResult result) {
            Osprey.Common.DataContracts.ExceedanceParameters[] retVal = this.EndGetExceedanceParameters(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetExceedanceParametersCompleted(object state) {
            if ((this.GetExceedanceParametersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetExceedanceParametersCompleted(this, new GetExceedanceParametersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetExceedanceParametersAsync() {
            this.GetExceedanceParametersAsync(null);
        }
        
        public void GetExceedanceParametersAsync(object userState) {
            if ((this.onBeginGetExceedanceParametersDelegate == null)) {
                this.onBeginGetExceedanceParametersDelegate = new BeginOperationDelegate(this.OnBeginGetExceedanceParameters);
            }
            if ((this.onEndGetExceedanceParametersDelegate == null)) {
                this.onEndGetExceedanceParametersDelegate = new EndOperationDelegate(this.OnEndGetExceedanceParameters);
            }
            if ((this.onGetExceedanceParametersCompletedDelegate == null)) {
                this.onGetExceedanceParametersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetExceedanceParametersCompleted);
            }
            base.InvokeAsync(this.onBeginGetExceedanceParametersDelegate, null, this.onEndGetExceedanceParametersDelegate, this.onGetExceedanceParametersCompletedDelegate, userState);
        }
    }
}
