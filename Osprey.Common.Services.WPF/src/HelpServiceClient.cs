    namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public class HelpServiceClient : System.ServiceModel.ClientBase<HelpService>, HelpService {
            private System.ServiceModel.ClientBase<HelpService>.BeginOperationDelegate onBeginGetHelpDetailsDelegate;
            
            private System.ServiceModel.ClientBase<HelpService>.EndOperationDelegate onEndGetHelpDetailsDelegate;
            
            private System.Threading.SendOrPostCallback onGetHelpDetailsCompletedDelegate;
            
            private System.ServiceModel.ClientBase<HelpService>.BeginOperationDelegate onBeginOpenElveTecUserGuideDelegate;
            
            private System.ServiceModel.ClientBase<HelpService>.EndOperationDelegate onEndOpenElveTecUserGuideDelegate;
            
            private System.Threading.SendOrPostCallback onOpenElveTecUserGuideCompletedDelegate;

            public HelpServiceClient() {
            }
            
            public HelpServiceClient(string endpointConfigurationName) : 
                    base(endpointConfigurationName) {
            }
            
            public HelpServiceClient(string endpointConfigurationName, string remoteAddress) : 
                    base(endpointConfigurationName, remoteAddress) {
            }
            
            public HelpServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                    base(endpointConfigurationName, remoteAddress) {
            }
            
            public HelpServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                    base(binding, remoteAddress) {
            }
            
            /// <remarks/>
            public event System.EventHandler<GetHelpDetailsCompletedEventArgs> GetHelpDetailsCompleted;
            
            /// <remarks/>
            public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenElveTecUserGuideCompleted;
            
            public Osprey.Common.DataContracts.HelpDetails GetHelpDetails() {
                return base.Channel.GetHelpDetails();
            }
            
            /// <remarks/>
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public System.IAsyncResult BeginGetHelpDetails(System.AsyncCallback callback, object asyncState) {
                return base.Channel.BeginGetHelpDetails(callback, asyncState);
            }
            
            /// <remarks/>
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public Osprey.Common.DataContracts.HelpDetails EndGetHelpDetails(System.IAsyncResult result) {
                return base.Channel.EndGetHelpDetails(result);
            }
            
            private System.IAsyncResult OnBeginGetHelpDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
                return this.BeginGetHelpDetails(callback, asyncState);
            }
            
            private object[] OnEndGetHelpDetails(System.IAsyncResult result) {
                Osprey.Common.DataContracts.HelpDetails retVal = this.EndGetHelpDetails(result);
                return new object[] {
                        retVal};
            }
            
            private void OnGetHelpDetailsCompleted(object state) {
                if ((this.GetHelpDetailsCompleted != null)) {
                    System.ServiceModel.ClientBase<HelpService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HelpService>.InvokeAsyncCompletedEventArgs)(state));
                    this.GetHelpDetailsCompleted(this, new GetHelpDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
                }
            }
            
            /// <remarks/>
            public void GetHelpDetailsAsync() {
                this.GetHelpDetailsAsync(null);
            }
            
            /// <remarks/>
            public void GetHelpDetailsAsync(object userState) {
                if ((this.onBeginGetHelpDetailsDelegate == null)) {
                    this.onBeginGetHelpDetailsDelegate = new System.ServiceModel.ClientBase<HelpService>.BeginOperationDelegate(this.OnBeginGetHelpDetails);
                }
                if ((this.onEndGetHelpDetailsDelegate == null)) {
                    this.onEndGetHelpDetailsDelegate = new System.ServiceModel.ClientBase<HelpService>.EndOperationDelegate(this.OnEndGetHelpDetails);
                }
                if ((this.onGetHelpDetailsCompletedDelegate == null)) {
                    this.onGetHelpDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHelpDetailsCompleted);
                }
                base.InvokeAsync(this.onBeginGetHelpDetailsDelegate, null, this.onEndGetHelpDetailsDelegate, this.onGetHelpDetailsCompletedDelegate, userState);
            }
            
            /// <remarks/>
            public void OpenElveTecUserGuide() {
                base.Channel.OpenElveTecUserGuide();
            }
            
            /// <remarks/>
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public System.IAsyncResult BeginOpenElveTecUserGuide(System.AsyncCallback callback, object asyncState) {
                return base.Channel.BeginOpenElveTecUserGuide(callback, asyncState);
            }
            
            /// <remarks/>
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
            public void EndOpenElveTecUserGuide(System.IAsyncResult result) {
                base.Channel.EndOpenElveTecUserGuide(result);
            }
            
            private System.IAsyncResult OnBeginOpenElveTecUserGuide(object[] inValues, System.AsyncCallback callback, object asyncState) {
                return this.BeginOpenElveTecUserGuide(callback, asyncState);
            }
            
            private object[] OnEndOpenElveTecUserGuide(System.IAsyncResult result) {
                this.EndOpenElveTecUserGuide(result);
                return null;
            }
            
            private void OnOpenElveTecUserGuideCompleted(object state) {
                if ((this.OpenElveTecUserGuideCompleted != null)) {
                    System.ServiceModel.ClientBase<HelpService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<HelpService>.InvokeAsyncCompletedEventArgs)(state));
                    this.OpenElveTecUserGuideCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
                }
            }
            
            /// <remarks/>
            public void OpenElveTecUserGuideAsync() {
                this.OpenElveTecUserGuideAsync(null);
            }
            
            /// <remarks/>
            public void OpenElveTecUserGuideAsync(object userState) {
                if ((this.onBeginOpenElveTecUserGuideDelegate == null)) {
                    this.onBeginOpenElveTecUserGuideDelegate = new System.ServiceModel.ClientBase<HelpService>.BeginOperationDelegate(this.OnBeginOpenElveTecUserGuide);
                }
                if ((this.onEndOpenElveTecUserGuideDelegate == null)) {
                    this.onEndOpenElveTecUserGuideDelegate = new System.ServiceModel.ClientBase<HelpService>.EndOperationDelegate(this.OnEndOpenElveTecUserGuide);
                }
                if ((this.onOpenElveTecUserGuideCompletedDelegate == null)) {
                    this.onOpenElveTecUserGuideCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenElveTecUserGuideCompleted);
                }
                base.InvokeAsync(this.onBeginOpenElveTecUserGuideDelegate, null, this.onEndOpenElveTecUserGuideDelegate, this.onOpenElveTecUserGuideCompletedDelegate, userState);
            }
        }
    }
