/*
 * Implements the MeterService contract on the client side by turning each call into a named WCF
 * operation. Each Begin method packs its parameters into an object array, in the order they are
 * declared, and passes that array to ChannelBase.BeginInvoke along with the operation name, the
 * callback and the state. The matching End method passes the IAsyncResult back to EndInvoke under
 * the same name and casts the returned object to the contract's result type. The class keeps no
 * state of its own; the channel base tracks the pending call. A caller starts with a Begin method
 * and finishes with the End method of the same pair, passing it the IAsyncResult that Begin
 * returned.
 */
namespace Osprey.Common.Services.Silverlight.OspreyLightServiceReference {
    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService {
        private partial class MeterServiceClientChannel : System.ServiceModel.ClientBase<MeterService>.ChannelBase<MeterService>, MeterService {
            /// <summary>
            /// The int id is boxed into a one-element array. BeginInvoke returns an IAsyncResult
            /// straight away, and the callback runs when the reply arrives. The asyncState value
            /// passed here is available from that result's AsyncState property, so a caller can
            /// tell its pending calls apart.
            /// </summary>
            public System.IAsyncResult BeginGetMeter(int meterId, System.AsyncCallback callback, object asyncState) {
                // The array length must equal the number of contract parameters, not counting
                // callback and state. Here that is one, for meterId.
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetMeter", _args, callback, asyncState);
            }
            
            /// <summary>
            /// EndInvoke places any out or ref values in the array it is given. This operation has
            /// none, so the array has zero length. The reply is cast to Meter: a null reply passes
            /// the cast as null, and a reply of another type throws InvalidCastException here.
            /// </summary>
            public Osprey.Common.DataContracts.Meter EndGetMeter(System.IAsyncResult result) {
                object[] _args = new object[0];
                // Faults or communication errors from the remote call are thrown from EndInvoke,
                // which means they appear on this line rather than in the Begin method.
                return ((Osprey.Common.DataContracts.Meter)(base.EndInvoke("GetMeter", _args, result)));
            }

            /// <summary>
            /// The whole Meter object is sent as the single argument, so it is serialized with the
            /// field values the caller's instance holds. The server sees only that serialized copy.
            /// </summary>
            public System.IAsyncResult BeginCheckOnlineStatus(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meter;
                return base.BeginInvoke("CheckOnlineStatus", _args, callback, asyncState);
            }
            
            /// <summary>
            /// The reply is unboxed to bool. That works only if the returned object is a boxed
            /// bool; a null reference or any other boxed type throws at this cast.
            /// </summary>
            public bool EndCheckOnlineStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((bool)(base.EndInvoke("CheckOnlineStatus", _args, result)));
            }
            
            /// <summary>
            /// This operation takes no parameters. A zero-length argument array is still passed,
            /// because BeginInvoke expects an array, and only the callback and state carry caller
            /// data.
            /// </summary>
            public System.IAsyncResult BeginGetOnlineMeterClients(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                return base.BeginInvoke("GetOnlineMeterClients", _args, callback, asyncState);
            }
            
            /// <summary>
            /// The reply is cast to List&lt;InstrumentInfo&gt;. A null reply passes the cast as
            /// null, so a caller that iterates the result must handle null as well as an empty
            /// list.
            /// </summary>
            public System.Collections.Generic.List<Osprey.Common.DataContracts.InstrumentInfo> EndGetOnlineMeterClients(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((System.Collections.Generic.List<Osprey.Common.DataContracts.InstrumentInfo>)(base.EndInvoke("GetOnlineMeterClients", _args, result)));
            }

            /// <summary>
            /// The serial string goes in slot 0 without any change. A null serial is stored as a
            /// null element and sent as such, and nothing in this method checks for it.
            /// </summary>
            public System.IAsyncResult BeginGetOnlineMeterClientId(string serial, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = serial;
                return base.BeginInvoke("GetOnlineMeterClientId", _args, callback, asyncState);
            }
            
            /// <summary>
            /// Unboxing to int needs the reply to be exactly a boxed int. A boxed long or a null
            /// reference throws at this cast, even if the value would fit in an int.
            /// </summary>
            public int EndGetOnlineMeterClientId(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((int)(base.EndInvoke("GetOnlineMeterClientId", _args, result)));
            }
            
            /// <summary>
            /// There are no parameters, so a zero-length array goes out, just as it does for
            /// GetOnlineMeterClients. Only the result type differs between the two operations.
            /// </summary>
            public System.IAsyncResult BeginGetAllOnlineMeterClientSerialNumbers(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                return base.BeginInvoke("GetAllOnlineMeterClientSerialNumbers", _args, callback, asyncState);
            }
            
            /// <summary>
            /// The cast is to List&lt;string&gt; of serial numbers. As with the other list replies,
            /// a null result passes through as null.
            /// </summary>
            public System.Collections.Generic.List<string> EndGetAllOnlineMeterClientSerialNumbers(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((System.Collections.Generic.List<string>)(base.EndInvoke("GetAllOnlineMeterClientSerialNumbers", _args, result)));
            }

            /// <summary>
            /// The meter id alone selects which mapping the service returns, and it is boxed into
            /// slot 0.
            /// </summary>
            public System.IAsyncResult BeginMapMeterSideToMeterPoint(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("MapMeterSideToMeterPoint", _args, callback, asyncState);
            }
            
            /// <summary>
            /// Keys and values are both strings. The cast is to the exact generic type
            /// Dictionary&lt;string, string&gt;, so a reply of another dictionary type would throw
            /// here.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, string> EndMapMeterSideToMeterPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((System.Collections.Generic.Dictionary<string, string>)(base.EndInvoke("MapMeterSideToMeterPoint", _args, result)));
            }
            
            /// <summary>
            /// Three slots in contract order: serviceClientId, meterId, then dataDownload. Swapping
            /// two slots would send values to the wrong parameters, and the object-typed array
            /// would not flag it.
            /// </summary>
            public System.IAsyncResult BeginDownloadMeterData(string serviceClientId, int meterId, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = serviceClientId;
                _args[1] = meterId;
                _args[2] = dataDownload;
                return base.BeginInvoke("DownloadMeterData", _args, callback, asyncState);
            }
            
            /// <summary>
            /// This operation returns nothing, so EndInvoke's result is discarded. The call still
            /// has to be made, because it completes the exchange and raises any fault the service
            /// returned.
            /// </summary>
            public void EndDownloadMeterData(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DownloadMeterData", _args, result);
            }

            /// <summary>
            /// Six slots: 0 serviceClientId, 1 meterId, 2 meterPointName, 3 and 4 the period start
            /// and end boxed as DateTime, and 5 the settings. The names say UTC, but nothing here
            /// converts the values, so each DateTime is sent with whatever Kind the caller gave it.
            /// </summary>
            public System.IAsyncResult BeginDownloadSelectiveMeterData(string serviceClientId, int meterId, string meterPointName, System.DateTime periodStartUtc, System.DateTime periodEndUtc, Osprey.Common.DataContracts.DataDownloadSettings dataDownload, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = serviceClientId;
                _args[1] = meterId;
                _args[2] = meterPointName;
                _args[3] = periodStartUtc;
                _args[4] = periodEndUtc;
                _args[5] = dataDownload;
                return base.BeginInvoke("DownloadSelectiveMeterData", _args, callback, asyncState);
            }
            
            /// <summary>
            /// Completing a void download operation; as with EndDownloadMeterData, a failure of the
            /// selective download is seen only here.
            /// </summary>
            public void EndDownloadSelectiveMeterData(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DownloadSelectiveMeterData", _args, result);
            }
            
            /// <summary>
            /// Two slots, the client id and the meter id. Unlike the other download operations,
            /// this one sends no DataDownloadSettings argument.
            /// </summary>
            public System.IAsyncResult BeginDownloadMeterTelemetryData(string serviceClientId, int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = serviceClientId;
                _args[1] = meterId;
                return base.BeginInvoke("DownloadMeterTelemetryData", _args, callback, asyncState);
            }
            
            public void EndDownloadMeterTelemetryData(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DownloadMeterTelemetryData", _args, result);
            }
            
            /// <summary>
            /// The meter file travels as a byte array inside the request, so its whole content
            /// becomes part of the message. serviceProviderId follows in slot 1.
            /// </summary>
            public System.IAsyncResult BeginAddMeterFromMeterFile(byte[] meterFile, int serviceProviderId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterFile;
                _args[1] = serviceProviderId;
                return base.BeginInvoke("AddMeterFromMeterFile", _args, callback, asyncState);
            }
            
            /// <summary>
            /// The reply is cast to Meter. A null reply comes back as null rather than throwing, so
            /// callers need to check it before use.
            /// </summary>
            public Osprey.Common.DataContracts.Meter EndAddMeterFromMeterFile(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((Osprey.Common.DataContracts.Meter)(base.EndInvoke("AddMeterFromMeterFile", _args, result)));
            }

            /// <summary>
            /// Only the file bytes are sent. A zero-length array is still a valid element and is
            /// passed through unchanged.
            /// </summary>
            public System.IAsyncResult BeginGetMeterSerialFromMeterFile(byte[] meterFile, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterFile;
                return base.BeginInvoke("GetMeterSerialFromMeterFile", _args, callback, asyncState);
            }
            
            /// <summary>
            /// The cast to string lets a null reply through as a null serial, so callers should
            /// check for null before comparing or displaying it.
            /// </summary>
            public string EndGetMeterSerialFromMeterFile(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((string)(base.EndInvoke("GetMeterSerialFromMeterFile", _args, result)));
            }
            
            /// <summary>
            /// fromDate and toDate are Nullable&lt;DateTime&gt;. Boxing a Nullable with no value
            /// stores a null reference, so a call with fromDate set and toDate null sends slot 4 as
            /// a boxed DateTime and slot 5 as null.
            /// </summary>
            public System.IAsyncResult BeginImportMeterData(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string filename, Osprey.Common.DataContracts.DataDownloadSettings downloadSettings, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = serviceClientId;
                _args[1] = meter;
                _args[2] = filename;
                _args[3] = downloadSettings;
                _args[4] = fromDate;
                _args[5] = toDate;
                return base.BeginInvoke("ImportMeterData", _args, callback, asyncState);
            }
            
            /// <summary>
            /// This operation returns nothing, so the End call exists only to finish the import and
            /// raise its faults.
            /// </summary>
            public void EndImportMeterData(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ImportMeterData", _args, result);
            }
            
            /// <summary>
            /// Three slots: the client id, the Meter object and a directory name. The directory is
            /// a plain string and is passed on without any path checks in this method.
            /// </summary>
            public System.IAsyncResult BeginImportMeterPoints(string serviceClientId, Osprey.Common.DataContracts.Meter meter, string directoryName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = serviceClientId;
                _args[1] = meter;
                _args[2] = directoryName;
                return base.BeginInvoke("ImportMeterPoints", _args, callback, asyncState);
            }
            
            public void EndImportMeterPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ImportMeterPoints", _args, result);
            }

            /// <summary>
            /// The arguments go in the order id, transParameter, autoConnect. For example, calling
            /// with id 7, a string p and true sends the array [7, p, true], with the id and the
            /// bool boxed.
            /// </summary>
            public System.IAsyncResult BeginUpdateMeter(int id, string transParameter, bool autoConnect, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = id;
                _args[1] = transParameter;
                _args[2] = autoConnect;
                return base.BeginInvoke("UpdateMeter", _args, callback, asyncState);
            }
            
            /// <summary>
            /// There is no return value. Finishing here only confirms the update call did not
            /// fault.
            /// </summary>
            public void EndUpdateMeter(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UpdateMeter", _args, result);
            }

            /// <summary>
            /// The meter is looked up by a serial string rather than by the int id that GetMeter
            /// uses, and the string is sent unchanged in slot 0.
            /// </summary>
            public System.IAsyncResult BeginGetMeterWithSerialNumber(string serialNumber, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = serialNumber;
                return base.BeginInvoke("GetMeterWithSerialNumber", _args, callback, asyncState);
            }
            
            /// <summary>
            /// Same cast rule as EndGetMeter: the reply must be a Meter or null.
            /// </summary>
            public Osprey.Common.DataContracts.Meter EndGetMeterWithSerialNumber(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((Osprey.Common.DataContracts.Meter)(base.EndInvoke("GetMeterWithSerialNumber", _args, result)));
            }

            /// <summary>
            /// The meter point name is a second string argument after the int meter id. A null name
            /// is sent as a null element.
            /// </summary>
            public System.IAsyncResult BeginListSegmentsForMeter(int meterId, string meterPointName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = meterPointName;
                return base.BeginInvoke("ListSegmentsForMeter", _args, callback, asyncState);
            }
            
            /// <summary>
            /// The cast is to List&lt;DataSegment&gt;, and a null reply passes through as null.
            /// </summary>
            public System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment> EndListSegmentsForMeter(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((System.Collections.Generic.List<Osprey.Common.DataContracts.DataSegment>)(base.EndInvoke("ListSegmentsForMeter", _args, result)));
            }

            /// <summary>
            /// timestampUtc is boxed as DateTime in slot 1. Its Kind goes out unchanged, since
            /// nothing here converts it to UTC.
            /// </summary>
            public System.IAsyncResult BeginSetMeterDataHighwaterMarks(int meterID, System.DateTime timestampUtc, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterID;
                _args[1] = timestampUtc;
                return base.BeginInvoke("SetMeterDataHighwaterMarks", _args, callback, asyncState);
            }
            
            public void EndSetMeterDataHighwaterMarks(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetMeterDataHighwaterMarks", _args, result);
            }
            
            /// <summary>
            /// Only the meter id is sent. The End method returns nothing, so finishing without an
            /// exception is the only sign of success the caller gets.
            /// </summary>
            public System.IAsyncResult BeginEnableSSH(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("EnableSSH", _args, callback, asyncState);
            }
            
            public void EndEnableSSH(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("EnableSSH", _args, result);
            }
            
            /// <summary>
            /// Same shape as EnableSSH, but under the EnableTelnet operation name. The two pairs
            /// differ only in that string.
            /// </summary>
            public System.IAsyncResult BeginEnableTelnet(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("EnableTelnet", _args, callback, asyncState);
            }
            
            public void EndEnableTelnet(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("EnableTelnet", _args, result);
            }
            
            /// <summary>
            /// Only the meter id is sent. The reply maps names to flags rather than returning a
            /// list.
            /// </summary>
            public System.IAsyncResult BeginGetConnectedMeterMeterPoints(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetConnectedMeterMeterPoints", _args, callback, asyncState);
            }
            
            /// <summary>
            /// Dictionary&lt;string, bool&gt; must match the reply's generic type exactly, or the
            /// cast throws.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, bool> EndGetConnectedMeterMeterPoints(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((System.Collections.Generic.Dictionary<string, bool>)(base.EndInvoke("GetConnectedMeterMeterPoints", _args, result)));
            }

            /// <summary>
            /// The meter id is the only argument. A restart request gives no result, so the End
            /// method returns void.
            /// </summary>
            public System.IAsyncResult BeginRestartStorer(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("RestartStorer", _args, callback, asyncState);
            }
            
            public void EndRestartStorer(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RestartStorer", _args, result);
            }
            
            /// <summary>
            /// Same one-argument shape as RestartStorer, under the RestartMeterGateway operation
            /// name.
            /// </summary>
            public System.IAsyncResult BeginRestartMeterGateway(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("RestartMeterGateway", _args, callback, asyncState);
            }
            
            public void EndRestartMeterGateway(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RestartMeterGateway", _args, result);
            }

            /// <summary>
            /// Slot 0 holds the meter id and slot 1 holds the bool flag, both boxed. Passing them
            /// in the other order would not compile at the call site, but inside the array the
            /// order matters only by position.
            /// </summary>
            public System.IAsyncResult BeginResetInstrument(int meterId, bool isFacotryReset, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = isFacotryReset;
                return base.BeginInvoke("ResetInstrument", _args, callback, asyncState);
            }
            
            public void EndResetInstrument(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ResetInstrument", _args, result);
            }

            /// <summary>
            /// Unlike the other restart operations, this one takes the whole Meter object rather
            /// than an int id, so a serialized copy of the caller's Meter is sent.
            /// </summary>
            public System.IAsyncResult BeginRestartInstrument(Osprey.Common.DataContracts.Meter meter, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meter;
                return base.BeginInvoke("RestartInstrument", _args, callback, asyncState);
            }
            
            public void EndRestartInstrument(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RestartInstrument", _args, result);
            }
            
            /// <summary>
            /// The file path and the package password go as two strings, in slots 0 and 1, exactly
            /// as given.
            /// </summary>
            public System.IAsyncResult BeginGetFirmwareFilePackages(string firmwareFilePath, string packagePassword, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = firmwareFilePath;
                _args[1] = packagePassword;
                return base.BeginInvoke("GetFirmwareFilePackages", _args, callback, asyncState);
            }
            
            /// <summary>
            /// This cast uses the same List&lt;OpkgPackageVersionInfo&gt; type as
            /// EndGetOpkgPackageVersions, so results from a firmware file and from a meter can be
            /// compared directly.
            /// </summary>
            public System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo> EndGetFirmwareFilePackages(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo>)(base.EndInvoke("GetFirmwareFilePackages", _args, result)));
            }

            /// <summary>
            /// Six slots in contract order: client id, meter id, update file, command, arguments
            /// and package password. All are strings except the boxed meterId in slot 1.
            /// </summary>
            public System.IAsyncResult BeginPerformOpkgCommand(string serviceClientId, int meterId, string updateFile, string command, string arguments, string packagePassword, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[6];
                _args[0] = serviceClientId;
                _args[1] = meterId;
                _args[2] = updateFile;
                _args[3] = command;
                _args[4] = arguments;
                _args[5] = packagePassword;
                return base.BeginInvoke("PerformOpkgCommand", _args, callback, asyncState);
            }
            
            public void EndPerformOpkgCommand(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("PerformOpkgCommand", _args, result);
            }
            
            /// <summary>
            /// The meter id is the only argument. The reply lists the package versions for that
            /// meter.
            /// </summary>
            public System.IAsyncResult BeginGetOpkgPackageVersions(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetOpkgPackageVersions", _args, callback, asyncState);
            }
            
            public System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo> EndGetOpkgPackageVersions(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((System.Collections.Generic.List<Osprey.Common.DataContracts.OpkgPackageVersionInfo>)(base.EndInvoke("GetOpkgPackageVersions", _args, result)));
            }
            
            /// <summary>
            /// This is a void operation, so EndDeleteOpkgPackageCache returns nothing and only
            /// raises a fault if the call fails.
            /// </summary>
            public System.IAsyncResult BeginDeleteOpkgPackageCache(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("DeleteOpkgPackageCache", _args, callback, asyncState);
            }
            
            public void EndDeleteOpkgPackageCache(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteOpkgPackageCache", _args, result);
            }
            
            /// <summary>
            /// Read half of a get/set pair. The NetworkInfo returned by the End method has the same
            /// type that BeginSetNetworkInfo accepts, so a value read here can be edited and sent
            /// back.
            /// </summary>
            public System.IAsyncResult BeginGetNetworkInfo(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetNetworkInfo", _args, callback, asyncState);
            }
            
            public Osprey.Common.DataContracts.NetworkInfo EndGetNetworkInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((Osprey.Common.DataContracts.NetworkInfo)(base.EndInvoke("GetNetworkInfo", _args, result)));
            }
            
            /// <summary>
            /// The meter id goes in slot 0 and the NetworkInfo object in slot 1. The object is
            /// serialized as the caller holds it.
            /// </summary>
            public System.IAsyncResult BeginSetNetworkInfo(int meterId, Osprey.Common.DataContracts.NetworkInfo networkInfo, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = networkInfo;
                return base.BeginInvoke("SetNetworkInfo", _args, callback, asyncState);
            }
            
            public void EndSetNetworkInfo(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetNetworkInfo", _args, result);
            }
            
            /// <summary>
            /// Read half of another get/set pair. The MiscellaneousSettings type returned matches
            /// the one BeginSetMiscellaneousSettings accepts.
            /// </summary>
            public System.IAsyncResult BeginGetMiscellaneousSettings(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetMiscellaneousSettings", _args, callback, asyncState);
            }
            
            public Osprey.Common.DataContracts.MiscellaneousSettings EndGetMiscellaneousSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((Osprey.Common.DataContracts.MiscellaneousSettings)(base.EndInvoke("GetMiscellaneousSettings", _args, result)));
            }

            /// <summary>
            /// The meter id and the settings object fill slots 0 and 1.
            /// </summary>
            public System.IAsyncResult BeginSetMiscellaneousSettings(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = miscSettings;
                return base.BeginInvoke("SetMiscellaneousSettings", _args, callback, asyncState);
            }
            
            public void EndSetMiscellaneousSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetMiscellaneousSettings", _args, result);
            }
            
            /// <summary>
            /// The RegistrationStatus read here is a different type from the RegistrationSettings
            /// that SetRegistrationSettings accepts, so the result cannot be passed back directly
            /// the way the network and instrument settings can.
            /// </summary>
            public System.IAsyncResult BeginGetRegistrationStatus(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetRegistrationStatus", _args, callback, asyncState);
            }
            
            public Osprey.Common.DataContracts.RegistrationStatus EndGetRegistrationStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((Osprey.Common.DataContracts.RegistrationStatus)(base.EndInvoke("GetRegistrationStatus", _args, result)));
            }
            
            /// <summary>
            /// The meter id goes in slot 0 and the RegistrationSettings object in slot 1.
            /// </summary>
            public System.IAsyncResult BeginSetRegistrationSettings(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = registrationSettings;
                return base.BeginInvoke("SetRegistrationSettings", _args, callback, asyncState);
            }
            
            public void EndSetRegistrationSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetRegistrationSettings", _args, result);
            }

            /// <summary>
            /// Read half of a get/set pair whose InstrumentSettings type round-trips with
            /// BeginSetInstrumentSettings.
            /// </summary>
            public System.IAsyncResult BeginGetInstrumentSettings(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetInstrumentSettings", _args, callback, asyncState);
            }
            
            public Osprey.Common.DataContracts.InstrumentSettings EndGetInstrumentSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((Osprey.Common.DataContracts.InstrumentSettings)(base.EndInvoke("GetInstrumentSettings", _args, result)));
            }
            
            public System.IAsyncResult BeginSetInstrumentSettings(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = settings;
                return base.BeginInvoke("SetInstrumentSettings", _args, callback, asyncState);
            }
            
            public void EndSetInstrumentSettings(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetInstrumentSettings", _args, result);
            }
            
            /// <summary>
            /// The meter id is the only argument. The reply type InstrumentStatusInfo has no
            /// matching set operation in this channel.
            /// </summary>
            public System.IAsyncResult BeginGetInstrumentStatus(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetInstrumentStatus", _args, callback, asyncState);
            }
            
            public Osprey.Common.DataContracts.InstrumentStatusInfo EndGetInstrumentStatus(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((Osprey.Common.DataContracts.InstrumentStatusInfo)(base.EndInvoke("GetInstrumentStatus", _args, result)));
            }
            
            /// <summary>
            /// The variable name is a string in slot 1, after the meter id. The name is not checked
            /// here.
            /// </summary>
            public System.IAsyncResult BeginGetInstrumentEnvironmentVariable(int meterId, string name, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = name;
                return base.BeginInvoke("GetInstrumentEnvironmentVariable", _args, callback, asyncState);
            }
            
            /// <summary>
            /// The reply is returned as object, so this cast changes nothing. The caller has to
            /// inspect or cast the value itself, and null passes straight through.
            /// </summary>
            public object EndGetInstrumentEnvironmentVariable(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((object)(base.EndInvoke("GetInstrumentEnvironmentVariable", _args, result)));
            }
            
            /// <summary>
            /// value is typed object, so the runtime type of what the caller passes decides how it
            /// is serialized into slot 2.
            /// </summary>
            public System.IAsyncResult BeginSetInstrumentEnvironmentVariable(int meterId, string name, object value, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterId;
                _args[1] = name;
                _args[2] = value;
                return base.BeginInvoke("SetInstrumentEnvironmentVariable", _args, callback, asyncState);
            }
            
            public void EndSetInstrumentEnvironmentVariable(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetInstrumentEnvironmentVariable", _args, result);
            }

            /// <summary>
            /// This operation applies to a list of meter ids at once. Slots 0 to 3 hold the list,
            /// the username, the password and the AuthorisationLevels value, with the enum boxed as
            /// its enum type.
            /// </summary>
            public System.IAsyncResult BeginSetUserAuthentication(System.Collections.Generic.List<int> meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = meterIds;
                _args[1] = username;
                _args[2] = password;
                _args[3] = authorisationLevel;
                return base.BeginInvoke("SetUserAuthentication", _args, callback, asyncState);
            }
            
            public void EndSetUserAuthentication(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetUserAuthentication", _args, result);
            }
            
            /// <summary>
            /// The list of meter ids and one password fill two slots, so a single call sets the
            /// same password on every listed meter.
            /// </summary>
            public System.IAsyncResult BeginSetStandalonePassword(System.Collections.Generic.List<int> meterIds, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterIds;
                _args[1] = password;
                return base.BeginInvoke("SetStandalonePassword", _args, callback, asyncState);
            }
            
            public void EndSetStandalonePassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetStandalonePassword", _args, result);
            }

            /// <summary>
            /// port is a ushort, so only values from 0 to 65535 can be expressed, and it is boxed
            /// as ushort in slot 2. The enable flag follows in slot 3.
            /// </summary>
            public System.IAsyncResult BeginSetSNMPServer(System.Collections.Generic.List<int> meterIds, string ipAddress, ushort port, bool enable, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = meterIds;
                _args[1] = ipAddress;
                _args[2] = port;
                _args[3] = enable;
                return base.BeginInvoke("SetSNMPServer", _args, callback, asyncState);
            }
            
            public void EndSetSNMPServer(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetSNMPServer", _args, result);
            }
            
            /// <summary>
            /// Three slots: the meter id list, the server string and the password string, in that
            /// order.
            /// </summary>
            public System.IAsyncResult BeginSetRadiusServer(System.Collections.Generic.List<int> meterIds, string radiusServer, string radiusPassword, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterIds;
                _args[1] = radiusServer;
                _args[2] = radiusPassword;
                return base.BeginInvoke("SetRadiusServer", _args, callback, asyncState);
            }
            
            public void EndSetRadiusServer(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetRadiusServer", _args, result);
            }
            
            /// <summary>
            /// periodSeconds is a uint, so a negative period cannot be passed. For example, 300
            /// sends a five-minute period, boxed as uint in slot 1.
            /// </summary>
            public System.IAsyncResult BeginSetInactivityPeriod(System.Collections.Generic.List<int> meterIds, uint periodSeconds, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterIds;
                _args[1] = periodSeconds;
                return base.BeginInvoke("SetInactivityPeriod", _args, callback, asyncState);
            }
            
            public void EndSetInactivityPeriod(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetInactivityPeriod", _args, result);
            }
            
            /// <summary>
            /// The meter id list and one bool fill slots 0 and 1, so the same setting is sent for
            /// every listed meter.
            /// </summary>
            public System.IAsyncResult BeginSetInstrumentAuthenticationModel(System.Collections.Generic.List<int> meterIds, bool enable, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterIds;
                _args[1] = enable;
                return base.BeginInvoke("SetInstrumentAuthenticationModel", _args, callback, asyncState);
            }
            
            public void EndSetInstrumentAuthenticationModel(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetInstrumentAuthenticationModel", _args, result);
            }

            /// <summary>
            /// This is the single-meter read operation; the write operations around it take a list
            /// of meter ids instead of one int.
            /// </summary>
            public System.IAsyncResult BeginGetInstrumentUsers(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("GetInstrumentUsers", _args, callback, asyncState);
            }
            
            /// <summary>
            /// The reply is cast to List&lt;string&gt; of usernames, and a null reply passes as
            /// null.
            /// </summary>
            public System.Collections.Generic.List<string> EndGetInstrumentUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                return ((System.Collections.Generic.List<string>)(base.EndInvoke("GetInstrumentUsers", _args, result)));
            }
            
            /// <summary>
            /// Two lists, the meter ids and the usernames, go as separate slots. Nothing here pairs
            /// them up or checks their lengths.
            /// </summary>
            public System.IAsyncResult BeginDeleteInstrumentUsers(System.Collections.Generic.List<int> meterIds, System.Collections.Generic.List<string> usernames, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterIds;
                _args[1] = usernames;
                return base.BeginInvoke("DeleteInstrumentUsers", _args, callback, asyncState);
            }
            
            public void EndDeleteInstrumentUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteInstrumentUsers", _args, result);
            }
            
            /// <summary>
            /// Only the meter id is sent; this call takes no password argument of its own.
            /// </summary>
            public System.IAsyncResult BeginConnectWithDefaultFleetPassword(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("ConnectWithDefaultFleetPassword", _args, callback, asyncState);
            }
            
            public void EndConnectWithDefaultFleetPassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ConnectWithDefaultFleetPassword", _args, result);
            }
            
            /// <summary>
            /// The filename is sent only as a string. This method reads and sends no file content,
            /// unlike AddMeterFromMeterFile, which sends the bytes.
            /// </summary>
            public System.IAsyncResult BeginUploadNewDNPClassList(int meterId, string filename, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = filename;
                return base.BeginInvoke("UploadNewDNPClassList", _args, callback, asyncState);
            }
            
            public void EndUploadNewDNPClassList(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("UploadNewDNPClassList", _args, result);
            }

            /// <summary>
            /// The meter id is the only argument. The operation returns void, so EndDeleteMeter
            /// just confirms completion.
            /// </summary>
            public System.IAsyncResult BeginDeleteMeter(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("DeleteMeter", _args, callback, asyncState);
            }
            
            public void EndDeleteMeter(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteMeter", _args, result);
            }
            
            /// <summary>
            /// There are no arguments, so the caller has no way to say which meters the operation
            /// affects.
            /// </summary>
            public System.IAsyncResult BeginDeleteUnusedMeters(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                return base.BeginInvoke("DeleteUnusedMeters", _args, callback, asyncState);
            }
            
            public void EndDeleteUnusedMeters(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteUnusedMeters", _args, result);
            }

            /// <summary>
            /// db is a MeterDatabases enum value boxed in slot 1, after the meter id.
            /// </summary>
            public System.IAsyncResult BeginDeleteMeterDb(int meterId, Osprey.Common.DataContracts.MeterDatabases db, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = meterId;
                _args[1] = db;
                return base.BeginInvoke("DeleteMeterDb", _args, callback, asyncState);
            }
            
            public void EndDeleteMeterDb(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DeleteMeterDb", _args, result);
            }
            
            /// <summary>
            /// Three slots: the meter id, the apn string and the watchdog IP string. Both strings
            /// are sent as given.
            /// </summary>
            public System.IAsyncResult BeginEnableModem(int meterId, string apn, string watchdogIp, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterId;
                _args[1] = apn;
                _args[2] = watchdogIp;
                return base.BeginInvoke("EnableModem", _args, callback, asyncState);
            }
            
            public void EndEnableModem(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("EnableModem", _args, result);
            }
            
            /// <summary>
            /// Only the meter id is needed to undo EnableModem, so none of the modem strings are
            /// sent.
            /// </summary>
            public System.IAsyncResult BeginDisableModem(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("DisableModem", _args, callback, asyncState);
            }
            
            public void EndDisableModem(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DisableModem", _args, result);
            }
            
            /// <summary>
            /// Access point mode sends three values: meter id, ssid and passphrase.
            /// </summary>
            public System.IAsyncResult BeginEnableWifiAccessPoint(int meterId, string ssid, string passphrase, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = meterId;
                _args[1] = ssid;
                _args[2] = passphrase;
                return base.BeginInvoke("EnableWifiAccessPoint", _args, callback, asyncState);
            }
            
            public void EndEnableWifiAccessPoint(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("EnableWifiAccessPoint", _args, result);
            }
            
            /// <summary>
            /// Infrastructure mode adds watchdogAddress as a fourth slot, so its argument array has
            /// four elements where EnableWifiAccessPoint's has three.
            /// </summary>
            public System.IAsyncResult BeginEnableWifiInfrastructure(int meterId, string ssid, string passphrase, string watchdogAddress, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = meterId;
                _args[1] = ssid;
                _args[2] = passphrase;
                _args[3] = watchdogAddress;
                return base.BeginInvoke("EnableWifiInfrastructure", _args, callback, asyncState);
            }
            
            public void EndEnableWifiInfrastructure(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("EnableWifiInfrastructure", _args, result);
            }
            
            /// <summary>
            /// The meter id alone is sent, and the call covers both Wi-Fi modes enabled above.
            /// </summary>
            public System.IAsyncResult BeginDisableWifi(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("DisableWifi", _args, callback, asyncState);
            }
            
            public void EndDisableWifi(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("DisableWifi", _args, result);
            }
            
            /// <summary>
            /// Only the meter id is sent. The mode being set comes from the operation name, not
            /// from any parameter.
            /// </summary>
            public System.IAsyncResult BeginSetBillingCalibrationMode(int meterId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = meterId;
                return base.BeginInvoke("SetBillingCalibrationMode", _args, callback, asyncState);
            }
            
            /// <summary>
            /// This is a void operation, so completion without an exception is the only result the
            /// caller receives.
            /// </summary>
            public void EndSetBillingCalibrationMode(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SetBillingCalibrationMode", _args, result);
            }
        }
    }
}
