namespace Osprey.Light.Client.Assets.Resources {
    public partial class ApplicationStrings {

 #region Members

        public static string MeterPointMerge_Description {
            get {
                return ResourceManager.GetString("MeterPointMerge_Description", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_KeepMergeMustBeDifferent {
            get {
                return ResourceManager.GetString("MeterPointMerge_KeepMergeMustBeDifferent", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_KeepThisOne {
            get {
                return ResourceManager.GetString("MeterPointMerge_KeepThisOne", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_MergeButton {
            get {
                return ResourceManager.GetString("MeterPointMerge_MergeButton", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_MergeThisOne {
            get {
                return ResourceManager.GetString("MeterPointMerge_MergeThisOne", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_MeterPoint1 {
            get {
                return ResourceManager.GetString("MeterPointMerge_MeterPoint1", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_MeterPoint2 {
            get {
                return ResourceManager.GetString("MeterPointMerge_MeterPoint2", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_Success_Message {
            get {
                return ResourceManager.GetString("MeterPointMerge_Success_Message", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_ToKeepIsAttachedMustBeOnline {
            get {
                return ResourceManager.GetString("MeterPointMerge_ToKeepIsAttachedMustBeOnline", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_ToKeepMustBeSelected {
            get {
                return ResourceManager.GetString("MeterPointMerge_ToKeepMustBeSelected", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_ToMergeMustBeSelected {
            get {
                return ResourceManager.GetString("MeterPointMerge_ToMergeMustBeSelected", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_ToMergeMustNotBeAttached {
            get {
                return ResourceManager.GetString("MeterPointMerge_ToMergeMustNotBeAttached", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_VoltageLevel {
            get {
                return ResourceManager.GetString("MeterPointMerge_VoltageLevel", resourceCulture);
            }
        }
        
        public static string MeterPoints_Harmonics_Property {
            get {
                return ResourceManager.GetString("MeterPoints_Harmonics_Property", resourceCulture);
            }
        }
        
        public static string MeterPoints_Harmonics_Source {
            get {
                return ResourceManager.GetString("MeterPoints_Harmonics_Source", resourceCulture);
            }
        }
        
        public static string MeterPointSelectorControlsView_Attach {
            get {
                return ResourceManager.GetString("MeterPointSelectorControlsView_Attach", resourceCulture);
            }
        }
        
        public static string MeterPointSelectorControlsView_Create {
            get {
                return ResourceManager.GetString("MeterPointSelectorControlsView_Create", resourceCulture);
            }
        }
        
        public static string MeterPointSelectorControlsView_Detach {
            get {
                return ResourceManager.GetString("MeterPointSelectorControlsView_Detach", resourceCulture);
            }
        }
        
        public static string MeterPointSelectorView_Title {
            get {
                return ResourceManager.GetString("MeterPointSelectorView_Title", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Commit {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Commit", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Date {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Date", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_DiagnosticRecordedData {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_DiagnosticRecordedData", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_DisplayNameFormat {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_DisplayNameFormat", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Duration {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Duration", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_DurationComment {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_DurationComment", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Error {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Error", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_ErrorDiagnosticParameterSelected {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_ErrorDiagnosticParameterSelected", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_ErrorDurationValue {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_ErrorDurationValue", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_ErrorDurationValueHyper {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_ErrorDurationValueHyper", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_ErrorIntervalSmallerThanDurationValue {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_ErrorIntervalSmallerThanDurationValue", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_ErrorIntervalValue {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_ErrorIntervalValue", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_ErrorSmallerThanDurationValue {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_ErrorSmallerThanDurationValue", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_ErrorValueIsRequired {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_ErrorValueIsRequired", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Excessive {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Excessive", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_ExcessiveDurationValue {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_ExcessiveDurationValue", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Interval {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Interval", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_IntervalComment {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_IntervalComment", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Repetitions {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Repetitions", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_RepetitionsComment {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_RepetitionsComment", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Schedule {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Schedule", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Seperator {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Seperator", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_StartBusyMessage {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_StartBusyMessage", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_StartImmediately {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_StartImmediately", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_StartSuccess {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_StartSuccess", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_Stop {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_Stop", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_StopBusyMessage {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_StopBusyMessage", resourceCulture);
            }
        }
        
        public static string MeterPointTimedRecordingView_StopSuccess {
            get {
                return ResourceManager.GetString("MeterPointTimedRecordingView_StopSuccess", resourceCulture);
            }
        }
        
        public static string MeterSelectorView_Title {
            get {
                return ResourceManager.GetString("MeterSelectorView_Title", resourceCulture);
            }
        }
        
        public static string MeterType {
            get {
                return ResourceManager.GetString("MeterType", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_BrowsePackagePath_Button_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_BrowsePackagePath_Button_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_ClearCache_BusyMessage {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_ClearCache_BusyMessage", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_ClearCache_RadButton_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_ClearCache_RadButton_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_ClearCache_RadButton_Tooltip {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_ClearCache_RadButton_Tooltip", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_ClearCache_SuccessMessage {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_ClearCache_SuccessMessage", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Custom_RadButton_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Custom_RadButton_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Custom_RadButton_Tooltip {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Custom_RadButton_Tooltip", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_GetPackages_BusyMessage {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_GetPackages_BusyMessage", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_GetPackages_RadButton_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_GetPackages_RadButton_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_GetPackages_RadButton_Tooltip {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_GetPackages_RadButton_Tooltip", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_GetUpdatePackages_ErrorMessage {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_GetUpdatePackages_ErrorMessage", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Install_RadButton_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Install_RadButton_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Install_RadButton_Tooltip {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Install_RadButton_Tooltip", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_InstalledPackages_Label_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_InstalledPackages_Label_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_InstalledPackages_Name_Header {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_InstalledPackages_Name_Header", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_InstalledPackages_Version_Header {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_InstalledPackages_Version_Header", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Manual_RadButton_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Manual_RadButton_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Manual_RadButton_Tooltip {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Manual_RadButton_Tooltip", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_PackagePath_Label_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_PackagePath_Label_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_SerialNumber_Label_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_SerialNumber_Label_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Update_BusyMessage {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Update_BusyMessage", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Update_SuccessMessage {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Update_SuccessMessage", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_UpdatePackages_Label_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_UpdatePackages_Label_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_UpdatePackages_Password_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_UpdatePackages_Password_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Upgrade_RadButton_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Upgrade_RadButton_Content", resourceCulture);
            }
        }
        
        public static string MeterUpdateFirmwareView_Upgrade_RadButton_Tooltip {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Upgrade_RadButton_Tooltip", resourceCulture);
            }
        }
        
        public static string MeterWithSerial {
            get {
                return ResourceManager.GetString("MeterWithSerial", resourceCulture);
            }
        }
        
        public static string Millisecond {
            get {
                return ResourceManager.GetString("Millisecond", resourceCulture);
            }
        }
        
        public static string MonitorGroup_ActivationCurr {
            get {
                return ResourceManager.GetString("MonitorGroup_ActivationCurr", resourceCulture);
            }
        }
        
        public static string MonitorGroup_ActivationVolt {
            get {
                return ResourceManager.GetString("MonitorGroup_ActivationVolt", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Apply {
            get {
                return ResourceManager.GetString("MonitorGroup_Apply", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Cancel {
            get {
                return ResourceManager.GetString("MonitorGroup_Cancel", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Channel0 {
            get {
                return ResourceManager.GetString("MonitorGroup_Channel0", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Channel1 {
            get {
                return ResourceManager.GetString("MonitorGroup_Channel1", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Channel13 {
            get {
                return ResourceManager.GetString("MonitorGroup_Channel13", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Channel2 {
            get {
                return ResourceManager.GetString("MonitorGroup_Channel2", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Channel3 {
            get {
                return ResourceManager.GetString("MonitorGroup_Channel3", resourceCulture);
            }
        }
        
        public static string MonitorGroup_CurrentLimit {
            get {
                return ResourceManager.GetString("MonitorGroup_CurrentLimit", resourceCulture);
            }
        }
        
        public static string MonitorGroup_DiagnosticRecordedData {
            get {
                return ResourceManager.GetString("MonitorGroup_DiagnosticRecordedData", resourceCulture);
            }
        }
        
        public static string MonitorGroup_DigitalInput {
            get {
                return ResourceManager.GetString("MonitorGroup_DigitalInput", resourceCulture);
            }
        }
        
        public static string MonitorGroup_DigitalInputSettings {
            get {
                return ResourceManager.GetString("MonitorGroup_DigitalInputSettings", resourceCulture);
            }
        }
        
        public static string MonitorGroup_DipBlankingSeconds {
            get {
                return ResourceManager.GetString("MonitorGroup_DipBlankingSeconds", resourceCulture);
            }
        }
        
        public static string MonitorGroup_DisableFreqBlanking {
            get {
                return ResourceManager.GetString("MonitorGroup_DisableFreqBlanking", resourceCulture);
            }
        }
        
        public static string MonitorGroup_DisableFreqDurationExt {
            get {
                return ResourceManager.GetString("MonitorGroup_DisableFreqDurationExt", resourceCulture);
            }
        }
        
        public static string MonitorGroup_EnableFreqBlanking {
            get {
                return ResourceManager.GetString("MonitorGroup_EnableFreqBlanking", resourceCulture);
            }
        }
        
        public static string MonitorGroup_EnableFreqDurationExt {
            get {
                return ResourceManager.GetString("MonitorGroup_EnableFreqDurationExt", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Frequency {
            get {
                return ResourceManager.GetString("MonitorGroup_Frequency", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Holdoff {
            get {
                return ResourceManager.GetString("MonitorGroup_Holdoff", resourceCulture);
            }
        }
        
        public static string MonitorGroup_HyperWaveforms {
            get {
                return ResourceManager.GetString("MonitorGroup_HyperWaveforms", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Hysteresis {
            get {
                return ResourceManager.GetString("MonitorGroup_Hysteresis", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Limit {
            get {
                return ResourceManager.GetString("MonitorGroup_Limit", resourceCulture);
            }
        }
        
        public static string MonitorGroup_LinkChannel13 {
            get {
                return ResourceManager.GetString("MonitorGroup_LinkChannel13", resourceCulture);
            }
        }
        
        public static string MonitorGroup_LinkChannel4 {
            get {
                return ResourceManager.GetString("MonitorGroup_LinkChannel4", resourceCulture);
            }
        }
        
        public static string MonitorGroup_LowerLimit {
            get {
                return ResourceManager.GetString("MonitorGroup_LowerLimit", resourceCulture);
            }
        }
        
        public static string MonitorGroup_MinCurrent {
            get {
                return ResourceManager.GetString("MonitorGroup_MinCurrent", resourceCulture);
            }
        }
        
        public static string MonitorGroup_MinVoltage {
            get {
                return ResourceManager.GetString("MonitorGroup_MinVoltage", resourceCulture);
            }
        }
        
        public static string MonitorGroup_OneSixthCycleRmsAndPhasors {
            get {
                return ResourceManager.GetString("MonitorGroup_OneSixthCycleRmsAndPhasors", resourceCulture);
            }
        }
        
        public static string MonitorGroup_OscillationBandsFrom {
            get {
                return ResourceManager.GetString("MonitorGroup_OscillationBandsFrom", resourceCulture);
            }
        }
        
        public static string MonitorGroup_OscillationBandsTo {
            get {
                return ResourceManager.GetString("MonitorGroup_OscillationBandsTo", resourceCulture);
            }
        }
        
        public static string MonitorGroup_OscillationPhasorBands {
            get {
                return ResourceManager.GetString("MonitorGroup_OscillationPhasorBands", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Oscillationphasors {
            get {
                return ResourceManager.GetString("MonitorGroup_Oscillationphasors", resourceCulture);
            }
        }
        
        public static string MonitorGroup_PassbandFrequency {
            get {
                return ResourceManager.GetString("MonitorGroup_PassbandFrequency", resourceCulture);
            }
        }
        
        public static string MonitorGroup_RelayAutoReset {
            get {
                return ResourceManager.GetString("MonitorGroup_RelayAutoReset", resourceCulture);
            }
        }
        
        public static string MonitorGroup_RelayNumber {
            get {
                return ResourceManager.GetString("MonitorGroup_RelayNumber", resourceCulture);
            }
        }
        
        public static string MonitorGroup_RelaySettings {
            get {
                return ResourceManager.GetString("MonitorGroup_RelaySettings", resourceCulture);
            }
        }
        
        public static string MonitorGroup_RelayState {
            get {
                return ResourceManager.GetString("MonitorGroup_RelayState", resourceCulture);
            }
        }
        
        public static string MonitorGroup_RelayState_Closed {
            get {
                return ResourceManager.GetString("MonitorGroup_RelayState_Closed", resourceCulture);
            }
        }
        
        public static string MonitorGroup_RelayState_Opened {
            get {
                return ResourceManager.GetString("MonitorGroup_RelayState_Opened", resourceCulture);
            }
        }
        
        public static string MonitorGroup_SignalDetection_Limit {
            get {
                return ResourceManager.GetString("MonitorGroup_SignalDetection_Limit", resourceCulture);
            }
        }
        
        public static string MonitorGroup_StartPostDuration {
            get {
                return ResourceManager.GetString("MonitorGroup_StartPostDuration", resourceCulture);
            }
        }
        
        public static string MonitorGroup_StartPreDuration {
            get {
                return ResourceManager.GetString("MonitorGroup_StartPreDuration", resourceCulture);
            }
        }
        
        public static string MonitorGroup_StopPostDuration {
            get {
                return ResourceManager.GetString("MonitorGroup_StopPostDuration", resourceCulture);
            }
        }
        
        public static string MonitorGroup_StopPreDuration {
            get {
                return ResourceManager.GetString("MonitorGroup_StopPreDuration", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Synchrophasors {
            get {
                return ResourceManager.GetString("MonitorGroup_Synchrophasors", resourceCulture);
            }
        }
        
        public static string MonitorGroup_TenTwelveCycleBlockHarmonics {
            get {
                return ResourceManager.GetString("MonitorGroup_TenTwelveCycleBlockHarmonics", resourceCulture);
            }
        }
        
        public static string MonitorGroup_TenTwelveCycleBlockRmsAndPhasors {
            get {
                return ResourceManager.GetString("MonitorGroup_TenTwelveCycleBlockRmsAndPhasors", resourceCulture);
            }
        }
        
        public static string MonitorGroup_ThresholdExplanation {
            get {
                return ResourceManager.GetString("MonitorGroup_ThresholdExplanation", resourceCulture);
            }
        }
        
        public static string MonitorGroup_UpperLimit {
            get {
                return ResourceManager.GetString("MonitorGroup_UpperLimit", resourceCulture);
            }
        }
        
        public static string MonitorGroup_UseSlidingReference {
            get {
                return ResourceManager.GetString("MonitorGroup_UseSlidingReference", resourceCulture);
            }
        }
        
        public static string MonitorGroup_VoltageDistortionUpperLimit {
            get {
                return ResourceManager.GetString("MonitorGroup_VoltageDistortionUpperLimit", resourceCulture);
            }
        }
        
        public static string MonitorGroup_VoltageLimit {
            get {
                return ResourceManager.GetString("MonitorGroup_VoltageLimit", resourceCulture);
            }
        }
        
        public static string MonitorGroup_VoltagePowerPhaseThreshold {
            get {
                return ResourceManager.GetString("MonitorGroup_VoltagePowerPhaseThreshold", resourceCulture);
            }
        }
        
        public static string MonitorGroup_VoltageUnbalanceThresholds {
            get {
                return ResourceManager.GetString("MonitorGroup_VoltageUnbalanceThresholds", resourceCulture);
            }
        }
        
        public static string MonitorGroup_VoltageUpperLimit {
            get {
                return ResourceManager.GetString("MonitorGroup_VoltageUpperLimit", resourceCulture);
            }
        }
        
        public static string MonitorGroup_Waveforms {
            get {
                return ResourceManager.GetString("MonitorGroup_Waveforms", resourceCulture);
            }
        }
        
        public static string MonitorGroup_XTrigger {
            get {
                return ResourceManager.GetString("MonitorGroup_XTrigger", resourceCulture);
            }
        }
        
        public static string Monitors_10MinuteInterval {
            get {
                return ResourceManager.GetString("Monitors_10MinuteInterval", resourceCulture);
            }
        }
        
        public static string Monitors_50kHzInterval {
            get {
                return ResourceManager.GetString("Monitors_50kHzInterval", resourceCulture);
            }
        }
        
        public static string Monitors_Available {
            get {
                return ResourceManager.GetString("Monitors_Available", resourceCulture);
            }
        }
        
        public static string Monitors_DigitalIO {
            get {
                return ResourceManager.GetString("Monitors_DigitalIO", resourceCulture);
            }
        }
        
        public static string Monitors_Edit {
            get {
                return ResourceManager.GetString("Monitors_Edit", resourceCulture);
            }
        }
        
        public static string Monitors_Enabled {
            get {
                return ResourceManager.GetString("Monitors_Enabled", resourceCulture);
            }
        }
        
        public static string Monitors_EvenButton {
            get {
                return ResourceManager.GetString("Monitors_EvenButton", resourceCulture);
            }
        }
        
        public static string Monitors_EventRateLimit {
            get {
                return ResourceManager.GetString("Monitors_EventRateLimit", resourceCulture);
            }
        }
        
        public static string Monitors_EventsPerHour {
            get {
                return ResourceManager.GetString("Monitors_EventsPerHour", resourceCulture);
            }
        }
        
        public static string Monitors_FixedThresholds {
            get {
                return ResourceManager.GetString("Monitors_FixedThresholds", resourceCulture);
            }
        }
        
        public static string Monitors_IECConfig {
            get {
                return ResourceManager.GetString("Monitors_IECConfig", resourceCulture);
            }
        }
        
        public static string Monitors_LowerLimit {
            get {
                return ResourceManager.GetString("Monitors_LowerLimit", resourceCulture);
            }
        }
        
        public static string Monitors_MinDuration {
            get {
                return ResourceManager.GetString("Monitors_MinDuration", resourceCulture);
            }
        }
        
        public static string Monitors_MovingThresholds {
            get {
                return ResourceManager.GetString("Monitors_MovingThresholds", resourceCulture);
            }
        }
        
        public static string Monitors_OddsButton {
            get {
                return ResourceManager.GetString("Monitors_OddsButton", resourceCulture);
            }
        }
        
        public static string Monitors_Oscillationphasor {
            get {
                return ResourceManager.GetString("Monitors_Oscillationphasor", resourceCulture);
            }
        }
        
        public static string Monitors_Parameter {
            get {
                return ResourceManager.GetString("Monitors_Parameter", resourceCulture);
            }
        }
        
        public static string Monitors_Phase1 {
            get {
                return ResourceManager.GetString("Monitors_Phase1", resourceCulture);
            }
        }
        
        public static string Monitors_Phase2 {
            get {
                return ResourceManager.GetString("Monitors_Phase2", resourceCulture);
            }
        }
        
        public static string Monitors_Phase3 {
            get {
                return ResourceManager.GetString("Monitors_Phase3", resourceCulture);
            }
        }
        
        public static string Monitors_Phase4 {
            get {
                return ResourceManager.GetString("Monitors_Phase4", resourceCulture);
            }
        }
        
        public static string Monitors_SixthCycleInterval {
            get {
                return ResourceManager.GetString("Monitors_SixthCycleInterval", resourceCulture);
            }
        }
        
        public static string Monitors_StartPostCycles {
            get {
                return ResourceManager.GetString("Monitors_StartPostCycles", resourceCulture);
            }
        }
        
        public static string Monitors_StartPreCycles {
            get {
                return ResourceManager.GetString("Monitors_StartPreCycles", resourceCulture);
            }
        }
        
        public static string Monitors_StopPostCycles {
            get {
                return ResourceManager.GetString("Monitors_StopPostCycles", resourceCulture);
            }
        }
        
        public static string Monitors_StopPreCycles {
            get {
                return ResourceManager.GetString("Monitors_StopPreCycles", resourceCulture);
            }
        }
        
        public static string Monitors_StoreCycles {
            get {
                return ResourceManager.GetString("Monitors_StoreCycles", resourceCulture);
            }
        }
        
        public static string Monitors_StoreHarmonics {
            get {
                return ResourceManager.GetString("Monitors_StoreHarmonics", resourceCulture);
            }
        }
        
        public static string Monitors_StoreRMS {
            get {
                return ResourceManager.GetString("Monitors_StoreRMS", resourceCulture);
            }
        }
        
        public static string Monitors_StoreWaves {
            get {
                return ResourceManager.GetString("Monitors_StoreWaves", resourceCulture);
            }
        }
        
        public static string Monitors_Synchrophasor {
            get {
                return ResourceManager.GetString("Monitors_Synchrophasor", resourceCulture);
            }
        }
        
        public static string Monitors_TenTwelveCycleBlockInterval {
            get {
                return ResourceManager.GetString("Monitors_TenTwelveCycleBlockInterval", resourceCulture);
            }
        }
        
        public static string Monitors_Thresholds {
            get {
                return ResourceManager.GetString("Monitors_Thresholds", resourceCulture);
            }
        }
        
        public static string Monitors_TriggerFrom {
            get {
                return ResourceManager.GetString("Monitors_TriggerFrom", resourceCulture);
            }
        }
        
        public static string Monitors_TripletsButton {
            get {
                return ResourceManager.GetString("Monitors_TripletsButton", resourceCulture);
            }
        }
        
        public static string Monitors_UpperLimit {
            get {
                return ResourceManager.GetString("Monitors_UpperLimit", resourceCulture);
            }
        }
        
        public static string MonitorsTabHeader {
            get {
                return ResourceManager.GetString("MonitorsTabHeader", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NavBar_Category_Communication {
            get {
                return ResourceManager.GetString("NavBar_Category_Communication", resourceCulture);
            }
        }
        
        public static string NavBar_Category_Configuration {
            get {
                return ResourceManager.GetString("NavBar_Category_Configuration", resourceCulture);
            }
        }
        
        public static string NavBar_Category_ManageData {
            get {
                return ResourceManager.GetString("NavBar_Category_ManageData", resourceCulture);
            }
        }
        
        public static string NavBar_Category_Other {
            get {
                return ResourceManager.GetString("NavBar_Category_Other", resourceCulture);
            }
        }
        
        public static string NavBar_Category_Setup {
            get {
                return ResourceManager.GetString("NavBar_Category_Setup", resourceCulture);
            }
        }
        
        public static string NavBar_Category_ViewData {
            get {
                return ResourceManager.GetString("NavBar_Category_ViewData", resourceCulture);
            }
        }
        
        public static string NavBar_Item_AddressBook {
            get {
                return ResourceManager.GetString("NavBar_Item_AddressBook", resourceCulture);
            }
        }
        
        public static string NavBar_Item_ChangeHarmonicsMask {
            get {
                return ResourceManager.GetString("NavBar_Item_ChangeHarmonicsMask", resourceCulture);
            }
        }
        
        public static string NavBar_Item_Configuration {
            get {
                return ResourceManager.GetString("NavBar_Item_Configuration", resourceCulture);
            }
        }

#endregion
    }
}
