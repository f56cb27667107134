namespace Osprey.Light.Client.Assets.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class ApplicationStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Repeat.
        /// </summary>
        public static string MeterMonitors_Repeat {
            get {
                return ResourceManager.GetString("MeterMonitors_Repeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Return Threshold.
        /// </summary>
        public static string MeterMonitors_ReturnThreshold {
            get {
                return ResourceManager.GetString("MeterMonitors_ReturnThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Recording.
        /// </summary>
        public static string MeterMonitors_StartRecording {
            get {
                return ResourceManager.GetString("MeterMonitors_StartRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopband Frequency (kHz).
        /// </summary>
        public static string MeterMonitors_StopbandFrequency {
            get {
                return ResourceManager.GetString("MeterMonitors_StopbandFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 10/12-cycle block harmonics.
        /// </summary>
        public static string MeterMonitors_TenTwelveCycleBlockHarmonics {
            get {
                return ResourceManager.GetString("MeterMonitors_TenTwelveCycleBlockHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 10/12-cycle block RMS and phasors.
        /// </summary>
        public static string MeterMonitors_TenTwelveCycleBlockRMSandPhasors {
            get {
                return ResourceManager.GetString("MeterMonitors_TenTwelveCycleBlockRMSandPhasors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THD lower limit.
        /// </summary>
        public static string MeterMonitors_THDLowerLimit {
            get {
                return ResourceManager.GetString("MeterMonitors_THDLowerLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to THD upper limit.
        /// </summary>
        public static string MeterMonitors_THDUpperLimit {
            get {
                return ResourceManager.GetString("MeterMonitors_THDUpperLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Threshold.
        /// </summary>
        public static string MeterMonitors_Threshold {
            get {
                return ResourceManager.GetString("MeterMonitors_Threshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thresholds are measured relative to the fundamental component..
        /// </summary>
        public static string MeterMonitors_ThresholdsFundamental {
            get {
                return ResourceManager.GetString("MeterMonitors_ThresholdsFundamental", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper Limit.
        /// </summary>
        public static string MeterMonitors_UpperLimit {
            get {
                return ResourceManager.GetString("MeterMonitors_UpperLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upper Threshold.
        /// </summary>
        public static string MeterMonitors_UpperThreshold {
            get {
                return ResourceManager.GetString("MeterMonitors_UpperThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waveform and trend recording.
        /// </summary>
        public static string MeterMonitors_WaveformAndTrendRecording {
            get {
                return ResourceManager.GetString("MeterMonitors_WaveformAndTrendRecording", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Waveforms.
        /// </summary>
        public static string MeterMonitors_Waveforms {
            get {
                return ResourceManager.GetString("MeterMonitors_Waveforms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to With Delay.
        /// </summary>
        public static string MeterMonitors_WithDelay {
            get {
                return ResourceManager.GetString("MeterMonitors_WithDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Without Delay.
        /// </summary>
        public static string MeterMonitors_WithoutDelay {
            get {
                return ResourceManager.GetString("MeterMonitors_WithoutDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DataPoints:.
        /// </summary>
        public static string MeterPoint_DataPointCount {
            get {
                return ResourceManager.GetString("MeterPoint_DataPointCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Instrument Data.
        /// </summary>
        public static string MeterPoint_DeleteAllInstrumentData {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteAllInstrumentData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data for all meter points will be deleted from this instrument. This action can not be undone..
        /// </summary>
        public static string MeterPoint_DeleteDataForAllMeterPoints {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteDataForAllMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data will be deleted for all selected meter points from this instrument. This action can not be undone.
        /// </summary>
        public static string MeterPoint_DeleteDataForSelectedMeterPoints {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteDataForSelectedMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete from:.
        /// </summary>
        public static string MeterPoint_DeleteFrom {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Instrument Data.
        /// </summary>
        public static string MeterPoint_DeleteInstrumentData_Title {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteInstrumentData_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete meter point.
        /// </summary>
        public static string MeterPoint_DeleteMeterPoint {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteMeterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete all data for this meter point?.
        /// </summary>
        public static string MeterPoint_DeleteMeterPointData {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteMeterPointData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Osprey Data.
        /// </summary>
        public static string MeterPoint_DeleteOspreyData_Title {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteOspreyData_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Range.
        /// </summary>
        public static string MeterPoint_DeleteRange {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Range for all meter points will be deleted from this instrument. This action can not be undone..
        /// </summary>
        public static string MeterPoint_DeleteRangeForAllMeterpoints {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteRangeForAllMeterpoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Segment.
        /// </summary>
        public static string MeterPoint_DeleteSegment {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteSegment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to to:.
        /// </summary>
        public static string MeterPoint_DeleteTo {
            get {
                return ResourceManager.GetString("MeterPoint_DeleteTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Derived Current Channel.
        /// </summary>
        public static string MeterPoint_DerivedCurrentChannel {
            get {
                return ResourceManager.GetString("MeterPoint_DerivedCurrentChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CT Ratio.
        /// </summary>
        public static string MeterPoint_Detail_View_CTRatio {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_CTRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Sensor Type.
        /// </summary>
        public static string MeterPoint_Detail_View_CurrentSensorType {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_CurrentSensorType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Declared Voltage.
        /// </summary>
        public static string MeterPoint_Detail_View_DeclaredVoltage {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_DeclaredVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string MeterPoint_Detail_View_Description {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Scale Current Sensor Level 1-3.
        /// </summary>
        public static string MeterPoint_Detail_View_FullScaleCurrentSensorLevel13 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_FullScaleCurrentSensorLevel13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Scale Current Sensor Level 4.
        /// </summary>
        public static string MeterPoint_Detail_View_FullScaleCurrentSensorLevel4 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_FullScaleCurrentSensorLevel4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Scale Current Transducer Level 1-3.
        /// </summary>
        public static string MeterPoint_Detail_View_FullScaleCurrentTransducerLevel13 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_FullScaleCurrentTransducerLevel13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Scale Current Transducer Level 4.
        /// </summary>
        public static string MeterPoint_Detail_View_FullScaleCurrentTransducerLevel4 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_FullScaleCurrentTransducerLevel4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Scale Voltage Level 1-3.
        /// </summary>
        public static string MeterPoint_Detail_View_FullScaleVoltageLevel13 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_FullScaleVoltageLevel13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Full Scale Voltage Level 4.
        /// </summary>
        public static string MeterPoint_Detail_View_FullScaleVoltageLevel4 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_FullScaleVoltageLevel4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Id.
        /// </summary>
        public static string MeterPoint_Detail_View_Id {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_Id", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include Channel 4.
        /// </summary>
        public static string MeterPoint_Detail_View_IncludeChannel4 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_IncludeChannel4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Installed Instrument.
        /// </summary>
        public static string MeterPoint_Detail_View_InstalledInstrument {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_InstalledInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is Current Meter Point.
        /// </summary>
        public static string MeterPoint_Detail_View_IsCurrentMeterPoint {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_IsCurrentMeterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string MeterPoint_Detail_View_Name {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  / .
        /// </summary>
        public static string MeterPoint_Detail_View_RatioPrefix {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_RatioPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  on all channels.
        /// </summary>
        public static string MeterPoint_Detail_View_RatioSuffix_OnAllChannel13 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_RatioSuffix_OnAllChannel13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  on all channel 4.
        /// </summary>
        public static string MeterPoint_Detail_View_RatioSuffix_OnAllChannel4 {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_RatioSuffix_OnAllChannel4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supply Frequency.
        /// </summary>
        public static string MeterPoint_Detail_View_SupplyFrequency {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_SupplyFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Topology.
        /// </summary>
        public static string MeterPoint_Detail_View_Topology {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_Topology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Level.
        /// </summary>
        public static string MeterPoint_Detail_View_VoltageLevel {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_VoltageLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VT Ratio.
        /// </summary>
        public static string MeterPoint_Detail_View_VTRatio {
            get {
                return ResourceManager.GetString("MeterPoint_Detail_View_VTRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Meter Point.
        /// </summary>
        public static string MeterPoint_Dialog_Add_Title {
            get {
                return ResourceManager.GetString("MeterPoint_Dialog_Add_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Earliest Data:.
        /// </summary>
        public static string MeterPoint_EarliestData {
            get {
                return ResourceManager.GetString("MeterPoint_EarliestData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_Channel {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_Channel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Declared Voltage.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_DeclaredVoltage {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_DeclaredVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_Frequency {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_Frequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I Angle.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_IAngle {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_IAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I RMS.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_IRms {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_IRms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I Unbalance.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_IUnbalance {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_IUnbalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P Fundam.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_PFundam {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_PFundam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Angle.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_PowerAngle {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_PowerAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Factor.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_PowerFactor {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_PowerFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Meter.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_PowerMeter {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_PowerMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q Fundam.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_QFundam {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_QFundam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S Fundam.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_SFundam {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_SFundam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Topology.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_Topology {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_Topology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V Angle.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_VAngle {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_VAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V % Decl.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_VPercentageDeclared {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_VPercentageDeclared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V RMS.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_VRms {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_VRms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V Unbalance.
        /// </summary>
        public static string MeterPoint_FundamentalsGrid_View_VUnbalance {
            get {
                return ResourceManager.GetString("MeterPoint_FundamentalsGrid_View_VUnbalance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        public static string MeterPoint_HarmonicsMask_Apply {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        public static string MeterPoint_HarmonicsMask_Back {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string MeterPoint_HarmonicsMask_Cancel {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonic mask.
        /// </summary>
        public static string MeterPoint_HarmonicsMask_DisplayName {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonic mask for {0}.
        /// </summary>
        public static string MeterPoint_HarmonicsMask_DisplayNameWithItem {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_DisplayNameWithItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonics.
        /// </summary>
        public static string MeterPoint_HarmonicsMask_Harmonics {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_Harmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inter harmonics.
        /// </summary>
        public static string MeterPoint_HarmonicsMask_InterHarmonics {
            get {
                return ResourceManager.GetString("MeterPoint_HarmonicsMask_InterHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invert current channel polarity.
        /// </summary>
        public static string MeterPoint_InvertCurrentPolarity {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invert 
        ///current channel
        ///polarity (L1).
        /// </summary>
        public static string MeterPoint_InvertCurrentPolarity_Channel1 {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity_Channel1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invert 
        ///current channel
        ///polarity (L2)..
        /// </summary>
        public static string MeterPoint_InvertCurrentPolarity_Channel2 {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity_Channel2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invert 
        ///current channel
        ///polarity (L3)..
        /// </summary>
        public static string MeterPoint_InvertCurrentPolarity_Channel3 {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity_Channel3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invert 
        ///current channel
        ///polarity (L4)..
        /// </summary>
        public static string MeterPoint_InvertCurrentPolarity_Channel4 {
            get {
                return ResourceManager.GetString("MeterPoint_InvertCurrentPolarity_Channel4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Latest Data:.
        /// </summary>
        public static string MeterPoint_LatestData {
            get {
                return ResourceManager.GetString("MeterPoint_LatestData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Meter 1.
        /// </summary>
        public static string MeterPoint_PowerPhasorsAndWaves_View_PowerMeter1 {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_PowerMeter1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Meter 2.
        /// </summary>
        public static string MeterPoint_PowerPhasorsAndWaves_View_PowerMeter2 {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_PowerMeter2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Meter 3.
        /// </summary>
        public static string MeterPoint_PowerPhasorsAndWaves_View_PowerMeter3 {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_PowerMeter3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Meter 4.
        /// </summary>
        public static string MeterPoint_PowerPhasorsAndWaves_View_PowerMeter4 {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_PowerMeter4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total Power.
        /// </summary>
        public static string MeterPoint_PowerPhasorsAndWaves_View_TotalPower {
            get {
                return ResourceManager.GetString("MeterPoint_PowerPhasorsAndWaves_View_TotalPower", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continuously Read Blocks.
        /// </summary>
        public static string MeterPoint_SingleRealtime_View_ContinuousReadCurrentBlockButton {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtime_View_ContinuousReadCurrentBlockButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read Current Block.
        /// </summary>
        public static string MeterPoint_SingleRealtime_View_ReadCurrentBlockButton {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtime_View_ReadCurrentBlockButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Meter Point:.
        /// </summary>
        public static string MeterPoint_SingleRealtime_View_SelectMeterPointLabel {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtime_View_SelectMeterPointLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto Scale.
        /// </summary>
        public static string MeterPoint_SingleRealtimeView_AutoScaleButton {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_AutoScaleButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Connected.
        /// </summary>
        public static string MeterPoint_SingleRealtimeView_MeterPointNotConnected {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_MeterPointNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are no meter points attached to the selected instrument..
        /// </summary>
        public static string MeterPoint_SingleRealtimeView_NoConnectedMeterPoints {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_NoConnectedMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This operation could not be completed.
        ///Please make sure the instrument is still connected and try again..
        /// </summary>
        public static string MeterPoint_SingleRealtimeView_ReadBlockError_Message {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_ReadBlockError_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh meter points.
        /// </summary>
        public static string MeterPoint_SingleRealtimeView_RefreshMeterPointsButton {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_RefreshMeterPointsButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter Point Readings.
        /// </summary>
        public static string MeterPoint_SingleRealtimeView_Title {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter Point Readings for &apos;{0}&apos;.
        /// </summary>
        public static string MeterPoint_SingleRealtimeView_TitleWithMeterPoint {
            get {
                return ResourceManager.GetString("MeterPoint_SingleRealtimeView_TitleWithMeterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel 1.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current1Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current1Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel 2.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current2Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current2Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel 3.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current3Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current3Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel 4.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current4Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Current4Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Harmonics.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentHarmonicsChartTitle {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentHarmonicsChartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Phasors.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentPhasors {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentPhasors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Waveform.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveform {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current Waveform Legends.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveformLegend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveformLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I (mA).
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveformYaxis {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentWaveformYaxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonics.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harmonics {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmonics view.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_HarmonicView {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_HarmonicView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I Angles.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IAngles {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IAngles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I % Fund.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IPercentageFund {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IPercentageFund", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I RMS.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IRms {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IRms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to P.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_P {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power Angle.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_PowerAngle {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_PowerAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Q.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_Q {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_Q", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to S.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_S {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_S", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V Angles.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VAngles {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VAngles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V % Decl.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageDeclared {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageDeclared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V % Fund.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageFund {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageFund", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V RMS.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VRms {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VRms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inter Harmonics.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_InterHarmonics {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_InterHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phasors &amp; Waves.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_View1 {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_View1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power View.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_View2 {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_View2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel 1.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage1Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage1Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel 2.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage2Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage2Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel 3.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage3Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage3Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Channel 4.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage4Legend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Voltage4Legend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage &amp; Current Phasors.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentPhasors {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentPhasors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage &amp; Current Waveforms.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveform {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage &amp; Current Waveforms Legends.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveformLegend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveformLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveformXaxis {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageAndCurrentWaveformXaxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Harmonics.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageHarmonicsChartTitle {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageHarmonicsChartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Phasors.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltagePhasors {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltagePhasors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Waveform.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveform {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Legends.
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveformLegend {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveformLegend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to V (V).
        /// </summary>
        public static string MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveformYaxis {
            get {
                return ResourceManager.GetString("MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageWaveformYaxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter points are currently attaching to instrument..
        /// </summary>
        public static string MeterPointAttaching {
            get {
                return ResourceManager.GetString("MeterPointAttaching", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string MeterPointConfig_Cancel {
            get {
                return ResourceManager.GetString("MeterPointConfig_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Meter Point Config Template.
        /// </summary>
        public static string MeterPointConfig_SaveTemplate {
            get {
                return ResourceManager.GetString("MeterPointConfig_SaveTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select which template you would like to add to this instrument&apos;s active configuration..
        /// </summary>
        public static string MeterPointConfig_SelectTemplate {
            get {
                return ResourceManager.GetString("MeterPointConfig_SelectTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter point configuration.
        /// </summary>
        public static string MeterPointConfigView_Title {
            get {
                return ResourceManager.GetString("MeterPointConfigView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have selected one or more meter points to have their data deleted from this instrument. This action can not be undone. Do you wish to continue?.
        /// </summary>
        public static string MeterPointDeleteData_DeletDataConfirmationMessage {
            get {
                return ResourceManager.GetString("MeterPointDeleteData_DeletDataConfirmationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Data.
        /// </summary>
        public static string MeterPointDeleteData_DeletDataConfirmationTitle {
            get {
                return ResourceManager.GetString("MeterPointDeleteData_DeletDataConfirmationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Meter points are currently detaching from instrument..
        /// </summary>
        public static string MeterPointDetaching {
            get {
                return ResourceManager.GetString("MeterPointDetaching", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No connected meter points..
        /// </summary>
        public static string MeterPointDetail_NoActiveConfigFound {
            get {
                return ResourceManager.GetString("MeterPointDetail_NoActiveConfigFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This action will remove all existing meter point data of the existing meter points. Proceed?.
        /// </summary>
        public static string MeterPointMerge_Confirm_Message {
            get {
                return ResourceManager.GetString("MeterPointMerge_Confirm_Message", resourceCulture);
            }
        }
    }
}
