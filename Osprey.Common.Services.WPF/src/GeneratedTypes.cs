// The data-contract types that this folder's chunks of the generated Reference.cs name but do not hold: the
// reference reused the Osprey.Common.DataContracts assembly for the graph templates and Constants, and svcutil
// generated the two parts of System.ServiceModel.FaultException that the contracts list as known types.
global using Constants = Osprey.Common.DataContracts.Constants;
global using GraphTemplate = Osprey.Common.DataContracts.GraphTemplate;
global using GraphTemplateChart = Osprey.Common.DataContracts.GraphTemplateChart;
global using GraphTemplateChartParameter = Osprey.Common.DataContracts.GraphTemplateChartParameter;

namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultException.FaultCodeData", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
    public partial class FaultExceptionFaultCodeData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string name { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ns { get; set; }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FaultException.FaultReasonData", Namespace="http://schemas.datacontract.org/2004/07/System.ServiceModel")]
    public partial class FaultExceptionFaultReasonData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string text { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string xmlLang { get; set; }
    }
}
