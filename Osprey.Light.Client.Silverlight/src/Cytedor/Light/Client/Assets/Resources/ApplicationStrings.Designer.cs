namespace Osprey.Light.Client.Assets.Resources {
    using System;
    
    
    /// <summary>
    ///   een sterk getypte resourceklasse voor het zoeken van gelokaliseerde tekenreeksen enz.
    /// </summary>
    // Deze klasse is automatisch gegenereerd door de klasse StronglyTypedResourceBuilder
    // van klasse het hulpprogramma, via een tool zoals ResGen of Visual Studio.
    // Als u een lid wilt toevoegen of verwijderen, brengt u een wijziging aan in het ResX
    // bestand en voert u het uit ResGen opnieuw (met de optie /str) of u bouwt
    // Uw VS-project opnieuw.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class ApplicationStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ApplicationStrings() {
        }
        /// <summary>
        ///   de in deze klasse gebruikte, in cache opgeslagen ResourceManager-instantie retourneren.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Osprey.Light.Client.Assets.Resources.ApplicationStrings", typeof(ApplicationStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   met deze eigenschap wordt de huidige thread CurrentUICulture-eigenschap
        ///   overschreven voor alle resourcezoekopdrachten naar deze sterk getypte resourceklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Over {0}.
        /// </summary>
        public static string About_Title {
            get {
                return ResourceManager.GetString("About_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Accept.
        /// </summary>
        public static string AcceptButton {
            get {
                return ResourceManager.GetString("AcceptButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op DeclaredVoltage.
        /// </summary>
        public static string Add_MeterPoint_DeclaredVoltage {
            get {
                return ResourceManager.GetString("Add_MeterPoint_DeclaredVoltage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Harmonics.
        /// </summary>
        public static string Add_MeterPoint_Harmonics {
            get {
                return ResourceManager.GetString("Add_MeterPoint_Harmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op InstalledInstrument.
        /// </summary>
        public static string Add_MeterPoint_InstalledInstrument {
            get {
                return ResourceManager.GetString("Add_MeterPoint_InstalledInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Interharmonics.
        /// </summary>
        public static string Add_MeterPoint_Interharmonics {
            get {
                return ResourceManager.GetString("Add_MeterPoint_Interharmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Meter Index.
        /// </summary>
        public static string Add_MeterPoint_MeterIndex {
            get {
                return ResourceManager.GetString("Add_MeterPoint_MeterIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Name.
        /// </summary>
        public static string Add_MeterPoint_Name {
            get {
                return ResourceManager.GetString("Add_MeterPoint_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Select Harmonics.
        /// </summary>
        public static string Add_MeterPoint_SelectHarmonics {
            get {
                return ResourceManager.GetString("Add_MeterPoint_SelectHarmonics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op SupplyFrequency.
        /// </summary>
        public static string Add_MeterPoint_SupplyFrequency {
            get {
                return ResourceManager.GetString("Add_MeterPoint_SupplyFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Topology.
        /// </summary>
        public static string Add_MeterPoint_Topology {
            get {
                return ResourceManager.GetString("Add_MeterPoint_Topology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op VoltageLevel.
        /// </summary>
        public static string Add_MeterPoint_VoltageLevel {
            get {
                return ResourceManager.GetString("Add_MeterPoint_VoltageLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op VTRatio.
        /// </summary>
        public static string Add_MeterPoint_VTRatio {
            get {
                return ResourceManager.GetString("Add_MeterPoint_VTRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Toevoegen.
        /// </summary>
        public static string AddButton {
            get {
                return ResourceManager.GetString("AddButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Enter a Description.
        /// </summary>
        public static string AddMeterPointEnterDescription {
            get {
                return ResourceManager.GetString("AddMeterPointEnterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Enter a Name.
        /// </summary>
        public static string AddMeterPointEnterName {
            get {
                return ResourceManager.GetString("AddMeterPointEnterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Connect.
        /// </summary>
        public static string AddressableControlView_Connect {
            get {
                return ResourceManager.GetString("AddressableControlView_Connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Connect to All.
        /// </summary>
        public static string AddressableControlView_ConnectAll {
            get {
                return ResourceManager.GetString("AddressableControlView_ConnectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Connect to All, Automatically detect meter.
        /// </summary>
        public static string AddressableControlView_ConnectAll_Auto {
            get {
                return ResourceManager.GetString("AddressableControlView_ConnectAll_Auto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Connect failure detected.&lt;br/&gt;Immediate investigation into the nature of error required!.
        /// </summary>
        public static string AddressableControlView_ConnectFailure_Error_Message {
            get {
                return ResourceManager.GetString("AddressableControlView_ConnectFailure_Error_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Disconnect.
        /// </summary>
        public static string AddressableControlView_Disconnect {
            get {
                return ResourceManager.GetString("AddressableControlView_Disconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Scan Network.
        /// </summary>
        public static string AddressableControlView_Discover {
            get {
                return ResourceManager.GetString("AddressableControlView_Discover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Reverse Connect.
        /// </summary>
        public static string AddressableControlView_ReverseConnect {
            get {
                return ResourceManager.GetString("AddressableControlView_ReverseConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Reverse Connect, Forced.
        /// </summary>
        public static string AddressableControlView_ReverseConnect_Force {
            get {
                return ResourceManager.GetString("AddressableControlView_ReverseConnect_Force", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Network.
        /// </summary>
        public static string AddressableSelectorView_Title {
            get {
                return ResourceManager.GetString("AddressableSelectorView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Apply.
        /// </summary>
        public static string AddressBook_Apply {
            get {
                return ResourceManager.GetString("AddressBook_Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Auto connect to current meter point.
        /// </summary>
        public static string AddressBook_AutoConnect_CheckBox_Content {
            get {
                return ResourceManager.GetString("AddressBook_AutoConnect_CheckBox_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Instruments.
        /// </summary>
        public static string AddressBook_Banner {
            get {
                return ResourceManager.GetString("AddressBook_Banner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Connect.
        /// </summary>
        public static string AddressBook_Connect {
            get {
                return ResourceManager.GetString("AddressBook_Connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op The instrument is already connected.&lt;br/&gt;&lt;br/&gt;Do you want to disconnect the instrument?.
        /// </summary>
        public static string AddressBook_Connect_DisconnectExisting {
            get {
                return ResourceManager.GetString("AddressBook_Connect_DisconnectExisting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Description.
        /// </summary>
        public static string AddressBook_Description {
            get {
                return ResourceManager.GetString("AddressBook_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Details.
        /// </summary>
        public static string AddressBook_Details {
            get {
                return ResourceManager.GetString("AddressBook_Details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op The meter time cannot be synchronized to your PC&apos;s time because the instrument is in procured mode and the override valid time setting is disabled. Please set the instrument to uprocured mode and try again.&lt;br/&gt;&lt;br/&gt;.
        /// </summary>
        public static string AddressBook_ErrorSyncingTime {
            get {
                return ResourceManager.GetString("AddressBook_ErrorSyncingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op IP Address.
        /// </summary>
        public static string AddressBook_IP {
            get {
                return ResourceManager.GetString("AddressBook_IP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Name.
        /// </summary>
        public static string AddressBook_Name {
            get {
                return ResourceManager.GetString("AddressBook_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Override valid time to allow downloading time-valid voltage dip/swell data before it&apos;s procured.
        /// </summary>
        public static string AddressBook_OverrideValidTime {
            get {
                return ResourceManager.GetString("AddressBook_OverrideValidTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Ignore Changes.
        /// </summary>
        public static string AddressBook_Revert {
            get {
                return ResourceManager.GetString("AddressBook_Revert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Show.
        /// </summary>
        public static string AddressBook_Show {
            get {
                return ResourceManager.GetString("AddressBook_Show", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Show Meter Points.
        /// </summary>
        public static string AddressBook_ShowMeterPoints {
            get {
                return ResourceManager.GetString("AddressBook_ShowMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Show Meters.
        /// </summary>
        public static string AddressBook_ShowMeters {
            get {
                return ResourceManager.GetString("AddressBook_ShowMeters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Sync Meter Time To PC.
        /// </summary>
        public static string AddressBook_SyncMeterTimeToPC {
            get {
                return ResourceManager.GetString("AddressBook_SyncMeterTimeToPC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Synchronize the instrument&apos;s time to your PC&apos;s time (recommended if the meter is in procured mode).
        /// </summary>
        public static string AddressBook_SyncMeterTimeToPC_Tooltip {
            get {
                return ResourceManager.GetString("AddressBook_SyncMeterTimeToPC_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Change Highwater Marks.
        /// </summary>
        public static string AddressBook_UpdateHighwaterMarks {
            get {
                return ResourceManager.GetString("AddressBook_UpdateHighwaterMarks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op The highwater marks govern what time-valid data is downloaded from instruments.
        ///Use this method to reset the downloader so that data can be re-downloaded..
        /// </summary>
        public static string AddressBook_UpdateHighwaterMarks_Tooltip {
            get {
                return ResourceManager.GetString("AddressBook_UpdateHighwaterMarks_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op All.
        /// </summary>
        public static string AllButton {
            get {
                return ResourceManager.GetString("AllButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Development data already exists. Are you sure you want to reload?.
        /// </summary>
        public static string AllReadyExists {
            get {
                return ResourceManager.GetString("AllReadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Alternative Single Phase Dip Swell Monitor.
        /// </summary>
        public static string AlternativeSinglePhaseDipSwellMonitor {
            get {
                return ResourceManager.GetString("AlternativeSinglePhaseDipSwellMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Alternative Single Phase DipSwell Monitor (MOV).
        /// </summary>
        public static string AlternativeSinglePhaseDipSwellMonitorMov {
            get {
                return ResourceManager.GetString("AlternativeSinglePhaseDipSwellMonitorMov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Alternative Three Phase Dip Swell Monitor.
        /// </summary>
        public static string AlternativeThreePhaseDipSwellMonitor {
            get {
                return ResourceManager.GetString("AlternativeThreePhaseDipSwellMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Alternative Three Phase Dip/Swell Monitor (MOV).
        /// </summary>
        public static string AlternativeThreePhaseDipSwellMonitorMov {
            get {
                return ResourceManager.GetString("AlternativeThreePhaseDipSwellMonitorMov", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op A.
        /// </summary>
        public static string Amp {
            get {
                return ResourceManager.GetString("Amp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op A.
        /// </summary>
        public static string Ampere {
            get {
                return ResourceManager.GetString("Ampere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op &amp;.
        /// </summary>
        public static string and {
            get {
                return ResourceManager.GetString("and", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Osprey.
        /// </summary>
        public static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Apply.
        /// </summary>
        public static string ApplyButton {
            get {
                return ResourceManager.GetString("ApplyButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Applying changes..
        /// </summary>
        public static string ApplyingChanges {
            get {
                return ResourceManager.GetString("ApplyingChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Unable to process block wave.&lt;br/&gt;Please contact the product vendor..
        /// </summary>
        public static string BlockDataStore_ProcessBlockWavesError {
            get {
                return ResourceManager.GetString("BlockDataStore_ProcessBlockWavesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Browse....
        /// </summary>
        public static string BrowseButton {
            get {
                return ResourceManager.GetString("BrowseButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Cancel.
        /// </summary>
        public static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Cancel All.
        /// </summary>
        public static string CancelDownloadAllButton {
            get {
                return ResourceManager.GetString("CancelDownloadAllButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Cancel.
        /// </summary>
        public static string CancelDownloadButton {
            get {
                return ResourceManager.GetString("CancelDownloadButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Cannot plot a variable other than in blue colour on a Three-Phase graph..
        /// </summary>
        public static string CannotPlotOnSameChart {
            get {
                return ResourceManager.GetString("CannotPlotOnSameChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Cancel.
        /// </summary>
        public static string ChangeHighwaterMarksView_CancelButton {
            get {
                return ResourceManager.GetString("ChangeHighwaterMarksView_CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Instrument.
        /// </summary>
        public static string ChangeHighwaterMarksView_Instrument {
            get {
                return ResourceManager.GetString("ChangeHighwaterMarksView_Instrument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Timestamp.
        /// </summary>
        public static string ChangeHighwaterMarksView_Timestamp {
            get {
                return ResourceManager.GetString("ChangeHighwaterMarksView_Timestamp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Change Highwater Marks.
        /// </summary>
        public static string ChangeHighwaterMarksView_Title {
            get {
                return ResourceManager.GetString("ChangeHighwaterMarksView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Update.
        /// </summary>
        public static string ChangeHighwaterMarksView_UpdateButton {
            get {
                return ResourceManager.GetString("ChangeHighwaterMarksView_UpdateButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Changes applied successfully!.
        /// </summary>
        public static string ChangesApplied {
            get {
                return ResourceManager.GetString("ChangesApplied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op The chart already contains this variable..
        /// </summary>
        public static string ChartContainsParameter {
            get {
                return ResourceManager.GetString("ChartContainsParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Create a new chart with a graph for this variable..
        /// </summary>
        public static string ChartMaxNumParameters {
            get {
                return ResourceManager.GetString("ChartMaxNumParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Include in Report.
        /// </summary>
        public static string CheckIsEnabled {
            get {
                return ResourceManager.GetString("CheckIsEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Clear.
        /// </summary>
        public static string ClearButton {
            get {
                return ResourceManager.GetString("ClearButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op You are currently offline because the Osprey.Light server is currently unavailable..
        /// </summary>
        public static string ClientOffline {
            get {
                return ResourceManager.GetString("ClientOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Close.
        /// </summary>
        public static string CloseButton {
            get {
                return ResourceManager.GetString("CloseButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Commit.
        /// </summary>
        public static string CommitButton {
            get {
                return ResourceManager.GetString("CommitButton", resourceCulture);
            }
        }
        
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op CT ratio.
        /// </summary>
        public static string ConfigCalculateRatioCurrentTransducer {
            get {
                return ResourceManager.GetString("ConfigCalculateRatioCurrentTransducer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Primary CT ratio.
        /// </summary>
        public static string ConfigCalculateRatioPrimaryCT {
            get {
                return ResourceManager.GetString("ConfigCalculateRatioPrimaryCT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Calculate Ratio.
        /// </summary>
        public static string ConfigCalculateRatioTitle {
            get {
                return ResourceManager.GetString("ConfigCalculateRatioTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Helper for the calculation of the CT ratio..
        /// </summary>
        public static string ConfigCalculateRatioTooltip {
            get {
                return ResourceManager.GetString("ConfigCalculateRatioTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op E.g. Ratio = {0:0.0} -&gt; 1A.
        /// </summary>
        public static string ConfigCalculateRatioToOne {
            get {
                return ResourceManager.GetString("ConfigCalculateRatioToOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Configure the variables that will be included in the Voltage Quality Summary Report and their expected ranges..
        /// </summary>
        public static string ConfigFilterTrendsTooltip {
            get {
                return ResourceManager.GetString("ConfigFilterTrendsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Initialize the instrument from a template..
        /// </summary>
        public static string ConfigInitTemplateMessage {
            get {
                return ResourceManager.GetString("ConfigInitTemplateMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Loading available templates....
        /// </summary>
        public static string ConfigLoadingAvailableTemplates {
            get {
                return ResourceManager.GetString("ConfigLoadingAvailableTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Template description.
        /// </summary>
        public static string ConfigLoadTemplateDescription {
            get {
                return ResourceManager.GetString("ConfigLoadTemplateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Select the template to load..
        /// </summary>
        public static string ConfigLoadTemplateMessage {
            get {
                return ResourceManager.GetString("ConfigLoadTemplateMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Template name.
        /// </summary>
        public static string ConfigLoadTemplateName {
            get {
                return ResourceManager.GetString("ConfigLoadTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Configuration type.
        /// </summary>
        public static string ConfigLoadTemplateTypeName {
            get {
                return ResourceManager.GetString("ConfigLoadTemplateTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Enter a template description..
        /// </summary>
        public static string ConfigSaveTemplate_Desc {
            get {
                return ResourceManager.GetString("ConfigSaveTemplate_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op There is already a configuration with this name..
        /// </summary>
        public static string ConfigSaveTemplate_DuplicateName {
            get {
                return ResourceManager.GetString("ConfigSaveTemplate_DuplicateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Enter a template name..
        /// </summary>
        public static string ConfigSaveTemplate_Name {
            get {
                return ResourceManager.GetString("ConfigSaveTemplate_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Template saved successfully..
        /// </summary>
        public static string ConfigSaveTemplate_Success {
            get {
                return ResourceManager.GetString("ConfigSaveTemplate_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Save Template.
        /// </summary>
        public static string ConfigSaveTemplate_Title {
            get {
                return ResourceManager.GetString("ConfigSaveTemplate_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Choose Template.
        /// </summary>
        public static string ConfigSelectFromTemplate_Title {
            get {
                return ResourceManager.GetString("ConfigSelectFromTemplate_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Trend Filter.
        /// </summary>
        public static string ConfigTrendFilter_Title {
            get {
                return ResourceManager.GetString("ConfigTrendFilter_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op A meter point with the given name already exists for this instrument..
        /// </summary>
        public static string Configuration_CreateMeterPoint_Exists_Message {
            get {
                return ResourceManager.GetString("Configuration_CreateMeterPoint_Exists_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op The meter point has been created..
        /// </summary>
        public static string Configuration_CreateMeterPoint_Success_Message {
            get {
                return ResourceManager.GetString("Configuration_CreateMeterPoint_Success_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op A declared voltage must be entered..
        /// </summary>
        public static string ConfigurationMeterPoint_DeclaredVoltage_Required {
            get {
                return ResourceManager.GetString("ConfigurationMeterPoint_DeclaredVoltage_Required", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op (Sub-sample rate: {0} secs).
        /// </summary>
        public static string ConfigurationWorkspaceView_BlockIntervalTrendCommentFormat {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_BlockIntervalTrendCommentFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} @ {1}.
        /// </summary>
        public static string ConfigurationWorkspaceView_DisplayNameFormat {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_DisplayNameFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Meter Point.
        /// </summary>
        public static string ConfigurationWorkspaceView_MeterPoint {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_MeterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Monitors.
        /// </summary>
        public static string ConfigurationWorkspaceView_Monitors {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_Monitors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op NULL.
        /// </summary>
        public static string ConfigurationWorkspaceView_NullMeterPoint {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_NullMeterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Other.
        /// </summary>
        public static string ConfigurationWorkspaceView_Other {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_Other", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op _{0}.
        /// </summary>
        public static string ConfigurationWorkspaceView_SubSampleRateDescriptionFormat {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_SubSampleRateDescriptionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Template.
        /// </summary>
        public static string ConfigurationWorkspaceView_Template {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Trends.
        /// </summary>
        public static string ConfigurationWorkspaceView_Trends {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_Trends", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Reset to defaults.
        /// </summary>
        public static string ConfigurationWorkspaceView_Trends_ClearFilter_Header {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_Trends_ClearFilter_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Edit trend filter.
        /// </summary>
        public static string ConfigurationWorkspaceView_Trends_EditFilter_Header {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceView_Trends_EditFilter_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Configuration.
        /// </summary>
        public static string ConfigurationWorkspaceViewModel_Alert {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceViewModel_Alert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Configuration.
        /// </summary>
        public static string ConfigurationWorkspaceViewModel_Confirm {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceViewModel_Confirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Configuration.
        /// </summary>
        public static string ConfigurationWorkspaceViewModel_Message {
            get {
                return ResourceManager.GetString("ConfigurationWorkspaceViewModel_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Confirm.
        /// </summary>
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string Copyright {
            get {
                return ResourceManager.GetString("Copyright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Cancel.
        /// </summary>
        public static string CreateMeterPointView_CancelButton {
            get {
                return ResourceManager.GetString("CreateMeterPointView_CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Create.
        /// </summary>
        public static string CreateMeterPointView_CreateButton {
            get {
                return ResourceManager.GetString("CreateMeterPointView_CreateButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Name.
        /// </summary>
        public static string CreateMeterPointView_DisplayName {
            get {
                return ResourceManager.GetString("CreateMeterPointView_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Create New Chart.
        /// </summary>
        public static string CreateNewChart {
            get {
                return ResourceManager.GetString("CreateNewChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Rated current for CT Ch1 - 3.
        /// </summary>
        public static string CT1 {
            get {
                return ResourceManager.GetString("CT1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Rated current for CT Ch1 - 3.
        /// </summary>
        public static string CT2 {
            get {
                return ResourceManager.GetString("CT2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op CT ratio.
        /// </summary>
        public static string CTCalc {
            get {
                return ResourceManager.GetString("CTCalc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Rated current for CT Ch4.
        /// </summary>
        public static string CTCalcCh4 {
            get {
                return ResourceManager.GetString("CTCalcCh4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Current Channel 1.
        /// </summary>
        public static string CurrentChannel_I1 {
            get {
                return ResourceManager.GetString("CurrentChannel_I1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Current Channel 2.
        /// </summary>
        public static string CurrentChannel_I2 {
            get {
                return ResourceManager.GetString("CurrentChannel_I2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Current Channel 3.
        /// </summary>
        public static string CurrentChannel_I3 {
            get {
                return ResourceManager.GetString("CurrentChannel_I3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Current Channel 4.
        /// </summary>
        public static string CurrentChannel_I4 {
            get {
                return ResourceManager.GetString("CurrentChannel_I4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op None.
        /// </summary>
        public static string CurrentChannel_None {
            get {
                return ResourceManager.GetString("CurrentChannel_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Ch 1-3.
        /// </summary>
        public static string CurrentChannelsSetupView_Ch13 {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_Ch13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Ch 4.
        /// </summary>
        public static string CurrentChannelsSetupView_Ch4 {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_Ch4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Copy.
        /// </summary>
        public static string CurrentChannelsSetupView_Copy {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Enabled.
        /// </summary>
        public static string CurrentChannelsSetupView_Enabled {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_Enabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Rated current for CT Ch1 - 3.
        /// </summary>
        public static string CurrentChannelsSetupView_RatedCh13 {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_RatedCh13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Rated current for CT Ch4.
        /// </summary>
        public static string CurrentChannelsSetupView_RatedCh4 {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_RatedCh4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Rated.
        /// </summary>
        public static string CurrentChannelsSetupView_RatedCurrent {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_RatedCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Ratio.
        /// </summary>
        public static string CurrentChannelsSetupView_Ratio {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_Ratio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Ratio.
        /// </summary>
        public static string CurrentChannelsSetupView_RatioSuffix {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_RatioSuffix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Sensor.
        /// </summary>
        public static string CurrentChannelsSetupView_Sensor {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_Sensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Sensor Type.
        /// </summary>
        public static string CurrentChannelsSetupView_SensorType {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_SensorType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Current Channels.
        /// </summary>
        public static string CurrentChannelsSetupView_Title {
            get {
                return ResourceManager.GetString("CurrentChannelsSetupView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Current Inrush Monitor.
        /// </summary>
        public static string CurrentInrushMonitor {
            get {
                return ResourceManager.GetString("CurrentInrushMonitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Current sensor type for this channel..
        /// </summary>
        public static string CurrentSensorTooltip {
            get {
                return ResourceManager.GetString("CurrentSensorTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Current transducer type for this channel..
        /// </summary>
        public static string CurrentTransducerTooltip {
            get {
                return ResourceManager.GetString("CurrentTransducerTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value is empty or not in correct format..
        /// </summary>
        public static string DataErrorInfo_ErrorValueIsEmpty {
            get {
                return ResourceManager.GetString("DataErrorInfo_ErrorValueIsEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value is exclusive in [{1},{2}] range..
        /// </summary>
        public static string DataErrorInfo_ErrorValueIsExclusiveInRange {
            get {
                return ResourceManager.GetString("DataErrorInfo_ErrorValueIsExclusiveInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value is exclusive shorter than {1}..
        /// </summary>
        public static string DataErrorInfo_ErrorValueIsExclusiveShorterThan {
            get {
                return ResourceManager.GetString("DataErrorInfo_ErrorValueIsExclusiveShorterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value should be grater than {1}..
        /// </summary>
        public static string DataErrorInfo_ErrorValueIsGreaterThan {
            get {
                return ResourceManager.GetString("DataErrorInfo_ErrorValueIsGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value should be grater or equal than {1}..
        /// </summary>
        public static string DataErrorInfo_ErrorValueIsGreaterThanOrEqual {
            get {
                return ResourceManager.GetString("DataErrorInfo_ErrorValueIsGreaterThanOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value is inclusive in [{1},{2}] range..
        /// </summary>
        public static string DataErrorInfo_ErrorValueIsInclusiveInRange {
            get {
                return ResourceManager.GetString("DataErrorInfo_ErrorValueIsInclusiveInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value is required..
        /// </summary>
        public static string DataErrorinfo_ErrorValueIsRequired {
            get {
                return ResourceManager.GetString("DataErrorinfo_ErrorValueIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value should be smaller than {1}..
        /// </summary>
        public static string DataErrorInfo_ErrorValueIsSmallerThan {
            get {
                return ResourceManager.GetString("DataErrorInfo_ErrorValueIsSmallerThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op {0} value should be smaller or equal than {1}..
        /// </summary>
        public static string DataErrorInfo_ErrorValueIsSmallerThanOrEqual {
            get {
                return ResourceManager.GetString("DataErrorInfo_ErrorValueIsSmallerThanOrEqual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op &gt;.
        /// </summary>
        public static string DateGreater {
            get {
                return ResourceManager.GetString("DateGreater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op &lt;.
        /// </summary>
        public static string DateLess {
            get {
                return ResourceManager.GetString("DateLess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Retrieving current settings, please wait....
        /// </summary>
        public static string DBMaintenance_RetrieveCurrentSettings {
            get {
                return ResourceManager.GetString("DBMaintenance_RetrieveCurrentSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Checking Period:.
        /// </summary>
        public static string DBMaintenanceTab_CheckingPeriod {
            get {
                return ResourceManager.GetString("DBMaintenanceTab_CheckingPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Only delete meter points attached to the meter. (Will not clear up orphaned data).
        /// </summary>
        public static string DBMaintenanceTab_DeleteFromCurrentMeterpointsOnly {
            get {
                return ResourceManager.GetString("DBMaintenanceTab_DeleteFromCurrentMeterpointsOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Maximum Database Usage (GB):.
        /// </summary>
        public static string DBMaintenanceTab_MaxUsage {
            get {
                return ResourceManager.GetString("DBMaintenanceTab_MaxUsage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Minimum Hard Drive Space Free (GB):.
        /// </summary>
        public static string DBMaintenanceTab_MinFree {
            get {
                return ResourceManager.GetString("DBMaintenanceTab_MinFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Manage.
        /// </summary>
        public static string DbMaintenanceTabHeader {
            get {
                return ResourceManager.GetString("DbMaintenanceTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Delete after download.
        /// </summary>
        public static string DeleteAfterDownloadCheckBox {
            get {
                return ResourceManager.GetString("DeleteAfterDownloadCheckBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Delete.
        /// </summary>
        public static string DeleteButton {
            get {
                return ResourceManager.GetString("DeleteButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Segment {0}.
        /// </summary>
        public static string DeleteCriteria_SegmentDescriptionFormat {
            get {
                return ResourceManager.GetString("DeleteCriteria_SegmentDescriptionFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Are you really sure you wish to delete the selected data for all instruments?.
        /// </summary>
        public static string DeleteData_DeleteAlertAllInstrumentData {
            get {
                return ResourceManager.GetString("DeleteData_DeleteAlertAllInstrumentData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Are you really sure you wish to delete the selected data for all meter points?.
        /// </summary>
        public static string DeleteData_DeleteAlertDataForAllMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_DeleteAlertDataForAllMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Are you really sure you wish to delete the selected data for that date range for all meter points?.
        /// </summary>
        public static string DeleteData_DeleteAlertDataForAllMeterPointsForRange {
            get {
                return ResourceManager.GetString("DeleteData_DeleteAlertDataForAllMeterPointsForRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Are you really sure you wish to delete the selected data for that date range?.
        /// </summary>
        public static string DeleteData_DeleteAlertDateRange {
            get {
                return ResourceManager.GetString("DeleteData_DeleteAlertDateRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Are you really sure you wish to delete this meter point (and all its associated measurement data)?.
        /// </summary>
        public static string DeleteData_DeleteAlertMeterPoint {
            get {
                return ResourceManager.GetString("DeleteData_DeleteAlertMeterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Are you really sure you wish to delete all instrument data for this meter point?.
        /// </summary>
        public static string DeleteData_DeleteAlertMeterPointData {
            get {
                return ResourceManager.GetString("DeleteData_DeleteAlertMeterPointData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Are you really sure you wish to delete this monitoring session (and all its associated measurement data)?.
        /// </summary>
        public static string DeleteData_DeleteAlertSegment {
            get {
                return ResourceManager.GetString("DeleteData_DeleteAlertSegment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Are you really sure you wish to delete the selected meter points (and all their associated measurement data)?.
        /// </summary>
        public static string DeleteData_DeleteAlertSelectedMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_DeleteAlertSelectedMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op THIS ACTION IS IRREVERSIBLE.
        ///Please ensure that you have required data files stored safely backed-up on a separate medium (HDD/CD/USB) before confirming.&lt;br&gt;&lt;br&gt;Do you definitely wish to delete this data?.
        /// </summary>
        public static string DeleteData_DeleteConfirmAllInstrumentData {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmAllInstrumentData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op THIS ACTION IS IRREVERSIBLE.
        ///Please ensure that you have required data files stored safely backed-up on a separate medium (HDD/CD/USB) before confirming.&lt;br&gt;&lt;br&gt;Do you definitely wish to delete this data?.
        /// </summary>
        public static string DeleteData_DeleteConfirmDataForAllMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmDataForAllMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op THIS ACTION IS IRREVERSIBLE.
        ///Please ensure that you have required data files stored safely backed-up on a separate medium (HDD/CD/USB) before confirming.&lt;br&gt;&lt;br&gt;Do you definitely wish to delete this data?.
        /// </summary>
        public static string DeleteData_DeleteConfirmDataForAllMeterPointsForRange {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmDataForAllMeterPointsForRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op THIS ACTION IS IRREVERSIBLE.
        ///Please ensure that you have required data files stored safely backed-up on a separate medium (HDD/CD/USB) before confirming.&lt;br&gt;&lt;br&gt;Do you definitely wish to delete this data?.
        /// </summary>
        public static string DeleteData_DeleteConfirmDateRange {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmDateRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op THIS ACTION IS IRREVERSIBLE.
        ///Please ensure that you have required data files stored safely backed-up on a separate medium (HDD/CD/USB) before confirming.&lt;br&gt;&lt;br&gt;Do you definitely wish to delete this data?.
        /// </summary>
        public static string DeleteData_DeleteConfirmMeterPoint {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmMeterPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op THIS ACTION IS IRREVERSIBLE.
        ///Please ensure that you have required data files stored safely backed-up on a separate medium (HDD/CD/USB) before confirming.&lt;br&gt;&lt;br&gt;Do you definitely wish to delete this data?.
        /// </summary>
        public static string DeleteData_DeleteConfirmMeterPointData {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmMeterPointData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op THIS ACTION IS IRREVERSIBLE.
        ///Please ensure that you have required data files stored safely backed-up on a separate medium (HDD/CD/USB) before confirming.&lt;br&gt;&lt;br&gt;Do you definitely wish to delete this data?.
        /// </summary>
        public static string DeleteData_DeleteConfirmSegment {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmSegment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op THIS ACTION IS IRREVERSIBLE.
        ///Please ensure that you have required data files stored safely backed-up on a separate medium (HDD/CD/USB) before confirming.&lt;br&gt;&lt;br&gt;Do you definitely wish to delete this data?.
        /// </summary>
        public static string DeleteData_DeleteConfirmSelectedMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_DeleteConfirmSelectedMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Deleting data....
        /// </summary>
        public static string DeleteData_DeletingData {
            get {
                return ResourceManager.GetString("DeleteData_DeletingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Loading meter points....
        /// </summary>
        public static string DeleteData_LoadingMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_LoadingMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Apply Filter.
        /// </summary>
        public static string DeleteData_LoadMeterPoints {
            get {
                return ResourceManager.GetString("DeleteData_LoadMeterPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Meter: {0}, Batch #: {1}.
        /// </summary>
        public static string DeleteData_Meter {
            get {
                return ResourceManager.GetString("DeleteData_Meter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Meter Options.
        /// </summary>
        public static string DeleteData_MeterOptions {
            get {
                return ResourceManager.GetString("DeleteData_MeterOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Meter Point Name.
        /// </summary>
        public static string DeleteData_MeterPointName {
            get {
                return ResourceManager.GetString("DeleteData_MeterPointName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Meter Instrument Serial Number.
        /// </summary>
        public static string DeleteData_MeterSerialNumber {
            get {
                return ResourceManager.GetString("DeleteData_MeterSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op No device meter points found!.
        /// </summary>
        public static string DeleteData_NoDeviceMeterPointsFound {
            get {
                return ResourceManager.GetString("DeleteData_NoDeviceMeterPointsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   zoekt een gelokaliseerde tekenreeks op die lijkt op Osprey Meter #{0}.
        /// </summary>
        public static string DeleteData_Osprey {
            get {
                return ResourceManager.GetString("DeleteData_Osprey", resourceCulture);
            }
        }
    }
}
