namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0", ConfigurationName="OspreyLightServiceReference.MeteringTemplateService")]
    public interface MeteringTemplateService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/SaveTo" +
            "Template", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/SaveTo" +
            "TemplateResponse")]
        void SaveToTemplate(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/SaveTo" +
            "Template", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/SaveTo" +
            "TemplateResponse")]
        System.IAsyncResult BeginSaveToTemplate(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState);
        
        void EndSaveToTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/GetAllMe" +
            "teringTemplates", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/GetAllMe" +
            "teringTemplatesResponse")]
        Osprey.Common.DataContracts.MeteringTemplates[] GetAllMeteringTemplates();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/GetAllMe" +
            "teringTemplates", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/GetAllMe" +
            "teringTemplatesResponse")]
        System.IAsyncResult BeginGetAllMeteringTemplates(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.MeteringTemplates[] EndGetAllMeteringTemplates(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/UpdateTempl" +
            "ateName", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/UpdateTempl" +
            "ateNameResponse")]
        void UpdateTemplateName(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/UpdateTempl" +
            "ateName", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/UpdateTempl" +
            "ateNameResponse")]
        System.IAsyncResult BeginUpdateTemplateName(Osprey.Common.DataContracts.MeteringTemplates meteringTemplate, System.AsyncCallback callback, object asyncState);
        
        void EndUpdateTemplateName(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/DeleteMete" +
            "ringTemplate", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/DeleteMete" +
            "ringTemplateResponse")]
        void DeleteMeteringTemplate(int configId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/DeleteMete" +
            "ringTemplate", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/DeleteMete" +
            "ringTemplateResponse")]
        System.IAsyncResult BeginDeleteMeteringTemplate(int configId, System.AsyncCallback callback, object asyncState);
        
        void EndDeleteMeteringTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ExportMete" +
            "ringTemplate", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ExportMete" +
            "ringTemplateResponse")]
        void ExportMeteringTemplate(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ExportMete" +
            "ringTemplate", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ExportMete" +
            "ringTemplateResponse")]
        System.IAsyncResult BeginExportMeteringTemplate(string templateName, string filename, Osprey.Common.DataContracts.MeteringTemplateTypeEnum meteringTemplateType, System.AsyncCallback callback, object asyncState);
        
        void EndExportMeteringTemplate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ImportMete" +
            "ringTemplate", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ImportMete" +
            "ringTemplateResponse")]
        string ImportMeteringTemplate(string filename, string newTemplateName);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ImportMete" +
            "ringTemplate", ReplyAction="http://www.vendor.example/Osprey/MeteringTemplate/1.0.0/MeteringTemplateService/ImportMete" +
            "ringTemplateResponse")]
        System.IAsyncResult BeginImportMeteringTemplate(string filename, string newTemplateName, System.AsyncCallback callback, object asyncState);
        
        string EndImportMeteringTemplate(System.IAsyncResult result);
    }
}
