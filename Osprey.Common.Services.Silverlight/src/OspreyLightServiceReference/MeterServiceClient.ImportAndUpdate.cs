namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService {
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts through the synchronization
        /// context captured when the call started. That is the UI thread when the call is made from
        /// it. The state passed in is always the InvokeAsyncCompletedEventArgs that ClientBase
        /// builds, so the cast holds. This operation returns nothing, so only the error, the
        /// cancellation flag and the user state are forwarded.
        /// </summary>
        private void OnDownloadMeterTelemetryDataCompleted(object state) {
            // With no subscriber the outcome is dropped without notice, including any error raised
            // by the End call.
            if ((this.DownloadMeterTelemetryDataCompleted != null)) {
                // The state object comes from ClientBase and is always of this type for calls
                // started through InvokeAsync.
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // A new args object is built for each completion, so subscribers never share one
                // instance across calls.
                this.DownloadMeterTelemetryDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload. With a null userState, a handler cannot tell this call apart from
        /// other calls of the same operation started on this client.
        /// </summary>
        public void DownloadMeterTelemetryDataAsync(string serviceClientId, int meterId) {
            this.DownloadMeterTelemetryDataAsync(serviceClientId, meterId, null);
        }
        
        /// <summary>
        /// Returns as soon as the call is queued. Any result or error arrives only through
        /// DownloadMeterTelemetryDataCompleted.
        /// </summary>
        public void DownloadMeterTelemetryDataAsync(string serviceClientId, int meterId, object userState) {
            // The three delegates are created on first use and kept in fields. Later calls on the
            // same client reuse those instances instead of allocating new ones.
            if ((this.onBeginDownloadMeterTelemetryDataDelegate == null)) {
                this.onBeginDownloadMeterTelemetryDataDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginDownloadMeterTelemetryData);
            }
            if ((this.onEndDownloadMeterTelemetryDataDelegate == null)) {
                this.onEndDownloadMeterTelemetryDataDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndDownloadMeterTelemetryData);
            }
            if ((this.onDownloadMeterTelemetryDataCompletedDelegate == null)) {
                this.onDownloadMeterTelemetryDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDownloadMeterTelemetryDataCompleted);
            }
            // The array order, serviceClientId then meterId, is the order the begin delegate reads
            // the values back by index. meterId goes in as a boxed int.
            base.InvokeAsync(this.onBeginDownloadMeterTelemetryDataDelegate, new object[] {
                        serviceClientId,
                        meterId}, this.onEndDownloadMeterTelemetryDataDelegate, this.onDownloadMeterTelemetryDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit interface member, hidden from the default editor view. It can only be reached
        /// through a MeterService reference, and it passes the call straight to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginAddMeterFromMeterFile(byte[] meterFile, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddMeterFromMeterFile(meterFile, serviceProviderId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.Meter Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndAddMeterFromMeterFile(System.IAsyncResult result) {
            return base.Channel.EndAddMeterFromMeterFile(result);
        }
        
        /// <summary>
        /// Unpacks the argument array built by AddMeterFromMeterFileAsync by position. Index 0 must
        /// hold the byte array and index 1 the boxed int, or the casts throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginAddMeterFromMeterFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] meterFile = ((byte[])(inValues[0]));
            int serviceProviderId = ((int)(inValues[1]));
            // Casting to the interface routes the call through the explicit implementation above,
            // which forwards it to the channel.
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginAddMeterFromMeterFile(meterFile, serviceProviderId, callback, asyncState);
        }
        
        /// <summary>
        /// If the service faults, the End call throws here. ClientBase catches the exception and
        /// reports it as the completed event's Error instead of letting it escape on the callback
        /// thread.
        /// </summary>
        private object[] OnEndAddMeterFromMeterFile(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Meter retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndAddMeterFromMeterFile(result);
            // The single result sits at index 0 of this array. ClientBase hands the whole array to
            // the completed handler as e.Results, and the event args read it by that position, so
            // it must stay there.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Same pattern as the telemetry download handler, except that the result array is passed
        /// on so subscribers can read the returned Meter.
        /// </summary>
        private void OnAddMeterFromMeterFileCompleted(object state) {
            if ((this.AddMeterFromMeterFileCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.AddMeterFromMeterFileCompleted(this, new AddMeterFromMeterFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddMeterFromMeterFileAsync(byte[] meterFile, int serviceProviderId) {
            this.AddMeterFromMeterFileAsync(meterFile, serviceProviderId, null);
        }
        
        /// <summary>
        /// Arguments are packed as meterFile then serviceProviderId, matching the indices
        /// OnBeginAddMeterFromMeterFile reads.
        /// </summary>
        public void AddMeterFromMeterFileAsync(byte[] meterFile, int serviceProviderId, object userState) {
            if ((this.onBeginAddMeterFromMeterFileDelegate == null)) {
                this.onBeginAddMeterFromMeterFileDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginAddMeterFromMeterFile);
            }
            if ((this.onEndAddMeterFromMeterFileDelegate == null)) {
                this.onEndAddMeterFromMeterFileDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndAddMeterFromMeterFile);
            }
            if ((this.onAddMeterFromMeterFileCompletedDelegate == null)) {
                this.onAddMeterFromMeterFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddMeterFromMeterFileCompleted);
            }
            // The file bytes and the provider id travel as one object array; the begin delegate
            // restores their types.
            base.InvokeAsync(this.onBeginAddMeterFromMeterFileDelegate, new object[] {
                        meterFile,
                        serviceProviderId}, this.onEndAddMeterFromMeterFileDelegate, this.onAddMeterFromMeterFileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginGetMeterSerialFromMeterFile(byte[] meterFile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterSerialFromMeterFile(meterFile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndGetMeterSerialFromMeterFile(System.IAsyncResult result) {
            return base.Channel.EndGetMeterSerialFromMeterFile(result);
        }
        
        /// <summary>
        /// Reads a single argument at index 0, the meter file bytes.
        /// </summary>
        private System.IAsyncResult OnBeginGetMeterSerialFromMeterFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] meterFile = ((byte[])(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginGetMeterSerialFromMeterFile(meterFile, callback, asyncState);
        }
        
        /// <summary>
        /// The serial string is returned as the only element, at index 0, where
        /// GetMeterSerialFromMeterFileCompletedEventArgs expects it.
        /// </summary>
        private object[] OnEndGetMeterSerialFromMeterFile(System.IAsyncResult result) {
            string retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndGetMeterSerialFromMeterFile(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes e.Results on so subscribers can read the serial string. When e.Error is set, the
        /// array may hold no usable value.
        /// </summary>
        private void OnGetMeterSerialFromMeterFileCompleted(object state) {
            if ((this.GetMeterSerialFromMeterFileCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterSerialFromMeterFileCompleted(this, new GetMeterSerialFromMeterFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterSerialFromMeterFileAsync(byte[] meterFile) {
            this.GetMeterSerialFromMeterFileAsync(meterFile, null);
        }
        
        public void GetMeterSerialFromMeterFileAsync(byte[] meterFile, object userState) {
            if ((this.onBeginGetMeterSerialFromMeterFileDelegate == null)) {
                this.onBeginGetMeterSerialFromMeterFileDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginGetMeterSerialFromMeterFile);
            }
            if ((this.onEndGetMeterSerialFromMeterFileDelegate == null)) {
                this.onEndGetMeterSerialFromMeterFileDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndGetMeterSerialFromMeterFile);
            }
            if ((this.onGetMeterSerialFromMeterFileCompletedDelegate == null)) {
                this.onGetMeterSerialFromMeterFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterSerialFromMeterFileCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterSerialFromMeterFileDelegate, new object[] {
                        meterFile}, this.onEndGetMeterSerialFromMeterFileDelegate, this.onGetMeterSerialFromMeterFileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginImportMeterData(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportMeterData(serviceClientId, meter, filename, downloadSettings, fromDate, toDate, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndImportMeterData(System.IAsyncResult result) {
            base.Channel.EndImportMeterData(result);
        }
        
        /// <summary>
        /// Reads six arguments back by position, so indices 0 to 5 must keep the order
        /// ImportMeterDataAsync packs them in. A null entry at index 4 or 5 unboxes to a
        /// Nullable&lt;DateTime&gt; without a value rather than throwing.
        /// </summary>
        private System.IAsyncResult OnBeginImportMeterData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[1]));
            string filename = ((string)(inValues[2]));
            Osprey.Common.DataContracts.DataDownloadSettings downloadSettings = ((Osprey.Common.DataContracts.DataDownloadSettings)(inValues[3]));
            System.Nullable<System.DateTime> fromDate = ((System.Nullable<System.DateTime>)(inValues[4]));
            System.Nullable<System.DateTime> toDate = ((System.Nullable<System.DateTime>)(inValues[5]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginImportMeterData(serviceClientId, meter, filename, downloadSettings, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// The operation has no return value, so null stands in for the result array.
        /// OnImportMeterDataCompleted never reads e.Results, so nothing depends on it.
        /// </summary>
        private object[] OnEndImportMeterData(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndImportMeterData(result);
            return null;
        }
        
        /// <summary>
        /// The import has no result, so plain AsyncCompletedEventArgs carries only the error, the
        /// cancellation flag and the user state.
        /// </summary>
        private void OnImportMeterDataCompleted(object state) {
            if ((this.ImportMeterDataCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.ImportMeterDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ImportMeterDataAsync(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate) {
            this.ImportMeterDataAsync(serviceClientId, meter, filename, downloadSettings, fromDate, toDate, null);
        }
        
        /// <summary>
        /// Either date may be null. A null Nullable&lt;DateTime&gt; is boxed as a null reference in
        /// the argument array, and OnBeginImportMeterData turns it back into an empty Nullable.
        /// </summary>
        public void ImportMeterDataAsync(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, object userState) {
            if ((this.onBeginImportMeterDataDelegate == null)) {
                this.onBeginImportMeterDataDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginImportMeterData);
            }
            if ((this.onEndImportMeterDataDelegate == null)) {
                this.onEndImportMeterDataDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndImportMeterData);
            }
            if ((this.onImportMeterDataCompletedDelegate == null)) {
                this.onImportMeterDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportMeterDataCompleted);
            }
            // The order is serviceClientId, meter, filename, downloadSettings, fromDate, toDate.
            // Reordering these breaks the index casts in OnBeginImportMeterData.
            base.InvokeAsync(this.onBeginImportMeterDataDelegate, new object[] {
                        serviceClientId,
                        meter,
                        filename,
                        downloadSettings,
                        fromDate,
                        toDate}, this.onEndImportMeterDataDelegate, this.onImportMeterDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginImportMeterPoints(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportMeterPoints(serviceClientId, meter, directoryName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndImportMeterPoints(System.IAsyncResult result) {
            base.Channel.EndImportMeterPoints(result);
        }
        
        /// <summary>
        /// Positions are fixed: service client id at 0, meter at 1, directory name at 2, as
        /// ImportMeterPointsAsync packs them.
        /// </summary>
        private System.IAsyncResult OnBeginImportMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serviceClientId = ((string)(inValues[0]));
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[1]));
            string directoryName = ((string)(inValues[2]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginImportMeterPoints(serviceClientId, meter, directoryName, callback, asyncState);
        }
        
        /// <summary>
        /// No return value, so null is returned and the completed handler ignores Results.
        /// </summary>
        private object[] OnEndImportMeterPoints(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndImportMeterPoints(result);
            return null;
        }
        
        private void OnImportMeterPointsCompleted(object state) {
            if ((this.ImportMeterPointsCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.ImportMeterPointsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ImportMeterPointsAsync(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName) {
            this.ImportMeterPointsAsync(serviceClientId, meter, directoryName, null);
        }
        
        public void ImportMeterPointsAsync(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName, object userState) {
            if ((this.onBeginImportMeterPointsDelegate == null)) {
                this.onBeginImportMeterPointsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginImportMeterPoints);
            }
            if ((this.onEndImportMeterPointsDelegate == null)) {
                this.onEndImportMeterPointsDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndImportMeterPoints);
            }
            if ((this.onImportMeterPointsCompletedDelegate == null)) {
                this.onImportMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportMeterPointsCompleted);
            }
            // Packed in the order OnBeginImportMeterPoints reads them back by index.
            base.InvokeAsync(this.onBeginImportMeterPointsDelegate, new object[] {
                        serviceClientId,
                        meter,
                        directoryName}, this.onEndImportMeterPointsDelegate, this.onImportMeterPointsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginUpdateMeter(int id, string transParameter, bool autoConnect, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateMeter(id, transParameter, autoConnect, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndUpdateMeter(System.IAsyncResult result) {
            base.Channel.EndUpdateMeter(result);
        }
        
        /// <summary>
        /// Index 0 holds a boxed int and index 2 a boxed bool. Unboxing needs exactly those types,
        /// which holds because UpdateMeterAsync packs its own typed parameters.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int id = ((int)(inValues[0]));
            string transParameter = ((string)(inValues[1]));
            bool autoConnect = ((bool)(inValues[2]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginUpdateMeter(id, transParameter, autoConnect, callback, asyncState);
        }
        
        /// <summary>
        /// UpdateMeter returns nothing, so null stands in for the result array.
        /// </summary>
        private object[] OnEndUpdateMeter(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndUpdateMeter(result);
            return null;
        }
        
        private void OnUpdateMeterCompleted(object state) {
            if ((this.UpdateMeterCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateMeterCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateMeterAsync(int id, string transParameter, bool autoConnect) {
            this.UpdateMeterAsync(id, transParameter, autoConnect, null);
        }
        
        public void UpdateMeterAsync(int id, string transParameter, bool autoConnect, object userState) {
            if ((this.onBeginUpdateMeterDelegate == null)) {
                this.onBeginUpdateMeterDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginUpdateMeter);
            }
            if ((this.onEndUpdateMeterDelegate == null)) {
                this.onEndUpdateMeterDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndUpdateMeter);
            }
            if ((this.onUpdateMeterCompletedDelegate == null)) {
                this.onUpdateMeterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateMeterCompleted);
            }
            // The order id, transParameter, autoConnect must match the indices read in
            // OnBeginUpdateMeter.
            base.InvokeAsync(this.onBeginUpdateMeterDelegate, new object[] {
                        id,
                        transParameter,
                        autoConnect}, this.onEndUpdateMeterDelegate, this.onUpdateMeterCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginGetMeterWithSerialNumber(string serialNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterWithSerialNumber(serialNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.Meter Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndGetMeterWithSerialNumber(System.IAsyncResult result) {
            return base.Channel.EndGetMeterWithSerialNumber(result);
        }
        
        /// <summary>
        /// The serial number is the only argument, at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetMeterWithSerialNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string serialNumber = ((string)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginGetMeterWithSerialNumber(serialNumber, callback, asyncState);
        }
        
        /// <summary>
        /// The looked-up Meter goes to index 0 as is. Whatever the service returns, including null,
        /// reaches the completed event args unchanged.
        /// </summary>
        private object[] OnEndGetMeterWithSerialNumber(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Meter retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndGetMeterWithSerialNumber(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards e.Results so GetMeterWithSerialNumberCompletedEventArgs can expose the Meter.
        /// </summary>
        private void OnGetMeterWithSerialNumberCompleted(object state) {
            if ((this.GetMeterWithSerialNumberCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterWithSerialNumberCompleted(this, new GetMeterWithSerialNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterWithSerialNumberAsync(string serialNumber) {
            this.GetMeterWithSerialNumberAsync(serialNumber, null);
        }
        
        public void GetMeterWithSerialNumberAsync(string serialNumber, object userState) {
            if ((this.onBeginGetMeterWithSerialNumberDelegate == null)) {
                this.onBeginGetMeterWithSerialNumberDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginGetMeterWithSerialNumber);
            }
            if ((this.onEndGetMeterWithSerialNumberDelegate == null)) {
                this.onEndGetMeterWithSerialNumberDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndGetMeterWithSerialNumber);
            }
            if ((this.onGetMeterWithSerialNumberCompletedDelegate == null)) {
                this.onGetMeterWithSerialNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterWithSerialNumberCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterWithSerialNumberDelegate, new object[] {
                        serialNumber}, this.onEndGetMeterWithSerialNumberDelegate, this.onGetMeterWithSerialNumberCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginListSegmentsForMeter(int meterId, string meterPointName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListSegmentsForMeter(meterId, meterPointName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment> Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndListSegmentsForMeter(System.IAsyncResult result) {
            return base.Channel.EndListSegmentsForMeter(result);
        }
        
        /// <summary>
        /// meterId at index 0 and meterPointName at index 1, as ListSegmentsForMeterAsync packs
        /// them.
        /// </summary>
        private System.IAsyncResult OnBeginListSegmentsForMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            string meterPointName = ((string)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginListSegmentsForMeter(meterId, meterPointName, callback, asyncState);
        }
        
        /// <summary>
        /// The segment list is placed at index 0 without copying or filtering, so a null list from
        /// the service reaches subscribers as null.
        /// </summary>
        private object[] OnEndListSegmentsForMeter(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment> retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndListSegmentsForMeter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards the result array so ListSegmentsForMeterCompletedEventArgs can expose the list.
        /// </summary>
        private void OnListSegmentsForMeterCompleted(object state) {
            if ((this.ListSegmentsForMeterCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListSegmentsForMeterCompleted(this, new ListSegmentsForMeterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListSegmentsForMeterAsync(int meterId, string meterPointName) {
            this.ListSegmentsForMeterAsync(meterId, meterPointName, null);
        }
        
        public void ListSegmentsForMeterAsync(int meterId, string meterPointName, object userState) {
            if ((this.onBeginListSegmentsForMeterDelegate == null)) {
                this.onBeginListSegmentsForMeterDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginListSegmentsForMeter);
            }
            if ((this.onEndListSegmentsForMeterDelegate == null)) {
                this.onEndListSegmentsForMeterDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndListSegmentsForMeter);
            }
            if ((this.onListSegmentsForMeterCompletedDelegate == null)) {
                this.onListSegmentsForMeterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListSegmentsForMeterCompleted);
            }
            base.InvokeAsync(this.onBeginListSegmentsForMeterDelegate, new object[] {
                        meterId,
                        meterPointName}, this.onEndListSegmentsForMeterDelegate, this.onListSegmentsForMeterCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginSetMeterDataHighwaterMarks(int meterID, System.DateTime timestampUtc, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetMeterDataHighwaterMarks(meterID, timestampUtc, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndSetMeterDataHighwaterMarks(System.IAsyncResult result) {
            base.Channel.EndSetMeterDataHighwaterMarks(result);
        }
        
        /// <summary>
        /// timestampUtc is a non-nullable DateTime, unboxed from index 1. Its Kind is passed along
        /// as given; this client does no conversion to UTC.
        /// </summary>
        private System.IAsyncResult OnBeginSetMeterDataHighwaterMarks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterID = ((int)(inValues[0]));
            System.DateTime timestampUtc = ((System.DateTime)(inValues[1]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginSetMeterDataHighwaterMarks(meterID, timestampUtc, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so null is returned and the completed handler ignores Results.
        /// </summary>
        private object[] OnEndSetMeterDataHighwaterMarks(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndSetMeterDataHighwaterMarks(result);
            return null;
        }
        
        private void OnSetMeterDataHighwaterMarksCompleted(object state) {
            if ((this.SetMeterDataHighwaterMarksCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetMeterDataHighwaterMarksCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// The timestamp is sent as supplied, so callers must supply the UTC value the parameter
        /// name calls for.
        /// </summary>
        public void SetMeterDataHighwaterMarksAsync(int meterID, System.DateTime timestampUtc) {
            this.SetMeterDataHighwaterMarksAsync(meterID, timestampUtc, null);
        }
        
        public void SetMeterDataHighwaterMarksAsync(int meterID, System.DateTime timestampUtc, object userState) {
            if ((this.onBeginSetMeterDataHighwaterMarksDelegate == null)) {
                this.onBeginSetMeterDataHighwaterMarksDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginSetMeterDataHighwaterMarks);
            }
            if ((this.onEndSetMeterDataHighwaterMarksDelegate == null)) {
                this.onEndSetMeterDataHighwaterMarksDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndSetMeterDataHighwaterMarks);
            }
            if ((this.onSetMeterDataHighwaterMarksCompletedDelegate == null)) {
                this.onSetMeterDataHighwaterMarksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetMeterDataHighwaterMarksCompleted);
            }
            // meterID is boxed before timestampUtc, matching the indices in
            // OnBeginSetMeterDataHighwaterMarks.
            base.InvokeAsync(this.onBeginSetMeterDataHighwaterMarksDelegate, new object[] {
                        meterID,
                        timestampUtc}, this.onEndSetMeterDataHighwaterMarksDelegate, this.onSetMeterDataHighwaterMarksCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginEnableSSH(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEnableSSH(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndEnableSSH(System.IAsyncResult result) {
            base.Channel.EndEnableSSH(result);
        }
        
        /// <summary>
        /// A single boxed int at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginEnableSSH(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginEnableSSH(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// No result to carry, so null is returned. Errors from the End call still reach
        /// EnableSSHCompleted through e.Error.
        /// </summary>
        private object[] OnEndEnableSSH(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndEnableSSH(result);
            return null;
        }
        
        /// <summary>
        /// Only the error, the cancellation flag and the user state are forwarded; there is no
        /// result to read.
        /// </summary>
        private void OnEnableSSHCompleted(object state) {
            if ((this.EnableSSHCompleted != null)) {
                System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.EnableSSHCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EnableSSHAsync(int meterId) {
            this.EnableSSHAsync(meterId, null);
        }
        
        /// <summary>
        /// Builds the delegates once per client, then queues the call with the meter id as the only
        /// argument.
        /// </summary>
        public void EnableSSHAsync(int meterId, object userState) {
            if ((this.onBeginEnableSSHDelegate == null)) {
                this.onBeginEnableSSHDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.BeginOperationDelegate(this.OnBeginEnableSSH);
            }
            if ((this.onEndEnableSSHDelegate == null)) {
                this.onEndEnableSSHDelegate = new System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService>.EndOperationDelegate(this.OnEndEnableSSH);
            }
            if ((this.onEnableSSHCompletedDelegate == null)) {
                this.onEnableSSHCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableSSHCompleted);
            }
            base.InvokeAsync(this.onBeginEnableSSHDelegate, new object[] {
                        meterId}, this.onEndEnableSSHDelegate, this.onEnableSSHCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.BeginEnableTelnet(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEnableTelnet(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService.EndEnableTelnet(System.IAsyncResult result) {
            base.Channel.EndEnableTelnet(result);
        }
        
        /// <summary>
        /// A single boxed int at index 0, the meter id.
        /// </summary>
        private System.IAsyncResult OnBeginEnableTelnet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).BeginEnableTelnet(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// No result to carry, so null is returned. Any fault thrown by the End call is caught by
        /// ClientBase and reported as the completion error.
        /// </summary>
        private object[] OnEndEnableTelnet(System.IAsyncResult result) {
            ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterService)(this)).EndEnableTelnet(result);
            return null;
        }
    }
}
