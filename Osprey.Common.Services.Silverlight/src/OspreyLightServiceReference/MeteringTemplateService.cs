namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.metering.example/Osprey/MeteringTemplate/1.0.0", ConfigurationName="OspreyLightServiceReference.MeteringTemplateService")]
    public interface MeteringTemplateService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/SaveToT" +
            "emplate", ReplyAction="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/SaveToT" +
            "emplateResponse")]
        System.IAsyncResult BeginSaveToTemplate(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState);
        
        void EndSaveToTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/GetAllMeteringTem" +
            "plates", ReplyAction="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/GetAllMeteringTem" +
            "platesResponse")]
        System.IAsyncResult BeginGetAllMeteringTemplates(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeteringTemplates> EndGetAllMeteringTemplates(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/UpdateTempl" +
            "ateName", ReplyAction="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/UpdateTempl" +
            "ateNameResponse")]
        System.IAsyncResult BeginUpdateTemplateName(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateTemplateName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/DeleteMeteri" +
            "ngTemplate", ReplyAction="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/DeleteMeteri" +
            "ngTemplateResponse")]
        System.IAsyncResult BeginDeleteMeteringTemplate(int configId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteMeteringTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ExportMeter" +
            "ingTemplate", ReplyAction="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ExportMeter" +
            "ingTemplateResponse")]
        System.IAsyncResult BeginExportMeteringTemplate(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeteringTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ImportMeteri" +
            "ngTemplate", ReplyAction="http://www.metering.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ImportMeteri" +
            "ngTemplateResponse")]
        System.IAsyncResult BeginImportMeteringTemplate(string filename, string newTemplateName, System.AsyncCallback callback, object asyncState);
        
        string EndImportMeteringTemplate(System.IAsyncResult result);
    }
}
