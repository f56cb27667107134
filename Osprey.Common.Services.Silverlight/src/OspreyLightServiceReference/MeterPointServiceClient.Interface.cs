// The MeterPointService operations whose client part this folder's chunks of the generated Reference.cs lack:
// the client's explicit Begin/End implementations of the contract, which hand each call to the channel, and the
// OnBeginGetMeterPoint step that GetMeterPointAsync (MeterPointServiceClient.MeterPointLookupsAndUpdates.cs) starts the call with.
namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    public partial class MeterPointServiceClient {
        
        /// <summary>
        /// Explicit implementation of the contract's Begin half. It hands the call straight to the
        /// channel and passes callback and asyncState through untouched, so the caller's callback
        /// fires when the reply arrives. Because it is explicit, it can only be reached through a
        /// MeterPointService reference. The Advanced attribute keeps it out of default IntelliSense
        /// lists.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginAttachMeterPoint(string meterPointName, string instrumentSerialNumber, int meterIndex, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAttachMeterPoint(meterPointName, instrumentSerialNumber, meterIndex, callback, asyncState);
        }
        
        /// <summary>
        /// Must be given the IAsyncResult that the matching Begin call returned. A fault or
        /// communication error from the call is thrown here, not from Begin.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndAttachMeterPoint(System.IAsyncResult result) {
            base.Channel.EndAttachMeterPoint(result);
        }
        
        /// <summary>
        /// Same forwarding pattern as the pair above; every Begin/End pair in this file follows it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginConnect(Osprey.Common.DataContracts.Meter meter, Constants.ServerGatewayTypes serverType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConnect(meter, serverType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndConnect(System.IAsyncResult result) {
            base.Channel.EndConnect(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginConnectAll(bool autoOnly, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConnectAll(autoOnly, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndConnectAll(System.IAsyncResult result) {
            base.Channel.EndConnectAll(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginCreateMeterPoint(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, int meterIndex, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateMeterPoint(meter, meterPoint, meteringConfig, meterIndex, callback, asyncState);
        }
        
        /// <summary>
        /// The int produced by the service is passed back unchanged to whoever calls End.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int MeterPointService.EndCreateMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndCreateMeterPoint(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDetachMeterPoint(string meterPointName, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDetachMeterPoint(meterPointName, serviceProviderId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDetachMeterPoint(System.IAsyncResult result) {
            base.Channel.EndDetachMeterPoint(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDisconnect(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDisconnect(meter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDisconnect(System.IAsyncResult result) {
            base.Channel.EndDisconnect(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginDiscoverMeters(Constants.ServerGatewayTypes serverType, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDiscoverMeters(serverType, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndDiscoverMeters(System.IAsyncResult result) {
            base.Channel.EndDiscoverMeters(result);
        }
        
        /// <summary>
        /// The GetMeterPoint pair is also reached through OnBeginGetMeterPoint below, not only by
        /// direct interface calls.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginGetMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMeterPoint(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Osprey.Common.DataContracts.MeterPoint MeterPointService.EndGetMeterPoint(System.IAsyncResult result) {
            return base.Channel.EndGetMeterPoint(result);
        }
        
        /// <summary>
        /// Begin step handed to InvokeAsync by GetMeterPointAsync. inValues is the array that
        /// method builds, so its element order is the contract between the two.
        /// </summary>
        private System.IAsyncResult OnBeginGetMeterPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // This is an unboxing cast. inValues[0] must hold a boxed int; any other type throws
            // InvalidCastException, and null throws NullReferenceException.
            int meterPointId = ((int)(inValues[0]));
            // The cast to the interface is required because BeginGetMeterPoint is implemented
            // explicitly and cannot be called on this directly.
            return ((MeterPointService)(this)).BeginGetMeterPoint(meterPointId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginSendAvailability(string iPAddress, bool disconnectExisting, Constants.ServerGatewayTypes serverType, int port, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendAvailability(iPAddress, disconnectExisting, serverType, port, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndSendAvailability(System.IAsyncResult result) {
            base.Channel.EndSendAvailability(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult MeterPointService.BeginUpdateMeterPointConfig(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, Osprey.Common.DataContracts.MeteringConfigExt meteringConfig, System.Collections.Generic.List<Osprey.Common.DataContracts.MeterMonitor> meterMonitors, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateMeterPointConfig(meter, meterPoint, meteringConfig, meterMonitors, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void MeterPointService.EndUpdateMeterPointConfig(System.IAsyncResult result) {
            base.Channel.EndUpdateMeterPointConfig(result);
        }
    }
}
