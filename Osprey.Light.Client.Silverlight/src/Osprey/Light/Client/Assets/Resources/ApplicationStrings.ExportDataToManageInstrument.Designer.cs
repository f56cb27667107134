namespace Osprey.Light.Client.Assets.Resources {
    using System;
    
    
    public partial class ApplicationStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Exporting.
        /// </summary>
        public static string ExportData_Exporting_Busy_Message {
            get {
                return ResourceManager.GetString("ExportData_Exporting_Busy_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Path:.
        /// </summary>
        public static string ExportData_ExportPath {
            get {
                return ResourceManager.GetString("ExportData_ExportPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export PQDIF Difference.
        /// </summary>
        public static string ExportData_ExportPQDifButton {
            get {
                return ResourceManager.GetString("ExportData_ExportPQDifButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The data was successfully exported..
        /// </summary>
        public static string ExportData_ExportSuccess_Success {
            get {
                return ResourceManager.GetString("ExportData_ExportSuccess_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Data.
        /// </summary>
        public static string ExportData_ExportSuccess_Title {
            get {
                return ResourceManager.GetString("ExportData_ExportSuccess_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading segments.
        /// </summary>
        public static string ExportData_LoadSegments_Busy_Message {
            get {
                return ResourceManager.GetString("ExportData_LoadSegments_Busy_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        public static string ExportData_Path {
            get {
                return ResourceManager.GetString("ExportData_Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PQDIF.
        /// </summary>
        public static string ExportData_PQDIF_RadioButton_Content {
            get {
                return ResourceManager.GetString("ExportData_PQDIF_RadioButton_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string ExportData_Settings_Label {
            get {
                return ResourceManager.GetString("ExportData_Settings_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML.
        /// </summary>
        public static string ExportData_XML_RadioButton_Content {
            get {
                return ResourceManager.GetString("ExportData_XML_RadioButton_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Range.
        /// </summary>
        public static string ExportDatat_ExportRange {
            get {
                return ResourceManager.GetString("ExportDatat_ExportRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Segment.
        /// </summary>
        public static string ExportDate_ExportSegment {
            get {
                return ResourceManager.GetString("ExportDate_ExportSegment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Elvolio Data.
        /// </summary>
        public static string ExportElvolioData_Banner {
            get {
                return ResourceManager.GetString("ExportElvolioData_Banner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to False.
        /// </summary>
        public static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gain.
        /// </summary>
        public static string Gain {
            get {
                return ResourceManager.GetString("Gain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Getting instrument users.
        /// </summary>
        public static string GetInstrumentUsers_GettingUsers_Busy_Message {
            get {
                return ResourceManager.GetString("GetInstrumentUsers_GettingUsers_Busy_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get Instrument Users.
        /// </summary>
        public static string GetInstrumentUsers_Title {
            get {
                return ResourceManager.GetString("GetInstrumentUsers_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more of the data sets selected contained corrupt data which has been removed, resulting in incomplete data..
        /// </summary>
        public static string GraphDetail_DataWarningText {
            get {
                return ResourceManager.GetString("GraphDetail_DataWarningText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        public static string GraphDetail_DataWarningText_Header {
            get {
                return ResourceManager.GetString("GraphDetail_DataWarningText_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add chart.
        /// </summary>
        public static string Graphs_AddChart_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_AddChart_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import chart settings without replacing current charts..
        /// </summary>
        public static string Graphs_AddTemplate_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_AddTemplate_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back to event summary.
        /// </summary>
        public static string Graphs_BackToEventsSummary {
            get {
                return ResourceManager.GetString("Graphs_BackToEventsSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back to the event summary..
        /// </summary>
        public static string Graphs_BackToEventsSummary_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_BackToEventsSummary_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy data to clipboard..
        /// </summary>
        public static string Graphs_CopyDataToClipboard_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_CopyDataToClipboard_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy image to clipboard..
        /// </summary>
        public static string Graphs_CopyImageToClipboard_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_CopyImageToClipboard_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One or more data sets contain more than 5 days of data, which may take a long time to load..
        /// </summary>
        public static string Graphs_DataTruncated_Message {
            get {
                return ResourceManager.GetString("Graphs_DataTruncated_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Don&apos;t remind me again.
        /// </summary>
        public static string Graphs_DataTruncted_DontRemind_Label {
            get {
                return ResourceManager.GetString("Graphs_DataTruncted_DontRemind_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Large data set size.
        /// </summary>
        public static string Graphs_DataTruncted_Title {
            get {
                return ResourceManager.GetString("Graphs_DataTruncted_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Summary - with reference to start of The Epoch Time, 1 January 1970.
        /// </summary>
        public static string Graphs_Events_Chart_Title {
            get {
                return ResourceManager.GetString("Graphs_Events_Chart_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date and time with reference to the start of The Epoch Time, 1 January 1970.
        /// </summary>
        public static string Graphs_Events_XAxis_Title {
            get {
                return ResourceManager.GetString("Graphs_Events_XAxis_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tripping Threshold.
        /// </summary>
        public static string Graphs_Line_Title {
            get {
                return ResourceManager.GetString("Graphs_Line_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load chart settings (replace current charts)..
        /// </summary>
        public static string Graphs_LoadTemplate_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_LoadTemplate_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters.
        /// </summary>
        public static string Graphs_ParametersTabItem_Header {
            get {
                return ResourceManager.GetString("Graphs_ParametersTabItem_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause playback.
        /// </summary>
        public static string Graphs_Pause_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_Pause_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It. Magnitude.
        /// </summary>
        public static string Graphs_Phasor_Channel_1 {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It. Angle.
        /// </summary>
        public static string Graphs_Phasor_Channel_2 {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I0. Magnitude.
        /// </summary>
        public static string Graphs_Phasor_Channel_3 {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I0. Angle.
        /// </summary>
        public static string Graphs_Phasor_Channel_4 {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total.
        /// </summary>
        public static string Graphs_Phasor_Channel_Total {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Channel_Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current (A).
        /// </summary>
        public static string Graphs_Phasor_Current {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Current", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Negative sequence.
        /// </summary>
        public static string Graphs_Phasor_Negative_Sequence {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Negative_Sequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Positive sequence.
        /// </summary>
        public static string Graphs_Phasor_Positive_Sequence {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Positive_Sequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase Diagram.
        /// </summary>
        public static string Graphs_Phasor_Title {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage (V).
        /// </summary>
        public static string Graphs_Phasor_Voltage {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Voltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage and Current (Normalized).
        /// </summary>
        public static string Graphs_Phasor_Voltage_Current {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Voltage_Current", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zero sequence.
        /// </summary>
        public static string Graphs_Phasor_Zero_Sequence {
            get {
                return ResourceManager.GetString("Graphs_Phasor_Zero_Sequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Playback time window..
        /// </summary>
        public static string Graphs_Play_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_Play_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Playback intervals should be in /d/h/m/s/ms format, shortest interval depends on sample rate..
        /// </summary>
        public static string Graphs_PlaybackIntervals_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_PlaybackIntervals_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Playback speed.
        /// </summary>
        public static string Graphs_PlaybackSpeed_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_PlaybackSpeed_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove chart.
        /// </summary>
        public static string Graphs_RemoveChart_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_RemoveChart_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save chart settings to file..
        /// </summary>
        public static string Graphs_RemoveTemplate_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_RemoveTemplate_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save data to file..
        /// </summary>
        public static string Graphs_SaveDataToFile_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_SaveDataToFile_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save image to file..
        /// </summary>
        public static string Graphs_SaveImageToFile_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_SaveImageToFile_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter Selection.
        /// </summary>
        public static string Graphs_SelectionPane_Title {
            get {
                return ResourceManager.GetString("Graphs_SelectionPane_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spectrum.
        /// </summary>
        public static string Graphs_Spectrum_Title {
            get {
                return ResourceManager.GetString("Graphs_Spectrum_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Telemetry Summary - with reference to start of The Epoch Time, 1 January 1970.
        /// </summary>
        public static string Graphs_Telemetry_Chart_Title {
            get {
                return ResourceManager.GetString("Graphs_Telemetry_Chart_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart Templates.
        /// </summary>
        public static string Graphs_TemplatesTabItem_Header {
            get {
                return ResourceManager.GetString("Graphs_TemplatesTabItem_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle crosshairs..
        /// </summary>
        public static string Graphs_ToggleCrosshairs_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleCrosshairs_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle graph markers..
        /// </summary>
        public static string Graphs_ToggleGraphMarkers_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleGraphMarkers_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle legends..
        /// </summary>
        public static string Graphs_ToggleLegends_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleLegends_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle real time trends..
        /// </summary>
        public static string Graphs_ToggleRealtimeTrends_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleRealtimeTrends_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toggle chart title..
        /// </summary>
        public static string Graphs_ToggleTitle_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_ToggleTitle_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Block Period.
        /// </summary>
        public static string Graphs_Trends_BlockPeriod_Title {
            get {
                return ResourceManager.GetString("Graphs_Trends_BlockPeriod_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Long Term Periodic Measurements - with reference to start of The Epoch Time, 1 January 1970.
        /// </summary>
        public static string Graphs_Trends_Chart_Title {
            get {
                return ResourceManager.GetString("Graphs_Trends_Chart_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Period.
        /// </summary>
        public static string Graphs_Trends_TimePeriod_Title {
            get {
                return ResourceManager.GetString("Graphs_Trends_TimePeriod_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date and time with reference to the start of The Epoch Time, 1 January 1970.
        /// </summary>
        public static string Graphs_Trends_XAxis_Title {
            get {
                return ResourceManager.GetString("Graphs_Trends_XAxis_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update graph data using the current graph and data configuration..
        /// </summary>
        public static string Graphs_UpdateGraphData_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_UpdateGraphData_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update graph selection pane using current window size..
        /// </summary>
        public static string Graphs_UpdateTrendlineControl_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_UpdateTrendlineControl_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update graph selection pane using new window size..
        /// </summary>
        public static string Graphs_UpdateTrendlineControlWindow_Tooltip {
            get {
                return ResourceManager.GetString("Graphs_UpdateTrendlineControlWindow_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A harmonic includes harmonics, inter-harmonics, interference and noise..
        /// </summary>
        public static string Harmonic_Description {
            get {
                return ResourceManager.GetString("Harmonic_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All harmonics masked.
        /// </summary>
        public static string HarmonicMask_AllSelected {
            get {
                return ResourceManager.GetString("HarmonicMask_AllSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No harmonics masked.
        /// </summary>
        public static string HarmonicMask_NoneSelected {
            get {
                return ResourceManager.GetString("HarmonicMask_NoneSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some harominics masked.
        /// </summary>
        public static string HarmonicMask_SomeSelected {
            get {
                return ResourceManager.GetString("HarmonicMask_SomeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable all.
        /// </summary>
        public static string HarmonicSelector_DisableAll {
            get {
                return ResourceManager.GetString("HarmonicSelector_DisableAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled.
        /// </summary>
        public static string HarmonicSelector_Disabled {
            get {
                return ResourceManager.GetString("HarmonicSelector_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable selection.
        /// </summary>
        public static string HarmonicSelector_DisableSelection {
            get {
                return ResourceManager.GetString("HarmonicSelector_DisableSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable all.
        /// </summary>
        public static string HarmonicSelector_EnableAll {
            get {
                return ResourceManager.GetString("HarmonicSelector_EnableAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        public static string HarmonicSelector_Enabled {
            get {
                return ResourceManager.GetString("HarmonicSelector_Enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable selection.
        /// </summary>
        public static string HarmonicSelector_EnableSelection {
            get {
                return ResourceManager.GetString("HarmonicSelector_EnableSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select evens.
        /// </summary>
        public static string HarmonicSelector_SelectEvens {
            get {
                return ResourceManager.GetString("HarmonicSelector_SelectEvens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select odds .
        /// </summary>
        public static string HarmonicSelector_SelectOdds {
            get {
                return ResourceManager.GetString("HarmonicSelector_SelectOdds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select triplens.
        /// </summary>
        public static string HarmonicSelector_SelectTriplens {
            get {
                return ResourceManager.GetString("HarmonicSelector_SelectTriplens", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available Documents.
        /// </summary>
        public static string Help_AvailableDocuments_Label_Content {
            get {
                return ResourceManager.GetString("Help_AvailableDocuments_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generating report.
        /// </summary>
        public static string Help_BusyMessage {
            get {
                return ResourceManager.GetString("Help_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking for updates....
        /// </summary>
        public static string Help_CheckForUpdates_RadButton_BusyMessage {
            get {
                return ResourceManager.GetString("Help_CheckForUpdates_RadButton_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check for updates.
        /// </summary>
        public static string Help_CheckForUpdates_RadButton_Content {
            get {
                return ResourceManager.GetString("Help_CheckForUpdates_RadButton_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not check for an updated version of ElveTec..
        /// </summary>
        public static string Help_CheckForUpdates_RadButton_Failed {
            get {
                return ResourceManager.GetString("Help_CheckForUpdates_RadButton_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copyright.
        /// </summary>
        public static string Help_Copyright_Label_Content {
            get {
                return ResourceManager.GetString("Help_Copyright_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electric Power Quality Monitoring (EPQM).
        /// </summary>
        public static string Help_DataBase_Label_Content {
            get {
                return ResourceManager.GetString("Help_DataBase_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DUO user guide.
        /// </summary>
        public static string Help_DUOUserGuide_Hyperlink_Content {
            get {
                return ResourceManager.GetString("Help_DUOUserGuide_Hyperlink_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version:.
        /// </summary>
        public static string Help_ElveTec_Label_Content {
            get {
                return ResourceManager.GetString("Help_ElveTec_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This may take a few moments to open depending on your internet connection, would you like to continue opening the document from the web?.
        /// </summary>
        public static string Help_OspreyUserGuide_Hyperlink_BusyMessage {
            get {
                return ResourceManager.GetString("Help_OspreyUserGuide_Hyperlink_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Osprey user guide.
        /// </summary>
        public static string Help_OspreyUserGuide_Hyperlink_Content {
            get {
                return ResourceManager.GetString("Help_OspreyUserGuide_Hyperlink_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Release notes.
        /// </summary>
        public static string Help_ReleaseNotes_Label_Content {
            get {
                return ResourceManager.GetString("Help_ReleaseNotes_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report.
        /// </summary>
        public static string Help_Report_RadButton_Content {
            get {
                return ResourceManager.GetString("Help_Report_RadButton_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string Help_Title {
            get {
                return ResourceManager.GetString("Help_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vecto-II user guide.
        /// </summary>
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
        
        /// <summary>
        ///   Looks up a localized string similar to Hertz.
        /// </summary>
        public static string Hertz {
            get {
                return ResourceManager.GetString("Hertz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add chart.
        /// </summary>
        public static string HistoricTrends_AddChart {
            get {
                return ResourceManager.GetString("HistoricTrends_AddChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Historic Trends.
        /// </summary>
        public static string HistoricTrends_Banner {
            get {
                return ResourceManager.GetString("HistoricTrends_Banner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart templates.
        /// </summary>
        public static string HistoricTrends_ChartTemplates {
            get {
                return ResourceManager.GetString("HistoricTrends_ChartTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear charts.
        /// </summary>
        public static string HistoricTrends_ClearCharts {
            get {
                return ResourceManager.GetString("HistoricTrends_ClearCharts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date from:.
        /// </summary>
        public static string HistoricTrends_DateFrom {
            get {
                return ResourceManager.GetString("HistoricTrends_DateFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date to:.
        /// </summary>
        public static string HistoricTrends_DateTo {
            get {
                return ResourceManager.GetString("HistoricTrends_DateTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear charts.
        /// </summary>
        public static string HistoricTrends_Harmonic_ClearCharts {
            get {
                return ResourceManager.GetString("HistoricTrends_Harmonic_ClearCharts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonic no:.
        /// </summary>
        public static string HistoricTrends_HarmonicNumber {
            get {
                return ResourceManager.GetString("HistoricTrends_HarmonicNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonics.
        /// </summary>
        public static string HistoricTrends_HarmonicsHeader {
            get {
                return ResourceManager.GetString("HistoricTrends_HarmonicsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load template.
        /// </summary>
        public static string HistoricTrends_LoadTemplate {
            get {
                return ResourceManager.GetString("HistoricTrends_LoadTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        public static string HistoricTrends_Print {
            get {
                return ResourceManager.GetString("HistoricTrends_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as template.
        /// </summary>
        public static string HistoricTrends_SaveTemplate {
            get {
                return ResourceManager.GetString("HistoricTrends_SaveTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trend Parameters.
        /// </summary>
        public static string HistoricTrends_TrendParameters {
            get {
                return ResourceManager.GetString("HistoricTrends_TrendParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trend period:.
        /// </summary>
        public static string HistoricTrends_TrendPeriod {
            get {
                return ResourceManager.GetString("HistoricTrends_TrendPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Long Term Trends.
        /// </summary>
        public static string HistoricTrends_TrendsHeader {
            get {
                return ResourceManager.GetString("HistoricTrends_TrendsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import data for all requested meters.
        /// </summary>
        public static string Import_AllMetersData {
            get {
                return ResourceManager.GetString("Import_AllMetersData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import data for requested meter.
        /// </summary>
        public static string Import_SingleMeterData {
            get {
                return ResourceManager.GetString("Import_SingleMeterData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string ImportButton {
            get {
                return ResourceManager.GetString("ImportButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import complete.
        /// </summary>
        public static string ImportComplete {
            get {
                return ResourceManager.GetString("ImportComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All data types.
        /// </summary>
        public static string ImportData_AllDataTypes {
            get {
                return ResourceManager.GetString("ImportData_AllDataTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Billing.
        /// </summary>
        public static string ImportData_Billing {
            get {
                return ResourceManager.GetString("ImportData_Billing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date from:.
        /// </summary>
        public static string ImportData_DateFrom {
            get {
                return ResourceManager.GetString("ImportData_DateFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date to:.
        /// </summary>
        public static string ImportData_DateTo {
            get {
                return ResourceManager.GetString("ImportData_DateTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waveforms.
        /// </summary>
        public static string ImportData_Events {
            get {
                return ResourceManager.GetString("ImportData_Events", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency Distribution.
        /// </summary>
        public static string ImportData_Frequency {
            get {
                return ResourceManager.GetString("ImportData_Frequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string ImportData_ImportAll {
            get {
                return ResourceManager.GetString("ImportData_ImportAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonics.
        /// </summary>
        public static string ImportData_ImportHarmonicsOnly {
            get {
                return ResourceManager.GetString("ImportData_ImportHarmonicsOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RMS trends.
        /// </summary>
        public static string ImportData_ImportRMSOnly {
            get {
                return ResourceManager.GetString("ImportData_ImportRMSOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ten Minute trends.
        /// </summary>
        public static string ImportData_ImportTenMinuteTrendsOnly {
            get {
                return ResourceManager.GetString("ImportData_ImportTenMinuteTrendsOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logs.
        /// </summary>
        public static string ImportData_Logs {
            get {
                return ResourceManager.GetString("ImportData_Logs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New data.
        /// </summary>
        public static string ImportData_NewData {
            get {
                return ResourceManager.GetString("ImportData_NewData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import only new data not already on the server..
        /// </summary>
        public static string ImportData_NewData_Tooltip {
            get {
                return ResourceManager.GetString("ImportData_NewData_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Options.
        /// </summary>
        public static string ImportData_Options_Label {
            get {
                return ResourceManager.GetString("ImportData_Options_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string ImportData_Settings_Label {
            get {
                return ResourceManager.GetString("ImportData_Settings_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchrophasors.
        /// </summary>
        public static string ImportData_SynchroPhasors {
            get {
                return ResourceManager.GetString("ImportData_SynchroPhasors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Targeted.
        /// </summary>
        public static string ImportData_Targeted {
            get {
                return ResourceManager.GetString("ImportData_Targeted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Targeted import of specified waveform uploaded..
        /// </summary>
        public static string ImportData_Targeted_Tooltip {
            get {
                return ResourceManager.GetString("ImportData_Targeted_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Targeted Section:.
        /// </summary>
        public static string ImportData_TargetedSection {
            get {
                return ResourceManager.GetString("ImportData_TargetedSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trends.
        /// </summary>
        public static string ImportData_Trends {
            get {
                return ResourceManager.GetString("ImportData_Trends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Browse.
        /// </summary>
        public static string ImportMeters_BrowseButton {
            get {
                return ResourceManager.GetString("ImportMeters_BrowseButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear.
        /// </summary>
        public static string ImportMeters_Clear {
            get {
                return ResourceManager.GetString("ImportMeters_Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Target:.
        /// </summary>
        public static string ImportMeters_Meters {
            get {
                return ResourceManager.GetString("ImportMeters_Meters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register.
        /// </summary>
        public static string ImportMeters_Register {
            get {
                return ResourceManager.GetString("ImportMeters_Register", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        public static string ImportMeters_Select {
            get {
                return ResourceManager.GetString("ImportMeters_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Meters.
        /// </summary>
        public static string ImportMeters_Title {
            get {
                return ResourceManager.GetString("ImportMeters_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage scale {0}, Current scale {1}.
        /// </summary>
        public static string InstrumentDescriptionFormat {
            get {
                return ResourceManager.GetString("InstrumentDescriptionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sides.
        /// </summary>
        public static string InstrumentSides {
            get {
                return ResourceManager.GetString("InstrumentSides", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value must be greater than {0} {1}.
        /// </summary>
        public static string IntervalMax {
            get {
                return ResourceManager.GetString("IntervalMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value must be smaller than {0} {1}.
        /// </summary>
        public static string IntervalMin {
            get {
                return ResourceManager.GetString("IntervalMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Number.
        /// </summary>
        public static string InvalidNumber {
            get {
                return ResourceManager.GetString("InvalidNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language selector.
        /// </summary>
        public static string Language_Selector_Label {
            get {
                return ResourceManager.GetString("Language_Selector_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Numerical defaults settings for large dynamic range system.
        /// </summary>
        public static string LargeDefaults_Tooltip {
            get {
                return ResourceManager.GetString("LargeDefaults_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        public static string LoadButton {
            get {
                return ResourceManager.GetString("LoadButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading from template.
        /// </summary>
        public static string LoadFromTemplate_Busy_Message {
            get {
                return ResourceManager.GetString("LoadFromTemplate_Busy_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load from template.
        /// </summary>
        public static string LoadFromTemplateButton {
            get {
                return ResourceManager.GetString("LoadFromTemplateButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading settings ....
        /// </summary>
        public static string LoadingConfigurationMessage {
            get {
                return ResourceManager.GetString("LoadingConfigurationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading ....
        /// </summary>
        public static string LoadingEventsMessage {
            get {
                return ResourceManager.GetString("LoadingEventsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load Trend Template.
        /// </summary>
        public static string LoadTrendTemplate_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("LoadTrendTemplate_Dialog_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        public static string LoadTrendTemplate_Load {
            get {
                return ResourceManager.GetString("LoadTrendTemplate_Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Templates:.
        /// </summary>
        public static string LoadTrendTemplate_Templates {
            get {
                return ResourceManager.GetString("LoadTrendTemplate_Templates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Osprey Light is locked.
        /// </summary>
        public static string Login_DisplayName_Locked {
            get {
                return ResourceManager.GetString("Login_DisplayName_Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logged in as {0}.
        /// </summary>
        public static string Login_DisplayName_LoggedIn {
            get {
                return ResourceManager.GetString("Login_DisplayName_LoggedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string Login_DisplayName_Login {
            get {
                return ResourceManager.GetString("Login_DisplayName_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password:.
        /// </summary>
        public static string Login_DomainPassword_Label_Content {
            get {
                return ResourceManager.GetString("Login_DomainPassword_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Name:.
        /// </summary>
        public static string Login_DomainUser_Label_Content {
            get {
                return ResourceManager.GetString("Login_DomainUser_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication.
        /// </summary>
        public static string Login_InstrumentAuthentication_Label_Content {
            get {
                return ResourceManager.GetString("Login_InstrumentAuthentication_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging in.
        /// </summary>
        public static string Login_LoggingIn_BusyMessage {
            get {
                return ResourceManager.GetString("Login_LoggingIn_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logging out.
        /// </summary>
        public static string Login_LoggingOut_BusyMessage {
            get {
                return ResourceManager.GetString("Login_LoggingOut_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Login.
        /// </summary>
        public static string Login_Login_Button_Content {
            get {
                return ResourceManager.GetString("Login_Login_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout.
        /// </summary>
        public static string Login_Logout_Button_Content {
            get {
                return ResourceManager.GetString("Login_Logout_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password:.
        /// </summary>
        public static string Login_RadiusPassword_Label_Content {
            get {
                return ResourceManager.GetString("Login_RadiusPassword_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Name:.
        /// </summary>
        public static string Login_RadiusUser_Label_Content {
            get {
                return ResourceManager.GetString("Login_RadiusUser_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlock.
        /// </summary>
        public static string Login_Unlock_Button_Content {
            get {
                return ResourceManager.GetString("Login_Unlock_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update.
        /// </summary>
        public static string Login_Update_Button_Content {
            get {
                return ResourceManager.GetString("Login_Update_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating.
        /// </summary>
        public static string Login_Updating_BusyMessage {
            get {
                return ResourceManager.GetString("Login_Updating_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows authentication login.
        /// </summary>
        public static string Login_WindowsAuthentication_Label_Content {
            get {
                return ResourceManager.GetString("Login_WindowsAuthentication_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mains Signalling.
        /// </summary>
        public static string MainsSignalling {
            get {
                return ResourceManager.GetString("MainsSignalling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string ManageInstrument_AddUser_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_AddUser_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add user.
        /// </summary>
        public static string ManageInstrument_AddUser_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_AddUser_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced.
        /// </summary>
        public static string ManageInstrument_Advanced_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_Advanced_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect to the instrument with default password.
        /// </summary>
        public static string ManageInstrument_Connect_With_Default_Password {
            get {
                return ResourceManager.GetString("ManageInstrument_Connect_With_Default_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect to the instrument with the default password, only required if you have changed the admin password..
        /// </summary>
        public static string ManageInstrument_ConnectDefaultPassword_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_ConnectDefaultPassword_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Console access.
        /// </summary>
        public static string ManageInstrument_Control_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_Control_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete all logs on the instrument.
        /// </summary>
        public static string ManageInstrument_DeleteLog_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_DeleteLog_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete logs.
        /// </summary>
        public static string ManageInstrument_DeleteLogDB {
            get {
                return ResourceManager.GetString("ManageInstrument_DeleteLogDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete all trends and waveforms on the instrument.
        /// </summary>
        public static string ManageInstrument_DeleteTelemetry_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_DeleteTelemetry_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete trends and waveforms.
        /// </summary>
        public static string ManageInstrument_DeleteTelemetryDB {
            get {
                return ResourceManager.GetString("ManageInstrument_DeleteTelemetryDB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Services status.
        /// </summary>
        public static string ManageInstrument_Diagnostics_Label_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_Diagnostics_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabling SSH.
        /// </summary>
        public static string ManageInstrument_EnableSSH_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SSH.
        /// </summary>
        public static string ManageInstrument_EnableSSH_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_Button_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SSH on the instrument enabling you to perfom manual commands.
        /// </summary>
        public static string ManageInstrument_EnableSSH_Button_Tooltip {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_Button_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to enable SSH, your connection may be temporarily lost.
        /// </summary>
        public static string ManageInstrument_EnableSSH_Confirm_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_Confirm_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled SSH.
        /// </summary>
        public static string ManageInstrument_EnableSSH_Success_Message {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableSSH_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabling Telnet.
        /// </summary>
        public static string ManageInstrument_EnableTelnet_BusyMessage {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_BusyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Telnet.
        /// </summary>
        public static string ManageInstrument_EnableTelnet_Button_Content {
            get {
                return ResourceManager.GetString("ManageInstrument_EnableTelnet_Button_Content", resourceCulture);
            }
        }
    }
}
