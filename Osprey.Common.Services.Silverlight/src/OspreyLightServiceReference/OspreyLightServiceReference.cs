namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;

    using System.Collections.Generic;
    using Osprey.Common.DataContracts;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightServiceReference.ExceedanceParametersService", Namespace="http://www.vendor.example/Osprey/ExceedanceParameters/1.0.0")]
    public interface ExceedanceParametersService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/ExceedanceParameters/1.0.0/ExceedanceParamete" +
            "rsService/GetExceedanceParameters", ReplyAction="http://www.vendor.example/Osprey/ExceedanceParameters/1.0.0/ExceedanceParamete" +
            "rsService/GetExceedanceParametersResponse")]
        System.IAsyncResult BeginGetExceedanceParameters(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.ExceedanceParameters> EndGetExceedanceParameters(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightServiceReference.GraphTemplatesService", Namespace="http://www.vendor.example/Osprey/GraphTemplates/1.0.0")]
    public interface GraphTemplatesService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesServic" +
            "e/AddTemplate", ReplyAction="http://www.vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesServic" +
            "e/AddTemplateResponse")]
        System.IAsyncResult BeginAddTemplate(GraphTemplate graphTemplate, System.AsyncCallback callback, object asyncState);
        
        int EndAddTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesServic" +
            "e/GetTemplates", ReplyAction="http://www.vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesServic" +
            "e/GetTemplatesResponse")]
        System.IAsyncResult BeginGetTemplates(Osprey.Common.DataContracts.GraphTemplateType graphTemplateType, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<GraphTemplate> EndGetTemplates(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesServic" +
            "e/RemoveTemplate", ReplyAction="http://www.vendor.example/Osprey/GraphTemplates/1.0.0/GraphTemplatesServic" +
            "e/RemoveTemplateResponse")]
        System.IAsyncResult BeginRemoveTemplate(int templateId, System.AsyncCallback callback, object asyncState);
        
        void EndRemoveTemplate(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightServiceReference.HelpService", Namespace="http://www.vendor.example/Osprey/Help/1.0.3")]
    public interface HelpService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/Help/1.0.3/HelpService/GetHelpDetails", ReplyAction="http://www.vendor.example/Osprey/Help/1.0.3/HelpService/GetHelpDetailsResponse")]
        System.IAsyncResult BeginGetHelpDetails(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.HelpDetails EndGetHelpDetails(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/Help/1.0.3/HelpService/OpenElveTecUserGuide" +
            "", ReplyAction="http://www.vendor.example/Osprey/Help/1.0.3/HelpService/OpenElveTecUserGuideRes" +
            "ponse")]
        System.IAsyncResult BeginOpenElveTecUserGuide(System.AsyncCallback callback, object asyncState);
        
        void EndOpenElveTecUserGuide(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightServiceReference.IPolicyRetriever")]
    public interface IPolicyRetriever {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPolicyRetriever/GetSilverlightPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetSilverlightPolicyResponse")]
        System.IAsyncResult BeginGetSilverlightPolicy(System.AsyncCallback callback, object asyncState);
        
        byte[] EndGetSilverlightPolicy(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPolicyRetriever/GetFlashPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetFlashPolicyResponse")]
        System.IAsyncResult BeginGetFlashPolicy(System.AsyncCallback callback, object asyncState);
        
        byte[] EndGetFlashPolicy(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightServiceReference.ITaskControl")]
    public interface ITaskControl {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ITaskControl/ListTasks", ReplyAction="http://tempuri.org/ITaskControl/ListTasksResponse")]
        System.IAsyncResult BeginListTasks(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.TaskInfo> EndListTasks(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ITaskControl/CancelTask", ReplyAction="http://tempuri.org/ITaskControl/CancelTaskResponse")]
        System.IAsyncResult BeginCancelTask(string id, System.AsyncCallback callback, object asyncState);
        
        bool EndCancelTask(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightServiceReference.LogEntryService", Namespace="http://www.vendor.example/Osprey/LogEntry/1.0.0")]
    public interface LogEntryService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetLogEntrie" +
            "s", ReplyAction="http://www.vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetLogEntrie" +
            "sResponse")]
        System.IAsyncResult BeginGetLogEntries(int first, int skip, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.LogEntry> EndGetLogEntries(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetCountLog" +
            "Entries", ReplyAction="http://www.vendor.example/Osprey/LogEntry/1.0.0/LogEntryService/GetCountLog" +
            "EntriesResponse")]
        System.IAsyncResult BeginGetCountLogEntries(System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState);
        
        int EndGetCountLogEntries(System.IAsyncResult result);
    }
}
