namespace Osprey.Light.Client.Assets.Resources {
    using System;
    
    
    public partial class ApplicationStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Templates.
        /// </summary>
        public static string LoadTrendTemplate_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("LoadTrendTemplate_Dialog_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Template.
        /// </summary>
        public static string LoadTrendTemplate_Load {
            get {
                return ResourceManager.GetString("LoadTrendTemplate_Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Templates.
        /// </summary>
        public static string LoadTrendTemplate_Templates {
            get {
                return ResourceManager.GetString("LoadTrendTemplate_Templates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Locked.
        /// </summary>
        public static string Login_DisplayName_Locked {
            get {
                return ResourceManager.GetString("Login_DisplayName_Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logged In.
        /// </summary>
        public static string Login_DisplayName_LoggedIn {
            get {
                return ResourceManager.GetString("Login_DisplayName_LoggedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string Login_DisplayName_Login {
            get {
                return ResourceManager.GetString("Login_DisplayName_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password:.
        /// </summary>
        public static string Login_DomainPassword_Label_Content {
            get {
                return ResourceManager.GetString("Login_DomainPassword_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Username:.
        /// </summary>
        public static string Login_DomainUser_Label_Content {
            get {
                return ResourceManager.GetString("Login_DomainUser_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument Authentication.
        /// </summary>
        public static string Login_InstrumentAuthentication_Label_Content {
            get {
                return ResourceManager.GetString("Login_InstrumentAuthentication_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging In.
        /// </summary>
        public static string Login_LoggingIn_BusyMessage {
            get {
                return ResourceManager.GetString("Login_LoggingIn_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging Out.
        /// </summary>
        public static string Login_LoggingOut_BusyMessage {
            get {
                return ResourceManager.GetString("Login_LoggingOut_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string Login_Login_Button_Content {
            get {
                return ResourceManager.GetString("Login_Login_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        public static string Login_Logout_Button_Content {
            get {
                return ResourceManager.GetString("Login_Logout_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shared Key:.
        /// </summary>
        public static string Login_RadiusPassword_Label_Content {
            get {
                return ResourceManager.GetString("Login_RadiusPassword_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Username:.
        /// </summary>
        public static string Login_RadiusUser_Label_Content {
            get {
                return ResourceManager.GetString("Login_RadiusUser_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock.
        /// </summary>
        public static string Login_Unlock_Button_Content {
            get {
                return ResourceManager.GetString("Login_Unlock_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Settings.
        /// </summary>
        public static string Login_Update_Button_Content {
            get {
                return ResourceManager.GetString("Login_Update_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating Settings.
        /// </summary>
        public static string Login_Updating_BusyMessage {
            get {
                return ResourceManager.GetString("Login_Updating_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Authentication.
        /// </summary>
        public static string Login_WindowsAuthentication_Label_Content {
            get {
                return ResourceManager.GetString("Login_WindowsAuthentication_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mains Signalling...
        /// </summary>
        public static string MainsSignalling {
            get {
                return ResourceManager.GetString("MainsSignalling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add User.
        /// </summary>
        public static string ManageInstrument_AddUser_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_AddUser_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add New User to Instrument.
        /// </summary>
        public static string ManageInstrument_AddUser_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_AddUser_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced.
        /// </summary>
        public static string ManageInstrument_Advanced_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_Advanced_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you wish to remove the Instrument from the client and factory reset the Instrument?.
        /// </summary>
        public static string ManageInstrument_ConfirmDetach {
            get {
                return ResourceManager.GetString("ManageInstrument_ConfirmDetach", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default Password.
        /// </summary>
        public static string ManageInstrument_Connect_With_Default_Password {
            get {
                return ResourceManager.GetString("ManageInstrument_Connect_With_Default_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Attempt to connect with default password.
        /// </summary>
        public static string ManageInstrument_ConnectDefaultPassword_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ConnectDefaultPassword_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control.
        /// </summary>
        public static string ManageInstrument_Control_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_Control_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the database entries relating to utility/device event log..
        /// </summary>
        public static string ManageInstrument_DeleteLog_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_DeleteLog_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Log Database Tables.
        /// </summary>
        public static string ManageInstrument_DeleteLogDB {
            get {
                return ResourceManager.GetString("ManageInstrument_DeleteLogDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the database entries relating to telemetry history.
        /// </summary>
        public static string ManageInstrument_DeleteTelemetry_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_DeleteTelemetry_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Telemetry Database Tables.
        /// </summary>
        public static string ManageInstrument_DeleteTelemetryDB {
            get {
                return ResourceManager.GetString("ManageInstrument_DeleteTelemetryDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detaching.
        /// </summary>
        public static string ManageInstrument_Detach_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_Detach_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully removed Instrument.
        /// </summary>
        public static string ManageInstrument_Detach_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_Detach_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detach Meter Points.
        /// </summary>
        public static string ManageInstrument_DetachMeterPoints {
            get {
                return ResourceManager.GetString("ManageInstrument_DetachMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnostics.
        /// </summary>
        public static string ManageInstrument_Diagnostics_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_Diagnostics_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote Device to change to operational mode and restart directly...This may take several minutes to complete.
        /// </summary>
        public static string ManageInstrument_DisableHMI_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_DisableHMI_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activating HMI Mode will set the device to boot into the HMI which stops the billing process and provides direct display and serial connectivity to the instrument.
        /// 
        ///The instrument will be unavailable for data receipt.
        /// 
        ///Before clicking OK please ensure you are local to the Instrument or that you will be able to communicate with the instrument once the operational HMI is enabled.
        /// 
        ///If you wish to proceed and change device over to HMI Mode the instrument will restart.
        /// 
        ///Are you sure?.
        /// </summary>
        public static string ManageInstrument_EnableHMI_Alert {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableHMI_Alert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabling.
        /// </summary>
        public static string ManageInstrument_EnableSSH_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SSH.
        /// </summary>
        public static string ManageInstrument_EnableSSH_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SSH to Remote Device.
        /// </summary>
        public static string ManageInstrument_EnableSSH_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabling SSH will restart the enabled services and will cause the remote device to drop all existing clients connections...Continue?.
        /// </summary>
        public static string ManageInstrument_EnableSSH_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully Enabled SSH...
        /// </summary>
        public static string ManageInstrument_EnableSSH_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabling.
        /// </summary>
        public static string ManageInstrument_EnableTelnet_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Telnet.
        /// </summary>
        public static string ManageInstrument_EnableTelnet_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Telnet to Remote Device.
        /// </summary>
        public static string ManageInstrument_EnableTelnet_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabling Telnet will restart the enabled services and will cause the remote device to drop all existing clients connections...Continue?.
        /// </summary>
        public static string ManageInstrument_EnableTelnet_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully Enabled Telnet...
        /// </summary>
        public static string ManageInstrument_EnableTelnet_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Environment Variables.
        /// </summary>
        public static string ManageInstrument_EnvironmentVariables_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_EnvironmentVariables_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Remote Environment Variables.
        /// </summary>
        public static string ManageInstrument_EnvironmentVariables_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_EnvironmentVariables_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you Sure you wish to factory reset this instrument?.
        /// </summary>
        public static string ManageInstrument_FactoryResetInstrument_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_FactoryResetInstrument_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Users.
        /// </summary>
        public static string ManageInstrument_GetUsers_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_GetUsers_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Users From Remote Device.
        /// </summary>
        public static string ManageInstrument_GetUsers_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_GetUsers_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Instrument Users.
        /// </summary>
        public static string ManageInstrument_GetUsers_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_GetUsers_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully checked out .
        /// </summary>
        public static string ManageInstrument_GetUsers_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_GetUsers_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable HMI.
        /// </summary>
        public static string ManageInstrument_HMI_Checkbox_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_HMI_Checkbox_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate HMI Mode.
        /// </summary>
        public static string ManageInstrument_HMI_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_HMI_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  Environment Variables Saved to Remote Device.
        /// </summary>
        public static string ManageInstrument_ManageRemoteEnvironmentVariable_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEnvironmentVariable_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Environment Variables.
        /// </summary>
        public static string ManageInstrument_ManageRemoteEnvironmentVariables_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEnvironmentVariables_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet.
        /// </summary>
        public static string ManageInstrument_ManageRemoteEthernet_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEthernet_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Remote Ethernet Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteEthernet_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEthernet_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Ethernet Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteEthernet_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEthernet_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Ethernet Settings Success.
        /// </summary>
        public static string ManageInstrument_ManageRemoteEthernet_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEthernet_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fleet Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteFleetSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteFleetSettings_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Remote Fleet Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteFleetSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteFleetSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Fleet Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteFleetSettings_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteFleetSettings_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Fleet Settings Success.
        /// </summary>
        public static string ManageInstrument_ManageRemoteFleetSettings_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteFleetSettings_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: Remote Instrument User Account Does not Exist Please Check The Spelling or Add The User.
        /// </summary>
        public static string ManageInstrument_ManageRemoteInstrumentUser_NotExists_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteInstrumentUser_NotExists_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Instrument Users.
        /// </summary>
        public static string ManageInstrument_ManageRemoteInstrumentUser_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteInstrumentUser_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Remote Instrument Users Success!.
        /// </summary>
        public static string ManageInstrument_ManageRemoteInstrumentUser_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteInstrumentUser_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Misc Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteMiscSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteMiscSettings_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Remote Miscellaneous Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteMiscSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteMiscSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Misc Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteMiscSettings_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteMiscSettings_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Remote Instrument Misc Settings Successful.
        /// </summary>
        public static string ManageInstrument_ManageRemoteMiscSettings_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteMiscSettings_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Modem.
        /// </summary>
        public static string ManageInstrument_ManageRemoteModem_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteModem_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modem Settings Set Successfully.
        /// </summary>
        public static string ManageInstrument_ManageRemoteModem_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteModem_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registration.
        /// </summary>
        public static string ManageInstrument_ManageRemoteRegistration_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteRegistration_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Remote Registration Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteRegistration_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteRegistration_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Registration Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteRegistrationSettings_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteRegistrationSettings_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Remote Instrument Registration Settings Successful.
        /// </summary>
        public static string ManageInstrument_ManageRemoteRegistrationSettings_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteRegistrationSettings_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteServiceSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteServiceSettings_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Remote Service Settings.
        /// </summary>
        public static string ManageInstrument_ManageRemoteServiceSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteServiceSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Instrument Services.
        /// </summary>
        public static string ManageInstrument_ManageRemoteServiceSettings_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteServiceSettings_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Remote Instrument Service Successful.
        /// </summary>
        public static string ManageInstrument_ManageRemoteServiceSettings_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteServiceSettings_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving Remote Wi-Fi.
        /// </summary>
        public static string ManageInstrument_ManageRemoteWiFi_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteWiFi_Save_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Wi-Fi Settings Succeeded.
        /// </summary>
        public static string ManageInstrument_ManageRemoteWiFi_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteWiFi_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Merge Instrument Transducers.
        /// </summary>
        public static string ManageInstrument_MergeInstrumentTransducers {
            get {
                return ResourceManager.GetString("ManageInstrument_MergeInstrumentTransducers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modem Settings.
        /// </summary>
        public static string ManageInstrument_ModemSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ModemSettings_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manage Remote Radio Settings.
        /// </summary>
        public static string ManageInstrument_ModemSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ModemSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manually Override Time.
        /// </summary>
        public static string ManageInstrument_OverrideTime_CheckBox_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_OverrideTime_CheckBox_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manually Update Device&apos;s Real Time Clock.
        /// </summary>
        public static string ManageInstrument_OverrideTime_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_OverrideTime_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Re-load Decoders.
        /// </summary>
        public static string ManageInstrument_ReloadBlobDecoders {
            get {
                return ResourceManager.GetString("ManageInstrument_ReloadBlobDecoders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request Configuration.
        /// </summary>
        public static string ManageInstrument_RequestConfiguration_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestConfiguration_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Request Frontend Params.
        /// </summary>
        public static string ManageInstrument_RequestFrontendParameters_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestFrontendParameters_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frontend Parameters.
        /// </summary>
        public static string ManageInstrument_RequestFrontendParametersInfo {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestFrontendParametersInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Scales.
        /// </summary>
        public static string ManageInstrument_RequestFullScaleInfo {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestFullScaleInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instrument Status.
        /// </summary>
        public static string ManageInstrument_RequestStatus {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Battery Capacity.
        /// </summary>
        public static string ManageInstrument_RequestStatus_BatteryCapacity {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_BatteryCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Battery Charging.
        /// </summary>
        public static string ManageInstrument_RequestStatus_BatteryCharging {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_BatteryCharging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Status.
        /// </summary>
        public static string ManageInstrument_RequestStatus_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chrony.
        /// </summary>
        public static string ManageInstrument_RequestStatus_Chrony {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Chrony", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Databases Ok.
        /// </summary>
        public static string ManageInstrument_RequestStatus_DatabasesOk {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_DatabasesOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drive Usage.
        /// </summary>
        public static string ManageInstrument_RequestStatus_DriveUsage {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_DriveUsage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting....
        /// </summary>
        public static string ManageInstrument_RequestStatus_DriveUsage_Deleting {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_DriveUsage_Deleting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware.
        /// </summary>
        public static string ManageInstrument_RequestStatus_Firmware {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Firmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Has Mains Supply.
        /// </summary>
        public static string ManageInstrument_RequestStatus_HasMainsSupply {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_HasMainsSupply", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_IPAddress {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_IPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Meter A Attached.
        /// </summary>
        public static string ManageInstrument_RequestStatus_IsMeterAttachedA_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_IsMeterAttachedA_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Meter B Attached.
        /// </summary>
        public static string ManageInstrument_RequestStatus_IsMeterAttachedB_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_IsMeterAttachedB_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio Bit Error Rate.
        /// </summary>
        public static string ManageInstrument_RequestStatus_ModemBitErrorRate {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemBitErrorRate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio Connected.
        /// </summary>
        public static string ManageInstrument_RequestStatus_ModemConnected {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio Detected.
        /// </summary>
        public static string ManageInstrument_RequestStatus_ModemDetected {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio IP.
        /// </summary>
        public static string ManageInstrument_RequestStatus_ModemIP {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio Network Protocol.
        /// </summary>
        public static string ManageInstrument_RequestStatus_ModemNetworkProtocol {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemNetworkProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio Network Registered.
        /// </summary>
        public static string ManageInstrument_RequestStatus_ModemNetworkRegistered {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemNetworkRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radio Signal Strength.
        /// </summary>
        public static string ManageInstrument_RequestStatus_ModemSignalStrengthDbm {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemSignalStrengthDbm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rtc Broken.
        /// </summary>
        public static string ManageInstrument_RequestStatus_RtcBroken {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_RtcBroken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sim Detected.
        /// </summary>
        public static string ManageInstrument_RequestStatus_SimDetected {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_SimDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sim Pin Required.
        /// </summary>
        public static string ManageInstrument_RequestStatus_SimPinRequired {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_SimPinRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Storer.
        /// </summary>
        public static string ManageInstrument_RequestStatus_Storer {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Storer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        public static string ManageInstrument_RequestStatus_Temerature {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Temerature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string ManageInstrument_RequestStatus_Time {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Drift.
        /// </summary>
        public static string ManageInstrument_RequestStatus_TimeDrift {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_TimeDrift", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Source.
        /// </summary>
        public static string ManageInstrument_RequestStatus_TimeSource {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_TimeSource", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid Time.
        /// </summary>
        public static string ManageInstrument_RequestStatus_ValidTime {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ValidTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi Enabled.
        /// </summary>
        public static string ManageInstrument_RequestStatus_WifiEnabled {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi IP.
        /// </summary>
        public static string ManageInstrument_RequestStatus_WifiIP {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi Is Access Point.
        /// </summary>
        public static string ManageInstrument_RequestStatus_WifiIsAccessPoint {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiIsAccessPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi Receiver Noise Level.
        /// </summary>
        public static string ManageInstrument_RequestStatus_WifiReceiverNoiseLevel {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiReceiverNoiseLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi Reception Quality.
        /// </summary>
        public static string ManageInstrument_RequestStatus_WifiReceptionQuality {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiReceptionQuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi Signal Strength.
        /// </summary>
        public static string ManageInstrument_RequestStatus_WifiSignalStrength {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiSignalStrength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi SSID.
        /// </summary>
        public static string ManageInstrument_RequestStatus_WifiSSID {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiSSID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi Status.
        /// </summary>
        public static string ManageInstrument_RequestStatus_WifiStatus {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Instrument.
        /// </summary>
        public static string ManageInstrument_ResetInstrument_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        public static string ManageInstrument_ResetInstrument_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Instrument to Factory Default.
        /// </summary>
        public static string ManageInstrument_ResetInstrument_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset the instrument to factory default retaining certain instrument security information...Are you sure?.
        /// </summary>
        public static string ManageInstrument_ResetInstrument_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Factory Reset.
        /// </summary>
        public static string ManageInstrument_ResetInstrument_EnableReset {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_EnableReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Factory Reset.
        /// </summary>
        public static string ManageInstrument_ResetInstrument_FactoryReset {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_FactoryReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset the instrument to factory default..
        /// </summary>
        public static string ManageInstrument_ResetInstrument_FactoryReset_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_FactoryReset_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset Instrument Success.
        /// </summary>
        public static string ManageInstrument_ResetInstrument_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restarting Instrument.
        /// </summary>
        public static string ManageInstrument_RestartInstrument_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart.
        /// </summary>
        public static string ManageInstrument_RestartInstrument_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Instrument.
        /// </summary>
        public static string ManageInstrument_RestartInstrument_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart the instrument...Are you sure?.
        /// </summary>
        public static string ManageInstrument_RestartInstrument_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Instrument Success.
        /// </summary>
        public static string ManageInstrument_RestartInstrument_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restarting Meter Gateway.
        /// </summary>
        public static string ManageInstrument_RestartMeterGateway_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Meter Gateway.
        /// </summary>
        public static string ManageInstrument_RestartMeterGateway_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart the Meter Gateway Software on the instrument.
        /// </summary>
        public static string ManageInstrument_RestartMeterGateway_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart the Meter Gateway Software on the instrument.
        /// 
        ///Stops all communications with the device while the restart process is taking place.
        /// 
        ///When this process has completed, you will need open a new connection.
        /// 
        ///Are you sure?.
        /// </summary>
        public static string ManageInstrument_RestartMeterGateway_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restarting Meter Gateway. Please Wait....
        /// </summary>
        public static string ManageInstrument_RestartMeterGateway_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restarting Storer.
        /// </summary>
        public static string ManageInstrument_RestartStorer_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Storer.
        /// </summary>
        public static string ManageInstrument_RestartStorer_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Background Data Acquisition &amp; Data Storer Processes.
        /// </summary>
        public static string ManageInstrument_RestartStorer_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart the instrument background data processes...Are you sure?.
        /// </summary>
        public static string ManageInstrument_RestartStorer_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart Storer Success.
        /// </summary>
        public static string ManageInstrument_RestartStorer_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial Number.
        /// </summary>
        public static string ManageInstrument_SerialNumber_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_SerialNumber_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set Billing Calibration Mode.
        /// </summary>
        public static string ManageInstrument_SetBillingCalibrationMode {
            get {
                return ResourceManager.GetString("ManageInstrument_SetBillingCalibrationMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting Mode.
        /// </summary>
        public static string ManageInstrument_SetBillingCalibrationMode_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_SetBillingCalibrationMode_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set DNP Class Assignment Override.
        /// </summary>
        public static string ManageInstrument_SetDNPClassAssignmentOverride_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_SetDNPClassAssignmentOverride_BusyMessage", resourceCulture);
            }
        }
    }
}
