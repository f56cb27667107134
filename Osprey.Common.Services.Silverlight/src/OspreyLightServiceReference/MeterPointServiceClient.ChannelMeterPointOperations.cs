/*
 * Turns each meter point contract operation into an asynchronous message exchange through
 * ChannelBase, as a Begin method paired with an End method. A Begin method copies its arguments
 * into an object array in the contract's parameter order. It then calls BeginInvoke with the
 * operation name, passing the callback and asyncState through untouched. The caller later hands
 * the returned IAsyncResult to the matching End method. That method calls EndInvoke with the same
 * operation name and an empty array, then casts the reply to the contract's return type. The
 * channel keeps no state between calls; only the IAsyncResult ties a Begin call to its End call.
 */
namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    using System;
    
    
    public partial class MeterPointServiceClient : System.ServiceModel.ClientBase<MeterPointService>, MeterPointService {
        
        private partial class MeterPointServiceClientChannel : System.ServiceModel.ClientBase<MeterPointService>.ChannelBase<MeterPointService>, MeterPointService {
            
            public System.IAsyncResult BeginDetachMeterPoint(string meterPointName, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
                // BeginInvoke maps array slots to message parts by position, so slot 0 must hold
                // the name and slot 1 the provider id, matching the order declared on the contract
                // operation.
                object[] _args = new object[2];
                _args[0] = meterPointName;
                _args[1] = serviceProviderId;
                // The string must name an operation of the service contract, not a C# method. The
                // IAsyncResult is returned at once, before any reply arrives.
                System.IAsyncResult _result = base.BeginInvoke("DetachMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDetachMeterPoint(System.IAsyncResult result) {
                // This empty array is the buffer EndInvoke fills with out or ref values; the
                // operation has none, so nothing is copied back.
                object[] _args = new object[0];
                // The operation returns nothing, so completion is shown only by this call
                // returning; a fault reported by the service is raised here as an exception.
                base.EndInvoke("DetachMeterPoint", _args, result);
            }
            
            public System.IAsyncResult BeginGetMeterPoint(int meterPointId, System.AsyncCallback callback, object asyncState) {
                // A single int key is sent. The meter point itself is available only through
                // EndGetMeterPoint, called with the IAsyncResult returned here.
                object[] _args = new object[1];
                _args[0] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.MeterPoint EndGetMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                // EndInvoke hands back the deserialized reply as object. The cast to MeterPoint is
                // a reference conversion, so a null reply gives null rather than an exception.
                Osprey.Common.DataContracts.MeterPoint _result = ((Osprey.Common.DataContracts.MeterPoint)(base.EndInvoke("GetMeterPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetConnectedMeterPoint(string meterPointName, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
                // Takes the same two arguments in the same order as BeginDetachMeterPoint, but
                // names a different operation, and its End method returns a MeterPoint instead of
                // nothing.
                object[] _args = new object[2];
                _args[0] = meterPointName;
                _args[1] = serviceProviderId;
                System.IAsyncResult _result = base.BeginInvoke("GetConnectedMeterPoint", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.MeterPoint EndGetConnectedMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The IAsyncResult must come from BeginGetConnectedMeterPoint; the operation name
                // given to EndInvoke has to match the one used in BeginInvoke.
                Osprey.Common.DataContracts.MeterPoint _result = ((Osprey.Common.DataContracts.MeterPoint)(base.EndInvoke("GetConnectedMeterPoint", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateMeterPointMeterId(string mpName, System.Nullable<int> Id, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = mpName;
                // Storing a Nullable<int> in an object slot boxes it. When Id has no value, slot 1
                // holds a null reference; with Id = 7 it holds a boxed int 7.
                _args[1] = Id;
                System.IAsyncResult _result = base.BeginInvoke("UpdateMeterPointMeterId", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateMeterPointMeterId(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateMeterPointMeterId", _args, result);
            }
            
            public System.IAsyncResult BeginUpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask, System.AsyncCallback callback, object asyncState) {
                // Three values are sent in slots 0 to 2: the meter point id, then the harmonic
                // mask, then the inter-harmonic mask.
                object[] _args = new object[3];
                _args[0] = meterPointId;
                _args[1] = harmonicMask;
                // Both masks are passed through as boxed longs with no check here, so any 64-bit
                // pattern, including a negative value, reaches the service unchanged.
                _args[2] = interHarmonicMask;
                System.IAsyncResult _result = base.BeginInvoke("UpdateHarmonicMasks", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateHarmonicMasks(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateHarmonicMasks", _args, result);
            }
            
            public System.IAsyncResult BeginDeleteDataForSelectedMeterPoints(int meterId, System.Collections.Generic.List<string> meterPointNames, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                // The list is stored by reference, not copied. An empty list or a null reference
                // is passed on as is, since this method does not check it.
                _args[1] = meterPointNames;
                System.IAsyncResult _result = base.BeginInvoke("DeleteDataForSelectedMeterPoints", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteDataForSelectedMeterPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteDataForSelectedMeterPoints", _args, result);
            }
            
            public System.IAsyncResult BeginDeleteSelectedEvent(int meterpointId, System.DateTime eventStartTime, int monitorId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterpointId;
                // The DateTime is boxed as given; this method converts it to neither UTC nor local
                // time.
                _args[1] = eventStartTime;
                _args[2] = monitorId;
                System.IAsyncResult _result = base.BeginInvoke("DeleteSelectedEvent", _args, callback, asyncState);
                return _result;
            }
            
            public void EndDeleteSelectedEvent(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteSelectedEvent", _args, result);
            }
            
            public System.IAsyncResult BeginGetTransducerTypes(System.AsyncCallback callback, object asyncState) {
                // With no parameters, the request array is empty rather than null, and a request
                // message is still sent for the operation.
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetTransducerTypes", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.HarmonicLinearization> EndGetTransducerTypes(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Whatever the operation name suggests, the reply is cast to a list of
                // HarmonicLinearization; the declared return type depends on this cast.
                System.Collections.Generic.List<Osprey.Common.DataContracts.HarmonicLinearization> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.HarmonicLinearization>)(base.EndInvoke("GetTransducerTypes", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginMeterPointWithNameExists(string name, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = name;
                _args[1] = serviceProviderId;
                System.IAsyncResult _result = base.BeginInvoke("MeterPointWithNameExists", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndMeterPointWithNameExists(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The reply is unboxed to bool, so callers receive a plain true or false.
                bool _result = ((bool)(base.EndInvoke("MeterPointWithNameExists", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMeterMeterPoints(int meterId, System.AsyncCallback callback, object asyncState) {
                // Only the meter id is sent. The reply is a list of MeterPoint, unpacked by
                // EndGetMeterMeterPoints.
                object[] _args = new object[1];
                _args[0] = meterId;
                System.IAsyncResult _result = base.BeginInvoke("GetMeterMeterPoints", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> EndGetMeterMeterPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint>)(base.EndInvoke("GetMeterMeterPoints", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginReadCurrentBlock(int meterPointId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("ReadCurrentBlock", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.BlockInfo EndReadCurrentBlock(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Casts the reply to BlockInfo; a null reply passes through as null because the
                // cast is a reference conversion.
                Osprey.Common.DataContracts.BlockInfo _result = ((Osprey.Common.DataContracts.BlockInfo)(base.EndInvoke("ReadCurrentBlock", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetDiskInfo(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                System.IAsyncResult _result = base.BeginInvoke("GetDiskInfo", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.DiskInfo EndGetDiskInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Casts the reply to DiskInfo, and as with the other reference-type replies, null
                // stays null.
                Osprey.Common.DataContracts.DiskInfo _result = ((Osprey.Common.DataContracts.DiskInfo)(base.EndInvoke("GetDiskInfo", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetMeterPointIndex(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.MeterPoint meterPoint, System.AsyncCallback callback, object asyncState) {
                // Both the full Meter and the full MeterPoint data contracts are serialized into
                // the request, not only their ids, so the message grows with those objects.
                object[] _args = new object[2];
                _args[0] = meter;
                _args[1] = meterPoint;
                System.IAsyncResult _result = base.BeginInvoke("GetMeterPointIndex", _args, callback, asyncState);
                return _result;
            }
            
            public int EndGetMeterPointIndex(System.IAsyncResult result) {
                object[] _args = new object[0];
                // The reply is unboxed to int.
                int _result = ((int)(base.EndInvoke("GetMeterPointIndex", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginWriteTimerConfig(string serviceClientId, int meterId, string meterPointName, Osprey.Common.DataContracts.TimerConfig timerConfig, System.AsyncCallback callback, object asyncState) {
                // The order must stay serviceClientId, meterId, meterPointName, timerConfig.
                // Reordering these assignments without changing the contract would put values into
                // the wrong message parts.
                object[] _args = new object[4];
                _args[0] = serviceClientId;
                _args[1] = meterId;
                _args[2] = meterPointName;
                _args[3] = timerConfig;
                System.IAsyncResult _result = base.BeginInvoke("WriteTimerConfig", _args, callback, asyncState);
                return _result;
            }
            
            public void EndWriteTimerConfig(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("WriteTimerConfig", _args, result);
            }
            
            public System.IAsyncResult BeginRenameMeterpoint(Osprey.Common.DataContracts.Meter meter, string meterpointNameOld, string meterpointNameNew, System.AsyncCallback callback, object asyncState) {
                // The old name goes in slot 1 and the new name in slot 2; swapping them would ask
                // for the reverse rename.
                object[] _args = new object[3];
                _args[0] = meter;
                _args[1] = meterpointNameOld;
                _args[2] = meterpointNameNew;
                System.IAsyncResult _result = base.BeginInvoke("RenameMeterpoint", _args, callback, asyncState);
                return _result;
            }
            
            public void EndRenameMeterpoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RenameMeterpoint", _args, result);
            }
            
            public System.IAsyncResult BeginMergeMeterPoints(Osprey.Common.DataContracts.Meter meter, string meterpointNameKeep, string meterpointNameMerge, System.AsyncCallback callback, object asyncState) {
                // meterpointNameKeep fills slot 1 and meterpointNameMerge fills slot 2, and this
                // position decides which parameter the service receives each name as.
                object[] _args = new object[3];
                _args[0] = meter;
                _args[1] = meterpointNameKeep;
                _args[2] = meterpointNameMerge;
                System.IAsyncResult _result = base.BeginInvoke("MergeMeterPoints", _args, callback, asyncState);
                return _result;
            }
            
            public void EndMergeMeterPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("MergeMeterPoints", _args, result);
            }
            
            public System.IAsyncResult BeginGetVectoGraphConfiguration(int meterPointId, System.AsyncCallback callback, object asyncState) {
                // This fetch is keyed by meter point id.
                // BeginGetVectoGraphConfigurationFromMeteringConfigId fetches the same reply type
                // keyed by a metering config id.
                object[] _args = new object[1];
                _args[0] = meterPointId;
                System.IAsyncResult _result = base.BeginInvoke("GetVectoGraphConfiguration", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.VectoConfiguration EndGetVectoGraphConfiguration(System.IAsyncResult result) {
                object[] _args = new object[0];
                Osprey.Common.DataContracts.VectoConfiguration _result = ((Osprey.Common.DataContracts.VectoConfiguration)(base.EndInvoke("GetVectoGraphConfiguration", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetVectoGraphConfigurationFromMeteringConfigId(int meteringConfigId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meteringConfigId;
                System.IAsyncResult _result = base.BeginInvoke("GetVectoGraphConfigurationFromMeteringConfigId", _args, callback, asyncState);
                return _result;
            }
            
            public Osprey.Common.DataContracts.VectoConfiguration EndGetVectoGraphConfigurationFromMeteringConfigId(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Both vecto graph fetches cast their reply to VectoConfiguration, so callers can
                // treat the two results alike.
                Osprey.Common.DataContracts.VectoConfiguration _result = ((Osprey.Common.DataContracts.VectoConfiguration)(base.EndInvoke("GetVectoGraphConfigurationFromMeteringConfigId", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginUpdateVectoGraphConfiguration(Osprey.Common.DataContracts.Meter meter, Osprey.Common.DataContracts.VectoConfiguration config, System.AsyncCallback callback, object asyncState) {
                // The Meter and the VectoConfiguration are both sent whole; no result comes back
                // other than completion or a fault.
                object[] _args = new object[2];
                _args[0] = meter;
                _args[1] = config;
                System.IAsyncResult _result = base.BeginInvoke("UpdateVectoGraphConfiguration", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateVectoGraphConfiguration(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateVectoGraphConfiguration", _args, result);
            }
            
            public System.IAsyncResult BeginGetLegacyInstrumentTimeLag(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
                // Only the Meter data contract is sent for this call.
                object[] _args = new object[1];
                _args[0] = meter;
                System.IAsyncResult _result = base.BeginInvoke("GetLegacyInstrumentTimeLag", _args, callback, asyncState);
                return _result;
            }
            
            public System.TimeSpan EndGetLegacyInstrumentTimeLag(System.IAsyncResult result) {
                object[] _args = new object[0];
                // TimeSpan is a value type, so this cast unboxes the reply.
                System.TimeSpan _result = ((System.TimeSpan)(base.EndInvoke("GetLegacyInstrumentTimeLag", _args, result)));
                return _result;
            }
            
            /// <summary>
            /// There is no reply value, so success is known only when
            /// EndUpdateMeterPointElvolioExportEnabled returns without throwing.
            /// </summary>
            public System.IAsyncResult BeginUpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterPointId;
                // Only the id and the flag are sent; the current setting is not read first, so
                // sending the same value again is still a separate call.
                _args[1] = enabled;
                System.IAsyncResult _result = base.BeginInvoke("UpdateMeterPointElvolioExportEnabled", _args, callback, asyncState);
                return _result;
            }
            
            public void EndUpdateMeterPointElvolioExportEnabled(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateMeterPointElvolioExportEnabled", _args, result);
            }
            
            public System.IAsyncResult BeginElvolioExportNew(Osprey.Common.DataContracts.MeterPoint meterPoint, string clientId, System.AsyncCallback callback, object asyncState) {
                // Sends the meter point data contract together with a client id string, in that
                // order.
                object[] _args = new object[2];
                _args[0] = meterPoint;
                _args[1] = clientId;
                System.IAsyncResult _result = base.BeginInvoke("ElvolioExportNew", _args, callback, asyncState);
                return _result;
            }
            
            public void EndElvolioExportNew(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ElvolioExportNew", _args, result);
            }
            
            public System.IAsyncResult BeginElvolioExportRange(Osprey.Common.DataContracts.MeterPoint meterPoint, System.DateTime timestampFrom, System.DateTime timestampTo, string clientId, System.AsyncCallback callback, object asyncState) {
                // The two timestamps sit between the meter point and the client id. Nothing here
                // checks that timestampFrom is earlier than timestampTo.
                object[] _args = new object[4];
                _args[0] = meterPoint;
                _args[1] = timestampFrom;
                _args[2] = timestampTo;
                _args[3] = clientId;
                System.IAsyncResult _result = base.BeginInvoke("ElvolioExportRange", _args, callback, asyncState);
                return _result;
            }
            
            public void EndElvolioExportRange(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ElvolioExportRange", _args, result);
            }
            
            public System.IAsyncResult BeginGetInvalidAttachedMeterPoints(System.AsyncCallback callback, object asyncState) {
                // Takes no parameters, so only the operation name identifies the request.
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetInvalidAttachedMeterPoints", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> EndGetInvalidAttachedMeterPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Casts the reply to a list of MeterPoint, in the same shape as
                // EndGetMeterMeterPoints returns.
                System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint> _result = ((System.Collections.Generic.List<Osprey.Common.DataContracts.MeterPoint>)(base.EndInvoke("GetInvalidAttachedMeterPoints", _args, result)));
                return _result;
            }
        }
    }
}
