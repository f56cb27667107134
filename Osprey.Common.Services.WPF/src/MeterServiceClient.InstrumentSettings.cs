namespace Osprey.Common.Services.WPF.OspreyLightServiceReference
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public partial class MeterServiceClient : System.ServiceModel.ClientBase<MeterService>, MeterService
    {
        /// <summary>
        /// EditorBrowsable Advanced hides this member from the default IntelliSense listing,
        /// steering callers to the event-based Async overloads.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.MiscellaneousSettings EndGetMiscellaneousSettings(System.IAsyncResult result)
        {
            // The argument must be the IAsyncResult returned by the matching
            // BeginGetMiscellaneousSettings. Faults from the service surface here, not at Begin.
            return base.Channel.EndGetMiscellaneousSettings(result);
        }
        
        /// <summary>
        /// InvokeAsync calls this with the array built in GetMiscellaneousSettingsAsync. The
        /// callback and asyncState must be handed through unchanged so that ClientBase can find its
        /// own completion path.
        /// </summary>
        private System.IAsyncResult OnBeginGetMiscellaneousSettings(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // The cast unboxes, so inValues[0] must hold a boxed int. A boxed long or short throws
            // InvalidCastException here rather than being converted.
            int meterId = ((int)(inValues[0]));
            return this.BeginGetMiscellaneousSettings(meterId, callback, asyncState);
        }
        
        /// <summary>
        /// InvokeAsync calls this once the channel signals completion. An exception thrown here is
        /// caught by ClientBase and delivered as e.Error rather than reaching the caller.
        /// </summary>
        private object[] OnEndGetMiscellaneousSettings(System.IAsyncResult result)
        {
            Osprey.Common.DataContracts.MiscellaneousSettings retVal = this.EndGetMiscellaneousSettings(result);
            // This single-element array becomes e.Results in OnGetMiscellaneousSettingsCompleted,
            // which passes it whole into GetMiscellaneousSettingsCompletedEventArgs. The settings
            // object sits at index 0.
            return new object[] {
                    retVal};
        }
        
        private void OnGetMiscellaneousSettingsCompleted(object state)
        {
            // With no subscriber the outcome is dropped, including any e.Error. A failed call
            // started through GetMiscellaneousSettingsAsync goes unseen unless something handles
            // this event.
            if ((this.GetMiscellaneousSettingsCompleted != null))
            {
                // state is the InvokeAsyncCompletedEventArgs that ClientBase builds. The cast
                // fails on anything else, so this method must only be posted by InvokeAsync.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMiscellaneousSettingsCompleted(this, new GetMiscellaneousSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMiscellaneousSettingsAsync(int meterId)
        {
            // A null userState leaves the completed event unable to tell this call apart from
            // other calls of the same operation on this client.
            this.GetMiscellaneousSettingsAsync(meterId, null);
        }
        
        public void GetMiscellaneousSettingsAsync(int meterId, object userState)
        {
            // The three delegates are created on first use and reused by every later call on this
            // client. The check is not locked, so two threads racing here may each assign one.
            // Both wrap the same methods, so either one works.
            if ((this.onBeginGetMiscellaneousSettingsDelegate == null))
            {
                this.onBeginGetMiscellaneousSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetMiscellaneousSettings);
            }
            if ((this.onEndGetMiscellaneousSettingsDelegate == null))
            {
                this.onEndGetMiscellaneousSettingsDelegate = new EndOperationDelegate(this.OnEndGetMiscellaneousSettings);
            }
            if ((this.onGetMiscellaneousSettingsCompletedDelegate == null))
            {
                this.onGetMiscellaneousSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMiscellaneousSettingsCompleted);
            }
            // The array order is the contract with OnBeginGetMiscellaneousSettings, which reads
            // meterId back from index 0. InvokeAsync passes this array to the begin delegate and
            // runs the end delegate when the channel completes. It then posts the completed
            // delegate, with userState, through the synchronization context captured when the call
            // started. Subscribers therefore run on that context, which is the UI thread when the
            // call is started from it.
            base.InvokeAsync(this.onBeginGetMiscellaneousSettingsDelegate, new object[] {
                        meterId}, this.onEndGetMiscellaneousSettingsDelegate, this.onGetMiscellaneousSettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This call blocks the calling thread until the service replies or the channel times out.
        /// Called from the WPF UI thread, it freezes the window for that whole time.
        /// </summary>
        public void SetMiscellaneousSettings(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings)
        {
            base.Channel.SetMiscellaneousSettings(meterId, miscSettings);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetMiscellaneousSettings(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetMiscellaneousSettings(meterId, miscSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetMiscellaneousSettings(System.IAsyncResult result)
        {
            base.Channel.EndSetMiscellaneousSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetMiscellaneousSettings(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            Osprey.Common.DataContracts.MiscellaneousSettings miscSettings = ((Osprey.Common.DataContracts.MiscellaneousSettings)(inValues[1]));
            return this.BeginSetMiscellaneousSettings(meterId, miscSettings, callback, asyncState);
        }
        
        private object[] OnEndSetMiscellaneousSettings(System.IAsyncResult result)
        {
            // The End call must run even though it returns nothing. It completes the Begin
            // operation and rethrows any service fault or communication error, which InvokeAsync
            // then reports through e.Error.
            this.EndSetMiscellaneousSettings(result);
            // Returning null tells InvokeAsync there are no results. The completed handler reads
            // only Error, Cancelled and UserState.
            return null;
        }
        
        private void OnSetMiscellaneousSettingsCompleted(object state)
        {
            if ((this.SetMiscellaneousSettingsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // A plain AsyncCompletedEventArgs is enough here, because a set operation has no
                // result to expose.
                this.SetMiscellaneousSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetMiscellaneousSettingsAsync(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings)
        {
            this.SetMiscellaneousSettingsAsync(meterId, miscSettings, null);
        }
        
        public void SetMiscellaneousSettingsAsync(int meterId, Osprey.Common.DataContracts.MiscellaneousSettings miscSettings, object userState)
        {
            if ((this.onBeginSetMiscellaneousSettingsDelegate == null))
            {
                this.onBeginSetMiscellaneousSettingsDelegate = new BeginOperationDelegate(this.OnBeginSetMiscellaneousSettings);
            }
            if ((this.onEndSetMiscellaneousSettingsDelegate == null))
            {
                this.onEndSetMiscellaneousSettingsDelegate = new EndOperationDelegate(this.OnEndSetMiscellaneousSettings);
            }
            if ((this.onSetMiscellaneousSettingsCompletedDelegate == null))
            {
                this.onSetMiscellaneousSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetMiscellaneousSettingsCompleted);
            }
            // Index 0 must be meterId and index 1 miscSettings, matching the casts in
            // OnBeginSetMiscellaneousSettings. Swapping either side feeds a value to the wrong
            // cast and throws.
            base.InvokeAsync(this.onBeginSetMiscellaneousSettingsDelegate, new object[] {
                        meterId,
                        miscSettings}, this.onEndSetMiscellaneousSettingsDelegate, this.onSetMiscellaneousSettingsCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.RegistrationStatus GetRegistrationStatus(int meterId)
        {
            return base.Channel.GetRegistrationStatus(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRegistrationStatus(int meterId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetRegistrationStatus(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.RegistrationStatus EndGetRegistrationStatus(System.IAsyncResult result)
        {
            return base.Channel.EndGetRegistrationStatus(result);
        }
        
        private System.IAsyncResult OnBeginGetRegistrationStatus(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // Same unboxing rule: index 0 must hold a boxed int.
            int meterId = ((int)(inValues[0]));
            return this.BeginGetRegistrationStatus(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetRegistrationStatus(System.IAsyncResult result)
        {
            Osprey.Common.DataContracts.RegistrationStatus retVal = this.EndGetRegistrationStatus(result);
            // The status object is placed at index 0, which
            // GetRegistrationStatusCompletedEventArgs receives through e.Results.
            return new object[] {
                    retVal};
        }
        
        private void OnGetRegistrationStatusCompleted(object state)
        {
            if ((this.GetRegistrationStatusCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRegistrationStatusCompleted(this, new GetRegistrationStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRegistrationStatusAsync(int meterId)
        {
            this.GetRegistrationStatusAsync(meterId, null);
        }
        
        public void GetRegistrationStatusAsync(int meterId, object userState)
        {
            if ((this.onBeginGetRegistrationStatusDelegate == null))
            {
                this.onBeginGetRegistrationStatusDelegate = new BeginOperationDelegate(this.OnBeginGetRegistrationStatus);
            }
            if ((this.onEndGetRegistrationStatusDelegate == null))
            {
                this.onEndGetRegistrationStatusDelegate = new EndOperationDelegate(this.OnEndGetRegistrationStatus);
            }
            if ((this.onGetRegistrationStatusCompletedDelegate == null))
            {
                this.onGetRegistrationStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegistrationStatusCompleted);
            }
            // The array holds only meterId, so OnBeginGetRegistrationStatus reads only index 0.
            base.InvokeAsync(this.onBeginGetRegistrationStatusDelegate, new object[] {
                        meterId}, this.onEndGetRegistrationStatusDelegate, this.onGetRegistrationStatusCompletedDelegate, userState);
        }
        
        public void SetRegistrationSettings(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings)
        {
            base.Channel.SetRegistrationSettings(meterId, registrationSettings);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRegistrationSettings(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetRegistrationSettings(meterId, registrationSettings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRegistrationSettings(System.IAsyncResult result)
        {
            base.Channel.EndSetRegistrationSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetRegistrationSettings(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            // registrationSettings may be null, and the cast lets null through. Only a value of
            // another type at index 1 throws.
            Osprey.Common.DataContracts.RegistrationSettings registrationSettings = ((Osprey.Common.DataContracts.RegistrationSettings)(inValues[1]));
            return this.BeginSetRegistrationSettings(meterId, registrationSettings, callback, asyncState);
        }
        
        private object[] OnEndSetRegistrationSettings(System.IAsyncResult result)
        {
            // Ending the operation here rethrows any service fault so that InvokeAsync can report
            // it.
            this.EndSetRegistrationSettings(result);
            return null;
        }
        
        private void OnSetRegistrationSettingsCompleted(object state)
        {
            if ((this.SetRegistrationSettingsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetRegistrationSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRegistrationSettingsAsync(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings)
        {
            this.SetRegistrationSettingsAsync(meterId, registrationSettings, null);
        }
        
        public void SetRegistrationSettingsAsync(int meterId, Osprey.Common.DataContracts.RegistrationSettings registrationSettings, object userState)
        {
            if ((this.onBeginSetRegistrationSettingsDelegate == null))
            {
                this.onBeginSetRegistrationSettingsDelegate = new BeginOperationDelegate(this.OnBeginSetRegistrationSettings);
            }
            if ((this.onEndSetRegistrationSettingsDelegate == null))
            {
                this.onEndSetRegistrationSettingsDelegate = new EndOperationDelegate(this.OnEndSetRegistrationSettings);
            }
            if ((this.onSetRegistrationSettingsCompletedDelegate == null))
            {
                this.onSetRegistrationSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRegistrationSettingsCompleted);
            }
            // meterId comes first and registrationSettings second, matching
            // OnBeginSetRegistrationSettings.
            base.InvokeAsync(this.onBeginSetRegistrationSettingsDelegate, new object[] {
                        meterId,
                        registrationSettings}, this.onEndSetRegistrationSettingsDelegate, this.onSetRegistrationSettingsCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.InstrumentSettings GetInstrumentSettings(int meterId)
        {
            return base.Channel.GetInstrumentSettings(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetInstrumentSettings(int meterId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetInstrumentSettings(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.InstrumentSettings EndGetInstrumentSettings(System.IAsyncResult result)
        {
            return base.Channel.EndGetInstrumentSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetInstrumentSettings(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            return this.BeginGetInstrumentSettings(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetInstrumentSettings(System.IAsyncResult result)
        {
            // retVal is boxed into the results array untouched, so a null reply from the service
            // arrives as a null element rather than an empty array.
            Osprey.Common.DataContracts.InstrumentSettings retVal = this.EndGetInstrumentSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInstrumentSettingsCompleted(object state)
        {
            if ((this.GetInstrumentSettingsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetInstrumentSettingsCompleted(this, new GetInstrumentSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInstrumentSettingsAsync(int meterId)
        {
            this.GetInstrumentSettingsAsync(meterId, null);
        }
        
        public void GetInstrumentSettingsAsync(int meterId, object userState)
        {
            if ((this.onBeginGetInstrumentSettingsDelegate == null))
            {
                this.onBeginGetInstrumentSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetInstrumentSettings);
            }
            if ((this.onEndGetInstrumentSettingsDelegate == null))
            {
                this.onEndGetInstrumentSettingsDelegate = new EndOperationDelegate(this.OnEndGetInstrumentSettings);
            }
            if ((this.onGetInstrumentSettingsCompletedDelegate == null))
            {
                this.onGetInstrumentSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInstrumentSettingsCompleted);
            }
            // The single element must be the int meterId for the cast in
            // OnBeginGetInstrumentSettings.
            base.InvokeAsync(this.onBeginGetInstrumentSettingsDelegate, new object[] {
                        meterId}, this.onEndGetInstrumentSettingsDelegate, this.onGetInstrumentSettingsCompletedDelegate, userState);
        }
        
        public void SetInstrumentSettings(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings)
        {
            base.Channel.SetInstrumentSettings(meterId, settings);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetInstrumentSettings(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetInstrumentSettings(meterId, settings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetInstrumentSettings(System.IAsyncResult result)
        {
            base.Channel.EndSetInstrumentSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetInstrumentSettings(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            // A null settings value passes the cast. Any check on it happens beyond this client.
            Osprey.Common.DataContracts.InstrumentSettings settings = ((Osprey.Common.DataContracts.InstrumentSettings)(inValues[1]));
            return this.BeginSetInstrumentSettings(meterId, settings, callback, asyncState);
        }
        
        private object[] OnEndSetInstrumentSettings(System.IAsyncResult result)
        {
            this.EndSetInstrumentSettings(result);
            return null;
        }
        
        private void OnSetInstrumentSettingsCompleted(object state)
        {
            if ((this.SetInstrumentSettingsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Only Error, Cancelled and UserState are forwarded, because there is no result to
                // carry.
                this.SetInstrumentSettingsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetInstrumentSettingsAsync(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings)
        {
            this.SetInstrumentSettingsAsync(meterId, settings, null);
        }
        
        public void SetInstrumentSettingsAsync(int meterId, Osprey.Common.DataContracts.InstrumentSettings settings, object userState)
        {
            if ((this.onBeginSetInstrumentSettingsDelegate == null))
            {
                this.onBeginSetInstrumentSettingsDelegate = new BeginOperationDelegate(this.OnBeginSetInstrumentSettings);
            }
            if ((this.onEndSetInstrumentSettingsDelegate == null))
            {
                this.onEndSetInstrumentSettingsDelegate = new EndOperationDelegate(this.OnEndSetInstrumentSettings);
            }
            if ((this.onSetInstrumentSettingsCompletedDelegate == null))
            {
                this.onSetInstrumentSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstrumentSettingsCompleted);
            }
            // Index 0 is meterId and index 1 is settings, in the order
            // OnBeginSetInstrumentSettings expects.
            base.InvokeAsync(this.onBeginSetInstrumentSettingsDelegate, new object[] {
                        meterId,
                        settings}, this.onEndSetInstrumentSettingsDelegate, this.onSetInstrumentSettingsCompletedDelegate, userState);
        }
        
        public Osprey.Common.DataContracts.InstrumentStatusInfo GetInstrumentStatus(int meterId)
        {
            return base.Channel.GetInstrumentStatus(meterId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetInstrumentStatus(int meterId, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetInstrumentStatus(meterId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Osprey.Common.DataContracts.InstrumentStatusInfo EndGetInstrumentStatus(System.IAsyncResult result)
        {
            return base.Channel.EndGetInstrumentStatus(result);
        }
        
        private System.IAsyncResult OnBeginGetInstrumentStatus(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            return this.BeginGetInstrumentStatus(meterId, callback, asyncState);
        }
        
        private object[] OnEndGetInstrumentStatus(System.IAsyncResult result)
        {
            // InstrumentStatusInfo from the service is forwarded as is. Reading it happens in
            // GetInstrumentStatusCompletedEventArgs.
            Osprey.Common.DataContracts.InstrumentStatusInfo retVal = this.EndGetInstrumentStatus(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInstrumentStatusCompleted(object state)
        {
            if ((this.GetInstrumentStatusCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // This handler runs on the context captured when GetInstrumentStatusAsync started,
                // so it may update WPF controls when the call began on the UI thread.
                this.GetInstrumentStatusCompleted(this, new GetInstrumentStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInstrumentStatusAsync(int meterId)
        {
            this.GetInstrumentStatusAsync(meterId, null);
        }
        
        /// <summary>
        /// Calls made in quick succession each get their own completion. userState is the only
        /// value that ties a completion back to its request.
        /// </summary>
        public void GetInstrumentStatusAsync(int meterId, object userState)
        {
            if ((this.onBeginGetInstrumentStatusDelegate == null))
            {
                this.onBeginGetInstrumentStatusDelegate = new BeginOperationDelegate(this.OnBeginGetInstrumentStatus);
            }
            if ((this.onEndGetInstrumentStatusDelegate == null))
            {
                this.onEndGetInstrumentStatusDelegate = new EndOperationDelegate(this.OnEndGetInstrumentStatus);
            }
            if ((this.onGetInstrumentStatusCompletedDelegate == null))
            {
                this.onGetInstrumentStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInstrumentStatusCompleted);
            }
            // Only meterId is packed, so the begin delegate reads index 0 alone.
            base.InvokeAsync(this.onBeginGetInstrumentStatusDelegate, new object[] {
                        meterId}, this.onEndGetInstrumentStatusDelegate, this.onGetInstrumentStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// This blocks like the other synchronous calls. The returned object has no static type, so
        /// callers must check its type before use.
        /// </summary>
        public object GetInstrumentEnvironmentVariable(int meterId, string name)
        {
            return base.Channel.GetInstrumentEnvironmentVariable(meterId, name);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetInstrumentEnvironmentVariable(int meterId, string name, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetInstrumentEnvironmentVariable(meterId, name, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public object EndGetInstrumentEnvironmentVariable(System.IAsyncResult result)
        {
            return base.Channel.EndGetInstrumentEnvironmentVariable(result);
        }
        
        private System.IAsyncResult OnBeginGetInstrumentEnvironmentVariable(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            // A null name passes the string cast unchanged. Only a non-string value at index 1
            // throws.
            string name = ((string)(inValues[1]));
            return this.BeginGetInstrumentEnvironmentVariable(meterId, name, callback, asyncState);
        }
        
        private object[] OnEndGetInstrumentEnvironmentVariable(System.IAsyncResult result)
        {
            // The service result is typed object, so its runtime type is whatever the channel
            // deserialized. Handlers of the completed event must test the type before casting.
            object retVal = this.EndGetInstrumentEnvironmentVariable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetInstrumentEnvironmentVariableCompleted(object state)
        {
            if ((this.GetInstrumentEnvironmentVariableCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // e.Results is the one-element array from OnEndGetInstrumentEnvironmentVariable.
                // The untyped value stays at index 0.
                this.GetInstrumentEnvironmentVariableCompleted(this, new GetInstrumentEnvironmentVariableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetInstrumentEnvironmentVariableAsync(int meterId, string name)
        {
            this.GetInstrumentEnvironmentVariableAsync(meterId, name, null);
        }
        
        public void GetInstrumentEnvironmentVariableAsync(int meterId, string name, object userState)
        {
            if ((this.onBeginGetInstrumentEnvironmentVariableDelegate == null))
            {
                this.onBeginGetInstrumentEnvironmentVariableDelegate = new BeginOperationDelegate(this.OnBeginGetInstrumentEnvironmentVariable);
            }
            if ((this.onEndGetInstrumentEnvironmentVariableDelegate == null))
            {
                this.onEndGetInstrumentEnvironmentVariableDelegate = new EndOperationDelegate(this.OnEndGetInstrumentEnvironmentVariable);
            }
            if ((this.onGetInstrumentEnvironmentVariableCompletedDelegate == null))
            {
                this.onGetInstrumentEnvironmentVariableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetInstrumentEnvironmentVariableCompleted);
            }
            // Index 0 is meterId and index 1 is name, as OnBeginGetInstrumentEnvironmentVariable
            // reads them.
            base.InvokeAsync(this.onBeginGetInstrumentEnvironmentVariableDelegate, new object[] {
                        meterId,
                        name}, this.onEndGetInstrumentEnvironmentVariableDelegate, this.onGetInstrumentEnvironmentVariableCompletedDelegate, userState);
        }
        
        /// <summary>
        /// value is sent as object. Whether a given runtime type can cross the wire depends on the
        /// service contract's serializer, not on this method.
        /// </summary>
        public void SetInstrumentEnvironmentVariable(int meterId, string name, object value)
        {
            base.Channel.SetInstrumentEnvironmentVariable(meterId, name, value);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetInstrumentEnvironmentVariable(int meterId, string name, object value, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetInstrumentEnvironmentVariable(meterId, name, value, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetInstrumentEnvironmentVariable(System.IAsyncResult result)
        {
            base.Channel.EndSetInstrumentEnvironmentVariable(result);
        }
        
        private System.IAsyncResult OnBeginSetInstrumentEnvironmentVariable(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int meterId = ((int)(inValues[0]));
            string name = ((string)(inValues[1]));
            // The cast to object cannot fail, so value reaches the channel exactly as stored,
            // including null.
            object value = ((object)(inValues[2]));
            return this.BeginSetInstrumentEnvironmentVariable(meterId, name, value, callback, asyncState);
        }
        
        private object[] OnEndSetInstrumentEnvironmentVariable(System.IAsyncResult result)
        {
            this.EndSetInstrumentEnvironmentVariable(result);
            return null;
        }
        
        private void OnSetInstrumentEnvironmentVariableCompleted(object state)
        {
            if ((this.SetInstrumentEnvironmentVariableCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetInstrumentEnvironmentVariableCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetInstrumentEnvironmentVariableAsync(int meterId, string name, object value)
        {
            this.SetInstrumentEnvironmentVariableAsync(meterId, name, value, null);
        }
        
        public void SetInstrumentEnvironmentVariableAsync(int meterId, string name, object value, object userState)
        {
            if ((this.onBeginSetInstrumentEnvironmentVariableDelegate == null))
            {
                this.onBeginSetInstrumentEnvironmentVariableDelegate = new BeginOperationDelegate(this.OnBeginSetInstrumentEnvironmentVariable);
            }
            if ((this.onEndSetInstrumentEnvironmentVariableDelegate == null))
            {
                this.onEndSetInstrumentEnvironmentVariableDelegate = new EndOperationDelegate(this.OnEndSetInstrumentEnvironmentVariable);
            }
            if ((this.onSetInstrumentEnvironmentVariableCompletedDelegate == null))
            {
                this.onSetInstrumentEnvironmentVariableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstrumentEnvironmentVariableCompleted);
            }
            // Order is meterId, name, value, matching indexes 0 to 2 in
            // OnBeginSetInstrumentEnvironmentVariable.
            base.InvokeAsync(this.onBeginSetInstrumentEnvironmentVariableDelegate, new object[] {
                        meterId,
                        name,
                        value}, this.onEndSetInstrumentEnvironmentVariableDelegate, this.onSetInstrumentEnvironmentVariableCompletedDelegate, userState);
        }
        
        /// <summary>
        /// All arguments go to the channel as given. A null or empty meterIds array is not checked
        /// on this side.
        /// </summary>
        public void SetUserAuthentication(int[] meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel)
        {
            base.Channel.SetUserAuthentication(meterIds, username, password, authorisationLevel);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetUserAuthentication(int[] meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetUserAuthentication(meterIds, username, password, authorisationLevel, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetUserAuthentication(System.IAsyncResult result)
        {
            base.Channel.EndSetUserAuthentication(result);
        }
        
        /// <summary>
        /// The four casts run in the order the values were packed in SetUserAuthenticationAsync.
        /// Any mismatch throws before the channel is touched.
        /// </summary>
        private System.IAsyncResult OnBeginSetUserAuthentication(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            int[] meterIds = ((int[])(inValues[0]));
            string username = ((string)(inValues[1]));
            string password = ((string)(inValues[2]));
            // Unboxing requires inValues[3] to hold an AuthorisationLevels value or its underlying
            // integral type. A value of a different enum type fails the cast.
            Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel = ((Osprey.Common.DataContracts.Framework.AuthorisationLevels)(inValues[3]));
            return this.BeginSetUserAuthentication(meterIds, username, password, authorisationLevel, callback, asyncState);
        }
        
        private object[] OnEndSetUserAuthentication(System.IAsyncResult result)
        {
            // This must be called to end the Begin operation even though no value comes back.
            this.EndSetUserAuthentication(result);
            return null;
        }
        
        private void OnSetUserAuthenticationCompleted(object state)
        {
            if ((this.SetUserAuthenticationCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // The event args carry no result. Success is signalled only by e.Error being null
                // and e.Cancelled being false.
                this.SetUserAuthenticationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetUserAuthenticationAsync(int[] meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel)
        {
            this.SetUserAuthenticationAsync(meterIds, username, password, authorisationLevel, null);
        }
        
        public void SetUserAuthenticationAsync(int[] meterIds, string username, string password, Osprey.Common.DataContracts.Framework.AuthorisationLevels authorisationLevel, object userState)
        {
            if ((this.onBeginSetUserAuthenticationDelegate == null))
            {
                this.onBeginSetUserAuthenticationDelegate = new BeginOperationDelegate(this.OnBeginSetUserAuthentication);
            }
            if ((this.onEndSetUserAuthenticationDelegate == null))
            {
                this.onEndSetUserAuthenticationDelegate = new EndOperationDelegate(this.OnEndSetUserAuthentication);
            }
            if ((this.onSetUserAuthenticationCompletedDelegate == null))
            {
                this.onSetUserAuthenticationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetUserAuthenticationCompleted);
            }
            // The order is meterIds, username, password, authorisationLevel, mirroring the four
            // casts in OnBeginSetUserAuthentication by index.
            base.InvokeAsync(this.onBeginSetUserAuthenticationDelegate, new object[] {
                        meterIds,
                        username,
                        password,
                        authorisationLevel}, this.onEndSetUserAuthenticationDelegate, this.onSetUserAuthenticationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service accepts or faults. A fault surfaces as an exception on the
        /// calling thread.
        /// </summary>
        public void SetStandalonePassword(int[] meterIds, string password)
        {
            base.Channel.SetStandalonePassword(meterIds, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetStandalonePassword(int[] meterIds, string password, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetStandalonePassword(meterIds, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetStandalonePassword(System.IAsyncResult result)
        {
            base.Channel.EndSetStandalonePassword(result);
        }
        
        private System.IAsyncResult OnBeginSetStandalonePassword(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            // meterIds must be an int[] at index 0. A List<int> or other collection boxed there
            // fails the cast.
            int[] meterIds = ((int[])(inValues[0]));
            // password is read from index 1 and may be null without failing the cast.
            string password = ((string)(inValues[1]));
            return this.BeginSetStandalonePassword(meterIds, password, callback, asyncState);
        }
        
        private object[] OnEndSetStandalonePassword(System.IAsyncResult result)
        {
            // Completing the Begin operation here is what surfaces a rejected password change as
            // e.Error.
            this.EndSetStandalonePassword(result);
            return null;
        }
        
        private void OnSetStandalonePasswordCompleted(object state)
        {
            // As with the other set operations, an unobserved failure is lost when no handler is
            // attached.
            if ((this.SetStandalonePasswordCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetStandalonePasswordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
