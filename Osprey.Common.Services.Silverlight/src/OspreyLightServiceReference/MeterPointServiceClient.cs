namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    using Osprey.Common.DataContracts;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MeterPointServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService {
        
        private BeginOperationDelegate onBeginGetMeterPointsDelegate;
        
        private EndOperationDelegate onEndGetMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterPointsCompletedDelegate;
        
        private BeginOperationDelegate onBeginListSegmentsDelegate;
        
        private EndOperationDelegate onEndListSegmentsDelegate;
        
        private System.Threading.SendOrPostCallback onListSegmentsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetDataDateRangeDelegate;
        
        private EndOperationDelegate onEndGetDataDateRangeDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataDateRangeCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMeterPointTopologiesDelegate;
        
        private EndOperationDelegate onEndGetMeterPointTopologiesDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterPointTopologiesCompletedDelegate;
        
        private BeginOperationDelegate onBeginMergeMeterPointDataDelegate;
        
        private EndOperationDelegate onEndMergeMeterPointDataDelegate;
        
        private System.Threading.SendOrPostCallback onMergeMeterPointDataCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteEverythingForSingleMeterPointDelegate;
        
        private EndOperationDelegate onEndDeleteEverythingForSingleMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteEverythingForSingleMeterPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteDataForAllMeterPointsDelegate;
        
        private EndOperationDelegate onEndDeleteDataForAllMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteDataForAllMeterPointsCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteDataForSingleMeterPointDelegate;
        
        private EndOperationDelegate onEndDeleteDataForSingleMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteDataForSingleMeterPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteDataForAllMeterPointsForDateRangeDelegate;
        
        private EndOperationDelegate onEndDeleteDataForAllMeterPointsForDateRangeDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteDataForAllMeterPointsForDateRangeCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteEverythingForAllMeterPointsOnInstrumentDelegate;
        
        private EndOperationDelegate onEndDeleteEverythingForAllMeterPointsOnInstrumentDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteEverythingForAllMeterPointsOnInstrumentCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteDataForSingleMeterPointForDateRangeDelegate;
        
        private EndOperationDelegate onEndDeleteDataForSingleMeterPointForDateRangeDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteDataForSingleMeterPointForDateRangeCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetInstrumentTimeDelegate;
        
        private EndOperationDelegate onEndSetInstrumentTimeDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstrumentTimeCompletedDelegate;
        
        private BeginOperationDelegate onBeginExportMeterPointDataToTxtDelegate;
        
        private EndOperationDelegate onEndExportMeterPointDataToTxtDelegate;
        
        private System.Threading.SendOrPostCallback onExportMeterPointDataToTxtCompletedDelegate;
        
        private BeginOperationDelegate onBeginExportMeterPointDataByRangeToTxtDelegate;
        
        private EndOperationDelegate onEndExportMeterPointDataByRangeToTxtDelegate;
        
        private System.Threading.SendOrPostCallback onExportMeterPointDataByRangeToTxtCompletedDelegate;
        
        private BeginOperationDelegate onBeginExportMeterPointDataToPQDifDelegate;
        
        private EndOperationDelegate onEndExportMeterPointDataToPQDifDelegate;
        
        private System.Threading.SendOrPostCallback onExportMeterPointDataToPQDifCompletedDelegate;
        
        private BeginOperationDelegate onBeginExportMeterPointDataByRangeToPQDifDelegate;
        
        private EndOperationDelegate onEndExportMeterPointDataByRangeToPQDifDelegate;
        
        private System.Threading.SendOrPostCallback onExportMeterPointDataByRangeToPQDifCompletedDelegate;
        
        private BeginOperationDelegate onBeginExportAllDataToDbTransferDelegate;
        
        private EndOperationDelegate onEndExportAllDataToDbTransferDelegate;
        
        private System.Threading.SendOrPostCallback onExportAllDataToDbTransferCompletedDelegate;
        
        private BeginOperationDelegate onBeginExportMeterPointDataToDbTransferDelegate;
        
        private EndOperationDelegate onEndExportMeterPointDataToDbTransferDelegate;
        
        private System.Threading.SendOrPostCallback onExportMeterPointDataToDbTransferCompletedDelegate;
        
        private BeginOperationDelegate onBeginExportMeterPointRangeDataToDbTransferDelegate;
        
        private EndOperationDelegate onEndExportMeterPointRangeDataToDbTransferDelegate;
        
        private System.Threading.SendOrPostCallback onExportMeterPointRangeDataToDbTransferCompletedDelegate;
        
        private BeginOperationDelegate onBeginImportMeterPointDataFromDbTransferDelegate;
        
        private EndOperationDelegate onEndImportMeterPointDataFromDbTransferDelegate;
        
        private System.Threading.SendOrPostCallback onImportMeterPointDataFromDbTransferCompletedDelegate;
        
        private BeginOperationDelegate onBeginDiscoverMetersDelegate;
        
        private EndOperationDelegate onEndDiscoverMetersDelegate;
        
        private System.Threading.SendOrPostCallback onDiscoverMetersCompletedDelegate;
        
        private BeginOperationDelegate onBeginConnectDelegate;
        
        private EndOperationDelegate onEndConnectDelegate;
        
        private System.Threading.SendOrPostCallback onConnectCompletedDelegate;
        
        private BeginOperationDelegate onBeginConnectAllDelegate;
        
        private EndOperationDelegate onEndConnectAllDelegate;
        
        private System.Threading.SendOrPostCallback onConnectAllCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendAvailabilityDelegate;
        
        private EndOperationDelegate onEndSendAvailabilityDelegate;
        
        private System.Threading.SendOrPostCallback onSendAvailabilityCompletedDelegate;
        
        private BeginOperationDelegate onBeginDisconnectDelegate;
        
        private EndOperationDelegate onEndDisconnectDelegate;
        
        private System.Threading.SendOrPostCallback onDisconnectCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateMeterPointDelegate;
        
        private EndOperationDelegate onEndCreateMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onCreateMeterPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateMeterPointConfigDelegate;
        
        private EndOperationDelegate onEndUpdateMeterPointConfigDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateMeterPointConfigCompletedDelegate;
        
        private BeginOperationDelegate onBeginAttachMeterPointDelegate;
        
        private EndOperationDelegate onEndAttachMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onAttachMeterPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginDetachMeterPointDelegate;
        
        private EndOperationDelegate onEndDetachMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onDetachMeterPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMeterPointDelegate;
        
        private EndOperationDelegate onEndGetMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetConnectedMeterPointDelegate;
        
        private EndOperationDelegate onEndGetConnectedMeterPointDelegate;
        
        private System.Threading.SendOrPostCallback onGetConnectedMeterPointCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateMeterPointMeterIdDelegate;
        
        private EndOperationDelegate onEndUpdateMeterPointMeterIdDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateMeterPointMeterIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateHarmonicMasksDelegate;
        
        private EndOperationDelegate onEndUpdateHarmonicMasksDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateHarmonicMasksCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteDataForSelectedMeterPointsDelegate;
        
        private EndOperationDelegate onEndDeleteDataForSelectedMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteDataForSelectedMeterPointsCompletedDelegate;
        
        private BeginOperationDelegate onBeginDeleteSelectedEventDelegate;
        
        private EndOperationDelegate onEndDeleteSelectedEventDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteSelectedEventCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetTransducerTypesDelegate;
        
        private EndOperationDelegate onEndGetTransducerTypesDelegate;
        
        private System.Threading.SendOrPostCallback onGetTransducerTypesCompletedDelegate;
        
        private BeginOperationDelegate onBeginMeterPointWithNameExistsDelegate;
        
        private EndOperationDelegate onEndMeterPointWithNameExistsDelegate;
        
        private System.Threading.SendOrPostCallback onMeterPointWithNameExistsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetMeterMeterPointsDelegate;
        
        private EndOperationDelegate onEndGetMeterMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterMeterPointsCompletedDelegate;

        private BeginOperationDelegate onBeginReadCurrentBlockDelegate;

        private EndOperationDelegate onEndReadCurrentBlockDelegate;
        
        private System.Threading.SendOrPostCallback onReadCurrentBlockCompletedDelegate;

        private BeginOperationDelegate onBeginGetDiskInfoDelegate;

        private EndOperationDelegate onEndGetDiskInfoDelegate;

        private System.Threading.SendOrPostCallback onGetDiskInfoCompletedDelegate;
		
		private BeginOperationDelegate onBeginGetMeterPointIndexDelegate;
        
        private EndOperationDelegate onEndGetMeterPointIndexDelegate;
        
        private System.Threading.SendOrPostCallback onGetMeterPointIndexCompletedDelegate;
		
		private BeginOperationDelegate onBeginWriteTimerConfigDelegate;
        
        private EndOperationDelegate onEndWriteTimerConfigDelegate;
        
        private System.Threading.SendOrPostCallback onWriteTimerConfigCompletedDelegate;
        
        private BeginOperationDelegate onBeginRenameMeterpointDelegate;
        
        private EndOperationDelegate onEndRenameMeterpointDelegate;
        
        private System.Threading.SendOrPostCallback onRenameMeterpointCompletedDelegate;
        
        private BeginOperationDelegate onBeginMergeMeterPointsDelegate;
        
        private EndOperationDelegate onEndMergeMeterPointsDelegate;
        
        private System.Threading.SendOrPostCallback onMergeMeterPointsCompletedDelegate;

		private BeginOperationDelegate onBeginGetVectoGraphConfigurationDelegate;
        
        private EndOperationDelegate onEndGetVectoGraphConfigurationDelegate;

        private System.Threading.SendOrPostCallback onGetVectoGraphConfigurationCompletedDelegate;

        private BeginOperationDelegate onBeginGetVectoGraphConfigurationFromMeteringConfigIdDelegate;

        private EndOperationDelegate onEndGetVectoGraphConfigurationFromMeteringConfigIdDelegate;

        private System.Threading.SendOrPostCallback onGetVectoGraphConfigurationFromMeteringConfigIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateVectoGraphConfigurationDelegate;

        private EndOperationDelegate onEndUpdateVectoGraphConfigurationDelegate;

        private System.Threading.SendOrPostCallback onUpdateVectoGraphConfigurationCompletedDelegate;

        private BeginOperationDelegate onBeginGetLegacyInstrumentTimeLagDelegate;

        private EndOperationDelegate onEndGetLegacyInstrumentTimeLagDelegate;

        private System.Threading.SendOrPostCallback onGetLegacyInstrumentTimeLagCompletedDelegate;

        private BeginOperationDelegate onBeginUpdateMeterPointElvolioExportEnabledDelegate;

        private EndOperationDelegate onEndUpdateMeterPointElvolioExportEnabledDelegate;

        private System.Threading.SendOrPostCallback onUpdateMeterPointElvolioExportEnabledCompletedDelegate;
        
        private BeginOperationDelegate onBeginElvolioExportNewDelegate;
        
        private EndOperationDelegate onEndElvolioExportNewDelegate;
        
        private System.Threading.SendOrPostCallback onElvolioExportNewCompletedDelegate;
        
        private BeginOperationDelegate onBeginElvolioExportRangeDelegate;
        
        private EndOperationDelegate onEndElvolioExportRangeDelegate;
        
        private System.Threading.SendOrPostCallback onElvolioExportRangeCompletedDelegate;

        private BeginOperationDelegate onBeginGetInvalidAttachedMeterPointsDelegate;

        private EndOperationDelegate onEndGetInvalidAttachedMeterPointsDelegate;

        private System.Threading.SendOrPostCallback onGetInvalidAttachedMeterPointsCompletedDelegate;

        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public MeterPointServiceClient() {
        }
        
        public MeterPointServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MeterPointServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeterPointServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeterPointServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<GetMeterPointsCompletedEventArgs> GetMeterPointsCompleted;
        
        public event System.EventHandler<ListSegmentsCompletedEventArgs> ListSegmentsCompleted;
        
        public event System.EventHandler<GetDataDateRangeCompletedEventArgs> GetDataDateRangeCompleted;
        
        public event System.EventHandler<GetMeterPointTopologiesCompletedEventArgs> GetMeterPointTopologiesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MergeMeterPointDataCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteEverythingForSingleMeterPointCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDataForAllMeterPointsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDataForSingleMeterPointCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDataForAllMeterPointsForDateRangeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteEverythingForAllMeterPointsOnInstrumentCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDataForSingleMeterPointForDateRangeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetInstrumentTimeCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportMeterPointDataToTxtCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportMeterPointDataByRangeToTxtCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportMeterPointDataToPQDifCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportMeterPointDataByRangeToPQDifCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportAllDataToDbTransferCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportMeterPointDataToDbTransferCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExportMeterPointRangeDataToDbTransferCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ImportMeterPointDataFromDbTransferCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DiscoverMetersCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ConnectCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ConnectAllCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendAvailabilityCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DisconnectCompleted;
        
        public event System.EventHandler<CreateMeterPointCompletedEventArgs> CreateMeterPointCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateMeterPointConfigCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AttachMeterPointCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DetachMeterPointCompleted;
        
        public event System.EventHandler<GetMeterPointCompletedEventArgs> GetMeterPointCompleted;
        
        public event System.EventHandler<GetConnectedMeterPointCompletedEventArgs> GetConnectedMeterPointCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateMeterPointMeterIdCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateHarmonicMasksCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteDataForSelectedMeterPointsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DeleteSelectedEventCompleted;
        
        public event System.EventHandler<GetTransducerTypesCompletedEventArgs> GetTransducerTypesCompleted;
        
        public event System.EventHandler<MeterPointWithNameExistsCompletedEventArgs> MeterPointWithNameExistsCompleted;
        
        public event System.EventHandler<GetMeterMeterPointsCompletedEventArgs> GetMeterMeterPointsCompleted;

        public event System.EventHandler<ReadCurrentBlockCompletedEventArgs> ReadCurrentBlockCompleted;

        public event System.EventHandler<GetDiskInfoCompletedEventArgs> GetDiskInfoCompleted;
		
		public event System.EventHandler<GetMeterPointIndexCompletedEventArgs> GetMeterPointIndexCompleted;
		
		public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> WriteTimerConfigCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RenameMeterpointCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> MergeMeterPointsCompleted;

        public event System.EventHandler<GetVectoGraphConfigurationCompletedEventArgs> GetVectoGraphConfigurationCompleted;

        public event System.EventHandler<GetVectoGraphConfigurationFromMeteringConfigIdCompletedEventArgs> GetVectoGraphConfigurationFromMeteringConfigIdCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateVectoGraphConfigurationCompleted;

        public event System.EventHandler<GetLegacyInstrumentTimeLagCompletedEventArgs> GetLegacyInstrumentTimeLagCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateMeterPointElvolioExportEnabledCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ElvolioExportNewCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ElvolioExportRangeCompleted;

        public event System.EventHandler<GetInvalidAttachedMeterPointsCompletedEventArgs> GetInvalidAttachedMeterPointsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.BeginGetMeterPoints(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterPoints(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.EndGetMeterPoints(System.IAsyncResult result) {
            return base.Channel.EndGetMeterPoints(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).BeginGetMeterPoints(callback, asyncState);
        }
        
        private object[] OnEndGetMeterPoints(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).EndGetMeterPoints(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterPointsCompleted(object state) {
            if ((this.GetMeterPointsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterPointsCompleted(this, new GetMeterPointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterPointsAsync() {
            this.GetMeterPointsAsync(null);
        }
        
        public void GetMeterPointsAsync(object userState) {
            if ((this.onBeginGetMeterPointsDelegate == null)) {
                this.onBeginGetMeterPointsDelegate = new BeginOperationDelegate(this.OnBeginGetMeterPoints);
            }
            if ((this.onEndGetMeterPointsDelegate == null)) {
                this.onEndGetMeterPointsDelegate = new EndOperationDelegate(this.OnEndGetMeterPoints);
            }
            if ((this.onGetMeterPointsCompletedDelegate == null)) {
                this.onGetMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterPointsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterPointsDelegate, null, this.onEndGetMeterPointsDelegate, this.onGetMeterPointsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.BeginListSegments(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListSegments(source, meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment> Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.EndListSegments(System.IAsyncResult result) {
            return base.Channel.EndListSegments(result);
        }
        
        private System.IAsyncResult OnBeginListSegments(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.DataSource source = ((Osprey.Common.DataContracts.DataSource)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).BeginListSegments(source, meterPointId, callback, asyncState);
        }
    }
}
