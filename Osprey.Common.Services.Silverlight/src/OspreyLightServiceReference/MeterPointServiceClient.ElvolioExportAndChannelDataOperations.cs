/*
 * Wraps the MeterPointService contract's Begin/End operations in an event-based asynchronous
 * pattern for a Silverlight client, and supplies the channel that sends each call to the service.
 * A public XxxAsync method caches three delegates in fields of this client, packs its arguments
 * into an object array and hands everything to ClientBase.InvokeAsync. ClientBase then calls the
 * OnBeginXxx helper, which unpacks the array by position and calls the explicit interface Begin
 * method; that forwards to base.Channel, the MeterPointServiceClientChannel made by CreateChannel,
 * which names the operation by string. When the call finishes, OnEndXxx calls the matching End
 * method and returns a result array, and OnXxxCompleted raises the public Completed event with
 * that array, the error, the cancel flag and the caller's userState.
 */
namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    public partial class MeterPointServiceClient : System.ServiceModel.ClientBase<MeterPointService>, MeterPointService {
        
        /// <summary>
        /// Starts UpdateMeterPointElvolioExportEnabled and returns at once without a result. The
        /// outcome arrives later through the completion delegate cached below, which ClientBase
        /// posts back through the synchronization context that was current when this method was
        /// called.
        /// </summary>
        public void UpdateMeterPointElvolioExportEnabledAsync(int meterPointId, bool enabled, object userState) {
            // Each delegate field stays null until the first call on this client instance. Later
            // calls reuse the same delegate objects instead of allocating new ones, so every call
            // of this operation shares these three fields.
            if ((this.onBeginUpdateMeterPointElvolioExportEnabledDelegate == null)) {
                this.onBeginUpdateMeterPointElvolioExportEnabledDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginUpdateMeterPointElvolioExportEnabled);
            }
            if ((this.onEndUpdateMeterPointElvolioExportEnabledDelegate == null)) {
                this.onEndUpdateMeterPointElvolioExportEnabledDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndUpdateMeterPointElvolioExportEnabled);
            }
            // The completion delegate is a SendOrPostCallback because ClientBase posts completion
            // through a synchronization context rather than running the handler directly on the
            // thread that finished the network call.
            if ((this.onUpdateMeterPointElvolioExportEnabledCompletedDelegate == null)) {
                this.onUpdateMeterPointElvolioExportEnabledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateMeterPointElvolioExportEnabledCompleted);
            }
            // The order of this array is a contract with
            // OnBeginUpdateMeterPointElvolioExportEnabled, which reads meterPointId from index 0 and
            // enabled from index 1. Reordering one side without the other throws an
            // InvalidCastException when the values are unboxed.
            base.InvokeAsync(this.onBeginUpdateMeterPointElvolioExportEnabledDelegate, new object[] {
                        meterPointId,
                        enabled}, this.onEndUpdateMeterPointElvolioExportEnabledDelegate, this.onUpdateMeterPointElvolioExportEnabledCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This is an explicit interface implementation marked as Advanced, so editors hide it.
        /// Code in this file reaches it only by casting this client to MeterPointService, as the
        /// OnBegin helpers do. The ElvolioExportNewAsync methods with the Completed event are the
        /// intended entry point.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.BeginElvolioExportNew(Osprey.Common.DataContracts.MeterPoint meterPoint, string clientId, System.AsyncCallback callback, object asyncState) {
            // Forwards straight to the channel wrapper. The callback and asyncState are the ones
            // ClientBase passed to OnBeginElvolioExportNew, so ClientBase learns of completion
            // through that callback and then runs OnEndElvolioExportNew.
            return base.Channel.BeginElvolioExportNew(meterPoint, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// The Advanced attribute hides this End method from editor completion too. Code here
        /// reaches it only through the interface cast in OnEndElvolioExportNew.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.EndElvolioExportNew(System.IAsyncResult result) {
            // The End call must receive the same IAsyncResult returned by BeginElvolioExportNew. Any
            // service fault is rethrown here.
            base.Channel.EndElvolioExportNew(result);
        }
        
        /// <summary>
        /// ClientBase.InvokeAsync calls this with the array built in ElvolioExportNewAsync as
        /// inValues. A null meterPoint or clientId passes through the casts unchanged, since
        /// casting null to a reference type succeeds; a cast throws only if an element has a
        /// different type.
        /// </summary>
        private System.IAsyncResult OnBeginElvolioExportNew(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeterPoint meterPoint = ((Osprey.Common.DataContracts.MeterPoint)(inValues[0]));
            string clientId = ((string)(inValues[1]));
            // The cast to MeterPointService is required because BeginElvolioExportNew is an
            // explicit interface implementation and cannot be called through this directly.
            return ((Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).BeginElvolioExportNew(meterPoint, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// ElvolioExportNew has no return value, so no result array is produced. The completion
        /// handler only forwards Error, Cancelled and UserState and never reads Results.
        /// </summary>
        private object[] OnEndElvolioExportNew(System.IAsyncResult result) {
            ((Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).EndElvolioExportNew(result);
            return null;
        }
        
        /// <summary>
        /// ClientBase posts this method with state set to the InvokeAsyncCompletedEventArgs it
        /// built from the outcome of OnEndElvolioExportNew, including any exception that End threw.
        /// </summary>
        private void OnElvolioExportNewCompleted(object state) {
            // With no handler attached, nothing is raised and the outcome, including any Error, is
            // not seen by anyone.
            if ((this.ElvolioExportNewCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                // Several calls may be in flight at once and all raise this same event. The
                // userState passed to ElvolioExportNewAsync is the only value that tells them apart.
                this.ElvolioExportNewCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Uses a null userState, so completions of several calls started through this overload
        /// cannot be told apart by UserState.
        /// </summary>
        public void ElvolioExportNewAsync(Osprey.Common.DataContracts.MeterPoint meterPoint, string clientId) {
            this.ElvolioExportNewAsync(meterPoint, clientId, null);
        }
        
        /// <summary>
        /// Returns before the service answers. An exception thrown while the call is started or
        /// ended is caught by ClientBase and reported as Error on ElvolioExportNewCompleted rather
        /// than thrown to the caller.
        /// </summary>
        public void ElvolioExportNewAsync(Osprey.Common.DataContracts.MeterPoint meterPoint, string clientId, object userState) {
            if ((this.onBeginElvolioExportNewDelegate == null)) {
                this.onBeginElvolioExportNewDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginElvolioExportNew);
            }
            if ((this.onEndElvolioExportNewDelegate == null)) {
                this.onEndElvolioExportNewDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndElvolioExportNew);
            }
            if ((this.onElvolioExportNewCompletedDelegate == null)) {
                this.onElvolioExportNewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnElvolioExportNewCompleted);
            }
            // The OnBeginElvolioExportNew callback reads this array by position: meterPoint at index
            // 0 and clientId at index 1. The array, the casts there, and the Begin signature must
            // all change together.
            base.InvokeAsync(this.onBeginElvolioExportNewDelegate, new object[] {
                        meterPoint,
                        clientId}, this.onEndElvolioExportNewDelegate, this.onElvolioExportNewCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.BeginElvolioExportRange(Osprey.Common.DataContracts.MeterPoint meterPoint, System.DateTime timestampFrom, System.DateTime timestampTo, string clientId, System.AsyncCallback callback, object asyncState) {
            // Passes the two DateTime values in the order received. The channel's BeginInvoke
            // matches array elements to contract parameters by position, so this order must match
            // the interface signature.
            return base.Channel.BeginElvolioExportRange(meterPoint, timestampFrom, timestampTo, clientId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.EndElvolioExportRange(System.IAsyncResult result) {
            // Rethrows any error from the range export. ClientBase calls this through
            // OnEndElvolioExportRange after the channel signals that the call is done.
            base.Channel.EndElvolioExportRange(result);
        }
        
        /// <summary>
        /// inValues has four elements in the order set by ElvolioExportRangeAsync. Indices 1 and 2
        /// are unboxed to DateTime, which throws InvalidCastException if the element is a different
        /// type and NullReferenceException if it is null.
        /// </summary>
        private System.IAsyncResult OnBeginElvolioExportRange(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MeterPoint meterPoint = ((Osprey.Common.DataContracts.MeterPoint)(inValues[0]));
            System.DateTime timestampFrom = ((System.DateTime)(inValues[1]));
            System.DateTime timestampTo = ((System.DateTime)(inValues[2]));
            string clientId = ((string)(inValues[3]));
            // As with the other OnBegin helpers, the interface cast reaches the explicit Begin
            // method, which forwards the unpacked values to the channel.
            return ((Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).BeginElvolioExportRange(meterPoint, timestampFrom, timestampTo, clientId, callback, asyncState);
        }
        
        /// <summary>
        /// ElvolioExportRange returns nothing, so null is the result array. Any exception thrown by
        /// EndElvolioExportRange is captured by ClientBase and surfaces as Error on the completed
        /// event.
        /// </summary>
        private object[] OnEndElvolioExportRange(System.IAsyncResult result) {
            ((Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).EndElvolioExportRange(result);
            return null;
        }
        
        private void OnElvolioExportRangeCompleted(object state) {
            // A null event means no handler is attached, and the Error carried in state then goes
            // unread.
            if ((this.ElvolioExportRangeCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                // ElvolioExportRangeCompleted is shared by every in-flight range export. A caller
                // that starts several exports should pass distinct userState values so it can
                // match each completion to its request.
                this.ElvolioExportRangeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so its completions carry no value for
        /// matching requests.
        /// </summary>
        public void ElvolioExportRangeAsync(Osprey.Common.DataContracts.MeterPoint meterPoint, System.DateTime timestampFrom, System.DateTime timestampTo, string clientId) {
            this.ElvolioExportRangeAsync(meterPoint, timestampFrom, timestampTo, clientId, null);
        }
        
        /// <summary>
        /// The range values are sent exactly as given; this method does not check that
        /// timestampFrom precedes timestampTo or compare their DateTimeKind.
        /// </summary>
        public void ElvolioExportRangeAsync(Osprey.Common.DataContracts.MeterPoint meterPoint, System.DateTime timestampFrom, System.DateTime timestampTo, string clientId, object userState) {
            if ((this.onBeginElvolioExportRangeDelegate == null)) {
                this.onBeginElvolioExportRangeDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginElvolioExportRange);
            }
            if ((this.onEndElvolioExportRangeDelegate == null)) {
                this.onEndElvolioExportRangeDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndElvolioExportRange);
            }
            if ((this.onElvolioExportRangeCompletedDelegate == null)) {
                this.onElvolioExportRangeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnElvolioExportRangeCompleted);
            }
            // OnBeginElvolioExportRange reads this array by position. For example, meterPoint is at
            // index 0, timestampFrom at 1, timestampTo at 2 and clientId at 3. The two DateTime
            // values have the same type, so swapping them compiles and casts cleanly but sends a
            // reversed range to the service. Keep the order identical in both places.
            base.InvokeAsync(this.onBeginElvolioExportRangeDelegate, new object[] {
                        meterPoint,
                        timestampFrom,
                        timestampTo,
                        clientId}, this.onEndElvolioExportRangeDelegate, this.onElvolioExportRangeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.BeginGetInvalidAttachedMeterPoints(System.AsyncCallback callback, object asyncState) {
            // This operation has no contract parameters, so only the callback and state that
            // ClientBase supplies are passed on.
            return base.Channel.BeginGetInvalidAttachedMeterPoints(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService.EndGetInvalidAttachedMeterPoints(System.IAsyncResult result) {
            // Returns the list the channel's EndInvoke deserialized from the reply. No null check
            // or copy is made here.
            return base.Channel.EndGetInvalidAttachedMeterPoints(result);
        }
        
        /// <summary>
        /// inValues is null here because GetInvalidAttachedMeterPointsAsync passes null as the
        /// argument array, so this helper must not index it.
        /// </summary>
        private System.IAsyncResult OnBeginGetInvalidAttachedMeterPoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).BeginGetInvalidAttachedMeterPoints(callback, asyncState);
        }
        
        private object[] OnEndGetInvalidAttachedMeterPoints(System.IAsyncResult result) {
            // Wraps the list in a one-element array. ClientBase stores that array as Results, so
            // the list ends up at element 0 of e.Results in the completion handler.
            System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> retVal = ((Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService)(this)).EndGetInvalidAttachedMeterPoints(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInvalidAttachedMeterPointsCompleted(object state) {
            if ((this.GetInvalidAttachedMeterPointsCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                // Unlike the export operations, this completion passes e.Results into a typed
                // event args class so handlers can read the returned list. When End threw,
                // ClientBase keeps no result array, so Results is null and Error holds the
                // exception.
                this.GetInvalidAttachedMeterPointsCompleted(this, new GetInvalidAttachedMeterPointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInvalidAttachedMeterPointsAsync() {
            // Passes a null userState, the same as the other parameterless overloads.
            this.GetInvalidAttachedMeterPointsAsync(null);
        }
        
        public void GetInvalidAttachedMeterPointsAsync(object userState) {
            if ((this.onBeginGetInvalidAttachedMeterPointsDelegate == null)) {
                this.onBeginGetInvalidAttachedMeterPointsDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginGetInvalidAttachedMeterPoints);
            }
            if ((this.onEndGetInvalidAttachedMeterPointsDelegate == null)) {
                this.onEndGetInvalidAttachedMeterPointsDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndGetInvalidAttachedMeterPoints);
            }
            if ((this.onGetInvalidAttachedMeterPointsCompletedDelegate == null)) {
                this.onGetInvalidAttachedMeterPointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInvalidAttachedMeterPointsCompleted);
            }
            // Passes null instead of an argument array because the operation takes no parameters,
            // which matches OnBeginGetInvalidAttachedMeterPoints never reading inValues.
            base.InvokeAsync(this.onBeginGetInvalidAttachedMeterPointsDelegate, null, this.onEndGetInvalidAttachedMeterPointsDelegate, this.onGetInvalidAttachedMeterPointsCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Open runs through the same InvokeAsync pipeline as service operations, so it reports
            // through OpenCompleted instead of blocking. The cast reaches ClientBase's explicit
            // ICommunicationObject.BeginOpen.
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            // Opening yields no result, so null is returned. A failure to open is thrown by
            // EndOpen and arrives as Error on OpenCompleted.
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState are forwarded, because OnEndOpen never
                // produces a result array.
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <summary>
        /// Opens the communication object ahead of the first operation call; success or failure is
        /// reported only through OpenCompleted.
        /// </summary>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            // Open takes no arguments, so null is passed for the array, and OnBeginOpen ignores
            // inValues.
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast reaches ClientBase's explicit ICommunicationObject.BeginClose, so closing
            // uses the same Begin/End/Completed sequence as every other call in this file.
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            // Close produces no result; any exception from EndClose becomes Error on
            // CloseCompleted.
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointService>.InvokeAsyncCompletedEventArgs)(state));
                // Handlers tell concurrent close requests apart, if needed, by the UserState
                // forwarded here.
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <summary>
        /// Uses its own cached delegate trio like every operation; the parameterless CloseAsync
        /// calls this with a null userState.
        /// </summary>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<MeterPointService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<MeterPointService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        /// <summary>
        /// ClientBase calls this override when it needs a channel, and base.Channel in the explicit
        /// interface methods above is the object returned here. Passing this client ties the new
        /// channel to this client's communication stack.
        /// </summary>
        protected override Common.Services.Silverlight.OspreyLightServiceReference.MeterPointService CreateChannel() {
            return new MeterPointServiceClientChannel(this);
        }
        
        private partial class MeterPointServiceClientChannel : System.ServiceModel.ClientBase<MeterPointService>.ChannelBase<MeterPointService>, MeterPointService {
            
            /// <summary>
            /// Hands the owning client to ChannelBase, which sends every BeginInvoke and EndInvoke
            /// below through that client's inner channel.
            /// </summary>
            public MeterPointServiceClientChannel(System.ServiceModel.ClientBase<MeterPointService> client) : 
                    base(client) {
            }
            
            /// <summary>
            /// Each Begin method in this class builds an object array with one element per contract
            /// parameter, in declaration order, and passes it with the operation name to
            /// ChannelBase.BeginInvoke. GetMeterPoints has no parameters, so the array is empty
            /// rather than null.
            /// </summary>
            public System.IAsyncResult BeginGetMeterPoints(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetMeterPoints", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// EndInvoke's array receives out and ref parameters. The operations here declare none,
            /// so every End method passes an empty array; the return value comes back as object and
            /// is cast to the declared list type.
            /// </summary>
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> EndGetMeterPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint>)(base.EndInvoke("GetMeterPoints", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The array is sized exactly to the parameter count, here two, with source in element
            /// 0 and meterPointId boxed into element 1.
            /// </summary>
            public System.IAsyncResult BeginListSegments(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = source;
                _args[1] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("ListSegments", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// The operation name must be the same string used in BeginListSegments so EndInvoke
            /// completes the matching operation.
            /// </summary>
            public System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment> EndListSegments(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment>)(base.EndInvoke("ListSegments", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Same layout as ListSegments: source at index 0, meterPointId boxed at index 1.
            /// </summary>
            public System.IAsyncResult BeginGetDataDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = source;
                _args[1] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("GetDataDateRange", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.DateRange EndGetDataDateRange(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The object returned by EndInvoke is cast to DateRange; the cast throws if the
                // reply holds a different type.
                Osprey.Common.DataContracts.DateRange _result = ((Osprey.Common.DataContracts.DateRange)(base.EndInvoke("GetDataDateRange", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// No parameters, so an empty array is sent with the operation name.
            /// </summary>
            public System.IAsyncResult BeginGetMeterPointTopologies(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetMeterPointTopologies", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPointTopology> EndGetMeterPointTopologies(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPointTopology> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPointTopology>)(base.EndInvoke("GetMeterPointTopologies", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// Both parameters are ints. Swapping meterPointId1 and meterPointId2 here would
            /// compile and send each value under the other's name, so element order must follow the
            /// contract signature.
            /// </summary>
            public System.IAsyncResult BeginMergeMeterPointData(int meterPointId1, int meterPointId2, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterPointId1;
                _args[1] = meterPointId2;
                System.IAsyncResult _result = base.BeginInvoke("MergeMeterPointData", _args, callback, asyncState);
                return _result;
            }
            
            public void EndMergeMeterPointData(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The operation returns nothing, so EndInvoke's result is discarded; only an
                // exception from it, if any, reaches the caller.
                base.EndInvoke("MergeMeterPointData", _args, result);
            }
            
            /// <summary>
            /// source goes in element 0 and meterPointId in element 1, the same layout as
            /// DeleteDataForSingleMeterPoint.
            /// </summary>
            public System.IAsyncResult BeginDeleteEverythingForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = source;
                _args[1] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteEverythingForSingleMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteEverythingForSingleMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteEverythingForSingleMeterPoint", _args, result);
            }
            
            /// <summary>
            /// A single-parameter operation still needs an array, sized one, with meterId boxed in
            /// element 0.
            /// </summary>
            public System.IAsyncResult BeginDeleteDataForAllMeterPoints(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteDataForAllMeterPoints", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteDataForAllMeterPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteDataForAllMeterPoints", _args, result);
            }
            
            /// <summary>
            /// Same two-element layout as the other source and meterPointId operations.
            /// </summary>
            public System.IAsyncResult BeginDeleteDataForSingleMeterPoint(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = source;
                _args[1] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteDataForSingleMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteDataForSingleMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteDataForSingleMeterPoint", _args, result);
            }
            
            /// <summary>
            /// periodStart and periodEnd fill elements 0 and 1 in that order; nothing here checks
            /// that the start precedes the end.
            /// </summary>
            public System.IAsyncResult BeginDeleteDataForAllMeterPointsForDateRange(System.DateTime periodStart, System.DateTime periodEnd, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = periodStart;
                _args[1] = periodEnd;
                System.IAsyncResult _result = base.BeginInvoke("DeleteDataForAllMeterPointsForDateRange", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteDataForAllMeterPointsForDateRange(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteDataForAllMeterPointsForDateRange", _args, result);
            }
            
            /// <summary>
            /// meterId is the only argument, boxed in element 0.
            /// </summary>
            public System.IAsyncResult BeginDeleteEverythingForAllMeterPointsOnInstrument(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteEverythingForAllMeterPointsOnInstrument", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteEverythingForAllMeterPointsOnInstrument(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteEverythingForAllMeterPointsOnInstrument", _args, result);
            }
            
            /// <summary>
            /// Four mixed-type arguments fill elements 0 to 3: source, meterPointId, periodStart
            /// and periodEnd. The two DateTime values must keep this order.
            /// </summary>
            public System.IAsyncResult BeginDeleteDataForSingleMeterPointForDateRange(Osprey.Common.DataContracts.DataSource source, int meterPointId, System.DateTime periodStart, System.DateTime periodEnd, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = source;
                _args[1] = meterPointId;
                _args[2] = periodStart;
                _args[3] = periodEnd;
                System.IAsyncResult _result = base.BeginInvoke("DeleteDataForSingleMeterPointForDateRange", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteDataForSingleMeterPointForDateRange(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteDataForSingleMeterPointForDateRange", _args, result);
            }
            
            /// <summary>
            /// The Meter object goes in element 0 and overrideValidTime is boxed as bool in element
            /// 1.
            /// </summary>
            public System.IAsyncResult BeginSetInstrumentTime(Osprey.Common.DataContracts.Meter meter, bool overrideValidTime, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meter;
                _args[1] = overrideValidTime;
                System.IAsyncResult _result = base.BeginInvoke("SetInstrumentTime", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetInstrumentTime(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetInstrumentTime", _args, result);
            }
            
            /// <summary>
            /// Four contract parameters fill elements 0 to 3 in declaration order. callback and
            /// asyncState stay out of the array because they belong to the asynchronous call, not
            /// the message.
            /// </summary>
            public System.IAsyncResult BeginExportMeterPointDataToTxt(string filename, int meterPointId, bool isXml, string clientId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = filename;
                _args[1] = meterPointId;
                _args[2] = isXml;
                _args[3] = clientId;
                System.IAsyncResult _result = base.BeginInvoke("ExportMeterPointDataToTxt", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportMeterPointDataToTxt(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportMeterPointDataToTxt", _args, result);
            }
            
            /// <summary>
            /// Six parameters give a six-element array; only position matters to BeginInvoke, so
            /// meterPointID's spelling has no effect on how it is matched.
            /// </summary>
            public System.IAsyncResult BeginExportMeterPointDataByRangeToTxt(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool isXml, string clientId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = filename;
                _args[1] = meterPointID;
                _args[2] = periodStartUtc;
                _args[3] = periodEndUtc;
                _args[4] = isXml;
                _args[5] = clientId;
                System.IAsyncResult _result = base.BeginInvoke("ExportMeterPointDataByRangeToTxt", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportMeterPointDataByRangeToTxt(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportMeterPointDataByRangeToTxt", _args, result);
            }
            
            /// <summary>
            /// Three elements: filename, meterPointId and clientId, with clientId last.
            /// </summary>
            public System.IAsyncResult BeginExportMeterPointDataToPQDif(string filename, int meterPointId, string clientId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = filename;
                _args[1] = meterPointId;
                _args[2] = clientId;
                System.IAsyncResult _result = base.BeginInvoke("ExportMeterPointDataToPQDif", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportMeterPointDataToPQDif(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportMeterPointDataToPQDif", _args, result);
            }
            
            /// <summary>
            /// Same layout as the text range export without isXml: five elements, clientId last in
            /// element 4.
            /// </summary>
            public System.IAsyncResult BeginExportMeterPointDataByRangeToPQDif(string filename, int meterPointID, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = filename;
                _args[1] = meterPointID;
                _args[2] = periodStartUtc;
                _args[3] = periodEndUtc;
                _args[4] = clientId;
                System.IAsyncResult _result = base.BeginInvoke("ExportMeterPointDataByRangeToPQDif", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportMeterPointDataByRangeToPQDif(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportMeterPointDataByRangeToPQDif", _args, result);
            }
            
            /// <summary>
            /// Here clientId sits in element 1, before exportMeterKeys, unlike the per-meter-point
            /// exports where it follows meterPointId.
            /// </summary>
            public System.IAsyncResult BeginExportAllDataToDbTransfer(string filename, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = filename;
                _args[1] = clientId;
                _args[2] = exportMeterKeys;
                System.IAsyncResult _result = base.BeginInvoke("ExportAllDataToDbTransfer", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportAllDataToDbTransfer(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportAllDataToDbTransfer", _args, result);
            }
            
            /// <summary>
            /// filename, meterPointId, clientId and exportMeterKeys fill elements 0 to 3.
            /// </summary>
            public System.IAsyncResult BeginExportMeterPointDataToDbTransfer(string filename, int meterPointId, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = filename;
                _args[1] = meterPointId;
                _args[2] = clientId;
                _args[3] = exportMeterKeys;
                System.IAsyncResult _result = base.BeginInvoke("ExportMeterPointDataToDbTransfer", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportMeterPointDataToDbTransfer(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportMeterPointDataToDbTransfer", _args, result);
            }
            
            /// <summary>
            /// The two DateTime values occupy elements 2 and 3, followed by clientId in element 4
            /// and exportMeterKeys in element 5.
            /// </summary>
            public System.IAsyncResult BeginExportMeterPointRangeDataToDbTransfer(string filename, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string clientId, bool exportMeterKeys, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = filename;
                _args[1] = meterPointId;
                _args[2] = periodStartUtc;
                _args[3] = periodEndUtc;
                _args[4] = clientId;
                _args[5] = exportMeterKeys;
                System.IAsyncResult _result = base.BeginInvoke("ExportMeterPointRangeDataToDbTransfer", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExportMeterPointRangeDataToDbTransfer(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExportMeterPointRangeDataToDbTransfer", _args, result);
            }
            
            /// <summary>
            /// filename and clientId are the only arguments, in elements 0 and 1.
            /// </summary>
            public System.IAsyncResult BeginImportMeterPointDataFromDbTransfer(string filename, string clientId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = filename;
                _args[1] = clientId;
                System.IAsyncResult _result = base.BeginInvoke("ImportMeterPointDataFromDbTransfer", _args, callback, asyncState);
                return _result;
            }
            
            public void EndImportMeterPointDataFromDbTransfer(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ImportMeterPointDataFromDbTransfer", _args, result);
            }
            
            /// <summary>
            /// The ServerGatewayTypes enum value is boxed into element 0.
            /// </summary>
            public System.IAsyncResult BeginDiscoverMeters(Constants.ServerGatewayTypes serverType, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = serverType;
                System.IAsyncResult _result = base.BeginInvoke("DiscoverMeters", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDiscoverMeters(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DiscoverMeters", _args, result);
            }
            
            /// <summary>
            /// The Meter object comes first and the enum value second, matching the contract order.
            /// </summary>
            public System.IAsyncResult BeginConnect(Osprey.Common.DataContracts.Meter meter, Constants.ServerGatewayTypes serverType, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meter;
                _args[1] = serverType;
                System.IAsyncResult _result = base.BeginInvoke("Connect", _args, callback, asyncState);
                return _result;
            }
            
            public void EndConnect(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("Connect", _args, result);
            }
            
            /// <summary>
            /// autoOnly is boxed as bool in element 0.
            /// </summary>
            public System.IAsyncResult BeginConnectAll(bool autoOnly, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = autoOnly;
                System.IAsyncResult _result = base.BeginInvoke("ConnectAll", _args, callback, asyncState);
                return _result;
            }
            
            public void EndConnectAll(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ConnectAll", _args, result);
            }
            
            /// <summary>
            /// iPAddress, disconnectExisting, serverType and port fill elements 0 to 3; port is
            /// boxed as int and serverType as the enum.
            /// </summary>
            public System.IAsyncResult BeginSendAvailability(string iPAddress, bool disconnectExisting, Constants.ServerGatewayTypes serverType, int port, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = iPAddress;
                _args[1] = disconnectExisting;
                _args[2] = serverType;
                _args[3] = port;
                System.IAsyncResult _result = base.BeginInvoke("SendAvailability", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSendAvailability(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SendAvailability", _args, result);
            }
            
            /// <summary>
            /// The Meter object is the single argument, in element 0.
            /// </summary>
            public System.IAsyncResult BeginDisconnect(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meter;
                System.IAsyncResult _result = base.BeginInvoke("Disconnect", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDisconnect(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("Disconnect", _args, result);
            }
            
            /// <summary>
            /// The four contract parameters go in order, with meterIndex boxed last; callback and
            /// state are not included.
            /// </summary>
            public System.IAsyncResult BeginCreateMeterPoint(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, int meterIndex, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = meter;
                _args[1] = meterPoint;
                _args[2] = meteringConfig;
                _args[3] = meterIndex;
                System.IAsyncResult _result = base.BeginInvoke("CreateMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            public int EndCreateMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The reply object is unboxed to int, so a reply of another type throws
                // InvalidCastException here, and that surfaces as the End call's exception.
                int _result = ((int)(base.EndInvoke("CreateMeterPoint", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// The whole list of MeterMonitor objects occupies a single element, index 3, rather
            /// than being spread into the array.
            /// </summary>
            public System.IAsyncResult BeginUpdateMeterPointConfig(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = meter;
                _args[1] = meterPoint;
                _args[2] = meteringConfig;
                _args[3] = meterMonitors;
                System.IAsyncResult _result = base.BeginInvoke("UpdateMeterPointConfig", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateMeterPointConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateMeterPointConfig", _args, result);
            }
            
            /// <summary>
            /// meterPointName and instrumentSerialNumber are both strings in elements 0 and 1, so
            /// swapping them would compile and still send; meterIndex is boxed in element 2.
            /// </summary>
            public System.IAsyncResult BeginAttachMeterPoint(string meterPointName, string instrumentSerialNumber, int meterIndex, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterPointName;
                _args[1] = instrumentSerialNumber;
                _args[2] = meterIndex;
                System.IAsyncResult _result = base.BeginInvoke("AttachMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            /// <summary>
            /// Completes AttachMeterPoint; any error from the service is rethrown here, as with
            /// every other End method in this channel.
            /// </summary>
            public void EndAttachMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("AttachMeterPoint", _args, result);
            }
        }
    }
}
