namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/Osprey/RemoteHost/1.0.0", ConfigurationName="OspreyLightServiceReference.RemoteHostService")]
    public interface RemoteHostService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/RemoteHost/1.0.0/RemoteHostService/ImportFromDBLink", ReplyAction="http://www.vendor.example/Osprey/RemoteHost/1.0.0/RemoteHostService/ImportFromDBLinkRes" +
            "ponse")]
        void ImportFromDBLink(string hostAddress);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/RemoteHost/1.0.0/RemoteHostService/ImportFromDBLink", ReplyAction="http://www.vendor.example/Osprey/RemoteHost/1.0.0/RemoteHostService/ImportFromDBLinkRes" +
            "ponse")]
        System.IAsyncResult BeginImportFromDBLink(string hostAddress, System.AsyncCallback callback, object asyncState);
        
        void EndImportFromDBLink(System.IAsyncResult result);
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.vendor.example/Osprey/MeterPoint/1.0.3", ConfigurationName="OspreyLightServiceReference.ReportService")]
    public interface ReportService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeterPoint/1.0.3/ReportService/RunReport", ReplyAction="http://www.vendor.example/Osprey/MeterPoint/1.0.3/ReportService/RunReportRespons" +
            "e")]
        Osprey.Common.DataContracts.Reporting.ReportResult RunReport(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeterPoint/1.0.3/ReportService/RunReport", ReplyAction="http://www.vendor.example/Osprey/MeterPoint/1.0.3/ReportService/RunReportRespons" +
            "e")]
        System.IAsyncResult BeginRunReport(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Reporting.ReportResult EndRunReport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.vendor.example/Osprey/MeterPoint/1.0.3/ReportService/GetReportTypes", ReplyAction="http://www.vendor.example/Osprey/MeterPoint/1.0.3/ReportService/GetReportTypesResp" +
            "onse")]
        Osprey.Common.DataContracts.Reporting.ReportType[] GetReportTypes();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.vendor.example/Osprey/MeterPoint/1.0.3/ReportService/GetReportTypes", ReplyAction="http://www.vendor.example/Osprey/MeterPoint/1.0.3/ReportService/GetReportTypesResp" +
            "onse")]
        System.IAsyncResult BeginGetReportTypes(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Reporting.ReportType[] EndGetReportTypes(System.IAsyncResult result);
    }
}
