namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MeteringTemplateServiceClient : System.ServiceModel.ClientBase<MeteringTemplateService>, MeteringTemplateService {

        private System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate onBeginSaveToTemplateDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate onEndSaveToTemplateDelegate;

        private System.Threading.SendOrPostCallback onSaveToTemplateCompletedDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate onBeginGetAllMeteringTemplatesDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate onEndGetAllMeteringTemplatesDelegate;

        private System.Threading.SendOrPostCallback onGetAllMeteringTemplatesCompletedDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate onBeginUpdateTemplateNameDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate onEndUpdateTemplateNameDelegate;

        private System.Threading.SendOrPostCallback onUpdateTemplateNameCompletedDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate onBeginDeleteMeteringTemplateDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate onEndDeleteMeteringTemplateDelegate;

        private System.Threading.SendOrPostCallback onDeleteMeteringTemplateCompletedDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate onBeginExportMeteringTemplateDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate onEndExportMeteringTemplateDelegate;

        private System.Threading.SendOrPostCallback onExportMeteringTemplateCompletedDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate onBeginImportMeteringTemplateDelegate;

        private System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate onEndImportMeteringTemplateDelegate;

        private System.Threading.SendOrPostCallback onImportMeteringTemplateCompletedDelegate;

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

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SaveToTemplateCompleted;

        public event System.EventHandler<GetAllMeteringTemplatesCompletedEventArgs> GetAllMeteringTemplatesCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateTemplateNameCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteMeteringTemplateCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportMeteringTemplateCompleted;

        public event System.EventHandler<ImportMeteringTemplateCompletedEventArgs> ImportMeteringTemplateCompleted;

        public void SaveToTemplate(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            base.Channel.SaveToTemplate(meteringTemplate);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSaveToTemplate(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSaveToTemplate(meteringTemplate, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSaveToTemplate(System.IAsyncResult result) {
            base.Channel.EndSaveToTemplate(result);
        }

        private System.IAsyncResult OnBeginSaveToTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeteringTemplates meteringTemplate = ((Osprey.Common.DataContracts.MeteringTemplates)(inValues[0]));
            return this.BeginSaveToTemplate(meteringTemplate, callback, asyncState);
        }

        private object[] OnEndSaveToTemplate(System.IAsyncResult result) {
            this.EndSaveToTemplate(result);
            return null;
        }

        private void OnSaveToTemplateCompleted(object state) {
            if ((this.SaveToTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.SaveToTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SaveToTemplateAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            this.SaveToTemplateAsync(meteringTemplate, null);
        }

        public void SaveToTemplateAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, object userState) {
            if ((this.onBeginSaveToTemplateDelegate == null)) {
                this.onBeginSaveToTemplateDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate(this.OnBeginSaveToTemplate);
            }
            if ((this.onEndSaveToTemplateDelegate == null)) {
                this.onEndSaveToTemplateDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate(this.OnEndSaveToTemplate);
            }
            if ((this.onSaveToTemplateCompletedDelegate == null)) {
                this.onSaveToTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSaveToTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginSaveToTemplateDelegate, new object[] {
                        meteringTemplate}, this.onEndSaveToTemplateDelegate, this.onSaveToTemplateCompletedDelegate, userState);
        }

        public Osprey.Common.DataContracts.MeteringTemplates[] GetAllMeteringTemplates() {
            return base.Channel.GetAllMeteringTemplates();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAllMeteringTemplates(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAllMeteringTemplates(callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MeteringTemplates[] EndGetAllMeteringTemplates(System.IAsyncResult result) {
            return base.Channel.EndGetAllMeteringTemplates(result);
        }

        private System.IAsyncResult OnBeginGetAllMeteringTemplates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAllMeteringTemplates(callback, asyncState);
        }

        private object[] OnEndGetAllMeteringTemplates(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeteringTemplates[] retVal = this.EndGetAllMeteringTemplates(result);
            return new object[] {
                    retVal};
        }

        private void OnGetAllMeteringTemplatesCompleted(object state) {
            if ((this.GetAllMeteringTemplatesCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAllMeteringTemplatesCompleted(this, new GetAllMeteringTemplatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetAllMeteringTemplatesAsync() {
            this.GetAllMeteringTemplatesAsync(null);
        }

        public void GetAllMeteringTemplatesAsync(object userState) {
            if ((this.onBeginGetAllMeteringTemplatesDelegate == null)) {
                this.onBeginGetAllMeteringTemplatesDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate(this.OnBeginGetAllMeteringTemplates);
            }
            if ((this.onEndGetAllMeteringTemplatesDelegate == null)) {
                this.onEndGetAllMeteringTemplatesDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate(this.OnEndGetAllMeteringTemplates);
            }
            if ((this.onGetAllMeteringTemplatesCompletedDelegate == null)) {
                this.onGetAllMeteringTemplatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAllMeteringTemplatesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAllMeteringTemplatesDelegate, null, this.onEndGetAllMeteringTemplatesDelegate, this.onGetAllMeteringTemplatesCompletedDelegate, userState);
        }

        public void UpdateTemplateName(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            base.Channel.UpdateTemplateName(meteringTemplate);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateTemplateName(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateTemplateName(meteringTemplate, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateTemplateName(System.IAsyncResult result) {
            base.Channel.EndUpdateTemplateName(result);
        }

        private System.IAsyncResult OnBeginUpdateTemplateName(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeteringTemplates meteringTemplate = ((Osprey.Common.DataContracts.MeteringTemplates)(inValues[0]));
            return this.BeginUpdateTemplateName(meteringTemplate, callback, asyncState);
        }

        private object[] OnEndUpdateTemplateName(System.IAsyncResult result) {
            this.EndUpdateTemplateName(result);
            return null;
        }

        private void OnUpdateTemplateNameCompleted(object state) {
            if ((this.UpdateTemplateNameCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateTemplateNameCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UpdateTemplateNameAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate) {
            this.UpdateTemplateNameAsync(meteringTemplate, null);
        }

        public void UpdateTemplateNameAsync(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, object userState) {
            if ((this.onBeginUpdateTemplateNameDelegate == null)) {
                this.onBeginUpdateTemplateNameDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate(this.OnBeginUpdateTemplateName);
            }
            if ((this.onEndUpdateTemplateNameDelegate == null)) {
                this.onEndUpdateTemplateNameDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate(this.OnEndUpdateTemplateName);
            }
            if ((this.onUpdateTemplateNameCompletedDelegate == null)) {
                this.onUpdateTemplateNameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateTemplateNameCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateTemplateNameDelegate, new object[] {
                        meteringTemplate}, this.onEndUpdateTemplateNameDelegate, this.onUpdateTemplateNameCompletedDelegate, userState);
        }

        public void DeleteMeteringTemplate(int configId) {
            base.Channel.DeleteMeteringTemplate(configId);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteMeteringTemplate(int configId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteMeteringTemplate(configId, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDeleteMeteringTemplate(System.IAsyncResult result) {
            base.Channel.EndDeleteMeteringTemplate(result);
        }

        private System.IAsyncResult OnBeginDeleteMeteringTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int configId = ((int)(inValues[0]));
            return this.BeginDeleteMeteringTemplate(configId, callback, asyncState);
        }

        private object[] OnEndDeleteMeteringTemplate(System.IAsyncResult result) {
            this.EndDeleteMeteringTemplate(result);
            return null;
        }

        private void OnDeleteMeteringTemplateCompleted(object state) {
            if ((this.DeleteMeteringTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteMeteringTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DeleteMeteringTemplateAsync(int configId) {
            this.DeleteMeteringTemplateAsync(configId, null);
        }

        public void DeleteMeteringTemplateAsync(int configId, object userState) {
            if ((this.onBeginDeleteMeteringTemplateDelegate == null)) {
                this.onBeginDeleteMeteringTemplateDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate(this.OnBeginDeleteMeteringTemplate);
            }
            if ((this.onEndDeleteMeteringTemplateDelegate == null)) {
                this.onEndDeleteMeteringTemplateDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate(this.OnEndDeleteMeteringTemplate);
            }
            if ((this.onDeleteMeteringTemplateCompletedDelegate == null)) {
                this.onDeleteMeteringTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMeteringTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteMeteringTemplateDelegate, new object[] {
                        configId}, this.onEndDeleteMeteringTemplateDelegate, this.onDeleteMeteringTemplateCompletedDelegate, userState);
        }

        public void ExportMeteringTemplate(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType) {
            base.Channel.ExportMeteringTemplate(templateName, filename, meteringTemplateType);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportMeteringTemplate(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportMeteringTemplate(templateName, filename, meteringTemplateType, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndExportMeteringTemplate(System.IAsyncResult result) {
            base.Channel.EndExportMeteringTemplate(result);
        }

        private System.IAsyncResult OnBeginExportMeteringTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string templateName = ((string)(inValues[0]));
            string filename = ((string)(inValues[1]));
            Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType = ((Osprey.Common.DataContracts.MeteringTemplateTypeEnum)(inValues[2]));
            return this.BeginExportMeteringTemplate(templateName, filename, meteringTemplateType, callback, asyncState);
        }

        private object[] OnEndExportMeteringTemplate(System.IAsyncResult result) {
            this.EndExportMeteringTemplate(result);
            return null;
        }

        private void OnExportMeteringTemplateCompleted(object state) {
            if ((this.ExportMeteringTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportMeteringTemplateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ExportMeteringTemplateAsync(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType) {
            this.ExportMeteringTemplateAsync(templateName, filename, meteringTemplateType, null);
        }

        public void ExportMeteringTemplateAsync(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType, object userState) {
            if ((this.onBeginExportMeteringTemplateDelegate == null)) {
                this.onBeginExportMeteringTemplateDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate(this.OnBeginExportMeteringTemplate);
            }
            if ((this.onEndExportMeteringTemplateDelegate == null)) {
                this.onEndExportMeteringTemplateDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate(this.OnEndExportMeteringTemplate);
            }
            if ((this.onExportMeteringTemplateCompletedDelegate == null)) {
                this.onExportMeteringTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportMeteringTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginExportMeteringTemplateDelegate, new object[] {
                        templateName,
                        filename,
                        meteringTemplateType}, this.onEndExportMeteringTemplateDelegate, this.onExportMeteringTemplateCompletedDelegate, userState);
        }

        public string ImportMeteringTemplate(string filename, string newTemplateName) {
            return base.Channel.ImportMeteringTemplate(filename, newTemplateName);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginImportMeteringTemplate(string filename, string newTemplateName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportMeteringTemplate(filename, newTemplateName, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndImportMeteringTemplate(System.IAsyncResult result) {
            return base.Channel.EndImportMeteringTemplate(result);
        }

        private System.IAsyncResult OnBeginImportMeteringTemplate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            string newTemplateName = ((string)(inValues[1]));
            return this.BeginImportMeteringTemplate(filename, newTemplateName, callback, asyncState);
        }

        private object[] OnEndImportMeteringTemplate(System.IAsyncResult result) {
            string retVal = this.EndImportMeteringTemplate(result);
            return new object[] {
                    retVal};
        }

        private void OnImportMeteringTemplateCompleted(object state) {
            if ((this.ImportMeteringTemplateCompleted != null)) {
                System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeteringTemplateService>.InvokeAsyncCompletedEventArgs)(state));
                this.ImportMeteringTemplateCompleted(this, new ImportMeteringTemplateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ImportMeteringTemplateAsync(string filename, string newTemplateName) {
            this.ImportMeteringTemplateAsync(filename, newTemplateName, null);
        }

        public void ImportMeteringTemplateAsync(string filename, string newTemplateName, object userState) {
            if ((this.onBeginImportMeteringTemplateDelegate == null)) {
                this.onBeginImportMeteringTemplateDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.BeginOperationDelegate(this.OnBeginImportMeteringTemplate);
            }
            if ((this.onEndImportMeteringTemplateDelegate == null)) {
                this.onEndImportMeteringTemplateDelegate = new System.ServiceModel.ClientBase<MeteringTemplateService>.EndOperationDelegate(this.OnEndImportMeteringTemplate);
            }
            if ((this.onImportMeteringTemplateCompletedDelegate == null)) {
                this.onImportMeteringTemplateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportMeteringTemplateCompleted);
            }
            base.InvokeAsync(this.onBeginImportMeteringTemplateDelegate, new object[] {
                        filename,
                        newTemplateName}, this.onEndImportMeteringTemplateDelegate, this.onImportMeteringTemplateCompletedDelegate, userState);
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LogEntryServiceClient : System.ServiceModel.ClientBase<LogEntryService>, LogEntryService {

        private System.ServiceModel.ClientBase<LogEntryService>.BeginOperationDelegate onBeginGetLogEntriesDelegate;

        private System.ServiceModel.ClientBase<LogEntryService>.EndOperationDelegate onEndGetLogEntriesDelegate;

        private System.Threading.SendOrPostCallback onGetLogEntriesCompletedDelegate;

        private System.ServiceModel.ClientBase<LogEntryService>.BeginOperationDelegate onBeginGetCountLogEntriesDelegate;

        private System.ServiceModel.ClientBase<LogEntryService>.EndOperationDelegate onEndGetCountLogEntriesDelegate;

        private System.Threading.SendOrPostCallback onGetCountLogEntriesCompletedDelegate;

        public LogEntryServiceClient() {
        }

        public LogEntryServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName) {
        }

        public LogEntryServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress) {
        }

        public LogEntryServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress) {
        }

        public LogEntryServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress) {
        }

        public event System.EventHandler<GetLogEntriesCompletedEventArgs> GetLogEntriesCompleted;

        public event System.EventHandler<GetCountLogEntriesCompletedEventArgs> GetCountLogEntriesCompleted;

        public Osprey.Common.DataContracts.LogEntry[] GetLogEntries(int first, int skip, System.DateTime periodStartUtc, System.DateTime periodEndUtc) {
            return base.Channel.GetLogEntries(first, skip, periodStartUtc, periodEndUtc);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLogEntries(int first, int skip, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLogEntries(first, skip, periodStartUtc, periodEndUtc, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.LogEntry[] EndGetLogEntries(System.IAsyncResult result) {
            return base.Channel.EndGetLogEntries(result);
        }

        private System.IAsyncResult OnBeginGetLogEntries(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int first = ((int)(inValues[0]));
            int skip = ((int)(inValues[1]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[2]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[3]));
            return this.BeginGetLogEntries(first, skip, periodStartUtc, periodEndUtc, callback, asyncState);
        }

        private object[] OnEndGetLogEntries(System.IAsyncResult result) {
            Osprey.Common.DataContracts.LogEntry[] retVal = this.EndGetLogEntries(result);
            return new object[] {
                    retVal};
        }

        private void OnGetLogEntriesCompleted(object state) {
            if ((this.GetLogEntriesCompleted != null)) {
                System.ServiceModel.ClientBase<LogEntryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogEntryService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLogEntriesCompleted(this, new GetLogEntriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetLogEntriesAsync(int first, int skip, System.DateTime periodStartUtc, System.DateTime periodEndUtc) {
            this.GetLogEntriesAsync(first, skip, periodStartUtc, periodEndUtc, null);
        }

        public void GetLogEntriesAsync(int first, int skip, System.DateTime periodStartUtc, System.DateTime periodEndUtc, object userState) {
            if ((this.onBeginGetLogEntriesDelegate == null)) {
                this.onBeginGetLogEntriesDelegate = new System.ServiceModel.ClientBase<LogEntryService>.BeginOperationDelegate(this.OnBeginGetLogEntries);
            }
            if ((this.onEndGetLogEntriesDelegate == null)) {
                this.onEndGetLogEntriesDelegate = new System.ServiceModel.ClientBase<LogEntryService>.EndOperationDelegate(this.OnEndGetLogEntries);
            }
            if ((this.onGetLogEntriesCompletedDelegate == null)) {
                this.onGetLogEntriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLogEntriesCompleted);
            }
            base.InvokeAsync(this.onBeginGetLogEntriesDelegate, new object[] {
                        first,
                        skip,
                        periodStartUtc,
                        periodEndUtc}, this.onEndGetLogEntriesDelegate, this.onGetLogEntriesCompletedDelegate, userState);
        }

        public int GetCountLogEntries(System.DateTime periodStartUtc, System.DateTime periodEndUtc) {
            return base.Channel.GetCountLogEntries(periodStartUtc, periodEndUtc);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCountLogEntries(System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCountLogEntries(periodStartUtc, periodEndUtc, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetCountLogEntries(System.IAsyncResult result) {
            return base.Channel.EndGetCountLogEntries(result);
        }

        private System.IAsyncResult OnBeginGetCountLogEntries(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[0]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[1]));
            return this.BeginGetCountLogEntries(periodStartUtc, periodEndUtc, callback, asyncState);
        }

        private object[] OnEndGetCountLogEntries(System.IAsyncResult result) {
            int retVal = this.EndGetCountLogEntries(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCountLogEntriesCompleted(object state) {
            if ((this.GetCountLogEntriesCompleted != null)) {
                System.ServiceModel.ClientBase<LogEntryService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<LogEntryService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCountLogEntriesCompleted(this, new GetCountLogEntriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCountLogEntriesAsync(System.DateTime periodStartUtc, System.DateTime periodEndUtc) {
            this.GetCountLogEntriesAsync(periodStartUtc, periodEndUtc, null);
        }

        public void GetCountLogEntriesAsync(System.DateTime periodStartUtc, System.DateTime periodEndUtc, object userState) {
            if ((this.onBeginGetCountLogEntriesDelegate == null)) {
                this.onBeginGetCountLogEntriesDelegate = new System.ServiceModel.ClientBase<LogEntryService>.BeginOperationDelegate(this.OnBeginGetCountLogEntries);
            }
            if ((this.onEndGetCountLogEntriesDelegate == null)) {
                this.onEndGetCountLogEntriesDelegate = new System.ServiceModel.ClientBase<LogEntryService>.EndOperationDelegate(this.OnEndGetCountLogEntries);
            }
            if ((this.onGetCountLogEntriesCompletedDelegate == null)) {
                this.onGetCountLogEntriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCountLogEntriesCompleted);
            }
            base.InvokeAsync(this.onBeginGetCountLogEntriesDelegate, new object[] {
                        periodStartUtc,
                        periodEndUtc}, this.onEndGetCountLogEntriesDelegate, this.onGetCountLogEntriesCompletedDelegate, userState);
        }
    }
}
