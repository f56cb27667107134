namespace Osprey.Light.Client.Assets.Resources {
    public partial class ApplicationStrings {
        
        public static string TasksView_TaskGridColumn_Status {
            get {
                return ResourceManager.GetString("TasksView_TaskGridColumn_Status", resourceCulture);
            }
        }
        
        public static string TasksView_ViewTitle {
            get {
                return ResourceManager.GetString("TasksView_ViewTitle", resourceCulture);
            }
        }
        
        public static string TelemetryViewer_Title {
            get {
                return ResourceManager.GetString("TelemetryViewer_Title", resourceCulture);
            }
        }
        
        public static string Template_ExportSuccess_Message {
            get {
                return ResourceManager.GetString("Template_ExportSuccess_Message", resourceCulture);
            }
        }
        
        public static string Template_ExportSuccess_Title {
            get {
                return ResourceManager.GetString("Template_ExportSuccess_Title", resourceCulture);
            }
        }
        
        public static string Template_ImportConfirm_Header {
            get {
                return ResourceManager.GetString("Template_ImportConfirm_Header", resourceCulture);
            }
        }
        
        public static string Template_ImportFailure_Message {
            get {
                return ResourceManager.GetString("Template_ImportFailure_Message", resourceCulture);
            }
        }
        
        public static string Template_ImportPrompt_Content {
            get {
                return ResourceManager.GetString("Template_ImportPrompt_Content", resourceCulture);
            }
        }
        
        public static string Template_ImportPrompt_Header {
            get {
                return ResourceManager.GetString("Template_ImportPrompt_Header", resourceCulture);
            }
        }
        
        public static string Template_ImportSuccess_Message {
            get {
                return ResourceManager.GetString("Template_ImportSuccess_Message", resourceCulture);
            }
        }
        
        public static string Template_SaveInstrument_Success {
            get {
                return ResourceManager.GetString("Template_SaveInstrument_Success", resourceCulture);
            }
        }
        
        public static string Template_SaveInstrument_Title {
            get {
                return ResourceManager.GetString("Template_SaveInstrument_Title", resourceCulture);
            }
        }
        
        public static string TemplateAvailableTemplates {
            get {
                return ResourceManager.GetString("TemplateAvailableTemplates", resourceCulture);
            }
        }
        
        public static string TemplateDescription {
            get {
                return ResourceManager.GetString("TemplateDescription", resourceCulture);
            }
        }
        
        public static string Templates_Description_Label_Content {
            get {
                return ResourceManager.GetString("Templates_Description_Label_Content", resourceCulture);
            }
        }
        
        public static string Templates_Header {
            get {
                return ResourceManager.GetString("Templates_Header", resourceCulture);
            }
        }
        
        public static string Templates_Name_Label_Content {
            get {
                return ResourceManager.GetString("Templates_Name_Label_Content", resourceCulture);
            }
        }
        
        public static string Templates_Type_Label_Content {
            get {
                return ResourceManager.GetString("Templates_Type_Label_Content", resourceCulture);
            }
        }
        
        public static string TemplateSaving {
            get {
                return ResourceManager.GetString("TemplateSaving", resourceCulture);
            }
        }
        
        public static string TemplatesConfirmDelete {
            get {
                return ResourceManager.GetString("TemplatesConfirmDelete", resourceCulture);
            }
        }
        
        public static string TemplatesExporting {
            get {
                return ResourceManager.GetString("TemplatesExporting", resourceCulture);
            }
        }
        
        public static string TemplatesImporting {
            get {
                return ResourceManager.GetString("TemplatesImporting", resourceCulture);
            }
        }
        
        public static string TemplatesLoading {
            get {
                return ResourceManager.GetString("TemplatesLoading", resourceCulture);
            }
        }
        
        public static string ThreePhaseDipSwellMonitor {
            get {
                return ResourceManager.GetString("ThreePhaseDipSwellMonitor", resourceCulture);
            }
        }
        
        public static string ThreePhaseDipSwellMonitorMov {
            get {
                return ResourceManager.GetString("ThreePhaseDipSwellMonitorMov", resourceCulture);
            }
        }
        
        public static string TimedRecording_Banner {
            get {
                return ResourceManager.GetString("TimedRecording_Banner", resourceCulture);
            }
        }
        
        public static string TimedRecording_Duration {
            get {
                return ResourceManager.GetString("TimedRecording_Duration", resourceCulture);
            }
        }
        
        public static string TimedRecording_DurationFormat {
            get {
                return ResourceManager.GetString("TimedRecording_DurationFormat", resourceCulture);
            }
        }
        
        public static string TimedRecording_Interval {
            get {
                return ResourceManager.GetString("TimedRecording_Interval", resourceCulture);
            }
        }
        
        public static string TimedRecording_IntervalFormat {
            get {
                return ResourceManager.GetString("TimedRecording_IntervalFormat", resourceCulture);
            }
        }
        
        public static string TimedRecording_Record {
            get {
                return ResourceManager.GetString("TimedRecording_Record", resourceCulture);
            }
        }
        
        public static string TimedRecording_Repetitions {
            get {
                return ResourceManager.GetString("TimedRecording_Repetitions", resourceCulture);
            }
        }
        
        public static string TimedRecording_RepetitionsFormat {
            get {
                return ResourceManager.GetString("TimedRecording_RepetitionsFormat", resourceCulture);
            }
        }
        
        public static string TimedRecording_Stop {
            get {
                return ResourceManager.GetString("TimedRecording_Stop", resourceCulture);
            }
        }
        
        public static string TimeRemainingLabel {
            get {
                return ResourceManager.GetString("TimeRemainingLabel", resourceCulture);
            }
        }
        
        public static string TimerMonitor {
            get {
                return ResourceManager.GetString("TimerMonitor", resourceCulture);
            }
        }
        
        public static string TransDucerCalc {
            get {
                return ResourceManager.GetString("TransDucerCalc", resourceCulture);
            }
        }
        
        public static string TransdurerCalcHeader_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("TransdurerCalcHeader_Dialog_Add_Title", resourceCulture);
            }
        }
        
        public static string TransferRateLabel {
            get {
                return ResourceManager.GetString("TransferRateLabel", resourceCulture);
            }
        }
        
        public static string TrendFilter_Busy_Message {
            get {
                return ResourceManager.GetString("TrendFilter_Busy_Message", resourceCulture);
            }
        }
        
        public static string TrendFilterView_Clear_Button_Content {
            get {
                return ResourceManager.GetString("TrendFilterView_Clear_Button_Content", resourceCulture);
            }
        }
        
        public static string Trends_10MinTrend {
            get {
                return ResourceManager.GetString("Trends_10MinTrend", resourceCulture);
            }
        }
        
        public static string Trends_10MinuteInterval {
            get {
                return ResourceManager.GetString("Trends_10MinuteInterval", resourceCulture);
            }
        }
        
        public static string Trends_10SecondIntervalFrequency {
            get {
                return ResourceManager.GetString("Trends_10SecondIntervalFrequency", resourceCulture);
            }
        }
        
        public static string Trends_15BlockInterval {
            get {
                return ResourceManager.GetString("Trends_15BlockInterval", resourceCulture);
            }
        }
        
        public static string Trends_3SecTrend {
            get {
                return ResourceManager.GetString("Trends_3SecTrend", resourceCulture);
            }
        }
        
        public static string Trends_Billing {
            get {
                return ResourceManager.GetString("Trends_Billing", resourceCulture);
            }
        }
        
        public static string Trends_BlocksPerPeriod {
            get {
                return ResourceManager.GetString("Trends_BlocksPerPeriod", resourceCulture);
            }
        }
        
        public static string Trends_ContCycleRms {
            get {
                return ResourceManager.GetString("Trends_ContCycleRms", resourceCulture);
            }
        }
        
        public static string Trends_ContWaveforms {
            get {
                return ResourceManager.GetString("Trends_ContWaveforms", resourceCulture);
            }
        }
        
        public static string Trends_ContWaveIResolution {
            get {
                return ResourceManager.GetString("Trends_ContWaveIResolution", resourceCulture);
            }
        }
        
        public static string Trends_ContWaveMaxChannel {
            get {
                return ResourceManager.GetString("Trends_ContWaveMaxChannel", resourceCulture);
            }
        }
        
        public static string Trends_ContWaveVResolution {
            get {
                return ResourceManager.GetString("Trends_ContWaveVResolution", resourceCulture);
            }
        }
        
        public static string Trends_CycleBlockTrends {
            get {
                return ResourceManager.GetString("Trends_CycleBlockTrends", resourceCulture);
            }
        }
        
        public static string Trends_Disabled {
            get {
                return ResourceManager.GetString("Trends_Disabled", resourceCulture);
            }
        }
        
        public static string Trends_EnableContWaveCurrent {
            get {
                return ResourceManager.GetString("Trends_EnableContWaveCurrent", resourceCulture);
            }
        }
        
        public static string Trends_Enabled {
            get {
                return ResourceManager.GetString("Trends_Enabled", resourceCulture);
            }
        }
        
        public static string Trends_FreqBand {
            get {
                return ResourceManager.GetString("Trends_FreqBand", resourceCulture);
            }
        }
        
        public static string Trends_FreqTrend {
            get {
                return ResourceManager.GetString("Trends_FreqTrend", resourceCulture);
            }
        }
        
        public static string Trends_GridFlicker {
            get {
                return ResourceManager.GetString("Trends_GridFlicker", resourceCulture);
            }
        }
        
        public static string Trends_HarmEmmisssions {
            get {
                return ResourceManager.GetString("Trends_HarmEmmisssions", resourceCulture);
            }
        }
        
        public static string Trends_Harmonics {
            get {
                return ResourceManager.GetString("Trends_Harmonics", resourceCulture);
            }
        }
        
        public static string Trends_HarmonicSelection {
            get {
                return ResourceManager.GetString("Trends_HarmonicSelection", resourceCulture);
            }
        }
        
        public static string Trends_HighResolution {
            get {
                return ResourceManager.GetString("Trends_HighResolution", resourceCulture);
            }
        }
        
        public static string Trends_MainsSignalling {
            get {
                return ResourceManager.GetString("Trends_MainsSignalling", resourceCulture);
            }
        }
        
        public static string Trends_MainsSignallingFreqs {
            get {
                return ResourceManager.GetString("Trends_MainsSignallingFreqs", resourceCulture);
            }
        }
        
        public static string Trends_MinMax {
            get {
                return ResourceManager.GetString("Trends_MinMax", resourceCulture);
            }
        }
        
        public static string Trends_MinMax_Cycle {
            get {
                return ResourceManager.GetString("Trends_MinMax_Cycle", resourceCulture);
            }
        }
        
        public static string Trends_Synchrophasor {
            get {
                return ResourceManager.GetString("Trends_Synchrophasor", resourceCulture);
            }
        }
        
        public static string Trends_Synchrophasor_Recording {
            get {
                return ResourceManager.GetString("Trends_Synchrophasor_Recording", resourceCulture);
            }
        }
        
        public static string Trends_Synchrophasor_Streaming {
            get {
                return ResourceManager.GetString("Trends_Synchrophasor_Streaming", resourceCulture);
            }
        }
        
        public static string Trends_SynchrophasorCycleInterval {
            get {
                return ResourceManager.GetString("Trends_SynchrophasorCycleInterval", resourceCulture);
            }
        }
        
        public static string Trends_SynchrophasorReportingRate {
            get {
                return ResourceManager.GetString("Trends_SynchrophasorReportingRate", resourceCulture);
            }
        }
        
        public static string Trends_SynchrophasorTrends {
            get {
                return ResourceManager.GetString("Trends_SynchrophasorTrends", resourceCulture);
            }
        }
        
        public static string Trends_Time {
            get {
                return ResourceManager.GetString("Trends_Time", resourceCulture);
            }
        }
        
        public static string Trends_TimeBasedTrends {
            get {
                return ResourceManager.GetString("Trends_TimeBasedTrends", resourceCulture);
            }
        }
        
        public static string Trends_VariableBlockInterval {
            get {
                return ResourceManager.GetString("Trends_VariableBlockInterval", resourceCulture);
            }
        }
        
        public static string Trends_VariableTimeInterval {
            get {
                return ResourceManager.GetString("Trends_VariableTimeInterval", resourceCulture);
            }
        }
        
        public static string Trends_VariableTimeTrend {
            get {
                return ResourceManager.GetString("Trends_VariableTimeTrend", resourceCulture);
            }
        }
        
        public static string Trends_VariableTrend {
            get {
                return ResourceManager.GetString("Trends_VariableTrend", resourceCulture);
            }
        }
        
        public static string TrendsGroupBoxHeader {
            get {
                return ResourceManager.GetString("TrendsGroupBoxHeader", resourceCulture);
            }
        }
        
        public static string TrendsTabHeader {
            get {
                return ResourceManager.GetString("TrendsTabHeader", resourceCulture);
            }
        }
        
        public static string TrendViewer_Title {
            get {
                return ResourceManager.GetString("TrendViewer_Title", resourceCulture);
            }
        }
        
        public static string TrendViewerRealtime_Title {
            get {
                return ResourceManager.GetString("TrendViewerRealtime_Title", resourceCulture);
            }
        }
        
        public static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        public static string UnitVar {
            get {
                return ResourceManager.GetString("UnitVar", resourceCulture);
            }
        }
        
        public static string UnitWatt {
            get {
                return ResourceManager.GetString("UnitWatt", resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        public static string UpdateService_NoUpdates_RadWindow_Message {
            get {
                return ResourceManager.GetString("UpdateService_NoUpdates_RadWindow_Message", resourceCulture);
            }
        }
        
        public static string UpdateService_RadWindow_Title {
            get {
                return ResourceManager.GetString("UpdateService_RadWindow_Title", resourceCulture);
            }
        }
        
        public static string UpdateService_UpdatesFound_RadWindow_Message {
            get {
                return ResourceManager.GetString("UpdateService_UpdatesFound_RadWindow_Message", resourceCulture);
            }
        }
        
        public static string Upgrade_Firmware {
            get {
                return ResourceManager.GetString("Upgrade_Firmware", resourceCulture);
            }
        }
        
        public static string ValidateValueIsGreaterThanMessage {
            get {
                return ResourceManager.GetString("ValidateValueIsGreaterThanMessage", resourceCulture);
            }
        }
        
        public static string VariableBlockTrend {
            get {
                return ResourceManager.GetString("VariableBlockTrend", resourceCulture);
            }
        }
        
        public static string VariableBlockTrendEnterValue {
            get {
                return ResourceManager.GetString("VariableBlockTrendEnterValue", resourceCulture);
            }
        }
        
        public static string VariableTimeTrendValue {
            get {
                return ResourceManager.GetString("VariableTimeTrendValue", resourceCulture);
            }
        }
        
        public static string VectoGraphConfigurationView_Harmonics {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Harmonics", resourceCulture);
            }
        }
        
        public static string VectoGraphConfigurationView_Metadata {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Metadata", resourceCulture);
            }
        }
        
        public static string VectoGraphConfigurationView_MeterPoint {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_MeterPoint", resourceCulture);
            }
        }
        
        public static string VectoGraphConfigurationView_Monitors {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Monitors", resourceCulture);
            }
        }
        
        public static string VectoGraphConfigurationView_Relays {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Relays", resourceCulture);
            }
        }
        
        public static string VectoGraphConfigurationView_Template {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Template", resourceCulture);
            }
        }
        
        public static string VeryLargeDefaults_Tooltip {
            get {
                return ResourceManager.GetString("VeryLargeDefaults_Tooltip", resourceCulture);
            }
        }
        
        public static string VisibloxValidationKey {
            get {
                return ResourceManager.GetString("VisibloxValidationKey", resourceCulture);
            }
        }
        
        public static string VisibloxZoomError {
            get {
                return ResourceManager.GetString("VisibloxZoomError", resourceCulture);
            }
        }
        
        public static string Volt {
            get {
                return ResourceManager.GetString("Volt", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_Ch13 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Ch13", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_Ch4 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Ch4", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_DeclaredVoltage {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_DeclaredVoltage", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_DeltaWiring {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_DeltaWiring", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_DeltaWiringFourWire {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_DeltaWiringFourWire", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_DeltaWiringThreeWire {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_DeltaWiringThreeWire", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_DuplicateV0ToV12 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_DuplicateV0ToV12", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_DuplicateV0ToV3 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_DuplicateV0ToV3", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_FullScaleVoltageLevel13 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_FullScaleVoltageLevel13", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_FullScaleVoltageLevel4 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_FullScaleVoltageLevel4", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_LinkChannel4 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_LinkChannel4", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_Ratio {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Ratio", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_RatioSuffix {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_RatioSuffix", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_RatioUnit {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_RatioUnit", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_SupplyFrequency {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_SupplyFrequency", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_Title {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Title", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_Topology {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Topology", resourceCulture);
            }
        }
        
        public static string VoltageChannelsViewSetup_WarnDeltaWithPhaseCurrent {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_WarnDeltaWithPhaseCurrent", resourceCulture);
            }
        }
        
        public static string VoltageDistortion1012CycleBlock {
            get {
                return ResourceManager.GetString("VoltageDistortion1012CycleBlock", resourceCulture);
            }
        }
        
        public static string VoltageLevelOther {
            get {
                return ResourceManager.GetString("VoltageLevelOther", resourceCulture);
            }
        }
        
        public static string VoltageRegulation1012CycleBlock {
            get {
                return ResourceManager.GetString("VoltageRegulation1012CycleBlock", resourceCulture);
            }
        }
        
        public static string VoltageUnbalance1012CycleBlock {
            get {
                return ResourceManager.GetString("VoltageUnbalance1012CycleBlock", resourceCulture);
            }
        }
        
        public static string VT1 {
            get {
                return ResourceManager.GetString("VT1", resourceCulture);
            }
        }
        
        public static string VT2 {
            get {
                return ResourceManager.GetString("VT2", resourceCulture);
            }
        }
        
        public static string VTCalc {
            get {
                return ResourceManager.GetString("VTCalc", resourceCulture);
            }
        }
        
        public static string VTCalcCh4 {
            get {
                return ResourceManager.GetString("VTCalcCh4", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string WritePasswordView_DisplayName {
            get {
                return ResourceManager.GetString("WritePasswordView_DisplayName", resourceCulture);
            }
        }
        
        public static string WritePasswordView_InvalidPassword {
            get {
                return ResourceManager.GetString("WritePasswordView_InvalidPassword", resourceCulture);
            }
        }
        
        public static string WritePasswordView_Password {
            get {
                return ResourceManager.GetString("WritePasswordView_Password", resourceCulture);
            }
        }
    }
}
