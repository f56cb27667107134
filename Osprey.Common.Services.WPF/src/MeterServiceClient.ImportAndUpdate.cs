/*
 * Lets a WPF client call a remote meter service in three ways: a blocking call through the
 * channel, a Begin/End pair, or an Async method that raises a matching Completed event. For the
 * event form, the Async method lazily caches three delegates, packs the arguments into an object
 * array by position, and hands everything to ClientBase.InvokeAsync. The begin delegate unpacks
 * that array and calls the Begin method. The end delegate calls End and wraps any return value in
 * an object array, and the completed callback turns the base event args into the operation's own
 * args and raises the event. The operations cover reading meter files, importing data and points,
 * updating meters, listing segments, setting highwater marks, and switching on SSH, Telnet or HMI.
 */
namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService {
        
        /// <summary>
        /// ClientBase passes an InvokeAsyncCompletedEventArgs as state, through the
        /// SynchronizationContext captured when the call started. If a WPF UI thread started the
        /// call, this runs back on that thread, so handlers can touch controls.
        /// </summary>
        private void OnAddMeterFromMeterFileCompleted(object state) {
            // With no subscriber attached, nothing is raised, and both the result and any Error
            // from the call are dropped without notice.
            if ((this.AddMeterFromMeterFileCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results is the object array built by the end delegate, and e.Error holds any
                // exception that delegate threw. Both are forwarded so subscribers see either the
                // return value or the failure.
                this.AddMeterFromMeterFileCompleted(this, new AddMeterFromMeterFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddMeterFromMeterFileAsync(byte[] meterFile, int serviceProviderId) {
            // Passes a null userState, so overlapping calls made through this overload cannot be
            // told apart in the Completed handler by UserState.
            this.AddMeterFromMeterFileAsync(meterFile, serviceProviderId, null);
        }
        
        /// <remarks/>
        public void AddMeterFromMeterFileAsync(byte[] meterFile, int serviceProviderId, object userState) {
            // The three delegates are created on the first call only and kept on the instance, so
            // later calls reuse them instead of allocating new ones.
            if ((this.onBeginAddMeterFromMeterFileDelegate == null)) {
                this.onBeginAddMeterFromMeterFileDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginAddMeterFromMeterFile);
            }
            if ((this.onEndAddMeterFromMeterFileDelegate == null)) {
                this.onEndAddMeterFromMeterFileDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndAddMeterFromMeterFile);
            }
            if ((this.onAddMeterFromMeterFileCompletedDelegate == null)) {
                this.onAddMeterFromMeterFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddMeterFromMeterFileCompleted);
            }
            // InvokeAsync returns at once; the reply is handled later by the end delegate and the
            // completed callback. The array order fixes the slots: meterFile at index 0 and
            // serviceProviderId at 1. userState is carried through to the event args.
            base.InvokeAsync(this.onBeginAddMeterFromMeterFileDelegate, new object[] {
                        meterFile,
                        serviceProviderId}, this.onEndAddMeterFromMeterFileDelegate, this.onAddMeterFromMeterFileCompletedDelegate, userState);
        }

        /// <remarks/>
        public string GetMeterSerialFromMeterFile(byte[] meterFile) {
            // Blocks the calling thread until the service replies. A fault or communication error
            // is thrown here instead of arriving in an event, so calling this on the UI thread
            // stalls the window for the whole round trip.
            return base.Channel.GetMeterSerialFromMeterFile(meterFile);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeterSerialFromMeterFile(byte[] meterFile, System.AsyncCallback callback, object asyncState) {
            // callback and asyncState go straight to the channel. The caller must pass the
            // returned IAsyncResult to EndGetMeterSerialFromMeterFile to get the serial string or
            // the call's exception.
            return base.Channel.BeginGetMeterSerialFromMeterFile(meterFile, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetMeterSerialFromMeterFile(System.IAsyncResult result) {
            // If the call has not finished yet, this waits for it. Any error from the remote call
            // is rethrown here.
            return base.Channel.EndGetMeterSerialFromMeterFile(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterSerialFromMeterFile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Reads slot 0, which GetMeterSerialFromMeterFileAsync filled with the byte array; a
            // null array in that slot passes the cast as null.
            byte[] meterFile = ((byte[])(inValues[0]));
            return this.BeginGetMeterSerialFromMeterFile(meterFile, callback, asyncState);
        }
        
        private object[] OnEndGetMeterSerialFromMeterFile(System.IAsyncResult result) {
            // Rethrows any call error; InvokeAsync catches it and places it in the completed args
            // as Error instead of Results.
            string retVal = this.EndGetMeterSerialFromMeterFile(result);
            // The single string goes at index 0 so the completed callback can hand it on through
            // e.Results.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the captured context after OnEndGetMeterSerialFromMeterFile has produced the
        /// result array, or after it failed.
        /// </summary>
        private void OnGetMeterSerialFromMeterFileCompleted(object state) {
            if ((this.GetMeterSerialFromMeterFileCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // e.Results stays null when the end step threw, so subscribers should check Error
                // before using the serial.
                this.GetMeterSerialFromMeterFileCompleted(this, new GetMeterSerialFromMeterFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMeterSerialFromMeterFileAsync(byte[] meterFile) {
            // Convenience overload that forwards a null userState.
            this.GetMeterSerialFromMeterFileAsync(meterFile, null);
        }
        
        /// <remarks/>
        public void GetMeterSerialFromMeterFileAsync(byte[] meterFile, object userState) {
            // Lazily creates and caches the begin, end and completed delegates for this operation;
            // each check is independent, so only the missing ones are built.
            if ((this.onBeginGetMeterSerialFromMeterFileDelegate == null)) {
                this.onBeginGetMeterSerialFromMeterFileDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginGetMeterSerialFromMeterFile);
            }
            if ((this.onEndGetMeterSerialFromMeterFileDelegate == null)) {
                this.onEndGetMeterSerialFromMeterFileDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndGetMeterSerialFromMeterFile);
            }
            if ((this.onGetMeterSerialFromMeterFileCompletedDelegate == null)) {
                this.onGetMeterSerialFromMeterFileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterSerialFromMeterFileCompleted);
            }
            // Only one value is packed, at index 0, matching the single read in
            // OnBeginGetMeterSerialFromMeterFile.
            base.InvokeAsync(this.onBeginGetMeterSerialFromMeterFileDelegate, new object[] {
                        meterFile}, this.onEndGetMeterSerialFromMeterFileDelegate, this.onGetMeterSerialFromMeterFileCompletedDelegate, userState);
        }

        /// <remarks/>
        public void ImportMeterData(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate) {
            // Blocking call with no return value: success is shown only by returning without an
            // exception.
            base.Channel.ImportMeterData(serviceClientId, meter, filename, downloadSettings, fromDate, toDate);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginImportMeterData(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState) {
            // Sends all six arguments through the channel's asynchronous pair; fromDate and toDate
            // may be null and are passed on unchanged.
            return base.Channel.BeginImportMeterData(serviceClientId, meter, filename, downloadSettings, fromDate, toDate, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndImportMeterData(System.IAsyncResult result) {
            // Completes the call started by BeginImportMeterData, rethrowing any failure, and has
            // no value to hand back.
            base.Channel.EndImportMeterData(result);
        }
        
        private System.IAsyncResult OnBeginImportMeterData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Positions must match the array built in ImportMeterDataAsync. serviceClientId (0)
            // and filename (2) are both strings, so swapping them there would not fail a cast and
            // would send the wrong values.
            string serviceClientId = ((string)(inValues[0]));
            // The cast fails with InvalidCastException if slot 1 holds anything but a Meter or
            // null.
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[1]));
            string filename = ((string)(inValues[2]));
            Osprey.Common.DataContracts.DataDownloadSettings downloadSettings = ((Osprey.Common.DataContracts.DataDownloadSettings)(inValues[3]));
            // A null fromDate is boxed as null, and casting it back yields an empty Nullable, so
            // omitted dates travel as null instead of throwing.
            System.Nullable<System.DateTime> fromDate = ((System.Nullable<System.DateTime>)(inValues[4]));
            System.Nullable<System.DateTime> toDate = ((System.Nullable<System.DateTime>)(inValues[5]));
            return this.BeginImportMeterData(serviceClientId, meter, filename, downloadSettings, fromDate, toDate, callback, asyncState);
        }
        
        /// <summary>
        /// ImportMeterData returns nothing, so after End has surfaced any error, the result array
        /// is null.
        /// </summary>
        private object[] OnEndImportMeterData(System.IAsyncResult result) {
            this.EndImportMeterData(result);
            // Nothing reads Results for this operation, since the completed callback builds plain
            // AsyncCompletedEventArgs.
            return null;
        }
        
        private void OnImportMeterDataCompleted(object state) {
            if ((this.ImportMeterDataCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState reach subscribers here; there is no result
                // to forward.
                this.ImportMeterDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ImportMeterDataAsync(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate) {
            // Forwards to the full overload with a null userState.
            this.ImportMeterDataAsync(serviceClientId, meter, filename, downloadSettings, fromDate, toDate, null);
        }
        
        /// <remarks/>
        public void ImportMeterDataAsync(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, object userState) {
            // Builds each of the three ImportMeterData delegates once per client instance and
            // keeps it for later calls.
            if ((this.onBeginImportMeterDataDelegate == null)) {
                this.onBeginImportMeterDataDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginImportMeterData);
            }
            if ((this.onEndImportMeterDataDelegate == null)) {
                this.onEndImportMeterDataDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndImportMeterData);
            }
            if ((this.onImportMeterDataCompletedDelegate == null)) {
                this.onImportMeterDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportMeterDataCompleted);
            }
            // The six arguments are boxed in this order; OnBeginImportMeterData reads them back
            // from indexes 0 through 5.
            base.InvokeAsync(this.onBeginImportMeterDataDelegate, new object[] {
                        serviceClientId,
                        meter,
                        filename,
                        downloadSettings,
                        fromDate,
                        toDate}, this.onEndImportMeterDataDelegate, this.onImportMeterDataCompletedDelegate, userState);
        }

        /// <remarks/>
        public void ImportMeterPoints(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName) {
            // Blocking call sending the client id, the Meter and a directory name; it returns only
            // when the service answers or throws.
            base.Channel.ImportMeterPoints(serviceClientId, meter, directoryName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginImportMeterPoints(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName, System.AsyncCallback callback, object asyncState) {
            // Passes callback and asyncState untouched to the channel; pair it with
            // EndImportMeterPoints.
            return base.Channel.BeginImportMeterPoints(serviceClientId, meter, directoryName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndImportMeterPoints(System.IAsyncResult result) {
            // Rethrows any failure of the started call and otherwise returns nothing.
            base.Channel.EndImportMeterPoints(result);
        }
        
        private System.IAsyncResult OnBeginImportMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index order 0, 1, 2 must stay in step with the array packed in
            // ImportMeterPointsAsync.
            string serviceClientId = ((string)(inValues[0]));
            Osprey.Common.DataContracts.Meter meter = ((Osprey.Common.DataContracts.Meter)(inValues[1]));
            string directoryName = ((string)(inValues[2]));
            // The unpacked values are forwarded together with the callback and state that
            // InvokeAsync supplies.
            return this.BeginImportMeterPoints(serviceClientId, meter, directoryName, callback, asyncState);
        }
        
        /// <summary>
        /// Void operation: End is called so errors surface into the completed args, and null is
        /// returned as the result.
        /// </summary>
        private object[] OnEndImportMeterPoints(System.IAsyncResult result) {
            this.EndImportMeterPoints(result);
            return null;
        }
        
        private void OnImportMeterPointsCompleted(object state) {
            // Without a subscriber the completion, including any error, is discarded.
            if ((this.ImportMeterPointsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Subscribers get only the error, cancellation flag and user state.
                this.ImportMeterPointsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ImportMeterPointsAsync(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName) {
            // Same as the full overload with userState set to null.
            this.ImportMeterPointsAsync(serviceClientId, meter, directoryName, null);
        }
        
        /// <remarks/>
        public void ImportMeterPointsAsync(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName, object userState) {
            // Caches the delegates on first use so repeated imports reuse the same three
            // instances.
            if ((this.onBeginImportMeterPointsDelegate == null)) {
                this.onBeginImportMeterPointsDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginImportMeterPoints);
            }
            if ((this.onEndImportMeterPointsDelegate == null)) {
                this.onEndImportMeterPointsDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndImportMeterPoints);
            }
            if ((this.onImportMeterPointsCompletedDelegate == null)) {
                this.onImportMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnImportMeterPointsCompleted);
            }
            // Packs serviceClientId, meter and directoryName at 0, 1 and 2; InvokeAsync returns
            // before the service replies.
            base.InvokeAsync(this.onBeginImportMeterPointsDelegate, new object[] {
                        serviceClientId,
                        meter,
                        directoryName}, this.onEndImportMeterPointsDelegate, this.onImportMeterPointsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public void UpdateMeter(int id, string transParameter, bool autoConnect) {
            // Sends id, transParameter and autoConnect in one blocking request.
            base.Channel.UpdateMeter(id, transParameter, autoConnect);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateMeter(int id, string transParameter, bool autoConnect, System.AsyncCallback callback, object asyncState) {
            // Begin half of the update; the result must be passed to EndUpdateMeter.
            return base.Channel.BeginUpdateMeter(id, transParameter, autoConnect, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateMeter(System.IAsyncResult result) {
            // Waits for the update if it is still running and rethrows its error.
            base.Channel.EndUpdateMeter(result);
        }
        
        private System.IAsyncResult OnBeginUpdateMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxing requires the slot to hold a boxed int exactly; UpdateMeterAsync stores id
            // as an int, so the cast holds.
            int id = ((int)(inValues[0]));
            string transParameter = ((string)(inValues[1]));
            // Likewise, slot 2 must hold a boxed bool; a null there would throw
            // NullReferenceException on unboxing.
            bool autoConnect = ((bool)(inValues[2]));
            return this.BeginUpdateMeter(id, transParameter, autoConnect, callback, asyncState);
        }
        
        /// <summary>
        /// The update has no return value, so null stands as the result array after End has run.
        /// </summary>
        private object[] OnEndUpdateMeter(System.IAsyncResult result) {
            this.EndUpdateMeter(result);
            return null;
        }
        
        private void OnUpdateMeterCompleted(object state) {
            // Raised on the context where UpdateMeterAsync was called, and only when a handler is
            // attached.
            if ((this.UpdateMeterCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateMeterCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateMeterAsync(int id, string transParameter, bool autoConnect) {
            // Forwards with no user state.
            this.UpdateMeterAsync(id, transParameter, autoConnect, null);
        }
        
        /// <remarks/>
        public void UpdateMeterAsync(int id, string transParameter, bool autoConnect, object userState) {
            // The three update delegates are built here the first time and reused afterwards.
            if ((this.onBeginUpdateMeterDelegate == null)) {
                this.onBeginUpdateMeterDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginUpdateMeter);
            }
            if ((this.onEndUpdateMeterDelegate == null)) {
                this.onEndUpdateMeterDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndUpdateMeter);
            }
            if ((this.onUpdateMeterCompletedDelegate == null)) {
                this.onUpdateMeterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateMeterCompleted);
            }
            // id, transParameter and autoConnect are boxed at 0, 1 and 2, the positions
            // OnBeginUpdateMeter reads.
            base.InvokeAsync(this.onBeginUpdateMeterDelegate, new object[] {
                        id,
                        transParameter,
                        autoConnect}, this.onEndUpdateMeterDelegate, this.onUpdateMeterCompletedDelegate, userState);
        }

        /// <remarks/>
        public Osprey.Common.DataContracts.Meter GetMeterWithSerialNumber(string serialNumber) {
            // Blocks until the service returns the Meter for the given serial string.
            return base.Channel.GetMeterWithSerialNumber(serialNumber);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMeterWithSerialNumber(string serialNumber, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of the lookup; the Meter comes from EndGetMeterWithSerialNumber.
            return base.Channel.BeginGetMeterWithSerialNumber(serialNumber, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.Meter EndGetMeterWithSerialNumber(System.IAsyncResult result) {
            // Returns the Meter produced by the call, or rethrows its failure.
            return base.Channel.EndGetMeterWithSerialNumber(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterWithSerialNumber(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The serial string sits alone at index 0.
            string serialNumber = ((string)(inValues[0]));
            return this.BeginGetMeterWithSerialNumber(serialNumber, callback, asyncState);
        }
        
        private object[] OnEndGetMeterWithSerialNumber(System.IAsyncResult result) {
            // Ends the lookup; an exception here becomes e.Error in the completed callback.
            Osprey.Common.DataContracts.Meter retVal = this.EndGetMeterWithSerialNumber(result);
            // Wraps the Meter, possibly null, in a one-element array read back through e.Results.
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterWithSerialNumberCompleted(object state) {
            if ((this.GetMeterWithSerialNumberCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // The typed args receive e.Results, so the Meter is available to handlers when
                // Error is null.
                this.GetMeterWithSerialNumberCompleted(this, new GetMeterWithSerialNumberCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetMeterWithSerialNumberAsync(string serialNumber) {
            // Forwards a null userState to the full overload.
            this.GetMeterWithSerialNumberAsync(serialNumber, null);
        }
        
        /// <remarks/>
        public void GetMeterWithSerialNumberAsync(string serialNumber, object userState) {
            // Creates the lookup delegates once per instance; later calls skip these branches.
            if ((this.onBeginGetMeterWithSerialNumberDelegate == null)) {
                this.onBeginGetMeterWithSerialNumberDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginGetMeterWithSerialNumber);
            }
            if ((this.onEndGetMeterWithSerialNumberDelegate == null)) {
                this.onEndGetMeterWithSerialNumberDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndGetMeterWithSerialNumber);
            }
            if ((this.onGetMeterWithSerialNumberCompletedDelegate == null)) {
                this.onGetMeterWithSerialNumberCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterWithSerialNumberCompleted);
            }
            // Single-element array: serialNumber at index 0.
            base.InvokeAsync(this.onBeginGetMeterWithSerialNumberDelegate, new object[] {
                        serialNumber}, this.onEndGetMeterWithSerialNumberDelegate, this.onGetMeterWithSerialNumberCompletedDelegate, userState);
        }

        /// <remarks/>
        public Osprey.Common.DataContracts.DataSegment[] ListSegmentsForMeter(int meterId, string meterPointName) {
            // Blocking call returning the DataSegment array for the meter id and meter point name.
            return base.Channel.ListSegmentsForMeter(meterId, meterPointName);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListSegmentsForMeter(int meterId, string meterPointName, System.AsyncCallback callback, object asyncState) {
            // meterId and meterPointName go straight to the channel along with callback and state.
            return base.Channel.BeginListSegmentsForMeter(meterId, meterPointName, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.DataSegment[] EndListSegmentsForMeter(System.IAsyncResult result) {
            // Yields the segment array from the finished call or rethrows its error.
            return base.Channel.EndListSegmentsForMeter(result);
        }
        
        private System.IAsyncResult OnBeginListSegmentsForMeter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // meterId at 0 must be a boxed int; meterPointName at 1 may be null.
            int meterId = ((int)(inValues[0]));
            string meterPointName = ((string)(inValues[1]));
            return this.BeginListSegmentsForMeter(meterId, meterPointName, callback, asyncState);
        }
        
        private object[] OnEndListSegmentsForMeter(System.IAsyncResult result) {
            // The whole array becomes a single element of the result array, so Results[0] is the
            // DataSegment array itself, not its first segment.
            Osprey.Common.DataContracts.DataSegment[] retVal = this.EndListSegmentsForMeter(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListSegmentsForMeterCompleted(object state) {
            if ((this.ListSegmentsForMeterCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Passes e.Results so handlers can read the segments, and Error when the end step
                // threw.
                this.ListSegmentsForMeterCompleted(this, new ListSegmentsForMeterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ListSegmentsForMeterAsync(int meterId, string meterPointName) {
            // Convenience form with a null userState.
            this.ListSegmentsForMeterAsync(meterId, meterPointName, null);
        }
        
        /// <remarks/>
        public void ListSegmentsForMeterAsync(int meterId, string meterPointName, object userState) {
            // Builds the three segment-listing delegates only on the first call.
            if ((this.onBeginListSegmentsForMeterDelegate == null)) {
                this.onBeginListSegmentsForMeterDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginListSegmentsForMeter);
            }
            if ((this.onEndListSegmentsForMeterDelegate == null)) {
                this.onEndListSegmentsForMeterDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndListSegmentsForMeter);
            }
            if ((this.onListSegmentsForMeterCompletedDelegate == null)) {
                this.onListSegmentsForMeterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListSegmentsForMeterCompleted);
            }
            // meterId then meterPointName, matching indexes 0 and 1 in
            // OnBeginListSegmentsForMeter.
            base.InvokeAsync(this.onBeginListSegmentsForMeterDelegate, new object[] {
                        meterId,
                        meterPointName}, this.onEndListSegmentsForMeterDelegate, this.onListSegmentsForMeterCompletedDelegate, userState);
        }

        /// <remarks/>
        public void SetMeterDataHighwaterMarks(int meterID, System.DateTime timestampUtc) {
            // Sends the meter id and timestamp in one blocking call. The Kind of timestampUtc is
            // not checked here; the value is sent as given.
            base.Channel.SetMeterDataHighwaterMarks(meterID, timestampUtc);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetMeterDataHighwaterMarks(int meterID, System.DateTime timestampUtc, System.AsyncCallback callback, object asyncState) {
            // Begin half; complete it with EndSetMeterDataHighwaterMarks.
            return base.Channel.BeginSetMeterDataHighwaterMarks(meterID, timestampUtc, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetMeterDataHighwaterMarks(System.IAsyncResult result) {
            // Finishes the call and rethrows any error; there is no result.
            base.Channel.EndSetMeterDataHighwaterMarks(result);
        }
        
        private System.IAsyncResult OnBeginSetMeterDataHighwaterMarks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterID = ((int)(inValues[0]));
            // The timestamp is unboxed from slot 1 as a non-nullable DateTime, so a null in that
            // slot would throw.
            System.DateTime timestampUtc = ((System.DateTime)(inValues[1]));
            return this.BeginSetMeterDataHighwaterMarks(meterID, timestampUtc, callback, asyncState);
        }
        
        private object[] OnEndSetMeterDataHighwaterMarks(System.IAsyncResult result) {
            // No result to return, so only End's error handling matters before null is returned.
            this.EndSetMeterDataHighwaterMarks(result);
            return null;
        }
        
        private void OnSetMeterDataHighwaterMarksCompleted(object state) {
            // Handlers attached after the call completes miss this notification; the check happens
            // only at completion time.
            if ((this.SetMeterDataHighwaterMarksCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetMeterDataHighwaterMarksCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetMeterDataHighwaterMarksAsync(int meterID, System.DateTime timestampUtc) {
            // Forwards with userState null.
            this.SetMeterDataHighwaterMarksAsync(meterID, timestampUtc, null);
        }
        
        /// <remarks/>
        public void SetMeterDataHighwaterMarksAsync(int meterID, System.DateTime timestampUtc, object userState) {
            // The highwater-mark delegates are cached on first use.
            if ((this.onBeginSetMeterDataHighwaterMarksDelegate == null)) {
                this.onBeginSetMeterDataHighwaterMarksDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetMeterDataHighwaterMarks);
            }
            if ((this.onEndSetMeterDataHighwaterMarksDelegate == null)) {
                this.onEndSetMeterDataHighwaterMarksDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetMeterDataHighwaterMarks);
            }
            if ((this.onSetMeterDataHighwaterMarksCompletedDelegate == null)) {
                this.onSetMeterDataHighwaterMarksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetMeterDataHighwaterMarksCompleted);
            }
            // meterID at 0 and timestampUtc at 1, both boxed value types read back by exact type.
            base.InvokeAsync(this.onBeginSetMeterDataHighwaterMarksDelegate, new object[] {
                        meterID,
                        timestampUtc}, this.onEndSetMeterDataHighwaterMarksDelegate, this.onSetMeterDataHighwaterMarksCompletedDelegate, userState);
        }

        /// <remarks/>
        public void SetHMIEnabled(int meterId, bool enable) {
            // Blocking call passing the meter id and the enable flag.
            base.Channel.SetHMIEnabled(meterId, enable);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetHMIEnabled(int meterId, bool enable, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start; pair with EndSetHMIEnabled.
            return base.Channel.BeginSetHMIEnabled(meterId, enable, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetHMIEnabled(System.IAsyncResult result) {
            // Rethrows any failure of the SetHMIEnabled call.
            base.Channel.EndSetHMIEnabled(result);
        }
        
        private System.IAsyncResult OnBeginSetHMIEnabled(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // Slot 1 must hold a boxed bool, as packed by SetHMIEnabledAsync.
            bool enable = ((bool)(inValues[1]));
            return this.BeginSetHMIEnabled(meterId, enable, callback, asyncState);
        }
        
        private object[] OnEndSetHMIEnabled(System.IAsyncResult result) {
            // Void operation, so null is returned after End.
            this.EndSetHMIEnabled(result);
            return null;
        }
        
        private void OnSetHMIEnabledCompleted(object state) {
            if ((this.SetHMIEnabledCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Subscribers learn only whether the call failed or was cancelled, plus their own
                // user state.
                this.SetHMIEnabledCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetHMIEnabledAsync(int meterId, bool enable) {
            // Null userState overload.
            this.SetHMIEnabledAsync(meterId, enable, null);
        }
        
        /// <remarks/>
        public void SetHMIEnabledAsync(int meterId, bool enable, object userState) {
            // Lazily builds and caches the three SetHMIEnabled delegates.
            if ((this.onBeginSetHMIEnabledDelegate == null)) {
                this.onBeginSetHMIEnabledDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginSetHMIEnabled);
            }
            if ((this.onEndSetHMIEnabledDelegate == null)) {
                this.onEndSetHMIEnabledDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndSetHMIEnabled);
            }
            if ((this.onSetHMIEnabledCompletedDelegate == null)) {
                this.onSetHMIEnabledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetHMIEnabledCompleted);
            }
            // meterId then enable, at indexes 0 and 1.
            base.InvokeAsync(this.onBeginSetHMIEnabledDelegate, new object[] {
                        meterId,
                        enable}, this.onEndSetHMIEnabledDelegate, this.onSetHMIEnabledCompletedDelegate, userState);
        }

        /// <remarks/>
        public void EnableSSH(int meterId) {
            // Blocking call taking only the meter id; the service reply carries no value.
            base.Channel.EnableSSH(meterId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEnableSSH(int meterId, System.AsyncCallback callback, object asyncState) {
            // Starts EnableSSH without blocking; finish with EndEnableSSH.
            return base.Channel.BeginEnableSSH(meterId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEnableSSH(System.IAsyncResult result) {
            // Completes EnableSSH and rethrows its error, if any.
            base.Channel.EndEnableSSH(result);
        }
        
        private System.IAsyncResult OnBeginEnableSSH(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The meter id is the sole element, at index 0.
            int meterId = ((int)(inValues[0]));
            return this.BeginEnableSSH(meterId, callback, asyncState);
        }
        
        private object[] OnEndEnableSSH(System.IAsyncResult result) {
            // null result array, since EnableSSH has no return value.
            this.EndEnableSSH(result);
            return null;
        }
        
        private void OnEnableSSHCompleted(object state) {
            if ((this.EnableSSHCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Reports completion with error, cancellation flag and user state only.
                this.EnableSSHCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EnableSSHAsync(int meterId) {
            // Forwards a null userState.
            this.EnableSSHAsync(meterId, null);
        }
        
        /// <remarks/>
        public void EnableSSHAsync(int meterId, object userState) {
            // Caches the EnableSSH delegates on first call.
            if ((this.onBeginEnableSSHDelegate == null)) {
                this.onBeginEnableSSHDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginEnableSSH);
            }
            if ((this.onEndEnableSSHDelegate == null)) {
                this.onEndEnableSSHDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndEnableSSH);
            }
            if ((this.onEnableSSHCompletedDelegate == null)) {
                this.onEnableSSHCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableSSHCompleted);
            }
            // One boxed int at index 0, read by OnBeginEnableSSH.
            base.InvokeAsync(this.onBeginEnableSSHDelegate, new object[] {
                        meterId}, this.onEndEnableSSHDelegate, this.onEnableSSHCompletedDelegate, userState);
        }

        /// <remarks/>
        public void EnableTelnet(int meterId) {
            // Blocking call taking the meter id; like EnableSSH, it has no return value.
            base.Channel.EnableTelnet(meterId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEnableTelnet(int meterId, System.AsyncCallback callback, object asyncState) {
            // Starts EnableTelnet asynchronously; complete with EndEnableTelnet.
            return base.Channel.BeginEnableTelnet(meterId, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndEnableTelnet(System.IAsyncResult result) {
            // Rethrows any error from the EnableTelnet call.
            base.Channel.EndEnableTelnet(result);
        }
        
        private System.IAsyncResult OnBeginEnableTelnet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unboxes the meter id from index 0.
            int meterId = ((int)(inValues[0]));
            return this.BeginEnableTelnet(meterId, callback, asyncState);
        }
        
        private object[] OnEndEnableTelnet(System.IAsyncResult result) {
            // Returns null after End, since there is nothing to forward.
            this.EndEnableTelnet(result);
            return null;
        }
        
        private void OnEnableTelnetCompleted(object state) {
            if ((this.EnableTelnetCompleted != null)) {
                System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterService>.InvokeAsyncCompletedEventArgs)(state));
                // Plain completion args: error, cancellation and user state.
                this.EnableTelnetCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void EnableTelnetAsync(int meterId) {
            // Same call with no user state.
            this.EnableTelnetAsync(meterId, null);
        }
        
        /// <remarks/>
        public void EnableTelnetAsync(int meterId, object userState) {
            // Builds the EnableTelnet delegates once and reuses them on later calls.
            if ((this.onBeginEnableTelnetDelegate == null)) {
                this.onBeginEnableTelnetDelegate = new System.ServiceModel.ClientBase<MeterService>.BeginOperationDelegate(this.OnBeginEnableTelnet);
            }
            if ((this.onEndEnableTelnetDelegate == null)) {
                this.onEndEnableTelnetDelegate = new System.ServiceModel.ClientBase<MeterService>.EndOperationDelegate(this.OnEndEnableTelnet);
            }
            if ((this.onEnableTelnetCompletedDelegate == null)) {
                this.onEnableTelnetCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEnableTelnetCompleted);
            }
            // The meter id alone, at index 0.
            base.InvokeAsync(this.onBeginEnableTelnetDelegate, new object[] {
                        meterId}, this.onEndEnableTelnetDelegate, this.onEnableTelnetCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.Generic.Dictionary<string, bool> GetConnectedMeterMeterPoints(int meterId) {
            // Blocks until the service returns a dictionary keyed by string with bool values for
            // the given meter id.
            return base.Channel.GetConnectedMeterMeterPoints(meterId);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetConnectedMeterMeterPoints(int meterId, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of the same request; callback and asyncState pass straight to the
            // channel.
            return base.Channel.BeginGetConnectedMeterMeterPoints(meterId, callback, asyncState);
        }
    }
}
