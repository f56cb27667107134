namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MeterPointTrendsServiceClient : System.ServiceModel.ClientBase<MeterPointTrendsService>, MeterPointTrendsService {
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginListTenMinuteTrendDataDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndListTenMinuteTrendDataDelegate;
        
        private System.Threading.SendOrPostCallback onListTenMinuteTrendDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginGetTrendDataAvailableSpansDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndGetTrendDataAvailableSpansDelegate;
        
        private System.Threading.SendOrPostCallback onGetTrendDataAvailableSpansCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginGetGraphDataDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndGetGraphDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetGraphDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginGetGraphDataBytesDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndGetGraphDataBytesDelegate;
        
        private System.Threading.SendOrPostCallback onGetGraphDataBytesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginSetGraphImageOnClipboardDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndSetGraphImageOnClipboardDelegate;
        
        private System.Threading.SendOrPostCallback onSetGraphImageOnClipboardCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginGetDataRangeDescDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndGetDataRangeDescDelegate;
        
        private System.Threading.SendOrPostCallback onGetDataRangeDescCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginGetMaxAvailableGraphDateDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndGetMaxAvailableGraphDateDelegate;
        
        private System.Threading.SendOrPostCallback onGetMaxAvailableGraphDateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public MeterPointTrendsServiceClient() {
        }
        
        public MeterPointTrendsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MeterPointTrendsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeterPointTrendsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MeterPointTrendsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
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
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieC" +
                            "ontainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<ListTenMinuteTrendDataCompletedEventArgs> ListTenMinuteTrendDataCompleted;
        
        public event System.EventHandler<GetTrendDataAvailableSpansCompletedEventArgs> GetTrendDataAvailableSpansCompleted;
        
        public event System.EventHandler<GetGraphDataCompletedEventArgs> GetGraphDataCompleted;
        
        public event System.EventHandler<GetGraphDataBytesCompletedEventArgs> GetGraphDataBytesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetGraphImageOnClipboardCompleted;
        
        public event System.EventHandler<GetDataRangeDescCompletedEventArgs> GetDataRangeDescCompleted;
        
        public event System.EventHandler<GetMaxAvailableGraphDateCompletedEventArgs> GetMaxAvailableGraphDateCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointTrendsService.BeginListTenMinuteTrendData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.Collections.Generic.List<string> paramNames, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListTenMinuteTrendData(meterPointId, periodStartUtc, periodEndUtc, paramNames, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataSample> MeterPointTrendsService.EndListTenMinuteTrendData(System.IAsyncResult result) {
            return base.Channel.EndListTenMinuteTrendData(result);
        }
        
        private System.IAsyncResult OnBeginListTenMinuteTrendData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[1]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[2]));
            System.Collections.Generic.List<string> paramNames = ((System.Collections.Generic.List<string>)(inValues[3]));
            return ((MeterPointTrendsService)(this)).BeginListTenMinuteTrendData(meterPointId, periodStartUtc, periodEndUtc, paramNames, callback, asyncState);
        }
        
        private object[] OnEndListTenMinuteTrendData(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataSample> retVal = ((MeterPointTrendsService)(this)).EndListTenMinuteTrendData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListTenMinuteTrendDataCompleted(object state) {
            if ((this.ListTenMinuteTrendDataCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListTenMinuteTrendDataCompleted(this, new ListTenMinuteTrendDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListTenMinuteTrendDataAsync(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.Collections.Generic.List<string> paramNames) {
            this.ListTenMinuteTrendDataAsync(meterPointId, periodStartUtc, periodEndUtc, paramNames, null);
        }
        
        public void ListTenMinuteTrendDataAsync(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.Collections.Generic.List<string> paramNames, object userState) {
            if ((this.onBeginListTenMinuteTrendDataDelegate == null)) {
                this.onBeginListTenMinuteTrendDataDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginListTenMinuteTrendData);
            }
            if ((this.onEndListTenMinuteTrendDataDelegate == null)) {
                this.onEndListTenMinuteTrendDataDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndListTenMinuteTrendData);
            }
            if ((this.onListTenMinuteTrendDataCompletedDelegate == null)) {
                this.onListTenMinuteTrendDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListTenMinuteTrendDataCompleted);
            }
            base.InvokeAsync(this.onBeginListTenMinuteTrendDataDelegate, new object[] {
                        meterPointId,
                        periodStartUtc,
                        periodEndUtc,
                        paramNames}, this.onEndListTenMinuteTrendDataDelegate, this.onListTenMinuteTrendDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointTrendsService.BeginGetTrendDataAvailableSpans(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrendDataAvailableSpans(meterPointId, dateFrom, dateTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataAvailableSpan> MeterPointTrendsService.EndGetTrendDataAvailableSpans(System.IAsyncResult result) {
            return base.Channel.EndGetTrendDataAvailableSpans(result);
        }
        
        private System.IAsyncResult OnBeginGetTrendDataAvailableSpans(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            System.DateTime dateFrom = ((System.DateTime)(inValues[1]));
            System.DateTime dateTo = ((System.DateTime)(inValues[2]));
            return ((MeterPointTrendsService)(this)).BeginGetTrendDataAvailableSpans(meterPointId, dateFrom, dateTo, callback, asyncState);
        }
        
        private object[] OnEndGetTrendDataAvailableSpans(System.IAsyncResult result) {
            System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataAvailableSpan> retVal = ((MeterPointTrendsService)(this)).EndGetTrendDataAvailableSpans(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTrendDataAvailableSpansCompleted(object state) {
            if ((this.GetTrendDataAvailableSpansCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetTrendDataAvailableSpansCompleted(this, new GetTrendDataAvailableSpansCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTrendDataAvailableSpansAsync(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo) {
            this.GetTrendDataAvailableSpansAsync(meterPointId, dateFrom, dateTo, null);
        }
        
        public void GetTrendDataAvailableSpansAsync(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, object userState) {
            if ((this.onBeginGetTrendDataAvailableSpansDelegate == null)) {
                this.onBeginGetTrendDataAvailableSpansDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginGetTrendDataAvailableSpans);
            }
            if ((this.onEndGetTrendDataAvailableSpansDelegate == null)) {
                this.onEndGetTrendDataAvailableSpansDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndGetTrendDataAvailableSpans);
            }
            if ((this.onGetTrendDataAvailableSpansCompletedDelegate == null)) {
                this.onGetTrendDataAvailableSpansCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTrendDataAvailableSpansCompleted);
            }
            base.InvokeAsync(this.onBeginGetTrendDataAvailableSpansDelegate, new object[] {
                        meterPointId,
                        dateFrom,
                        dateTo}, this.onEndGetTrendDataAvailableSpansDelegate, this.onGetTrendDataAvailableSpansCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointTrendsService.BeginGetGraphData(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGraphData(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.GraphData MeterPointTrendsService.EndGetGraphData(System.IAsyncResult result) {
            return base.Channel.EndGetGraphData(result);
        }
        
        private System.IAsyncResult OnBeginGetGraphData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            Osprey.Common.DataContracts.GraphNode leafNode = ((Osprey.Common.DataContracts.GraphNode)(inValues[2]));
            Osprey.Common.DataContracts.DateRange dateRange = ((Osprey.Common.DataContracts.DateRange)(inValues[3]));
            TrendPeriod trendPeriod = ((TrendPeriod)(inValues[4]));
            int period = ((int)(inValues[5]));
            decimal harmonicNumber = ((decimal)(inValues[6]));
            return ((MeterPointTrendsService)(this)).BeginGetGraphData(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, callback, asyncState);
        }
        
        private object[] OnEndGetGraphData(System.IAsyncResult result) {
            Osprey.Common.DataContracts.GraphData retVal = ((MeterPointTrendsService)(this)).EndGetGraphData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGraphDataCompleted(object state) {
            if ((this.GetGraphDataCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGraphDataCompleted(this, new GetGraphDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGraphDataAsync(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber) {
            this.GetGraphDataAsync(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, null);
        }
        
        public void GetGraphDataAsync(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber, object userState) {
            if ((this.onBeginGetGraphDataDelegate == null)) {
                this.onBeginGetGraphDataDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginGetGraphData);
            }
            if ((this.onEndGetGraphDataDelegate == null)) {
                this.onEndGetGraphDataDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndGetGraphData);
            }
            if ((this.onGetGraphDataCompletedDelegate == null)) {
                this.onGetGraphDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGraphDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetGraphDataDelegate, new object[] {
                        meterId,
                        meterPointId,
                        leafNode,
                        dateRange,
                        trendPeriod,
                        period,
                        harmonicNumber}, this.onEndGetGraphDataDelegate, this.onGetGraphDataCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointTrendsService.BeginGetGraphDataBytes(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGraphDataBytes(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        byte[] MeterPointTrendsService.EndGetGraphDataBytes(System.IAsyncResult result) {
            return base.Channel.EndGetGraphDataBytes(result);
        }
        
        private System.IAsyncResult OnBeginGetGraphDataBytes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            Osprey.Common.DataContracts.GraphNode leafNode = ((Osprey.Common.DataContracts.GraphNode)(inValues[2]));
            Osprey.Common.DataContracts.DateRange dateRange = ((Osprey.Common.DataContracts.DateRange)(inValues[3]));
            TrendPeriod trendPeriod = ((TrendPeriod)(inValues[4]));
            int period = ((int)(inValues[5]));
            decimal harmonicNumber = ((decimal)(inValues[6]));
            return ((MeterPointTrendsService)(this)).BeginGetGraphDataBytes(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, callback, asyncState);
        }
        
        private object[] OnEndGetGraphDataBytes(System.IAsyncResult result) {
            byte[] retVal = ((MeterPointTrendsService)(this)).EndGetGraphDataBytes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGraphDataBytesCompleted(object state) {
            if ((this.GetGraphDataBytesCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGraphDataBytesCompleted(this, new GetGraphDataBytesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGraphDataBytesAsync(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber) {
            this.GetGraphDataBytesAsync(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, null);
        }
        
        public void GetGraphDataBytesAsync(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber, object userState) {
            if ((this.onBeginGetGraphDataBytesDelegate == null)) {
                this.onBeginGetGraphDataBytesDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginGetGraphDataBytes);
            }
            if ((this.onEndGetGraphDataBytesDelegate == null)) {
                this.onEndGetGraphDataBytesDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndGetGraphDataBytes);
            }
            if ((this.onGetGraphDataBytesCompletedDelegate == null)) {
                this.onGetGraphDataBytesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGraphDataBytesCompleted);
            }
            base.InvokeAsync(this.onBeginGetGraphDataBytesDelegate, new object[] {
                        meterId,
                        meterPointId,
                        leafNode,
                        dateRange,
                        trendPeriod,
                        period,
                        harmonicNumber}, this.onEndGetGraphDataBytesDelegate, this.onGetGraphDataBytesCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointTrendsService.BeginSetGraphImageOnClipboard(byte[] image, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetGraphImageOnClipboard(image, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointTrendsService.EndSetGraphImageOnClipboard(System.IAsyncResult result) {
            base.Channel.EndSetGraphImageOnClipboard(result);
        }
        
        private System.IAsyncResult OnBeginSetGraphImageOnClipboard(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] image = ((byte[])(inValues[0]));
            return ((MeterPointTrendsService)(this)).BeginSetGraphImageOnClipboard(image, callback, asyncState);
        }
        
        private object[] OnEndSetGraphImageOnClipboard(System.IAsyncResult result) {
            ((MeterPointTrendsService)(this)).EndSetGraphImageOnClipboard(result);
            return null;
        }
        
        private void OnSetGraphImageOnClipboardCompleted(object state) {
            if ((this.SetGraphImageOnClipboardCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetGraphImageOnClipboardCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetGraphImageOnClipboardAsync(byte[] image) {
            this.SetGraphImageOnClipboardAsync(image, null);
        }
        
        public void SetGraphImageOnClipboardAsync(byte[] image, object userState) {
            if ((this.onBeginSetGraphImageOnClipboardDelegate == null)) {
                this.onBeginSetGraphImageOnClipboardDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginSetGraphImageOnClipboard);
            }
            if ((this.onEndSetGraphImageOnClipboardDelegate == null)) {
                this.onEndSetGraphImageOnClipboardDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndSetGraphImageOnClipboard);
            }
            if ((this.onSetGraphImageOnClipboardCompletedDelegate == null)) {
                this.onSetGraphImageOnClipboardCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetGraphImageOnClipboardCompleted);
            }
            base.InvokeAsync(this.onBeginSetGraphImageOnClipboardDelegate, new object[] {
                        image}, this.onEndSetGraphImageOnClipboardDelegate, this.onSetGraphImageOnClipboardCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointTrendsService.BeginGetDataRangeDesc(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataRangeDesc(dataStructureType, meterId, meterPointId, startTime, endTime, tableName, period, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.Generic.List<DataRangeDesc> MeterPointTrendsService.EndGetDataRangeDesc(System.IAsyncResult result) {
            return base.Channel.EndGetDataRangeDesc(result);
        }
        
        private System.IAsyncResult OnBeginGetDataRangeDesc(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType = ((Osprey.Common.DataContracts.MonitorDataStructureType)(inValues[0]));
            int meterId = ((int)(inValues[1]));
            int meterPointId = ((int)(inValues[2]));
            System.DateTime startTime = ((System.DateTime)(inValues[3]));
            System.DateTime endTime = ((System.DateTime)(inValues[4]));
            string tableName = ((string)(inValues[5]));
            int period = ((int)(inValues[6]));
            return ((MeterPointTrendsService)(this)).BeginGetDataRangeDesc(dataStructureType, meterId, meterPointId, startTime, endTime, tableName, period, callback, asyncState);
        }
        
        private object[] OnEndGetDataRangeDesc(System.IAsyncResult result) {
            System.Collections.Generic.List<DataRangeDesc> retVal = ((MeterPointTrendsService)(this)).EndGetDataRangeDesc(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDataRangeDescCompleted(object state) {
            if ((this.GetDataRangeDescCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDataRangeDescCompleted(this, new GetDataRangeDescCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDataRangeDescAsync(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period) {
            this.GetDataRangeDescAsync(dataStructureType, meterId, meterPointId, startTime, endTime, tableName, period, null);
        }
        
        public void GetDataRangeDescAsync(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period, object userState) {
            if ((this.onBeginGetDataRangeDescDelegate == null)) {
                this.onBeginGetDataRangeDescDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginGetDataRangeDesc);
            }
            if ((this.onEndGetDataRangeDescDelegate == null)) {
                this.onEndGetDataRangeDescDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndGetDataRangeDesc);
            }
            if ((this.onGetDataRangeDescCompletedDelegate == null)) {
                this.onGetDataRangeDescCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDataRangeDescCompleted);
            }
            base.InvokeAsync(this.onBeginGetDataRangeDescDelegate, new object[] {
                        dataStructureType,
                        meterId,
                        meterPointId,
                        startTime,
                        endTime,
                        tableName,
                        period}, this.onEndGetDataRangeDescDelegate, this.onGetDataRangeDescCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointTrendsService.BeginGetMaxAvailableGraphDate(System.Collections.Generic.List<string> tables, int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMaxAvailableGraphDate(tables, id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Nullable<System.DateTime> MeterPointTrendsService.EndGetMaxAvailableGraphDate(System.IAsyncResult result) {
            return base.Channel.EndGetMaxAvailableGraphDate(result);
        }
        
        private System.IAsyncResult OnBeginGetMaxAvailableGraphDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<string> tables = ((System.Collections.Generic.List<string>)(inValues[0]));
            int id = ((int)(inValues[1]));
            return ((MeterPointTrendsService)(this)).BeginGetMaxAvailableGraphDate(tables, id, callback, asyncState);
        }
        
        private object[] OnEndGetMaxAvailableGraphDate(System.IAsyncResult result) {
            System.Nullable<System.DateTime> retVal = ((MeterPointTrendsService)(this)).EndGetMaxAvailableGraphDate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMaxAvailableGraphDateCompleted(object state) {
            if ((this.GetMaxAvailableGraphDateCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMaxAvailableGraphDateCompleted(this, new GetMaxAvailableGraphDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMaxAvailableGraphDateAsync(System.Collections.Generic.List<string> tables, int id) {
            this.GetMaxAvailableGraphDateAsync(tables, id, null);
        }
        
        public void GetMaxAvailableGraphDateAsync(System.Collections.Generic.List<string> tables, int id, object userState) {
            if ((this.onBeginGetMaxAvailableGraphDateDelegate == null)) {
                this.onBeginGetMaxAvailableGraphDateDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginGetMaxAvailableGraphDate);
            }
            if ((this.onEndGetMaxAvailableGraphDateDelegate == null)) {
                this.onEndGetMaxAvailableGraphDateDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndGetMaxAvailableGraphDate);
            }
            if ((this.onGetMaxAvailableGraphDateCompletedDelegate == null)) {
                this.onGetMaxAvailableGraphDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMaxAvailableGraphDateCompleted);
            }
            base.InvokeAsync(this.onBeginGetMaxAvailableGraphDateDelegate, new object[] {
                        tables,
                        id}, this.onEndGetMaxAvailableGraphDateDelegate, this.onGetMaxAvailableGraphDateCompletedDelegate, userState);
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
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndOpen);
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
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<MeterPointTrendsService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override MeterPointTrendsService CreateChannel() {
            return new MeterPointTrendsServiceClientChannel(this);
        }
        
        private class MeterPointTrendsServiceClientChannel : System.ServiceModel.ClientBase<MeterPointTrendsService>.ChannelBase<MeterPointTrendsService>, MeterPointTrendsService {
            
            public MeterPointTrendsServiceClientChannel(System.ServiceModel.ClientBase<MeterPointTrendsService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginListTenMinuteTrendData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, System.Collections.Generic.List<string> paramNames, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = meterPointId;
                _args[1] = periodStartUtc;
                _args[2] = periodEndUtc;
                _args[3] = paramNames;
                System.IAsyncResult _result = base.BeginInvoke("ListTenMinuteTrendData", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataSample> EndListTenMinuteTrendData(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataSample> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataSample>)(base.EndInvoke("ListTenMinuteTrendData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetTrendDataAvailableSpans(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterPointId;
                _args[1] = dateFrom;
                _args[2] = dateTo;
                System.IAsyncResult _result = base.BeginInvoke("GetTrendDataAvailableSpans", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataAvailableSpan> EndGetTrendDataAvailableSpans(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataAvailableSpan> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.TrendDataAvailableSpan>)(base.EndInvoke("GetTrendDataAvailableSpans", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetGraphData(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[7];
                _args[0] = meterId;
                _args[1] = meterPointId;
                _args[2] = leafNode;
                _args[3] = dateRange;
                _args[4] = trendPeriod;
                _args[5] = period;
                _args[6] = harmonicNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetGraphData", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.GraphData EndGetGraphData(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.GraphData _result = ((Osprey.Common.DataContracts.GraphData)(base.EndInvoke("GetGraphData", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetGraphDataBytes(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[7];
                _args[0] = meterId;
                _args[1] = meterPointId;
                _args[2] = leafNode;
                _args[3] = dateRange;
                _args[4] = trendPeriod;
                _args[5] = period;
                _args[6] = harmonicNumber;
                System.IAsyncResult _result = base.BeginInvoke("GetGraphDataBytes", _args, callback, asyncState);
                return _result;
            }
            
            public byte[] EndGetGraphDataBytes(System.IAsyncResult result) {
                object[] _args = new object[0];
                byte[] _result = ((byte[])(base.EndInvoke("GetGraphDataBytes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginSetGraphImageOnClipboard(byte[] image, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = image;
                System.IAsyncResult _result = base.BeginInvoke("SetGraphImageOnClipboard", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSetGraphImageOnClipboard(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetGraphImageOnClipboard", _args, result);
            }
            
            public System.IAsyncResult BeginGetDataRangeDesc(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[7];
                _args[0] = dataStructureType;
                _args[1] = meterId;
                _args[2] = meterPointId;
                _args[3] = startTime;
                _args[4] = endTime;
                _args[5] = tableName;
                _args[6] = period;
                System.IAsyncResult _result = base.BeginInvoke("GetDataRangeDesc", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<DataRangeDesc> EndGetDataRangeDesc(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<DataRangeDesc> _result = ((System.Collections.Generic.List<DataRangeDesc>)(base.EndInvoke("GetDataRangeDesc", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMaxAvailableGraphDate(System.Collections.Generic.List<string> tables, int id, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = tables;
                _args[1] = id;
                System.IAsyncResult _result = base.BeginInvoke("GetMaxAvailableGraphDate", _args, callback, asyncState);
                return _result;
            }
            
            public System.Nullable<System.DateTime> EndGetMaxAvailableGraphDate(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Nullable<System.DateTime> _result = ((System.Nullable<System.DateTime>)(base.EndInvoke("GetMaxAvailableGraphDate", _args, result)));
                return _result;
            }
        }
    }
}
