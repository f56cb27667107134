namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrendPeriod", Namespace="http://schemas.datacontract.org/2004/07/Osprey.Common.DataContracts")]
    public enum TrendPeriod : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ten_Minute = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Three_Second = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ten_Second = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Variable = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3", ConfigurationName="OspreyLightServiceReference.ReportService")]
    public interface ReportService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/ReportService/RunReport", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/ReportService/RunReportResponse" +
            "")]
        System.IAsyncResult BeginRunReport(Osprey.Common.DataContracts.Reporting.ReportCriteria reportCriteria, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Reporting.ReportResult EndRunReport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/ReportService/GetReportTypes", ReplyAction="http://www.jaltenia.com/Osprey/MeterPoint/1.0.3/ReportService/GetReportTypesResponse" +
            "")]
        System.IAsyncResult BeginGetReportTypes(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Osprey.Common.DataContracts.Reporting.ReportType> EndGetReportTypes(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.jaltenia.com/Osprey/RemoteHost/1.0.0", ConfigurationName="OspreyLightServiceReference.RemoteHostService")]
    public interface RemoteHostService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/RemoteHost/1.0.0/RemoteHostService/ImportFromDBLink" +
            "", ReplyAction="http://www.jaltenia.com/Osprey/RemoteHost/1.0.0/RemoteHostService/ImportFromDBLinkRespon" +
            "se")]
        System.IAsyncResult BeginImportFromDBLink(string hostAddress, System.AsyncCallback callback, object asyncState);
        
        void EndImportFromDBLink(System.IAsyncResult result);
    }
}
