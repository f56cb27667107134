namespace Osprey.Light.Client.Assets.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class ApplicationStrings {
        
        public static string ManageInstrument_SetDNPClassAssignmentOverride_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_SetDNPClassAssignmentOverride_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SetDNPClassAssignmentOverride_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_SetDNPClassAssignmentOverride_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_Settings_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_Settings_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SyncTime_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_SyncTime_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SyncTime_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_SyncTime_Confirm_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SyncTime_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_SyncTime_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SyncTime_RadioButton_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_SyncTime_RadioButton_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SyncTime_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_SyncTime_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_WiFiSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_WiFiSettings_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_WiFiSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_WiFiSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageRemoteEnvironmentVariablesView_Cancel_Button_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEnvironmentVariablesView_Cancel_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEnvironmentVariablesView_Get_Button_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEnvironmentVariablesView_Get_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEnvironmentVariablesView_Getting_Busy_Message {
            get {
                return ResourceManager.GetString("ManageRemoteEnvironmentVariablesView_Getting_Busy_Message", resourceCulture);
            }
        }
        
        public static string ManageRemoteEnvironmentVariablesView_Name_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEnvironmentVariablesView_Name_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEnvironmentVariablesView_NotFound_Message {
            get {
                return ResourceManager.GetString("ManageRemoteEnvironmentVariablesView_NotFound_Message", resourceCulture);
            }
        }
        
        public static string ManageRemoteEnvironmentVariablesView_Save_Button_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEnvironmentVariablesView_Save_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEnvironmentVariablesView_Title {
            get {
                return ResourceManager.GetString("ManageRemoteEnvironmentVariablesView_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteEnvironmentVariablesView_Value_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEnvironmentVariablesView_Value_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_DHCP_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_DHCP_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_DNS_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_DNS_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_Gateway_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_Gateway_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_IP_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_IP_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_Netmask_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_Netmask_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_Read_BusyMessage {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_Read_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_Static_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_Static_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_Title {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteEthernetSettingsView_Type_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteEthernetSettingsView_Type_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_AuthenticationDisable_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_AuthenticationDisable_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_AuthenticationEnable_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_AuthenticationEnable_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_AuthModel {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_AuthModel", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_FleetPassword {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_FleetPassword", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_FleetPassword_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_FleetPassword_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_Function_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_Function_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_InactivityPeriod {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_InactivityPeriod", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_InactivityPeriod_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_InactivityPeriod_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_Radius {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_Radius", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_RadiusPassword_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_RadiusPassword_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_RadiusServer_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_RadiusServer_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_SNMP {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_SNMP", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_SNMPPort_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_SNMPPort_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_SNMPServer_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_SNMPServer_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteFleetSettings_Title {
            get {
                return ResourceManager.GetString("ManageRemoteFleetSettings_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_AccessLevel_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_AccessLevel_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_Admin {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_Admin", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_AuditLog {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_AuditLog", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_ConfigChange {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_ConfigChange", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_DeleteData {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_DeleteData", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_FirmwareChange {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_FirmwareChange", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_ForceValues {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_ForceValues", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_None {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_None", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_ViewConfig {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_ViewConfig", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Level_ViewData {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Level_ViewData", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Password_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Password_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_SelectInstruments_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_SelectInstruments_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_Title {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteInstrumentUserView_UserName_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteInstrumentUserView_UserName_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_CheckPeriod_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_CheckPeriod_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_CustomServer_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_CustomServer_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_Logging_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_Logging_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_LogLevel_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_LogLevel_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_MaxUsage_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_MaxUsage_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_MinFreeSpace_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_MinFreeSpace_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_Modbus_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_Modbus_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_ModbusPassword_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_ModbusPassword_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_NetworkTime_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_NetworkTime_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_Read_BusyMessage {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_Read_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_Source_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_Source_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_SpaceReclaimer_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_SpaceReclaimer_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_TimeSource_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_TimeSource_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteMiscSettings_Title {
            get {
                return ResourceManager.GetString("ManageRemoteMiscSettings_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteModemSettings_APN_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteModemSettings_APN_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteModemSettings_Disable_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteModemSettings_Disable_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteModemSettings_Enable_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteModemSettings_Enable_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteModemSettings_Title {
            get {
                return ResourceManager.GetString("ManageRemoteModemSettings_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_Account_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_Account_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_AccountCode_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_AccountCode_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_AccountPassword_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_AccountPassword_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_AlreadyRegistered_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_AlreadyRegistered_Confirm_Message", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_DomainPassword_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_DomainPassword_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_DomainServer_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_DomainServer_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_EmptyContentWarning_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_EmptyContentWarning_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_Enterprise_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_Enterprise_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_OspreyProServer_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_OspreyProServer_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_Read_BusyMessage {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_Read_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_StandAlone_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_StandAlone_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_StandAlonePassword_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_StandAlonePassword_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteRegistrationSettings_Title {
            get {
                return ResourceManager.GetString("ManageRemoteRegistrationSettings_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_DNP3_CheckBox_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_DNP3_CheckBox_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_DNP3_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_DNP3_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_DNP3_Serial_BAUD {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_DNP3_Serial_BAUD", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_DNP3_Serial_Bits {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_DNP3_Serial_Bits", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_DNP3_Serial_Parity {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_DNP3_Serial_Parity", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_DNP3_Serial_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_DNP3_Serial_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_DNP3_Serial_StopBits {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_DNP3_Serial_StopBits", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_DNP3_TCPIP_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_DNP3_TCPIP_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_FTPExport_CheckBox_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_FTPExport_CheckBox_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_FTPExport_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_FTPExport_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_IEC61850_CheckBox_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_IEC61850_CheckBox_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_IEC61850_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_IEC61850_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_Modbus_CheckBox_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_Modbus_CheckBox_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_Modbus_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_Modbus_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_PTP_1588_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_PTP_1588_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_PTP_CheckBox_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_PTP_CheckBox_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_PTP_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_PTP_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_PTP_IPv4_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_PTP_IPv4_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_PTP_IPv6_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_PTP_IPv6_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_Read_BusyMessage {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_Read_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_Read_ErrorMessage {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_Read_ErrorMessage", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_Storer_CheckBox_Confirm {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_Storer_CheckBox_Confirm", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_Storer_CheckBox_Content {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_Storer_CheckBox_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_Storer_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_Storer_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageRemoteServiceSettings_Title {
            get {
                return ResourceManager.GetString("ManageRemoteServiceSettings_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteWiFiSettings_AccessPoint_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteWiFiSettings_AccessPoint_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteWiFiSettings_DefaultRoute {
            get {
                return ResourceManager.GetString("ManageRemoteWiFiSettings_DefaultRoute", resourceCulture);
            }
        }
        
        public static string ManageRemoteWiFiSettings_Infrastructure_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteWiFiSettings_Infrastructure_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteWiFiSettings_PassPhrase_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteWiFiSettings_PassPhrase_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteWiFiSettings_SSID_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteWiFiSettings_SSID_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteWiFiSettings_Title {
            get {
                return ResourceManager.GetString("ManageRemoteWiFiSettings_Title", resourceCulture);
            }
        }
        
        public static string ManageRemoteWiFiSettings_WatchdogAddress_Label_Content {
            get {
                return ResourceManager.GetString("ManageRemoteWiFiSettings_WatchdogAddress_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageRemoteWiFiSettings_WiFi_RadioButton_Content {
            get {
                return ResourceManager.GetString("ManageRemoteWiFiSettings_WiFi_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string MediumDefaults_Tooltip {
            get {
                return ResourceManager.GetString("MediumDefaults_Tooltip", resourceCulture);
            }
        }
        
        public static string MergeButton {
            get {
                return ResourceManager.GetString("MergeButton", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_BusyMessage {
            get {
                return ResourceManager.GetString("Meter_ImportData_BusyMessage", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_JalteNia_Format {
            get {
                return ResourceManager.GetString("Meter_ImportData_JalteNia_Format", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_Custom_Format {
            get {
                return ResourceManager.GetString("Meter_ImportData_Custom_Format", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_File_SuccessMessage {
            get {
                return ResourceManager.GetString("Meter_ImportData_File_SuccessMessage", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_FileLabel {
            get {
                return ResourceManager.GetString("Meter_ImportData_FileLabel", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_FromFile_RadioButton_Content {
            get {
                return ResourceManager.GetString("Meter_ImportData_FromFile_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_FromHost_RadioButton_Content {
            get {
                return ResourceManager.GetString("Meter_ImportData_FromHost_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_FromMeterDbFileExport_RadioButton_Content {
            get {
                return ResourceManager.GetString("Meter_ImportData_FromMeterDbFileExport_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_Host_SuccessMessage {
            get {
                return ResourceManager.GetString("Meter_ImportData_Host_SuccessMessage", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_HostLabel {
            get {
                return ResourceManager.GetString("Meter_ImportData_HostLabel", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_Import_InstrumentNotRegistered_Message {
            get {
                return ResourceManager.GetString("Meter_ImportData_Import_InstrumentNotRegistered_Message", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_Import_SerialNumberNotFound_Message {
            get {
                return ResourceManager.GetString("Meter_ImportData_Import_SerialNumberNotFound_Message", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_ImportButton {
            get {
                return ResourceManager.GetString("Meter_ImportData_ImportButton", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_ImportMeterPointsBusy_Message {
            get {
                return ResourceManager.GetString("Meter_ImportData_ImportMeterPointsBusy_Message", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_ImportMeterPointsButton {
            get {
                return ResourceManager.GetString("Meter_ImportData_ImportMeterPointsButton", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_ImportMeterPointsSuccess_Message {
            get {
                return ResourceManager.GetString("Meter_ImportData_ImportMeterPointsSuccess_Message", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_NRBF_Format {
            get {
                return ResourceManager.GetString("Meter_ImportData_NRBF_Format", resourceCulture);
            }
        }
        
        public static string Meter_ImportData_Title {
            get {
                return ResourceManager.GetString("Meter_ImportData_Title", resourceCulture);
            }
        }
        
        public static string MeterMoniors_LowerLimit {
            get {
                return ResourceManager.GetString("MeterMoniors_LowerLimit", resourceCulture);
            }
        }
        
        public static string MeterMonitors_Every {
            get {
                return ResourceManager.GetString("MeterMonitors_Every", resourceCulture);
            }
        }
        
        public static string MeterMonitors_ExceedThreshold {
            get {
                return ResourceManager.GetString("MeterMonitors_ExceedThreshold", resourceCulture);
            }
        }
        
        public static string MeterMonitors_Holdoff {
            get {
                return ResourceManager.GetString("MeterMonitors_Holdoff", resourceCulture);
            }
        }
        
        public static string MeterMonitors_Hysteresis {
            get {
                return ResourceManager.GetString("MeterMonitors_Hysteresis", resourceCulture);
            }
        }
        
        public static string MeterMonitors_InterharmonicBin {
            get {
                return ResourceManager.GetString("MeterMonitors_InterharmonicBin", resourceCulture);
            }
        }
        
        public static string MeterMonitors_LowerThreshold {
            get {
                return ResourceManager.GetString("MeterMonitors_LowerThreshold", resourceCulture);
            }
        }
        
        public static string MeterMonitors_MonitorDigitalOutputs {
            get {
                return ResourceManager.GetString("MeterMonitors_MonitorDigitalOutputs", resourceCulture);
            }
        }
        
        public static string MeterMonitors_MonitorThresholds {
            get {
                return ResourceManager.GetString("MeterMonitors_MonitorThresholds", resourceCulture);
            }
        }
        
        public static string MeterMonitors_OneSixCycleRMSandPhasors {
            get {
                return ResourceManager.GetString("MeterMonitors_OneSixCycleRMSandPhasors", resourceCulture);
            }
        }
        
        public static string MeterMonitors_PassbandFrequency {
            get {
                return ResourceManager.GetString("MeterMonitors_PassbandFrequency", resourceCulture);
            }
        }
        
        public static string MeterMonitors_PeakThreshold {
            get {
                return ResourceManager.GetString("MeterMonitors_PeakThreshold", resourceCulture);
            }
        }
        
        public static string MeterMonitors_PositionInBin {
            get {
                return ResourceManager.GetString("MeterMonitors_PositionInBin", resourceCulture);
            }
        }
        
        public static string MeterMonitors_RecordingInterval {
            get {
                return ResourceManager.GetString("MeterMonitors_RecordingInterval", resourceCulture);
            }
        }
    }
}
