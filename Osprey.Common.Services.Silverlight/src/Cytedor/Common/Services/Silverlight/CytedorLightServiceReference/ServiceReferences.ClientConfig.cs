namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MeterPointEventServiceClient : System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService {
        private BeginOperationDelegate onBeginListEventsDelegate;
        private EndOperationDelegate onEndListEventsDelegate;
        private System.Threading.SendOrPostCallback onListEventsCompletedDelegate;
        private BeginOperationDelegate onBeginCreateSixthCycleSparkLineDelegate;
        private EndOperationDelegate onEndCreateSixthCycleSparkLineDelegate;
        private System.Threading.SendOrPostCallback onCreateSixthCycleSparkLineCompletedDelegate;
        private BeginOperationDelegate onBeginListClassificationStandardsDelegate;
        private EndOperationDelegate onEndListClassificationStandardsDelegate;
        private System.Threading.SendOrPostCallback onListClassificationStandardsCompletedDelegate;
        private BeginOperationDelegate onBeginListSixthCycleDataDelegate;
        private EndOperationDelegate onEndListSixthCycleDataDelegate;
        private System.Threading.SendOrPostCallback onListSixthCycleDataCompletedDelegate;
        private BeginOperationDelegate onBeginListWaveformsDelegate;
        private EndOperationDelegate onEndListWaveformsDelegate;
        private System.Threading.SendOrPostCallback onListWaveformsCompletedDelegate;
        private BeginOperationDelegate onBeginOpenDelegate;
        private EndOperationDelegate onEndOpenDelegate;
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        private BeginOperationDelegate onBeginCloseDelegate;
        private EndOperationDelegate onEndCloseDelegate;
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public MeterPointEventServiceClient() {
        }
        
        public MeterPointEventServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MeterPointEventServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeterPointEventServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeterPointEventServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<ListEventsCompletedEventArgs> ListEventsCompleted;
        
        public event System.EventHandler<CreateSixthCycleSparkLineCompletedEventArgs> CreateSixthCycleSparkLineCompleted;
        
        public event System.EventHandler<ListClassificationStandardsCompletedEventArgs> ListClassificationStandardsCompleted;
        
        public event System.EventHandler<ListSixthCycleDataCompletedEventArgs> ListSixthCycleDataCompleted;
        
        public event System.EventHandler<ListWaveformsCompletedEventArgs> ListWaveformsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.BeginListEvents(Osprey.Common.DataContracts.ClassificationStandardType standard, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool searchFromLastEvent, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListEvents(standard, meterPointId, periodStartUtc, periodEndUtc, searchFromLastEvent, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.ClassifiedEvent> Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.EndListEvents(System.IAsyncResult result) {
            return base.Channel.EndListEvents(result);
        }
        
        private System.IAsyncResult OnBeginListEvents(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.ClassificationStandardType standard = ((Osprey.Common.DataContracts.ClassificationStandardType)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[2]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[3]));
            bool searchFromLastEvent = ((bool)(inValues[4]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).BeginListEvents(standard, meterPointId, periodStartUtc, periodEndUtc, searchFromLastEvent, callback, asyncState);
        }
        
        private object[] OnEndListEvents(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.ClassifiedEvent> retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).EndListEvents(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListEventsCompleted(object state) {
            if ((this.ListEventsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ListEventsCompleted(this, new ListEventsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListEventsAsync(Osprey.Common.DataContracts.ClassificationStandardType standard, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool searchFromLastEvent) {
            this.ListEventsAsync(standard, meterPointId, periodStartUtc, periodEndUtc, searchFromLastEvent, null);
        }
        
        public void ListEventsAsync(Osprey.Common.DataContracts.ClassificationStandardType standard, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool searchFromLastEvent, object userState) {
            if ((this.onBeginListEventsDelegate == null)) {
                this.onBeginListEventsDelegate = new BeginOperationDelegate(this.OnBeginListEvents);
            }
            if ((this.onEndListEventsDelegate == null)) {
                this.onEndListEventsDelegate = new EndOperationDelegate(this.OnEndListEvents);
            }
            if ((this.onListEventsCompletedDelegate == null)) {
                this.onListEventsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListEventsCompleted);
            }
            base.InvokeAsync(this.onBeginListEventsDelegate, new object[] {
                        standard,
                        meterPointId,
                        periodStartUtc,
                        periodEndUtc,
                        searchFromLastEvent}, this.onEndListEventsDelegate, this.onListEventsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.BeginCreateSixthCycleSparkLine(Osprey.Common.DataContracts.ClassificationStandardType classificationStandardType, Osprey.Common.DataContracts.ClassifiedEvent cevent, Osprey.Common.DataContracts.SixthCycleSparkLineCategory category, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateSixthCycleSparkLine(classificationStandardType, cevent, category, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        byte[] Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.EndCreateSixthCycleSparkLine(System.IAsyncResult result) {
            return base.Channel.EndCreateSixthCycleSparkLine(result);
        }
        
        private System.IAsyncResult OnBeginCreateSixthCycleSparkLine(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.ClassificationStandardType classificationStandardType = ((Osprey.Common.DataContracts.ClassificationStandardType)(inValues[0]));
            Osprey.Common.DataContracts.ClassifiedEvent cevent = ((Osprey.Common.DataContracts.ClassifiedEvent)(inValues[1]));
            Osprey.Common.DataContracts.SixthCycleSparkLineCategory category = ((Osprey.Common.DataContracts.SixthCycleSparkLineCategory)(inValues[2]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).BeginCreateSixthCycleSparkLine(classificationStandardType, cevent, category, callback, asyncState);
        }
        
        private object[] OnEndCreateSixthCycleSparkLine(System.IAsyncResult result) {
            byte[] retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).EndCreateSixthCycleSparkLine(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateSixthCycleSparkLineCompleted(object state) {
            if ((this.CreateSixthCycleSparkLineCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateSixthCycleSparkLineCompleted(this, new CreateSixthCycleSparkLineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateSixthCycleSparkLineAsync(Osprey.Common.DataContracts.ClassificationStandardType classificationStandardType, Osprey.Common.DataContracts.ClassifiedEvent cevent, Osprey.Common.DataContracts.SixthCycleSparkLineCategory category) {
            this.CreateSixthCycleSparkLineAsync(classificationStandardType, cevent, category, null);
        }
        
        public void CreateSixthCycleSparkLineAsync(Osprey.Common.DataContracts.ClassificationStandardType classificationStandardType, Osprey.Common.DataContracts.ClassifiedEvent cevent, Osprey.Common.DataContracts.SixthCycleSparkLineCategory category, object userState) {
            if ((this.onBeginCreateSixthCycleSparkLineDelegate == null)) {
                this.onBeginCreateSixthCycleSparkLineDelegate = new BeginOperationDelegate(this.OnBeginCreateSixthCycleSparkLine);
            }
            if ((this.onEndCreateSixthCycleSparkLineDelegate == null)) {
                this.onEndCreateSixthCycleSparkLineDelegate = new EndOperationDelegate(this.OnEndCreateSixthCycleSparkLine);
            }
            if ((this.onCreateSixthCycleSparkLineCompletedDelegate == null)) {
                this.onCreateSixthCycleSparkLineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateSixthCycleSparkLineCompleted);
            }
            base.InvokeAsync(this.onBeginCreateSixthCycleSparkLineDelegate, new object[] {
                        classificationStandardType,
                        cevent,
                        category}, this.onEndCreateSixthCycleSparkLineDelegate, this.onCreateSixthCycleSparkLineCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.BeginListClassificationStandards(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListClassificationStandards(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.ClassificationStandard> Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.EndListClassificationStandards(System.IAsyncResult result) {
            return base.Channel.EndListClassificationStandards(result);
        }
        
        private System.IAsyncResult OnBeginListClassificationStandards(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).BeginListClassificationStandards(callback, asyncState);
        }
        
        private object[] OnEndListClassificationStandards(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.ClassificationStandard> retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).EndListClassificationStandards(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListClassificationStandardsCompleted(object state) {
            if ((this.ListClassificationStandardsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ListClassificationStandardsCompleted(this, new ListClassificationStandardsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListClassificationStandardsAsync() {
            this.ListClassificationStandardsAsync(null);
        }
        
        public void ListClassificationStandardsAsync(object userState) {
            if ((this.onBeginListClassificationStandardsDelegate == null)) {
                this.onBeginListClassificationStandardsDelegate = new BeginOperationDelegate(this.OnBeginListClassificationStandards);
            }
            if ((this.onEndListClassificationStandardsDelegate == null)) {
                this.onEndListClassificationStandardsDelegate = new EndOperationDelegate(this.OnEndListClassificationStandards);
            }
            if ((this.onListClassificationStandardsCompletedDelegate == null)) {
                this.onListClassificationStandardsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListClassificationStandardsCompleted);
            }
            base.InvokeAsync(this.onBeginListClassificationStandardsDelegate, null, this.onEndListClassificationStandardsDelegate, this.onListClassificationStandardsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.BeginListSixthCycleData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListSixthCycleData(meterPointId, periodStartUtc, periodEndUtc, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.SixthCycleDataPoint> Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.EndListSixthCycleData(System.IAsyncResult result) {
            return base.Channel.EndListSixthCycleData(result);
        }
        
        private System.IAsyncResult OnBeginListSixthCycleData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[1]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[2]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).BeginListSixthCycleData(meterPointId, periodStartUtc, periodEndUtc, callback, asyncState);
        }
        
        private object[] OnEndListSixthCycleData(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.SixthCycleDataPoint> retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).EndListSixthCycleData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListSixthCycleDataCompleted(object state) {
            if ((this.ListSixthCycleDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ListSixthCycleDataCompleted(this, new ListSixthCycleDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListSixthCycleDataAsync(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc) {
            this.ListSixthCycleDataAsync(meterPointId, periodStartUtc, periodEndUtc, null);
        }
        
        public void ListSixthCycleDataAsync(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, object userState) {
            if ((this.onBeginListSixthCycleDataDelegate == null)) {
                this.onBeginListSixthCycleDataDelegate = new BeginOperationDelegate(this.OnBeginListSixthCycleData);
            }
            if ((this.onEndListSixthCycleDataDelegate == null)) {
                this.onEndListSixthCycleDataDelegate = new EndOperationDelegate(this.OnEndListSixthCycleData);
            }
            if ((this.onListSixthCycleDataCompletedDelegate == null)) {
                this.onListSixthCycleDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListSixthCycleDataCompleted);
            }
            base.InvokeAsync(this.onBeginListSixthCycleDataDelegate, new object[] {
                        meterPointId,
                        periodStartUtc,
                        periodEndUtc}, this.onEndListSixthCycleDataDelegate, this.onListSixthCycleDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.BeginListWaveforms(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListWaveforms(meterPointId, periodStartUtc, periodEndUtc, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.Waveform> Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService.EndListWaveforms(System.IAsyncResult result) {
            return base.Channel.EndListWaveforms(result);
        }
        
        private System.IAsyncResult OnBeginListWaveforms(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[1]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[2]));
            return ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).BeginListWaveforms(meterPointId, periodStartUtc, periodEndUtc, callback, asyncState);
        }
        
        private object[] OnEndListWaveforms(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.Waveform> retVal = ((Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService)(this)).EndListWaveforms(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListWaveformsCompleted(object state) {
            if ((this.ListWaveformsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ListWaveformsCompleted(this, new ListWaveformsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListWaveformsAsync(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc) {
            this.ListWaveformsAsync(meterPointId, periodStartUtc, periodEndUtc, null);
        }
        
        public void ListWaveformsAsync(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, object userState) {
            if ((this.onBeginListWaveformsDelegate == null)) {
                this.onBeginListWaveformsDelegate = new BeginOperationDelegate(this.OnBeginListWaveforms);
            }
            if ((this.onEndListWaveformsDelegate == null)) {
                this.onEndListWaveformsDelegate = new EndOperationDelegate(this.OnEndListWaveforms);
            }
            if ((this.onListWaveformsCompletedDelegate == null)) {
                this.onListWaveformsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListWaveformsCompleted);
            }
            base.InvokeAsync(this.onBeginListWaveformsDelegate, new object[] {
                        meterPointId,
                        periodStartUtc,
                        periodEndUtc}, this.onEndListWaveformsDelegate, this.onListWaveformsCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService CreateChannel() {
            return new MeterPointEventServiceClientChannel(this);
        }
        
        private class MeterPointEventServiceClientChannel : ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService>.ChannelBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService>, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService {
            public MeterPointEventServiceClientChannel(System.ServiceModel.ClientBase<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.MeterPointEventService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginListEvents(Osprey.Common.DataContracts.ClassificationStandardType standard, int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, bool searchFromLastEvent, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[5];
                _args[0] = standard;
                _args[1] = meterPointId;
                _args[2] = periodStartUtc;
                _args[3] = periodEndUtc;
                _args[4] = searchFromLastEvent;
                System.IAsyncResult _result = base.BeginInvoke("ListEvents", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.Generic.List<Osprey.Common.DataContracts.ClassifiedEvent> EndListEvents(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.ClassifiedEvent> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.ClassifiedEvent>)(base.EndInvoke("ListEvents", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginCreateSixthCycleSparkLine(Osprey.Common.DataContracts.ClassificationStandardType classificationStandardType, Osprey.Common.DataContracts.ClassifiedEvent cevent, Osprey.Common.DataContracts.SixthCycleSparkLineCategory category, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = classificationStandardType;
                _args[1] = cevent;
                _args[2] = category;
                System.IAsyncResult _result = base.BeginInvoke("CreateSixthCycleSparkLine", _args, callback, asyncState);
                return _result;
            }

            public byte[] EndCreateSixthCycleSparkLine(System.IAsyncResult result) {
                object[] _args = new object[0];
                byte[] _result = ((byte[])(base.EndInvoke("CreateSixthCycleSparkLine", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginListClassificationStandards(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("ListClassificationStandards", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.Generic.List<Osprey.Common.DataContracts.ClassificationStandard> EndListClassificationStandards(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.ClassificationStandard> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.ClassificationStandard>)(base.EndInvoke("ListClassificationStandards", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginListSixthCycleData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterPointId;
                _args[1] = periodStartUtc;
                _args[2] = periodEndUtc;
                System.IAsyncResult _result = base.BeginInvoke("ListSixthCycleData", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.Generic.List<Osprey.Common.DataContracts.SixthCycleDataPoint> EndListSixthCycleData(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.SixthCycleDataPoint> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.SixthCycleDataPoint>)(base.EndInvoke("ListSixthCycleData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginListWaveforms(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterPointId;
                _args[1] = periodStartUtc;
                _args[2] = periodEndUtc;
                System.IAsyncResult _result = base.BeginInvoke("ListWaveforms", _args, callback, asyncState);
                return _result;
            }

            public System.Collections.Generic.List<Osprey.Common.DataContracts.Waveform> EndListWaveforms(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.Waveform> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.Waveform>)(base.EndInvoke("ListWaveforms", _args, result)));
                return _result;
            }
        }
    }
}
