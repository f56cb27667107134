namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using Osprey.Common.DataContracts;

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
        
        public event System.EventHandler<ListTenMinuteTrendDataCompletedEventArgs> ListTenMinuteTrendDataCompleted;
        
        public event System.EventHandler<GetTrendDataAvailableSpansCompletedEventArgs> GetTrendDataAvailableSpansCompleted;
        
        public event System.EventHandler<GetGraphDataCompletedEventArgs> GetGraphDataCompleted;
        
        public event System.EventHandler<GetGraphDataBytesCompletedEventArgs> GetGraphDataBytesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetGraphImageOnClipboardCompleted;
        
        public event System.EventHandler<GetDataRangeDescCompletedEventArgs> GetDataRangeDescCompleted;
        
        public event System.EventHandler<GetMaxAvailableGraphDateCompletedEventArgs> GetMaxAvailableGraphDateCompleted;
        
        public Osprey.Common.DataContracts.TrendDataSample[] ListTenMinuteTrendData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string[] paramNames) {
            return base.Channel.ListTenMinuteTrendData(meterPointId, periodStartUtc, periodEndUtc, paramNames);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListTenMinuteTrendData(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string[] paramNames, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListTenMinuteTrendData(meterPointId, periodStartUtc, periodEndUtc, paramNames, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.TrendDataSample[] EndListTenMinuteTrendData(System.IAsyncResult result) {
            return base.Channel.EndListTenMinuteTrendData(result);
        }
        
        private System.IAsyncResult OnBeginListTenMinuteTrendData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            System.DateTime periodStartUtc = ((System.DateTime)(inValues[1]));
            System.DateTime periodEndUtc = ((System.DateTime)(inValues[2]));
            string[] paramNames = ((string[])(inValues[3]));
            return this.BeginListTenMinuteTrendData(meterPointId, periodStartUtc, periodEndUtc, paramNames, callback, asyncState);
        }
        
        private object[] OnEndListTenMinuteTrendData(System.IAsyncResult result) {
            Osprey.Common.DataContracts.TrendDataSample[] retVal = this.EndListTenMinuteTrendData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnListTenMinuteTrendDataCompleted(object state) {
            if ((this.ListTenMinuteTrendDataCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListTenMinuteTrendDataCompleted(this, new ListTenMinuteTrendDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListTenMinuteTrendDataAsync(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string[] paramNames) {
            this.ListTenMinuteTrendDataAsync(meterPointId, periodStartUtc, periodEndUtc, paramNames, null);
        }
        
        public void ListTenMinuteTrendDataAsync(int meterPointId, System.DateTime periodStartUtc, System.DateTime periodEndUtc, string[] paramNames, object userState) {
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
        
        public Osprey.Common.DataContracts.TrendDataAvailableSpan[] GetTrendDataAvailableSpans(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo) {
            return base.Channel.GetTrendDataAvailableSpans(meterPointId, dateFrom, dateTo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTrendDataAvailableSpans(int meterPointId, System.DateTime dateFrom, System.DateTime dateTo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTrendDataAvailableSpans(meterPointId, dateFrom, dateTo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.TrendDataAvailableSpan[] EndGetTrendDataAvailableSpans(System.IAsyncResult result) {
            return base.Channel.EndGetTrendDataAvailableSpans(result);
        }
        
        private System.IAsyncResult OnBeginGetTrendDataAvailableSpans(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterPointId = ((int)(inValues[0]));
            System.DateTime dateFrom = ((System.DateTime)(inValues[1]));
            System.DateTime dateTo = ((System.DateTime)(inValues[2]));
            return this.BeginGetTrendDataAvailableSpans(meterPointId, dateFrom, dateTo, callback, asyncState);
        }
        
        private object[] OnEndGetTrendDataAvailableSpans(System.IAsyncResult result) {
            Osprey.Common.DataContracts.TrendDataAvailableSpan[] retVal = this.EndGetTrendDataAvailableSpans(result);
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
        
        public Osprey.Common.DataContracts.GraphData GetGraphData(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber) {
            return base.Channel.GetGraphData(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGraphData(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGraphData(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.GraphData EndGetGraphData(System.IAsyncResult result) {
            return base.Channel.EndGetGraphData(result);
        }
        
        private System.IAsyncResult OnBeginGetGraphData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            Osprey.Common.DataContracts.GraphNode leafNode = ((Osprey.Common.DataContracts.GraphNode)(inValues[2]));
            Osprey.Common.DataContracts.DateRange dateRange = ((Osprey.Common.DataContracts.DateRange)(inValues[3]));
            Osprey.Common.DataContracts.TrendPeriod trendPeriod = ((Osprey.Common.DataContracts.TrendPeriod)(inValues[4]));
            int period = ((int)(inValues[5]));
            decimal harmonicNumber = ((decimal)(inValues[6]));
            return this.BeginGetGraphData(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, callback, asyncState);
        }
        
        private object[] OnEndGetGraphData(System.IAsyncResult result) {
            Osprey.Common.DataContracts.GraphData retVal = this.EndGetGraphData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGraphDataCompleted(object state) {
            if ((this.GetGraphDataCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGraphDataCompleted(this, new GetGraphDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGraphDataAsync(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber) {
            this.GetGraphDataAsync(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, null);
        }
        
        public void GetGraphDataAsync(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber, object userState) {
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
        
        public byte[] GetGraphDataBytes(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber) {
            return base.Channel.GetGraphDataBytes(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGraphDataBytes(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGraphDataBytes(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public byte[] EndGetGraphDataBytes(System.IAsyncResult result) {
            return base.Channel.EndGetGraphDataBytes(result);
        }
        
        private System.IAsyncResult OnBeginGetGraphDataBytes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int meterId = ((int)(inValues[0]));
            int meterPointId = ((int)(inValues[1]));
            Osprey.Common.DataContracts.GraphNode leafNode = ((Osprey.Common.DataContracts.GraphNode)(inValues[2]));
            Osprey.Common.DataContracts.DateRange dateRange = ((Osprey.Common.DataContracts.DateRange)(inValues[3]));
            Osprey.Common.DataContracts.TrendPeriod trendPeriod = ((Osprey.Common.DataContracts.TrendPeriod)(inValues[4]));
            int period = ((int)(inValues[5]));
            decimal harmonicNumber = ((decimal)(inValues[6]));
            return this.BeginGetGraphDataBytes(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, callback, asyncState);
        }
        
        private object[] OnEndGetGraphDataBytes(System.IAsyncResult result) {
            byte[] retVal = this.EndGetGraphDataBytes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGraphDataBytesCompleted(object state) {
            if ((this.GetGraphDataBytesCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGraphDataBytesCompleted(this, new GetGraphDataBytesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGraphDataBytesAsync(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber) {
            this.GetGraphDataBytesAsync(meterId, meterPointId, leafNode, dateRange, trendPeriod, period, harmonicNumber, null);
        }
        
        public void GetGraphDataBytesAsync(int meterId, int meterPointId, Osprey.Common.DataContracts.GraphNode leafNode, Osprey.Common.DataContracts.DateRange dateRange, Osprey.Common.DataContracts.TrendPeriod trendPeriod, int period, decimal harmonicNumber, object userState) {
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
        
        public void SetGraphImageOnClipboard(byte[] image) {
            base.Channel.SetGraphImageOnClipboard(image);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetGraphImageOnClipboard(byte[] image, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetGraphImageOnClipboard(image, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetGraphImageOnClipboard(System.IAsyncResult result) {
            base.Channel.EndSetGraphImageOnClipboard(result);
        }
        
        private System.IAsyncResult OnBeginSetGraphImageOnClipboard(object[] inValues, System.AsyncCallback callback, object asyncState) {
            byte[] image = ((byte[])(inValues[0]));
            return this.BeginSetGraphImageOnClipboard(image, callback, asyncState);
        }
        
        private object[] OnEndSetGraphImageOnClipboard(System.IAsyncResult result) {
            this.EndSetGraphImageOnClipboard(result);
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
        
        public Osprey.Common.DataContracts.DataRangeDesc[] GetDataRangeDesc(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period) {
            return base.Channel.GetDataRangeDesc(dataStructureType, meterId, meterPointId, startTime, endTime, tableName, period);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDataRangeDesc(Osprey.Common.DataContracts.MonitorDataStructureType dataStructureType, int meterId, int meterPointId, System.DateTime startTime, System.DateTime endTime, string tableName, int period, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDataRangeDesc(dataStructureType, meterId, meterPointId, startTime, endTime, tableName, period, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.DataRangeDesc[] EndGetDataRangeDesc(System.IAsyncResult result) {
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
            return this.BeginGetDataRangeDesc(dataStructureType, meterId, meterPointId, startTime, endTime, tableName, period, callback, asyncState);
        }
        
        private object[] OnEndGetDataRangeDesc(System.IAsyncResult result) {
            Osprey.Common.DataContracts.DataRangeDesc[] retVal = this.EndGetDataRangeDesc(result);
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
        
        public System.Nullable<System.DateTime> GetMaxAvailableGraphDate(string[] tables, int id) {
            return base.Channel.GetMaxAvailableGraphDate(tables, id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMaxAvailableGraphDate(string[] tables, int id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMaxAvailableGraphDate(tables, id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Nullable<System.DateTime> EndGetMaxAvailableGraphDate(System.IAsyncResult result) {
            return base.Channel.EndGetMaxAvailableGraphDate(result);
        }
        
        private System.IAsyncResult OnBeginGetMaxAvailableGraphDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] tables = ((string[])(inValues[0]));
            int id = ((int)(inValues[1]));
            return this.BeginGetMaxAvailableGraphDate(tables, id, callback, asyncState);
        }
        
        private object[] OnEndGetMaxAvailableGraphDate(System.IAsyncResult result) {
            System.Nullable<System.DateTime> retVal = this.EndGetMaxAvailableGraphDate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMaxAvailableGraphDateCompleted(object state) {
            if ((this.GetMaxAvailableGraphDateCompleted != null)) {
                System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<MeterPointTrendsService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetMaxAvailableGraphDateCompleted(this, new GetMaxAvailableGraphDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMaxAvailableGraphDateAsync(string[] tables, int id) {
            this.GetMaxAvailableGraphDateAsync(tables, id, null);
        }
        
        public void GetMaxAvailableGraphDateAsync(string[] tables, int id, object userState) {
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
    }
}
