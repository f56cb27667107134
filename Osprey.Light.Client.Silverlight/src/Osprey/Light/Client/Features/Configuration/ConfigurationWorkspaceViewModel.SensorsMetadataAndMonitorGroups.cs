/*
 * Keeps the configuration screen's editable state in bindable properties that raise change
 * notifications for the view: current-sensor settings, description metadata, supply frequency
 * limits, monitor groups, waveform sub-sampling and template name and description. Description and
 * the metadata fields feed each other: DecodeDescription splits Description into the fields while
 * rebuilding is paused, and every field change then rebuilds Description in a fixed key order.
 * Monitor groups flow from the two lookup maps into one view model per group, then into a display
 * list in which four type pairs are merged into choice entries. The four category lists are
 * recomputed from that display list on each read. SaveTemplate is a coroutine that refuses
 * duplicate names before it hands the save to the template data provider.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System;
using System.Text;
using Caliburn.Micro;
using System.Linq;
using System.Collections;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Framework.UI;
using Osprey.Common.Control;
using Osprey.Light.Client.Features.Configuration.MonitorGroups;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class ConfigurationWorkspaceViewModel
        : DataErrorInfo,
        IHandle<ItemActivationEvent<MeterPoint>>
    {
        /// <summary>
        /// Callers can only read this tooltip. The private setter raises a notification only when
        /// the text actually differs, so assigning the same tooltip again does not refresh the
        /// binding.
        /// </summary>
        public string Current4SensorTypeTooltip
        {
            get { return _current4SensorTypeTooltip; }
            private set
            {
                if (_current4SensorTypeTooltip != value)
                {
                    _current4SensorTypeTooltip = value;
                    NotifyOfPropertyChange(() => Current4SensorTypeTooltip);
                }
            }
        }

        /// <summary>
        /// Derived on every read from Current13SensorTypeId through GetCurrentSensorTypeUnit and
        /// not cached. CurrentRatio4Unit below does the same for Current4SensorTypeId.
        /// </summary>
        public string CurrentRatio13Unit
        {
            get
            {
                return GetCurrentSensorTypeUnit(Current13SensorTypeId);
            }
        }

        public string CurrentRatio4Unit
        {
            get
            {
                return GetCurrentSensorTypeUnit(Current4SensorTypeId);
            }
        }

        public int DerivedCurrentChannelId
        {
            get
            {
                return _derivedCurrentChannelId;
            }
            // Stores the value and notifies on every assignment, even an unchanged one. Choosing 4
            // also runs CopyToChannel4 before the notification, so listeners are notified only
            // after that copy has run.
            set
            {
                _derivedCurrentChannelId = value;
                if (value == 4)
                    CopyToChannel4();

                NotifyOfPropertyChange(() => DerivedCurrentChannelId);
            }
        }

        public bool FormatDescription
        {
            get { return _formatDescription; }
            // Only a real change raises notifications. NotFormatDescription is notified alongside
            // because it is computed from the same field. Switching on decodes the current
            // Description into the metadata fields; switching off leaves Description as it was
            // last rebuilt.
            set
            {
                if (value != _formatDescription)
                {
                    _formatDescription = value;
                    NotifyOfPropertyChange(() => FormatDescription);
                    NotifyOfPropertyChange(() => NotFormatDescription);
                    if (value)
                        DecodeDescription();
                }
            }
        }

        public bool NotFormatDescription
        {
            get { return !_formatDescription; }
        }

        #region Invert current channels
        /// <summary>
        /// The four invert flags have no equality check, so each set notifies even when the value
        /// is unchanged.
        /// </summary>
        public bool InvertCurrentChannel1
        {
            get
            {
                return _invertcurrentChannel1;
            }
            set
            {
                _invertcurrentChannel1 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel1);
            }
        }

        public bool InvertCurrentChannel2
        {
            get
            {
                return _invertcurrentChannel2;
            }
            set
            {
                _invertcurrentChannel2 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel2);
            }
        }

        public bool InvertCurrentChannel3
        {
            get
            {
                return _invertcurrentChannel3;
            }
            set
            {
                _invertcurrentChannel3 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel3);
            }
        }

        public bool InvertCurrentChannel4
        {
            get
            {
                return _invertcurrentChannel4;
            }
            set
            {
                _invertcurrentChannel4 = value;
                NotifyOfPropertyChange(() => InvertCurrentChannel4);
            }
        }
        #endregion

        #region Harmonic lineraization
        /// <summary>
        /// The 13 collection and its selection store and notify on every set without comparing
        /// values. Channel 4 binds to CurrentSensors4 and SelectedCurrent4Sensor instead.
        /// </summary>
        public BindableCollection<HarmonicLinearization> CurrentSensors13
        {
            get
            {
                return _currentSensors13;
            }
            set
            {
                _currentSensors13 = value;
                NotifyOfPropertyChange(() => CurrentSensors13);
            }
        }

        public HarmonicLinearization SelectedCurrent13Sensor
        {
            get
            {
                return _selectedCurrent13Sensor;
            }
            set
            {
                _selectedCurrent13Sensor = value;
                NotifyOfPropertyChange(() => SelectedCurrent13Sensor);
            }
        }

        //Channel 4 points to its own collection
        public BindableCollection<HarmonicLinearization> CurrentSensors4
        {
            get
            {
                return _currentSensors4;
            }
            set
            {
                _currentSensors4 = value;
                NotifyOfPropertyChange(() => CurrentSensors4);
            }
        }

        public HarmonicLinearization SelectedCurrent4Sensor
        {
            get
            {
                return _selectedCurrent4Sensor;
            }
            set
            {
                _selectedCurrent4Sensor = value;
                NotifyOfPropertyChange(() => SelectedCurrent4Sensor);
            }
        }
        #endregion

        #region Elvolio Format
        /// <summary>
        /// Fills the metadata fields from Description and then writes them back once in canonical
        /// form.
        /// </summary>
        private void DecodeDescription()
        {
            // With no meter point, or with Elvolio export off, decoding is skipped and the
            // metadata fields keep their current values.
            if (MeterPoint == null || !ElvolioExportEnabled)
                return;

            Dictionary<string, string> keyValuePairs;
            string otherFields;
            // Description is split against the full key list. Recognized key and value pairs come
            // back in the dictionary, and everything else comes back as the single otherFields
            // string.
            MeterPoint.DecodeElvolioMetadata(Osprey.Common.DataAccess.Constants.Tables.MeteringConfigVectoMetaData.Keys.AllKeys, Description, out keyValuePairs, out otherFields);

            // Each metadata setter calls UpdateDescription. Clearing the flag stops those calls
            // from rewriting Description from a half-filled set of fields partway through this
            // load.
            _updateDescription = false;
            MetadataOtherFields = otherFields;
            MetadataTemplateName = GetMetaDataField(keyValuePairs, "Template Name");
            MetadataMPK = GetMetaDataField(keyValuePairs, "MPK");
            MetadataSubstation = GetMetaDataField(keyValuePairs, "Substation");
            MetadataVTConnectionPoint = GetMetaDataField(keyValuePairs, "VT Connection Point");
            MetadataPanel = GetMetaDataField(keyValuePairs, "Panel");
            MetadataContactPerson = GetMetaDataField(keyValuePairs, "Contact Person");
            MetadataContactNumber = GetMetaDataField(keyValuePairs, "Contact Number");
            MetadataAuxilarySupply = GetMetaDataField(keyValuePairs, "Auxilary Supply");
            _updateDescription = true;
            // Setters skip values that are unchanged, so this explicit call guarantees one
            // rebuild. It rewrites Description in the fixed key order; for example,
            // "Panel=P2,MPK=7" comes back as "MPK=7,Panel=P2" when both are decoded as known keys.
            UpdateDescription();
        }

        /// <summary>
        /// Writes each non-blank field as "Key=Value", separated by commas, then appends the
        /// leftover fields unchanged. It does nothing while DecodeDescription holds the flag off.
        /// Example: TemplateName "A", Panel "P2", other fields "X=1" and the rest blank give
        /// "Template Name=A,Panel=P2,X=1".
        /// </summary>
        private void UpdateDescription()
        {
            if (!_updateDescription)
                return;

            StringBuilder newDescription = new StringBuilder();
            // addSemi becomes true once any entry has been written. A comma therefore goes before
            // every later entry and never before the first.
            bool addSemi = false;
            if (!string.IsNullOrWhiteSpace(MetadataTemplateName))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(String.Format("{0}={1}", "Template Name", MetadataTemplateName));
                addSemi = true;
            }
            if (!string.IsNullOrWhiteSpace(MetadataMPK))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(String.Format("{0}={1}", "MPK", MetadataMPK));
                addSemi = true;
            }
            if (!string.IsNullOrWhiteSpace(MetadataSubstation))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(String.Format("{0}={1}", "Substation", MetadataSubstation));
                addSemi = true;
            }
            if (!string.IsNullOrWhiteSpace(MetadataVTConnectionPoint))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(String.Format("{0}={1}", "VT Connection Point", MetadataVTConnectionPoint));
                addSemi = true;
            }
            if (!string.IsNullOrWhiteSpace(MetadataPanel))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(String.Format("{0}={1}", "Panel", MetadataPanel));
                addSemi = true;
            }
            // Auxilary Supply is written before the two contact fields, which is not the order
            // DecodeDescription assigns them in. The output order is set by this method alone.
            if (!string.IsNullOrWhiteSpace(MetadataAuxilarySupply))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(String.Format("{0}={1}", "Auxilary Supply", MetadataAuxilarySupply));
                addSemi = true;
            }
            if (!string.IsNullOrWhiteSpace(MetadataContactPerson))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(String.Format("{0}={1}", "Contact Person", MetadataContactPerson));
                addSemi = true;
            }
            if (!string.IsNullOrWhiteSpace(MetadataContactNumber))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(String.Format("{0}={1}", "Contact Number", MetadataContactNumber));
                addSemi = true;
            }
            // Leftover fields carry no key of their own and are appended after all named keys, so
            // they always end the string.
            if (!string.IsNullOrWhiteSpace(MetadataOtherFields))
            {
                if (addSemi)
                {
                    newDescription.Append(",");
                }
                newDescription.Append(MetadataOtherFields);
            }
            // Null or whitespace-only fields add nothing. If every field is blank, Description
            // becomes the empty string.
            Description = newDescription.ToString();
        }

        /// <summary>
        /// Every metadata setter ignores a value equal to the current one. A real change notifies
        /// and then rebuilds Description, so edits made in the view reach Description immediately
        /// unless a decode is in progress.
        /// </summary>
        public string MetadataOtherFields
        {
            get
            {
                return _metaDataOtherFields;
            }
            set
            {
                if (_metaDataOtherFields != value)
                {
                    _metaDataOtherFields = value;
                    NotifyOfPropertyChange(() => MetadataOtherFields);
                    UpdateDescription();
                }
            }
        }

        public string MetadataTemplateName
        {
            get
            {
                return _metaDataTemplateName;
            }
            set
            {
                if (_metaDataTemplateName != value)
                {
                    _metaDataTemplateName = value;
                    NotifyOfPropertyChange(() => MetadataTemplateName);
                    UpdateDescription();
                }
            }
        }

        public string MetadataMPK
        {
            get
            {
                return _metaDataMPK;
            }
            set
            {
                if (_metaDataMPK != value)
                {
                    _metaDataMPK = value;
                    NotifyOfPropertyChange(() => MetadataMPK);
                    UpdateDescription();
                }
            }
        }

        public string MetadataSubstation
        {
            get
            {
                return _metaDataSubstation;
            }
            set
            {
                if (_metaDataSubstation != value)
                {
                    _metaDataSubstation = value;
                    NotifyOfPropertyChange(() => MetadataSubstation);
                    UpdateDescription();
                }
            }
        }

        public string MetadataVTConnectionPoint
        {
            get
            {
                return _metaDataVTConnectionPoint;
            }
            set
            {
                if (_metaDataVTConnectionPoint != value)
                {
                    _metaDataVTConnectionPoint = value;
                    NotifyOfPropertyChange(() => MetadataVTConnectionPoint);
                    UpdateDescription();
                }
            }
        }

        public string MetadataPanel
        {
            get
            {
                return _metaDataPanel;
            }
            set
            {
                if (_metaDataPanel != value)
                {
                    _metaDataPanel = value;
                    NotifyOfPropertyChange(() => MetadataPanel);
                    UpdateDescription();
                }
            }
        }

        public string MetadataContactPerson
        {
            get
            {
                return _metaDataContactPerson;
            }
            set
            {
                if (_metaDataContactPerson != value)
                {
                    _metaDataContactPerson = value;
                    NotifyOfPropertyChange(() => MetadataContactPerson);
                    UpdateDescription();
                }
            }
        }

        public string MetadataContactNumber
        {
            get
            {
                return _metaDataContactNumber;
            }
            set
            {
                if (_metaDataContactNumber != value)
                {
                    _metaDataContactNumber = value;
                    NotifyOfPropertyChange(() => MetadataContactNumber);
                    UpdateDescription();
                }
            }
        }

        public string MetadataAuxilarySupply
        {
            get
            {
                return _metaDataAuxilarySupply;
            }
            set
            {
                if (_metaDataAuxilarySupply != value)
                {
                    _metaDataAuxilarySupply = value;
                    NotifyOfPropertyChange(() => MetadataAuxilarySupply);
                    UpdateDescription();
                }
            }
        }
        #endregion

        #region Frequencies
        /// <summary>
        /// Plain flags that notify on every set. The SupplyFrequency setter below recomputes both
        /// of them.
        /// </summary>
        public bool Allow400Hz
        {
            get { return _allow400Hz; }
            set
            {
                _allow400Hz = value;
                NotifyOfPropertyChange(() => Allow400Hz);
            }
        }
        public bool Allow16_6Hz
        {
            get { return _allow_16_6Hz; }
            set
            {
                _allow_16_6Hz = value;
                NotifyOfPropertyChange(() => Allow16_6Hz);
            }
        }

        /// <summary>
        /// Stores the value with no equality check and notifies the four per-frequency Is
        /// properties, which are derived elsewhere from this field.
        /// </summary>
        SupplyFrequenciesEnum SupplyFrequency
        {
            get { return _supplyFrequency; }
            set
            {
                _supplyFrequency = value;
                NotifyOfPropertyChange(() => Is50Hertz);
                NotifyOfPropertyChange(() => Is60Hertz);
                NotifyOfPropertyChange(() => Is400Hertz);
                NotifyOfPropertyChange(() => Is16_6Hertz);

                // With a connected meter point, both Allow flags are true only when the attached
                // meter is VectoII or VectoIII. With no meter point, or a disconnected one, both
                // are true.
                if (MeterPoint != null && MeterPoint.Connected)
                {
                    Allow400Hz = Allow16_6Hz = MeterPoint.AttachedMeterType == MeterTypeEnum.VectoII || MeterPoint.AttachedMeterType == MeterTypeEnum.VectoIII;
                }
                else
                {
                    Allow400Hz = Allow16_6Hz = true;
                }
            }
        }
        #endregion
        
        /// <summary>
        /// A private holder for the transducer list with no change notification, so the view is not
        /// told when it is replaced.
        /// </summary>
        List<HarmonicLinearization> TransducerTypes
        {
            get { return _transducerTypes; }
            set { _transducerTypes = value; }
        }

        /// <summary>
        /// Opens the setup dialog without applying defaults and with a null cancel action, so
        /// nothing here clears IsIncluded when the dialog is cancelled.
        /// </summary>
        public void EditMonitorGroup(IMonitorGroupViewModel monitorGroup)
        {
            EditMonitorGroup(monitorGroup, false);
        }

        /// <summary>
        /// When applyDefaults is set, defaults are written into the group first. A cancel callback
        /// that clears IsIncluded is also handed to the setup dialog, so a newly included group can
        /// be dropped again on cancel.
        /// </summary>
        private void EditMonitorGroup(IMonitorGroupViewModel monitorGroup, bool applyDefaults)
        {
            Action cancelAction = null;

            if (applyDefaults)
            {
                monitorGroup.ApplyDefaultValues();
                cancelAction = new Action(() => { monitorGroup.IsIncluded = false; });
            }

            _telerikWindowManager.ShowDialog(SetupViewModel.Create(monitorGroup, cancelAction, this));
        }

        /// <summary>
        /// Including a group goes through the defaults-and-cancel path above. Excluding one removes
        /// its relay entry by group name, so the relay is no longer recorded for that group.
        /// </summary>
        public void IncludeMonitorGroup(IMonitorGroupViewModel monitorGroup, bool isIncluded)
        {
            if (isIncluded)
            {
                EditMonitorGroup(monitorGroup, true);
            }
            else
            {
                if (MonitorRelays.ContainsKey(monitorGroup.Name))
                    MonitorRelays.Remove(monitorGroup.Name);
            }
        }

        /// <summary>
        /// Builds one view model per key of MonitorGroupToMonitorsMap, then attaches each
        /// configured monitor to the group its id maps to. MonitorRelays is replaced with an empty
        /// dictionary first and refilled only from monitors whose ToggleRelay has a value.
        /// </summary>
        IList<MonitorGroupViewModel> CreateMonitorGroupViewModels(MeterPoint meterPoint, MeteringConfigExt meteringConfig, IList<MeterMonitor> monitors)
        {
            MonitorRelays = new Dictionary<string, int>();

            Dictionary<MonitorGroupType, MonitorGroupViewModel> viewModels = new Dictionary<MonitorGroupType, MonitorGroupViewModel>();
            foreach (MonitorGroup monitorGroup in MonitorGroupToMonitorsMap.Keys)
            {
                MonitorGroupViewModel viewModel = new MonitorGroupViewModel(
                    meterPoint, meteringConfig, monitorGroup, MonitorGroupToMonitorsMap[monitorGroup]
                    );
                // The dictionary is keyed by group type, so two map keys sharing a Type make Add
                // throw ArgumentException.
                viewModels.Add(monitorGroup.Type, viewModel);
            }

            foreach (MeterMonitor monitor in monitors)
            {
                // A monitor id missing from MonitorIdToMonitorGroupTypeMap, or a type with no view
                // model built above, makes the indexer throw KeyNotFoundException.
                MonitorGroupViewModel viewModel = viewModels[MonitorIdToMonitorGroupTypeMap[monitor.MonitorId]];
                viewModel.SetMonitor(monitor);
                // Relays are keyed by group name. If several monitors in one group set
                // ToggleRelay, the last one in the list wins.
                if (monitor.ToggleRelay.HasValue)
                    MonitorRelays[viewModel.Name] = monitor.ToggleRelay.Value;
            }

            // The list follows the dictionary's enumeration order, which Dictionary does not
            // promise to match insertion order.
            return viewModels.Values.ToList();
        }

        /// <summary>
        /// Replaces the two groups of the pair's types with one ChoiceMonitorGroupViewModel
        /// wrapping both, appended to the end of the list. Single throws InvalidOperationException
        /// unless each type occurs exactly once, so both members must be present.
        /// </summary>
        void CombineNormalSlidingReferencePair(Tuple<MonitorGroupType, MonitorGroupType> pair, IList<IMonitorGroupViewModel> monitorGroups)
        {
            IMonitorGroupViewModel monitor1 = monitorGroups.Single(mg => mg.Type == pair.Item1);
            IMonitorGroupViewModel monitor2 = monitorGroups.Single(mg => mg.Type == pair.Item2);

            monitorGroups.Remove(monitor1);
            monitorGroups.Remove(monitor2);
            monitorGroups.Add(new ChoiceMonitorGroupViewModel(monitor1, monitor2));
        }

        /// <summary>
        /// Works on a new list copied from the input, so the caller's list keeps every separate
        /// group. Each pair becomes one choice entry at the tail, in the order listed; for example,
        /// 20 input groups give 16 display groups.
        /// </summary>
        IList<IMonitorGroupViewModel> CreateDisplayMonitorGroups(IList<MonitorGroupViewModel> monitorGroups)
        {
            Tuple<MonitorGroupType, MonitorGroupType>[] normalSlidingReferencePairs = new Tuple<MonitorGroupType, MonitorGroupType>[]
                {
                    Tuple.Create(MonitorGroupType.ThreePhaseMovingAverageVoltageDipOrSwell, MonitorGroupType.ThreePhaseMovingAverageVoltageDipOrSwellAlt),
                    Tuple.Create(MonitorGroupType.MovingAverageVoltageDipOrSwell, MonitorGroupType.MovingAverageVoltageDipOrSwellAlt),
                    Tuple.Create(MonitorGroupType.ThreePhaseVoltageDipOrSwell, MonitorGroupType.ThreePhaseVoltageDipOrSwellAlt),
                    Tuple.Create(MonitorGroupType.VoltageDipOrSwell, MonitorGroupType.VoltageDipOrSwellAlt),
                };

            List<IMonitorGroupViewModel> displayMonitors = monitorGroups.Cast<IMonitorGroupViewModel>().ToList();
            foreach (Tuple<MonitorGroupType, MonitorGroupType> pair in normalSlidingReferencePairs)
            {
                CombineNormalSlidingReferencePair(pair, displayMonitors);
            }

            return displayMonitors;
        }

        /// <summary>
        /// Looks the type up in MonitorDisplayGroups; the list passed in is only the destination. A
        /// missing type gives null and is skipped, two display groups with the same type make
        /// SingleOrDefault throw, and a group is added only when IsApplicable is true.
        /// </summary>
        void SelectMonitorGroup(IList<IMonitorGroupViewModel> monitorGroups, MonitorGroupType groupType)
        {
            IMonitorGroupViewModel selectedGroup = MonitorDisplayGroups.Where(mg => mg.Type == groupType).SingleOrDefault();
            if (selectedGroup != null && selectedGroup.IsApplicable == true)
            {
                monitorGroups.Add(selectedGroup);
            }
        }

        /// <summary>
        /// Relay value per monitor group name. CreateMonitorGroupViewModels replaces it wholesale,
        /// and IncludeMonitorGroup removes entries when a group is excluded.
        /// </summary>
        public Dictionary<string, int> MonitorRelays { get; set; }

        /// <summary>
        /// Built fresh on every read, in the order of the calls below, skipping types that are
        /// missing or not applicable. With no display groups it is empty. The other three category
        /// lists work the same way, which is why the MonitorDisplayGroups setter notifies all four.
        /// </summary>
        public IList<IMonitorGroupViewModel> SixthCycleIntervalMonitors
        {
            get
            {
                List<IMonitorGroupViewModel> monitorGroups = new List<IMonitorGroupViewModel>();
                if (MonitorDisplayGroups != null)
                {
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.ThreePhaseVoltageDipOrSwell);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.ThreePhaseVoltageDipOrSwellAlt);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.VoltageDipOrSwell);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.VoltageDipOrSwellAlt);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.ThreePhaseVoltageInterruption);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.TwoOutOfThreePhaseVoltageInterruption);

                    SelectMonitorGroup(monitorGroups, MonitorGroupType.ThreePhaseMovingAverageVoltageDipOrSwell);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.ThreePhaseMovingAverageVoltageDipOrSwellAlt);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.MovingAverageVoltageDipOrSwell);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.MovingAverageVoltageDipOrSwellAlt);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.RapidVoltageChange);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.RapidVoltagePhaseChange);

                    SelectMonitorGroup(monitorGroups, MonitorGroupType.CurrentExceedance);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.SignificantVoltageChange);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.SignificantCurrentChange);
                }

                return monitorGroups;
            }
        }

        public IList<IMonitorGroupViewModel> TenOrTwelveCycleBlockMonitors
        {
            get
            {
                List<IMonitorGroupViewModel> monitorGroups = new List<IMonitorGroupViewModel>();
                if (MonitorDisplayGroups != null)
                {
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.VoltageDistortion);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.VoltageUnbalance);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.OverUnderFreqOnBlock);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.BlockHarmonic);
                }

                return monitorGroups;
            }
        }

        public IList<IMonitorGroupViewModel> TenMinuteIntervalMonitors
        {
            get
            {
                List<IMonitorGroupViewModel> monitorGroups = new List<IMonitorGroupViewModel>();
                if (MonitorDisplayGroups != null)
                {
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.VoltageRegulation);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.TrendVoltageDistortion);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.TrendVoltageUnbalance);
                }

                return monitorGroups;
            }
        }

        public IList<IMonitorGroupViewModel> FiftyKiloHertzIntervalMonitors
        {
            get
            {
                List<IMonitorGroupViewModel> monitorGroups = new List<IMonitorGroupViewModel>();
                if (MonitorDisplayGroups != null)
                {
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.VoltageSpike);
                    SelectMonitorGroup(monitorGroups, MonitorGroupType.VoltageFastTransient);
                    // HyperTransient is added only when the meter point's attached meter is
                    // VectoII or VectoIII. Without a meter point it is left out.
                    if (MeterPoint != null)
                    {
                        if (MeterPoint.AttachedMeterType == MeterTypeEnum.VectoII || MeterPoint.AttachedMeterType == MeterTypeEnum.VectoIII)
                        {
                            SelectMonitorGroup(monitorGroups, MonitorGroupType.HyperTransient);
                        }
                    }
                }
                return monitorGroups;
            }
        }

        /// <summary>
        /// Lookup tables read by CreateMonitorGroupViewModels: one maps each group to its monitor
        /// definitions, the next maps monitor ids to group types.
        /// </summary>
        IDictionary<MonitorGroup, IList<MonitorDefinition>> MonitorGroupToMonitorsMap { get; set; }
        IDictionary<int, MonitorGroupType> MonitorIdToMonitorGroupTypeMap { get; set; }

        /// <summary>
        /// The four category lists have no backing fields and are recomputed from this list on each
        /// read. This setter is therefore where their change notifications are raised.
        /// </summary>
        IList<IMonitorGroupViewModel> MonitorDisplayGroups
        {
            get { return _monitorDisplayGroups; }
            set
            {
                _monitorDisplayGroups = value;
                NotifyOfPropertyChange(() => MonitorDisplayGroups);
                NotifyOfPropertyChange(() => SixthCycleIntervalMonitors);
                NotifyOfPropertyChange(() => TenOrTwelveCycleBlockMonitors);
                NotifyOfPropertyChange(() => TenMinuteIntervalMonitors);
                NotifyOfPropertyChange(() => FiftyKiloHertzIntervalMonitors);
            }
        }

        public int WaveformSubSampleRate
        {
            get { return _waveformSubSampleRate; }
            set
            {
                // The result of Validate is not checked here, unlike in the template setters.
                // SubSampleRateDescription is notified as well because it is derived from this
                // value.
                Validate(value, () => WaveformSubSampleRate);

                //We need to assign the unvalidated value so that the bind on the UI refreshes itself if the validation failed
                _waveformSubSampleRate = value;
                NotifyOfPropertyChange(() => WaveformSubSampleRate);
                NotifyOfPropertyChange(() => SubSampleRateDescription);
            }
        }

        /// <summary>
        /// Uses integer division throughout. For example, a SamplingFrequency of 12800 with a
        /// sub-sample rate of 4 gives 3200, and a supply frequency value of 50 then gives 64
        /// cycles. A zero or negative rate returns the empty string instead of dividing.
        /// </summary>
        public string SubSampleRateDescription
        {
            get
            {
                if (WaveformSubSampleRate > 0)
                {
                    int samplingRate = SamplingFrequency / WaveformSubSampleRate;
                    int supplyFrequency = (int)MeterPoint.SupplyFrequency;
                    int cycles = samplingRate / supplyFrequency;

                    // The rate goes through EngineeringUnitsConverter as a Single with the
                    // invariant culture, while the cycle count is inserted as a plain integer into
                    // the resource format string.
                    return string.Format(Light.Client.Assets.Resources.ApplicationStrings.ConfigurationWorkspaceView_SubSampleRateDescriptionFormat, EngineeringUnitsConverter.Convert(samplingRate.ToString(), typeof(Single), null, System.Globalization.CultureInfo.InvariantCulture), cycles);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private Converters.EngineeringUnitsConverter EngineeringUnitsConverter { get; set; }

        /// <summary>
        /// Directs data annotations validation to the static ValidateTemplateName below, which
        /// forwards to the instance overload.
        /// </summary>
        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateTemplateName")]
        public string TemplateName
        {
            get
            {
                return _templateName;
            }
            set
            {
                // A value that fails validation is neither stored nor notified, so TemplateName
                // keeps its last accepted value. CanSaveTemplate is notified because it reads
                // IsValid.
                if (Validate(value, () => TemplateName) && _templateName != value)
                {
                    _templateName = value;
                    NotifyOfPropertyChange(() => TemplateName);
                    NotifyOfPropertyChange(() => CanSaveTemplate);
                }
            }
        }
        
        public string TemplateType
        {
            get
            {
                return _templateType;
            }
            set
            {
               // Has no validation and no equality check, so every set notifies.
               _templateType = value;
                NotifyOfPropertyChange(() => TemplateType);
            }
        }

        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateTemplateDescription")]
        public string TemplateDescription
        {
            get
            {
                return _templateDescription;
            }
            set
            {
                // Works like the TemplateName setter: an invalid value is dropped, and a valid
                // change also refreshes CanSaveTemplate.
                if (Validate(value, () => TemplateDescription) && _templateDescription != value)
                {
                    _templateDescription = value;
                    NotifyOfPropertyChange(() => TemplateDescription);
                    NotifyOfPropertyChange(() => CanSaveTemplate);
                }
            }
        }

        /// <summary>
        /// By Caliburn.Micro's Can-prefix convention this guards the SaveTemplate action. It
        /// reflects IsValid and is notified again whenever a template field changes.
        /// </summary>
        public bool CanSaveTemplate
        {
            get { return IsValid; }
        }

        /// <summary>
        /// Caliburn.Micro coroutine. The screen's template settings (without the meter point's
        /// voltage and ratios) replace the current template's; HandleUpdatedMeterPointConfig reports the outcome.
        /// A name already used by another template is refused first, as the replace deletes before it inserts.
        /// </summary>
        public IEnumerable<IResult> SaveTemplate()
        {
            // Runs before the duplicate-name check, so the configuration is written even when the
            // save is refused below.
            WriteToConfiguration(true);
            if (_templatesVM.Templates.Any(t => t.MeteringConfigID != _currentTemplate.MeteringConfigID && t.TemplateName == TemplateName))
            {
                Osprey.Common.Framework.TelerikWindowManager.Alert(Assets.Resources.ApplicationStrings.Error,
                    string.Format(Assets.Resources.ApplicationStrings.ConfigSaveTemplate_DuplicateName, TemplateName), Assets.Resources.ApplicationStrings.OkButton);
                // Ends the coroutine before controls are disabled or the busy state is shown, so
                // the screen stays usable after the alert.
                yield break;
            }
            // Nothing in this method re-enables the controls once the save has begun.
            DisableControls();
            BusyMessage = Assets.Resources.ApplicationStrings.TemplateSaving;
            BusyWatcher.AddWatch(false, 20000);
            // Name and description are copied onto the current template before the provider call,
            // so the save carries the edited text.
            _currentTemplate.TemplateName = TemplateName;
            _currentTemplate.TemplateDescription = TemplateDescription;
            // Each IResult from the provider is yielded in turn, so Caliburn.Micro runs them one
            // after another as part of this coroutine.
            foreach (var result in MeteringConfigTemplateDataProvider.SaveTemplate(_currentTemplate, Configuration, GetMonitorsToApply(), HandleUpdatedMeterPointConfig))
                yield return result;
        }

        public void RevertTemplate()
        {
            // Fetches the current template's configuration again through FetchTemplateConfig.
            FetchTemplateConfig(_currentTemplate);
        }

        /// <summary>
        /// This static form is the signature CustomValidation needs. It takes the view model from
        /// context.ObjectInstance and passes the member name on to the instance check.
        /// </summary>
        public static ValidationResult ValidateTemplateName(string value, ValidationContext context)
        {
            return (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateTemplateName(value, context.MemberName);
        }

        public static ValidationResult ValidateTemplateDescription(string value, ValidationContext context)
        {
            return (context.ObjectInstance as ConfigurationWorkspaceViewModel).ValidateTemplateDescription(value, context.MemberName);
        }

        /// <summary>
        /// Both instance validators only require a value, through ValidateValueIsRequired. The
        /// template name and description have no further rules here.
        /// </summary>
        ValidationResult ValidateTemplateName(string value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }

        ValidationResult ValidateTemplateDescription(string value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }
    }
}
