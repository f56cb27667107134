namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    
    
    public partial class MeterPointServiceClient : System.ServiceModel.ClientBase<MeterPointService>, MeterPointService {
        /// <summary>
        /// The arguments are packed in the order source, meterPointId, periodStart, periodEnd. The
        /// begin handler unpacks them by position, so this order must stay in step with it.
        /// </summary>
        public void DeleteDataForSingleMeterPointForDateRangeAsync(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.DateTime periodStart, System.DateTime periodEnd, object userState) {
            if ((this.onBeginDeleteDataForSingleMeterPointForDateRangeDelegate == null)) {
                this.onBeginDeleteDataForSingleMeterPointForDateRangeDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginDeleteDataForSingleMeterPointForDateRange);
            }
            if ((this.onEndDeleteDataForSingleMeterPointForDateRangeDelegate == null)) {
                this.onEndDeleteDataForSingleMeterPointForDateRangeDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndDeleteDataForSingleMeterPointForDateRange);
            }
            if ((this.onDeleteDataForSingleMeterPointForDateRangeCompletedDelegate == null)) {
                this.onDeleteDataForSingleMeterPointForDateRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDataForSingleMeterPointForDateRangeCompleted);
            }
            // InvokeAsync returns at once. The outcome, including any fault, arrives only through
            // the completed callback created above.
            base.InvokeAsync(this.onBeginDeleteDataForSingleMeterPointForDateRangeDelegate, new object[] {
                        source,
                        meterPointId,
                        periodStart,
                        periodEnd}, this.onEndDeleteDataForSingleMeterPointForDateRangeDelegate, this.onDeleteDataForSingleMeterPointForDateRangeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// EditorBrowsable Advanced hides this from IntelliSense; callers are expected to use
        /// SetInstrumentTimeAsync. It forwards to the channel without checking its arguments.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginSetInstrumentTime(Osprey.Common.DataContracts.Meter meter, bool overrideValidTime, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInstrumentTime(meter, overrideValidTime, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult returned by the matching BeginSetInstrumentTime on the
        /// same channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndSetInstrumentTime(System.IAsyncResult result) {
            base.Channel.EndSetInstrumentTime(result);
        }
        
        /// <summary>
        /// Unpacks the array built in SetInstrumentTimeAsync by position, so each index here must
        /// match the order of that array. The bool at index 1 is unboxed, so a null or non-bool
        /// element there throws InvalidCastException or NullReferenceException when the call
        /// starts.
        /// </summary>
        private System.IAsyncResult OnBeginSetInstrumentTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[0]));
            bool overrideValidTime = ((bool)(inValues[1]));
            // The cast to the interface is needed because BeginSetInstrumentTime is an explicit
            // interface implementation, which cannot be called through the class type.
            return ((MeterPointService)(this)).BeginSetInstrumentTime(meter, overrideValidTime, callback, asyncState);
        }
        
        /// <summary>
        /// The operation returns void, so there are no out values to pass to the completion
        /// callback, and null is returned. A fault thrown by EndSetInstrumentTime is captured by
        /// InvokeAsync and reaches the caller as Error on SetInstrumentTimeCompleted, not as an
        /// exception from the Async method.
        /// </summary>
        private object[] OnEndSetInstrumentTime(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndSetInstrumentTime(result);
            return null;
        }
        
        /// <summary>
        /// Runs on the synchronization context captured when InvokeAsync was called, so handlers
        /// are raised on the calling thread (in Silverlight, usually the UI thread). If nobody has
        /// subscribed, the result is dropped without notice, including any error.
        /// </summary>
        private void OnSetInstrumentTimeCompleted(object state) {
            if ((this.SetInstrumentTimeCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs built by ClientBase. Only Error,
                // Cancelled and UserState are copied, because a void operation has no results to
                // carry.
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetInstrumentTimeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState. When several calls are outstanding at once, their Completed
        /// events cannot then be told apart by UserState.
        /// </summary>
        public void SetInstrumentTimeAsync(Osprey.Common.DataContracts.Meter meter, bool overrideValidTime) {
            this.SetInstrumentTimeAsync(meter, overrideValidTime, null);
        }
        
        /// <summary>
        /// The three delegates are created on first use and kept in fields, so later calls reuse
        /// them instead of allocating new ones each time.
        /// </summary>
        public void SetInstrumentTimeAsync(Osprey.Common.DataContracts.Meter meter, bool overrideValidTime, object userState) {
            if ((this.onBeginSetInstrumentTimeDelegate == null)) {
                this.onBeginSetInstrumentTimeDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginSetInstrumentTime);
            }
            if ((this.onEndSetInstrumentTimeDelegate == null)) {
                this.onEndSetInstrumentTimeDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndSetInstrumentTime);
            }
            if ((this.onSetInstrumentTimeCompletedDelegate == null)) {
                this.onSetInstrumentTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstrumentTimeCompleted);
            }
            // The array order is the contract with OnBeginSetInstrumentTime: meter at index 0,
            // overrideValidTime at index 1. Changing it here alone breaks the cast there.
            base.InvokeAsync(this.onBeginSetInstrumentTimeDelegate, new object[] {
                        meter,
                        overrideValidTime}, this.onEndSetInstrumentTimeDelegate, this.onSetInstrumentTimeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml, string clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportMeterPointDataToTxt(filename, meterPointId, isXml, clientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndExportMeterPointDataToTxt(System.IAsyncResult result) {
            base.Channel.EndExportMeterPointDataToTxt(result);
        }
        
        /// <summary>
        /// Index layout: filename 0, meterPointId 1, isXml 2, clientId 3. It must match the array
        /// built in ExportMeterPointDataToTxtAsync. meterPointId and isXml are unboxed, so a null
        /// at index 1 or 2 throws.
        /// </summary>
        private System.IAsyncResult OnBeginExportMeterPointDataToTxt(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            bool isXml = ((bool)(inValues[2]));
            string clientId = ((string)(inValues[3]));
            return ((MeterPointService)(this)).BeginExportMeterPointDataToTxt(filename, meterPointId, isXml, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so there are no out values; faults surface through
        /// ExportMeterPointDataToTxtCompleted.
        /// </summary>
        private object[] OnEndExportMeterPointDataToTxt(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndExportMeterPointDataToTxt(result);
            return null;
        }
        
        /// <summary>
        /// Without a subscriber the outcome of the export, including an error, is discarded.
        /// </summary>
        private void OnExportMeterPointDataToTxtCompleted(object state) {
            if ((this.ExportMeterPointDataToTxtCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportMeterPointDataToTxtCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState: concurrent exports cannot be distinguished in the completed event.
        /// </summary>
        public void ExportMeterPointDataToTxtAsync(string filename, int meterPointId, bool isXml, string clientId) {
            this.ExportMeterPointDataToTxtAsync(filename, meterPointId, isXml, clientId, null);
        }
        
        public void ExportMeterPointDataToTxtAsync(string filename, int meterPointId, bool isXml, string clientId, object userState) {
            if ((this.onBeginExportMeterPointDataToTxtDelegate == null)) {
                this.onBeginExportMeterPointDataToTxtDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginExportMeterPointDataToTxt);
            }
            if ((this.onEndExportMeterPointDataToTxtDelegate == null)) {
                this.onEndExportMeterPointDataToTxtDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndExportMeterPointDataToTxt);
            }
            if ((this.onExportMeterPointDataToTxtCompletedDelegate == null)) {
                this.onExportMeterPointDataToTxtCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportMeterPointDataToTxtCompleted);
            }
            // Order must match OnBeginExportMeterPointDataToTxt: filename, meterPointId, isXml,
            // clientId.
            base.InvokeAsync(this.onBeginExportMeterPointDataToTxtDelegate, new object[] {
                        filename,
                        meterPointId,
                        isXml,
                        clientId}, this.onEndExportMeterPointDataToTxtDelegate, this.onExportMeterPointDataToTxtCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginExportMeterPointDataByRangeToTxt(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool isXml, string clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportMeterPointDataByRangeToTxt(filename, meterPointID, periodStartUtc, periodEndUtc, isXml, clientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndExportMeterPointDataByRangeToTxt(System.IAsyncResult result) {
            base.Channel.EndExportMeterPointDataByRangeToTxt(result);
        }
        
        /// <summary>
        /// Six values in the order filename, meterPointID, periodStartUtc, periodEndUtc, isXml,
        /// clientId. The dates are unboxed and passed on unchanged: their DateTime.Kind is whatever
        /// the caller set, and their order is not compared here.
        /// </summary>
        private System.IAsyncResult OnBeginExportMeterPointDataByRangeToTxt(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            int meterPointID = ((int)(inValues[1]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[2]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[3]));
            bool isXml = ((bool)(inValues[4]));
            string clientId = ((string)(inValues[5]));
            return ((MeterPointService)(this)).BeginExportMeterPointDataByRangeToTxt(filename, meterPointID, periodStartUtc, periodEndUtc, isXml, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation; null means no out values, and faults are reported through
        /// ExportMeterPointDataByRangeToTxtCompleted.
        /// </summary>
        private object[] OnEndExportMeterPointDataByRangeToTxt(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndExportMeterPointDataByRangeToTxt(result);
            return null;
        }
        
        private void OnExportMeterPointDataByRangeToTxtCompleted(object state) {
            if ((this.ExportMeterPointDataByRangeToTxtCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportMeterPointDataByRangeToTxtCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState; concurrent range exports share one completed event and cannot be told
        /// apart.
        /// </summary>
        public void ExportMeterPointDataByRangeToTxtAsync(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool isXml, string clientId) {
            this.ExportMeterPointDataByRangeToTxtAsync(filename, meterPointID, periodStartUtc, periodEndUtc, isXml, clientId, null);
        }
        
        public void ExportMeterPointDataByRangeToTxtAsync(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool isXml, string clientId, object userState) {
            if ((this.onBeginExportMeterPointDataByRangeToTxtDelegate == null)) {
                this.onBeginExportMeterPointDataByRangeToTxtDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginExportMeterPointDataByRangeToTxt);
            }
            if ((this.onEndExportMeterPointDataByRangeToTxtDelegate == null)) {
                this.onEndExportMeterPointDataByRangeToTxtDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndExportMeterPointDataByRangeToTxt);
            }
            if ((this.onExportMeterPointDataByRangeToTxtCompletedDelegate == null)) {
                this.onExportMeterPointDataByRangeToTxtCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportMeterPointDataByRangeToTxtCompleted);
            }
            // Order must match the indices read in OnBeginExportMeterPointDataByRangeToTxt.
            base.InvokeAsync(this.onBeginExportMeterPointDataByRangeToTxtDelegate, new object[] {
                        filename,
                        meterPointID,
                        periodStartUtc,
                        periodEndUtc,
                        isXml,
                        clientId}, this.onEndExportMeterPointDataByRangeToTxtDelegate, this.onExportMeterPointDataByRangeToTxtCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportMeterPointDataToPQDif(filename, meterPointId, clientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndExportMeterPointDataToPQDif(System.IAsyncResult result) {
            base.Channel.EndExportMeterPointDataToPQDif(result);
        }
        
        /// <summary>
        /// Index layout: filename 0, meterPointId 1, clientId 2, matching
        /// ExportMeterPointDataToPQDifAsync. Unlike the text export, there is no isXml flag.
        /// </summary>
        private System.IAsyncResult OnBeginExportMeterPointDataToPQDif(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            string clientId = ((string)(inValues[2]));
            return ((MeterPointService)(this)).BeginExportMeterPointDataToPQDif(filename, meterPointId, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation; faults reach the caller as Error on
        /// ExportMeterPointDataToPQDifCompleted.
        /// </summary>
        private object[] OnEndExportMeterPointDataToPQDif(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndExportMeterPointDataToPQDif(result);
            return null;
        }
        
        private void OnExportMeterPointDataToPQDifCompleted(object state) {
            if ((this.ExportMeterPointDataToPQDifCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportMeterPointDataToPQDifCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportMeterPointDataToPQDifAsync(string filename, int meterPointId, string clientId) {
            this.ExportMeterPointDataToPQDifAsync(filename, meterPointId, clientId, null);
        }
        
        public void ExportMeterPointDataToPQDifAsync(string filename, int meterPointId, string clientId, object userState) {
            if ((this.onBeginExportMeterPointDataToPQDifDelegate == null)) {
                this.onBeginExportMeterPointDataToPQDifDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginExportMeterPointDataToPQDif);
            }
            if ((this.onEndExportMeterPointDataToPQDifDelegate == null)) {
                this.onEndExportMeterPointDataToPQDifDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndExportMeterPointDataToPQDif);
            }
            if ((this.onExportMeterPointDataToPQDifCompletedDelegate == null)) {
                this.onExportMeterPointDataToPQDifCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportMeterPointDataToPQDifCompleted);
            }
            // Order must match OnBeginExportMeterPointDataToPQDif: filename, meterPointId,
            // clientId.
            base.InvokeAsync(this.onBeginExportMeterPointDataToPQDifDelegate, new object[] {
                        filename,
                        meterPointId,
                        clientId}, this.onEndExportMeterPointDataToPQDifDelegate, this.onExportMeterPointDataToPQDifCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportMeterPointDataByRangeToPQDif(filename, meterPointID, periodStartUtc, periodEndUtc, clientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndExportMeterPointDataByRangeToPQDif(System.IAsyncResult result) {
            base.Channel.EndExportMeterPointDataByRangeToPQDif(result);
        }
        
        /// <summary>
        /// Index layout: filename 0, meterPointID 1, periodStartUtc 2, periodEndUtc 3, clientId 4.
        /// The dates are forwarded unchanged, with no conversion to UTC.
        /// </summary>
        private System.IAsyncResult OnBeginExportMeterPointDataByRangeToPQDif(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            int meterPointID = ((int)(inValues[1]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[2]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[3]));
            string clientId = ((string)(inValues[4]));
            return ((MeterPointService)(this)).BeginExportMeterPointDataByRangeToPQDif(filename, meterPointID, periodStartUtc, periodEndUtc, clientId, callback, asyncState);
        }
        
        private object[] OnEndExportMeterPointDataByRangeToPQDif(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndExportMeterPointDataByRangeToPQDif(result);
            return null;
        }
        
        private void OnExportMeterPointDataByRangeToPQDifCompleted(object state) {
            if ((this.ExportMeterPointDataByRangeToPQDifCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportMeterPointDataByRangeToPQDifCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportMeterPointDataByRangeToPQDifAsync(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId) {
            this.ExportMeterPointDataByRangeToPQDifAsync(filename, meterPointID, periodStartUtc, periodEndUtc, clientId, null);
        }
        
        public void ExportMeterPointDataByRangeToPQDifAsync(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, object userState) {
            if ((this.onBeginExportMeterPointDataByRangeToPQDifDelegate == null)) {
                this.onBeginExportMeterPointDataByRangeToPQDifDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginExportMeterPointDataByRangeToPQDif);
            }
            if ((this.onEndExportMeterPointDataByRangeToPQDifDelegate == null)) {
                this.onEndExportMeterPointDataByRangeToPQDifDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndExportMeterPointDataByRangeToPQDif);
            }
            if ((this.onExportMeterPointDataByRangeToPQDifCompletedDelegate == null)) {
                this.onExportMeterPointDataByRangeToPQDifCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportMeterPointDataByRangeToPQDifCompleted);
            }
            // Order must match OnBeginExportMeterPointDataByRangeToPQDif.
            base.InvokeAsync(this.onBeginExportMeterPointDataByRangeToPQDifDelegate, new object[] {
                        filename,
                        meterPointID,
                        periodStartUtc,
                        periodEndUtc,
                        clientId}, this.onEndExportMeterPointDataByRangeToPQDifDelegate, this.onExportMeterPointDataByRangeToPQDifCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginExportAllDataToDbTransfer(string filename, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportAllDataToDbTransfer(filename, clientId, exportMeterKeys, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndExportAllDataToDbTransfer(System.IAsyncResult result) {
            base.Channel.EndExportAllDataToDbTransfer(result);
        }
        
        /// <summary>
        /// Here clientId sits at index 1 and exportMeterKeys at index 2, a different layout from
        /// the single meter point exports. It must match ExportAllDataToDbTransferAsync.
        /// </summary>
        private System.IAsyncResult OnBeginExportAllDataToDbTransfer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            string clientId = ((string)(inValues[1]));
            bool exportMeterKeys = ((bool)(inValues[2]));
            return ((MeterPointService)(this)).BeginExportAllDataToDbTransfer(filename, clientId, exportMeterKeys, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation; faults surface as Error on ExportAllDataToDbTransferCompleted.
        /// </summary>
        private object[] OnEndExportAllDataToDbTransfer(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndExportAllDataToDbTransfer(result);
            return null;
        }
        
        private void OnExportAllDataToDbTransferCompleted(object state) {
            if ((this.ExportAllDataToDbTransferCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportAllDataToDbTransferCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportAllDataToDbTransferAsync(string filename, string clientId, bool exportMeterKeys) {
            this.ExportAllDataToDbTransferAsync(filename, clientId, exportMeterKeys, null);
        }
        
        public void ExportAllDataToDbTransferAsync(string filename, string clientId, bool exportMeterKeys, object userState) {
            if ((this.onBeginExportAllDataToDbTransferDelegate == null)) {
                this.onBeginExportAllDataToDbTransferDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginExportAllDataToDbTransfer);
            }
            if ((this.onEndExportAllDataToDbTransferDelegate == null)) {
                this.onEndExportAllDataToDbTransferDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndExportAllDataToDbTransfer);
            }
            if ((this.onExportAllDataToDbTransferCompletedDelegate == null)) {
                this.onExportAllDataToDbTransferCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportAllDataToDbTransferCompleted);
            }
            // Order: filename, clientId, exportMeterKeys. OnBeginExportAllDataToDbTransfer reads
            // them by these positions.
            base.InvokeAsync(this.onBeginExportAllDataToDbTransferDelegate, new object[] {
                        filename,
                        clientId,
                        exportMeterKeys}, this.onEndExportAllDataToDbTransferDelegate, this.onExportAllDataToDbTransferCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginExportMeterPointDataToDbTransfer(string filename, int meterPointId, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportMeterPointDataToDbTransfer(filename, meterPointId, clientId, exportMeterKeys, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndExportMeterPointDataToDbTransfer(System.IAsyncResult result) {
            base.Channel.EndExportMeterPointDataToDbTransfer(result);
        }
        
        /// <summary>
        /// Index layout: filename 0, meterPointId 1, clientId 2, exportMeterKeys 3. Two value types
        /// are unboxed here, so a null at index 1 or 3 throws.
        /// </summary>
        private System.IAsyncResult OnBeginExportMeterPointDataToDbTransfer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            string clientId = ((string)(inValues[2]));
            bool exportMeterKeys = ((bool)(inValues[3]));
            return ((MeterPointService)(this)).BeginExportMeterPointDataToDbTransfer(filename, meterPointId, clientId, exportMeterKeys, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation; faults surface as Error on ExportMeterPointDataToDbTransferCompleted.
        /// </summary>
        private object[] OnEndExportMeterPointDataToDbTransfer(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndExportMeterPointDataToDbTransfer(result);
            return null;
        }
        
        private void OnExportMeterPointDataToDbTransferCompleted(object state) {
            if ((this.ExportMeterPointDataToDbTransferCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportMeterPointDataToDbTransferCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportMeterPointDataToDbTransferAsync(string filename, int meterPointId, string clientId, bool exportMeterKeys) {
            this.ExportMeterPointDataToDbTransferAsync(filename, meterPointId, clientId, exportMeterKeys, null);
        }
        
        public void ExportMeterPointDataToDbTransferAsync(string filename, int meterPointId, string clientId, bool exportMeterKeys, object userState) {
            if ((this.onBeginExportMeterPointDataToDbTransferDelegate == null)) {
                this.onBeginExportMeterPointDataToDbTransferDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginExportMeterPointDataToDbTransfer);
            }
            if ((this.onEndExportMeterPointDataToDbTransferDelegate == null)) {
                this.onEndExportMeterPointDataToDbTransferDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndExportMeterPointDataToDbTransfer);
            }
            if ((this.onExportMeterPointDataToDbTransferCompletedDelegate == null)) {
                this.onExportMeterPointDataToDbTransferCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportMeterPointDataToDbTransferCompleted);
            }
            // Order must match OnBeginExportMeterPointDataToDbTransfer.
            base.InvokeAsync(this.onBeginExportMeterPointDataToDbTransferDelegate, new object[] {
                        filename,
                        meterPointId,
                        clientId,
                        exportMeterKeys}, this.onEndExportMeterPointDataToDbTransferDelegate, this.onExportMeterPointDataToDbTransferCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginExportMeterPointRangeDataToDbTransfer(string filename, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportMeterPointRangeDataToDbTransfer(filename, meterPointId, periodStartUtc, periodEndUtc, clientId, exportMeterKeys, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndExportMeterPointRangeDataToDbTransfer(System.IAsyncResult result) {
            base.Channel.EndExportMeterPointRangeDataToDbTransfer(result);
        }
        
        /// <summary>
        /// Six values: filename 0, meterPointId 1, periodStartUtc 2, periodEndUtc 3, clientId 4,
        /// exportMeterKeys 5. They must stay in step with
        /// ExportMeterPointRangeDataToDbTransferAsync.
        /// </summary>
        private System.IAsyncResult OnBeginExportMeterPointRangeDataToDbTransfer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[2]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[3]));
            string clientId = ((string)(inValues[4]));
            bool exportMeterKeys = ((bool)(inValues[5]));
            return ((MeterPointService)(this)).BeginExportMeterPointRangeDataToDbTransfer(filename, meterPointId, periodStartUtc, periodEndUtc, clientId, exportMeterKeys, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation; faults surface as Error on
        /// ExportMeterPointRangeDataToDbTransferCompleted.
        /// </summary>
        private object[] OnEndExportMeterPointRangeDataToDbTransfer(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndExportMeterPointRangeDataToDbTransfer(result);
            return null;
        }
        
        private void OnExportMeterPointRangeDataToDbTransferCompleted(object state) {
            if ((this.ExportMeterPointRangeDataToDbTransferCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.ExportMeterPointRangeDataToDbTransferCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportMeterPointRangeDataToDbTransferAsync(string filename, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, bool exportMeterKeys) {
            this.ExportMeterPointRangeDataToDbTransferAsync(filename, meterPointId, periodStartUtc, periodEndUtc, clientId, exportMeterKeys, null);
        }
        
        public void ExportMeterPointRangeDataToDbTransferAsync(string filename, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, bool exportMeterKeys, object userState) {
            if ((this.onBeginExportMeterPointRangeDataToDbTransferDelegate == null)) {
                this.onBeginExportMeterPointRangeDataToDbTransferDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginExportMeterPointRangeDataToDbTransfer);
            }
            if ((this.onEndExportMeterPointRangeDataToDbTransferDelegate == null)) {
                this.onEndExportMeterPointRangeDataToDbTransferDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndExportMeterPointRangeDataToDbTransfer);
            }
            if ((this.onExportMeterPointRangeDataToDbTransferCompletedDelegate == null)) {
                this.onExportMeterPointRangeDataToDbTransferCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportMeterPointRangeDataToDbTransferCompleted);
            }
            // Order must match OnBeginExportMeterPointRangeDataToDbTransfer.
            base.InvokeAsync(this.onBeginExportMeterPointRangeDataToDbTransferDelegate, new object[] {
                        filename,
                        meterPointId,
                        periodStartUtc,
                        periodEndUtc,
                        clientId,
                        exportMeterKeys}, this.onEndExportMeterPointRangeDataToDbTransferDelegate, this.onExportMeterPointRangeDataToDbTransferCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginImportMeterPointDataFromDbTransfer(string filename, string clientId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginImportMeterPointDataFromDbTransfer(filename, clientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndImportMeterPointDataFromDbTransfer(System.IAsyncResult result) {
            base.Channel.EndImportMeterPointDataFromDbTransfer(result);
        }
        
        /// <summary>
        /// Index layout: filename 0, clientId 1.
        /// </summary>
        private System.IAsyncResult OnBeginImportMeterPointDataFromDbTransfer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string filename = ((string)(inValues[0]));
            string clientId = ((string)(inValues[1]));
            return ((MeterPointService)(this)).BeginImportMeterPointDataFromDbTransfer(filename, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation, so there are no out values to return.
        /// </summary>
        private object[] OnEndImportMeterPointDataFromDbTransfer(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndImportMeterPointDataFromDbTransfer(result);
            return null;
        }
    }
}
