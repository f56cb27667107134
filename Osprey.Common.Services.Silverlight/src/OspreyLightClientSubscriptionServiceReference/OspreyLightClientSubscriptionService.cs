namespace Osprey.Common.Services.Silverlight.OspreyLightClientSubscriptionServiceReference {
    using System;

    using Osprey.Common.DataContracts;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightClientSubscriptionServiceReference.IPolicyRetriever")]
    public interface IPolicyRetriever {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPolicyRetriever/GetSilverlightPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetSilverlightPolicyResponse")]
        System.IAsyncResult BeginGetSilverlightPolicy(System.AsyncCallback callback, object asyncState);
        
        byte[] EndGetSilverlightPolicy(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IPolicyRetriever/GetFlashPolicy", ReplyAction="http://tempuri.org/IPolicyRetriever/GetFlashPolicyResponse")]
        System.IAsyncResult BeginGetFlashPolicy(System.AsyncCallback callback, object asyncState);
        
        byte[] EndGetFlashPolicy(System.IAsyncResult result);
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OspreyLightClientSubscriptionServiceReference.OspreyClientSubscriptionService", CallbackContract=typeof(OspreyClientSubscriptionServiceCallback), Namespace="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0")]
    public interface OspreyClientSubscriptionService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/Subscribe", ReplyAction="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/SubscribeResponse")]
        System.IAsyncResult BeginSubscribe(string id, System.AsyncCallback callback, object asyncState);
        
        bool EndSubscribe(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/Unsubscribe", ReplyAction="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/UnsubscribeResponse")]
        System.IAsyncResult BeginUnsubscribe(System.AsyncCallback callback, object asyncState);
        
        void EndUnsubscribe(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/Ping", ReplyAction="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/PingResponse")]
        System.IAsyncResult BeginPing(string id, System.AsyncCallback callback, object asyncState);
        
        bool EndPing(System.IAsyncResult result);
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface OspreyClientSubscriptionServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/StatusChanged")]
        void StatusChanged(Osprey.Common.DataContracts.ServerGatewayEvent @event);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/TaskProgressChanged")]
        void TaskProgressChanged(Osprey.Common.DataContracts.TaskInfo taskInfo);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://www.vendor.example/Osprey/OspreyClientSubscriptionService/1.0.0/OspreyClient" +
            "SubscriptionService/TaskStatusChanged")]
        void TaskStatusChanged(Osprey.Common.DataContracts.TaskInfo taskInfo);
    }
}
