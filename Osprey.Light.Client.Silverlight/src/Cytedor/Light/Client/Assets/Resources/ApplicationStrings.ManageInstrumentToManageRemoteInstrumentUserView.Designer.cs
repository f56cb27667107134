#pragma warning disable 1591

namespace Osprey.Light.Client.Assets.Resources {
    public partial class ApplicationStrings {
        
        public static string ManageInstrument_EnableTelnet_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_EnableTelnet_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_Confirm_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_EnableTelnet_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_EnvironmentVariables_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_EnvironmentVariables_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_EnvironmentVariables_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_EnvironmentVariables_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_FactoryResetInstrument_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_FactoryResetInstrument_Confirm_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_GetUsers_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_GetUsers_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_GetUsers_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_GetUsers_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_GetUsers_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_GetUsers_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_GetUsers_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_GetUsers_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteEnvironmentVariable_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEnvironmentVariable_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteEnvironmentVariables_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEnvironmentVariables_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteEthernet_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEthernet_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteEthernet_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEthernet_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteEthernet_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEthernet_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteEthernet_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteEthernet_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteFleetSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteFleetSettings_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteFleetSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteFleetSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteFleetSettings_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteFleetSettings_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteFleetSettings_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteFleetSettings_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteInstrumentUser_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteInstrumentUser_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteInstrumentUser_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteInstrumentUser_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteMiscSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteMiscSettings_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteMiscSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteMiscSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteMiscSettings_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteMiscSettings_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteMiscSettings_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteMiscSettings_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteModem_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteModem_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteModem_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteModem_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteRegistration_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteRegistration_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteRegistration_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteRegistration_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteRegistrationSettings_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteRegistrationSettings_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteRegistrationSettings_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteRegistrationSettings_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteServiceSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteServiceSettings_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteServiceSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteServiceSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteServiceSettings_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteServiceSettings_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteServiceSettings_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteServiceSettings_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteWiFi_Save_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteWiFi_Save_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ManageRemoteWiFi_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ManageRemoteWiFi_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ModemSettings_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ModemSettings_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ModemSettings_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ModemSettings_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_OverrideTime_CheckBox_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_OverrideTime_CheckBox_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_OverrideTime_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_OverrideTime_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_BatteryCapacity {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_BatteryCapacity", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_BatteryCharging {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_BatteryCharging", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_DatabasesOk {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_DatabasesOk", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_DriveUsage {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_DriveUsage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_DriveUsage_Deleting {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_DriveUsage_Deleting", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_Firmware {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Firmware", resourceCulture);
            }
        }
        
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
        
        public static string ManageInstrument_RequestStatus_IsMeterAttachedA_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_IsMeterAttachedA_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_IsMeterAttachedB_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_IsMeterAttachedB_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_ModemBitErrorRate {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemBitErrorRate", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_ModemConnected {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemConnected", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_ModemDetected {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemDetected", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_ModemIP {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemIP", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_ModemNetworkProtocol {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemNetworkProtocol", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_ModemNetworkRegistered {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemNetworkRegistered", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_ModemSignalStrengthDbm {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ModemSignalStrengthDbm", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_RtcBroken {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_RtcBroken", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_SimDetected {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_SimDetected", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_SimPinRequired {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_SimPinRequired", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_Storer {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Storer", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_Temerature {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Temerature", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_Time {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_Time", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_TimeDrift {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_TimeDrift", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_TimeSource {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_TimeSource", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_ValidTime {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_ValidTime", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_WifiIP {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiIP", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_WifiIsAccessPoint {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiIsAccessPoint", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_WifiReceiverNoiseLevel {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiReceiverNoiseLevel", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_WifiReceptionQuality {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiReceptionQuality", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_WifiSignalStrength {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiSignalStrength", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_WifiSSID {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiSSID", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RequestStatus_WifiStatus {
            get {
                return ResourceManager.GetString("ManageInstrument_RequestStatus_WifiStatus", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ResetInstrument_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ResetInstrument_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ResetInstrument_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ResetInstrument_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_Confirm_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ResetInstrument_FacotryReset_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_FacotryReset_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ResetInstrument_FactoryReset {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_FactoryReset", resourceCulture);
            }
        }
        
        public static string ManageInstrument_ResetInstrument_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_ResetInstrument_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartInstrument_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartInstrument_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartInstrument_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartInstrument_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_Confirm_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartInstrument_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartInstrument_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartMeterGateway_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartMeterGateway_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartMeterGateway_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartMeterGateway_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_Confirm_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartMeterGateway_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartMeterGateway_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartStorer_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartStorer_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_Button_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartStorer_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_Button_Tooltip", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartStorer_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_Confirm_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_RestartStorer_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_RestartStorer_Success_Message", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SerialNumber_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_SerialNumber_Label_Content", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SetBillingCalibrationMode {
            get {
                return ResourceManager.GetString("ManageInstrument_SetBillingCalibrationMode", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SetBillingCalibrationMode_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_SetBillingCalibrationMode_BusyMessage", resourceCulture);
            }
        }
        
        public static string ManageInstrument_SetDNPClassAssignmentOverride_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_SetDNPClassAssignmentOverride_BusyMessage", resourceCulture);
            }
        }
        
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
    }
}
