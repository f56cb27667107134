#pragma warning disable 1591

namespace Osprey.Common.Services.WPF.OspreyLightClientSubscriptionServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightClientSubscriptionServiceReference.IPolicyRetriever")]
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
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0", ConfigurationName="OspreyLightClientSubscriptionServiceReference.OspreyClientSubscriptionService", CallbackContract=typeof(OspreyClientSubscriptionServiceCallback))]
    public interface OspreyClientSubscriptionService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/Subscribe", ReplyAction="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/SubscribeResponse")]
        System.IAsyncResult BeginSubscribe(string id, System.AsyncCallback callback, object asyncState);
        
        bool EndSubscribe(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/Unsubscribe", ReplyAction="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/UnsubscribeResponse")]
        System.IAsyncResult BeginUnsubscribe(System.AsyncCallback callback, object asyncState);
        
        void EndUnsubscribe(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/Ping", ReplyAction="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/PingResponse")]
        System.IAsyncResult BeginPing(string id, System.AsyncCallback callback, object asyncState);
        
        bool EndPing(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface OspreyClientSubscriptionServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/StatusChanged")]
        void StatusChanged(Osprey.Common.DataContracts.ServerGatewayEvent @event);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/TaskProgressChanged")]
        void TaskProgressChanged(Osprey.Common.DataContracts.TaskInfo taskInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.measurement-vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClientSubscriptionSer" +
            "vice/TaskStatusChanged")]
        void TaskStatusChanged(Osprey.Common.DataContracts.TaskInfo taskInfo);
    }
}

#pragma warning restore 1591
