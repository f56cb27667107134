/*
 * Supplies localized interface text as static string properties. Each property asks
 * ResourceManager.GetString for one named entry, passing the culture held in resourceCulture.
 * Nothing is cached here, so every read performs a new lookup. Whatever resourceCulture holds at
 * the moment of that read decides which language comes back. The properties share only those two
 * members and need no call order between them. The entries are grouped by a prefix naming the
 * screen or area that shows them, and are listed in key order compared without regard to case.
 */
namespace Osprey.Light.Client.Assets.Resources {
    public partial class ApplicationStrings {

        /// <summary>
        /// The string literal, not the property name, is what GetString matches against the
        /// resource entries. Renaming this property leaves the lookup unchanged, but editing the
        /// literal without renaming the entry makes the lookup miss it.
        /// </summary>
        public static string MeterUpdateFirmwareView_SerialNumber_Label_Content {
            get {
                // If resourceCulture is null, a standard ResourceManager uses the current UI
                // culture. If the key is missing for the requested culture, it falls back through
                // parent cultures to the neutral resources. If the key is absent everywhere, the
                // result is null rather than an exception, so callers may receive null.
                return ResourceManager.GetString("MeterUpdateFirmwareView_SerialNumber_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        /// The busy text and the success text at the next property are separate entries. A missing
        /// translation for one does not affect the other.
        /// </summary>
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
        
        /// <summary>
        /// "Update_" sorts before "UpdatePackages" because the comparison ignores case: '_' is 0x5F
        /// and 'p' is 0x70. A case-sensitive order would put "UpdateP" first, since 'P' is 0x50.
        /// </summary>
        public static string MeterUpdateFirmwareView_UpdatePackages_Label_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_UpdatePackages_Label_Content", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the entry's text is returned. Nothing here reads, checks or keeps a password value.
        /// </summary>
        public static string MeterUpdateFirmwareView_UpdatePackages_Password_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_UpdatePackages_Password_Content", resourceCulture);
            }
        }
        
        /// <summary>
        /// The button content and the tooltip at the next property are looked up independently, so
        /// a view may show one without the other.
        /// </summary>
        public static string MeterUpdateFirmwareView_Upgrade_RadButton_Content {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Upgrade_RadButton_Content", resourceCulture);
            }
        }
        
        /// <summary>
        /// "Upgrade" follows "UpdatePackages" because 'g' sorts after 'd' at the fourth letter of
        /// the suffix.
        /// </summary>
        public static string MeterUpdateFirmwareView_Upgrade_RadButton_Tooltip {
            get {
                return ResourceManager.GetString("MeterUpdateFirmwareView_Upgrade_RadButton_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The entry text is returned exactly as stored. Nothing here substitutes values into it,
        /// so any placeholder it contains is left for the caller to fill.
        /// </summary>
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
        
        /// <summary>
        /// "MonitorGroup" sorts before "Monitors" because 'g' precedes 's' at the eighth character.
        /// That is why this whole group comes ahead of the Monitors_ group further down.
        /// </summary>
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
        
        /// <summary>
        /// The channel keys compare character by character, not as numbers. "Channel1" is a prefix
        /// of "Channel13", so it comes first, and "Channel13" precedes "Channel2" because '1' is
        /// below '2'. A new key such as Channel10 would therefore sit between Channel1 and
        /// Channel13.
        /// </summary>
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
        
        /// <summary>
        /// This entry is placed by the character ordering rather than by numeric value, as traced
        /// for Channel0 and Channel1 above.
        /// </summary>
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
        
        /// <summary>
        /// For the same character-wise reason, "LinkChannel13" comes before "LinkChannel4": '1' is
        /// below '4'. "Lin" follows "Lim" of the Limit key because 'n' comes after 'm'.
        /// </summary>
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
        
        /// <summary>
        /// The lookup key is used as written. Its words are not split, checked or interpreted here.
        /// </summary>
        public static string MonitorGroup_OneSixthCycleRmsAndPhasors {
            get {
                return ResourceManager.GetString("MonitorGroup_OneSixthCycleRmsAndPhasors", resourceCulture);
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
        
        /// <summary>
        /// The general relay-state label and its two state texts are three separate keys. Choosing
        /// Closed or Opened for a given relay is left to the caller, which reads the matching
        /// property.
        /// </summary>
        public static string MonitorGroup_RelayState {
            get {
                return ResourceManager.GetString("MonitorGroup_RelayState", resourceCulture);
            }
        }
        
        /// <summary>
        /// "RelayState" is a prefix of "RelayState_Closed", so the shorter key is listed first,
        /// followed by the two suffixed forms in letter order.
        /// </summary>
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
        
        /// <summary>
        /// The Harmonics and RmsAndPhasors variants share a long prefix and are ordered by the
        /// first letter after it, 'H' before 'R'.
        /// </summary>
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
        
        /// <summary>
        /// "UseSlidingReference" follows "UpperLimit" because 'p' precedes 's' at the second letter
        /// of the suffix.
        /// </summary>
        public static string MonitorGroup_UseSlidingReference {
            get {
                return ResourceManager.GetString("MonitorGroup_UseSlidingReference", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four Voltage keys are ordered by the word after "Voltage": Distortion, Limit,
        /// Unbalance, Upper.
        /// </summary>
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
        
        /// <summary>
        /// This is the last key of the MonitorGroup_ prefix, since 'X' sorts after 'W' of
        /// Waveforms.
        /// </summary>
        public static string MonitorGroup_XTrigger {
            get {
                return ResourceManager.GetString("MonitorGroup_XTrigger", resourceCulture);
            }
        }
        
        /// <summary>
        /// The suffix may start with a digit because the whole property name still starts with a
        /// letter. Digits sort below letters, so the two numeric keys open the Monitors_ group.
        /// "10Minute" precedes "50kHz" because '1' is below '5'.
        /// </summary>
        public static string Monitors_10MinuteInterval {
            get {
                return ResourceManager.GetString("Monitors_10MinuteInterval", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is compared as plain characters. The digits and unit letters in it carry no
        /// meaning for the lookup.
        /// </summary>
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
        
        /// <summary>
        /// The Even, Odds and Triplets button texts are three independent keys, scattered through
        /// the group by their first letter rather than kept together.
        /// </summary>
        public static string Monitors_EvenButton {
            get {
                return ResourceManager.GetString("Monitors_EvenButton", resourceCulture);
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
        
        public static string Monitors_Parameter {
            get {
                return ResourceManager.GetString("Monitors_Parameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each of the four phase labels is its own key. A caller that wants the text for a phase
        /// index must map that index to the matching property, because nothing here takes an index.
        /// </summary>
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
        
        /// <summary>
        /// The Start and Stop keys sort by the words after them. "StartPost" precedes "StartPre"
        /// because 'o' is below 'r' at the seventh letter of the suffix.
        /// </summary>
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
        
        /// <summary>
        /// "Stop" precedes "Store" because 'p' sorts before 'r'. The four Store keys then follow in
        /// the order Cycles, Harmonics, RMS, Waves.
        /// </summary>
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
        
        /// <summary>
        /// "Triplets" follows "TriggerFrom" because 'g' sorts before 'p' at the fourth letter.
        /// </summary>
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
        
        /// <summary>
        /// This key comes after Monitors_UpperLimit even though 'T' (0x54) is below '_' (0x5F) in
        /// case-sensitive order. Ignoring case, 't' (0x74) is above '_', which places "Monitors_"
        /// keys first.
        /// </summary>
        public static string MonitorsTabHeader {
            get {
                return ResourceManager.GetString("MonitorsTabHeader", resourceCulture);
            }
        }
        
        /// <summary>
        /// The category keys precede the item keys because "Category" sorts before "Item". Within
        /// each set, the order is by the word that follows.
        /// </summary>
        public static string NavBar_Category_Communication {
            get {
                return ResourceManager.GetString("NavBar_Category_Communication", resourceCulture);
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
        
        public static string NavBar_Item_DeleteMeterData {
            get {
                return ResourceManager.GetString("NavBar_Item_DeleteMeterData", resourceCulture);
            }
        }
        
        /// <summary>
        /// "DeleteMeterData" precedes "DeleteOspreyData" because 'M' is below 'O'. "DownloadData"
        /// follows because "Do" sorts after "De".
        /// </summary>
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
        
        /// <summary>
        /// "ManageInstrument" and "ManageTemplates" are ordered by 'I' before 'T'. "Merge" and
        /// "MeterPoints" follow because "Me" sorts after "Ma".
        /// </summary>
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
        
        /// <summary>
        /// "Tasks", "Telemetry", "TimedRecording" and "Trends" are ordered by their second letters:
        /// a, e, i, r.
        /// </summary>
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
        
        /// <summary>
        /// The entry text is returned unformatted. Any name or value the welcome text should show
        /// has to be inserted by the caller.
        /// </summary>
        public static string NavBar_LoggedIn_Welcome {
            get {
                return ResourceManager.GetString("NavBar_LoggedIn_Welcome", resourceCulture);
            }
        }
        
        public static string NavBar_ViewData_DataAvailable {
            get {
                return ResourceManager.GetString("NavBar_ViewData_DataAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key follows "NavBar_ViewData_DataAvailable" because 'V' sorts after 'D'.
        /// "NavBar_Write" then ends the NavBar prefix.
        /// </summary>
        public static string NavBar_ViewData_VisiBlox {
            get {
                return ResourceManager.GetString("NavBar_ViewData_VisiBlox", resourceCulture);
            }
        }
        
        /// <summary>
        /// The result is display text only. Nothing here stores or checks any credential.
        /// </summary>
        public static string NavBar_Write_Password {
            get {
                return ResourceManager.GetString("NavBar_Write_Password", resourceCulture);
            }
        }
        
        /// <summary>
        /// Six registration keys follow, one per status text. Mapping a status value to one of them
        /// is left to the caller, because this class exposes no lookup by status.
        /// </summary>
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
        
        /// <summary>
        /// "NoData" is a prefix of "NoDateFrom", so it sorts first. "NoDateFrom" precedes
        /// "NoDateTo" because 'F' is below 'T'.
        /// </summary>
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
        
        /// <summary>
        /// "NoneButton" follows "NoFilesToUpload" because, ignoring case, 'f' at the third
        /// character is below 'n'.
        /// </summary>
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
        
        public static string OnlineInstrument {
            get {
                return ResourceManager.GetString("OnlineInstrument", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry is keyed by a service and gateway prefix rather than a view, but it is
        /// fetched the same way as every other entry.
        /// </summary>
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
        
        /// <summary>
        /// The FirstInFirstOut and StopWhenFull texts are separate keys. Which one is shown depends
        /// on the caller, not on anything here.
        /// </summary>
        public static string Other_FirstInFirstOut {
            get {
                return ResourceManager.GetString("Other_FirstInFirstOut", resourceCulture);
            }
        }
        
        public static string Other_StopWhenFull {
            get {
                return ResourceManager.GetString("Other_StopWhenFull", resourceCulture);
            }
        }
        
        /// <summary>
        /// The capital S here and the lowercase s in the next key are kept exactly as written. A
        /// standard ResourceManager compares keys with case unless its IgnoreCase flag is set, so
        /// changing either spelling alone would make that lookup miss its entry.
        /// </summary>
        public static string Other_SubSampleRate {
            get {
                return ResourceManager.GetString("Other_SubSampleRate", resourceCulture);
            }
        }

        /// <summary>
        /// Because "Other_SubSampleRate" matches this key up to its end ignoring case, it sorts as
        /// a prefix and comes first.
        /// </summary>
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
        
        /// <summary>
        /// This key follows every "Other_" key because, ignoring case, '_' (0x5F) is below 't'
        /// (0x74).
        /// </summary>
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
        
        /// <summary>
        /// "PostStartDuration" precedes "PostStopDuration" because 'a' is below 'o' at the third
        /// letter after "Post".
        /// </summary>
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
        
        /// <summary>
        /// This key precedes "PreferencesConfig_CSV" only under case-insensitive order, where 'o'
        /// is below 's'. In case-sensitive order 'S' (0x53) would sort before 'o' (0x6F).
        /// </summary>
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
        
        /// <summary>
        /// The domain password and hide-password entries return label text only. No password value
        /// passes through these properties.
        /// </summary>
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
        
        /// <summary>
        /// "GraphsDataLimit" is a prefix of this key, so it comes first. "GraphsDataWindow" follows
        /// both because 'W' sorts after 'L'.
        /// </summary>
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
        
        /// <summary>
        /// "SaveDOCXReportGraphsAsImages" precedes "Saving" because 'e' is below 'i' at the fourth
        /// letter.
        /// </summary>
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
        
        /// <summary>
        /// The key is spelled as written here, and the resource entry must carry this same spelling
        /// for the lookup to find it. It sorts before "SyncLegacyClockOnDownload" because 'h' is
        /// below 'n'.
        /// </summary>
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
        
        /// <summary>
        /// "PreStartDuration" comes after every "PreferencesConfig_" key because, ignoring case,
        /// "pres" sorts after "pref".
        /// </summary>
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
        
        /// <summary>
        /// "PrimaryKeyMergeError" follows the "Pre" keys because 'i' sorts after 'e' at the third
        /// letter, and it precedes "ProvoGraphConfig" because 'i' is below 'o'.
        /// </summary>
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
        
        /// <summary>
        /// "CompatHeader" precedes "Configuration" because 'm' is below 'n' at the fourth letter.
        /// </summary>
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
        
        /// <summary>
        /// "DipSurgeMon" precedes "DipThreshold" because 'S' is below 'T'. The later
        /// "SurgeThreshold" key is placed separately by its own first letter.
        /// </summary>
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
        
        /// <summary>
        /// "TimeSrc" is a prefix of "TimeSrcClock" and "TimeSrcFreq", so it sorts first. "Title"
        /// follows them all because 'm' is below 't' at the third letter.
        /// </summary>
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
        
        /// <summary>
        /// This is the last ProvoGraphConfig key, since 'V' sorts after 'T' of Title.
        /// </summary>
        public static string ProvoGraphConfig_VTRatio {
            get {
                return ResourceManager.GetString("ProvoGraphConfig_VTRatio", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled as written here, and the resource entry must carry this same spelling
        /// for the lookup to find it.
        /// </summary>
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
        
        /// <summary>
        /// "RealTimeView" follows "ReallocateHeader" because, ignoring case, 'l' at the fifth
        /// character is below 't'.
        /// </summary>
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
        
        /// <summary>
        /// "Record_Tooltip" precedes this key because '_' (0x5F) is below 'g' (0x67) ignoring case.
        /// This key in turn precedes "RecordingLabelStatus" because 'g' is below 'i'.
        /// </summary>
        public static string RecordGroupBox_Header {
            get {
                return ResourceManager.GetString("RecordGroupBox_Header", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Ready and Recording status texts are separate keys. Switching between them as
        /// recording starts or stops is done by the caller.
        /// </summary>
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
        
        /// <summary>
        /// This is the last entry in the listing. "Relocate" follows "Register" because 'l' sorts
        /// after 'g' at the third letter.
        /// </summary>
        public static string RelocateButton {
            get {
                return ResourceManager.GetString("RelocateButton", resourceCulture);
            }
        }
    }
}
