#pragma warning disable 1591

namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.measurement-vendor.example/Osprey/ExceedanceParameters/1.0.0", ConfigurationName="OspreyLightServiceReference.ExceedanceParametersService")]
    public interface ExceedanceParametersService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.measurement-vendor.example/Osprey/ExceedanceParameters/1.0.0/ExceedanceParametersService" +
            "/GetExceedanceParameters", ReplyAction="http://www.measurement-vendor.example/Osprey/ExceedanceParameters/1.0.0/ExceedanceParametersService" +
            "/GetExceedanceParametersResponse")]
        Osprey.Common.DataContracts.ExceedanceParameters[] GetExceedanceParameters();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/ExceedanceParameters/1.0.0/ExceedanceParametersService" +
            "/GetExceedanceParameters", ReplyAction="http://www.measurement-vendor.example/Osprey/ExceedanceParameters/1.0.0/ExceedanceParametersService" +
            "/GetExceedanceParametersResponse")]
        System.IAsyncResult BeginGetExceedanceParameters(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.ExceedanceParameters[] EndGetExceedanceParameters(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0", ConfigurationName="OspreyLightServiceReference.GraphTemplatesService")]
    public interface GraphTemplatesService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/AddTempl" +
            "ate", ReplyAction="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/AddTempl" +
            "ateResponse")]
        int AddTemplate(GraphTemplate graphTemplate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/AddTempl" +
            "ate", ReplyAction="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/AddTempl" +
            "ateResponse")]
        System.IAsyncResult BeginAddTemplate(GraphTemplate graphTemplate, System.AsyncCallback callback, object asyncState);
        
        int EndAddTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/GetTempl" +
            "ates", ReplyAction="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/GetTempl" +
            "atesResponse")]
        GraphTemplate[] GetTemplates(Osprey.Common.DataContracts.GraphTemplateType graphTemplateType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/GetTempl" +
            "ates", ReplyAction="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/GetTempl" +
            "atesResponse")]
        System.IAsyncResult BeginGetTemplates(Osprey.Common.DataContracts.GraphTemplateType graphTemplateType, System.AsyncCallback callback, object asyncState);
        
        GraphTemplate[] EndGetTemplates(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/Remov" +
            "eTemplate", ReplyAction="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/Remov" +
            "eTemplateResponse")]
        void RemoveTemplate(int templateId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/Remov" +
            "eTemplate", ReplyAction="http://www.measurement-vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesService/Remov" +
            "eTemplateResponse")]
        System.IAsyncResult BeginRemoveTemplate(int templateId, System.AsyncCallback callback, object asyncState);
        
        void EndRemoveTemplate(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.measurement-vendor.example/Osprey/Help/1.0.3", ConfigurationName="OspreyLightServiceReference.HelpService")]
    public interface HelpService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.measurement-vendor.example/Osprey/Help/1.0.3/HelpService/GetHelpDetails", ReplyAction="http://www.measurement-vendor.example/Osprey/Help/1.0.3/HelpService/GetHelpDetailsResponse")]
        Osprey.Common.DataContracts.HelpDetails GetHelpDetails();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/Help/1.0.3/HelpService/GetHelpDetails", ReplyAction="http://www.measurement-vendor.example/Osprey/Help/1.0.3/HelpService/GetHelpDetailsResponse")]
        System.IAsyncResult BeginGetHelpDetails(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.HelpDetails EndGetHelpDetails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.measurement-vendor.example/Osprey/Help/1.0.3/HelpService/OpenElveTecUserGuide", ReplyAction="http://www.measurement-vendor.example/Osprey/Help/1.0.3/HelpService/OpenElveTecUserGuideResponse")]
        void OpenElveTecUserGuide();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/Help/1.0.3/HelpService/OpenElveTecUserGuide", ReplyAction="http://www.measurement-vendor.example/Osprey/Help/1.0.3/HelpService/OpenElveTecUserGuideResponse")]
        System.IAsyncResult BeginOpenElveTecUserGuide(System.AsyncCallback callback, object asyncState);
        
        void EndOpenElveTecUserGuide(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightServiceReference.IPolicyRetriever")]
    public interface IPolicyRetriever {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolicyRetriever/GetSilverlightPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetSilverlightPolicyResponse")]
        System.IO.Stream GetSilverlightPolicy();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPolicyRetriever/GetSilverlightPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetSilverlightPolicyResponse")]
        System.IAsyncResult BeginGetSilverlightPolicy(System.AsyncCallback callback, object asyncState);
        
        System.IO.Stream EndGetSilverlightPolicy(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPolicyRetriever/GetFlashPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetFlashPolicyResponse")]
        System.IO.Stream GetFlashPolicy();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPolicyRetriever/GetFlashPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetFlashPolicyResponse")]
        System.IAsyncResult BeginGetFlashPolicy(System.AsyncCallback callback, object asyncState);
        
        System.IO.Stream EndGetFlashPolicy(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightServiceReference.ITaskControl")]
    public interface ITaskControl {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITaskControl/ListTasks", ReplyAction="http://tempuri.org/ITaskControl/ListTasksResponse")]
        Osprey.Common.DataContracts.TaskInfo[] ListTasks();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ITaskControl/ListTasks", ReplyAction="http://tempuri.org/ITaskControl/ListTasksResponse")]
        System.IAsyncResult BeginListTasks(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.TaskInfo[] EndListTasks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ITaskControl/CancelTask", ReplyAction="http://tempuri.org/ITaskControl/CancelTaskResponse")]
        bool CancelTask(string id);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ITaskControl/CancelTask", ReplyAction="http://tempuri.org/ITaskControl/CancelTaskResponse")]
        System.IAsyncResult BeginCancelTask(string id, System.AsyncCallback callback, object asyncState);
        
        bool EndCancelTask(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0", ConfigurationName="OspreyLightServiceReference.LogEntryService")]
    public interface LogEntryService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetLogEntr" +
            "ies", ReplyAction="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetLogEntr" +
            "iesResponse")]
        Osprey.Common.DataContracts.LogEntry[] GetLogEntries(int first, int skip, System.DateTime periodStartUtc, System.DateTime periodEndUtc);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetLogEntr" +
            "ies", ReplyAction="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetLogEntr" +
            "iesResponse")]
        System.IAsyncResult BeginGetLogEntries(int first, int skip, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.LogEntry[] EndGetLogEntries(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetCountLo" +
            "gEntries", ReplyAction="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetCountLo" +
            "gEntriesResponse")]
        int GetCountLogEntries(System.DateTime periodStartUtc, System.DateTime periodEndUtc);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetCountLo" +
            "gEntries", ReplyAction="http://www.measurement-vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetCountLo" +
            "gEntriesResponse")]
        System.IAsyncResult BeginGetCountLogEntries(System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState);
        
        int EndGetCountLogEntries(System.IAsyncResult result);
    }
}

#pragma warning restore 1591
