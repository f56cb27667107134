namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Osprey.Common.DataContracts;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class HelpServiceClient : System.ServiceModel.ClientBase<HelpService>, HelpService {
        
        private BeginOperationDelegate onBeginGetHelpDetailsDelegate;
        
        private EndOperationDelegate onEndGetHelpDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onGetHelpDetailsCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenElveTecUserGuideDelegate;
        
        private EndOperationDelegate onEndOpenElveTecUserGuideDelegate;
        
        private System.Threading.SendOrPostCallback onOpenElveTecUserGuideCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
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

        public HelpServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetHelpDetailsCompletedEventArgs> GetHelpDetailsCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenElveTecUserGuideCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult HelpService.BeginGetHelpDetails(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHelpDetails(callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.HelpDetails HelpService.EndGetHelpDetails(System.IAsyncResult result) {
            return base.Channel.EndGetHelpDetails(result);
        }
        
        private System.IAsyncResult OnBeginGetHelpDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((HelpService)(this)).BeginGetHelpDetails(callback, asyncState);
        }
        
        private object[] OnEndGetHelpDetails(System.IAsyncResult result) {
            Osprey.Common.DataContracts.HelpDetails retVal = ((HelpService)(this)).EndGetHelpDetails(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetHelpDetailsCompleted(object state) {
            if ((this.GetHelpDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetHelpDetailsCompleted(this, new GetHelpDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetHelpDetailsAsync() {
            this.GetHelpDetailsAsync(null);
        }
        
        public void GetHelpDetailsAsync(object userState) {
            if ((this.onBeginGetHelpDetailsDelegate == null)) {
                this.onBeginGetHelpDetailsDelegate = new BeginOperationDelegate(this.OnBeginGetHelpDetails);
            }
            if ((this.onEndGetHelpDetailsDelegate == null)) {
                this.onEndGetHelpDetailsDelegate = new EndOperationDelegate(this.OnEndGetHelpDetails);
            }
            if ((this.onGetHelpDetailsCompletedDelegate == null)) {
                this.onGetHelpDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHelpDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginGetHelpDetailsDelegate, null, this.onEndGetHelpDetailsDelegate, this.onGetHelpDetailsCompletedDelegate, userState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.IAsyncResult HelpService.BeginOpenElveTecUserGuide(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginOpenElveTecUserGuide(callback, asyncState);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        void HelpService.EndOpenElveTecUserGuide(System.IAsyncResult result) {
            base.Channel.EndOpenElveTecUserGuide(result);
        }
        
        private System.IAsyncResult OnBeginOpenElveTecUserGuide(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((HelpService)(this)).BeginOpenElveTecUserGuide(callback, asyncState);
        }
        
        private object[] OnEndOpenElveTecUserGuide(System.IAsyncResult result) {
            ((HelpService)(this)).EndOpenElveTecUserGuide(result);
            return null;
        }
        
        private void OnOpenElveTecUserGuideCompleted(object state) {
            if ((this.OpenElveTecUserGuideCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenElveTecUserGuideCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenElveTecUserGuideAsync() {
            this.OpenElveTecUserGuideAsync(null);
        }
        
        public void OpenElveTecUserGuideAsync(object userState) {
            if ((this.onBeginOpenElveTecUserGuideDelegate == null)) {
                this.onBeginOpenElveTecUserGuideDelegate = new BeginOperationDelegate(this.OnBeginOpenElveTecUserGuide);
            }
            if ((this.onEndOpenElveTecUserGuideDelegate == null)) {
                this.onEndOpenElveTecUserGuideDelegate = new EndOperationDelegate(this.OnEndOpenElveTecUserGuide);
            }
            if ((this.onOpenElveTecUserGuideCompletedDelegate == null)) {
                this.onOpenElveTecUserGuideCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenElveTecUserGuideCompleted);
            }
            base.InvokeAsync(this.onBeginOpenElveTecUserGuideDelegate, null, this.onEndOpenElveTecUserGuideDelegate, this.onOpenElveTecUserGuideCompletedDelegate, userState);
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
        
        protected override HelpService CreateChannel() {
            return new HelpServiceClient.HelpServiceClientChannel(this);
        }
        
        private class HelpServiceClientChannel : ChannelBase<HelpService>, HelpService {
            
            public HelpServiceClientChannel(System.ServiceModel.ClientBase<HelpService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginGetHelpDetails(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetHelpDetails", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.HelpDetails EndGetHelpDetails(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.HelpDetails _result = ((Osprey.Common.DataContracts.HelpDetails)(base.EndInvoke("GetHelpDetails", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginOpenElveTecUserGuide(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("OpenElveTecUserGuide", _args, callback, asyncState);
                return _result;
            }
            
            public void EndOpenElveTecUserGuide(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("OpenElveTecUserGuide", _args, result);
            }
        }
    }
}
