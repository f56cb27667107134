namespace Osprey.Light.Client.Assets.Resources {
    public partial class ApplicationStrings {
        
        public static string EventScatterPlotVthdExceedanceView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotVthdExceedanceView_ChartTitle", resourceCulture);
            }
        }
        
        public static string EventScatterPlotVunbalanceExceedanceView_AxisXLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVunbalanceExceedanceView_AxisXLabel", resourceCulture);
            }
        }
        
        public static string EventScatterPlotVunbalanceExceedanceView_AxisYLabel {
            get {
                return ResourceManager.GetString("EventScatterPlotVunbalanceExceedanceView_AxisYLabel", resourceCulture);
            }
        }
        
        public static string EventScatterPlotVunbalanceExceedanceView_ChartTitle {
            get {
                return ResourceManager.GetString("EventScatterPlotVunbalanceExceedanceView_ChartTitle", resourceCulture);
            }
        }
        
        public static string EventSelector_CancelButton {
            get {
                return ResourceManager.GetString("EventSelector_CancelButton", resourceCulture);
            }
        }
        
        public static string EventSelector_ClassificationStandardLabel {
            get {
                return ResourceManager.GetString("EventSelector_ClassificationStandardLabel", resourceCulture);
            }
        }
        
        public static string EventSelector_FromLastEvent {
            get {
                return ResourceManager.GetString("EventSelector_FromLastEvent", resourceCulture);
            }
        }
        
        public static string EventSelector_MeterPointLabel {
            get {
                return ResourceManager.GetString("EventSelector_MeterPointLabel", resourceCulture);
            }
        }
        
        public static string EventSelector_PeriodDurationLabel {
            get {
                return ResourceManager.GetString("EventSelector_PeriodDurationLabel", resourceCulture);
            }
        }
        
        public static string EventSelector_PeriodStartLabel {
            get {
                return ResourceManager.GetString("EventSelector_PeriodStartLabel", resourceCulture);
            }
        }
        
        public static string EventSelector_SelectButton {
            get {
                return ResourceManager.GetString("EventSelector_SelectButton", resourceCulture);
            }
        }
        
        public static string EventSelector_WindowTitle {
            get {
                return ResourceManager.GetString("EventSelector_WindowTitle", resourceCulture);
            }
        }
        
        public static string EventSummary_NoEventsFoundNotification {
            get {
                return ResourceManager.GetString("EventSummary_NoEventsFoundNotification", resourceCulture);
            }
        }
        
        public static string EventViewer_ConfirmDeleteEvent {
            get {
                return ResourceManager.GetString("EventViewer_ConfirmDeleteEvent", resourceCulture);
            }
        }
        
        public static string EventViewer_CopyListToClipboardButton {
            get {
                return ResourceManager.GetString("EventViewer_CopyListToClipboardButton", resourceCulture);
            }
        }
        
        public static string EventViewer_DeleteEvent {
            get {
                return ResourceManager.GetString("EventViewer_DeleteEvent", resourceCulture);
            }
        }
        
        public static string EventViewer_DetailButton {
            get {
                return ResourceManager.GetString("EventViewer_DetailButton", resourceCulture);
            }
        }
        
        public static string EventViewer_DetailButton_Tooltip {
            get {
                return ResourceManager.GetString("EventViewer_DetailButton_Tooltip", resourceCulture);
            }
        }
        
        public static string EventViewer_SearchButton {
            get {
                return ResourceManager.GetString("EventViewer_SearchButton", resourceCulture);
            }
        }
        
        public static string EventViewer_SummaryViewTab {
            get {
                return ResourceManager.GetString("EventViewer_SummaryViewTab", resourceCulture);
            }
        }
        
        public static string EventViewer_TitleEmpty {
            get {
                return ResourceManager.GetString("EventViewer_TitleEmpty", resourceCulture);
            }
        }
        
        public static string EventViewer_TitleSelection {
            get {
                return ResourceManager.GetString("EventViewer_TitleSelection", resourceCulture);
            }
        }
        
        public static string ExportButton {
            get {
                return ResourceManager.GetString("ExportButton", resourceCulture);
            }
        }
        
        public static string ExportData_Banner {
            get {
                return ResourceManager.GetString("ExportData_Banner", resourceCulture);
            }
        }
        
        public static string ExportData_COMTRADE_RadioButton_Content {
            get {
                return ResourceManager.GetString("ExportData_COMTRADE_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ExportData_CSV {
            get {
                return ResourceManager.GetString("ExportData_CSV", resourceCulture);
            }
        }
        
        public static string ExportData_CSV_RadioButton_Content {
            get {
                return ResourceManager.GetString("ExportData_CSV_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ExportData_Database {
            get {
                return ResourceManager.GetString("ExportData_Database", resourceCulture);
            }
        }
        
        public static string ExportData_DataBase_AllMeterPoints {
            get {
                return ResourceManager.GetString("ExportData_DataBase_AllMeterPoints", resourceCulture);
            }
        }
        
        public static string ExportData_DataBase_ExportContDiagnostics {
            get {
                return ResourceManager.GetString("ExportData_DataBase_ExportContDiagnostics", resourceCulture);
            }
        }
        
        public static string ExportData_DataBase_ExportMeterKeys {
            get {
                return ResourceManager.GetString("ExportData_DataBase_ExportMeterKeys", resourceCulture);
            }
        }
        
        public static string ExportData_DB_RadioButton_Content {
            get {
                return ResourceManager.GetString("ExportData_DB_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ExportData_Export {
            get {
                return ResourceManager.GetString("ExportData_Export", resourceCulture);
            }
        }
        
        public static string ExportData_ExportAllData {
            get {
                return ResourceManager.GetString("ExportData_ExportAllData", resourceCulture);
            }
        }
        
        public static string ExportData_ExportCSVButton {
            get {
                return ResourceManager.GetString("ExportData_ExportCSVButton", resourceCulture);
            }
        }
        
        public static string ExportData_Exporting_Busy_Message {
            get {
                return ResourceManager.GetString("ExportData_Exporting_Busy_Message", resourceCulture);
            }
        }
        
        public static string ExportData_ExportPath {
            get {
                return ResourceManager.GetString("ExportData_ExportPath", resourceCulture);
            }
        }
        
        public static string ExportData_ExportPQDifButton {
            get {
                return ResourceManager.GetString("ExportData_ExportPQDifButton", resourceCulture);
            }
        }
        
        public static string ExportData_ExportSuccess_Success {
            get {
                return ResourceManager.GetString("ExportData_ExportSuccess_Success", resourceCulture);
            }
        }
        
        public static string ExportData_ExportSuccess_Title {
            get {
                return ResourceManager.GetString("ExportData_ExportSuccess_Title", resourceCulture);
            }
        }
        
        public static string ExportData_LoadSegments_Busy_Message {
            get {
                return ResourceManager.GetString("ExportData_LoadSegments_Busy_Message", resourceCulture);
            }
        }
        
        public static string ExportData_Path {
            get {
                return ResourceManager.GetString("ExportData_Path", resourceCulture);
            }
        }
        
        public static string ExportData_PQDIF_RadioButton_Content {
            get {
                return ResourceManager.GetString("ExportData_PQDIF_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ExportData_Settings_Label {
            get {
                return ResourceManager.GetString("ExportData_Settings_Label", resourceCulture);
            }
        }
        
        public static string ExportData_XML_RadioButton_Content {
            get {
                return ResourceManager.GetString("ExportData_XML_RadioButton_Content", resourceCulture);
            }
        }
        
        public static string ExportDatat_ExportRange {
            get {
                return ResourceManager.GetString("ExportDatat_ExportRange", resourceCulture);
            }
        }
        
        public static string ExportDate_ExportSegment {
            get {
                return ResourceManager.GetString("ExportDate_ExportSegment", resourceCulture);
            }
        }
        
        public static string ExportElvolioData_Banner {
            get {
                return ResourceManager.GetString("ExportElvolioData_Banner", resourceCulture);
            }
        }
        
        public static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        public static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        
        public static string Gain {
            get {
                return ResourceManager.GetString("Gain", resourceCulture);
            }
        }
        
        public static string GetInstrumentUsers_GettingUsers_Busy_Message {
            get {
                return ResourceManager.GetString("GetInstrumentUsers_GettingUsers_Busy_Message", resourceCulture);
            }
        }
        
        public static string GetInstrumentUsers_Title {
            get {
                return ResourceManager.GetString("GetInstrumentUsers_Title", resourceCulture);
            }
        }
        
        public static string GraphDetail_DataWarningText {
            get {
                return ResourceManager.GetString("GraphDetail_DataWarningText", resourceCulture);
            }
        }
        
        public static string GraphDetail_DataWarningText_Header {
            get {
                return ResourceManager.GetString("GraphDetail_DataWarningText_Header", resourceCulture);
            }
        }
        
        public static string Graphs_AddChart_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_AddChart_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_AddTemplate_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_AddTemplate_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_BackToEventsSummary {
            get {
                return ResourceManager.GetString("Graphs_BackToEventsSummary", resourceCulture);
            }
        }
        
        public static string Graphs_BackToEventsSummary_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_BackToEventsSummary_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_CopyDataToClipboard_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_CopyDataToClipboard_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_CopyImageToClipboard_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_CopyImageToClipboard_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_DataTruncated_Message {
            get {
                return ResourceManager.GetString("Graphs_DataTruncated_Message", resourceCulture);
            }
        }
        
        public static string Graphs_DataTruncted_DontRemind_Label {
            get {
                return ResourceManager.GetString("Graphs_DataTruncted_DontRemind_Label", resourceCulture);
            }
        }
        
        public static string Graphs_DataTruncted_Title {
            get {
                return ResourceManager.GetString("Graphs_DataTruncted_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Events_Chart_Title {
            get {
                return ResourceManager.GetString("Graphs_Events_Chart_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Events_XAxis_Title {
            get {
                return ResourceManager.GetString("Graphs_Events_XAxis_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Line_Title {
            get {
                return ResourceManager.GetString("Graphs_Line_Title", resourceCulture);
            }
        }
        
        public static string Graphs_LoadTemplate_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_LoadTemplate_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_ParametersTabItem_Header {
            get {
                return ResourceManager.GetString("Graphs_ParametersTabItem_Header", resourceCulture);
            }
        }
        
        public static string Graphs_Pause_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_Pause_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Channel_1 {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_1", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Channel_2 {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_2", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Channel_3 {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_3", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Channel_4 {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_4", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Channel_Total {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_Total", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Current {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Current", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Negative_Sequence {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Negative_Sequence", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Positive_Sequence {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Positive_Sequence", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Title {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Voltage {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Voltage", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Voltage_Current {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Voltage_Current", resourceCulture);
            }
        }
        
        public static string Graphs_Phasor_Zero_Sequence {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Zero_Sequence", resourceCulture);
            }
        }
        
        public static string Graphs_Play_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_Play_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_PlaybackIntervals_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_PlaybackIntervals_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_PlaybackSpeed_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_PlaybackSpeed_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_RemoveChart_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_RemoveChart_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_RemoveTemplate_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_RemoveTemplate_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_SaveDataToFile_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_SaveDataToFile_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_SaveImageToFile_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_SaveImageToFile_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_SelectionPane_Title {
            get {
                return ResourceManager.GetString("Graphs_SelectionPane_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Spectrum_Title {
            get {
                return ResourceManager.GetString("Graphs_Spectrum_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Telemetry_Chart_Title {
            get {
                return ResourceManager.GetString("Graphs_Telemetry_Chart_Title", resourceCulture);
            }
        }
        
        public static string Graphs_TemplatesTabItem_Header {
            get {
                return ResourceManager.GetString("Graphs_TemplatesTabItem_Header", resourceCulture);
            }
        }
        
        public static string Graphs_ToggleCrosshairs_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleCrosshairs_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_ToggleGraphMarkers_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleGraphMarkers_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_ToggleLegends_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleLegends_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_ToggleMeasureDelta_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleMeasureDelta_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_ToggleRealtimeTrends_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleRealtimeTrends_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_ToggleTitle_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleTitle_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_Trends_BlockPeriod_Title {
            get {
                return ResourceManager.GetString("Graphs_Trends_BlockPeriod_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Trends_Chart_Title {
            get {
                return ResourceManager.GetString("Graphs_Trends_Chart_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Trends_TimePeriod_Title {
            get {
                return ResourceManager.GetString("Graphs_Trends_TimePeriod_Title", resourceCulture);
            }
        }
        
        public static string Graphs_Trends_XAxis_Title {
            get {
                return ResourceManager.GetString("Graphs_Trends_XAxis_Title", resourceCulture);
            }
        }
        
        public static string Graphs_UpdateGraphData_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_UpdateGraphData_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_UpdateTrendlineControl_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_UpdateTrendlineControl_Tooltip", resourceCulture);
            }
        }
        
        public static string Graphs_UpdateTrendlineControlWindow_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_UpdateTrendlineControlWindow_Tooltip", resourceCulture);
            }
        }
        
        public static string Harmonic_Description {
            get {
                return ResourceManager.GetString("Harmonic_Description", resourceCulture);
            }
        }
        
        public static string HarmonicMask_AllSelected {
            get {
                return ResourceManager.GetString("HarmonicMask_AllSelected", resourceCulture);
            }
        }
        
        public static string HarmonicMask_NoneSelected {
            get {
                return ResourceManager.GetString("HarmonicMask_NoneSelected", resourceCulture);
            }
        }
        
        public static string HarmonicMask_SomeSelected {
            get {
                return ResourceManager.GetString("HarmonicMask_SomeSelected", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_DisableAll {
            get {
                return ResourceManager.GetString("HarmonicSelector_DisableAll", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_Disabled {
            get {
                return ResourceManager.GetString("HarmonicSelector_Disabled", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_DisableSelection {
            get {
                return ResourceManager.GetString("HarmonicSelector_DisableSelection", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_EnableAll {
            get {
                return ResourceManager.GetString("HarmonicSelector_EnableAll", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_Enabled {
            get {
                return ResourceManager.GetString("HarmonicSelector_Enabled", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_EnableSelection {
            get {
                return ResourceManager.GetString("HarmonicSelector_EnableSelection", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_SelectEvens {
            get {
                return ResourceManager.GetString("HarmonicSelector_SelectEvens", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_SelectOdds {
            get {
                return ResourceManager.GetString("HarmonicSelector_SelectOdds", resourceCulture);
            }
        }
        
        public static string HarmonicSelector_SelectTriplens {
            get {
                return ResourceManager.GetString("HarmonicSelector_SelectTriplens", resourceCulture);
            }
        }
        
        public static string Help_AvailableDocuments_Label_Content {
            get {
                return ResourceManager.GetString("Help_AvailableDocuments_Label_Content", resourceCulture);
            }
        }
        
        public static string Help_BusyMessage {
            get {
                return ResourceManager.GetString("Help_BusyMessage", resourceCulture);
            }
        }
        
        public static string Help_CheckForUpdates_RadButton_BusyMessage {
            get {
                return ResourceManager.GetString("Help_CheckForUpdates_RadButton_BusyMessage", resourceCulture);
            }
        }
        
        public static string Help_CheckForUpdates_RadButton_Content {
            get {
                return ResourceManager.GetString("Help_CheckForUpdates_RadButton_Content", resourceCulture);
            }
        }
        
        public static string Help_CheckForUpdates_RadButton_Failed {
            get {
                return ResourceManager.GetString("Help_CheckForUpdates_RadButton_Failed", resourceCulture);
            }
        }
        
        public static string Help_Copyright_Label_Content {
            get {
                return ResourceManager.GetString("Help_Copyright_Label_Content", resourceCulture);
            }
        }
        
        public static string Help_DataBase_Label_Content {
            get {
                return ResourceManager.GetString("Help_DataBase_Label_Content", resourceCulture);
            }
        }
        
        public static string Help_DUOUserGuide_Hyperlink_Content {
            get {
                return ResourceManager.GetString("Help_DUOUserGuide_Hyperlink_Content", resourceCulture);
            }
        }
        
        public static string Help_ElveTec_Label_Content {
            get {
                return ResourceManager.GetString("Help_ElveTec_Label_Content", resourceCulture);
            }
        }
        
        public static string Help_OspreyUserGuide_Hyperlink_BusyMessage {
            get {
                return ResourceManager.GetString("Help_OspreyUserGuide_Hyperlink_BusyMessage", resourceCulture);
            }
        }
        
        public static string Help_OspreyUserGuide_Hyperlink_Content {
            get {
                return ResourceManager.GetString("Help_OspreyUserGuide_Hyperlink_Content", resourceCulture);
            }
        }
        
        public static string Help_ReleaseNotes_Label_Content {
            get {
                return ResourceManager.GetString("Help_ReleaseNotes_Label_Content", resourceCulture);
            }
        }
        
        public static string Help_Report_RadButton_Content {
            get {
                return ResourceManager.GetString("Help_Report_RadButton_Content", resourceCulture);
            }
        }
        
        public static string Help_Title {
            get {
                return ResourceManager.GetString("Help_Title", resourceCulture);
            }
        }
        
        public static string Help_VectoIIUserGuide_Hyperlink_Content {
            get {
                return ResourceManager.GetString("Help_VectoIIUserGuide_Hyperlink_Content", resourceCulture);
            }
        }
        
        public static string Help_Website_Hyperlink_Content {
            get {
                return ResourceManager.GetString("Help_Website_Hyperlink_Content", resourceCulture);
            }
        }
        
        public static string Hertz {
            get {
                return ResourceManager.GetString("Hertz", resourceCulture);
            }
        }
        
        public static string HistoricTrends_AddChart {
            get {
                return ResourceManager.GetString("HistoricTrends_AddChart", resourceCulture);
            }
        }
        
        public static string HistoricTrends_Banner {
            get {
                return ResourceManager.GetString("HistoricTrends_Banner", resourceCulture);
            }
        }
        
        public static string HistoricTrends_ChartTemplates {
            get {
                return ResourceManager.GetString("HistoricTrends_ChartTemplates", resourceCulture);
            }
        }
        
        public static string HistoricTrends_ClearCharts {
            get {
                return ResourceManager.GetString("HistoricTrends_ClearCharts", resourceCulture);
            }
        }
        
        public static string HistoricTrends_DateFrom {
            get {
                return ResourceManager.GetString("HistoricTrends_DateFrom", resourceCulture);
            }
        }
        
        public static string HistoricTrends_DateTo {
            get {
                return ResourceManager.GetString("HistoricTrends_DateTo", resourceCulture);
            }
        }
        
        public static string HistoricTrends_Harmonic_ClearCharts {
            get {
                return ResourceManager.GetString("HistoricTrends_Harmonic_ClearCharts", resourceCulture);
            }
        }
        
        public static string HistoricTrends_HarmonicNumber {
            get {
                return ResourceManager.GetString("HistoricTrends_HarmonicNumber", resourceCulture);
            }
        }
        
        public static string HistoricTrends_HarmonicsHeader {
            get {
                return ResourceManager.GetString("HistoricTrends_HarmonicsHeader", resourceCulture);
            }
        }
        
        public static string HistoricTrends_LoadTemplate {
            get {
                return ResourceManager.GetString("HistoricTrends_LoadTemplate", resourceCulture);
            }
        }
        
        public static string HistoricTrends_Print {
            get {
                return ResourceManager.GetString("HistoricTrends_Print", resourceCulture);
            }
        }
        
        public static string HistoricTrends_SaveTemplate {
            get {
                return ResourceManager.GetString("HistoricTrends_SaveTemplate", resourceCulture);
            }
        }
        
        public static string HistoricTrends_TrendParameters {
            get {
                return ResourceManager.GetString("HistoricTrends_TrendParameters", resourceCulture);
            }
        }
        
        public static string HistoricTrends_TrendPeriod {
            get {
                return ResourceManager.GetString("HistoricTrends_TrendPeriod", resourceCulture);
            }
        }
        
        public static string HistoricTrends_TrendsHeader {
            get {
                return ResourceManager.GetString("HistoricTrends_TrendsHeader", resourceCulture);
            }
        }
        
        public static string HMI {
            get {
                return ResourceManager.GetString("HMI", resourceCulture);
            }
        }
        
        public static string HMI_HTTP {
            get {
                return ResourceManager.GetString("HMI_HTTP", resourceCulture);
            }
        }
        
        public static string Import_AllMetersData {
            get {
                return ResourceManager.GetString("Import_AllMetersData", resourceCulture);
            }
        }
        
        public static string Import_SingleMeterData {
            get {
                return ResourceManager.GetString("Import_SingleMeterData", resourceCulture);
            }
        }
        
        public static string ImportButton {
            get {
                return ResourceManager.GetString("ImportButton", resourceCulture);
            }
        }
        
        public static string ImportComplete {
            get {
                return ResourceManager.GetString("ImportComplete", resourceCulture);
            }
        }
        
        public static string ImportData_AllDataTypes {
            get {
                return ResourceManager.GetString("ImportData_AllDataTypes", resourceCulture);
            }
        }
        
        public static string ImportData_Billing {
            get {
                return ResourceManager.GetString("ImportData_Billing", resourceCulture);
            }
        }
        
        public static string ImportData_DateFrom {
            get {
                return ResourceManager.GetString("ImportData_DateFrom", resourceCulture);
            }
        }
        
        public static string ImportData_DateTo {
            get {
                return ResourceManager.GetString("ImportData_DateTo", resourceCulture);
            }
        }
        
        public static string ImportData_Events {
            get {
                return ResourceManager.GetString("ImportData_Events", resourceCulture);
            }
        }
        
        public static string ImportData_Frequency {
            get {
                return ResourceManager.GetString("ImportData_Frequency", resourceCulture);
            }
        }
        
        public static string ImportData_ImportAll {
            get {
                return ResourceManager.GetString("ImportData_ImportAll", resourceCulture);
            }
        }
        
        public static string ImportData_ImportHarmonicsOnly {
            get {
                return ResourceManager.GetString("ImportData_ImportHarmonicsOnly", resourceCulture);
            }
        }
        
        public static string ImportData_ImportRMSOnly {
            get {
                return ResourceManager.GetString("ImportData_ImportRMSOnly", resourceCulture);
            }
        }
        
        public static string ImportData_ImportTenMinuteTrendsOnly {
            get {
                return ResourceManager.GetString("ImportData_ImportTenMinuteTrendsOnly", resourceCulture);
            }
        }
        
        public static string ImportData_Logs {
            get {
                return ResourceManager.GetString("ImportData_Logs", resourceCulture);
            }
        }
        
        public static string ImportData_NewData {
            get {
                return ResourceManager.GetString("ImportData_NewData", resourceCulture);
            }
        }
        
        public static string ImportData_NewData_Tooltip {
            get {
                return ResourceManager.GetString("ImportData_NewData_Tooltip", resourceCulture);
            }
        }
        
        public static string ImportData_Options_Label {
            get {
                return ResourceManager.GetString("ImportData_Options_Label", resourceCulture);
            }
        }
        
        public static string ImportData_Settings_Label {
            get {
                return ResourceManager.GetString("ImportData_Settings_Label", resourceCulture);
            }
        }
        
        public static string ImportData_SynchroPhasors {
            get {
                return ResourceManager.GetString("ImportData_SynchroPhasors", resourceCulture);
            }
        }
        
        public static string ImportData_Targeted {
            get {
                return ResourceManager.GetString("ImportData_Targeted", resourceCulture);
            }
        }
        
        public static string ImportData_Targeted_Tooltip {
            get {
                return ResourceManager.GetString("ImportData_Targeted_Tooltip", resourceCulture);
            }
        }
        
        public static string ImportData_TargetedSection {
            get {
                return ResourceManager.GetString("ImportData_TargetedSection", resourceCulture);
            }
        }
        
        public static string ImportData_Trends {
            get {
                return ResourceManager.GetString("ImportData_Trends", resourceCulture);
            }
        }
        
        public static string ImportMeters_BrowseButton {
            get {
                return ResourceManager.GetString("ImportMeters_BrowseButton", resourceCulture);
            }
        }
        
        public static string ImportMeters_Clear {
            get {
                return ResourceManager.GetString("ImportMeters_Clear", resourceCulture);
            }
        }
        
        public static string ImportMeters_Meters {
            get {
                return ResourceManager.GetString("ImportMeters_Meters", resourceCulture);
            }
        }
        
        public static string ImportMeters_Register {
            get {
                return ResourceManager.GetString("ImportMeters_Register", resourceCulture);
            }
        }
        
        public static string ImportMeters_Select {
            get {
                return ResourceManager.GetString("ImportMeters_Select", resourceCulture);
            }
        }
        
        public static string ImportMeters_Title {
            get {
                return ResourceManager.GetString("ImportMeters_Title", resourceCulture);
            }
        }
        
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        public static string Instrument {
            get {
                return ResourceManager.GetString("Instrument", resourceCulture);
            }
        }
        
        public static string InstrumentDescriptionFormat {
            get {
                return ResourceManager.GetString("InstrumentDescriptionFormat", resourceCulture);
            }
        }
        
        public static string InstrumentSides {
            get {
                return ResourceManager.GetString("InstrumentSides", resourceCulture);
            }
        }
        
        public static string IntervalMax {
            get {
                return ResourceManager.GetString("IntervalMax", resourceCulture);
            }
        }
        
        public static string IntervalMin {
            get {
                return ResourceManager.GetString("IntervalMin", resourceCulture);
            }
        }
        
        public static string InvalidNumber {
            get {
                return ResourceManager.GetString("InvalidNumber", resourceCulture);
            }
        }
        
        public static string Language_Selector_Label {
            get {
                return ResourceManager.GetString("Language_Selector_Label", resourceCulture);
            }
        }
        
        public static string LargeDefaults_Tooltip {
            get {
                return ResourceManager.GetString("LargeDefaults_Tooltip", resourceCulture);
            }
        }
        
        public static string LoadButton {
            get {
                return ResourceManager.GetString("LoadButton", resourceCulture);
            }
        }
        
        public static string LoadFromTemplate_Busy_Message {
            get {
                return ResourceManager.GetString("LoadFromTemplate_Busy_Message", resourceCulture);
            }
        }
        
        public static string LoadFromTemplateButton {
            get {
                return ResourceManager.GetString("LoadFromTemplateButton", resourceCulture);
            }
        }
        
        public static string LoadingConfigurationMessage {
            get {
                return ResourceManager.GetString("LoadingConfigurationMessage", resourceCulture);
            }
        }
        
        public static string LoadingEventsMessage {
            get {
                return ResourceManager.GetString("LoadingEventsMessage", resourceCulture);
            }
        }
        
        public static string LoadTransducers {
            get {
                return ResourceManager.GetString("LoadTransducers", resourceCulture);
            }
        }
        
        public static string LoadTransducersShouldUseJsonFormattedList {
            get {
                return ResourceManager.GetString("LoadTransducersShouldUseJsonFormattedList", resourceCulture);
            }
        }
    }
}
