namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System.ServiceModel;
    
    
    public partial class MeterPointServiceClient : System.ServiceModel.ClientBase<MeterPointService>, MeterPointService {
	   private void OnGetDiskInfoCompleted(object state) {
	        if ((this.GetDiskInfoCompleted != null)) {
	            System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
	            this.GetDiskInfoCompleted(this, new GetDiskInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
	        }
	    }
	    
        /// <remarks/>
        public void GetDiskInfoAsync(int meterId) {
            this.GetDiskInfoAsync(meterId, null);
        }
        
        /// <remarks/>
        public void GetDiskInfoAsync(int meterId, object userState) {
            if ((this.onBeginGetDiskInfoDelegate == null)) {
                this.onBeginGetDiskInfoDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginGetDiskInfo);
            }
            if ((this.onEndGetDiskInfoDelegate == null)) {
                this.onEndGetDiskInfoDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndGetDiskInfo);
            }
            if ((this.onGetDiskInfoCompletedDelegate == null)) {
                this.onGetDiskInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDiskInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetDiskInfoDelegate, new object[] {
                        meterId}, this.onEndGetDiskInfoDelegate, this.onGetDiskInfoCompletedDelegate, userState);
        }
	    
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetMeterPointIndex(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterPointIndex(meter, meterPoint, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int MeterPointService.EndGetMeterPointIndex(System.IAsyncResult result) {
            return base.Channel.EndGetMeterPointIndex(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterPointIndex(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            Osprey.Common.DataContracts.MeterPoint meterPoint = ((Osprey.Common.DataContracts.MeterPoint)(inValues[1]));
            return ((MeterPointService)(this)).BeginGetMeterPointIndex(meter, meterPoint, callback, asyncState);
        }
        
        private object[] OnEndGetMeterPointIndex(System.IAsyncResult result) {
            int retVal = ((MeterPointService)(this)).EndGetMeterPointIndex(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterPointIndexCompleted(object state) {
            if ((this.GetMeterPointIndexCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterPointIndexCompleted(this, new GetMeterPointIndexCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMeterPointIndexAsync(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint) {
            this.GetMeterPointIndexAsync(meter, meterPoint, null);
        }
        
        /// <remarks/>
        public void GetMeterPointIndexAsync(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, object userState) {
            if ((this.onBeginGetMeterPointIndexDelegate == null)) {
                this.onBeginGetMeterPointIndexDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginGetMeterPointIndex);
            }
            if ((this.onEndGetMeterPointIndexDelegate == null)) {
                this.onEndGetMeterPointIndexDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndGetMeterPointIndex);
            }
            if ((this.onGetMeterPointIndexCompletedDelegate == null)) {
                this.onGetMeterPointIndexCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterPointIndexCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterPointIndexDelegate, new object[] {
                        meter,
                        meterPoint}, this.onEndGetMeterPointIndexDelegate, this.onGetMeterPointIndexCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginWriteTimerConfig(string serviceClientId, int meterId, string meterPointName, Osprey.Common.DataContracts.TimerConfig timerConfig, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginWriteTimerConfig(serviceClientId, meterId, meterPointName, timerConfig, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndWriteTimerConfig(System.IAsyncResult result) {
            base.Channel.EndWriteTimerConfig(result);
        }
        
        private System.IAsyncResult OnBeginWriteTimerConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            int meterId = ((int)(inValues[1]));
            string meterPointName = ((string)(inValues[2]));
            Osprey.Common.DataContracts.TimerConfig timerConfig = ((Osprey.Common.DataContracts.TimerConfig)(inValues[3]));
            return ((MeterPointService)(this)).BeginWriteTimerConfig(serviceClientId, meterId, meterPointName, timerConfig, callback, asyncState);
        }
        
        private object[] OnEndWriteTimerConfig(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndWriteTimerConfig(result);
            return null;
        }
        
        private void OnWriteTimerConfigCompleted(object state) {
            if ((this.WriteTimerConfigCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.WriteTimerConfigCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void WriteTimerConfigAsync(string serviceClientId, int meterId, string meterPointName, Osprey.Common.DataContracts.TimerConfig timerConfig) {
            this.WriteTimerConfigAsync(serviceClientId, meterId, meterPointName, timerConfig, null);
        }
        
        /// <remarks/>
        public void WriteTimerConfigAsync(string serviceClientId, int meterId, string meterPointName, Osprey.Common.DataContracts.TimerConfig timerConfig, object userState) {
            if ((this.onBeginWriteTimerConfigDelegate == null)) {
                this.onBeginWriteTimerConfigDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginWriteTimerConfig);
            }
            if ((this.onEndWriteTimerConfigDelegate == null)) {
                this.onEndWriteTimerConfigDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndWriteTimerConfig);
            }
            if ((this.onWriteTimerConfigCompletedDelegate == null)) {
                this.onWriteTimerConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnWriteTimerConfigCompleted);
            }
            base.InvokeAsync(this.onBeginWriteTimerConfigDelegate, new object[] {
                        serviceClientId,
                        meterId,
                        meterPointName,
                        timerConfig}, this.onEndWriteTimerConfigDelegate, this.onWriteTimerConfigCompletedDelegate, userState);
        }
        
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginRenameMeterpoint(Osprey.Common.DataContracts.Meter meter, string meterpointNameOld, string meterpointNameNew, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRenameMeterpoint(meter, meterpointNameOld, meterpointNameNew, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndRenameMeterpoint(System.IAsyncResult result) {
            base.Channel.EndRenameMeterpoint(result);
        }
        
        private System.IAsyncResult OnBeginRenameMeterpoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            string meterpointNameOld = ((string)(inValues[1]));
            string meterpointNameNew = ((string)(inValues[2]));
            return ((MeterPointService)(this)).BeginRenameMeterpoint(meter, meterpointNameOld, meterpointNameNew, callback, asyncState);
        }
        
        private object[] OnEndRenameMeterpoint(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndRenameMeterpoint(result);
            return null;
        }
        
        private void OnRenameMeterpointCompleted(object state) {
            if ((this.RenameMeterpointCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.RenameMeterpointCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RenameMeterpointAsync(Osprey.Common.DataContracts.Meter meter, string meterpointNameOld, string meterpointNameNew) {
            this.RenameMeterpointAsync(meter, meterpointNameOld, meterpointNameNew, null);
        }
        
        /// <remarks/>
        public void RenameMeterpointAsync(Osprey.Common.DataContracts.Meter meter, string meterpointNameOld, string meterpointNameNew, object userState) {
            if ((this.onBeginRenameMeterpointDelegate == null)) {
                this.onBeginRenameMeterpointDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginRenameMeterpoint);
            }
            if ((this.onEndRenameMeterpointDelegate == null)) {
                this.onEndRenameMeterpointDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndRenameMeterpoint);
            }
            if ((this.onRenameMeterpointCompletedDelegate == null)) {
                this.onRenameMeterpointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRenameMeterpointCompleted);
            }
            base.InvokeAsync(this.onBeginRenameMeterpointDelegate, new object[] {
                        meter,
                        meterpointNameOld,
                        meterpointNameNew}, this.onEndRenameMeterpointDelegate, this.onRenameMeterpointCompletedDelegate, userState);
        }
        
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginMergeMeterPoints(Osprey.Common.DataContracts.Meter meter, string meterpointNameKeep, string meterpointNameMerge, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMergeMeterPoints(meter, meterpointNameKeep, meterpointNameMerge, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndMergeMeterPoints(System.IAsyncResult result) {
            base.Channel.EndMergeMeterPoints(result);
        }
        
        private System.IAsyncResult OnBeginMergeMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            string meterpointNameKeep = ((string)(inValues[1]));
            string meterpointNameMerge = ((string)(inValues[2]));
            return ((MeterPointService)(this)).BeginMergeMeterPoints(meter, meterpointNameKeep, meterpointNameMerge, callback, asyncState);
        }
        
        private object[] OnEndMergeMeterPoints(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndMergeMeterPoints(result);
            return null;
        }
        
        private void OnMergeMeterPointsCompleted(object state) {
            if ((this.MergeMeterPointsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.MergeMeterPointsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void MergeMeterPointsAsync(Osprey.Common.DataContracts.Meter meter, string meterpointNameKeep, string meterpointNameMerge) {
            this.MergeMeterPointsAsync(meter, meterpointNameKeep, meterpointNameMerge, null);
        }
        
        /// <remarks/>
        public void MergeMeterPointsAsync(Osprey.Common.DataContracts.Meter meter, string meterpointNameKeep, string meterpointNameMerge, object userState) {
            if ((this.onBeginMergeMeterPointsDelegate == null)) {
                this.onBeginMergeMeterPointsDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginMergeMeterPoints);
            }
            if ((this.onEndMergeMeterPointsDelegate == null)) {
                this.onEndMergeMeterPointsDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndMergeMeterPoints);
            }
            if ((this.onMergeMeterPointsCompletedDelegate == null)) {
                this.onMergeMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMergeMeterPointsCompleted);
            }
            base.InvokeAsync(this.onBeginMergeMeterPointsDelegate, new object[] {
                        meter,
                        meterpointNameKeep,
                        meterpointNameMerge}, this.onEndMergeMeterPointsDelegate, this.onMergeMeterPointsCompletedDelegate, userState);
        }
        
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetVectoGraphConfiguration(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVectoGraphConfiguration(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.VectoConfiguration MeterPointService.EndGetVectoGraphConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVectoGraphConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginGetVectoGraphConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return ((MeterPointService)(this)).BeginGetVectoGraphConfiguration(meterPointId, callback, asyncState);
        }
        
        private object[] OnEndGetVectoGraphConfiguration(System.IAsyncResult result) {
            Osprey.Common.DataContracts.VectoConfiguration retVal = ((MeterPointService)(this)).EndGetVectoGraphConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVectoGraphConfigurationCompleted(object state) {
            if ((this.GetVectoGraphConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVectoGraphConfigurationCompleted(this, new GetVectoGraphConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVectoGraphConfigurationAsync(int meterPointId) {
            this.GetVectoGraphConfigurationAsync(meterPointId, null);
        }
        
        /// <remarks/>
        public void GetVectoGraphConfigurationAsync(int meterPointId, object userState) {
            if ((this.onBeginGetVectoGraphConfigurationDelegate == null)) {
                this.onBeginGetVectoGraphConfigurationDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginGetVectoGraphConfiguration);
            }
            if ((this.onEndGetVectoGraphConfigurationDelegate == null)) {
                this.onEndGetVectoGraphConfigurationDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndGetVectoGraphConfiguration);
            }
            if ((this.onGetVectoGraphConfigurationCompletedDelegate == null)) {
                this.onGetVectoGraphConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVectoGraphConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetVectoGraphConfigurationDelegate, new object[] {
                        meterPointId}, this.onEndGetVectoGraphConfigurationDelegate, this.onGetVectoGraphConfigurationCompletedDelegate, userState);
        }
        
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVectoGraphConfigurationFromMeteringConfigId(meteringConfigId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.VectoConfiguration MeterPointService.EndGetVectoGraphConfigurationFromMeteringConfigId(System.IAsyncResult result) {
            return base.Channel.EndGetVectoGraphConfigurationFromMeteringConfigId(result);
        }
        
        private System.IAsyncResult OnBeginGetVectoGraphConfigurationFromMeteringConfigId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meteringConfigId = ((int)(inValues[0]));
            return ((MeterPointService)(this)).BeginGetVectoGraphConfigurationFromMeteringConfigId(meteringConfigId, callback, asyncState);
        }
        
        private object[] OnEndGetVectoGraphConfigurationFromMeteringConfigId(System.IAsyncResult result) {
            Osprey.Common.DataContracts.VectoConfiguration retVal = ((MeterPointService)(this)).EndGetVectoGraphConfigurationFromMeteringConfigId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVectoGraphConfigurationFromMeteringConfigIdCompleted(object state) {
            if ((this.GetVectoGraphConfigurationFromMeteringConfigIdCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVectoGraphConfigurationFromMeteringConfigIdCompleted(this, new GetVectoGraphConfigurationFromMeteringConfigIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVectoGraphConfigurationFromMeteringConfigIdAsync(int meteringConfigId) {
            this.GetVectoGraphConfigurationFromMeteringConfigIdAsync(meteringConfigId, null);
        }
        
        /// <remarks/>
        public void GetVectoGraphConfigurationFromMeteringConfigIdAsync(int meteringConfigId, object userState) {
            if ((this.onBeginGetVectoGraphConfigurationFromMeteringConfigIdDelegate == null)) {
                this.onBeginGetVectoGraphConfigurationFromMeteringConfigIdDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginGetVectoGraphConfigurationFromMeteringConfigId);
            }
            if ((this.onEndGetVectoGraphConfigurationFromMeteringConfigIdDelegate == null)) {
                this.onEndGetVectoGraphConfigurationFromMeteringConfigIdDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndGetVectoGraphConfigurationFromMeteringConfigId);
            }
            if ((this.onGetVectoGraphConfigurationFromMeteringConfigIdCompletedDelegate == null)) {
                this.onGetVectoGraphConfigurationFromMeteringConfigIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVectoGraphConfigurationFromMeteringConfigIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetVectoGraphConfigurationFromMeteringConfigIdDelegate, new object[] {
                        meteringConfigId}, this.onEndGetVectoGraphConfigurationFromMeteringConfigIdDelegate, this.onGetVectoGraphConfigurationFromMeteringConfigIdCompletedDelegate, userState);
        }
        
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginUpdateVectoGraphConfiguration(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.VectoConfiguration config, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateVectoGraphConfiguration(meter, config, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndUpdateVectoGraphConfiguration(System.IAsyncResult result) {
            base.Channel.EndUpdateVectoGraphConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginUpdateVectoGraphConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            Osprey.Common.DataContracts.VectoConfiguration config = ((Osprey.Common.DataContracts.VectoConfiguration)(inValues[1]));
            return ((MeterPointService)(this)).BeginUpdateVectoGraphConfiguration(meter, config, callback, asyncState);
        }
        
        private object[] OnEndUpdateVectoGraphConfiguration(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndUpdateVectoGraphConfiguration(result);
            return null;
        }
        
        private void OnUpdateVectoGraphConfigurationCompleted(object state) {
            if ((this.UpdateVectoGraphConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateVectoGraphConfigurationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateVectoGraphConfigurationAsync(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.VectoConfiguration config) {
            this.UpdateVectoGraphConfigurationAsync(meter, config, null);
        }
        
        /// <remarks/>
        public void UpdateVectoGraphConfigurationAsync(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.VectoConfiguration config, object userState) {
            if ((this.onBeginUpdateVectoGraphConfigurationDelegate == null)) {
                this.onBeginUpdateVectoGraphConfigurationDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginUpdateVectoGraphConfiguration);
            }
            if ((this.onEndUpdateVectoGraphConfigurationDelegate == null)) {
                this.onEndUpdateVectoGraphConfigurationDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndUpdateVectoGraphConfiguration);
            }
            if ((this.onUpdateVectoGraphConfigurationCompletedDelegate == null)) {
                this.onUpdateVectoGraphConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateVectoGraphConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateVectoGraphConfigurationDelegate, new object[] {
                        meter,
                        config}, this.onEndUpdateVectoGraphConfigurationDelegate, this.onUpdateVectoGraphConfigurationCompletedDelegate, userState);
        }
        
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetLegacyInstrumentTimeLag(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLegacyInstrumentTimeLag(meter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.TimeSpan MeterPointService.EndGetLegacyInstrumentTimeLag(System.IAsyncResult result) {
            return base.Channel.EndGetLegacyInstrumentTimeLag(result);
        }
        
        private System.IAsyncResult OnBeginGetLegacyInstrumentTimeLag(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            return ((MeterPointService)(this)).BeginGetLegacyInstrumentTimeLag(meter, callback, asyncState);
        }
        
        private object[] OnEndGetLegacyInstrumentTimeLag(System.IAsyncResult result) {
            System.TimeSpan retVal = ((MeterPointService)(this)).EndGetLegacyInstrumentTimeLag(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLegacyInstrumentTimeLagCompleted(object state) {
            if ((this.GetLegacyInstrumentTimeLagCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLegacyInstrumentTimeLagCompleted(this, new GetLegacyInstrumentTimeLagCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetLegacyInstrumentTimeLagAsync(Osprey.Common.DataContracts.Meter meter) {
            this.GetLegacyInstrumentTimeLagAsync(meter, null);
        }
        
        /// <remarks/>
        public void GetLegacyInstrumentTimeLagAsync(Osprey.Common.DataContracts.Meter meter, object userState) {
            if ((this.onBeginGetLegacyInstrumentTimeLagDelegate == null)) {
                this.onBeginGetLegacyInstrumentTimeLagDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginGetLegacyInstrumentTimeLag);
            }
            if ((this.onEndGetLegacyInstrumentTimeLagDelegate == null)) {
                this.onEndGetLegacyInstrumentTimeLagDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndGetLegacyInstrumentTimeLag);
            }
            if ((this.onGetLegacyInstrumentTimeLagCompletedDelegate == null)) {
                this.onGetLegacyInstrumentTimeLagCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLegacyInstrumentTimeLagCompleted);
            }
            base.InvokeAsync(this.onBeginGetLegacyInstrumentTimeLagDelegate, new object[] {
                        meter}, this.onEndGetLegacyInstrumentTimeLagDelegate, this.onGetLegacyInstrumentTimeLagCompletedDelegate, userState);
        }
        
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginUpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateMeterPointElvolioExportEnabled(meterPointId, enabled, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndUpdateMeterPointElvolioExportEnabled(System.IAsyncResult result) {
            base.Channel.EndUpdateMeterPointElvolioExportEnabled(result);
        }
        
        private System.IAsyncResult OnBeginUpdateMeterPointElvolioExportEnabled(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            bool enabled = ((bool)(inValues[1]));
            return ((MeterPointService)(this)).BeginUpdateMeterPointElvolioExportEnabled(meterPointId, enabled, callback, asyncState);
        }
        
        private object[] OnEndUpdateMeterPointElvolioExportEnabled(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndUpdateMeterPointElvolioExportEnabled(result);
            return null;
        }
        
        private void OnUpdateMeterPointElvolioExportEnabledCompleted(object state) {
            if ((this.UpdateMeterPointElvolioExportEnabledCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateMeterPointElvolioExportEnabledCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateMeterPointElvolioExportEnabledAsync(int meterPointId, bool enabled) {
            this.UpdateMeterPointElvolioExportEnabledAsync(meterPointId, enabled, null);
        }
    }
}
