namespace Osprey.Light.Client.Assets.Resources {
    public partial class ApplicationStrings {
        
        public static string NavBar_Item_DeleteMeterData {
            get {
                return ResourceManager.GetString("NavBar_Item_DeleteMeterData", resourceCulture);
            }
        }
        
        public static string NavBar_Item_DeleteOspreyData {
            get {
                return ResourceManager.GetString("NavBar_Item_DeleteOspreyData", resourceCulture);
            }
        }
        
        public static string NavBar_Item_DownloadData {
            get {
                return ResourceManager.GetString("NavBar_Item_DownloadData", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Events {
            get {
                return ResourceManager.GetString("NavBar_Item_Events", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Export {
            get {
                return ResourceManager.GetString("NavBar_Item_Export", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Help {
            get {
                return ResourceManager.GetString("NavBar_Item_Help", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Import {
            get {
                return ResourceManager.GetString("NavBar_Item_Import", resourceCulture);
            }
        }
        
        public static string NavBar_Item_ManageInstrument {
            get {
                return ResourceManager.GetString("NavBar_Item_ManageInstrument", resourceCulture);
            }
        }
        
        public static string NavBar_Item_ManageTemplates {
            get {
                return ResourceManager.GetString("NavBar_Item_ManageTemplates", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Merge {
            get {
                return ResourceManager.GetString("NavBar_Item_Merge", resourceCulture);
            }
        }
        
        public static string NavBar_Item_MeterPoints {
            get {
                return ResourceManager.GetString("NavBar_Item_MeterPoints", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Preferences {
            get {
                return ResourceManager.GetString("NavBar_Item_Preferences", resourceCulture);
            }
        }
        
        public static string NavBar_Item_RealTimeView {
            get {
                return ResourceManager.GetString("NavBar_Item_RealTimeView", resourceCulture);
            }
        }
        
        public static string NavBar_Item_RegisterMeters {
            get {
                return ResourceManager.GetString("NavBar_Item_RegisterMeters", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Report {
            get {
                return ResourceManager.GetString("NavBar_Item_Report", resourceCulture);
            }
        }
        
        public static string NavBar_Item_SystemLog {
            get {
                return ResourceManager.GetString("NavBar_Item_SystemLog", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Tasks {
            get {
                return ResourceManager.GetString("NavBar_Item_Tasks", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Telemetry {
            get {
                return ResourceManager.GetString("NavBar_Item_Telemetry", resourceCulture);
            }
        }
        
        public static string NavBar_Item_TimedRecording {
            get {
                return ResourceManager.GetString("NavBar_Item_TimedRecording", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Trends {
            get {
                return ResourceManager.GetString("NavBar_Item_Trends", resourceCulture);
            }
        }
        
        public static string NavBar_Item_UpdateFirmware {
            get {
                return ResourceManager.GetString("NavBar_Item_UpdateFirmware", resourceCulture);
            }
        }
        
        public static string NavBar_LoggedIn_Welcome {
            get {
                return ResourceManager.GetString("NavBar_LoggedIn_Welcome", resourceCulture);
            }
        }
        
        public static string NavBar_ManageData_Delete {
            get {
                return ResourceManager.GetString("NavBar_ManageData_Delete", resourceCulture);
            }
        }
        
        public static string NavBar_ManageData_Download {
            get {
                return ResourceManager.GetString("NavBar_ManageData_Download", resourceCulture);
            }
        }
        
        public static string NavBar_ManageData_Export {
            get {
                return ResourceManager.GetString("NavBar_ManageData_Export", resourceCulture);
            }
        }
        
        public static string NavBar_ManageData_Import {
            get {
                return ResourceManager.GetString("NavBar_ManageData_Import", resourceCulture);
            }
        }
        
        public static string NavBar_ManageData_Merge {
            get {
                return ResourceManager.GetString("NavBar_ManageData_Merge", resourceCulture);
            }
        }
        
        public static string NavBar_Other_Help {
            get {
                return ResourceManager.GetString("NavBar_Other_Help", resourceCulture);
            }
        }
        
        public static string NavBar_Other_Preferences {
            get {
                return ResourceManager.GetString("NavBar_Other_Preferences", resourceCulture);
            }
        }
        
        public static string NavBar_ViewData_BrowseEvents {
            get {
                return ResourceManager.GetString("NavBar_ViewData_BrowseEvents", resourceCulture);
            }
        }
        
        public static string NavBar_ViewData_BrowseTrends {
            get {
                return ResourceManager.GetString("NavBar_ViewData_BrowseTrends", resourceCulture);
            }
        }
        
        public static string NavBar_ViewData_DataAvailable {
            get {
                return ResourceManager.GetString("NavBar_ViewData_DataAvailable", resourceCulture);
            }
        }
        
        public static string NavBar_ViewData_RealTimeView {
            get {
                return ResourceManager.GetString("NavBar_ViewData_RealTimeView", resourceCulture);
            }
        }
        
        public static string NavBar_ViewData_Report {
            get {
                return ResourceManager.GetString("NavBar_ViewData_Report", resourceCulture);
            }
        }
        
        public static string NavBar_ViewData_VisiBlox {
            get {
                return ResourceManager.GetString("NavBar_ViewData_VisiBlox", resourceCulture);
            }
        }
        
        public static string NavBar_Write_Password {
            get {
                return ResourceManager.GetString("NavBar_Write_Password", resourceCulture);
            }
        }
        
        public static string NetworkRegistrations_HomeNetworkNotRegistered {
            get {
                return ResourceManager.GetString("NetworkRegistrations_HomeNetworkNotRegistered", resourceCulture);
            }
        }
        
        public static string NetworkRegistrations_HomeNetworkRegistered {
            get {
                return ResourceManager.GetString("NetworkRegistrations_HomeNetworkRegistered", resourceCulture);
            }
        }
        
        public static string NetworkRegistrations_NotRegisteredButSearching {
            get {
                return ResourceManager.GetString("NetworkRegistrations_NotRegisteredButSearching", resourceCulture);
            }
        }
        
        public static string NetworkRegistrations_RegistrationDenied {
            get {
                return ResourceManager.GetString("NetworkRegistrations_RegistrationDenied", resourceCulture);
            }
        }
        
        public static string NetworkRegistrations_RoamingRegistered {
            get {
                return ResourceManager.GetString("NetworkRegistrations_RoamingRegistered", resourceCulture);
            }
        }
        
        public static string NetworkRegistrations_Unknown {
            get {
                return ResourceManager.GetString("NetworkRegistrations_Unknown", resourceCulture);
            }
        }
        
        public static string NextButton {
            get {
                return ResourceManager.GetString("NextButton", resourceCulture);
            }
        }
        
        public static string NoData {
            get {
                return ResourceManager.GetString("NoData", resourceCulture);
            }
        }
        
        public static string NoDateFrom {
            get {
                return ResourceManager.GetString("NoDateFrom", resourceCulture);
            }
        }
        
        public static string NoDateTo {
            get {
                return ResourceManager.GetString("NoDateTo", resourceCulture);
            }
        }
        
        public static string NoFilesToUpload {
            get {
                return ResourceManager.GetString("NoFilesToUpload", resourceCulture);
            }
        }
        
        public static string NoneButton {
            get {
                return ResourceManager.GetString("NoneButton", resourceCulture);
            }
        }
        
        public static string NoneCurrentSensorTooltip {
            get {
                return ResourceManager.GetString("NoneCurrentSensorTooltip", resourceCulture);
            }
        }
        
        public static string Offset {
            get {
                return ResourceManager.GetString("Offset", resourceCulture);
            }
        }
        
        public static string OkButton {
            get {
                return ResourceManager.GetString("OkButton", resourceCulture);
            }
        }
        
        public static string Online {
            get {
                return ResourceManager.GetString("Online", resourceCulture);
            }
        }
        
        public static string OnlineInstrument {
            get {
                return ResourceManager.GetString("OnlineInstrument", resourceCulture);
            }
        }
        
        public static string OspreyClientService_ServerGateway_UnresponsiveError {
            get {
                return ResourceManager.GetString("OspreyClientService_ServerGateway_UnresponsiveError", resourceCulture);
            }
        }
        
        public static string Other_CompressWaveforms {
            get {
                return ResourceManager.GetString("Other_CompressWaveforms", resourceCulture);
            }
        }
        
        public static string Other_CurrentTransducerRatioDescription {
            get {
                return ResourceManager.GetString("Other_CurrentTransducerRatioDescription", resourceCulture);
            }
        }
        
        public static string Other_DataStoreMode {
            get {
                return ResourceManager.GetString("Other_DataStoreMode", resourceCulture);
            }
        }
        
        public static string Other_DigitalIOMonitor {
            get {
                return ResourceManager.GetString("Other_DigitalIOMonitor", resourceCulture);
            }
        }
        
        public static string Other_FirstInFirstOut {
            get {
                return ResourceManager.GetString("Other_FirstInFirstOut", resourceCulture);
            }
        }
        
        public static string Other_PmuName {
            get {
                return ResourceManager.GetString("Other_PmuName", resourceCulture);
            }
        }
        
        public static string Other_PmuStationId {
            get {
                return ResourceManager.GetString("Other_PmuStationId", resourceCulture);
            }
        }
        
        public static string Other_PmuStationName {
            get {
                return ResourceManager.GetString("Other_PmuStationName", resourceCulture);
            }
        }
        
        public static string Other_StopWhenFull {
            get {
                return ResourceManager.GetString("Other_StopWhenFull", resourceCulture);
            }
        }
        
        public static string Other_SubSampleRate {
            get {
                return ResourceManager.GetString("Other_SubSampleRate", resourceCulture);
            }
        }
        
        public static string Other_SubsampleRateDescription {
            get {
                return ResourceManager.GetString("Other_SubsampleRateDescription", resourceCulture);
            }
        }
        
        public static string Other_WaveformSubsampleRate {
            get {
                return ResourceManager.GetString("Other_WaveformSubsampleRate", resourceCulture);
            }
        }
        
        public static string OtherTabHeader {
            get {
                return ResourceManager.GetString("OtherTabHeader", resourceCulture);
            }
        }
        
        public static string OverUnderFrequencyOnBlock {
            get {
                return ResourceManager.GetString("OverUnderFrequencyOnBlock", resourceCulture);
            }
        }
        
        public static string PageTooBig {
            get {
                return ResourceManager.GetString("PageTooBig", resourceCulture);
            }
        }
        
        public static string Percentage {
            get {
                return ResourceManager.GetString("Percentage", resourceCulture);
            }
        }
        
        public static string PercentageDeclared {
            get {
                return ResourceManager.GetString("PercentageDeclared", resourceCulture);
            }
        }
        
        public static string PostStartDuration {
            get {
                return ResourceManager.GetString("PostStartDuration", resourceCulture);
            }
        }
        
        public static string PostStopDuration {
            get {
                return ResourceManager.GetString("PostStopDuration", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_AutoRetrieveData {
            get {
                return ResourceManager.GetString("PreferencesConfig_AutoRetrieveData", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_BillingPeriodMinutes {
            get {
                return ResourceManager.GetString("PreferencesConfig_BillingPeriodMinutes", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_BruteForceDownloadFolder {
            get {
                return ResourceManager.GetString("PreferencesConfig_BruteForceDownloadFolder", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_ConfirmLDAPAuth_Message {
            get {
                return ResourceManager.GetString("PreferencesConfig_ConfirmLDAPAuth_Message", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_CSV {
            get {
                return ResourceManager.GetString("PreferencesConfig_CSV", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_DataExportDelimiter {
            get {
                return ResourceManager.GetString("PreferencesConfig_DataExportDelimiter", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_DisplayName {
            get {
                return ResourceManager.GetString("PreferencesConfig_DisplayName", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_DomainPassword {
            get {
                return ResourceManager.GetString("PreferencesConfig_DomainPassword", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_Error {
            get {
                return ResourceManager.GetString("PreferencesConfig_Error", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_GraphsDataLimit {
            get {
                return ResourceManager.GetString("PreferencesConfig_GraphsDataLimit", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_GraphsDataLimit_Points_Label_Content {
            get {
                return ResourceManager.GetString("PreferencesConfig_GraphsDataLimit_Points_Label_Content", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_GraphsDataWindow {
            get {
                return ResourceManager.GetString("PreferencesConfig_GraphsDataWindow", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_HideDomainPassword {
            get {
                return ResourceManager.GetString("PreferencesConfig_HideDomainPassword", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_HideWritePassword {
            get {
                return ResourceManager.GetString("PreferencesConfig_HideWritePassword", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_Initialising {
            get {
                return ResourceManager.GetString("PreferencesConfig_Initialising", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_LDAPAuthentication {
            get {
                return ResourceManager.GetString("PreferencesConfig_LDAPAuthentication", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_LoadTransducers {
            get {
                return ResourceManager.GetString("PreferencesConfig_LoadTransducers", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_MinDbLogLevel {
            get {
                return ResourceManager.GetString("PreferencesConfig_MinDbLogLevel", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_PreferredLanguage {
            get {
                return ResourceManager.GetString("PreferencesConfig_PreferredLanguage", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_RequestingPeriod {
            get {
                return ResourceManager.GetString("PreferencesConfig_RequestingPeriod", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_SaveDOCXReportGraphsAsImages {
            get {
                return ResourceManager.GetString("PreferencesConfig_SaveDOCXReportGraphsAsImages", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_Saving {
            get {
                return ResourceManager.GetString("PreferencesConfig_Saving", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_SychronizationMargin {
            get {
                return ResourceManager.GetString("PreferencesConfig_SychronizationMargin", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_SyncLegacyClockOnDownload {
            get {
                return ResourceManager.GetString("PreferencesConfig_SyncLegacyClockOnDownload", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_Tab {
            get {
                return ResourceManager.GetString("PreferencesConfig_Tab", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_UpdateWritePassword {
            get {
                return ResourceManager.GetString("PreferencesConfig_UpdateWritePassword", resourceCulture);
            }
        }
        
        public static string PreferencesConfig_UseWritePassword {
            get {
                return ResourceManager.GetString("PreferencesConfig_UseWritePassword", resourceCulture);
            }
        }
        
        public static string PreStartDuration {
            get {
                return ResourceManager.GetString("PreStartDuration", resourceCulture);
            }
        }
        
        public static string PreStopDuration {
            get {
                return ResourceManager.GetString("PreStopDuration", resourceCulture);
            }
        }
        
        public static string PreviousButton {
            get {
                return ResourceManager.GetString("PreviousButton", resourceCulture);
            }
        }
        
        public static string PrimaryKeyMergeError {
            get {
                return ResourceManager.GetString("PrimaryKeyMergeError", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_Calibration {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_Calibration", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_CompatBody {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_CompatBody", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_CompatHeader {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_CompatHeader", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_Configuration {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_Configuration", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_DipSurgeMon {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_DipSurgeMon", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_DipThreshold {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_DipThreshold", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_Firmware {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_Firmware", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_IssuedBy {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_IssuedBy", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_MonEnabled {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_MonEnabled", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_MonThresholds {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_MonThresholds", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_SerialNo {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_SerialNo", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_SurgeThreshold {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_SurgeThreshold", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_TimeSrc {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_TimeSrc", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_TimeSrcClock {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_TimeSrcClock", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_TimeSrcFreq {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_TimeSrcFreq", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_Title {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_Title", resourceCulture);
            }
        }
        
        public static string ProvoGraphConfig_VTRatio {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_VTRatio", resourceCulture);
            }
        }
        
        public static string RatioSeperator {
            get {
                return ResourceManager.GetString("RatioSeperator", resourceCulture);
            }
        }
        
        public static string ReallocateHeader {
            get {
                return ResourceManager.GetString("ReallocateHeader", resourceCulture);
            }
        }
        
        public static string RealTimeView_InitialisingMessage {
            get {
                return ResourceManager.GetString("RealTimeView_InitialisingMessage", resourceCulture);
            }
        }
        
        public static string Record_Tooltip {
            get {
                return ResourceManager.GetString("Record_Tooltip", resourceCulture);
            }
        }
        
        public static string RecordGroupBox_Header {
            get {
                return ResourceManager.GetString("RecordGroupBox_Header", resourceCulture);
            }
        }
        
        public static string RecordingLabelStatus_Ready {
            get {
                return ResourceManager.GetString("RecordingLabelStatus_Ready", resourceCulture);
            }
        }
        
        public static string RecordingLabelStatus_Recording {
            get {
                return ResourceManager.GetString("RecordingLabelStatus_Recording", resourceCulture);
            }
        }
        
        public static string RefreshButton {
            get {
                return ResourceManager.GetString("RefreshButton", resourceCulture);
            }
        }
        
        public static string RegisterInstrumentTooltip {
            get {
                return ResourceManager.GetString("RegisterInstrumentTooltip", resourceCulture);
            }
        }
        
        public static string RelocateButton {
            get {
                return ResourceManager.GetString("RelocateButton", resourceCulture);
            }
        }
        
        public static string RelocateMeterPoint_Title {
            get {
                return ResourceManager.GetString("RelocateMeterPoint_Title", resourceCulture);
            }
        }
        
        public static string RelocateNoConnectetMeterError_Message {
            get {
                return ResourceManager.GetString("RelocateNoConnectetMeterError_Message", resourceCulture);
            }
        }
        
        public static string RelocateNoConnectetMeterError_Title {
            get {
                return ResourceManager.GetString("RelocateNoConnectetMeterError_Title", resourceCulture);
            }
        }
        
        public static string RemoveButton {
            get {
                return ResourceManager.GetString("RemoveButton", resourceCulture);
            }
        }
        
        public static string RenameButton {
            get {
                return ResourceManager.GetString("RenameButton", resourceCulture);
            }
        }
        
        public static string Report_ClassificationStandard_Label_Content {
            get {
                return ResourceManager.GetString("Report_ClassificationStandard_Label_Content", resourceCulture);
            }
        }
        
        public static string Report_DateFrom_Before_DateTo_Validation_Message {
            get {
                return ResourceManager.GetString("Report_DateFrom_Before_DateTo_Validation_Message", resourceCulture);
            }
        }
        
        public static string Report_DateFrom_Label_Content {
            get {
                return ResourceManager.GetString("Report_DateFrom_Label_Content", resourceCulture);
            }
        }
        
        public static string Report_DateRange_Limit_Validation_Message {
            get {
                return ResourceManager.GetString("Report_DateRange_Limit_Validation_Message", resourceCulture);
            }
        }
        
        public static string Report_DateTo_Label_Content {
            get {
                return ResourceManager.GetString("Report_DateTo_Label_Content", resourceCulture);
            }
        }
        
        public static string Report_DOCX_CheckBox_Content {
            get {
                return ResourceManager.GetString("Report_DOCX_CheckBox_Content", resourceCulture);
            }
        }
        
        public static string Report_Initialising_Busy_Message {
            get {
                return ResourceManager.GetString("Report_Initialising_Busy_Message", resourceCulture);
            }
        }
        
        public static string Report_Message_Error {
            get {
                return ResourceManager.GetString("Report_Message_Error", resourceCulture);
            }
        }
        
        public static string Report_Message_NoData {
            get {
                return ResourceManager.GetString("Report_Message_NoData", resourceCulture);
            }
        }
        
        public static string Report_Message_NotEnoughData {
            get {
                return ResourceManager.GetString("Report_Message_NotEnoughData", resourceCulture);
            }
        }
        
        public static string Report_MeterPoint_Label_Content {
            get {
                return ResourceManager.GetString("Report_MeterPoint_Label_Content", resourceCulture);
            }
        }
        
        public static string Report_ReportType_Label_Content {
            get {
                return ResourceManager.GetString("Report_ReportType_Label_Content", resourceCulture);
            }
        }
        
        public static string Report_Run_RadButton_Content {
            get {
                return ResourceManager.GetString("Report_Run_RadButton_Content", resourceCulture);
            }
        }
        
        public static string Report_Running_Busy_Message {
            get {
                return ResourceManager.GetString("Report_Running_Busy_Message", resourceCulture);
            }
        }
        
        public static string Report_SaveDOCX_Radbutton_Tooltip {
            get {
                return ResourceManager.GetString("Report_SaveDOCX_Radbutton_Tooltip", resourceCulture);
            }
        }
        
        public static string Report_SavePDF_Radbutton_Tooltip {
            get {
                return ResourceManager.GetString("Report_SavePDF_Radbutton_Tooltip", resourceCulture);
            }
        }
        
        public static string Report_Title {
            get {
                return ResourceManager.GetString("Report_Title", resourceCulture);
            }
        }
        
        public static string Report_Viewer_Label_Content {
            get {
                return ResourceManager.GetString("Report_Viewer_Label_Content", resourceCulture);
            }
        }
        
        public static string Report_ZoomIn_Radbutton_Tooltip {
            get {
                return ResourceManager.GetString("Report_ZoomIn_Radbutton_Tooltip", resourceCulture);
            }
        }
        
        public static string Report_ZoomOut_Radbutton_Tooltip {
            get {
                return ResourceManager.GetString("Report_ZoomOut_Radbutton_Tooltip", resourceCulture);
            }
        }
        
        public static string SaveButton {
            get {
                return ResourceManager.GetString("SaveButton", resourceCulture);
            }
        }
        
        public static string SaveTemplate_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("SaveTemplate_Dialog_Add_Title", resourceCulture);
            }
        }
        
        public static string SaveTemplate_TemplateName {
            get {
                return ResourceManager.GetString("SaveTemplate_TemplateName", resourceCulture);
            }
        }
        
        public static string SaveTemplateButton {
            get {
                return ResourceManager.GetString("SaveTemplateButton", resourceCulture);
            }
        }
        
        public static string SaveToInstrumentButton {
            get {
                return ResourceManager.GetString("SaveToInstrumentButton", resourceCulture);
            }
        }
        
        public static string SaveTrendTemplate_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("SaveTrendTemplate_Dialog_Add_Title", resourceCulture);
            }
        }
        
        public static string SavingConfigurationMessage {
            get {
                return ResourceManager.GetString("SavingConfigurationMessage", resourceCulture);
            }
        }
        
        public static string ScheduledRecordingGroupBox_Header {
            get {
                return ResourceManager.GetString("ScheduledRecordingGroupBox_Header", resourceCulture);
            }
        }
        
        public static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        public static string SelectDateFrom {
            get {
                return ResourceManager.GetString("SelectDateFrom", resourceCulture);
            }
        }
        
        public static string SelectInstrumentView_Instruments {
            get {
                return ResourceManager.GetString("SelectInstrumentView_Instruments", resourceCulture);
            }
        }
        
        public static string SelectInstrumentView_Meters {
            get {
                return ResourceManager.GetString("SelectInstrumentView_Meters", resourceCulture);
            }
        }
        
        public static string SelectInstrumentView_Title {
            get {
                return ResourceManager.GetString("SelectInstrumentView_Title", resourceCulture);
            }
        }
        
        public static string SelectMeterPoint {
            get {
                return ResourceManager.GetString("SelectMeterPoint", resourceCulture);
            }
        }
        
        public static string SelectSegment_Cancel {
            get {
                return ResourceManager.GetString("SelectSegment_Cancel", resourceCulture);
            }
        }
        
        public static string SelectSegment_Select {
            get {
                return ResourceManager.GetString("SelectSegment_Select", resourceCulture);
            }
        }
        
        public static string ShellView_WritePassword_Disabled {
            get {
                return ResourceManager.GetString("ShellView_WritePassword_Disabled", resourceCulture);
            }
        }
        
        public static string SignificantCurrentChangeMonitor {
            get {
                return ResourceManager.GetString("SignificantCurrentChangeMonitor", resourceCulture);
            }
        }
        
        public static string SignificantVoltageChangeMonitor {
            get {
                return ResourceManager.GetString("SignificantVoltageChangeMonitor", resourceCulture);
            }
        }
        
        public static string SinglePhaseDipSwellMonitor {
            get {
                return ResourceManager.GetString("SinglePhaseDipSwellMonitor", resourceCulture);
            }
        }
        
        public static string SinglePhaseDipSwellMonitorMoving {
            get {
                return ResourceManager.GetString("SinglePhaseDipSwellMonitorMoving", resourceCulture);
            }
        }
        
        public static string SmallDefaults_Tooltip {
            get {
                return ResourceManager.GetString("SmallDefaults_Tooltip", resourceCulture);
            }
        }
        
        public static string SpaceReclaimerError {
            get {
                return ResourceManager.GetString("SpaceReclaimerError", resourceCulture);
            }
        }
        
        public static string SpaceReclaimerSuccess {
            get {
                return ResourceManager.GetString("SpaceReclaimerSuccess", resourceCulture);
            }
        }
        
        public static string SpikeMonitor {
            get {
                return ResourceManager.GetString("SpikeMonitor", resourceCulture);
            }
        }
        
        public static string StarConnectedLineVoltageDipSwellMonitor {
            get {
                return ResourceManager.GetString("StarConnectedLineVoltageDipSwellMonitor", resourceCulture);
            }
        }
        
        public static string StartupView_Restart {
            get {
                return ResourceManager.GetString("StartupView_Restart", resourceCulture);
            }
        }
        
        public static string StartupView_TakingLong {
            get {
                return ResourceManager.GetString("StartupView_TakingLong", resourceCulture);
            }
        }
        
        public static string StartupView_Title {
            get {
                return ResourceManager.GetString("StartupView_Title", resourceCulture);
            }
        }
        
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        public static string Stop_Tooltip {
            get {
                return ResourceManager.GetString("Stop_Tooltip", resourceCulture);
            }
        }
        
        public static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        public static string SystemLog_Banner {
            get {
                return ResourceManager.GetString("SystemLog_Banner", resourceCulture);
            }
        }
        
        public static string SystemLog_CopyToClipboard_Button_Content {
            get {
                return ResourceManager.GetString("SystemLog_CopyToClipboard_Button_Content", resourceCulture);
            }
        }
        
        public static string SystemLog_DateFrom {
            get {
                return ResourceManager.GetString("SystemLog_DateFrom", resourceCulture);
            }
        }
        
        public static string SystemLog_DateTo {
            get {
                return ResourceManager.GetString("SystemLog_DateTo", resourceCulture);
            }
        }
        
        public static string SystemLog_Days {
            get {
                return ResourceManager.GetString("SystemLog_Days", resourceCulture);
            }
        }
        
        public static string SystemLog_Duration {
            get {
                return ResourceManager.GetString("SystemLog_Duration", resourceCulture);
            }
        }
        
        public static string SystemLog_Hours {
            get {
                return ResourceManager.GetString("SystemLog_Hours", resourceCulture);
            }
        }
        
        public static string SystemLog_Load {
            get {
                return ResourceManager.GetString("SystemLog_Load", resourceCulture);
            }
        }
        
        public static string SystemLog_LoadingLogs_Busy_Message {
            get {
                return ResourceManager.GetString("SystemLog_LoadingLogs_Busy_Message", resourceCulture);
            }
        }
        
        public static string SystemLog_Minutes {
            get {
                return ResourceManager.GetString("SystemLog_Minutes", resourceCulture);
            }
        }
        
        public static string SystemLog_Of_Label_Content {
            get {
                return ResourceManager.GetString("SystemLog_Of_Label_Content", resourceCulture);
            }
        }
        
        public static string SystemLog_Records_Label_Content {
            get {
                return ResourceManager.GetString("SystemLog_Records_Label_Content", resourceCulture);
            }
        }
        
        public static string SystemLog_SelectAll_Button_Content {
            get {
                return ResourceManager.GetString("SystemLog_SelectAll_Button_Content", resourceCulture);
            }
        }
        
        public static string SystemLog_To_Label_Content {
            get {
                return ResourceManager.GetString("SystemLog_To_Label_Content", resourceCulture);
            }
        }
        
        public static string TasksView_CloseButtonTooltip {
            get {
                return ResourceManager.GetString("TasksView_CloseButtonTooltip", resourceCulture);
            }
        }
        
        public static string TasksView_TaskGridColumn_Description {
            get {
                return ResourceManager.GetString("TasksView_TaskGridColumn_Description", resourceCulture);
            }
        }
    }
}
