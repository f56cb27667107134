namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0", ConfigurationName="OspreyLightServiceReference.MeterPointEventService")]
    public interface MeterPointEventService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/List" +
            "Events", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListEventsRespo" +
            "nse")]
        Osprey.Common.DataContracts.ClassifiedEvent[] ListEvents(Osprey.Common.DataContracts.ClassificationStandardType standard, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool searchFromLastEvent);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/List" +
            "Events", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListEventsRespo" +
            "nse")]
        System.IAsyncResult BeginListEvents(Osprey.Common.DataContracts.ClassificationStandardType standard, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool searchFromLastEvent, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.ClassifiedEvent[] EndListEvents(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Cre" +
            "ateSixthCycleSparkLine", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Creat" +
            "eSixthCycleSparkLineResponse")]
        byte[] CreateSixthCycleSparkLine(Osprey.Common.DataContracts.ClassificationStandardType classificationStandardType, Osprey.Common.DataContracts.ClassifiedEvent cevent, Osprey.Common.DataContracts.SixthCycleSparkLineCategory category);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Cre" +
            "ateSixthCycleSparkLine", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Creat" +
            "eSixthCycleSparkLineResponse")]
        System.IAsyncResult BeginCreateSixthCycleSparkLine(Osprey.Common.DataContracts.ClassificationStandardType classificationStandardType, Osprey.Common.DataContracts.ClassifiedEvent cevent, Osprey.Common.DataContracts.SixthCycleSparkLineCategory category, System.AsyncCallback callback, object asyncState);
        
        byte[] EndCreateSixthCycleSparkLine(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Lis" +
            "tClassificationStandards", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListC" +
            "lassificationStandardsResponse")]
        Osprey.Common.DataContracts.ClassificationStandard[] ListClassificationStandards();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Lis" +
            "tClassificationStandards", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListC" +
            "lassificationStandardsResponse")]
        System.IAsyncResult BeginListClassificationStandards(System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.ClassificationStandard[] EndListClassificationStandards(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Lis" +
            "tSixthCycleData", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListSixthC" +
            "ycleDataResponse")]
        Osprey.Common.DataContracts.SixthCycleDataPoint[] ListSixthCycleData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Lis" +
            "tSixthCycleData", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListSixthC" +
            "ycleDataResponse")]
        System.IAsyncResult BeginListSixthCycleData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.SixthCycleDataPoint[] EndListSixthCycleData(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Lis" +
            "tWaveforms", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListWaveformsRe" +
            "sponse")]
        Osprey.Common.DataContracts.Waveform[] ListWaveforms(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/Lis" +
            "tWaveforms", ReplyAction="http://www.jaltenia.com/Osprey/MeterPointEventService/1.0.0/MeterPointEventService/ListWaveformsRe" +
            "sponse")]
        System.IAsyncResult BeginListWaveforms(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState);
        
        Osprey.Common.DataContracts.Waveform[] EndListWaveforms(System.IAsyncResult result);
    }
}
