namespace Osprey.Light.Client.Assets.Resources {
    public partial class ApplicationStrings {
        
        public static string MeterPoint_FundamentalsGrid_View_QFundam {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_QFundam", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_SFundam {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_SFundam", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_Topology {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_Topology", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_VAngle {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_VAngle", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_VPercentageDeclared {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_VPercentageDeclared", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_VRms {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_VRms", resourceCulture);
            }
        }
        
        public static string MeterPoint_FundamentalsGrid_View_VUnbalance {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_VUnbalance", resourceCulture);
            }
        }
        
        public static string MeterPoint_HarmonicsMask_Apply {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_Apply", resourceCulture);
            }
        }
        
        public static string MeterPoint_HarmonicsMask_Cancel {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_Cancel", resourceCulture);
            }
        }
        
        public static string MeterPoint_HarmonicsMask_DisplayName {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_DisplayName", resourceCulture);
            }
        }
        
        public static string MeterPoint_HarmonicsMask_DisplayNameWithItem {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_DisplayNameWithItem", resourceCulture);
            }
        }
        
        public static string MeterPoint_HarmonicsMask_Harmonics {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_Harmonics", resourceCulture);
            }
        }
        
        public static string MeterPoint_HarmonicsMask_InterHarmonics {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_InterHarmonics", resourceCulture);
            }
        }
        
        public static string MeterPoint_InvertCurrentPolarity {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity", resourceCulture);
            }
        }
        
        public static string MeterPoint_InvertCurrentPolarity_Channel1 {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity_Channel1", resourceCulture);
            }
        }
        
        public static string MeterPoint_InvertCurrentPolarity_Channel2 {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity_Channel2", resourceCulture);
            }
        }
        
        public static string MeterPoint_InvertCurrentPolarity_Channel3 {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity_Channel3", resourceCulture);
            }
        }
        
        public static string MeterPoint_InvertCurrentPolarity_Channel4 {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity_Channel4", resourceCulture);
            }
        }
        
        public static string MeterPoint_LatestData {
            get {
                return ResourceManager.GetString("MeterPoint_LatestData", resourceCulture);
            }
        }
        
        public static string MeterPoint_PowerPhasorsAndWaves_View_PowerMeter1 {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_PowerMeter1", resourceCulture);
            }
        }
        
        public static string MeterPoint_PowerPhasorsAndWaves_View_PowerMeter2 {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_PowerMeter2", resourceCulture);
            }
        }
        
        public static string MeterPoint_PowerPhasorsAndWaves_View_PowerMeter3 {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_PowerMeter3", resourceCulture);
            }
        }
        
        public static string MeterPoint_PowerPhasorsAndWaves_View_PowerMeter4 {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_PowerMeter4", resourceCulture);
            }
        }
        
        public static string MeterPoint_PowerPhasorsAndWaves_View_TotalPower {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_TotalPower", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtime_View_ContinuousReadCurrentBlockButton {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtime_View_ContinuousReadCurrentBlockButton", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtime_View_ReadCurrentBlockButton {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtime_View_ReadCurrentBlockButton", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtime_View_SelectMeterPointLabel {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtime_View_SelectMeterPointLabel", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtimeView_AutoScaleButton {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_AutoScaleButton", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtimeView_MeterPointNotConnected {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_MeterPointNotConnected", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtimeView_NoConnectedMeterPoints {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_NoConnectedMeterPoints", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtimeView_ReadBlockError_Message {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_ReadBlockError_Message", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtimeView_RefreshMeterPointsButton {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_RefreshMeterPointsButton", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtimeView_Title {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_Title", resourceCulture);
            }
        }
        
        public static string MeterPoint_SingleRealtimeView_TitleWithMeterPoint {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_TitleWithMeterPoint", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current1Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current1Legend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current2Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current2Legend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current3Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current3Legend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current4Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current4Legend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentHarmonicsChartTitle {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentHarmonicsChartTitle", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentPhasors {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentPhasors", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveform {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveform", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveformLegend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveformLegend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveformYaxis {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveformYaxis", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harmonics {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harmonics", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_HarmonicView {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_HarmonicView", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IAngles {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IAngles", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IPercentageFund {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IPercentageFund", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IRms {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IRms", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_P {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_P", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_PowerAngle {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_PowerAngle", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_Q {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_Q", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_S {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_S", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VAngles {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VAngles", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageDeclared {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageDeclared", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageFund {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageFund", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VRms {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VRms", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_InterHarmonics {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_InterHarmonics", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_View1 {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_View1", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_View2 {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_View2", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage1Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage1Legend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage2Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage2Legend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage3Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage3Legend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage4Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage4Legend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentPhasors {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentPhasors", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveform {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveform", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveformLegend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveformLegend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveformXaxis {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveformXaxis", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageHarmonicsChartTitle {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageHarmonicsChartTitle", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltagePhasors {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltagePhasors", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveform {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveform", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveformLegend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveformLegend", resourceCulture);
            }
        }
        
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveformYaxis {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveformYaxis", resourceCulture);
            }
        }
        
        public static string MeterPointAttaching {
            get {
                return ResourceManager.GetString("MeterPointAttaching", resourceCulture);
            }
        }
        
        public static string MeterPointConfig_Cancel {
            get {
                return ResourceManager.GetString("MeterPointConfig_Cancel", resourceCulture);
            }
        }
        
        public static string MeterPointConfig_SaveTemplate {
            get {
                return ResourceManager.GetString("MeterPointConfig_SaveTemplate", resourceCulture);
            }
        }
        
        public static string MeterPointConfig_SelectTemplate {
            get {
                return ResourceManager.GetString("MeterPointConfig_SelectTemplate", resourceCulture);
            }
        }
        
        public static string MeterPointConfigView_Title {
            get {
                return ResourceManager.GetString("MeterPointConfigView_Title", resourceCulture);
            }
        }
        
        public static string MeterPointDeleteData_DeletDataConfirmationMessage {
            get {
                return ResourceManager.GetString("MeterPointDeleteData_DeletDataConfirmationMessage", resourceCulture);
            }
        }
        
        public static string MeterPointDeleteData_DeletDataConfirmationTitle {
            get {
                return ResourceManager.GetString("MeterPointDeleteData_DeletDataConfirmationTitle", resourceCulture);
            }
        }
        
        public static string MeterPointDetaching {
            get {
                return ResourceManager.GetString("MeterPointDetaching", resourceCulture);
            }
        }
        
        public static string MeterPointDetail_NoActiveConfigFound {
            get {
                return ResourceManager.GetString("MeterPointDetail_NoActiveConfigFound", resourceCulture);
            }
        }
        
        public static string MeterPointMerge_Confirm_Message {
            get {
                return ResourceManager.GetString("MeterPointMerge_Confirm_Message", resourceCulture);
            }
        }
        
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
    }
}
