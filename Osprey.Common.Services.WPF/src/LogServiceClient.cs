namespace Osprey.Common.Services.WPF.OspreyLightServiceReference
{
    using System.Diagnostics;
    using System.ServiceModel;
    using System;


    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LogServiceClient : ClientBase<LogService>, LogService {
        
        private BeginOperationDelegate onBeginLogDelegate;

        private EndOperationDelegate onEndLogDelegate;

        private System.Threading.SendOrPostCallback onLogCompletedDelegate;

        private BeginOperationDelegate onBeginLogExceptionAndMessageDelegate;

        private EndOperationDelegate onEndLogExceptionAndMessageDelegate;

        private System.Threading.SendOrPostCallback onLogExceptionAndMessageCompletedDelegate;

        public LogServiceClient() {
        }
        
        public LogServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LogServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LogServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LogServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogExceptionAndMessageCompleted;

        public void Log(Osprey.Common.DataContracts.Framework.LogLevelEnum level, string message, object[] args) {
            base.Channel.Log(level, message, args);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLog(Osprey.Common.DataContracts.Framework.LogLevelEnum level, string message, object[] args, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLog(level, message, args, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLog(System.IAsyncResult result) {
            base.Channel.EndLog(result);
        }
        
        private System.IAsyncResult OnBeginLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Framework.LogLevelEnum level = ((Osprey.Common.DataContracts.Framework.LogLevelEnum)(inValues[0]));
            string message = ((string)(inValues[1]));
            object[] args = ((object[])(inValues[2]));
            return this.BeginLog(level, message, args, callback, asyncState);
        }
        
        private object[] OnEndLog(System.IAsyncResult result) {
            this.EndLog(result);
            return null;
        }
        
        private void OnLogCompleted(object state) {
            if ((this.LogCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogAsync(Osprey.Common.DataContracts.Framework.LogLevelEnum level, string message, object[] args) {
            this.LogAsync(level, message, args, null);
        }
        
        public void LogAsync(Osprey.Common.DataContracts.Framework.LogLevelEnum level, string message, object[] args, object userState) {
            if ((this.onBeginLogDelegate == null)) {
                this.onBeginLogDelegate = new BeginOperationDelegate(this.OnBeginLog);
            }
            if ((this.onEndLogDelegate == null)) {
                this.onEndLogDelegate = new EndOperationDelegate(this.OnEndLog);
            }
            if ((this.onLogCompletedDelegate == null)) {
                this.onLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogCompleted);
            }
            base.InvokeAsync(this.onBeginLogDelegate, new object[] {
                        level,
                        message,
                        args}, this.onEndLogDelegate, this.onLogCompletedDelegate, userState);
        }
        
        public void LogExceptionAndMessage(Osprey.Common.DataContracts.Framework.LogLevelEnum level, string exception, string message, object[] args) {
            base.Channel.LogExceptionAndMessage(level, exception, message, args);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogExceptionAndMessage(Osprey.Common.DataContracts.Framework.LogLevelEnum level, string exception, string message, object[] args, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogExceptionAndMessage(level, exception, message, args, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLogExceptionAndMessage(System.IAsyncResult result) {
            base.Channel.EndLogExceptionAndMessage(result);
        }
        
        private System.IAsyncResult OnBeginLogExceptionAndMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Framework.LogLevelEnum level = ((Osprey.Common.DataContracts.Framework.LogLevelEnum)(inValues[0]));
            string exception = ((string)(inValues[1]));
            string message = ((string)(inValues[2]));
            object[] args = ((object[])(inValues[3]));
            return this.BeginLogExceptionAndMessage(level, exception, message, args, callback, asyncState);
        }
        
        private object[] OnEndLogExceptionAndMessage(System.IAsyncResult result) {
            this.EndLogExceptionAndMessage(result);
            return null;
        }
        
        private void OnLogExceptionAndMessageCompleted(object state) {
            if ((this.LogExceptionAndMessageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LogExceptionAndMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogExceptionAndMessageAsync(Osprey.Common.DataContracts.Framework.LogLevelEnum level, string exception, string message, object[] args) {
            this.LogExceptionAndMessageAsync(level, exception, message, args, null);
        }
        
        public void LogExceptionAndMessageAsync(Osprey.Common.DataContracts.Framework.LogLevelEnum level, string exception, string message, object[] args, object userState) {
            if ((this.onBeginLogExceptionAndMessageDelegate == null)) {
                this.onBeginLogExceptionAndMessageDelegate = new BeginOperationDelegate(this.OnBeginLogExceptionAndMessage);
            }
            if ((this.onEndLogExceptionAndMessageDelegate == null)) {
                this.onEndLogExceptionAndMessageDelegate = new EndOperationDelegate(this.OnEndLogExceptionAndMessage);
            }
            if ((this.onLogExceptionAndMessageCompletedDelegate == null)) {
                this.onLogExceptionAndMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogExceptionAndMessageCompleted);
            }
            base.InvokeAsync(this.onBeginLogExceptionAndMessageDelegate, new object[] {
                        level,
                        exception,
                        message,
                        args}, this.onEndLogExceptionAndMessageDelegate, this.onLogExceptionAndMessageCompletedDelegate, userState);
        }
    }

}
