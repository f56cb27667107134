namespace Osprey.Light.Client.Assets.Resources
{
    using System;

    public partial class ApplicationStrings {

        /// <summary>
        ///   Looks up a localized string similar to Relocate Meter Point.
        /// </summary>
        public static string RelocateMeterPoint_Title {
            get {
                return ResourceManager.GetString("RelocateMeterPoint_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No connected Meter will lead to data loss.
        ///Do you want to continue?.
        /// </summary>
        public static string RelocateNoConnectetMeterError_Message {
            get {
                return ResourceManager.GetString("RelocateNoConnectetMeterError_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relocate Meter Point Conflict.
        /// </summary>
        public static string RelocateNoConnectetMeterError_Title {
            get {
                return ResourceManager.GetString("RelocateNoConnectetMeterError_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string RemoveButton {
            get {
                return ResourceManager.GetString("RemoveButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename.
        /// </summary>
        public static string RenameButton {
            get {
                return ResourceManager.GetString("RenameButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Classification Standard:.
        /// </summary>
        public static string Report_ClassificationStandard_Label_Content {
            get {
                return ResourceManager.GetString("Report_ClassificationStandard_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date from must be before Date to.
        /// </summary>
        public static string Report_DateFrom_Before_DateTo_Validation_Message {
            get {
                return ResourceManager.GetString("Report_DateFrom_Before_DateTo_Validation_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date from:.
        /// </summary>
        public static string Report_DateFrom_Label_Content {
            get {
                return ResourceManager.GetString("Report_DateFrom_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a date range of less than 50 days.
        /// </summary>
        public static string Report_DateRange_Limit_Validation_Message {
            get {
                return ResourceManager.GetString("Report_DateRange_Limit_Validation_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date to:.
        /// </summary>
        public static string Report_DateTo_Label_Content {
            get {
                return ResourceManager.GetString("Report_DateTo_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DOCX.
        /// </summary>
        public static string Report_DOCX_CheckBox_Content {
            get {
                return ResourceManager.GetString("Report_DOCX_CheckBox_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initialising....
        /// </summary>
        public static string Report_Initialising_Busy_Message {
            get {
                return ResourceManager.GetString("Report_Initialising_Busy_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        public static string Report_Message_Error {
            get {
                return ResourceManager.GetString("Report_Message_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no data between selected dates.
        /// </summary>
        public static string Report_Message_NoData {
            get {
                return ResourceManager.GetString("Report_Message_NoData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is not enough data for selected meter, selected dates and selected classification standard.
        /// </summary>
        public static string Report_Message_NotEnoughData {
            get {
                return ResourceManager.GetString("Report_Message_NotEnoughData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter point:.
        /// </summary>
        public static string Report_MeterPoint_Label_Content {
            get {
                return ResourceManager.GetString("Report_MeterPoint_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report type:.
        /// </summary>
        public static string Report_ReportType_Label_Content {
            get {
                return ResourceManager.GetString("Report_ReportType_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run.
        /// </summary>
        public static string Report_Run_RadButton_Content {
            get {
                return ResourceManager.GetString("Report_Run_RadButton_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running report....
        /// </summary>
        public static string Report_Running_Busy_Message {
            get {
                return ResourceManager.GetString("Report_Running_Busy_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save DOCX.
        /// </summary>
        public static string Report_SaveDOCX_Radbutton_Tooltip {
            get {
                return ResourceManager.GetString("Report_SaveDOCX_Radbutton_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save PDF.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Viewer:.
        /// </summary>
        public static string Report_Viewer_Label_Content {
            get {
                return ResourceManager.GetString("Report_Viewer_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom In.
        /// </summary>
        public static string Report_ZoomIn_Radbutton_Tooltip {
            get {
                return ResourceManager.GetString("Report_ZoomIn_Radbutton_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom Out.
        /// </summary>
        public static string Report_ZoomOut_Radbutton_Tooltip {
            get {
                return ResourceManager.GetString("Report_ZoomOut_Radbutton_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string SaveButton {
            get {
                return ResourceManager.GetString("SaveButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Template.
        /// </summary>
        public static string SaveTemplate_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("SaveTemplate_Dialog_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template Name.
        /// </summary>
        public static string SaveTemplate_TemplateName {
            get {
                return ResourceManager.GetString("SaveTemplate_TemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save template.
        /// </summary>
        public static string SaveTemplateButton {
            get {
                return ResourceManager.GetString("SaveTemplateButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        public static string SaveToInstrumentButton {
            get {
                return ResourceManager.GetString("SaveToInstrumentButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Trend Template.
        /// </summary>
        public static string SaveTrendTemplate_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("SaveTrendTemplate_Dialog_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving configuration to meter.
        /// </summary>
        public static string SavingConfigurationMessage {
            get {
                return ResourceManager.GetString("SavingConfigurationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scheduled Recording.
        /// </summary>
        public static string ScheduledRecordingGroupBox_Header {
            get {
                return ResourceManager.GetString("ScheduledRecordingGroupBox_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second.
        /// </summary>
        public static string Second
        {
            get
            {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Date From.
        /// </summary>
        public static string SelectDateFrom {
            get {
                return ResourceManager.GetString("SelectDateFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instruments.
        /// </summary>
        public static string SelectInstrumentView_Instruments {
            get {
                return ResourceManager.GetString("SelectInstrumentView_Instruments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meters.
        /// </summary>
        public static string SelectInstrumentView_Meters {
            get {
                return ResourceManager.GetString("SelectInstrumentView_Meters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Instrument.
        /// </summary>
        public static string SelectInstrumentView_Title {
            get {
                return ResourceManager.GetString("SelectInstrumentView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Meter Point.
        /// </summary>
        public static string SelectMeterPoint {
            get {
                return ResourceManager.GetString("SelectMeterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string SelectSegment_Cancel {
            get {
                return ResourceManager.GetString("SelectSegment_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string SelectSegment_Select {
            get {
                return ResourceManager.GetString("SelectSegment_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write password will enable functions such as setup a telemetry device, see and export recorded data, instrument diagnostics, geo-marking etc.
        /// </summary>
        public static string ShellView_WritePassword_Disabled {
            get {
                return ResourceManager.GetString("ShellView_WritePassword_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Significant Current Change.
        /// </summary>
        public static string SignificantCurrentChangeMonitor {
            get {
                return ResourceManager.GetString("SignificantCurrentChangeMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Significant Voltage Change.
        /// </summary>
        public static string SignificantVoltageChangeMonitor {
            get {
                return ResourceManager.GetString("SignificantVoltageChangeMonitor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Single Phase Dip Swell.
        /// </summary>
        public static string SinglePhaseDipSwellMonitor {
            get {
                return ResourceManager.GetString("SinglePhaseDipSwellMonitor", resourceCulture);
            }
        }
       
        /// <summary>
        ///   Looks up a localized string similar to Single Phase Dip Swell (Moving Average).
        /// </summary>
        public static string SinglePhaseDipSwellMonitorMoving {
            get {
                return ResourceManager.GetString("SinglePhaseDipSwellMonitorMoving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specifies the defaults to be applied when the settings should be appropriate for power channels with a 1V voltage and 1mV current input.
        /// </summary>
        public static string SmallDefaults_Tooltip {
            get {
                return ResourceManager.GetString("SmallDefaults_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There were problems dumpingspace on the instrument. Please fix or retry. 
        ///.
        /// </summary>
        public static string SpaceReclaimerError {
            get {
                return ResourceManager.GetString("SpaceReclaimerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space from Meter has been cleared.
        /// </summary>
        public static string SpaceReclaimerSuccess {
            get {
                return ResourceManager.GetString("SpaceReclaimerSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spike Monitor.
        /// </summary>
        public static string SpikeMonitor {
            get {
                return ResourceManager.GetString("SpikeMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Star Connected Line Voltage Dip Swell.
        /// </summary>
        public static string StarConnectedLineVoltageDipSwellMonitor {
            get {
                return ResourceManager.GetString("StarConnectedLineVoltageDipSwellMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restart.
        /// </summary>
        public static string StartupView_Restart {
            get {
                return ResourceManager.GetString("StartupView_Restart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It is taking longer than expected to connect to the instrument. Please  ensure that the instrument is isolated or powered down before plugging in the serial cable. Once the instrument is ready, push the reset button on the front panel or press the &quot;Restart&quot; button.
        ///.
        /// </summary>
        public static string StartupView_TakingLong {
            get {
                return ResourceManager.GetString("StartupView_TakingLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OspreyLight.
        /// </summary>
        public static string StartupView_Title {
            get {
                return ResourceManager.GetString("StartupView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string Stop_Tooltip {
            get {
                return ResourceManager.GetString("Stop_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to System Log.
        /// </summary>
        public static string SystemLog_Banner {
            get {
                return ResourceManager.GetString("SystemLog_Banner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy to Clipboard.
        /// </summary>
        public static string SystemLog_CopyToClipboard_Button_Content {
            get {
                return ResourceManager.GetString("SystemLog_CopyToClipboard_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date from:.
        /// </summary>
        public static string SystemLog_DateFrom {
            get {
                return ResourceManager.GetString("SystemLog_DateFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date To:.
        /// </summary>
        public static string SystemLog_DateTo {
            get {
                return ResourceManager.GetString("SystemLog_DateTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Days.
        /// </summary>
        public static string SystemLog_Days
        {
            get
            {
                return ResourceManager.GetString("SystemLog_Days", resourceCulture);
            }
        }        
        
        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string SystemLog_Duration {
            get {
                return ResourceManager.GetString("SystemLog_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours:.
        /// </summary>
        public static string SystemLog_Hours {
            get {
                return ResourceManager.GetString("SystemLog_Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        public static string SystemLog_Load {
            get {
                return ResourceManager.GetString("SystemLog_Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading logs....
        /// </summary>
        public static string SystemLog_LoadingLogs_Busy_Message {
            get {
                return ResourceManager.GetString("SystemLog_LoadingLogs_Busy_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minutes.
        /// </summary>
        public static string SystemLog_Minutes {
            get {
                return ResourceManager.GetString("SystemLog_Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to of.
        /// </summary>
        public static string SystemLog_Of_Label_Content {
            get {
                return ResourceManager.GetString("SystemLog_Of_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Records:.
        /// </summary>
        public static string SystemLog_Records_Label_Content {
            get {
                return ResourceManager.GetString("SystemLog_Records_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select All.
        /// </summary>
        public static string SystemLog_SelectAll_Button_Content {
            get {
                return ResourceManager.GetString("SystemLog_SelectAll_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To:.
        /// </summary>
        public static string SystemLog_To_Label_Content {
            get {
                return ResourceManager.GetString("SystemLog_To_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string TasksView_CloseButtonTooltip {
            get {
                return ResourceManager.GetString("TasksView_CloseButtonTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string TasksView_TaskGridColumn_Description {
            get {
                return ResourceManager.GetString("TasksView_TaskGridColumn_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string TasksView_TaskGridColumn_Status {
            get {
                return ResourceManager.GetString("TasksView_TaskGridColumn_Status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Log.
        /// </summary>
        public static string TasksView_ViewTitle {
            get {
                return ResourceManager.GetString("TasksView_ViewTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Telemetry Viewer.
        /// </summary>
        public static string TelemetryViewer_Title {
            get {
                return ResourceManager.GetString("TelemetryViewer_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template has successfully been exported.
        /// </summary>
        public static string Template_ExportSuccess_Message {
            get {
                return ResourceManager.GetString("Template_ExportSuccess_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export complete.
        /// </summary>
        public static string Template_ExportSuccess_Title {
            get {
                return ResourceManager.GetString("Template_ExportSuccess_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import {0}.
        /// </summary>
        public static string Template_ImportConfirm_Header {
            get {
                return ResourceManager.GetString("Template_ImportConfirm_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There was an error importing the template.
        /// </summary>
        public static string Template_ImportFailure_Message {
            get {
                return ResourceManager.GetString("Template_ImportFailure_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This template was exported with Osprey &lt;strong&gt;{0}&lt;/strong&gt;. You are currently using Osprey &lt;strong&gt;{1}&lt;/strong&gt;. Importing it may not always work, especially if the template comes from a newer version of Osprey. Continue?.
        /// </summary>
        public static string Template_ImportPrompt_Content {
            get {
                return ResourceManager.GetString("Template_ImportPrompt_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version Mismatch.
        /// </summary>
        public static string Template_ImportPrompt_Header {
            get {
                return ResourceManager.GetString("Template_ImportPrompt_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template has been successfully imported.
        /// </summary>
        public static string Template_ImportSuccess_Message {
            get {
                return ResourceManager.GetString("Template_ImportSuccess_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to Instrument?.
        /// </summary>
        public static string Template_SaveInstrument_Success {
            get {
                return ResourceManager.GetString("Template_SaveInstrument_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success!.
        /// </summary>
        public static string Template_SaveInstrument_Title {
            get {
                return ResourceManager.GetString("Template_SaveInstrument_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Available Templates.
        /// </summary>
        public static string TemplateAvailableTemplates {
            get {
                return ResourceManager.GetString("TemplateAvailableTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string TemplateDescription {
            get {
                return ResourceManager.GetString("TemplateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description:.
        /// </summary>
        public static string Templates_Description_Label_Content {
            get {
                return ResourceManager.GetString("Templates_Description_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Templates.
        /// </summary>
        public static string Templates_Header {
            get {
                return ResourceManager.GetString("Templates_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name:.
        /// </summary>
        public static string Templates_Name_Label_Content {
            get {
                return ResourceManager.GetString("Templates_Name_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type:.
        /// </summary>
        public static string Templates_Type_Label_Content {
            get {
                return ResourceManager.GetString("Templates_Type_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving template....
        /// </summary>
        public static string TemplateSaving {
            get {
                return ResourceManager.GetString("TemplateSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleting {0}....
        /// </summary>
        public static string TemplatesConfirmDelete {
            get {
                return ResourceManager.GetString("TemplatesConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting {0}....
        /// </summary>
        public static string TemplatesExporting {
            get {
                return ResourceManager.GetString("TemplatesExporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing {0}....
        /// </summary>
        public static string TemplatesImporting {
            get {
                return ResourceManager.GetString("TemplatesImporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading Templates....
        /// </summary>
        public static string TemplatesLoading {
            get {
                return ResourceManager.GetString("TemplatesLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Three Phase Dip Swell.
        /// </summary>
        public static string ThreePhaseDipSwellMonitor {
            get {
                return ResourceManager.GetString("ThreePhaseDipSwellMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Three Phase Dip Swell (Moving Average).
        /// </summary>
        public static string ThreePhaseDipSwellMonitorMov {
            get {
                return ResourceManager.GetString("ThreePhaseDipSwellMonitorMov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timed Recording.
        /// </summary>
        public static string TimedRecording_Banner {
            get {
                return ResourceManager.GetString("TimedRecording_Banner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Interval.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Record.
        /// </summary>
        public static string TimedRecording_Record {
            get {
                return ResourceManager.GetString("TimedRecording_Record", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repetitions.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string TimedRecording_Stop {
            get {
                return ResourceManager.GetString("TimedRecording_Stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remaining.
        /// </summary>
        public static string TimeRemainingLabel {
            get {
                return ResourceManager.GetString("TimeRemainingLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timer Monitor.
        /// </summary>
        public static string TimerMonitor {
            get {
                return ResourceManager.GetString("TimerMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source:.
        /// </summary>
        public static string TransDucerCalc {
            get {
                return ResourceManager.GetString("TransDucerCalc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transducer Calculation.
        /// </summary>
        public static string TransdurerCalcHeader_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("TransdurerCalcHeader_Dialog_Add_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Transfer Rate.
        /// </summary>
        public static string TransferRateLabel
        {
            get
            {
                return ResourceManager.GetString("TransferRateLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading filters....
        /// </summary>
        public static string TrendFilter_Busy_Message {
            get {
                return ResourceManager.GetString("TrendFilter_Busy_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear Trend Filters.
        /// </summary>
        public static string TrendFilterView_Clear_Button_Content {
            get {
                return ResourceManager.GetString("TrendFilterView_Clear_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 10 Minute Trend.
        /// </summary>
        public static string Trends_10MinTrend {
            get {
                return ResourceManager.GetString("Trends_10MinTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 10 Minute interval.
        /// </summary>
        public static string Trends_10MinuteInterval {
            get {
                return ResourceManager.GetString("Trends_10MinuteInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 10 Second interval frequency trend.
        /// </summary>
        public static string Trends_10SecondIntervalFrequency {
            get {
                return ResourceManager.GetString("Trends_10SecondIntervalFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 15 Block Interval.
        /// </summary>
        public static string Trends_15BlockInterval {
            get {
                return ResourceManager.GetString("Trends_15BlockInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3 Second Trend.
        /// </summary>
        public static string Trends_3SecTrend {
            get {
                return ResourceManager.GetString("Trends_3SecTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Billing.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. RMS Cycle.
        /// </summary>
        public static string Trends_ContCycleRms {
            get {
                return ResourceManager.GetString("Trends_ContCycleRms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Waveforms.
        /// </summary>
        public static string Trends_ContWaveforms {
            get {
                return ResourceManager.GetString("Trends_ContWaveforms", resourceCulture);
            }
        }
        
        /// <summary>
         ///   Looks up a localized string similar to Cont. Wave I Resolution.
         /// </summary>
        public static string Trends_ContWaveIResolution
        {
            get
            {
                return ResourceManager.GetString("Trends_ContWaveIResolution", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cont. Wave Max Channel.
        /// </summary>
        public static string Trends_ContWaveMaxChannel {
            get {
                return ResourceManager.GetString("Trends_ContWaveMaxChannel", resourceCulture);
            }
        }
        
        /// <summary>
         ///   Looks up a localized string similar to Cont. Wave V Resolution.
         /// </summary>
        public static string Trends_ContWaveVResolution
        {
            get
            {
                return ResourceManager.GetString("Trends_ContWaveVResolution", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cycle Block Trends.
        /// </summary>
        public static string Trends_CycleBlockTrends {
            get {
                return ResourceManager.GetString("Trends_CycleBlockTrends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled.
        /// </summary>
        public static string Trends_Disabled {
            get {
                return ResourceManager.GetString("Trends_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Cont. Wave Current.
        /// </summary>
        public static string Trends_EnableContWaveCurrent {
            get {
                return ResourceManager.GetString("Trends_EnableContWaveCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        public static string Trends_Enabled {
            get {
                return ResourceManager.GetString("Trends_Enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Freq. Band.
        /// </summary>
        public static string Trends_FreqBand {
            get {
                return ResourceManager.GetString("Trends_FreqBand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Freq. Trend.
        /// </summary>
        public static string Trends_FreqTrend {
            get {
                return ResourceManager.GetString("Trends_FreqTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Flicker.
        /// </summary>
        public static string Trends_GridFlicker {
            get {
                return ResourceManager.GetString("Trends_GridFlicker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harm Emmisions.
        /// </summary>
        public static string Trends_HarmEmmisssions {
            get {
                return ResourceManager.GetString("Trends_HarmEmmisssions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonics.
        /// </summary>
        public static string Trends_Harmonics {
            get {
                return ResourceManager.GetString("Trends_Harmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonic Selection.
        /// </summary>
        public static string Trends_HarmonicSelection {
            get {
                return ResourceManager.GetString("Trends_HarmonicSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High Resolution.
        /// </summary>
        public static string Trends_HighResolution {
            get {
                return ResourceManager.GetString("Trends_HighResolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min/Max.
        /// </summary>
        public static string Trends_MinMax {
            get {
                return ResourceManager.GetString("Trends_MinMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min/Max Cycle.
        /// </summary>
        public static string Trends_MinMax_Cycle {
            get {
                return ResourceManager.GetString("Trends_MinMax_Cycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchrophasor.
        /// </summary>
        public static string Trends_Synchrophasor {
            get {
                return ResourceManager.GetString("Trends_Synchrophasor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchrophasor - Cycle Interval.
        /// </summary>
        public static string Trends_SynchrophasorCycleInterval {
            get {
                return ResourceManager.GetString("Trends_SynchrophasorCycleInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchrophasor - Trends.
        /// </summary>
        public static string Trends_SynchrophasorTrends {
            get {
                return ResourceManager.GetString("Trends_SynchrophasorTrends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string Trends_Time {
            get {
                return ResourceManager.GetString("Trends_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Based Trends.
        /// </summary>
        public static string Trends_TimeBasedTrends {
            get {
                return ResourceManager.GetString("Trends_TimeBasedTrends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable Block Interval.
        /// </summary>
        public static string Trends_VariableBlockInterval {
            get {
                return ResourceManager.GetString("Trends_VariableBlockInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable Time Interval.
        /// </summary>
        public static string Trends_VariableTimeInterval {
            get {
                return ResourceManager.GetString("Trends_VariableTimeInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable Time Trend.
        /// </summary>
        public static string Trends_VariableTimeTrend {
            get {
                return ResourceManager.GetString("Trends_VariableTimeTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable Trend.
        /// </summary>
        public static string Trends_VariableTrend {
            get {
                return ResourceManager.GetString("Trends_VariableTrend", resourceCulture);
            }
        }

         /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        public static string TrendsGroupBoxHeader
        {
            get
            {
                return ResourceManager.GetString("TrendsGroupBoxHeader", resourceCulture);
            }
        }

        
        /// <summary>
        ///   Looks up a localized string similar to Trends.
        /// </summary>
        public static string TrendsTabHeader
        {
            get
            {
                return ResourceManager.GetString("TrendsTabHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trend Analysis.
        /// </summary>
        public static string TrendViewer_Title
        {
            get
            {
                return ResourceManager.GetString("TrendViewer_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trend Realtime Analysis.
        /// </summary>
        public static string TrendViewerRealtime_Title {
            get {
                return ResourceManager.GetString("TrendViewerRealtime_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to True.
        /// </summary>
        public static string True
        {
            get
            {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Updates can be found at this time.
        /// </summary>
        public static string UpdateService_NoUpdates_RadWindow_Message {
            get {
                return ResourceManager.GetString("UpdateService_NoUpdates_RadWindow_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updates.
        /// </summary>
        public static string UpdateService_RadWindow_Title {
            get {
                return ResourceManager.GetString("UpdateService_RadWindow_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An Update is available. Please select the link below to download and install.
        ///.
        /// </summary>
        public static string UpdateService_UpdatesFound_RadWindow_Message {
            get {
                return ResourceManager.GetString("UpdateService_UpdatesFound_RadWindow_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value for &apos;{0}&apos; must be greater than {1}.
        /// </summary>
        public static string ValidateValueIsGreaterThanMessage {
            get {
                return ResourceManager.GetString("ValidateValueIsGreaterThanMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable Trend.
        /// </summary>
        public static string VariableBlockTrend {
            get {
                return ResourceManager.GetString("VariableBlockTrend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Variable Block Trend and enter configuration value.
        /// </summary>
        public static string VariableBlockTrendEnterValue {
            get {
                return ResourceManager.GetString("VariableBlockTrendEnterValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Variable Time Trend Value.
        /// </summary>
        public static string VariableTimeTrendValue {
            get {
                return ResourceManager.GetString("VariableTimeTrendValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Harmonics.
        /// </summary>
        public static string VectoGraphConfigurationView_Harmonics {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Harmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Metadata.
        /// </summary>
        public static string VectoGraphConfigurationView_Metadata {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Metadata", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Meter Point.
        /// </summary>
        public static string VectoGraphConfigurationView_MeterPoint {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_MeterPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Monitors.
        /// </summary>
        public static string VectoGraphConfigurationView_Monitors {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Monitors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relays.
        /// </summary>
        public static string VectoGraphConfigurationView_Relays {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Relays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template.
        /// </summary>
        public static string VectoGraphConfigurationView_Template {
            get {
                return ResourceManager.GetString("VectoGraphConfigurationView_Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specifies the defaults to be applied when the settings should be appropriate for power channels with a 100V voltage and 100A current input.
        /// </summary>
        public static string VeryLargeDefaults_Tooltip {
            get {
                return ResourceManager.GetString("VeryLargeDefaults_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not modify. Required by client software.
        /// </summary>
        public static string VisibloxValidationKey {
            get {
                return ResourceManager.GetString("VisibloxValidationKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error in the visualisation library has been encountered and the current view cannot be completed. Please reload the current window.
        /// </summary>
        public static string VisibloxZoomError {
            get {
                return ResourceManager.GetString("VisibloxZoomError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V.
        /// </summary>
        public static string Volt {
            get {
                return ResourceManager.GetString("Volt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ch. 1-3.
        /// </summary>
        public static string VoltageChannelsViewSetup_Ch13 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Ch13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ch. 4.
        /// </summary>
        public static string VoltageChannelsViewSetup_Ch4 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Ch4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Declared Voltage:.
        /// </summary>
        public static string VoltageChannelsViewSetup_DeclaredVoltage {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_DeclaredVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link Channel 4.
        /// </summary>
        public static string VoltageChannelsViewSetup_LinkChannel4 {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_LinkChannel4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ratio:.
        /// </summary>
        public static string VoltageChannelsViewSetup_Ratio {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Ratio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public static string VoltageChannelsViewSetup_RatioSuffix {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_RatioSuffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min:1, Max:65535.
        /// </summary>
        public static string VoltageChannelsViewSetup_RatioUnit {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_RatioUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply Frequency:.
        /// </summary>
        public static string VoltageChannelsViewSetup_SupplyFrequency {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_SupplyFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Inputs.
        /// </summary>
        public static string VoltageChannelsViewSetup_Title {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Topology:.
        /// </summary>
        public static string VoltageChannelsViewSetup_Topology {
            get {
                return ResourceManager.GetString("VoltageChannelsViewSetup_Topology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Distortion.
        /// </summary>
        public static string VoltageDistortion1012CycleBlock {
            get {
                return ResourceManager.GetString("VoltageDistortion1012CycleBlock", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other...
        /// </summary>
        public static string VoltageLevelOther {
            get {
                return ResourceManager.GetString("VoltageLevelOther", resourceCulture);
            }
        }
       
        /// <summary>
        ///   Looks up a localized string similar to Voltage Regulation.
        /// </summary>
        public static string VoltageRegulation1012CycleBlock {
            get {
                return ResourceManager.GetString("VoltageRegulation1012CycleBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Unbalance.
        /// </summary>
        public static string VoltageUnbalance1012CycleBlock {
            get {
                return ResourceManager.GetString("VoltageUnbalance1012CycleBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V1.
        /// </summary>
        public static string VT1 {
            get {
                return ResourceManager.GetString("VT1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V2.
        /// </summary>
        public static string VT2 {
            get {
                return ResourceManager.GetString("VT2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source:.
        /// </summary>
        public static string VTCalc {
            get {
                return ResourceManager.GetString("VTCalc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source:.
        /// </summary>
        public static string VTCalcCh4 {
            get {
                return ResourceManager.GetString("VTCalcCh4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Write Password.
        /// </summary>
        public static string WritePasswordView_DisplayName {
            get {
                return ResourceManager.GetString("WritePasswordView_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Password.
        /// </summary>
        public static string WritePasswordView_InvalidPassword {
            get {
                return ResourceManager.GetString("WritePasswordView_InvalidPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Password:.
        /// </summary>
        public static string WritePasswordView_Password {
            get {
                return ResourceManager.GetString("WritePasswordView_Password", resourceCulture);
            }
        }
    }
}
