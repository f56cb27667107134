/*
 * Exposes the remote OspreyConfigService contract to the WPF client in three calling styles.
 * Blocking methods forward straight to ClientBase.Channel. Begin/End pairs hand the channel's
 * IAsyncResult back to the caller. XxxAsync methods report through a matching XxxCompleted event.
 * For the event style, XxxAsync creates three delegates on first use, boxes its arguments into an
 * object array and gives them to ClientBase.InvokeAsync. The base class calls OnBeginXxx, which
 * unboxes the array by position and calls BeginXxx, then OnEndXxx, which wraps any return value in
 * a one-element array. Finally it posts OnXxxCompleted, which builds the typed event arguments and
 * raises the event if a handler is attached.
 */
namespace Osprey.Common.Services.WPF.OspreyLightServiceReference {
    /// <summary>
    /// Derives from ClientBase&lt;OspreyConfigService&gt;, which creates and owns the channel, and
    /// also implements OspreyConfigService itself, so an instance can be passed wherever the
    /// contract interface is expected. DebuggerStepThrough makes the debugger step over these
    /// forwarding methods instead of into them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OspreyConfigServiceClient : System.ServiceModel.ClientBase<OspreyConfigService>, OspreyConfigService {
        
        /// <summary>
        /// Cached begin step for ListConfigAsync. It stays null until the first ListConfigAsync
        /// call wraps OnBeginListConfig in it, and later calls reuse that same instance. It goes to
        /// ClientBase.InvokeAsync together with the two fields below. InvokeAsync pairs whatever
        /// begin, end and completion callbacks it receives, so all three must belong to the same
        /// operation.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginListConfigDelegate;
        
        /// <summary>
        /// Cached end step for ListConfigAsync, built around OnEndListConfig. InvokeAsync calls it
        /// with the IAsyncResult produced by the begin step. It keeps the object array that comes
        /// back and later presents it as Results in the completion arguments.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndListConfigDelegate;

        /// <summary>
        /// Cached completion callback for ListConfigAsync. InvokeAsync posts it through the
        /// AsyncOperation it creates for the call, so OnListConfigCompleted runs on the
        /// synchronization context that was current when ListConfigAsync was called. When the call
        /// is started from WPF UI code, that is the dispatcher thread.
        /// </summary>
        private System.Threading.SendOrPostCallback onListConfigCompletedDelegate;

        /// <summary>
        /// Begin, end and completion delegates for UpdateConfigAsync, filled in lazily like the
        /// ListConfig triple. Its end delegate returns null because UpdateConfig produces no value.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginUpdateConfigDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndUpdateConfigDelegate;

        private System.Threading.SendOrPostCallback onUpdateConfigCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginListCulturesDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndListCulturesDelegate;

        private System.Threading.SendOrPostCallback onListCulturesCompletedDelegate;

        /// <summary>
        /// Delegate triple for GetOspreyParameterTreeAsync. Its end step boxes a GraphNode
        /// reference into the result array.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetOspreyParameterTreeDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetOspreyParameterTreeDelegate;
        
        private System.Threading.SendOrPostCallback onGetOspreyParameterTreeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetAutoRetrieveDataDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetAutoRetrieveDataDelegate;
        
        private System.Threading.SendOrPostCallback onGetAutoRetrieveDataCompletedDelegate;

        /// <summary>
        /// Delegate triple for SetAutoRetrieveDataAsync. The begin step unboxes a bool from
        /// position 0 of the input array.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetAutoRetrieveDataDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetAutoRetrieveDataDelegate;
        
        private System.Threading.SendOrPostCallback onSetAutoRetrieveDataCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetSyncLegacyInstrumentClockOnDownloadDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetSyncLegacyInstrumentClockOnDownloadDelegate;
        
        private System.Threading.SendOrPostCallback onGetSyncLegacyInstrumentClockOnDownloadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetSyncLegacyInstrumentClockOnDownloadDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetSyncLegacyInstrumentClockOnDownloadDelegate;
        
        private System.Threading.SendOrPostCallback onSetSyncLegacyInstrumentClockOnDownloadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetSaveDOCXReportGraphsAsImagesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetSaveDOCXReportGraphsAsImagesDelegate;
        
        private System.Threading.SendOrPostCallback onGetSaveDOCXReportGraphsAsImagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetSaveDOCXReportGraphsAsImagesDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetSaveDOCXReportGraphsAsImagesDelegate;
        
        private System.Threading.SendOrPostCallback onSetSaveDOCXReportGraphsAsImagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportEnabledDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportEnabledDelegate;
        
        private System.Threading.SendOrPostCallback onGetElvolioExportEnabledCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportSecondaryDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportSecondaryDelegate;
        
        private System.Threading.SendOrPostCallback onGetElvolioExportSecondaryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetElvolioExportSecondaryDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetElvolioExportSecondaryDelegate;
        
        private System.Threading.SendOrPostCallback onSetElvolioExportSecondaryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportPathDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportPathDelegate;
        
        private System.Threading.SendOrPostCallback onGetElvolioExportPathCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetElvolioExportPathDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetElvolioExportPathDelegate;
        
        private System.Threading.SendOrPostCallback onSetElvolioExportPathCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportMinutesDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportMinutesDelegate;
        
        private System.Threading.SendOrPostCallback onGetElvolioExportMinutesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetElvolioExportMinutesDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetElvolioExportMinutesDelegate;
        
        private System.Threading.SendOrPostCallback onSetElvolioExportMinutesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetElvolioExportEventDelayMinutesDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetElvolioExportEventDelayMinutesDelegate;
        
        private System.Threading.SendOrPostCallback onGetElvolioExportEventDelayMinutesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetElvolioExportEventDelayMinutesDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetElvolioExportEventDelayMinutesDelegate;
        
        private System.Threading.SendOrPostCallback onSetElvolioExportEventDelayMinutesCompletedDelegate;
        
        /// <summary>
        /// Delegate triple for GetAppSettingsAsync. The result array carries the service's
        /// string-to-string dictionary by reference.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetAppSettingsDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetAppSettingsDelegate;

        private System.Threading.SendOrPostCallback onGetAppSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetGraphDataWindowDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetGraphDataWindowDelegate;
        
        private System.Threading.SendOrPostCallback onGetGraphDataWindowCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetGraphDataWindowDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetGraphDataWindowDelegate;
        
        private System.Threading.SendOrPostCallback onSetGraphDataWindowCompletedDelegate;
        
        /// <summary>
        /// Delegate triple for SetEnvironmentVariableAsync. This is one of the two operations whose
        /// input array holds two values, name then value, read back in that order.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetEnvironmentVariableDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetEnvironmentVariableDelegate;
        
        private System.Threading.SendOrPostCallback onSetEnvironmentVariableCompletedDelegate;

        /// <summary>
        /// Delegate triple for GetEnvironmentVariableAsync, the other two-input operation. Its
        /// input array holds name at position 0 and defaultValue at position 1.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetEnvironmentVariableDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetEnvironmentVariableDelegate;
        
        private System.Threading.SendOrPostCallback onGetEnvironmentVariableCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginAuthenticateMeterUserDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndAuthenticateMeterUserDelegate;
        
        private System.Threading.SendOrPostCallback onAuthenticateMeterUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginAuthenticateOspreyUserDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndAuthenticateOspreyUserDelegate;
        
        private System.Threading.SendOrPostCallback onAuthenticateOspreyUserCompletedDelegate;

        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginLogoutOspreyAndMeterUsersDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndLogoutOspreyAndMeterUsersDelegate;
        
        private System.Threading.SendOrPostCallback onLogoutOspreyAndMeterUsersCompletedDelegate;
        
        /// <summary>
        /// Delegate triple for IsOspreyUserAdministratorAsync. The begin step reads a
        /// UserAuthentication object, and the end step boxes a bool.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginIsOspreyUserAdministratorDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndIsOspreyUserAdministratorDelegate;
        
        private System.Threading.SendOrPostCallback onIsOspreyUserAdministratorCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetUserAuthenticationDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetUserAuthenticationDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserAuthenticationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginGetCurrentLogLevelDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndGetCurrentLogLevelDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentLogLevelCompletedDelegate;
        
        /// <summary>
        /// Delegate triple for SetCurrentLogLevelAsync, the last operation in the class. A
        /// LogLevelEnum value is boxed into and unboxed from position 0.
        /// </summary>
        private System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate onBeginSetCurrentLogLevelDelegate;
        
        private System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate onEndSetCurrentLogLevelDelegate;
        
        private System.Threading.SendOrPostCallback onSetCurrentLogLevelCompletedDelegate;
        
        /// <summary>
        /// Takes the binding and address for the OspreyConfigService contract from the application
        /// configuration. If no endpoint for the contract is configured, the ClientBase constructor
        /// throws InvalidOperationException. The channel itself is created later, on first use of
        /// Channel or an operation.
        /// </summary>
        public OspreyConfigServiceClient() {
        }
        
        /// <summary>
        /// Chooses an endpoint element by name from configuration. Use it when more than one
        /// endpoint for the contract is declared and the default constructor cannot pick one.
        /// </summary>
        public OspreyConfigServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Uses the named configuration endpoint for its binding, but replaces its address with
        /// remoteAddress, given as a URI string. This lets the same binding settings target another
        /// host.
        /// </summary>
        public OspreyConfigServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, but it takes an EndpointAddress object. That object can
        /// also carry identity and address headers besides the URI.
        /// </summary>
        public OspreyConfigServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Builds the client entirely in code from a binding and an address, so the application
        /// configuration needs no entry for this contract.
        /// </summary>
        public OspreyConfigServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// Raised by OnListConfigCompleted when a ListConfigAsync call finishes, whether or not it
        /// succeeded. Handlers should check Error and Cancelled before using the returned
        /// configuration. They can compare UserState to tell overlapping calls apart.
        /// </summary>
        public event System.EventHandler<ListConfigCompletedEventArgs> ListConfigCompleted;
        
        /// <summary>
        /// The argument type has no result property because UpdateConfig returns nothing.
        /// AsyncCompletedEventArgs with Error, Cancelled and UserState describes the whole outcome.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UpdateConfigCompleted;
        
        public event System.EventHandler<ListCulturesCompletedEventArgs> ListCulturesCompleted;
        
        public event System.EventHandler<GetOspreyParameterTreeCompletedEventArgs> GetOspreyParameterTreeCompleted;
        
        /// <summary>
        /// Carries the boolean read by GetAutoRetrieveData. It is posted back on the caller's
        /// synchronization context, so a WPF handler can update bound controls directly.
        /// </summary>
        public event System.EventHandler<GetAutoRetrieveDataCompletedEventArgs> GetAutoRetrieveDataCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAutoRetrieveDataCompleted;
        
        public event System.EventHandler<GetSyncLegacyInstrumentClockOnDownloadCompletedEventArgs> GetSyncLegacyInstrumentClockOnDownloadCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSyncLegacyInstrumentClockOnDownloadCompleted;
        
        public event System.EventHandler<GetSaveDOCXReportGraphsAsImagesCompletedEventArgs> GetSaveDOCXReportGraphsAsImagesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSaveDOCXReportGraphsAsImagesCompleted;
        
        public event System.EventHandler<GetElvolioExportEnabledCompletedEventArgs> GetElvolioExportEnabledCompleted;
        
        public event System.EventHandler<GetElvolioExportSecondaryCompletedEventArgs> GetElvolioExportSecondaryCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetElvolioExportSecondaryCompleted;
        
        public event System.EventHandler<GetElvolioExportPathCompletedEventArgs> GetElvolioExportPathCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetElvolioExportPathCompleted;
        
        public event System.EventHandler<GetElvolioExportMinutesCompletedEventArgs> GetElvolioExportMinutesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetElvolioExportMinutesCompleted;
        
        public event System.EventHandler<GetElvolioExportEventDelayMinutesCompletedEventArgs> GetElvolioExportEventDelayMinutesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetElvolioExportEventDelayMinutesCompleted;
        
        /// <summary>
        /// Delivers the dictionary from GetAppSettings through GetAppSettingsCompletedEventArgs,
        /// built from the one-element result array.
        /// </summary>
        public event System.EventHandler<GetAppSettingsCompletedEventArgs> GetAppSettingsCompleted;
        
        public event System.EventHandler<GetGraphDataWindowCompletedEventArgs> GetGraphDataWindowCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetGraphDataWindowCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEnvironmentVariableCompleted;
        
        /// <summary>
        /// Delivers the object that the service returns for GetEnvironmentVariableAsync. Its
        /// runtime type depends on what the service sends, so handlers must test it before casting.
        /// </summary>
        public event System.EventHandler<GetEnvironmentVariableCompletedEventArgs> GetEnvironmentVariableCompleted;
        
        /// <summary>
        /// Reports the end of AuthenticateMeterUserAsync. Because the operation returns void, a
        /// handler learns the outcome only from Error and Cancelled.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AuthenticateMeterUserCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AuthenticateOspreyUserCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogoutOspreyAndMeterUsersCompleted;
        
        /// <summary>
        /// Carries the boolean answer of IsOspreyUserAdministratorAsync for the UserAuthentication
        /// passed in.
        /// </summary>
        public event System.EventHandler<IsOspreyUserAdministratorCompletedEventArgs> IsOspreyUserAdministratorCompleted;
        
        public event System.EventHandler<GetUserAuthenticationCompletedEventArgs> GetUserAuthenticationCompleted;
        
        public event System.EventHandler<GetCurrentLogLevelCompletedEventArgs> GetCurrentLogLevelCompleted;
        
        /// <summary>
        /// Last of the completion events. It carries no result because SetCurrentLogLevel returns
        /// void.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetCurrentLogLevelCompleted;
        
        /// <summary>
        /// Blocking form: the calling thread waits until the service replies or the binding's send
        /// timeout expires. Called from the WPF UI thread, it stalls the window for that whole
        /// time. ListConfigAsync avoids that by returning at once.
        /// </summary>
        public Osprey.Common.DataContracts.OspreyConfig ListConfig() {
            return base.Channel.ListConfig();
        }
        
        /// <summary>
        /// Starts the call on the channel and returns at once. The IAsyncResult must later be
        /// passed to EndListConfig on this same client. That End call blocks if the reply has not
        /// arrived yet and throws any error from the call. The EditorBrowsable attribute hides this
        /// pair from ordinary IntelliSense in favour of ListConfigAsync.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListConfig(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListConfig(callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginListConfig and returns the deserialized configuration.
        /// OnEndListConfig reaches the channel through this method as well.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.OspreyConfig EndListConfig(System.IAsyncResult result) {
            return base.Channel.EndListConfig(result);
        }
        
        /// <summary>
        /// Begin step given to InvokeAsync. ListConfigAsync passes null as the input array, so
        /// inValues is not read here. callback is the base class's completion hook and asyncState
        /// its bookkeeping object; both are passed through unchanged so the base class can find its
        /// call again.
        /// </summary>
        private System.IAsyncResult OnBeginListConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginListConfig(callback, asyncState);
        }
        
        /// <summary>
        /// End step, which InvokeAsync calls once the channel signals completion. The return value
        /// goes into a one-element array, and OnListConfigCompleted receives that array as
        /// e.Results. If EndListConfig throws, InvokeAsync records the exception as the call's
        /// Error instead of letting it escape on the I/O thread.
        /// </summary>
        private object[] OnEndListConfig(System.IAsyncResult result) {
            Osprey.Common.DataContracts.OspreyConfig retVal = this.EndListConfig(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback, run on the captured synchronization context. If no handler is
        /// attached to ListConfigCompleted, the outcome, including any error, is dropped without
        /// notice.
        /// </summary>
        private void OnListConfigCompleted(object state) {
            if ((this.ListConfigCompleted != null)) {
                // state is the InvokeAsyncCompletedEventArgs built by the base class. It holds the
                // array from OnEndListConfig as Results, or null when ending the call threw, along
                // with Error, Cancelled and UserState.
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                // Rewraps the base arguments into ListConfigCompletedEventArgs, which passes
                // Results, Error, Cancelled and UserState on to handlers unchanged.
                this.ListConfigCompleted(this, new ListConfigCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the call with a null user state. Every completion from this overload therefore
        /// carries UserState as null, so a handler cannot tell two such calls apart.
        /// </summary>
        public void ListConfigAsync() {
            this.ListConfigAsync(null);
        }
        
        /// <summary>
        /// Event-based entry point: it returns immediately and reports through ListConfigCompleted.
        /// userState is not read here; it is passed to InvokeAsync and comes back as e.UserState,
        /// so a handler can match a completion to the call that started it.
        /// </summary>
        public void ListConfigAsync(object userState) {
            // The three delegates are created on the first call and kept in fields, so later calls
            // reuse them instead of allocating new ones.
            if ((this.onBeginListConfigDelegate == null)) {
                this.onBeginListConfigDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginListConfig);
            }
            if ((this.onEndListConfigDelegate == null)) {
                this.onEndListConfigDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndListConfig);
            }
            if ((this.onListConfigCompletedDelegate == null)) {
                this.onListConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListConfigCompleted);
            }
            // Passes a null input array because ListConfig takes no arguments. InvokeAsync calls
            // the begin delegate straight away and the end delegate when the reply arrives, then
            // posts the completion delegate.
            base.InvokeAsync(this.onBeginListConfigDelegate, null, this.onEndListConfigDelegate, this.onListConfigCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the whole OspreyConfig object and blocks until the call returns. Nothing comes
        /// back, so a problem reported by the service appears as an exception from this call.
        /// </summary>
        public void UpdateConfig(Osprey.Common.DataContracts.OspreyConfig config) {
            base.Channel.UpdateConfig(config);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateConfig(Osprey.Common.DataContracts.OspreyConfig config, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateConfig(config, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUpdateConfig(System.IAsyncResult result) {
            base.Channel.EndUpdateConfig(result);
        }
        
        /// <summary>
        /// Position 0 of inValues holds the config that UpdateConfigAsync put there. The cast is a
        /// reference conversion, so a null config stays null when it is passed on to
        /// BeginUpdateConfig.
        /// </summary>
        private System.IAsyncResult OnBeginUpdateConfig(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.OspreyConfig config = ((Osprey.Common.DataContracts.OspreyConfig)(inValues[0]));
            return this.BeginUpdateConfig(config, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null rather than an array because there is no result. OnUpdateConfigCompleted
        /// builds AsyncCompletedEventArgs and does not read Results.
        /// </summary>
        private object[] OnEndUpdateConfig(System.IAsyncResult result) {
            this.EndUpdateConfig(result);
            return null;
        }
        
        /// <summary>
        /// Reports completion without a value. A handler sees success as Error being null with
        /// Cancelled false.
        /// </summary>
        private void OnUpdateConfigCompleted(object state) {
            if ((this.UpdateConfigCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.UpdateConfigCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateConfigAsync(Osprey.Common.DataContracts.OspreyConfig config) {
            this.UpdateConfigAsync(config, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as ListConfigAsync, but here the begin step reads its argument
        /// back from the input array.
        /// </summary>
        public void UpdateConfigAsync(Osprey.Common.DataContracts.OspreyConfig config, object userState) {
            if ((this.onBeginUpdateConfigDelegate == null)) {
                this.onBeginUpdateConfigDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginUpdateConfig);
            }
            if ((this.onEndUpdateConfigDelegate == null)) {
                this.onEndUpdateConfigDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndUpdateConfig);
            }
            if ((this.onUpdateConfigCompletedDelegate == null)) {
                this.onUpdateConfigCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateConfigCompleted);
            }
            // Puts the config reference into a new one-element array. OnBeginUpdateConfig reads it
            // back from index 0, so the position used here and there must stay the same.
            base.InvokeAsync(this.onBeginUpdateConfigDelegate, new object[] {
                        config}, this.onEndUpdateConfigDelegate, this.onUpdateConfigCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the array of OspreyCulture that the service sends. The client does no checks, so
        /// a null or empty array is handed on as received.
        /// </summary>
        public Osprey.Common.DataContracts.OspreyCulture[] ListCultures() {
            return base.Channel.ListCultures();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginListCultures(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginListCultures(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.OspreyCulture[] EndListCultures(System.IAsyncResult result) {
            return base.Channel.EndListCultures(result);
        }
        
        private System.IAsyncResult OnBeginListCultures(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginListCultures(callback, asyncState);
        }
        
        /// <summary>
        /// Puts the culture array into index 0 of the result array. The array is stored by
        /// reference, not copied.
        /// </summary>
        private object[] OnEndListCultures(System.IAsyncResult result) {
            Osprey.Common.DataContracts.OspreyCulture[] retVal = this.EndListCultures(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises ListCulturesCompleted only if a handler is attached. Otherwise the array is
        /// discarded.
        /// </summary>
        private void OnListCulturesCompleted(object state) {
            if ((this.ListCulturesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.ListCulturesCompleted(this, new ListCulturesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ListCulturesAsync() {
            this.ListCulturesAsync(null);
        }
        
        /// <summary>
        /// Starts ListCultures through InvokeAsync with no input values. The result reaches
        /// ListCulturesCompleted as index 0 of e.Results.
        /// </summary>
        public void ListCulturesAsync(object userState) {
            if ((this.onBeginListCulturesDelegate == null)) {
                this.onBeginListCulturesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginListCultures);
            }
            if ((this.onEndListCulturesDelegate == null)) {
                this.onEndListCulturesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndListCultures);
            }
            if ((this.onListCulturesCompletedDelegate == null)) {
                this.onListCulturesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnListCulturesCompleted);
            }
            base.InvokeAsync(this.onBeginListCulturesDelegate, null, this.onEndListCulturesDelegate, this.onListCulturesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches a GraphNode from the service. The client forwards it as received and checks
        /// nothing about it.
        /// </summary>
        public Osprey.Common.DataContracts.GraphNode GetOspreyParameterTree() {
            return base.Channel.GetOspreyParameterTree();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetOspreyParameterTree(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetOspreyParameterTree(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.GraphNode EndGetOspreyParameterTree(System.IAsyncResult result) {
            return base.Channel.EndGetOspreyParameterTree(result);
        }
        
        private System.IAsyncResult OnBeginGetOspreyParameterTree(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetOspreyParameterTree(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the GraphNode in the result array. If EndGetOspreyParameterTree throws, this
        /// method returns no array and the exception becomes the completion's Error instead.
        /// </summary>
        private object[] OnEndGetOspreyParameterTree(System.IAsyncResult result) {
            Osprey.Common.DataContracts.GraphNode retVal = this.EndGetOspreyParameterTree(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the base arguments into GetOspreyParameterTreeCompletedEventArgs on the
        /// captured context before raising the event.
        /// </summary>
        private void OnGetOspreyParameterTreeCompleted(object state) {
            if ((this.GetOspreyParameterTreeCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetOspreyParameterTreeCompleted(this, new GetOspreyParameterTreeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetOspreyParameterTreeAsync() {
            this.GetOspreyParameterTreeAsync(null);
        }
        
        public void GetOspreyParameterTreeAsync(object userState) {
            if ((this.onBeginGetOspreyParameterTreeDelegate == null)) {
                this.onBeginGetOspreyParameterTreeDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetOspreyParameterTree);
            }
            if ((this.onEndGetOspreyParameterTreeDelegate == null)) {
                this.onEndGetOspreyParameterTreeDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetOspreyParameterTree);
            }
            if ((this.onGetOspreyParameterTreeCompletedDelegate == null)) {
                this.onGetOspreyParameterTreeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetOspreyParameterTreeCompleted);
            }
            base.InvokeAsync(this.onBeginGetOspreyParameterTreeDelegate, null, this.onEndGetOspreyParameterTreeDelegate, this.onGetOspreyParameterTreeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of a boolean setting. Its matching write is SetAutoRetrieveData.
        /// </summary>
        public bool GetAutoRetrieveData() {
            return base.Channel.GetAutoRetrieveData();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAutoRetrieveData(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAutoRetrieveData(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetAutoRetrieveData(System.IAsyncResult result) {
            return base.Channel.EndGetAutoRetrieveData(result);
        }
        
        private System.IAsyncResult OnBeginGetAutoRetrieveData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAutoRetrieveData(callback, asyncState);
        }
        
        /// <summary>
        /// The bool result is boxed so it fits the object array.
        /// GetAutoRetrieveDataCompletedEventArgs receives that array as e.Results.
        /// </summary>
        private object[] OnEndGetAutoRetrieveData(System.IAsyncResult result) {
            bool retVal = this.EndGetAutoRetrieveData(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAutoRetrieveDataCompleted on the captured context. With no subscriber, the
        /// value read from the service is dropped.
        /// </summary>
        private void OnGetAutoRetrieveDataCompleted(object state) {
            if ((this.GetAutoRetrieveDataCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAutoRetrieveDataCompleted(this, new GetAutoRetrieveDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAutoRetrieveDataAsync() {
            this.GetAutoRetrieveDataAsync(null);
        }
        
        public void GetAutoRetrieveDataAsync(object userState) {
            if ((this.onBeginGetAutoRetrieveDataDelegate == null)) {
                this.onBeginGetAutoRetrieveDataDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetAutoRetrieveData);
            }
            if ((this.onEndGetAutoRetrieveDataDelegate == null)) {
                this.onEndGetAutoRetrieveDataDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetAutoRetrieveData);
            }
            if ((this.onGetAutoRetrieveDataCompletedDelegate == null)) {
                this.onGetAutoRetrieveDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAutoRetrieveDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetAutoRetrieveDataDelegate, null, this.onEndGetAutoRetrieveDataDelegate, this.onGetAutoRetrieveDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking write of the boolean setting. The value is sent as given, and nothing is
        /// returned.
        /// </summary>
        public void SetAutoRetrieveData(bool autoRetrieveData) {
            base.Channel.SetAutoRetrieveData(autoRetrieveData);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAutoRetrieveData(bool autoRetrieveData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAutoRetrieveData(autoRetrieveData, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAutoRetrieveData(System.IAsyncResult result) {
            base.Channel.EndSetAutoRetrieveData(result);
        }
        
        /// <summary>
        /// Unboxes index 0 as bool. SetAutoRetrieveDataAsync boxed a bool there, so the types
        /// match. A value of another type in that slot would make the unboxing throw
        /// InvalidCastException before the call starts.
        /// </summary>
        private System.IAsyncResult OnBeginSetAutoRetrieveData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool autoRetrieveData = ((bool)(inValues[0]));
            return this.BeginSetAutoRetrieveData(autoRetrieveData, callback, asyncState);
        }
        
        private object[] OnEndSetAutoRetrieveData(System.IAsyncResult result) {
            this.EndSetAutoRetrieveData(result);
            return null;
        }
        
        private void OnSetAutoRetrieveDataCompleted(object state) {
            if ((this.SetAutoRetrieveDataCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAutoRetrieveDataCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAutoRetrieveDataAsync(bool autoRetrieveData) {
            this.SetAutoRetrieveDataAsync(autoRetrieveData, null);
        }
        
        /// <summary>
        /// Worked case: SetAutoRetrieveDataAsync(true) builds inValues as { true } boxed.
        /// OnBeginSetAutoRetrieveData unboxes it and calls BeginSetAutoRetrieveData(true, callback,
        /// asyncState). Completion then arrives as SetAutoRetrieveDataCompleted without a result.
        /// </summary>
        public void SetAutoRetrieveDataAsync(bool autoRetrieveData, object userState) {
            if ((this.onBeginSetAutoRetrieveDataDelegate == null)) {
                this.onBeginSetAutoRetrieveDataDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetAutoRetrieveData);
            }
            if ((this.onEndSetAutoRetrieveDataDelegate == null)) {
                this.onEndSetAutoRetrieveDataDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetAutoRetrieveData);
            }
            if ((this.onSetAutoRetrieveDataCompletedDelegate == null)) {
                this.onSetAutoRetrieveDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAutoRetrieveDataCompleted);
            }
            base.InvokeAsync(this.onBeginSetAutoRetrieveDataDelegate, new object[] {
                        autoRetrieveData}, this.onEndSetAutoRetrieveDataDelegate, this.onSetAutoRetrieveDataCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the boolean named SyncLegacyInstrumentClockOnDownload.
        /// SetSyncLegacyInstrumentClockOnDownload writes it.
        /// </summary>
        public bool GetSyncLegacyInstrumentClockOnDownload() {
            return base.Channel.GetSyncLegacyInstrumentClockOnDownload();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSyncLegacyInstrumentClockOnDownload(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSyncLegacyInstrumentClockOnDownload(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
            return base.Channel.EndGetSyncLegacyInstrumentClockOnDownload(result);
        }
        
        private System.IAsyncResult OnBeginGetSyncLegacyInstrumentClockOnDownload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSyncLegacyInstrumentClockOnDownload(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the bool result into a one-element array for InvokeAsync to keep until completion.
        /// </summary>
        private object[] OnEndGetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
            bool retVal = this.EndGetSyncLegacyInstrumentClockOnDownload(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Hands the boxed result to GetSyncLegacyInstrumentClockOnDownloadCompletedEventArgs
        /// together with Error, Cancelled and UserState.
        /// </summary>
        private void OnGetSyncLegacyInstrumentClockOnDownloadCompleted(object state) {
            if ((this.GetSyncLegacyInstrumentClockOnDownloadCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSyncLegacyInstrumentClockOnDownloadCompleted(this, new GetSyncLegacyInstrumentClockOnDownloadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSyncLegacyInstrumentClockOnDownloadAsync() {
            this.GetSyncLegacyInstrumentClockOnDownloadAsync(null);
        }
        
        public void GetSyncLegacyInstrumentClockOnDownloadAsync(object userState) {
            if ((this.onBeginGetSyncLegacyInstrumentClockOnDownloadDelegate == null)) {
                this.onBeginGetSyncLegacyInstrumentClockOnDownloadDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetSyncLegacyInstrumentClockOnDownload);
            }
            if ((this.onEndGetSyncLegacyInstrumentClockOnDownloadDelegate == null)) {
                this.onEndGetSyncLegacyInstrumentClockOnDownloadDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetSyncLegacyInstrumentClockOnDownload);
            }
            if ((this.onGetSyncLegacyInstrumentClockOnDownloadCompletedDelegate == null)) {
                this.onGetSyncLegacyInstrumentClockOnDownloadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSyncLegacyInstrumentClockOnDownloadCompleted);
            }
            base.InvokeAsync(this.onBeginGetSyncLegacyInstrumentClockOnDownloadDelegate, null, this.onEndGetSyncLegacyInstrumentClockOnDownloadDelegate, this.onGetSyncLegacyInstrumentClockOnDownloadCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking write of the sync flag. The bool is forwarded to the channel unchanged.
        /// </summary>
        public void SetSyncLegacyInstrumentClockOnDownload(bool sync) {
            base.Channel.SetSyncLegacyInstrumentClockOnDownload(sync);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSyncLegacyInstrumentClockOnDownload(bool sync, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSyncLegacyInstrumentClockOnDownload(sync, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
            base.Channel.EndSetSyncLegacyInstrumentClockOnDownload(result);
        }
        
        /// <summary>
        /// Reads the flag back from index 0, where SetSyncLegacyInstrumentClockOnDownloadAsync put
        /// it.
        /// </summary>
        private System.IAsyncResult OnBeginSetSyncLegacyInstrumentClockOnDownload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool sync = ((bool)(inValues[0]));
            return this.BeginSetSyncLegacyInstrumentClockOnDownload(sync, callback, asyncState);
        }
        
        private object[] OnEndSetSyncLegacyInstrumentClockOnDownload(System.IAsyncResult result) {
            this.EndSetSyncLegacyInstrumentClockOnDownload(result);
            return null;
        }
        
        private void OnSetSyncLegacyInstrumentClockOnDownloadCompleted(object state) {
            if ((this.SetSyncLegacyInstrumentClockOnDownloadCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSyncLegacyInstrumentClockOnDownloadCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSyncLegacyInstrumentClockOnDownloadAsync(bool sync) {
            this.SetSyncLegacyInstrumentClockOnDownloadAsync(sync, null);
        }
        
        /// <summary>
        /// Packs sync as the single input value. The begin step above reads it back from index 0.
        /// </summary>
        public void SetSyncLegacyInstrumentClockOnDownloadAsync(bool sync, object userState) {
            if ((this.onBeginSetSyncLegacyInstrumentClockOnDownloadDelegate == null)) {
                this.onBeginSetSyncLegacyInstrumentClockOnDownloadDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetSyncLegacyInstrumentClockOnDownload);
            }
            if ((this.onEndSetSyncLegacyInstrumentClockOnDownloadDelegate == null)) {
                this.onEndSetSyncLegacyInstrumentClockOnDownloadDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetSyncLegacyInstrumentClockOnDownload);
            }
            if ((this.onSetSyncLegacyInstrumentClockOnDownloadCompletedDelegate == null)) {
                this.onSetSyncLegacyInstrumentClockOnDownloadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSyncLegacyInstrumentClockOnDownloadCompleted);
            }
            base.InvokeAsync(this.onBeginSetSyncLegacyInstrumentClockOnDownloadDelegate, new object[] {
                        sync}, this.onEndSetSyncLegacyInstrumentClockOnDownloadDelegate, this.onSetSyncLegacyInstrumentClockOnDownloadCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the boolean SaveDOCXReportGraphsAsImages setting.
        /// </summary>
        public bool GetSaveDOCXReportGraphsAsImages() {
            return base.Channel.GetSaveDOCXReportGraphsAsImages();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSaveDOCXReportGraphsAsImages(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSaveDOCXReportGraphsAsImages(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
            return base.Channel.EndGetSaveDOCXReportGraphsAsImages(result);
        }
        
        private System.IAsyncResult OnBeginGetSaveDOCXReportGraphsAsImages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetSaveDOCXReportGraphsAsImages(callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the bool in the result array, to become e.Results in the completion callback.
        /// </summary>
        private object[] OnEndGetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
            bool retVal = this.EndGetSaveDOCXReportGraphsAsImages(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSaveDOCXReportGraphsAsImagesCompleted(object state) {
            if ((this.GetSaveDOCXReportGraphsAsImagesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSaveDOCXReportGraphsAsImagesCompleted(this, new GetSaveDOCXReportGraphsAsImagesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSaveDOCXReportGraphsAsImagesAsync() {
            this.GetSaveDOCXReportGraphsAsImagesAsync(null);
        }
        
        public void GetSaveDOCXReportGraphsAsImagesAsync(object userState) {
            if ((this.onBeginGetSaveDOCXReportGraphsAsImagesDelegate == null)) {
                this.onBeginGetSaveDOCXReportGraphsAsImagesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetSaveDOCXReportGraphsAsImages);
            }
            if ((this.onEndGetSaveDOCXReportGraphsAsImagesDelegate == null)) {
                this.onEndGetSaveDOCXReportGraphsAsImagesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetSaveDOCXReportGraphsAsImages);
            }
            if ((this.onGetSaveDOCXReportGraphsAsImagesCompletedDelegate == null)) {
                this.onGetSaveDOCXReportGraphsAsImagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSaveDOCXReportGraphsAsImagesCompleted);
            }
            base.InvokeAsync(this.onBeginGetSaveDOCXReportGraphsAsImagesDelegate, null, this.onEndGetSaveDOCXReportGraphsAsImagesDelegate, this.onGetSaveDOCXReportGraphsAsImagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The parameter is named disableEMF and is sent, unchanged, as the single argument of
        /// SetSaveDOCXReportGraphsAsImages.
        /// </summary>
        public void SetSaveDOCXReportGraphsAsImages(bool disableEMF) {
            base.Channel.SetSaveDOCXReportGraphsAsImages(disableEMF);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSaveDOCXReportGraphsAsImages(bool disableEMF, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSaveDOCXReportGraphsAsImages(disableEMF, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
            base.Channel.EndSetSaveDOCXReportGraphsAsImages(result);
        }
        
        /// <summary>
        /// Unboxes disableEMF from index 0. It must stay the first and only element that
        /// SetSaveDOCXReportGraphsAsImagesAsync places in the array.
        /// </summary>
        private System.IAsyncResult OnBeginSetSaveDOCXReportGraphsAsImages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool disableEMF = ((bool)(inValues[0]));
            return this.BeginSetSaveDOCXReportGraphsAsImages(disableEMF, callback, asyncState);
        }
        
        private object[] OnEndSetSaveDOCXReportGraphsAsImages(System.IAsyncResult result) {
            this.EndSetSaveDOCXReportGraphsAsImages(result);
            return null;
        }
        
        private void OnSetSaveDOCXReportGraphsAsImagesCompleted(object state) {
            if ((this.SetSaveDOCXReportGraphsAsImagesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSaveDOCXReportGraphsAsImagesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSaveDOCXReportGraphsAsImagesAsync(bool disableEMF) {
            this.SetSaveDOCXReportGraphsAsImagesAsync(disableEMF, null);
        }
        
        /// <summary>
        /// Boxes disableEMF into the input array and starts the call. Completion is reported
        /// through SetSaveDOCXReportGraphsAsImagesCompleted with no result.
        /// </summary>
        public void SetSaveDOCXReportGraphsAsImagesAsync(bool disableEMF, object userState) {
            if ((this.onBeginSetSaveDOCXReportGraphsAsImagesDelegate == null)) {
                this.onBeginSetSaveDOCXReportGraphsAsImagesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetSaveDOCXReportGraphsAsImages);
            }
            if ((this.onEndSetSaveDOCXReportGraphsAsImagesDelegate == null)) {
                this.onEndSetSaveDOCXReportGraphsAsImagesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetSaveDOCXReportGraphsAsImages);
            }
            if ((this.onSetSaveDOCXReportGraphsAsImagesCompletedDelegate == null)) {
                this.onSetSaveDOCXReportGraphsAsImagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSaveDOCXReportGraphsAsImagesCompleted);
            }
            base.InvokeAsync(this.onBeginSetSaveDOCXReportGraphsAsImagesDelegate, new object[] {
                        disableEMF}, this.onEndSetSaveDOCXReportGraphsAsImagesDelegate, this.onSetSaveDOCXReportGraphsAsImagesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the GetElvolioExportEnabled flag. The class has no matching setter for
        /// it.
        /// </summary>
        public bool GetElvolioExportEnabled() {
            return base.Channel.GetElvolioExportEnabled();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetElvolioExportEnabled(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportEnabled(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetElvolioExportEnabled(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportEnabled(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportEnabled(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetElvolioExportEnabled(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the bool result into index 0 of the array returned to InvokeAsync.
        /// </summary>
        private object[] OnEndGetElvolioExportEnabled(System.IAsyncResult result) {
            bool retVal = this.EndGetElvolioExportEnabled(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetElvolioExportEnabledCompleted with the typed arguments when a handler is
        /// attached.
        /// </summary>
        private void OnGetElvolioExportEnabledCompleted(object state) {
            if ((this.GetElvolioExportEnabledCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportEnabledCompleted(this, new GetElvolioExportEnabledCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportEnabledAsync() {
            this.GetElvolioExportEnabledAsync(null);
        }
        
        public void GetElvolioExportEnabledAsync(object userState) {
            if ((this.onBeginGetElvolioExportEnabledDelegate == null)) {
                this.onBeginGetElvolioExportEnabledDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportEnabled);
            }
            if ((this.onEndGetElvolioExportEnabledDelegate == null)) {
                this.onEndGetElvolioExportEnabledDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportEnabled);
            }
            if ((this.onGetElvolioExportEnabledCompletedDelegate == null)) {
                this.onGetElvolioExportEnabledCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportEnabledCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportEnabledDelegate, null, this.onEndGetElvolioExportEnabledDelegate, this.onGetElvolioExportEnabledCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the ElvolioExportSecondary flag; SetElvolioExportSecondary writes it.
        /// </summary>
        public bool GetElvolioExportSecondary() {
            return base.Channel.GetElvolioExportSecondary();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetElvolioExportSecondary(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportSecondary(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndGetElvolioExportSecondary(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportSecondary(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportSecondary(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetElvolioExportSecondary(callback, asyncState);
        }
        
        private object[] OnEndGetElvolioExportSecondary(System.IAsyncResult result) {
            bool retVal = this.EndGetElvolioExportSecondary(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds GetElvolioExportSecondaryCompletedEventArgs from the base arguments, so the
        /// handler receives the flag in typed form.
        /// </summary>
        private void OnGetElvolioExportSecondaryCompleted(object state) {
            if ((this.GetElvolioExportSecondaryCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportSecondaryCompleted(this, new GetElvolioExportSecondaryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportSecondaryAsync() {
            this.GetElvolioExportSecondaryAsync(null);
        }
        
        public void GetElvolioExportSecondaryAsync(object userState) {
            if ((this.onBeginGetElvolioExportSecondaryDelegate == null)) {
                this.onBeginGetElvolioExportSecondaryDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportSecondary);
            }
            if ((this.onEndGetElvolioExportSecondaryDelegate == null)) {
                this.onEndGetElvolioExportSecondaryDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportSecondary);
            }
            if ((this.onGetElvolioExportSecondaryCompletedDelegate == null)) {
                this.onGetElvolioExportSecondaryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportSecondaryCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportSecondaryDelegate, null, this.onEndGetElvolioExportSecondaryDelegate, this.onGetElvolioExportSecondaryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking write of the ElvolioExportSecondary flag. The bool is passed through as given.
        /// </summary>
        public void SetElvolioExportSecondary(bool exportSecondary) {
            base.Channel.SetElvolioExportSecondary(exportSecondary);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetElvolioExportSecondary(bool exportSecondary, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetElvolioExportSecondary(exportSecondary, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetElvolioExportSecondary(System.IAsyncResult result) {
            base.Channel.EndSetElvolioExportSecondary(result);
        }
        
        /// <summary>
        /// Unboxes the bool placed at index 0 by SetElvolioExportSecondaryAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetElvolioExportSecondary(object[] inValues, System.AsyncCallback callback, object asyncState) {
            bool exportSecondary = ((bool)(inValues[0]));
            return this.BeginSetElvolioExportSecondary(exportSecondary, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null because the operation has no result. The completion callback builds plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private object[] OnEndSetElvolioExportSecondary(System.IAsyncResult result) {
            this.EndSetElvolioExportSecondary(result);
            return null;
        }
        
        private void OnSetElvolioExportSecondaryCompleted(object state) {
            if ((this.SetElvolioExportSecondaryCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetElvolioExportSecondaryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetElvolioExportSecondaryAsync(bool exportSecondary) {
            this.SetElvolioExportSecondaryAsync(exportSecondary, null);
        }
        
        /// <summary>
        /// Boxes exportSecondary into the input array that OnBeginSetElvolioExportSecondary
        /// unboxes.
        /// </summary>
        public void SetElvolioExportSecondaryAsync(bool exportSecondary, object userState) {
            if ((this.onBeginSetElvolioExportSecondaryDelegate == null)) {
                this.onBeginSetElvolioExportSecondaryDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetElvolioExportSecondary);
            }
            if ((this.onEndSetElvolioExportSecondaryDelegate == null)) {
                this.onEndSetElvolioExportSecondaryDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetElvolioExportSecondary);
            }
            if ((this.onSetElvolioExportSecondaryCompletedDelegate == null)) {
                this.onSetElvolioExportSecondaryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetElvolioExportSecondaryCompleted);
            }
            base.InvokeAsync(this.onBeginSetElvolioExportSecondaryDelegate, new object[] {
                        exportSecondary}, this.onEndSetElvolioExportSecondaryDelegate, this.onSetElvolioExportSecondaryCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the export path string from the service. The client passes null or empty strings
        /// on as received.
        /// </summary>
        public string GetElvolioExportPath() {
            return base.Channel.GetElvolioExportPath();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetElvolioExportPath(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportPath(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetElvolioExportPath(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportPath(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportPath(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetElvolioExportPath(callback, asyncState);
        }
        
        /// <summary>
        /// Stores the string in index 0 of the result array. Strings are reference types, so no
        /// boxing takes place.
        /// </summary>
        private object[] OnEndGetElvolioExportPath(System.IAsyncResult result) {
            string retVal = this.EndGetElvolioExportPath(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetElvolioExportPathCompleted(object state) {
            if ((this.GetElvolioExportPathCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportPathCompleted(this, new GetElvolioExportPathCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportPathAsync() {
            this.GetElvolioExportPathAsync(null);
        }
        
        public void GetElvolioExportPathAsync(object userState) {
            if ((this.onBeginGetElvolioExportPathDelegate == null)) {
                this.onBeginGetElvolioExportPathDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportPath);
            }
            if ((this.onEndGetElvolioExportPathDelegate == null)) {
                this.onEndGetElvolioExportPathDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportPath);
            }
            if ((this.onGetElvolioExportPathCompletedDelegate == null)) {
                this.onGetElvolioExportPathCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportPathCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportPathDelegate, null, this.onEndGetElvolioExportPathDelegate, this.onGetElvolioExportPathCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking write of the export path. The client does not check the string, so null, empty
        /// or malformed paths are sent as given.
        /// </summary>
        public void SetElvolioExportPath(string path) {
            base.Channel.SetElvolioExportPath(path);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetElvolioExportPath(string path, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetElvolioExportPath(path, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetElvolioExportPath(System.IAsyncResult result) {
            base.Channel.EndSetElvolioExportPath(result);
        }
        
        /// <summary>
        /// Casts index 0 to string rather than unboxing it. A null path stays null, while a
        /// non-string value in that slot would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginSetElvolioExportPath(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string path = ((string)(inValues[0]));
            return this.BeginSetElvolioExportPath(path, callback, asyncState);
        }
        
        private object[] OnEndSetElvolioExportPath(System.IAsyncResult result) {
            this.EndSetElvolioExportPath(result);
            return null;
        }
        
        private void OnSetElvolioExportPathCompleted(object state) {
            if ((this.SetElvolioExportPathCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetElvolioExportPathCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetElvolioExportPathAsync(string path) {
            this.SetElvolioExportPathAsync(path, null);
        }
        
        /// <summary>
        /// Places path as the single input value and starts the call through InvokeAsync.
        /// </summary>
        public void SetElvolioExportPathAsync(string path, object userState) {
            if ((this.onBeginSetElvolioExportPathDelegate == null)) {
                this.onBeginSetElvolioExportPathDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetElvolioExportPath);
            }
            if ((this.onEndSetElvolioExportPathDelegate == null)) {
                this.onEndSetElvolioExportPathDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetElvolioExportPath);
            }
            if ((this.onSetElvolioExportPathCompletedDelegate == null)) {
                this.onSetElvolioExportPathCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetElvolioExportPathCompleted);
            }
            base.InvokeAsync(this.onBeginSetElvolioExportPathDelegate, new object[] {
                        path}, this.onEndSetElvolioExportPathDelegate, this.onSetElvolioExportPathCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the integer ElvolioExportMinutes setting.
        /// </summary>
        public int GetElvolioExportMinutes() {
            return base.Channel.GetElvolioExportMinutes();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetElvolioExportMinutes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportMinutes(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetElvolioExportMinutes(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportMinutes(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportMinutes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetElvolioExportMinutes(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int result. The completion arguments receive it inside e.Results.
        /// </summary>
        private object[] OnEndGetElvolioExportMinutes(System.IAsyncResult result) {
            int retVal = this.EndGetElvolioExportMinutes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetElvolioExportMinutesCompleted(object state) {
            if ((this.GetElvolioExportMinutesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportMinutesCompleted(this, new GetElvolioExportMinutesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportMinutesAsync() {
            this.GetElvolioExportMinutesAsync(null);
        }
        
        public void GetElvolioExportMinutesAsync(object userState) {
            if ((this.onBeginGetElvolioExportMinutesDelegate == null)) {
                this.onBeginGetElvolioExportMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportMinutes);
            }
            if ((this.onEndGetElvolioExportMinutesDelegate == null)) {
                this.onEndGetElvolioExportMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportMinutes);
            }
            if ((this.onGetElvolioExportMinutesCompletedDelegate == null)) {
                this.onGetElvolioExportMinutesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportMinutesCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportMinutesDelegate, null, this.onEndGetElvolioExportMinutesDelegate, this.onGetElvolioExportMinutesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking write of the minutes value. The client checks no range, so zero or negative
        /// numbers are sent as given.
        /// </summary>
        public void SetElvolioExportMinutes(int minutes) {
            base.Channel.SetElvolioExportMinutes(minutes);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetElvolioExportMinutes(int minutes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetElvolioExportMinutes(minutes, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetElvolioExportMinutes(System.IAsyncResult result) {
            base.Channel.EndSetElvolioExportMinutes(result);
        }
        
        /// <summary>
        /// Worked case: SetElvolioExportMinutesAsync(15) stores { 15 } boxed as an int. This line
        /// unboxes 15 and the next calls BeginSetElvolioExportMinutes(15, callback, asyncState). A
        /// boxed long in that slot would throw, because unboxing requires the exact type.
        /// </summary>
        private System.IAsyncResult OnBeginSetElvolioExportMinutes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int minutes = ((int)(inValues[0]));
            return this.BeginSetElvolioExportMinutes(minutes, callback, asyncState);
        }
        
        private object[] OnEndSetElvolioExportMinutes(System.IAsyncResult result) {
            this.EndSetElvolioExportMinutes(result);
            return null;
        }
        
        private void OnSetElvolioExportMinutesCompleted(object state) {
            if ((this.SetElvolioExportMinutesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetElvolioExportMinutesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetElvolioExportMinutesAsync(int minutes) {
            this.SetElvolioExportMinutesAsync(minutes, null);
        }
        
        /// <summary>
        /// Boxes minutes as an int into the input array. Completion is reported through
        /// SetElvolioExportMinutesCompleted.
        /// </summary>
        public void SetElvolioExportMinutesAsync(int minutes, object userState) {
            if ((this.onBeginSetElvolioExportMinutesDelegate == null)) {
                this.onBeginSetElvolioExportMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetElvolioExportMinutes);
            }
            if ((this.onEndSetElvolioExportMinutesDelegate == null)) {
                this.onEndSetElvolioExportMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetElvolioExportMinutes);
            }
            if ((this.onSetElvolioExportMinutesCompletedDelegate == null)) {
                this.onSetElvolioExportMinutesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetElvolioExportMinutesCompleted);
            }
            base.InvokeAsync(this.onBeginSetElvolioExportMinutesDelegate, new object[] {
                        minutes}, this.onEndSetElvolioExportMinutesDelegate, this.onSetElvolioExportMinutesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the integer ElvolioExportEventDelayMinutes setting, kept apart from
        /// ElvolioExportMinutes.
        /// </summary>
        public int GetElvolioExportEventDelayMinutes() {
            return base.Channel.GetElvolioExportEventDelayMinutes();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetElvolioExportEventDelayMinutes(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetElvolioExportEventDelayMinutes(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
            return base.Channel.EndGetElvolioExportEventDelayMinutes(result);
        }
        
        private System.IAsyncResult OnBeginGetElvolioExportEventDelayMinutes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetElvolioExportEventDelayMinutes(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the delay value into the result array for InvokeAsync.
        /// </summary>
        private object[] OnEndGetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
            int retVal = this.EndGetElvolioExportEventDelayMinutes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetElvolioExportEventDelayMinutesCompleted(object state) {
            if ((this.GetElvolioExportEventDelayMinutesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetElvolioExportEventDelayMinutesCompleted(this, new GetElvolioExportEventDelayMinutesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetElvolioExportEventDelayMinutesAsync() {
            this.GetElvolioExportEventDelayMinutesAsync(null);
        }
        
        public void GetElvolioExportEventDelayMinutesAsync(object userState) {
            if ((this.onBeginGetElvolioExportEventDelayMinutesDelegate == null)) {
                this.onBeginGetElvolioExportEventDelayMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetElvolioExportEventDelayMinutes);
            }
            if ((this.onEndGetElvolioExportEventDelayMinutesDelegate == null)) {
                this.onEndGetElvolioExportEventDelayMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetElvolioExportEventDelayMinutes);
            }
            if ((this.onGetElvolioExportEventDelayMinutesCompletedDelegate == null)) {
                this.onGetElvolioExportEventDelayMinutesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetElvolioExportEventDelayMinutesCompleted);
            }
            base.InvokeAsync(this.onBeginGetElvolioExportEventDelayMinutesDelegate, null, this.onEndGetElvolioExportEventDelayMinutesDelegate, this.onGetElvolioExportEventDelayMinutesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking write of the delay in minutes. The int is forwarded with no client-side limits.
        /// </summary>
        public void SetElvolioExportEventDelayMinutes(int minutes) {
            base.Channel.SetElvolioExportEventDelayMinutes(minutes);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetElvolioExportEventDelayMinutes(int minutes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetElvolioExportEventDelayMinutes(minutes, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
            base.Channel.EndSetElvolioExportEventDelayMinutes(result);
        }
        
        /// <summary>
        /// Unboxes the int placed by SetElvolioExportEventDelayMinutesAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetElvolioExportEventDelayMinutes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int minutes = ((int)(inValues[0]));
            return this.BeginSetElvolioExportEventDelayMinutes(minutes, callback, asyncState);
        }
        
        /// <summary>
        /// Returns null, so the completion event carries no result for this setter.
        /// </summary>
        private object[] OnEndSetElvolioExportEventDelayMinutes(System.IAsyncResult result) {
            this.EndSetElvolioExportEventDelayMinutes(result);
            return null;
        }
        
        private void OnSetElvolioExportEventDelayMinutesCompleted(object state) {
            if ((this.SetElvolioExportEventDelayMinutesCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetElvolioExportEventDelayMinutesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetElvolioExportEventDelayMinutesAsync(int minutes) {
            this.SetElvolioExportEventDelayMinutesAsync(minutes, null);
        }
        
        /// <summary>
        /// Packs minutes at index 0 of the input array, the position
        /// OnBeginSetElvolioExportEventDelayMinutes reads.
        /// </summary>
        public void SetElvolioExportEventDelayMinutesAsync(int minutes, object userState) {
            if ((this.onBeginSetElvolioExportEventDelayMinutesDelegate == null)) {
                this.onBeginSetElvolioExportEventDelayMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetElvolioExportEventDelayMinutes);
            }
            if ((this.onEndSetElvolioExportEventDelayMinutesDelegate == null)) {
                this.onEndSetElvolioExportEventDelayMinutesDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetElvolioExportEventDelayMinutes);
            }
            if ((this.onSetElvolioExportEventDelayMinutesCompletedDelegate == null)) {
                this.onSetElvolioExportEventDelayMinutesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetElvolioExportEventDelayMinutesCompleted);
            }
            base.InvokeAsync(this.onBeginSetElvolioExportEventDelayMinutesDelegate, new object[] {
                        minutes}, this.onEndSetElvolioExportEventDelayMinutesDelegate, this.onSetElvolioExportEventDelayMinutesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the service's settings as a string-to-string Dictionary. Reading a key it lacks
        /// through the indexer throws KeyNotFoundException, so callers that cannot be sure of a key
        /// should use TryGetValue.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> GetAppSettings() {
            return base.Channel.GetAppSettings();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAppSettings(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAppSettings(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.Dictionary<string, string> EndGetAppSettings(System.IAsyncResult result) {
            return base.Channel.EndGetAppSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetAppSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetAppSettings(callback, asyncState);
        }
        
        /// <summary>
        /// Places the dictionary reference in index 0 of the result array without copying it.
        /// </summary>
        private object[] OnEndGetAppSettings(System.IAsyncResult result) {
            System.Collections.Generic.Dictionary<string, string> retVal = this.EndGetAppSettings(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAppSettingsCompleted with typed arguments built from the base arguments, if a
        /// handler is attached.
        /// </summary>
        private void OnGetAppSettingsCompleted(object state) {
            if ((this.GetAppSettingsCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAppSettingsCompleted(this, new GetAppSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAppSettingsAsync() {
            this.GetAppSettingsAsync(null);
        }
        
        public void GetAppSettingsAsync(object userState) {
            if ((this.onBeginGetAppSettingsDelegate == null)) {
                this.onBeginGetAppSettingsDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetAppSettings);
            }
            if ((this.onEndGetAppSettingsDelegate == null)) {
                this.onEndGetAppSettingsDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetAppSettings);
            }
            if ((this.onGetAppSettingsCompletedDelegate == null)) {
                this.onGetAppSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAppSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAppSettingsDelegate, null, this.onEndGetAppSettingsDelegate, this.onGetAppSettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking read of the integer GraphDataWindow setting.
        /// </summary>
        public int GetGraphDataWindow() {
            return base.Channel.GetGraphDataWindow();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGraphDataWindow(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGraphDataWindow(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetGraphDataWindow(System.IAsyncResult result) {
            return base.Channel.EndGetGraphDataWindow(result);
        }
        
        private System.IAsyncResult OnBeginGetGraphDataWindow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetGraphDataWindow(callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the int result for delivery to GetGraphDataWindowCompleted.
        /// </summary>
        private object[] OnEndGetGraphDataWindow(System.IAsyncResult result) {
            int retVal = this.EndGetGraphDataWindow(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGraphDataWindowCompleted(object state) {
            if ((this.GetGraphDataWindowCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetGraphDataWindowCompleted(this, new GetGraphDataWindowCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGraphDataWindowAsync() {
            this.GetGraphDataWindowAsync(null);
        }
        
        public void GetGraphDataWindowAsync(object userState) {
            if ((this.onBeginGetGraphDataWindowDelegate == null)) {
                this.onBeginGetGraphDataWindowDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetGraphDataWindow);
            }
            if ((this.onEndGetGraphDataWindowDelegate == null)) {
                this.onEndGetGraphDataWindowDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetGraphDataWindow);
            }
            if ((this.onGetGraphDataWindowCompletedDelegate == null)) {
                this.onGetGraphDataWindowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGraphDataWindowCompleted);
            }
            base.InvokeAsync(this.onBeginGetGraphDataWindowDelegate, null, this.onEndGetGraphDataWindowDelegate, this.onGetGraphDataWindowCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking write of GraphDataWindow. The int is sent exactly as passed.
        /// </summary>
        public void SetGraphDataWindow(int graphDataWindow) {
            base.Channel.SetGraphDataWindow(graphDataWindow);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetGraphDataWindow(int graphDataWindow, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetGraphDataWindow(graphDataWindow, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetGraphDataWindow(System.IAsyncResult result) {
            base.Channel.EndSetGraphDataWindow(result);
        }
        
        /// <summary>
        /// Unboxes graphDataWindow from index 0. It must match the int boxed by
        /// SetGraphDataWindowAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetGraphDataWindow(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int graphDataWindow = ((int)(inValues[0]));
            return this.BeginSetGraphDataWindow(graphDataWindow, callback, asyncState);
        }
        
        private object[] OnEndSetGraphDataWindow(System.IAsyncResult result) {
            this.EndSetGraphDataWindow(result);
            return null;
        }
        
        private void OnSetGraphDataWindowCompleted(object state) {
            if ((this.SetGraphDataWindowCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetGraphDataWindowCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetGraphDataWindowAsync(int graphDataWindow) {
            this.SetGraphDataWindowAsync(graphDataWindow, null);
        }
        
        /// <summary>
        /// Starts SetGraphDataWindow with graphDataWindow as the only input value.
        /// </summary>
        public void SetGraphDataWindowAsync(int graphDataWindow, object userState) {
            if ((this.onBeginSetGraphDataWindowDelegate == null)) {
                this.onBeginSetGraphDataWindowDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetGraphDataWindow);
            }
            if ((this.onEndSetGraphDataWindowDelegate == null)) {
                this.onEndSetGraphDataWindowDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetGraphDataWindow);
            }
            if ((this.onSetGraphDataWindowCompletedDelegate == null)) {
                this.onSetGraphDataWindowCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetGraphDataWindowCompleted);
            }
            base.InvokeAsync(this.onBeginSetGraphDataWindowDelegate, new object[] {
                        graphDataWindow}, this.onEndSetGraphDataWindowDelegate, this.onSetGraphDataWindowCompletedDelegate, userState);
        }
        
        /// <summary>
        /// value is typed object, so the client accepts any value. Whether its runtime type can
        /// actually be sent is decided when the channel serializes the message, and a failure there
        /// surfaces as an exception from the call.
        /// </summary>
        public void SetEnvironmentVariable(string name, object value) {
            base.Channel.SetEnvironmentVariable(name, value);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetEnvironmentVariable(string name, object value, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEnvironmentVariable(name, value, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetEnvironmentVariable(System.IAsyncResult result) {
            base.Channel.EndSetEnvironmentVariable(result);
        }
        
        /// <summary>
        /// Reads two positions: name from index 0 and value from index 1, in the order
        /// SetEnvironmentVariableAsync builds them. If that order were swapped, the string cast
        /// here would throw, unless value were itself a string; then name and value would be
        /// exchanged without any error.
        /// </summary>
        private System.IAsyncResult OnBeginSetEnvironmentVariable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            // The cast to object changes nothing. It keeps the pattern of reading each input value
            // with an explicit cast.
            object value = ((object)(inValues[1]));
            return this.BeginSetEnvironmentVariable(name, value, callback, asyncState);
        }
        
        private object[] OnEndSetEnvironmentVariable(System.IAsyncResult result) {
            this.EndSetEnvironmentVariable(result);
            return null;
        }
        
        private void OnSetEnvironmentVariableCompleted(object state) {
            if ((this.SetEnvironmentVariableCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetEnvironmentVariableCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetEnvironmentVariableAsync(string name, object value) {
            this.SetEnvironmentVariableAsync(name, value, null);
        }
        
        /// <summary>
        /// Forwards name and value together in one input array. userState is passed through to
        /// SetEnvironmentVariableCompleted.
        /// </summary>
        public void SetEnvironmentVariableAsync(string name, object value, object userState) {
            if ((this.onBeginSetEnvironmentVariableDelegate == null)) {
                this.onBeginSetEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetEnvironmentVariable);
            }
            if ((this.onEndSetEnvironmentVariableDelegate == null)) {
                this.onEndSetEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetEnvironmentVariable);
            }
            if ((this.onSetEnvironmentVariableCompletedDelegate == null)) {
                this.onSetEnvironmentVariableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEnvironmentVariableCompleted);
            }
            // Array order is name, then value, matching the indexes read in
            // OnBeginSetEnvironmentVariable.
            base.InvokeAsync(this.onBeginSetEnvironmentVariableDelegate, new object[] {
                        name,
                        value}, this.onEndSetEnvironmentVariableDelegate, this.onSetEnvironmentVariableCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends both the name and a defaultValue to the service and returns whatever object comes
        /// back. How the default is used is up to the service, not this client.
        /// </summary>
        public object GetEnvironmentVariable(string name, object defaultValue) {
            return base.Channel.GetEnvironmentVariable(name, defaultValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEnvironmentVariable(string name, object defaultValue, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetEnvironmentVariable(name, defaultValue, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public object EndGetEnvironmentVariable(System.IAsyncResult result) {
            return base.Channel.EndGetEnvironmentVariable(result);
        }
        
        /// <summary>
        /// Unpacks name from index 0 and defaultValue from index 1, the order
        /// GetEnvironmentVariableAsync uses when building the array.
        /// </summary>
        private System.IAsyncResult OnBeginGetEnvironmentVariable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string name = ((string)(inValues[0]));
            object defaultValue = ((object)(inValues[1]));
            return this.BeginGetEnvironmentVariable(name, defaultValue, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the returned object in the result array. A null result is stored as a null
        /// element.
        /// </summary>
        private object[] OnEndGetEnvironmentVariable(System.IAsyncResult result) {
            object retVal = this.EndGetEnvironmentVariable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetEnvironmentVariableCompleted(object state) {
            if ((this.GetEnvironmentVariableCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetEnvironmentVariableCompleted(this, new GetEnvironmentVariableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetEnvironmentVariableAsync(string name, object defaultValue) {
            this.GetEnvironmentVariableAsync(name, defaultValue, null);
        }
        
        /// <summary>
        /// Builds the two-element input array from name and defaultValue and starts the call. The
        /// reply is delivered through GetEnvironmentVariableCompleted.
        /// </summary>
        public void GetEnvironmentVariableAsync(string name, object defaultValue, object userState) {
            if ((this.onBeginGetEnvironmentVariableDelegate == null)) {
                this.onBeginGetEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetEnvironmentVariable);
            }
            if ((this.onEndGetEnvironmentVariableDelegate == null)) {
                this.onEndGetEnvironmentVariableDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetEnvironmentVariable);
            }
            if ((this.onGetEnvironmentVariableCompletedDelegate == null)) {
                this.onGetEnvironmentVariableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEnvironmentVariableCompleted);
            }
            base.InvokeAsync(this.onBeginGetEnvironmentVariableDelegate, new object[] {
                        name,
                        defaultValue}, this.onEndGetEnvironmentVariableDelegate, this.onGetEnvironmentVariableCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a UserAuthentication object and returns nothing. The client gets no value back, so
        /// whatever outcome it can observe arrives as an exception here, or as Error in
        /// AuthenticateMeterUserCompleted for the async form.
        /// </summary>
        public void AuthenticateMeterUser(Osprey.Common.DataContracts.UserAuthentication user) {
            base.Channel.AuthenticateMeterUser(user);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAuthenticateMeterUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAuthenticateMeterUser(user, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAuthenticateMeterUser(System.IAsyncResult result) {
            base.Channel.EndAuthenticateMeterUser(result);
        }
        
        /// <summary>
        /// Casts index 0 back to UserAuthentication. A null user passes through as null to
        /// BeginAuthenticateMeterUser.
        /// </summary>
        private System.IAsyncResult OnBeginAuthenticateMeterUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.UserAuthentication user = ((Osprey.Common.DataContracts.UserAuthentication)(inValues[0]));
            return this.BeginAuthenticateMeterUser(user, callback, asyncState);
        }
        
        private object[] OnEndAuthenticateMeterUser(System.IAsyncResult result) {
            this.EndAuthenticateMeterUser(result);
            return null;
        }
        
        /// <summary>
        /// Reports the end of the meter-user call. A handler should inspect Error, because that is
        /// the one place a failure appears.
        /// </summary>
        private void OnAuthenticateMeterUserCompleted(object state) {
            if ((this.AuthenticateMeterUserCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.AuthenticateMeterUserCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AuthenticateMeterUserAsync(Osprey.Common.DataContracts.UserAuthentication user) {
            this.AuthenticateMeterUserAsync(user, null);
        }
        
        /// <summary>
        /// Boxes the user reference into the input array and starts AuthenticateMeterUser
        /// asynchronously.
        /// </summary>
        public void AuthenticateMeterUserAsync(Osprey.Common.DataContracts.UserAuthentication user, object userState) {
            if ((this.onBeginAuthenticateMeterUserDelegate == null)) {
                this.onBeginAuthenticateMeterUserDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginAuthenticateMeterUser);
            }
            if ((this.onEndAuthenticateMeterUserDelegate == null)) {
                this.onEndAuthenticateMeterUserDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndAuthenticateMeterUser);
            }
            if ((this.onAuthenticateMeterUserCompletedDelegate == null)) {
                this.onAuthenticateMeterUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAuthenticateMeterUserCompleted);
            }
            base.InvokeAsync(this.onBeginAuthenticateMeterUserDelegate, new object[] {
                        user}, this.onEndAuthenticateMeterUserDelegate, this.onAuthenticateMeterUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same shape as AuthenticateMeterUser, but it calls the AuthenticateOspreyUser operation
        /// with its own UserAuthentication.
        /// </summary>
        public void AuthenticateOspreyUser(Osprey.Common.DataContracts.UserAuthentication user) {
            base.Channel.AuthenticateOspreyUser(user);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAuthenticateOspreyUser(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAuthenticateOspreyUser(user, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAuthenticateOspreyUser(System.IAsyncResult result) {
            base.Channel.EndAuthenticateOspreyUser(result);
        }
        
        /// <summary>
        /// Reads the UserAuthentication placed at index 0 by AuthenticateOspreyUserAsync.
        /// </summary>
        private System.IAsyncResult OnBeginAuthenticateOspreyUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.UserAuthentication user = ((Osprey.Common.DataContracts.UserAuthentication)(inValues[0]));
            return this.BeginAuthenticateOspreyUser(user, callback, asyncState);
        }
        
        private object[] OnEndAuthenticateOspreyUser(System.IAsyncResult result) {
            this.EndAuthenticateOspreyUser(result);
            return null;
        }
        
        private void OnAuthenticateOspreyUserCompleted(object state) {
            if ((this.AuthenticateOspreyUserCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.AuthenticateOspreyUserCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AuthenticateOspreyUserAsync(Osprey.Common.DataContracts.UserAuthentication user) {
            this.AuthenticateOspreyUserAsync(user, null);
        }
        
        /// <summary>
        /// Starts AuthenticateOspreyUser with user as the single input value. Completion is raised
        /// as AuthenticateOspreyUserCompleted.
        /// </summary>
        public void AuthenticateOspreyUserAsync(Osprey.Common.DataContracts.UserAuthentication user, object userState) {
            if ((this.onBeginAuthenticateOspreyUserDelegate == null)) {
                this.onBeginAuthenticateOspreyUserDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginAuthenticateOspreyUser);
            }
            if ((this.onEndAuthenticateOspreyUserDelegate == null)) {
                this.onEndAuthenticateOspreyUserDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndAuthenticateOspreyUser);
            }
            if ((this.onAuthenticateOspreyUserCompletedDelegate == null)) {
                this.onAuthenticateOspreyUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAuthenticateOspreyUserCompleted);
            }
            base.InvokeAsync(this.onBeginAuthenticateOspreyUserDelegate, new object[] {
                        user}, this.onEndAuthenticateOspreyUserDelegate, this.onAuthenticateOspreyUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Takes no arguments and returns nothing. The client sends an empty request and waits
        /// until the call completes.
        /// </summary>
        public void LogoutOspreyAndMeterUsers() {
            base.Channel.LogoutOspreyAndMeterUsers();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogoutOspreyAndMeterUsers(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogoutOspreyAndMeterUsers(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLogoutOspreyAndMeterUsers(System.IAsyncResult result) {
            base.Channel.EndLogoutOspreyAndMeterUsers(result);
        }
        
        /// <summary>
        /// No input array is supplied for this operation, so inValues is null here and is not read.
        /// </summary>
        private System.IAsyncResult OnBeginLogoutOspreyAndMeterUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginLogoutOspreyAndMeterUsers(callback, asyncState);
        }
        
        private object[] OnEndLogoutOspreyAndMeterUsers(System.IAsyncResult result) {
            this.EndLogoutOspreyAndMeterUsers(result);
            return null;
        }
        
        private void OnLogoutOspreyAndMeterUsersCompleted(object state) {
            if ((this.LogoutOspreyAndMeterUsersCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.LogoutOspreyAndMeterUsersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogoutOspreyAndMeterUsersAsync() {
            this.LogoutOspreyAndMeterUsersAsync(null);
        }
        
        /// <summary>
        /// Starts LogoutOspreyAndMeterUsers with a null input array. A handler on
        /// LogoutOspreyAndMeterUsersCompleted sees the outcome through Error and Cancelled.
        /// </summary>
        public void LogoutOspreyAndMeterUsersAsync(object userState) {
            if ((this.onBeginLogoutOspreyAndMeterUsersDelegate == null)) {
                this.onBeginLogoutOspreyAndMeterUsersDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginLogoutOspreyAndMeterUsers);
            }
            if ((this.onEndLogoutOspreyAndMeterUsersDelegate == null)) {
                this.onEndLogoutOspreyAndMeterUsersDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndLogoutOspreyAndMeterUsers);
            }
            if ((this.onLogoutOspreyAndMeterUsersCompletedDelegate == null)) {
                this.onLogoutOspreyAndMeterUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogoutOspreyAndMeterUsersCompleted);
            }
            base.InvokeAsync(this.onBeginLogoutOspreyAndMeterUsersDelegate, null, this.onEndLogoutOspreyAndMeterUsersDelegate, this.onLogoutOspreyAndMeterUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a UserAuthentication and returns the service's boolean answer for it.
        /// </summary>
        public bool IsOspreyUserAdministrator(Osprey.Common.DataContracts.UserAuthentication user) {
            return base.Channel.IsOspreyUserAdministrator(user);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsOspreyUserAdministrator(Osprey.Common.DataContracts.UserAuthentication user, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsOspreyUserAdministrator(user, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsOspreyUserAdministrator(System.IAsyncResult result) {
            return base.Channel.EndIsOspreyUserAdministrator(result);
        }
        
        /// <summary>
        /// Recovers the UserAuthentication from index 0 before starting the call.
        /// </summary>
        private System.IAsyncResult OnBeginIsOspreyUserAdministrator(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.UserAuthentication user = ((Osprey.Common.DataContracts.UserAuthentication)(inValues[0]));
            return this.BeginIsOspreyUserAdministrator(user, callback, asyncState);
        }
        
        /// <summary>
        /// Boxes the bool answer into the result array. If the call fails, no array is produced and
        /// Error carries the exception instead.
        /// </summary>
        private object[] OnEndIsOspreyUserAdministrator(System.IAsyncResult result) {
            bool retVal = this.EndIsOspreyUserAdministrator(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises IsOspreyUserAdministratorCompleted with typed arguments when a handler is
        /// attached.
        /// </summary>
        private void OnIsOspreyUserAdministratorCompleted(object state) {
            if ((this.IsOspreyUserAdministratorCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.IsOspreyUserAdministratorCompleted(this, new IsOspreyUserAdministratorCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsOspreyUserAdministratorAsync(Osprey.Common.DataContracts.UserAuthentication user) {
            this.IsOspreyUserAdministratorAsync(user, null);
        }
        
        public void IsOspreyUserAdministratorAsync(Osprey.Common.DataContracts.UserAuthentication user, object userState) {
            if ((this.onBeginIsOspreyUserAdministratorDelegate == null)) {
                this.onBeginIsOspreyUserAdministratorDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginIsOspreyUserAdministrator);
            }
            if ((this.onEndIsOspreyUserAdministratorDelegate == null)) {
                this.onEndIsOspreyUserAdministratorDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndIsOspreyUserAdministrator);
            }
            if ((this.onIsOspreyUserAdministratorCompletedDelegate == null)) {
                this.onIsOspreyUserAdministratorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsOspreyUserAdministratorCompleted);
            }
            base.InvokeAsync(this.onBeginIsOspreyUserAdministratorDelegate, new object[] {
                        user}, this.onEndIsOspreyUserAdministratorDelegate, this.onIsOspreyUserAdministratorCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns a UserAuthentication from the service. This call sends no argument.
        /// </summary>
        public Osprey.Common.DataContracts.UserAuthentication GetUserAuthentication() {
            return base.Channel.GetUserAuthentication();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserAuthentication(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserAuthentication(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.UserAuthentication EndGetUserAuthentication(System.IAsyncResult result) {
            return base.Channel.EndGetUserAuthentication(result);
        }
        
        private System.IAsyncResult OnBeginGetUserAuthentication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetUserAuthentication(callback, asyncState);
        }
        
        /// <summary>
        /// Stores the returned UserAuthentication reference in index 0 of the result array.
        /// </summary>
        private object[] OnEndGetUserAuthentication(System.IAsyncResult result) {
            Osprey.Common.DataContracts.UserAuthentication retVal = this.EndGetUserAuthentication(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Passes the base results to GetUserAuthenticationCompletedEventArgs, so handlers get the
        /// object in typed form.
        /// </summary>
        private void OnGetUserAuthenticationCompleted(object state) {
            if ((this.GetUserAuthenticationCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserAuthenticationCompleted(this, new GetUserAuthenticationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserAuthenticationAsync() {
            this.GetUserAuthenticationAsync(null);
        }
        
        public void GetUserAuthenticationAsync(object userState) {
            if ((this.onBeginGetUserAuthenticationDelegate == null)) {
                this.onBeginGetUserAuthenticationDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetUserAuthentication);
            }
            if ((this.onEndGetUserAuthenticationDelegate == null)) {
                this.onEndGetUserAuthenticationDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetUserAuthentication);
            }
            if ((this.onGetUserAuthenticationCompletedDelegate == null)) {
                this.onGetUserAuthenticationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserAuthenticationCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserAuthenticationDelegate, null, this.onEndGetUserAuthenticationDelegate, this.onGetUserAuthenticationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Returns the service's current log level as LogLevelEnum.
        /// </summary>
        public Osprey.Common.DataContracts.Framework.LogLevelEnum GetCurrentLogLevel() {
            return base.Channel.GetCurrentLogLevel();
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCurrentLogLevel(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentLogLevel(callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.Framework.LogLevelEnum EndGetCurrentLogLevel(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentLogLevel(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentLogLevel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetCurrentLogLevel(callback, asyncState);
        }
        
        /// <summary>
        /// LogLevelEnum is a value type, so it is boxed when placed in the object array.
        /// </summary>
        private object[] OnEndGetCurrentLogLevel(System.IAsyncResult result) {
            Osprey.Common.DataContracts.Framework.LogLevelEnum retVal = this.EndGetCurrentLogLevel(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCurrentLogLevelCompleted on the captured context, with the boxed enum inside
        /// the typed arguments.
        /// </summary>
        private void OnGetCurrentLogLevelCompleted(object state) {
            if ((this.GetCurrentLogLevelCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentLogLevelCompleted(this, new GetCurrentLogLevelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCurrentLogLevelAsync() {
            this.GetCurrentLogLevelAsync(null);
        }
        
        public void GetCurrentLogLevelAsync(object userState) {
            if ((this.onBeginGetCurrentLogLevelDelegate == null)) {
                this.onBeginGetCurrentLogLevelDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginGetCurrentLogLevel);
            }
            if ((this.onEndGetCurrentLogLevelDelegate == null)) {
                this.onEndGetCurrentLogLevelDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndGetCurrentLogLevel);
            }
            if ((this.onGetCurrentLogLevelCompletedDelegate == null)) {
                this.onGetCurrentLogLevelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentLogLevelCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentLogLevelDelegate, null, this.onEndGetCurrentLogLevelDelegate, this.onGetCurrentLogLevelCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking write of the log level. The enum value is sent as given.
        /// </summary>
        public void SetCurrentLogLevel(Osprey.Common.DataContracts.Framework.LogLevelEnum level) {
            base.Channel.SetCurrentLogLevel(level);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetCurrentLogLevel(Osprey.Common.DataContracts.Framework.LogLevelEnum level, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCurrentLogLevel(level, callback, asyncState);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetCurrentLogLevel(System.IAsyncResult result) {
            base.Channel.EndSetCurrentLogLevel(result);
        }
        
        /// <summary>
        /// Unboxes index 0 as LogLevelEnum, matching the value boxed by SetCurrentLogLevelAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetCurrentLogLevel(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Osprey.Common.DataContracts.Framework.LogLevelEnum level = ((Osprey.Common.DataContracts.Framework.LogLevelEnum)(inValues[0]));
            return this.BeginSetCurrentLogLevel(level, callback, asyncState);
        }
        
        private object[] OnEndSetCurrentLogLevel(System.IAsyncResult result) {
            this.EndSetCurrentLogLevel(result);
            return null;
        }
        
        /// <summary>
        /// Reports the end of SetCurrentLogLevel without a result, through plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private void OnSetCurrentLogLevelCompleted(object state) {
            if ((this.SetCurrentLogLevelCompleted != null)) {
                System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<OspreyConfigService>.InvokeAsyncCompletedEventArgs)(state));
                this.SetCurrentLogLevelCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetCurrentLogLevelAsync(Osprey.Common.DataContracts.Framework.LogLevelEnum level) {
            this.SetCurrentLogLevelAsync(level, null);
        }
        
        /// <summary>
        /// Last event-based entry point. Like the others, it creates its delegates on first use,
        /// boxes level into the input array, and leaves the rest of the call to InvokeAsync.
        /// </summary>
        public void SetCurrentLogLevelAsync(Osprey.Common.DataContracts.Framework.LogLevelEnum level, object userState) {
            if ((this.onBeginSetCurrentLogLevelDelegate == null)) {
                this.onBeginSetCurrentLogLevelDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.BeginOperationDelegate(this.OnBeginSetCurrentLogLevel);
            }
            if ((this.onEndSetCurrentLogLevelDelegate == null)) {
                this.onEndSetCurrentLogLevelDelegate = new System.ServiceModel.ClientBase<OspreyConfigService>.EndOperationDelegate(this.OnEndSetCurrentLogLevel);
            }
            if ((this.onSetCurrentLogLevelCompletedDelegate == null)) {
                this.onSetCurrentLogLevelCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetCurrentLogLevelCompleted);
            }
            base.InvokeAsync(this.onBeginSetCurrentLogLevelDelegate, new object[] {
                        level}, this.onEndSetCurrentLogLevelDelegate, this.onSetCurrentLogLevelCompletedDelegate, userState);
        }
    }
}
