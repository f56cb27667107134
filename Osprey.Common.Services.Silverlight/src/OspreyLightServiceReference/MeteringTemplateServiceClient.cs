namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MeteringTemplateServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService {
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate onBeginSaveToTemplateDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate onEndSaveToTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onSaveToTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate onBeginGetAllMeteringTemplatesDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate onEndGetAllMeteringTemplatesDelegate;
        
        private System.Threading.SendOrPostCallback onGetAllMeteringTemplatesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate onBeginUpdateTemplateNameDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate onEndUpdateTemplateNameDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateTemplateNameCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate onBeginDeleteMeteringTemplateDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate onEndDeleteMeteringTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMeteringTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate onBeginExportMeteringTemplateDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate onEndExportMeteringTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onExportMeteringTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate onBeginImportMeteringTemplateDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate onEndImportMeteringTemplateDelegate;
        
        private System.Threading.SendOrPostCallback onImportMeteringTemplateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public MeteringTemplateServiceClient() {
        }
        
        public MeteringTemplateServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MeteringTemplateServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeteringTemplateServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeteringTemplateServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveToTemplateCompleted;
        
        public event System.EventHandler<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.GetAllMeteringTemplatesCompletedEventArgs> GetAllMeteringTemplatesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateTemplateNameCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteMeteringTemplateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportMeteringTemplateCompleted;
        
        public event System.EventHandler<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.ImportMeteringTemplateCompletedEventArgs> ImportMeteringTemplateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.BeginSaveToTemplate(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveToTemplate(meteringTemplate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.EndSaveToTemplate(System.IAsyncResult result) {
            base.Channel.EndSaveToTemplate(result);
        }
        
        private System.IAsyncResult OnBeginSaveToTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeteringTemplates meteringTemplate = ((Osprey.Common.DataContracts.MeteringTemplates)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).BeginSaveToTemplate(meteringTemplate, callback, asyncState);
        }
        
        private object[] OnEndSaveToTemplate(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).EndSaveToTemplate(result);
            return null;
        }
        
        private void OnSaveToTemplateCompleted(object state) {
            if ((this.SaveToTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveToTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SaveToTemplateAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            this.SaveToTemplateAsync(meteringTemplate, null);
        }
        
        public void SaveToTemplateAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, object userState) {
            if ((this.onBeginSaveToTemplateDelegate == null)) {
                this.onBeginSaveToTemplateDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate(this.OnBeginSaveToTemplate);
            }
            if ((this.onEndSaveToTemplateDelegate == null)) {
                this.onEndSaveToTemplateDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate(this.OnEndSaveToTemplate);
            }
            if ((this.onSaveToTemplateCompletedDelegate == null)) {
                this.onSaveToTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveToTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginSaveToTemplateDelegate, new object[] {
                        meteringTemplate}, this.onEndSaveToTemplateDelegate, this.onSaveToTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.BeginGetAllMeteringTemplates(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllMeteringTemplates(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringTemplates> Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.EndGetAllMeteringTemplates(System.IAsyncResult result) {
            return base.Channel.EndGetAllMeteringTemplates(result);
        }
        
        private System.IAsyncResult OnBeginGetAllMeteringTemplates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).BeginGetAllMeteringTemplates(callback, asyncState);
        }
        
        private object[] OnEndGetAllMeteringTemplates(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringTemplates> retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).EndGetAllMeteringTemplates(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAllMeteringTemplatesCompleted(object state) {
            if ((this.GetAllMeteringTemplatesCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllMeteringTemplatesCompleted(this, new Osprey.Common.Services.Silverlight.OspreyLightServiceReference.GetAllMeteringTemplatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAllMeteringTemplatesAsync() {
            this.GetAllMeteringTemplatesAsync(null);
        }
        
        public void GetAllMeteringTemplatesAsync(object userState) {
            if ((this.onBeginGetAllMeteringTemplatesDelegate == null)) {
                this.onBeginGetAllMeteringTemplatesDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate(this.OnBeginGetAllMeteringTemplates);
            }
            if ((this.onEndGetAllMeteringTemplatesDelegate == null)) {
                this.onEndGetAllMeteringTemplatesDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate(this.OnEndGetAllMeteringTemplates);
            }
            if ((this.onGetAllMeteringTemplatesCompletedDelegate == null)) {
                this.onGetAllMeteringTemplatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllMeteringTemplatesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllMeteringTemplatesDelegate, null, this.onEndGetAllMeteringTemplatesDelegate, this.onGetAllMeteringTemplatesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.BeginUpdateTemplateName(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateTemplateName(meteringTemplate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.EndUpdateTemplateName(System.IAsyncResult result) {
            base.Channel.EndUpdateTemplateName(result);
        }
        
        private System.IAsyncResult OnBeginUpdateTemplateName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeteringTemplates meteringTemplate = ((Osprey.Common.DataContracts.MeteringTemplates)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).BeginUpdateTemplateName(meteringTemplate, callback, asyncState);
        }
        
        private object[] OnEndUpdateTemplateName(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).EndUpdateTemplateName(result);
            return null;
        }
        
        private void OnUpdateTemplateNameCompleted(object state) {
            if ((this.UpdateTemplateNameCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateTemplateNameCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateTemplateNameAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            this.UpdateTemplateNameAsync(meteringTemplate, null);
        }
        
        public void UpdateTemplateNameAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, object userState) {
            if ((this.onBeginUpdateTemplateNameDelegate == null)) {
                this.onBeginUpdateTemplateNameDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate(this.OnBeginUpdateTemplateName);
            }
            if ((this.onEndUpdateTemplateNameDelegate == null)) {
                this.onEndUpdateTemplateNameDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate(this.OnEndUpdateTemplateName);
            }
            if ((this.onUpdateTemplateNameCompletedDelegate == null)) {
                this.onUpdateTemplateNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateTemplateNameCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateTemplateNameDelegate, new object[] {
                        meteringTemplate}, this.onEndUpdateTemplateNameDelegate, this.onUpdateTemplateNameCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.BeginDeleteMeteringTemplate(int configId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteMeteringTemplate(configId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.EndDeleteMeteringTemplate(System.IAsyncResult result) {
            base.Channel.EndDeleteMeteringTemplate(result);
        }
        
        private System.IAsyncResult OnBeginDeleteMeteringTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int configId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).BeginDeleteMeteringTemplate(configId, callback, asyncState);
        }
        
        private object[] OnEndDeleteMeteringTemplate(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).EndDeleteMeteringTemplate(result);
            return null;
        }
        
        private void OnDeleteMeteringTemplateCompleted(object state) {
            if ((this.DeleteMeteringTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteMeteringTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteMeteringTemplateAsync(int configId) {
            this.DeleteMeteringTemplateAsync(configId, null);
        }
        
        public void DeleteMeteringTemplateAsync(int configId, object userState) {
            if ((this.onBeginDeleteMeteringTemplateDelegate == null)) {
                this.onBeginDeleteMeteringTemplateDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate(this.OnBeginDeleteMeteringTemplate);
            }
            if ((this.onEndDeleteMeteringTemplateDelegate == null)) {
                this.onEndDeleteMeteringTemplateDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate(this.OnEndDeleteMeteringTemplate);
            }
            if ((this.onDeleteMeteringTemplateCompletedDelegate == null)) {
                this.onDeleteMeteringTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMeteringTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteMeteringTemplateDelegate, new object[] {
                        configId}, this.onEndDeleteMeteringTemplateDelegate, this.onDeleteMeteringTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.BeginExportMeteringTemplate(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportMeteringTemplate(templateName, filename, meteringTemplateType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.EndExportMeteringTemplate(System.IAsyncResult result) {
            base.Channel.EndExportMeteringTemplate(result);
        }
        
        private System.IAsyncResult OnBeginExportMeteringTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string templateName = ((string)(inValues[0]));
            string filename = ((string)(inValues[1]));
            Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType = ((Osprey.Common.DataContracts.MeteringTemplateTypeEnum)(inValues[2]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).BeginExportMeteringTemplate(templateName, filename, meteringTemplateType, callback, asyncState);
        }
        
        private object[] OnEndExportMeteringTemplate(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).EndExportMeteringTemplate(result);
            return null;
        }
        
        private void OnExportMeteringTemplateCompleted(object state) {
            if ((this.ExportMeteringTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportMeteringTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportMeteringTemplateAsync(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType) {
            this.ExportMeteringTemplateAsync(templateName, filename, meteringTemplateType, null);
        }
        
        public void ExportMeteringTemplateAsync(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType, object userState) {
            if ((this.onBeginExportMeteringTemplateDelegate == null)) {
                this.onBeginExportMeteringTemplateDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate(this.OnBeginExportMeteringTemplate);
            }
            if ((this.onEndExportMeteringTemplateDelegate == null)) {
                this.onEndExportMeteringTemplateDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate(this.OnEndExportMeteringTemplate);
            }
            if ((this.onExportMeteringTemplateCompletedDelegate == null)) {
                this.onExportMeteringTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportMeteringTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginExportMeteringTemplateDelegate, new object[] {
                        templateName,
                        filename,
                        meteringTemplateType}, this.onEndExportMeteringTemplateDelegate, this.onExportMeteringTemplateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.BeginImportMeteringTemplate(string filename, string newTemplateName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportMeteringTemplate(filename, newTemplateName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService.EndImportMeteringTemplate(System.IAsyncResult result) {
            return base.Channel.EndImportMeteringTemplate(result);
        }
        
        private System.IAsyncResult OnBeginImportMeteringTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            string newTemplateName = ((string)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).BeginImportMeteringTemplate(filename, newTemplateName, callback, asyncState);
        }
        
        private object[] OnEndImportMeteringTemplate(System.IAsyncResult result) {
            string retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService)(this)).EndImportMeteringTemplate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnImportMeteringTemplateCompleted(object state) {
            if ((this.ImportMeteringTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.ImportMeteringTemplateCompleted(this, new Osprey.Common.Services.Silverlight.OspreyLightServiceReference.ImportMeteringTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ImportMeteringTemplateAsync(string filename, string newTemplateName) {
            this.ImportMeteringTemplateAsync(filename, newTemplateName, null);
        }
        
        public void ImportMeteringTemplateAsync(string filename, string newTemplateName, object userState) {
            if ((this.onBeginImportMeteringTemplateDelegate == null)) {
                this.onBeginImportMeteringTemplateDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate(this.OnBeginImportMeteringTemplate);
            }
            if ((this.onEndImportMeteringTemplateDelegate == null)) {
                this.onEndImportMeteringTemplateDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate(this.OnEndImportMeteringTemplate);
            }
            if ((this.onImportMeteringTemplateCompletedDelegate == null)) {
                this.onImportMeteringTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportMeteringTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginImportMeteringTemplateDelegate, new object[] {
                        filename,
                        newTemplateName}, this.onEndImportMeteringTemplateDelegate, this.onImportMeteringTemplateCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService CreateChannel() {
            return new MeteringTemplateServiceClientChannel(this);
        }
        
        private class MeteringTemplateServiceClientChannel : System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>.ChannelBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService {
            
            public MeteringTemplateServiceClientChannel(System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeteringTemplateService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginSaveToTemplate(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringTemplate;
                System.IAsyncResult _result = base.BeginInvoke("SaveToTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSaveToTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SaveToTemplate", _args, result);
            }
            
            public System.IAsyncResult BeginGetAllMeteringTemplates(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetAllMeteringTemplates", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringTemplates> EndGetAllMeteringTemplates(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringTemplates> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringTemplates>)(base.EndInvoke("GetAllMeteringTemplates", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateTemplateName(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringTemplate;
                System.IAsyncResult _result = base.BeginInvoke("UpdateTemplateName", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateTemplateName(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateTemplateName", _args, result);
            }
            
            public System.IAsyncResult BeginDeleteMeteringTemplate(int configId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = configId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteMeteringTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteMeteringTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteMeteringTemplate", _args, result);
            }
            
            public System.IAsyncResult BeginExportMeteringTemplate(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = templateName;
                _args[1] = filename;
                _args[2] = meteringTemplateType;
                System.IAsyncResult _result = base.BeginInvoke("ExportMeteringTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportMeteringTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportMeteringTemplate", _args, result);
            }
            
            public System.IAsyncResult BeginImportMeteringTemplate(string filename, string newTemplateName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = filename;
                _args[1] = newTemplateName;
                System.IAsyncResult _result = base.BeginInvoke("ImportMeteringTemplate", _args, callback, asyncState);
                return _result;
            }
            
            public string EndImportMeteringTemplate(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("ImportMeteringTemplate", _args, result)));
                return _result;
            }
        }
    }
}
