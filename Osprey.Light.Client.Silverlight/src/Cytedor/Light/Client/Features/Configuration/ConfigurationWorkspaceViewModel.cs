/*
 * Holds the editable settings of one meter point's configuration, checks them, and writes them
 * back. Bound properties validate their input before storing it. Some setters recompute dependent
 * display values: the voltage difference, the secondary voltage, the CT-ratio read-only flag and
 * the current sensor lists. WriteToMeterPoint copies the edited values into MeterPoint and
 * Configuration, expanding each per-group value into a four-channel array. The validation methods
 * are named in CustomValidation attributes, and the IsCurrentEnabled flag decides whether the
 * current-related fields are checked at all.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Converters;
using System.ComponentModel.DataAnnotations;
using Osprey.Common;
using Osprey.Common.Framework.Events;

namespace Osprey.Light.Client.Features.Configuration
{
    public partial class ConfigurationWorkspaceViewModel : DataErrorInfo, IHandle<ItemActivationEvent<MeterPoint>>
    {
        #region Methods

        /// <summary>
        /// Picks the channel 1–3 sensor whose TransducerTypeId matches the given id. If none
        /// matches, it falls back to the first entry. If CurrentSensors13 is empty, FirstOrDefault
        /// yields null, so the selection becomes null.
        /// </summary>
        private void SetCurrentSensors13(int transducerTypeId13)
        {
            if (CurrentSensors13.Any(s => s.TransducerTypeId == transducerTypeId13))
                SelectedCurrent13Sensor = CurrentSensors13.FirstOrDefault(s => s.TransducerTypeId == transducerTypeId13);
            else
                SelectedCurrent13Sensor = CurrentSensors13.FirstOrDefault();
        }

        /// <summary>
        /// Same matching rule as SetCurrentSensors13, applied to the channel 4 list. An empty list
        /// leaves SelectedCurrent4Sensor null.
        /// </summary>
        public void SetCurrentSensor4(int transducerTypeId4)
        {
            if (CurrentSensors4.Any(s => s.TransducerTypeId == transducerTypeId4))
                SelectedCurrent4Sensor = CurrentSensors4.FirstOrDefault(s => s.TransducerTypeId == transducerTypeId4);
            else
                SelectedCurrent4Sensor = CurrentSensors4.FirstOrDefault();
        }

        /// <summary>
        /// Returns the value stored under key, or null when the key is absent, because TryGetValue
        /// assigns the out parameter its default on a miss.
        /// </summary>
        private static string GetMetaDataField(Dictionary<String, String> metadata, string key)
        {
            var idString = (string)null;
            metadata.TryGetValue(key, out idString);

            return idString;
        }

        /// <summary>
        /// Runs the collected edits in one pass. The nullable values read with .Value must be set
        /// first: DeclaredVoltage, VtRatio13 and VtRatio4 always, and CtRatio13, CtRatio4,
        /// RatedCurrent13 and RatedCurrent4 when IsCurrentEnabled is true. Otherwise .Value throws
        /// InvalidOperationException.
        /// </summary>
        private void WriteToMeterPoint()
        {
            MeterPoint.Name = Name;
            MeterPoint.Description = Description;
            MeterPoint.VoltageLevel = VoltageLevel;
            Configuration.DeclaredVoltage = DeclaredVoltage.Value;
            MeterPoint.SupplyFrequency = SupplyFrequency;
            MeterPoint.TopologyId = TopologyId;

            // Channels 1–3 share the group value and channel 4 has its own. For example, VtRatio13
            // = 100 and VtRatio4 = 50 give {100, 100, 100, 50}.
            Configuration.VtRatios = new float[] { VtRatio13.Value, VtRatio13.Value, VtRatio13.Value, VtRatio4.Value };
            // With current disabled, the CT ratios and rated currents are written as null rather
            // than as arrays.
            Configuration.CtRatios = IsCurrentEnabled ? new float[] { CtRatio13.Value, CtRatio13.Value, CtRatio13.Value, CtRatio4.Value } : null;
            Configuration.RatedCurrents = IsCurrentEnabled ? new float[] { RatedCurrent13.Value, RatedCurrent13.Value, RatedCurrent13.Value, RatedCurrent4.Value } : null;

            // Sensor types and the derived channel are written whether or not current is enabled.
            // The same four-slot pattern is used, with the channel 1–3 type repeated three times.
            Configuration.CurrentSensorTypes = new[] { (CurrentSensorTypes)Current13SensorTypeId, (CurrentSensorTypes)Current13SensorTypeId, (CurrentSensorTypes)Current13SensorTypeId, (CurrentSensorTypes)Current4SensorTypeId };
            Configuration.DerivedCurrentChannel = (CurrentChannel)DerivedCurrentChannelId;

            // Channel inversion flags are kept per channel, not per group, and are also nulled
            // when current is disabled.
            Configuration.InvertCurrentChannel = IsCurrentEnabled ? new[] { InvertCurrentChannel1, InvertCurrentChannel2, InvertCurrentChannel3, InvertCurrentChannel4 } : null;
        }

        /// <summary>
        /// Builds the voltage level picker entries as (value, label) pairs, keeping the order of
        /// Constants.VoltageLevels.
        /// </summary>
        private IList<Tuple<int, string>> CreateVoltageLevels()
        {
            var converter = new EngineeringUnitsConverter { Unit = ApplicationStrings.Volt };

            return Osprey.Common.DataContracts.Constants.VoltageLevels.Select(e => {
                // The sentinel -1 gets the "other" caption with two empty parts in place of
                // converted unit strings.
                var voltageStrings = 
                    e != -1 ? converter.ConvertToStrings(e) : Tuple.Create(ApplicationStrings.VoltageLevelOther, String.Empty, String.Empty);
                // Trailing zeros and then a trailing dot are stripped from the number part. If the
                // first string were "11.00", it becomes "11." and then "11". The final Trim
                // removes the space left when the other two parts are empty.
                return Tuple.Create(e, string.Format("{0} {1}{2}", voltageStrings.Item1.Trim().TrimEnd('0').TrimEnd('.'), voltageStrings.Item2, voltageStrings.Item3).Trim());
            }).ToList();
        }

        /// <summary>
        /// Returns an empty string both when the sensor type list has not been loaded and when no
        /// entry has the requested id.
        /// </summary>
        private string GetCurrentSensorTypeUnit(int sensorTypeId)
        {
            var sensorType = CurrentSensorTypes == null ? null : CurrentSensorTypes.FirstOrDefault(s => s.Id == sensorTypeId);
            return sensorType == null ? string.Empty : sensorType.MeasurementUnit;
        }

        /// <summary>
        /// Ids that match neither CurrentTransducer nor CurrentSensor fall through to the "none"
        /// tooltip.
        /// </summary>
        private string GetCurrentSensorTypeTooltip(int sensorTypeId)
        {
            switch ((CurrentSensorTypes)sensorTypeId)
            {
                case Osprey.Common.DataContracts.CurrentSensorTypes.CurrentTransducer:
                    return ApplicationStrings.CurrentTransducerTooltip;
                case Osprey.Common.DataContracts.CurrentSensorTypes.CurrentSensor:
                    return ApplicationStrings.CurrentSensorTooltip;
                default:
                    return ApplicationStrings.NoneCurrentSensorTooltip;
            }
        }

        /// <summary>
        /// Called from the VoltageLevel, DeclaredVoltage and TopologyId setters, so the label
        /// follows any of its three inputs. Item1 of the helper's result is the display text and
        /// Item2 is the numeric difference.
        /// </summary>
        private void SetVoltageDifferenceLabel()
        {
            var diff =
                Osprey.Common.DataContracts.Framework.DataContractHelper.CalculateVoltageDifference(DeclaredVoltage, VoltageLevel, TopologyId);
            VoltageDifference = diff.Item1;

            // The limit is inclusive: a difference of 15 or -15 is valid, while 15.5 or -16 is
            // not.
            if (Math.Abs(diff.Item2) > 15)
            {
                IsDifferenceValid = false;
            }
            else
            {
                IsDifferenceValid = true;
            }
        }

        /// <summary>
        /// Called whenever VoltageLevel, TopologyId or VtRatio13 changes. Item1 is the display text
        /// and Item2 is the numeric secondary voltage.
        /// </summary>
        private void SetSecondaryVoltageLabel()
        {
            var sec =
                Osprey.Common.DataContracts.Framework.DataContractHelper.CalculateSecondaryVoltage(VoltageLevel, VtRatio13, TopologyId);
            SecondaryVoltage = sec.Item1;

            // Only magnitudes strictly between 60 and 600 are valid. For example, 60 and 600 are
            // rejected, while 61 and 599 pass.
            if (Math.Abs(sec.Item2) >= 600 || Math.Abs(sec.Item2) <= 60)
            {
                IsSecondaryVoltageValid = false;
            }
            else
            {
                IsSecondaryVoltageValid = true;
            }
        }

        /// <summary>
        /// Lists the five choices for the derived current channel, with None first. Labels come
        /// from the localized resources.
        /// </summary>
        private IList<CurrentChannelDescriptor> CreateCurrentChannelDescriptors()
        {
            return new[]
            {
                new CurrentChannelDescriptor(CurrentChannel.None, ApplicationStrings.CurrentChannel_None),
                new CurrentChannelDescriptor(CurrentChannel.I1, ApplicationStrings.CurrentChannel_I1),
                new CurrentChannelDescriptor(CurrentChannel.I2, ApplicationStrings.CurrentChannel_I2),
                new CurrentChannelDescriptor(CurrentChannel.I3, ApplicationStrings.CurrentChannel_I3),
                new CurrentChannelDescriptor(CurrentChannel.I4, ApplicationStrings.CurrentChannel_I4)
            };
        }
        #endregion

        #region Validation

        /// <summary>
        /// Each Validate* method has the name given in a CustomValidation attribute on the matching
        /// property, so renaming one requires changing that attribute string too. This one only
        /// requires a value.
        /// </summary>
        System.ComponentModel.DataAnnotations.ValidationResult ValidateDescription(string value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }

        /// <summary>
        /// A missing declared voltage fails here, which matches WriteToMeterPoint reading
        /// DeclaredVoltage.Value.
        /// </summary>
        System.ComponentModel.DataAnnotations.ValidationResult ValidateDeclaredVoltage(float? value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }


        /// <summary>
        /// Requires the channel 1–3 VT ratio, which WriteToMeterPoint reads unconditionally.
        /// </summary>
        System.ComponentModel.DataAnnotations.ValidationResult ValidateVtRatio13(float? value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }

        /// <summary>
        /// Requires the channel 4 VT ratio, which WriteToMeterPoint also reads unconditionally.
        /// </summary>
        System.ComponentModel.DataAnnotations.ValidationResult ValidateVtRatio4(float? value, string propertyName)
        {
            return ValidateValueIsRequired(value, propertyName);
        }

        /// <summary>
        /// Requires a value only while current measurement is enabled.
        /// </summary>
        System.ComponentModel.DataAnnotations.ValidationResult ValidateCtRatio13(float? value, string propertyName)
        {
            if (IsCurrentEnabled)
                return ValidateValueIsRequired(value, propertyName);
            else
            {
                // When current is disabled, null is written to this object's indexer entry for the
                // property before success is returned. This lets the IsCurrentEnabled setter reset
                // the ratio to null without being rejected.
                this[propertyName] = null;
                return System.ComponentModel.DataAnnotations.ValidationResult.Success;
            }
        }

        /// <summary>
        /// Same rule as ValidateCtRatio13, for channel 4.
        /// </summary>
        System.ComponentModel.DataAnnotations.ValidationResult ValidateCtRatio4(float? value, string propertyName)
        {
            if (IsCurrentEnabled)
                return ValidateValueIsRequired(value, propertyName);
            else
            {
                this[propertyName] = null;
                return System.ComponentModel.DataAnnotations.ValidationResult.Success;
            }
        }

        /// <summary>
        /// While current is enabled, the rated current is checked against a lower bound of 0. When
        /// disabled, any value passes.
        /// </summary>
        System.ComponentModel.DataAnnotations.ValidationResult ValidateRatedCurrent13(float? value, string propertyName)
        {
            if (IsCurrentEnabled)
                return ValidateValueIsGreaterThan(value, 0f, true, propertyName);
            else
            {
                this[propertyName] = null;
                return System.ComponentModel.DataAnnotations.ValidationResult.Success;
            }
        }

        /// <summary>
        /// Same rule as ValidateRatedCurrent13, for channel 4.
        /// </summary>
        System.ComponentModel.DataAnnotations.ValidationResult ValidateRatedCurrent4(float? value, string propertyName)
        {
            if (IsCurrentEnabled)
                return ValidateValueIsGreaterThan(value, 0f, true, propertyName);
            else
            {
                this[propertyName] = null;
                return System.ComponentModel.DataAnnotations.ValidationResult.Success;
            }
        }
        #endregion

        #region Bindable Properties

        /// <summary>
        /// Filled with the pairs built by CreateVoltageLevels. The int half is what the
        /// VoltageLevel property stores.
        /// </summary>
        public BindableCollection<Tuple<int, string>> VoltageLevels { get; private set; }
      
        public BindableCollection<MeterPointTopology> Topologies { get; private set; }

        public BindableCollection<CurrentSensorType> CurrentSensorTypes { get; private set; }

        /// <summary>
        /// Filled with the five entries from CreateCurrentChannelDescriptors.
        /// </summary>
        public BindableCollection<CurrentChannelDescriptor> CurrentChannelDescriptors { get; private set; }

        /// <summary>
        /// Read-only to the view. Change notification fires only when the text really differs.
        /// </summary>
        public string Name
        {
            get { return _name; }
            private set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        /// <summary>
        /// A value rejected by validation returns before assignment, so the previous description
        /// stays stored.
        /// </summary>
        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateDescription")]
        public string Description
        {
            get { return _description; }
            set
            {
                if (!Validate(value, () => Description))
                    return;

                if (_description != value)
                {
                    _description = value;
                    NotifyOfPropertyChange(() => Description);
                }
            }
        }

        /// <summary>
        /// Both derived labels are recomputed only after a real change, and only after the new
        /// level has been stored, because the helpers read VoltageLevel.
        /// </summary>
        public int VoltageLevel
        {
            get { return _voltageLevel; }
            set
            {
                if (!Validate(value, () => VoltageLevel))
                    return;

                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    NotifyOfPropertyChange(() => VoltageLevel);
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
            }
        }

        /// <summary>
        /// Only the voltage difference depends on the declared voltage, so the secondary voltage
        /// label is left untouched.
        /// </summary>
        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateDeclaredVoltage")]
        public float? DeclaredVoltage
        {
            get { return _declaredVoltage; }
            set
            {
                if (!Validate(value, () => DeclaredVoltage))
                    return;

                if (_declaredVoltage != value)
                {
                    _declaredVoltage = value;

                    NotifyOfPropertyChange(() => DeclaredVoltage);
                    SetVoltageDifferenceLabel();
                }
            }
        }

        public string VoltageDifference
        {
            get { return _voltageDifference; }
            set
            {
                if (_voltageDifference != value)
                {
                    _voltageDifference = value;
                    NotifyOfPropertyChange(() => VoltageDifference);
                }
            }
        }

        public string SecondaryVoltage
        {
            get { return _secondaryVoltage; }
            set
            {
                if (_secondaryVoltage != value)
                {
                    _secondaryVoltage = value;
                    NotifyOfPropertyChange(() => SecondaryVoltage);
                }
            }
        }

        public bool IsDifferenceValid
        {
            get { return _isDifferenceValid; }
            set
            {
                if (_isDifferenceValid != value)
                {
                    _isDifferenceValid = value;
                    NotifyOfPropertyChange(() => IsDifferenceValid);
                }
            }
        }

        public bool IsSecondaryVoltageValid
        {
            get { return _isSecondaryVoltageValid; }
            set
            {
                if (_isSecondaryVoltageValid != value)
                {
                    _isSecondaryVoltageValid = value;
                    NotifyOfPropertyChange(() => IsSecondaryVoltageValid);
                }
            }
        }

        /// <summary>
        /// Setting false does nothing. Setting true switches the frequency, swaps in the 50 Hz
        /// cycle-interval options and turns off the synchrophasor trend, so a previous choice
        /// cannot stay selected against the new list. The 60, 400 and 16.6 Hz setters below follow
        /// the same pattern.
        /// </summary>
        public bool Is50Hertz
        {
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz50; }
            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Hertz50;
                    SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor50Hz;
                    IsSynchroPhasorTrendEnabled = false;
                }
            }
        }

        public bool Is60Hertz
        {
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz60; }
            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Hertz60;
                    SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor60Hz;
                    IsSynchroPhasorTrendEnabled = false;
                }
            }
        }


        public bool Is400Hertz
        {
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz400; }
            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Hertz400;
                    SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor400Hz;
                    IsSynchroPhasorTrendEnabled = false;
                }
            }
        }

        public bool Is16_6Hertz
        {
            get { return SupplyFrequency == SupplyFrequenciesEnum.Hertz16_6; }
            set
            {
                if (value)
                {
                    SupplyFrequency = SupplyFrequenciesEnum.Hertz16_6;
                    SynchroPhasorTrendCycleIntervalOptions = SynchrophasorTrendCycleIntervalsFor16_6Hz;
                    IsSynchroPhasorTrendEnabled = false;
                }
            }
        }

        /// <summary>
        /// Topology is not validated. Both derived labels follow a change because both helpers take
        /// TopologyId.
        /// </summary>
        public int TopologyId
        {
            get { return _topologyId; }
            set
            {
                if (_topologyId != value)
                {
                    _topologyId = value;
                    NotifyOfPropertyChange(() => TopologyId);
                    SetVoltageDifferenceLabel();
                    SetSecondaryVoltageLabel();
                }
            }
        }

        /// <summary>
        /// Every assignment copies VtRatio13 into VtRatio4, even when unlinking and even when the
        /// value has not changed. IsVoltageChannel4Enabled is derived from this flag, so it is
        /// notified here as well.
        /// </summary>
        public bool IsVoltageChannel4Linked
        {
            get { return _isVoltageChannel4Linked; }
            set
            {
                _isVoltageChannel4Linked = value;
                // This copy still passes through VtRatio4's own validation, so a missing channel
                // 1–3 ratio can be rejected and leave VtRatio4 unchanged.
                this.VtRatio4 = this.VtRatio13;
                NotifyOfPropertyChange(() => IsVoltageChannel4Linked);
                NotifyOfPropertyChange(() => IsVoltageChannel4Enabled);
            }
        }

        public bool IsVoltageChannel4Enabled
        {
            get { return !IsVoltageChannel4Linked; }
        }

        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateVtRatio13")]
        public float? VtRatio13
        {
            get { return _vtRatio13; }
            set
            {
                if (!Validate(value, () => VtRatio13))
                    return;

                if (_vtRatio13 != value)
                {
                    _vtRatio13 = value;

                    NotifyOfPropertyChange(() => VtRatio13);

                    // While linked, channel 4 mirrors every accepted change to channel 1–3.
                    if (IsVoltageChannel4Linked)
                    {
                        VtRatio4 = value;
                    }

                    // Runs after VtRatio4 is updated and uses the new channel 1–3 ratio.
                    SetSecondaryVoltageLabel();
                }
            }
        }

        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateVtRatio4")]
        public float? VtRatio4
        {
            get { return _vtRatio4; }
            set
            {
                if (!Validate(value, () => VtRatio4))
                    return;

                if (_vtRatio4 != value)
                {
                    _vtRatio4 = value;
                    NotifyOfPropertyChange(() => VtRatio4);
                }
            }
        }

        /// <summary>
        /// The flag is stored before the resets so the CustomValidation methods see the new state.
        /// On disable, the null CT ratios are accepted. Rated currents are not reset here.
        /// </summary>
        public bool IsCurrentEnabled
        {
            get { return _isCurrentEnabled; }
            set
            {
                _isCurrentEnabled = value;

                CtRatio13 = null;
                CtRatio4 = null;
                // DerivedCurrentChannelId is set to 0 and then notified explicitly below.
                DerivedCurrentChannelId = 0;

                NotifyOfPropertyChange(() => IsCurrentEnabled);
                NotifyOfPropertyChange(() => IsCtRatioReadonly);
                NotifyOfPropertyChange(() => DerivedCurrentChannelId);
            }
        }

        /// <summary>
        /// Derived from IsCurrentEnabled, whose setter raises the notification for it.
        /// </summary>
        public bool IsCtRatioReadonly
        {
            get { return !IsCurrentEnabled; }
        }

        /// <summary>
        /// Notification is raised even when validation rejects the value or it is unchanged, so the
        /// bound control re-reads and shows the stored ratio instead of the typed text.
        /// </summary>
        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateCtRatio13")]
        public float? CtRatio13
        {
            get { return _ctRatio13; }
            set
            {
                if (Validate(value, () => CtRatio13))
                {
                    if (_ctRatio13 != value)
                    {
                        _ctRatio13 = value;
                    }
                }

                NotifyOfPropertyChange(() => CtRatio13);
            }
        }

        /// <summary>
        /// Same accept-then-always-notify pattern as CtRatio13, for channel 4.
        /// </summary>
        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateCtRatio4")]
        public float? CtRatio4
        {
            get { return _ctRatio4; }
            set
            {
                if (Validate(value, () => CtRatio4))
                {
                    if (_ctRatio4 != value)
                    {
                        _ctRatio4 = value;
                    }
                }
                    
                NotifyOfPropertyChange(() => CtRatio4);
            }
        }

        /// <summary>
        /// Same pattern as the CT ratios, with the check from ValidateRatedCurrent13.
        /// </summary>
        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateRatedCurrent13")]
        public float? RatedCurrent13
        {
            get { return _ratedCurrent13; }
            set
            {
                if (Validate(value, () => RatedCurrent13))
                {
                    if (_ratedCurrent13 != value)
                    {
                        _ratedCurrent13 = value;
                    }
                }
                NotifyOfPropertyChange(() => RatedCurrent13);
            }
        }

        /// <summary>
        /// Same pattern as RatedCurrent13, for channel 4.
        /// </summary>
        [CustomValidation(typeof(ConfigurationWorkspaceViewModel), "ValidateRatedCurrent4")]
        public float? RatedCurrent4
        {
            get { return _ratedCurrent4; }
            set
            {
                if (Validate(value, () => RatedCurrent4))
                {
                    if (_ratedCurrent4 != value)
                    {
                        _ratedCurrent4 = value;
                    }
                }
                NotifyOfPropertyChange(() => RatedCurrent4);
            }
        }

        /// <summary>
        /// There is no equality guard. Re-assigning the same id rebuilds the sensor list and resets
        /// the selection to its first entry, which overrides an earlier SetCurrentSensors13 choice.
        /// </summary>
        public int Current13SensorTypeId
        {
            get { return _current13SensorTypeId; }
            set
            {
                _current13SensorTypeId = value;
                NotifyOfPropertyChange(() => Current13SensorTypeId);
                // The unit shown next to the ratio depends on the sensor type, so it is refreshed
                // along with the id.
                NotifyOfPropertyChange(() => CurrentRatio13Unit);
                this.Current13SensorTypeTooltip = GetCurrentSensorTypeTooltip(value);
                switch (value)
                {
                    // Id 1 narrows the list to current transducer inputs and id 2 to current
                    // sensor inputs. Any other id leaves the current list and selection as they
                    // were. TransducerTypes must contain at least one input of the chosen kind, or
                    // indexing [0] throws.
                    case 1:
                        {
                            var newSensors13 = from t in TransducerTypes
                                               where t.InputType == HarmonicLinearization.InputTypes.CurrentTransducer
                                               select t;

                            this.CurrentSensors13 = new BindableCollection<HarmonicLinearization>(newSensors13);
                            this.SelectedCurrent13Sensor = this.CurrentSensors13[0];
                            break;
                        }
                    case 2:
                        {
                            var newSensors13 = from t in TransducerTypes
                                               where t.InputType == HarmonicLinearization.InputTypes.CurrentSensor
                                               select t;

                            this.CurrentSensors13 = new BindableCollection<HarmonicLinearization>(newSensors13);
                            this.SelectedCurrent13Sensor = this.CurrentSensors13[0];
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Set only from Current13SensorTypeId through GetCurrentSensorTypeTooltip.
        /// </summary>
        public string Current13SensorTypeTooltip
        {
            get { return _current13SensorTypeTooltip; }
            private set
            {
                if (_current13SensorTypeTooltip != value)
                {
                    _current13SensorTypeTooltip = value;
                    NotifyOfPropertyChange(() => Current13SensorTypeTooltip);
                }
            }
        }

        /// <summary>
        /// Mirrors Current13SensorTypeId for channel 4: it always rebuilds CurrentSensors4 for ids
        /// 1 and 2 and selects the first match.
        /// </summary>
        public int Current4SensorTypeId
        {
            get { return _current4SensorTypeId; }
            set
            {
                _current4SensorTypeId = value;
                NotifyOfPropertyChange(() => Current4SensorTypeId);
                NotifyOfPropertyChange(() => CurrentRatio4Unit);
                this.Current4SensorTypeTooltip = GetCurrentSensorTypeTooltip(value);
                // As for channels 1–3, there must be at least one transducer type of the chosen
                // input kind, because the first list entry is read directly.
                switch (value)
                {
                    case 1:
                        {
                            var newSensors4 = from t in TransducerTypes
                                              where t.InputType == HarmonicLinearization.InputTypes.CurrentTransducer
                                              select t;

                            this.CurrentSensors4 = new BindableCollection<HarmonicLinearization>(newSensors4);
                            this.SelectedCurrent4Sensor = this.CurrentSensors4[0];
                            break;
                        }
                    case 2:
                        {
                            var newSensors4 = from t in TransducerTypes
                                              where t.InputType == HarmonicLinearization.InputTypes.CurrentSensor
                                              select t;

                            this.CurrentSensors4 = new BindableCollection<HarmonicLinearization>(newSensors4);
                            this.SelectedCurrent4Sensor = this.CurrentSensors4[0];
                            break;
                        }
                }
            }
        }
        #endregion
    }
}
