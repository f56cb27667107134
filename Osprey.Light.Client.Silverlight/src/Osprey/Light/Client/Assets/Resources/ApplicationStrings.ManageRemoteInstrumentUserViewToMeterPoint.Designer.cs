namespace Osprey.Light.Client.Assets.Resources {
    public partial class ApplicationStrings {
        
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
        
        public static string MeterMonitors_Repeat {
            get {
                return ResourceManager.GetString("MeterMonitors_Repeat", resourceCulture);
            }
        }
        
        public static string MeterMonitors_ReturnThreshold {
            get {
                return ResourceManager.GetString("MeterMonitors_ReturnThreshold", resourceCulture);
            }
        }
        
        public static string MeterMonitors_StartRecording {
            get {
                return ResourceManager.GetString("MeterMonitors_StartRecording", resourceCulture);
            }
        }
        
        public static string MeterMonitors_StopbandFrequency {
            get {
                return ResourceManager.GetString("MeterMonitors_StopbandFrequency", resourceCulture);
            }
        }
        
        public static string MeterMonitors_TenTwelveCycleBlockHarmonics {
            get {
                return ResourceManager.GetString("MeterMonitors_TenTwelveCycleBlockHarmonics", resourceCulture);
            }
        }
        
        public static string MeterMonitors_TenTwelveCycleBlockRMSandPhasors {
            get {
                return ResourceManager.GetString("MeterMonitors_TenTwelveCycleBlockRMSandPhasors", resourceCulture);
            }
        }
        
        public static string MeterMonitors_THDLowerLimit {
            get {
                return ResourceManager.GetString("MeterMonitors_THDLowerLimit", resourceCulture);
            }
        }
        
        public static string MeterMonitors_THDUpperLimit {
            get {
                return ResourceManager.GetString("MeterMonitors_THDUpperLimit", resourceCulture);
            }
        }
        
        public static string MeterMonitors_Threshold {
            get {
                return ResourceManager.GetString("MeterMonitors_Threshold", resourceCulture);
            }
        }
        
        public static string MeterMonitors_ThresholdsFundamental {
            get {
                return ResourceManager.GetString("MeterMonitors_ThresholdsFundamental", resourceCulture);
            }
        }
        
        public static string MeterMonitors_UpperLimit {
            get {
                return ResourceManager.GetString("MeterMonitors_UpperLimit", resourceCulture);
            }
        }
        
        public static string MeterMonitors_UpperThreshold {
            get {
                return ResourceManager.GetString("MeterMonitors_UpperThreshold", resourceCulture);
            }
        }
        
        public static string MeterMonitors_WaveformAndTrendRecording {
            get {
                return ResourceManager.GetString("MeterMonitors_WaveformAndTrendRecording", resourceCulture);
            }
        }
        
        public static string MeterMonitors_Waveforms {
            get {
                return ResourceManager.GetString("MeterMonitors_Waveforms", resourceCulture);
            }
        }
        
        public static string MeterMonitors_WithDelay {
            get {
                return ResourceManager.GetString("MeterMonitors_WithDelay", resourceCulture);
            }
        }
        
        public static string MeterMonitors_WithoutDelay {
            get {
                return ResourceManager.GetString("MeterMonitors_WithoutDelay", resourceCulture);
            }
        }
        
        public static string MeterPoint_DataPointCount {
            get {
                return ResourceManager.GetString("MeterPoint_DataPointCount", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteAllInstrumentData {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteAllInstrumentData", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteDataForAllMeterPoints {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteDataForAllMeterPoints", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteDataForSelectedMeterPoints {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteDataForSelectedMeterPoints", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteFrom {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteFrom", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteInstrumentData_Title {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteInstrumentData_Title", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteMeterPoint {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteMeterPoint", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteMeterPointData {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteMeterPointData", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteOspreyData_Title {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteOspreyData_Title", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteRange {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteRange", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteRangeForAllMeterpoints {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteRangeForAllMeterpoints", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteSegment {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteSegment", resourceCulture);
            }
        }
        
        public static string MeterPoint_DeleteTo {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteTo", resourceCulture);
            }
        }
        
        public static string MeterPoint_DerivedCurrentChannel {
            get {
                return ResourceManager.GetString("MeterPoint_DerivedCurrentChannel", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_CTRatio {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_CTRatio", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_CurrentSensorType {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_CurrentSensorType", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_DeclaredVoltage {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_DeclaredVoltage", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_Description {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_Description", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_Id {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_Id", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_IncludeChannel4 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_IncludeChannel4", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_InstalledInstrument {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_InstalledInstrument", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_IsCurrentMeterPoint {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_IsCurrentMeterPoint", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_Name {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_Name", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_RatioPrefix {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_RatioPrefix", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_RatioSuffix_OnAllChannel13 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_RatioSuffix_OnAllChannel13", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_RatioSuffix_OnAllChannel4 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_RatioSuffix_OnAllChannel4", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_SupplyFrequency {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_SupplyFrequency", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_Topology {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_Topology", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_VoltageLevel {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_VoltageLevel", resourceCulture);
            }
        }
        
        public static string MeterPoint_Detail_View_VTRatio {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_VTRatio", resourceCulture);
            }
        }
        
        public static string MeterPoint_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("MeterPoint_Dialog_Add_Title", resourceCulture);
            }
        }
        
        public static string MeterPoint_EarliestData {
            get {
                return ResourceManager.GetString("MeterPoint_EarliestData", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_Channel {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_Channel", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_DeclaredVoltage {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_DeclaredVoltage", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_Frequency {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_Frequency", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_IAngle {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_IAngle", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_IRms {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_IRms", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_IUnbalance {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_IUnbalance", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_PFundam {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_PFundam", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_PowerAngle {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_PowerAngle", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_PowerFactor {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_PowerFactor", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_PowerMeter {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_PowerMeter", resourceCulture);
            }
        }
    }
}
