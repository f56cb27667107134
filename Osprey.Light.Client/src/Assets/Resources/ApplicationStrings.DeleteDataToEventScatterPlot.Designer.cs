namespace Osprey.Light.Client.Assets.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class ApplicationStrings {

        public static string DeleteData_DeleteConfirmSegment {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmSegment", resourceCulture);
            }
        }
        public static string DeleteData_DeleteConfirmSelectedMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmSelectedMeterPoints", resourceCulture);
            }
        }
        public static string DeleteData_DeletingData {
            get {
                return ResourceManager.GetString("DeleteData_DeletingData", resourceCulture);
            }
        }
        public static string DeleteData_LoadingMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_LoadingMeterPoints", resourceCulture);
            }
        }
        public static string DeleteData_LoadMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_LoadMeterPoints", resourceCulture);
            }
        }
        public static string DeleteData_Meter {
            get {
                return ResourceManager.GetString("DeleteData_Meter", resourceCulture);
            }
        }
        public static string DeleteData_MeterOptions {
            get {
                return ResourceManager.GetString("DeleteData_MeterOptions", resourceCulture);
            }
        }
        public static string DeleteData_MeterPointName {
            get {
                return ResourceManager.GetString("DeleteData_MeterPointName", resourceCulture);
            }
        }
        public static string DeleteData_MeterSerialNumber {
            get {
                return ResourceManager.GetString("DeleteData_MeterSerialNumber", resourceCulture);
            }
        }
        public static string DeleteData_NoDeviceMeterPointsFound {
            get {
                return ResourceManager.GetString("DeleteData_NoDeviceMeterPointsFound", resourceCulture);
            }
        }
        public static string DeleteData_Osprey {
            get {
                return ResourceManager.GetString("DeleteData_Osprey", resourceCulture);
            }
        }
        public static string DeleteData_Osprey_and_Meter {
            get {
                return ResourceManager.GetString("DeleteData_Osprey_and_Meter", resourceCulture);
            }
        }
        public static string DeleteData_SelectSegment {
            get {
                return ResourceManager.GetString("DeleteData_SelectSegment", resourceCulture);
            }
        }
        public static string DeleteData_SuccessTitle {
            get {
                return ResourceManager.GetString("DeleteData_SuccessTitle", resourceCulture);
            }
        }
        public static string DeleteUnsedMetersButton {
            get {
                return ResourceManager.GetString("DeleteUnsedMetersButton", resourceCulture);
            }
        }
        public static string DescriptionForMeterA {
            get {
                return ResourceManager.GetString("DescriptionForMeterA", resourceCulture);
            }
        }
        public static string DescriptionForMeterB {
            get {
                return ResourceManager.GetString("DescriptionForMeterB", resourceCulture);
            }
        }
        public static string DiscoverButton {
            get {
                return ResourceManager.GetString("DiscoverButton", resourceCulture);
            }
        }
        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        public static string DownloadAllButton {
            get {
                return ResourceManager.GetString("DownloadAllButton", resourceCulture);
            }
        }
        public static string DownloadButton {
            get {
                return ResourceManager.GetString("DownloadButton", resourceCulture);
            }
        }
        public static string DownloadButtonTelemetry {
            get {
                return ResourceManager.GetString("DownloadButtonTelemetry", resourceCulture);
            }
        }
        public static string DownloadData_Advanced_Label {
            get {
                return ResourceManager.GetString("DownloadData_Advanced_Label", resourceCulture);
            }
        }
        public static string DownloadData_AllDataTypes {
            get {
                return ResourceManager.GetString("DownloadData_AllDataTypes", resourceCulture);
            }
        }
        public static string DownloadData_ApplyHighwaterMark_Content {
            get {
                return ResourceManager.GetString("DownloadData_ApplyHighwaterMark_Content", resourceCulture);
            }
        }
        public static string DownloadData_ApplyHighwaterMark_Tooltip {
            get {
                return ResourceManager.GetString("DownloadData_ApplyHighwaterMark_Tooltip", resourceCulture);
            }
        }
        public static string DownloadData_Billing {
            get {
                return ResourceManager.GetString("DownloadData_Billing", resourceCulture);
            }
        }
        public static string DownloadData_BruteForce {
            get {
                return ResourceManager.GetString("DownloadData_BruteForce", resourceCulture);
            }
        }
        public static string DownloadData_BruteForce_Message {
            get {
                return ResourceManager.GetString("DownloadData_BruteForce_Message", resourceCulture);
            }
        }
        public static string DownloadData_ChangeHarmonicMask_Button_Content {
            get {
                return ResourceManager.GetString("DownloadData_ChangeHarmonicMask_Button_Content", resourceCulture);
            }
        }
        public static string DownloadData_ChangeHighWaterMarks_BusyMessage {
            get {
                return ResourceManager.GetString("DownloadData_ChangeHighWaterMarks_BusyMessage", resourceCulture);
            }
        }
        public static string DownloadData_ChangeHighWaterMarks_Success_Message {
            get {
                return ResourceManager.GetString("DownloadData_ChangeHighWaterMarks_Success_Message", resourceCulture);
            }
        }
        public static string DownloadData_ContWaves {
            get {
                return ResourceManager.GetString("DownloadData_ContWaves", resourceCulture);
            }
        }
        public static string DownloadData_DataSegments {
            get {
                return ResourceManager.GetString("DownloadData_DataSegments", resourceCulture);
            }
        }
        public static string DownloadData_DiagnosticDescription {
            get {
                return ResourceManager.GetString("DownloadData_DiagnosticDescription", resourceCulture);
            }
        }
        public static string DownloadData_DiagnosticValue {
            get {
                return ResourceManager.GetString("DownloadData_DiagnosticValue", resourceCulture);
            }
        }
        public static string DownloadData_DisableBlockDownloadDelay {
            get {
                return ResourceManager.GetString("DownloadData_DisableBlockDownloadDelay", resourceCulture);
            }
        }
        public static string DownloadData_DisableTenMinuteDailyStats {
            get {
                return ResourceManager.GetString("DownloadData_DisableTenMinuteDailyStats", resourceCulture);
            }
        }
        public static string DownloadData_DisableThreeSecDailyStats {
            get {
                return ResourceManager.GetString("DownloadData_DisableThreeSecDailyStats", resourceCulture);
            }
        }
        public static string DownloadData_DisableThreeSecHourlyStats {
            get {
                return ResourceManager.GetString("DownloadData_DisableThreeSecHourlyStats", resourceCulture);
            }
        }
        public static string DownloadData_DisplayName {
            get {
                return ResourceManager.GetString("DownloadData_DisplayName", resourceCulture);
            }
        }
        public static string DownloadData_DownloadAll {
            get {
                return ResourceManager.GetString("DownloadData_DownloadAll", resourceCulture);
            }
        }
        public static string DownloadData_DownloadAllStats {
            get {
                return ResourceManager.GetString("DownloadData_DownloadAllStats", resourceCulture);
            }
        }
        public static string DownloadData_DownloadHarmonicsOnly {
            get {
                return ResourceManager.GetString("DownloadData_DownloadHarmonicsOnly", resourceCulture);
            }
        }
        public static string DownloadData_DownloadOnlyHarmonicStats {
            get {
                return ResourceManager.GetString("DownloadData_DownloadOnlyHarmonicStats", resourceCulture);
            }
        }
        public static string DownloadData_DownloadOnlyRmsStats {
            get {
                return ResourceManager.GetString("DownloadData_DownloadOnlyRmsStats", resourceCulture);
            }
        }
        public static string DownloadData_DownloadRMSOnly {
            get {
                return ResourceManager.GetString("DownloadData_DownloadRMSOnly", resourceCulture);
            }
        }
        public static string DownloadData_DownloadTenMinuteTrendsOnly {
            get {
                return ResourceManager.GetString("DownloadData_DownloadTenMinuteTrendsOnly", resourceCulture);
            }
        }
        public static string DownloadData_EnableTenMinuteDailyStats {
            get {
                return ResourceManager.GetString("DownloadData_EnableTenMinuteDailyStats", resourceCulture);
            }
        }
        public static string DownloadData_EnableThreeSecDailyStats {
            get {
                return ResourceManager.GetString("DownloadData_EnableThreeSecDailyStats", resourceCulture);
            }
        }
        public static string DownloadData_EnableThreeSecHourlyStats {
            get {
                return ResourceManager.GetString("DownloadData_EnableThreeSecHourlyStats", resourceCulture);
            }
        }
        public static string DownloadData_EndTimestamp {
            get {
                return ResourceManager.GetString("DownloadData_EndTimestamp", resourceCulture);
            }
        }
        public static string DownloadData_Events {
            get {
                return ResourceManager.GetString("DownloadData_Events", resourceCulture);
            }
        }
        public static string DownloadData_Frequency {
            get {
                return ResourceManager.GetString("DownloadData_Frequency", resourceCulture);
            }
        }
        public static string DownloadData_HarmonicMaskSection {
            get {
                return ResourceManager.GetString("DownloadData_HarmonicMaskSection", resourceCulture);
            }
        }
        public static string DownloadData_Harmonics_Label_Content {
            get {
                return ResourceManager.GetString("DownloadData_Harmonics_Label_Content", resourceCulture);
            }
        }
        public static string DownloadData_Interharmonics_Label_Content {
            get {
                return ResourceManager.GetString("DownloadData_Interharmonics_Label_Content", resourceCulture);
            }
        }
        public static string DownloadData_LoadDataSegments {
            get {
                return ResourceManager.GetString("DownloadData_LoadDataSegments", resourceCulture);
            }
        }
        public static string DownloadData_LoadingSegments {
            get {
                return ResourceManager.GetString("DownloadData_LoadingSegments", resourceCulture);
            }
        }
        public static string DownloadData_Logs {
            get {
                return ResourceManager.GetString("DownloadData_Logs", resourceCulture);
            }
        }
        public static string DownloadData_MeterPoint {
            get {
                return ResourceManager.GetString("DownloadData_MeterPoint", resourceCulture);
            }
        }
        public static string DownloadData_MeterPointA_Label_Content {
            get {
                return ResourceManager.GetString("DownloadData_MeterPointA_Label_Content", resourceCulture);
            }
        }
        public static string DownloadData_MeterPointB_Label_Content {
            get {
                return ResourceManager.GetString("DownloadData_MeterPointB_Label_Content", resourceCulture);
            }
        }
        public static string DownloadData_MeterPointDataSegments {
            get {
                return ResourceManager.GetString("DownloadData_MeterPointDataSegments", resourceCulture);
            }
        }
        public static string DownloadData_NewData {
            get {
                return ResourceManager.GetString("DownloadData_NewData", resourceCulture);
            }
        }
        public static string DownloadData_NewData_Tooltip {
            get {
                return ResourceManager.GetString("DownloadData_NewData_Tooltip", resourceCulture);
            }
        }
        public static string DownloadData_NoSegmentsFound {
            get {
                return ResourceManager.GetString("DownloadData_NoSegmentsFound", resourceCulture);
            }
        }
        public static string DownloadData_Options_Label {
            get {
                return ResourceManager.GetString("DownloadData_Options_Label", resourceCulture);
            }
        }
        public static string DownloadData_OscillationPhasors {
            get {
                return ResourceManager.GetString("DownloadData_OscillationPhasors", resourceCulture);
            }
        }
        public static string DownloadData_OverrideDownloadSize {
            get {
                return ResourceManager.GetString("DownloadData_OverrideDownloadSize", resourceCulture);
            }
        }
        public static string DownloadData_Scheduling_New {
            get {
                return ResourceManager.GetString("DownloadData_Scheduling_New", resourceCulture);
            }
        }
        public static string DownloadData_Scheduling_Selective {
            get {
                return ResourceManager.GetString("DownloadData_Scheduling_Selective", resourceCulture);
            }
        }
        public static string DownloadData_Scheduling_Telemetry {
            get {
                return ResourceManager.GetString("DownloadData_Scheduling_Telemetry", resourceCulture);
            }
        }
        public static string DownloadData_Scheduling_TimeoutWarning {
            get {
                return ResourceManager.GetString("DownloadData_Scheduling_TimeoutWarning", resourceCulture);
            }
        }
        public static string DownloadData_SetHighwaterMark {
            get {
                return ResourceManager.GetString("DownloadData_SetHighwaterMark", resourceCulture);
            }
        }
        public static string DownloadData_Settings_Label {
            get {
                return ResourceManager.GetString("DownloadData_Settings_Label", resourceCulture);
            }
        }
        public static string DownloadData_SingleMeterPoint {
            get {
                return ResourceManager.GetString("DownloadData_SingleMeterPoint", resourceCulture);
            }
        }
        public static string DownloadData_StartDateInstrument {
            get {
                return ResourceManager.GetString("DownloadData_StartDateInstrument", resourceCulture);
            }
        }
        public static string DownloadData_StartTimestamp {
            get {
                return ResourceManager.GetString("DownloadData_StartTimestamp", resourceCulture);
            }
        }
        public static string DownloadData_Stats {
            get {
                return ResourceManager.GetString("DownloadData_Stats", resourceCulture);
            }
        }
        public static string DownloadData_SynchroPhasors {
            get {
                return ResourceManager.GetString("DownloadData_SynchroPhasors", resourceCulture);
            }
        }
        public static string DownloadData_Targeted {
            get {
                return ResourceManager.GetString("DownloadData_Targeted", resourceCulture);
            }
        }
        public static string DownloadData_Targeted_Tooltip {
            get {
                return ResourceManager.GetString("DownloadData_Targeted_Tooltip", resourceCulture);
            }
        }
        public static string DownloadData_TargetedSection {
            get {
                return ResourceManager.GetString("DownloadData_TargetedSection", resourceCulture);
            }
        }
        public static string DownloadData_Trends {
            get {
                return ResourceManager.GetString("DownloadData_Trends", resourceCulture);
            }
        }
        public static string DownloadProgressLabel {
            get {
                return ResourceManager.GetString("DownloadProgressLabel", resourceCulture);
            }
        }
        public static string DurationMax {
            get {
                return ResourceManager.GetString("DurationMax", resourceCulture);
            }
        }
        public static string DurationMin {
            get {
                return ResourceManager.GetString("DurationMin", resourceCulture);
            }
        }
        public static string EditButton {
            get {
                return ResourceManager.GetString("EditButton", resourceCulture);
            }
        }
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        public static string ErrorWindow {
            get {
                return ResourceManager.GetString("ErrorWindow", resourceCulture);
            }
        }
        public static string ErrWindow_ErrLink {
            get {
                return ResourceManager.GetString("ErrWindow_ErrLink", resourceCulture);
            }
        }
        public static string ErrWindow_MainErr {
            get {
                return ResourceManager.GetString("ErrWindow_MainErr", resourceCulture);
            }
        }
        public static string ErrWindow_Title {
            get {
                return ResourceManager.GetString("ErrWindow_Title", resourceCulture);
            }
        }
        public static string EventDetailView_AddChartButtonTooltip {
            get {
                return ResourceManager.GetString("EventDetailView_AddChartButtonTooltip", resourceCulture);
            }
        }
        public static string EventDetailView_EventDescriptionFormat {
            get {
                return ResourceManager.GetString("EventDetailView_EventDescriptionFormat", resourceCulture);
            }
        }
        public static string EventDetailView_NoEventSelectedDescription {
            get {
                return ResourceManager.GetString("EventDetailView_NoEventSelectedDescription", resourceCulture);
            }
        }
        public static string EventDetailView_ResetTemplateButtonTooltip {
            get {
                return ResourceManager.GetString("EventDetailView_ResetTemplateButtonTooltip", resourceCulture);
            }
        }
        public static string EventDetailView_SaveTemplateButtonTooltip {
            get {
                return ResourceManager.GetString("EventDetailView_SaveTemplateButtonTooltip", resourceCulture);
            }
        }
        public static string EventDetailView_ShowMarkersButtonTooltip {
            get {
                return ResourceManager.GetString("EventDetailView_ShowMarkersButtonTooltip", resourceCulture);
            }
        }
        public static string EventDetailView_ToggleHarmonicsButtonTooltip {
            get {
                return ResourceManager.GetString("EventDetailView_ToggleHarmonicsButtonTooltip", resourceCulture);
            }
        }
        public static string EventDetailView_TogglePhasorsButtonTooltip {
            get {
                return ResourceManager.GetString("EventDetailView_TogglePhasorsButtonTooltip", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_DescriptionColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_DescriptionColumn", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_DurationColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_DurationColumn", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_EventClassColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_EventClassColumn", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_MonitorGroup {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_MonitorGroup", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_OneSixCycleIRmsColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_OneSixCycleIRmsColumn", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_OneSixCyclePTotalColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_OneSixCyclePTotalColumn", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_OneSixCycleQTotalColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_OneSixCycleQTotalColumn", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_OneSixCycleVrmsColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_OneSixCycleVrmsColumn", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_ResidualVoltageColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_ResidualVoltageColumn", resourceCulture);
            }
        }
        public static string EventEventList_EventRadGridView_StartTimeColumn {
            get {
                return ResourceManager.GetString("EventEventList_EventRadGridView_StartTimeColumn", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockChartView_AngleYAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockChartView_AngleYAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockChartView_FreqYAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockChartView_FreqYAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockChartView_IrmYAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockChartView_IrmYAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockChartView_VrmPercYAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockChartView_VrmPercYAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockOneChartViewModel_ChartTitle {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockOneChartViewModel_ChartTitle", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockOneChartViewModel_XAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockOneChartViewModel_XAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockTwoChartViewModel_ChartTitle1 {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockTwoChartViewModel_ChartTitle1", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockTwoChartViewModel_ChartTitle2 {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockTwoChartViewModel_ChartTitle2", resourceCulture);
            }
        }
        public static string EventProfileCycleOrBlockTwoChartViewModel_XAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileCycleOrBlockTwoChartViewModel_XAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileTrendViewModel_ChartTitle {
            get {
                return ResourceManager.GetString("EventProfileTrendViewModel_ChartTitle", resourceCulture);
            }
        }
        public static string EventProfileTrendViewModel_XAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileTrendViewModel_XAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileTrendViewModel_YAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileTrendViewModel_YAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileWaveChartView_Chart1Title {
            get {
                return ResourceManager.GetString("EventProfileWaveChartView_Chart1Title", resourceCulture);
            }
        }
        public static string EventProfileWaveChartView_Chart2Title {
            get {
                return ResourceManager.GetString("EventProfileWaveChartView_Chart2Title", resourceCulture);
            }
        }
        public static string EventProfileWaveChartView_XAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileWaveChartView_XAxisTitle", resourceCulture);
            }
        }
        public static string EventProfileWaveChartView_YAxisTitle {
            get {
                return ResourceManager.GetString("EventProfileWaveChartView_YAxisTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotCurrentExceedanceView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotCurrentExceedanceView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotCurrentExceedanceView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotCurrentExceedanceView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotCurrentExceedanceView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotCurrentExceedanceView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotOscillationPhasorVoltageChangeView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotOscillationPhasorVoltageChangeView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotOverUnderFrequencyOnPhasorView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotOverUnderFrequencyOnPhasorView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotOverUnderFrequencyView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotOverUnderFrequencyView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotOverUnderFrequencyView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotOverUnderFrequencyView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotOverUnderFrequencyView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotOverUnderFrequencyView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotRapidCurrentChangeView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotRapidCurrentChangeView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotRapidVoltageAngleChangeView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotRapidVoltageAngleChangeView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotRapidVoltageChangeView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotRapidVoltageChangeView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotRapidVoltagePhaseChangeView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotRapidVoltagePhaseChangeView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotSignificantCurrentChangeView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotSignificantCurrentChangeView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotSignificantCurrentChangeView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotSignificantCurrentChangeView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotSignificantCurrentChangeView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotSignificantCurrentChangeView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotSignificantVoltageChangeView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotSignificantVoltageChangeView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotSignificantVoltageChangeView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotSignificantVoltageChangeView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotSignificantVoltageChangeView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotSignificantVoltageChangeView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010View_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010View_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010View_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010View_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010View_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010View_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotSinglePhaseVoltageDipOrSwellView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotSinglePhaseVoltageDipOrSwellView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotSinglePhaseVoltageDipOrSwellView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotSinglePhaseVoltageDipOrSwellView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotSinglePhaseVoltageDipOrSwellView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotSinglePhaseVoltageDipOrSwellView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010View_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010View_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010View_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010View_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010View_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010View_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotThreePhaseVoltageDipOrSwellView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotThreePhaseVoltageDipOrSwellView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotThreePhaseVoltageDipOrSwellView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotThreePhaseVoltageDipOrSwellView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotThreePhaseVoltageDipOrSwellView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotThreePhaseVoltageDipOrSwellView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageFastTransientView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageFastTransientView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageFastTransientView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageFastTransientView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageFastTransientView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageFastTransientView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageRegulationExceedanceView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageRegulationExceedanceView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageRegulationExceedanceView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageRegulationExceedanceView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageRegulationExceedanceView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageRegulationExceedanceView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageSpikeView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageSpikeView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageSpikeView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageSpikeView_AxisYLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotVoltageSpikeView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotVoltageSpikeView_ChartTitle", resourceCulture);
            }
        }
        public static string EventScatterPlotVthdExceedanceView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVthdExceedanceView_AxisXLabel", resourceCulture);
            }
        }
        public static string EventScatterPlotVthdExceedanceView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVthdExceedanceView_AxisYLabel", resourceCulture);
            }
        }
    }
}
