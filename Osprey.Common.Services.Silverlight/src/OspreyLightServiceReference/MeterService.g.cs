namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    using Osprey.Common.DataContracts;
    
    
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService {
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginSetNetworkInfo(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNetworkInfo(meterId, networkInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndSetNetworkInfo(System.IAsyncResult result) {
            base.Channel.EndSetNetworkInfo(result);
        }
        
        private System.IAsyncResult OnBeginSetNetworkInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            Osprey.Common.DataContracts.NetworkInfo networkInfo = ((Osprey.Common.DataContracts.NetworkInfo)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginSetNetworkInfo(meterId, networkInfo, callback, asyncState);
        }
        
        private object[] OnEndSetNetworkInfo(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndSetNetworkInfo(result);
            return null;
        }
        
        private void OnSetNetworkInfoCompleted(object state) {
            if ((this.SetNetworkInfoCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetNetworkInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNetworkInfoAsync(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo) {
            this.SetNetworkInfoAsync(meterId, networkInfo, null);
        }
        
        public void SetNetworkInfoAsync(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo, object userState) {
            if ((this.onBeginSetNetworkInfoDelegate == null)) {
                this.onBeginSetNetworkInfoDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginSetNetworkInfo);
            }
            if ((this.onEndSetNetworkInfoDelegate == null)) {
                this.onEndSetNetworkInfoDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndSetNetworkInfo);
            }
            if ((this.onSetNetworkInfoCompletedDelegate == null)) {
                this.onSetNetworkInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkInfoCompleted);
            }
            base.InvokeAsync(this.onBeginSetNetworkInfoDelegate, new object[] {
                        meterId,
                        networkInfo}, this.onEndSetNetworkInfoDelegate, this.onSetNetworkInfoCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginGetMiscellaneousSettings(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMiscellaneousSettings(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.MiscellaneousSettings Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndGetMiscellaneousSettings(System.IAsyncResult result) {
            return base.Channel.EndGetMiscellaneousSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetMiscellaneousSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginGetMiscellaneousSettings(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetMiscellaneousSettings(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MiscellaneousSettings retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndGetMiscellaneousSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMiscellaneousSettingsCompleted(object state) {
            if ((this.GetMiscellaneousSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMiscellaneousSettingsCompleted(this, new GetMiscellaneousSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMiscellaneousSettingsAsync(int meterId) {
            this.GetMiscellaneousSettingsAsync(meterId, null);
        }
        
        public void GetMiscellaneousSettingsAsync(int meterId, object userState) {
            if ((this.onBeginGetMiscellaneousSettingsDelegate == null)) {
                this.onBeginGetMiscellaneousSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginGetMiscellaneousSettings);
            }
            if ((this.onEndGetMiscellaneousSettingsDelegate == null)) {
                this.onEndGetMiscellaneousSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndGetMiscellaneousSettings);
            }
            if ((this.onGetMiscellaneousSettingsCompletedDelegate == null)) {
                this.onGetMiscellaneousSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMiscellaneousSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMiscellaneousSettingsDelegate, new object[] {
                        meterId}, this.onEndGetMiscellaneousSettingsDelegate, this.onGetMiscellaneousSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginSetMiscellaneousSettings(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetMiscellaneousSettings(meterId, miscSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndSetMiscellaneousSettings(System.IAsyncResult result) {
            base.Channel.EndSetMiscellaneousSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetMiscellaneousSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            Osprey.Common.DataContracts.MiscellaneousSettings miscSettings = ((Osprey.Common.DataContracts.MiscellaneousSettings)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginSetMiscellaneousSettings(meterId, miscSettings, callback, asyncState);
        }
        
        private object[] OnEndSetMiscellaneousSettings(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndSetMiscellaneousSettings(result);
            return null;
        }
        
        private void OnSetMiscellaneousSettingsCompleted(object state) {
            if ((this.SetMiscellaneousSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetMiscellaneousSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetMiscellaneousSettingsAsync(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings) {
            this.SetMiscellaneousSettingsAsync(meterId, miscSettings, null);
        }
        
        public void SetMiscellaneousSettingsAsync(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings, object userState) {
            if ((this.onBeginSetMiscellaneousSettingsDelegate == null)) {
                this.onBeginSetMiscellaneousSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginSetMiscellaneousSettings);
            }
            if ((this.onEndSetMiscellaneousSettingsDelegate == null)) {
                this.onEndSetMiscellaneousSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndSetMiscellaneousSettings);
            }
            if ((this.onSetMiscellaneousSettingsCompletedDelegate == null)) {
                this.onSetMiscellaneousSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetMiscellaneousSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetMiscellaneousSettingsDelegate, new object[] {
                        meterId,
                        miscSettings}, this.onEndSetMiscellaneousSettingsDelegate, this.onSetMiscellaneousSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginGetRegistrationStatus(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRegistrationStatus(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.RegistrationStatus Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndGetRegistrationStatus(System.IAsyncResult result) {
            return base.Channel.EndGetRegistrationStatus(result);
        }
        
        private System.IAsyncResult OnBeginGetRegistrationStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginGetRegistrationStatus(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetRegistrationStatus(System.IAsyncResult result) {
            Osprey.Common.DataContracts.RegistrationStatus retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndGetRegistrationStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRegistrationStatusCompleted(object state) {
            if ((this.GetRegistrationStatusCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRegistrationStatusCompleted(this, new GetRegistrationStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRegistrationStatusAsync(int meterId) {
            this.GetRegistrationStatusAsync(meterId, null);
        }
        
        public void GetRegistrationStatusAsync(int meterId, object userState) {
            if ((this.onBeginGetRegistrationStatusDelegate == null)) {
                this.onBeginGetRegistrationStatusDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginGetRegistrationStatus);
            }
            if ((this.onEndGetRegistrationStatusDelegate == null)) {
                this.onEndGetRegistrationStatusDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndGetRegistrationStatus);
            }
            if ((this.onGetRegistrationStatusCompletedDelegate == null)) {
                this.onGetRegistrationStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegistrationStatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetRegistrationStatusDelegate, new object[] {
                        meterId}, this.onEndGetRegistrationStatusDelegate, this.onGetRegistrationStatusCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginSetRegistrationSettings(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRegistrationSettings(meterId, registrationSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndSetRegistrationSettings(System.IAsyncResult result) {
            base.Channel.EndSetRegistrationSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetRegistrationSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            Osprey.Common.DataContracts.RegistrationSettings registrationSettings = ((Osprey.Common.DataContracts.RegistrationSettings)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginSetRegistrationSettings(meterId, registrationSettings, callback, asyncState);
        }
        
        private object[] OnEndSetRegistrationSettings(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndSetRegistrationSettings(result);
            return null;
        }
        
        private void OnSetRegistrationSettingsCompleted(object state) {
            if ((this.SetRegistrationSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetRegistrationSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRegistrationSettingsAsync(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings) {
            this.SetRegistrationSettingsAsync(meterId, registrationSettings, null);
        }
        
        public void SetRegistrationSettingsAsync(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings, object userState) {
            if ((this.onBeginSetRegistrationSettingsDelegate == null)) {
                this.onBeginSetRegistrationSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginSetRegistrationSettings);
            }
            if ((this.onEndSetRegistrationSettingsDelegate == null)) {
                this.onEndSetRegistrationSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndSetRegistrationSettings);
            }
            if ((this.onSetRegistrationSettingsCompletedDelegate == null)) {
                this.onSetRegistrationSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRegistrationSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetRegistrationSettingsDelegate, new object[] {
                        meterId,
                        registrationSettings}, this.onEndSetRegistrationSettingsDelegate, this.onSetRegistrationSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginGetInstrumentSettings(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInstrumentSettings(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.InstrumentSettings Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndGetInstrumentSettings(System.IAsyncResult result) {
            return base.Channel.EndGetInstrumentSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetInstrumentSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginGetInstrumentSettings(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetInstrumentSettings(System.IAsyncResult result) {
            Osprey.Common.DataContracts.InstrumentSettings retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndGetInstrumentSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInstrumentSettingsCompleted(object state) {
            if ((this.GetInstrumentSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetInstrumentSettingsCompleted(this, new GetInstrumentSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInstrumentSettingsAsync(int meterId) {
            this.GetInstrumentSettingsAsync(meterId, null);
        }
        
        public void GetInstrumentSettingsAsync(int meterId, object userState) {
            if ((this.onBeginGetInstrumentSettingsDelegate == null)) {
                this.onBeginGetInstrumentSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginGetInstrumentSettings);
            }
            if ((this.onEndGetInstrumentSettingsDelegate == null)) {
                this.onEndGetInstrumentSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndGetInstrumentSettings);
            }
            if ((this.onGetInstrumentSettingsCompletedDelegate == null)) {
                this.onGetInstrumentSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInstrumentSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetInstrumentSettingsDelegate, new object[] {
                        meterId}, this.onEndGetInstrumentSettingsDelegate, this.onGetInstrumentSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginSetInstrumentSettings(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInstrumentSettings(meterId, settings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndSetInstrumentSettings(System.IAsyncResult result) {
            base.Channel.EndSetInstrumentSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetInstrumentSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            Osprey.Common.DataContracts.InstrumentSettings settings = ((Osprey.Common.DataContracts.InstrumentSettings)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginSetInstrumentSettings(meterId, settings, callback, asyncState);
        }
        
        private object[] OnEndSetInstrumentSettings(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndSetInstrumentSettings(result);
            return null;
        }
        
        private void OnSetInstrumentSettingsCompleted(object state) {
            if ((this.SetInstrumentSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetInstrumentSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetInstrumentSettingsAsync(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings) {
            this.SetInstrumentSettingsAsync(meterId, settings, null);
        }
        
        public void SetInstrumentSettingsAsync(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings, object userState) {
            if ((this.onBeginSetInstrumentSettingsDelegate == null)) {
                this.onBeginSetInstrumentSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginSetInstrumentSettings);
            }
            if ((this.onEndSetInstrumentSettingsDelegate == null)) {
                this.onEndSetInstrumentSettingsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndSetInstrumentSettings);
            }
            if ((this.onSetInstrumentSettingsCompletedDelegate == null)) {
                this.onSetInstrumentSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstrumentSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetInstrumentSettingsDelegate, new object[] {
                        meterId,
                        settings}, this.onEndSetInstrumentSettingsDelegate, this.onSetInstrumentSettingsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginGetInstrumentStatus(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInstrumentStatus(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.InstrumentStatusInfo Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndGetInstrumentStatus(System.IAsyncResult result) {
            return base.Channel.EndGetInstrumentStatus(result);
        }
        
        private System.IAsyncResult OnBeginGetInstrumentStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginGetInstrumentStatus(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetInstrumentStatus(System.IAsyncResult result) {
            Osprey.Common.DataContracts.InstrumentStatusInfo retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndGetInstrumentStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInstrumentStatusCompleted(object state) {
            if ((this.GetInstrumentStatusCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetInstrumentStatusCompleted(this, new GetInstrumentStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInstrumentStatusAsync(int meterId) {
            this.GetInstrumentStatusAsync(meterId, null);
        }
        
        public void GetInstrumentStatusAsync(int meterId, object userState) {
            if ((this.onBeginGetInstrumentStatusDelegate == null)) {
                this.onBeginGetInstrumentStatusDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginGetInstrumentStatus);
            }
            if ((this.onEndGetInstrumentStatusDelegate == null)) {
                this.onEndGetInstrumentStatusDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndGetInstrumentStatus);
            }
            if ((this.onGetInstrumentStatusCompletedDelegate == null)) {
                this.onGetInstrumentStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInstrumentStatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetInstrumentStatusDelegate, new object[] {
                        meterId}, this.onEndGetInstrumentStatusDelegate, this.onGetInstrumentStatusCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginGetInstrumentEnvironmentVariable(int meterId, string name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetInstrumentEnvironmentVariable(meterId, name, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        object Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndGetInstrumentEnvironmentVariable(System.IAsyncResult result) {
            return base.Channel.EndGetInstrumentEnvironmentVariable(result);
        }
        
        private System.IAsyncResult OnBeginGetInstrumentEnvironmentVariable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            string name = ((string)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginGetInstrumentEnvironmentVariable(meterId, name, callback, asyncState);
        }
        
        private object[] OnEndGetInstrumentEnvironmentVariable(System.IAsyncResult result) {
            object retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndGetInstrumentEnvironmentVariable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInstrumentEnvironmentVariableCompleted(object state) {
            if ((this.GetInstrumentEnvironmentVariableCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetInstrumentEnvironmentVariableCompleted(this, new GetInstrumentEnvironmentVariableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInstrumentEnvironmentVariableAsync(int meterId, string name) {
            this.GetInstrumentEnvironmentVariableAsync(meterId, name, null);
        }
        
        public void GetInstrumentEnvironmentVariableAsync(int meterId, string name, object userState) {
            if ((this.onBeginGetInstrumentEnvironmentVariableDelegate == null)) {
                this.onBeginGetInstrumentEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginGetInstrumentEnvironmentVariable);
            }
            if ((this.onEndGetInstrumentEnvironmentVariableDelegate == null)) {
                this.onEndGetInstrumentEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndGetInstrumentEnvironmentVariable);
            }
            if ((this.onGetInstrumentEnvironmentVariableCompletedDelegate == null)) {
                this.onGetInstrumentEnvironmentVariableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInstrumentEnvironmentVariableCompleted);
            }
            base.InvokeAsync(this.onBeginGetInstrumentEnvironmentVariableDelegate, new object[] {
                        meterId,
                        name}, this.onEndGetInstrumentEnvironmentVariableDelegate, this.onGetInstrumentEnvironmentVariableCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginSetInstrumentEnvironmentVariable(int meterId, string name, object value, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInstrumentEnvironmentVariable(meterId, name, value, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndSetInstrumentEnvironmentVariable(System.IAsyncResult result) {
            base.Channel.EndSetInstrumentEnvironmentVariable(result);
        }
        
        private System.IAsyncResult OnBeginSetInstrumentEnvironmentVariable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            string name = ((string)(inValues[1]));
            object value = ((object)(inValues[2]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginSetInstrumentEnvironmentVariable(meterId, name, value, callback, asyncState);
        }
        
        private object[] OnEndSetInstrumentEnvironmentVariable(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndSetInstrumentEnvironmentVariable(result);
            return null;
        }
        
        private void OnSetInstrumentEnvironmentVariableCompleted(object state) {
            if ((this.SetInstrumentEnvironmentVariableCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetInstrumentEnvironmentVariableCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetInstrumentEnvironmentVariableAsync(int meterId, string name, object value) {
            this.SetInstrumentEnvironmentVariableAsync(meterId, name, value, null);
        }
        
        public void SetInstrumentEnvironmentVariableAsync(int meterId, string name, object value, object userState) {
            if ((this.onBeginSetInstrumentEnvironmentVariableDelegate == null)) {
                this.onBeginSetInstrumentEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginSetInstrumentEnvironmentVariable);
            }
            if ((this.onEndSetInstrumentEnvironmentVariableDelegate == null)) {
                this.onEndSetInstrumentEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndSetInstrumentEnvironmentVariable);
            }
            if ((this.onSetInstrumentEnvironmentVariableCompletedDelegate == null)) {
                this.onSetInstrumentEnvironmentVariableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstrumentEnvironmentVariableCompleted);
            }
            base.InvokeAsync(this.onBeginSetInstrumentEnvironmentVariableDelegate, new object[] {
                        meterId,
                        name,
                        value}, this.onEndSetInstrumentEnvironmentVariableDelegate, this.onSetInstrumentEnvironmentVariableCompletedDelegate, userState);
        }
    }
}
