namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    
    
    public partial class MeterPointServiceClient : System.ServiceModel.ClientBase<MeterPointService>, MeterPointService {
        
        /// <summary>
        /// End step for GetMeterPoint. It wraps the single result in a one-element array, which
        /// InvokeAsync hands to the completed event args as e.Results. An exception thrown by
        /// EndGetMeterPoint is caught by InvokeAsync and reported through e.Error, not thrown to
        /// the caller of GetMeterPointAsync.
        /// </summary>
        private object[] OnEndGetMeterPoint(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeterPoint retVal = ((MeterPointService)(this)).EndGetMeterPoint(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion step, run through the SendOrPostCallback that InvokeAsync posts to the
        /// synchronization context that was current when GetMeterPointAsync was called. Handlers
        /// therefore run on that thread, which in Silverlight is the UI thread when the call
        /// started there.
        /// </summary>
        private void OnGetMeterPointCompleted(object state) {
            // With no subscriber, the result and any error are dropped without notice.
            if ((this.GetMeterPointCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs built by ClientBase. The cast only
                // exposes Results, Error, Cancelled and UserState.
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                // Results is forwarded even when Error is set, so handlers should test Error
                // before reading the result.
                this.GetMeterPointCompleted(this, new GetMeterPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload. With a null userState, several calls in flight cannot be told
        /// apart in the completed handler.
        /// </summary>
        public void GetMeterPointAsync(int meterPointId) {
            this.GetMeterPointAsync(meterPointId, null);
        }
        
        /// <summary>
        /// The three delegates are created on first use and cached in fields, so later calls reuse
        /// them. The checks take no lock; if two threads race, a field is only assigned an
        /// equivalent delegate.
        /// </summary>
        public void GetMeterPointAsync(int meterPointId, object userState) {
            if ((this.onBeginGetMeterPointDelegate == null)) {
                this.onBeginGetMeterPointDelegate = new BeginOperationDelegate(this.OnBeginGetMeterPoint);
            }
            if ((this.onEndGetMeterPointDelegate == null)) {
                this.onEndGetMeterPointDelegate = new EndOperationDelegate(this.OnEndGetMeterPoint);
            }
            if ((this.onGetMeterPointCompletedDelegate == null)) {
                this.onGetMeterPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterPointCompleted);
            }
            // The arguments are boxed into an object array in the order OnBeginGetMeterPoint reads
            // them back. Reordering either side breaks the unboxing casts. userState comes back
            // untouched in the completed event args.
            base.InvokeAsync(this.onBeginGetMeterPointDelegate, new object[] {
                        meterPointId}, this.onEndGetMeterPointDelegate, this.onGetMeterPointCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Explicit contract member forwarded to the channel; the On* helpers below reach it only
        /// through the interface cast.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetConnectedMeterPoint(string meterPointName, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetConnectedMeterPoint(meterPointName, serviceProviderId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.MeterPoint MeterPointService.EndGetConnectedMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndGetConnectedMeterPoint(result);
        }
        
        /// <summary>
        /// Index 0 holds the name and index 1 the provider id, matching the array built in
        /// GetConnectedMeterPointAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetConnectedMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A cast to string lets null through, so a null meterPointName is sent on as null.
            string meterPointName = ((string)(inValues[0]));
            int serviceProviderId = ((int)(inValues[1]));
            return ((MeterPointService)(this)).BeginGetConnectedMeterPoint(meterPointName, serviceProviderId, callback, asyncState);
        }
        
        private object[] OnEndGetConnectedMeterPoint(System.IAsyncResult result) {
            Osprey.Common.DataContracts.MeterPoint retVal = ((MeterPointService)(this)).EndGetConnectedMeterPoint(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetConnectedMeterPointCompleted(object state) {
            if ((this.GetConnectedMeterPointCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetConnectedMeterPointCompleted(this, new GetConnectedMeterPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetConnectedMeterPointAsync(string meterPointName, int serviceProviderId) {
            this.GetConnectedMeterPointAsync(meterPointName, serviceProviderId, null);
        }
        
        public void GetConnectedMeterPointAsync(string meterPointName, int serviceProviderId, object userState) {
            if ((this.onBeginGetConnectedMeterPointDelegate == null)) {
                this.onBeginGetConnectedMeterPointDelegate = new BeginOperationDelegate(this.OnBeginGetConnectedMeterPoint);
            }
            if ((this.onEndGetConnectedMeterPointDelegate == null)) {
                this.onEndGetConnectedMeterPointDelegate = new EndOperationDelegate(this.OnEndGetConnectedMeterPoint);
            }
            if ((this.onGetConnectedMeterPointCompletedDelegate == null)) {
                this.onGetConnectedMeterPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetConnectedMeterPointCompleted);
            }
            // This order must match OnBeginGetConnectedMeterPoint: name first, provider id second.
            base.InvokeAsync(this.onBeginGetConnectedMeterPointDelegate, new object[] {
                        meterPointName,
                        serviceProviderId}, this.onEndGetConnectedMeterPointDelegate, this.onGetConnectedMeterPointCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginUpdateMeterPointMeterId(string mpName, System.Nullable<int> Id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateMeterPointMeterId(mpName, Id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndUpdateMeterPointMeterId(System.IAsyncResult result) {
            base.Channel.EndUpdateMeterPointMeterId(result);
        }
        
        /// <summary>
        /// Id is nullable, so position 1 of the array may hold null.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateMeterPointMeterId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string mpName = ((string)(inValues[0]));
            // Unboxing a null element into int? yields an empty value instead of throwing, so a
            // null Id reaches the channel call as null.
            System.Nullable<int> Id = ((System.Nullable<int>)(inValues[1]));
            return ((MeterPointService)(this)).BeginUpdateMeterPointMeterId(mpName, Id, callback, asyncState);
        }
        
        /// <summary>
        /// The operation returns nothing. The completed handler below never reads Results, so
        /// returning null instead of an array is enough.
        /// </summary>
        private object[] OnEndUpdateMeterPointMeterId(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndUpdateMeterPointMeterId(result);
            return null;
        }
        
        private void OnUpdateMeterPointMeterIdCompleted(object state) {
            if ((this.UpdateMeterPointMeterIdCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                // Void operations raise the plain AsyncCompletedEventArgs, which carries only the
                // error, the cancellation flag and the user state.
                this.UpdateMeterPointMeterIdCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateMeterPointMeterIdAsync(string mpName, System.Nullable<int> Id) {
            this.UpdateMeterPointMeterIdAsync(mpName, Id, null);
        }
        
        public void UpdateMeterPointMeterIdAsync(string mpName, System.Nullable<int> Id, object userState) {
            if ((this.onBeginUpdateMeterPointMeterIdDelegate == null)) {
                this.onBeginUpdateMeterPointMeterIdDelegate = new BeginOperationDelegate(this.OnBeginUpdateMeterPointMeterId);
            }
            if ((this.onEndUpdateMeterPointMeterIdDelegate == null)) {
                this.onEndUpdateMeterPointMeterIdDelegate = new EndOperationDelegate(this.OnEndUpdateMeterPointMeterId);
            }
            if ((this.onUpdateMeterPointMeterIdCompletedDelegate == null)) {
                this.onUpdateMeterPointMeterIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateMeterPointMeterIdCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateMeterPointMeterIdDelegate, new object[] {
                        mpName,
                        Id}, this.onEndUpdateMeterPointMeterIdDelegate, this.onUpdateMeterPointMeterIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginUpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateHarmonicMasks(meterPointId, harmonicMask, interHarmonicMask, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndUpdateHarmonicMasks(System.IAsyncResult result) {
            base.Channel.EndUpdateHarmonicMasks(result);
        }
        
        /// <summary>
        /// Three values, in the order UpdateHarmonicMasksAsync packs them: meter point id, harmonic
        /// mask, inter-harmonic mask.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateHarmonicMasks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            // The masks arrive boxed as long and must stay long in the array, because unboxing a
            // boxed int as long throws InvalidCastException.
            long harmonicMask = ((long)(inValues[1]));
            long interHarmonicMask = ((long)(inValues[2]));
            return ((MeterPointService)(this)).BeginUpdateHarmonicMasks(meterPointId, harmonicMask, interHarmonicMask, callback, asyncState);
        }
        
        private object[] OnEndUpdateHarmonicMasks(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndUpdateHarmonicMasks(result);
            return null;
        }
        
        private void OnUpdateHarmonicMasksCompleted(object state) {
            if ((this.UpdateHarmonicMasksCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateHarmonicMasksCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateHarmonicMasksAsync(int meterPointId, long harmonicMask, long interHarmonicMask) {
            this.UpdateHarmonicMasksAsync(meterPointId, harmonicMask, interHarmonicMask, null);
        }
        
        /// <summary>
        /// The masks are forwarded as given; nothing on this side checks or limits their bits.
        /// </summary>
        public void UpdateHarmonicMasksAsync(int meterPointId, long harmonicMask, long interHarmonicMask, object userState) {
            if ((this.onBeginUpdateHarmonicMasksDelegate == null)) {
                this.onBeginUpdateHarmonicMasksDelegate = new BeginOperationDelegate(this.OnBeginUpdateHarmonicMasks);
            }
            if ((this.onEndUpdateHarmonicMasksDelegate == null)) {
                this.onEndUpdateHarmonicMasksDelegate = new EndOperationDelegate(this.OnEndUpdateHarmonicMasks);
            }
            if ((this.onUpdateHarmonicMasksCompletedDelegate == null)) {
                this.onUpdateHarmonicMasksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateHarmonicMasksCompleted);
            }
            // Swapping the two masks here would still unbox cleanly, since both are long, and
            // would send each value to the wrong parameter.
            base.InvokeAsync(this.onBeginUpdateHarmonicMasksDelegate, new object[] {
                        meterPointId,
                        harmonicMask,
                        interHarmonicMask}, this.onEndUpdateHarmonicMasksDelegate, this.onUpdateHarmonicMasksCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDeleteDataForSelectedMeterPoints(int meterId, System.Collections.Generic.List<string> meterPointNames, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteDataForSelectedMeterPoints(meterId, meterPointNames, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDeleteDataForSelectedMeterPoints(System.IAsyncResult result) {
            base.Channel.EndDeleteDataForSelectedMeterPoints(result);
        }
        
        /// <summary>
        /// meterId at index 0 and the list of names at index 1, as packed by
        /// DeleteDataForSelectedMeterPointsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteDataForSelectedMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            // The array holds a reference to the caller's list, not a copy. A null list passes
            // this cast unchanged.
            System.Collections.Generic.List<string> meterPointNames = ((System.Collections.Generic.List<string>)(inValues[1]));
            return ((MeterPointService)(this)).BeginDeleteDataForSelectedMeterPoints(meterId, meterPointNames, callback, asyncState);
        }
        
        private object[] OnEndDeleteDataForSelectedMeterPoints(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndDeleteDataForSelectedMeterPoints(result);
            return null;
        }
        
        private void OnDeleteDataForSelectedMeterPointsCompleted(object state) {
            if ((this.DeleteDataForSelectedMeterPointsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteDataForSelectedMeterPointsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteDataForSelectedMeterPointsAsync(int meterId, System.Collections.Generic.List<string> meterPointNames) {
            this.DeleteDataForSelectedMeterPointsAsync(meterId, meterPointNames, null);
        }
        
        public void DeleteDataForSelectedMeterPointsAsync(int meterId, System.Collections.Generic.List<string> meterPointNames, object userState) {
            if ((this.onBeginDeleteDataForSelectedMeterPointsDelegate == null)) {
                this.onBeginDeleteDataForSelectedMeterPointsDelegate = new BeginOperationDelegate(this.OnBeginDeleteDataForSelectedMeterPoints);
            }
            if ((this.onEndDeleteDataForSelectedMeterPointsDelegate == null)) {
                this.onEndDeleteDataForSelectedMeterPointsDelegate = new EndOperationDelegate(this.OnEndDeleteDataForSelectedMeterPoints);
            }
            if ((this.onDeleteDataForSelectedMeterPointsCompletedDelegate == null)) {
                this.onDeleteDataForSelectedMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDataForSelectedMeterPointsCompleted);
            }
            // Order must match OnBeginDeleteDataForSelectedMeterPoints: meter id first, names
            // second.
            base.InvokeAsync(this.onBeginDeleteDataForSelectedMeterPointsDelegate, new object[] {
                        meterId,
                        meterPointNames}, this.onEndDeleteDataForSelectedMeterPointsDelegate, this.onDeleteDataForSelectedMeterPointsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDeleteSelectedEvent(int meterpointId, System.DateTime eventStartTime, int monitorId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteSelectedEvent(meterpointId, eventStartTime, monitorId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDeleteSelectedEvent(System.IAsyncResult result) {
            base.Channel.EndDeleteSelectedEvent(result);
        }
        
        private System.IAsyncResult OnBeginDeleteSelectedEvent(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterpointId = ((int)(inValues[0]));
            // The DateTime is unboxed as it is; its Kind is not changed on this side.
            System.DateTime eventStartTime = ((System.DateTime)(inValues[1]));
            int monitorId = ((int)(inValues[2]));
            return ((MeterPointService)(this)).BeginDeleteSelectedEvent(meterpointId, eventStartTime, monitorId, callback, asyncState);
        }
        
        private object[] OnEndDeleteSelectedEvent(System.IAsyncResult result) {
            ((MeterPointService)(this)).EndDeleteSelectedEvent(result);
            return null;
        }
        
        private void OnDeleteSelectedEventCompleted(object state) {
            if ((this.DeleteSelectedEventCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteSelectedEventCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteSelectedEventAsync(int meterpointId, System.DateTime eventStartTime, int monitorId) {
            this.DeleteSelectedEventAsync(meterpointId, eventStartTime, monitorId, null);
        }
        
        public void DeleteSelectedEventAsync(int meterpointId, System.DateTime eventStartTime, int monitorId, object userState) {
            if ((this.onBeginDeleteSelectedEventDelegate == null)) {
                this.onBeginDeleteSelectedEventDelegate = new BeginOperationDelegate(this.OnBeginDeleteSelectedEvent);
            }
            if ((this.onEndDeleteSelectedEventDelegate == null)) {
                this.onEndDeleteSelectedEventDelegate = new EndOperationDelegate(this.OnEndDeleteSelectedEvent);
            }
            if ((this.onDeleteSelectedEventCompletedDelegate == null)) {
                this.onDeleteSelectedEventCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteSelectedEventCompleted);
            }
            // Order must match OnBeginDeleteSelectedEvent: meter point id, event start time,
            // monitor id. The two ints unbox the same way, so swapping them would not be caught
            // here.
            base.InvokeAsync(this.onBeginDeleteSelectedEventDelegate, new object[] {
                        meterpointId,
                        eventStartTime,
                        monitorId}, this.onEndDeleteSelectedEventDelegate, this.onDeleteSelectedEventCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetTransducerTypes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTransducerTypes(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.HarmonicLinearization> MeterPointService.EndGetTransducerTypes(System.IAsyncResult result) {
            return base.Channel.EndGetTransducerTypes(result);
        }
        
        /// <summary>
        /// This operation takes no arguments. inValues is never read, which is why
        /// GetTransducerTypesAsync can pass null for it.
        /// </summary>
        private System.IAsyncResult OnBeginGetTransducerTypes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((MeterPointService)(this)).BeginGetTransducerTypes(callback, asyncState);
        }
        
        /// <summary>
        /// The list from the service is stored as a single element, not spread across the result
        /// array.
        /// </summary>
        private object[] OnEndGetTransducerTypes(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.HarmonicLinearization> retVal = ((MeterPointService)(this)).EndGetTransducerTypes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTransducerTypesCompleted(object state) {
            if ((this.GetTransducerTypesCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTransducerTypesCompleted(this, new GetTransducerTypesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// With no operation arguments and a null userState, overlapping calls are
        /// indistinguishable in the completed handler.
        /// </summary>
        public void GetTransducerTypesAsync() {
            this.GetTransducerTypesAsync(null);
        }
        
        public void GetTransducerTypesAsync(object userState) {
            if ((this.onBeginGetTransducerTypesDelegate == null)) {
                this.onBeginGetTransducerTypesDelegate = new BeginOperationDelegate(this.OnBeginGetTransducerTypes);
            }
            if ((this.onEndGetTransducerTypesDelegate == null)) {
                this.onEndGetTransducerTypesDelegate = new EndOperationDelegate(this.OnEndGetTransducerTypes);
            }
            if ((this.onGetTransducerTypesCompletedDelegate == null)) {
                this.onGetTransducerTypesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTransducerTypesCompleted);
            }
            // A null argument array only works because OnBeginGetTransducerTypes ignores its
            // inValues.
            base.InvokeAsync(this.onBeginGetTransducerTypesDelegate, null, this.onEndGetTransducerTypesDelegate, this.onGetTransducerTypesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginMeterPointWithNameExists(string name, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginMeterPointWithNameExists(name, serviceProviderId, callback, asyncState);
        }
        
        /// <summary>
        /// false is an ordinary answer from the service. Failures surface as exceptions from this
        /// End call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool MeterPointService.EndMeterPointWithNameExists(System.IAsyncResult result) {
            return base.Channel.EndMeterPointWithNameExists(result);
        }
        
        /// <summary>
        /// Name at index 0 and provider id at index 1, matching MeterPointWithNameExistsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginMeterPointWithNameExists(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            int serviceProviderId = ((int)(inValues[1]));
            return ((MeterPointService)(this)).BeginMeterPointWithNameExists(name, serviceProviderId, callback, asyncState);
        }
        
        private object[] OnEndMeterPointWithNameExists(System.IAsyncResult result) {
            // The bool is boxed as the single element of the result array.
            bool retVal = ((MeterPointService)(this)).EndMeterPointWithNameExists(result);
            return new object[] {
                    retVal};
        }
        
        private void OnMeterPointWithNameExistsCompleted(object state) {
            if ((this.MeterPointWithNameExistsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.MeterPointWithNameExistsCompleted(this, new MeterPointWithNameExistsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void MeterPointWithNameExistsAsync(string name, int serviceProviderId) {
            this.MeterPointWithNameExistsAsync(name, serviceProviderId, null);
        }
        
        public void MeterPointWithNameExistsAsync(string name, int serviceProviderId, object userState) {
            if ((this.onBeginMeterPointWithNameExistsDelegate == null)) {
                this.onBeginMeterPointWithNameExistsDelegate = new BeginOperationDelegate(this.OnBeginMeterPointWithNameExists);
            }
            if ((this.onEndMeterPointWithNameExistsDelegate == null)) {
                this.onEndMeterPointWithNameExistsDelegate = new EndOperationDelegate(this.OnEndMeterPointWithNameExists);
            }
            if ((this.onMeterPointWithNameExistsCompletedDelegate == null)) {
                this.onMeterPointWithNameExistsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnMeterPointWithNameExistsCompleted);
            }
            base.InvokeAsync(this.onBeginMeterPointWithNameExistsDelegate, new object[] {
                        name,
                        serviceProviderId}, this.onEndMeterPointWithNameExistsDelegate, this.onMeterPointWithNameExistsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetMeterMeterPoints(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterMeterPoints(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> MeterPointService.EndGetMeterMeterPoints(System.IAsyncResult result) {
            return base.Channel.EndGetMeterMeterPoints(result);
        }
        
        private System.IAsyncResult OnBeginGetMeterMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterPointService)(this)).BeginGetMeterMeterPoints(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// The returned list, including a null one, becomes element 0 of the result array.
        /// </summary>
        private object[] OnEndGetMeterMeterPoints(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> retVal = ((MeterPointService)(this)).EndGetMeterMeterPoints(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMeterMeterPointsCompleted(object state) {
            if ((this.GetMeterMeterPointsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMeterMeterPointsCompleted(this, new GetMeterMeterPointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMeterMeterPointsAsync(int meterId) {
            this.GetMeterMeterPointsAsync(meterId, null);
        }
        
        public void GetMeterMeterPointsAsync(int meterId, object userState) {
            if ((this.onBeginGetMeterMeterPointsDelegate == null)) {
                this.onBeginGetMeterMeterPointsDelegate = new BeginOperationDelegate(this.OnBeginGetMeterMeterPoints);
            }
            if ((this.onEndGetMeterMeterPointsDelegate == null)) {
                this.onEndGetMeterMeterPointsDelegate = new EndOperationDelegate(this.OnEndGetMeterMeterPoints);
            }
            if ((this.onGetMeterMeterPointsCompletedDelegate == null)) {
                this.onGetMeterMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMeterMeterPointsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMeterMeterPointsDelegate, new object[] {
                        meterId}, this.onEndGetMeterMeterPointsDelegate, this.onGetMeterMeterPointsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginReadCurrentBlock(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReadCurrentBlock(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.BlockInfo MeterPointService.EndReadCurrentBlock(System.IAsyncResult result) {
            return base.Channel.EndReadCurrentBlock(result);
        }
        
        private System.IAsyncResult OnBeginReadCurrentBlock(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            return ((MeterPointService)(this)).BeginReadCurrentBlock(meterPointId, callback, asyncState);
        }
        
        /// <summary>
        /// Same shape as the other value-returning End steps: a one-element array holding the
        /// BlockInfo.
        /// </summary>
        private object[] OnEndReadCurrentBlock(System.IAsyncResult result) {
            Osprey.Common.DataContracts.BlockInfo retVal = ((MeterPointService)(this)).EndReadCurrentBlock(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReadCurrentBlockCompleted(object state) {
            if ((this.ReadCurrentBlockCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                this.ReadCurrentBlockCompleted(this, new ReadCurrentBlockCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReadCurrentBlockAsync(int meterPointId) {
            this.ReadCurrentBlockAsync(meterPointId, null);
        }
        
        /// <summary>
        /// The delegates are cached in the same lazy way as for the other operations.
        /// </summary>
        public void ReadCurrentBlockAsync(int meterPointId, object userState) {
            if ((this.onBeginReadCurrentBlockDelegate == null)) {
                this.onBeginReadCurrentBlockDelegate = new BeginOperationDelegate(this.OnBeginReadCurrentBlock);
            }
            if ((this.onEndReadCurrentBlockDelegate == null)) {
                this.onEndReadCurrentBlockDelegate = new EndOperationDelegate(this.OnEndReadCurrentBlock);
            }
            if ((this.onReadCurrentBlockCompletedDelegate == null)) {
                this.onReadCurrentBlockCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReadCurrentBlockCompleted);
            }
            base.InvokeAsync(this.onBeginReadCurrentBlockDelegate, new object[] {
                        meterPointId}, this.onEndReadCurrentBlockDelegate, this.onReadCurrentBlockCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetDiskInfo(int meterId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDiskInfo(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.DiskInfo MeterPointService.EndGetDiskInfo(System.IAsyncResult result) {
            return base.Channel.EndGetDiskInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetDiskInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            return ((MeterPointService)(this)).BeginGetDiskInfo(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the DiskInfo in a one-element array, following the same result layout as the other
        /// value-returning End steps.
        /// </summary>
        private object[] OnEndGetDiskInfo(System.IAsyncResult result) {
            Osprey.Common.DataContracts.DiskInfo retVal = ((MeterPointService)(this)).EndGetDiskInfo(result);
            return new object[] {
                    retVal};
        }
    }
}
