/*
 * Wraps one monitor group DTO and builds one MonitorViewModel per prototype definition, all
 * sharing the same MeterPoint and MeteringConfig. The group and each monitor carry their own
 * included flag, and GetMonitorsToApply combines the two: a monitor is applied only if both it and
 * its group are included. ApplyDefaultValues picks a static helper by group type. Each helper
 * writes preset values into the monitor DTOs, reaching them either through GetMonitor for a
 * single-monitor group or through GetMonitorForChannel for channels 0 to 2. SetMonitor loads saved
 * values into the matching monitor by id and includes the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts;
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Wraps one monitor group and one view model per monitor definition; a group holds either a
    /// single monitor or one monitor per channel.
    /// </summary>
    public class MonitorGroupViewModel : PropertyChangedBase, IMonitorGroupViewModel
    {
        /// <summary>
        /// Starts false, so a new group is excluded until IsIncluded is set or SetMonitor is
        /// called.
        /// </summary>
        private bool _isIncluded;

        /// <summary>
        /// The prototypes list decides the Monitors list, and that list stays fixed afterwards; an
        /// empty list leaves the group with no monitors, so GetMonitor would throw.
        /// </summary>
        public MonitorGroupViewModel(MeterPoint meterPoint, MeteringConfig meteringConfig, MonitorGroup dto, IList<MonitorDefinition> prototypes)
        {
            // These references are kept for later reads. IsApplicable reads
            // MeteringConfig.CtRatios, and the frequency defaults read MeterPoint.SupplyFrequency,
            // so both see the values as they are at call time rather than at construction.
            DTO = dto;
            MeterPoint = meterPoint;
            MeteringConfig = meteringConfig;
            // ToList runs the projection once, so the same MonitorViewModel instances are returned
            // by every later lookup. Monitors keep the order of the prototypes list.
            Monitors = prototypes.Select(p => new MonitorViewModel(meterPoint, meteringConfig, p)).ToList();
        }

        #region Public Properties

        /// <summary>
        /// Read from the DTO on every access; this class raises no change notification for it.
        /// </summary>
        public string Name
        { get { return DTO.MonitorGroupName; } }

        /// <summary>
        /// Setting this never clears the included flags of the individual monitors, so unticking a
        /// group keeps their state for when it is ticked again.
        /// </summary>
        public bool IsIncluded
        {
            get { return _isIncluded; }
            set
            {
                // There is no equality check, so assigning the same value still runs the
                // single-monitor rule and raises the notification.
                _isIncluded = value;

                // A single-monitor group has no per-monitor choice, so its one monitor follows the
                // group in; it is not taken out again when the group is excluded.
                if (Monitors.Count == 1)
                    Monitors[0].IsIncluded = true;

                NotifyOfPropertyChange(() => IsIncluded);
            }
        }

        /// <summary>
        /// Current-based groups need at least one CT ratio in the metering config; a null or empty
        /// ratio array makes them inapplicable.
        /// </summary>
        public bool IsApplicable
        {
            get
            {
                // The type is read once into a local, so the two comparisons below test the same
                // value.
                var type = Type;

                // For example, a config holding four CT ratios makes a current exceedance group
                // applicable, while a config with CtRatios null does not.
                if ((type == MonitorGroupType.CurrentExceedance) || (type == MonitorGroupType.SignificantCurrentChange))
                    return MeteringConfig.CtRatios != null && MeteringConfig.CtRatios.Length > 0;

                // Every group type other than the two current-based ones is applicable whatever
                // the metering config holds.
                return true;
            }
        }

        public MonitorGroupType Type
        { get { return DTO.Type; } }

        #endregion

        #region Public Functions

        /// <summary>
        /// Only for single-monitor groups: it returns the first monitor and throws when there is
        /// none.
        /// </summary>
        public MonitorViewModel GetMonitor()
        {
            return Monitors[0];
        }

        /// <summary>
        /// Throws if no monitor, or more than one monitor, has this channel number.
        /// </summary>
        public MonitorViewModel GetMonitorForChannel(int number)
        {
            // The match is on the prototype's channel number, not on a position in the list, so
            // the prototypes may come in any order.
            return Monitors.Where(m => m.Prototype.Channel == number).Single();
        }

        /// <summary>
        /// Loading a saved monitor also includes the group; throws if its MonitorId matches no
        /// monitor, or more than one.
        /// </summary>
        public void SetMonitor(MeterMonitor value)
        {
            // The lookup runs first, so when the id does not match, the exception leaves both the
            // monitor and the group's included flag untouched. Setting IsIncluded afterwards also
            // forces a single monitor to be included.
            GetMonitorForMonitorId(value.MonitorId).Assign(value);
            IsIncluded = true;
        }

        /// <summary>
        /// Writes the standard thresholds and recording windows for this group type into the
        /// monitor DTOs, overwriting earlier values; an unlisted type throws.
        /// </summary>
        public void ApplyDefaultValues()
        {
            // Several pairs of group types, such as the full-cycle and RMS dip or swell variants,
            // share one helper and so get identical defaults.
            switch (DTO.Type)
            {
                case MonitorGroupType.ThreePhaseFullCycleVoltageDipOrSwell:
                case MonitorGroupType.ThreePhaseFullCycleRmsVoltageDipOrSwell:
                    ApplyDefaultValuesToThreePhaseVoltageDipOrSwell(this); break;
                case MonitorGroupType.ThreePhaseOneSixCycleVoltageDipOrSwell:
                case MonitorGroupType.ThreePhaseOneSixCycleRmsVoltageDipOrSwell:
                    ApplyDefaultValuesToThreePhaseMovingAverageVoltageDipOrSwell(this); break;
                case MonitorGroupType.ThreePhaseVoltageInterruption:
                    ApplyDefaultValuesToThreePhaseVoltageInterruption(this); break;
                case MonitorGroupType.TwoOutOfThreePhaseVoltageInterruption:
                    ApplyDefaultValuesToTwoOutOfThreePhaseVoltageInterruption(this); break;
                case MonitorGroupType.SinglePhaseFullCycleVoltageDipOrSwell:
                case MonitorGroupType.SinglePhaseFullCycleRmsVoltageDipOrSwell:
                    ApplyDefaultValuesToSinglePhaseVoltageDipOrSwell(this); break;
                case MonitorGroupType.SinglePhaseOneSixCycleVoltageDipOrSwell:
                case MonitorGroupType.SinglePhaseOneSixCycleRmsVoltageDipOrSwell:
                    ApplyDefaultValuesToSinglePhaseMovingAverageVoltageDipOrSwell(this); break;
                case MonitorGroupType.CurrentExceedance:
                    ApplyDefaultValuesToCurrentExceedance(this); break;
                case MonitorGroupType.RapidVoltageChange:
                    ApplyDefaultValuesToRapidVoltageChange(this); break;
                case MonitorGroupType.SignificantVoltageChange:
                    ApplyDefaultValuesToSignificantVoltageChange(this); break;
                case MonitorGroupType.SignificantCurrentChange:
                    ApplyDefaultValuesToSignificantCurrentChange(this); break;
                case MonitorGroupType.VoltageDistortion:
                    ApplyDefaultValuesToVoltageDistortion(this); break;
                case MonitorGroupType.VoltageUnbalance:
                    ApplyDefaultValuesToVoltageUnbalance(this); break;
                case MonitorGroupType.VoltageSpike:
                    ApplyDefaultValuesToVoltageSpike(this); break;
                case MonitorGroupType.VoltageFastTransient:
                    ApplyDefaultValuesToVoltageFastTransient(this); break;
                case MonitorGroupType.OverUnderFreqOnBlock:
                    ApplyDefaultValuesToOverUnderFreqOnBlock(this); break;
                case MonitorGroupType.VoltageRegulation:
                    ApplyDefaultValuesToVoltageRegulation(this); break;
                case MonitorGroupType.TrendingVoltageHarmonicDistortion:
                    ApplyDefaultValuesToTrendVoltageDistortion(this); break;
                case MonitorGroupType.TrendingVoltageUnbalance:
                    ApplyDefaultValuesToTrendVoltageUnbalance(this); break;
                case MonitorGroupType.MainsSignallingMonitoringVoltageLevel:
                    ApplyDefaultValuesToMainsSignalling(this); break;
                case MonitorGroupType.SignalDetection:
                    ApplyDefaultValuesToSignalDetection(this); break;
                case MonitorGroupType.DigitalIO:
                    ApplyDefaultValuesDigitalIO(this); break;
                default:
                    // Any group type without a case here throws, including a new enum member added
                    // without a matching helper.
                    throw new ArgumentException("Invalid monitor group type.");
            }
        }

        /// <summary>
        /// Returns an empty list for an excluded group, whatever its monitors' flags are, so
        /// nothing from it gets applied.
        /// </summary>
        public IList<MonitorViewModel> GetMonitorsToApply()
        {
            // A new list is returned on each call, so callers can change it without affecting this
            // group's monitors.
            if (!IsIncluded)
                return new List<MonitorViewModel>();

            // Only monitors whose own flag is set are returned, so an included group can still
            // yield an empty list.
            return Monitors.Where(mv => mv.IsIncluded).ToList();
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Thresholds here go in pairs around 100, for example 90 and 110; the four durations set
        /// the recording windows before and after the event starts and stops.
        /// </summary>
        private static void ApplyDefaultValuesToThreePhaseVoltageDipOrSwell(MonitorGroupViewModel monitorGroup)
        {
            // This writes the DTO directly and does not touch the monitor's IsIncluded. For a
            // single-monitor group, that flag is set through the group's IsIncluded setter
            // instead.
            var monitor = monitorGroup.GetMonitor().DTO;

            monitor.LowerThreshold = 90f;
            monitor.UpperThreshold = 110f;
            monitor.Hysteresis = 0.5f;
            monitor.HoldOff = 20;
            monitor.Waveforms = true;
            monitor.OneSixCycleRmsAndPhasors = true;
            monitor.PreStartDuration = 100;
            monitor.PostStartDuration = 1000;
            monitor.PreStopDuration = 100;
            monitor.PostStopDuration = 100;
        }

        /// <summary>
        /// The lower and upper limits straddle zero, -10 and 10, unlike the full-cycle variant,
        /// which uses 90 and 110.
        /// </summary>
        private static void ApplyDefaultValuesToThreePhaseMovingAverageVoltageDipOrSwell(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            monitor.LowerThreshold = -10f;
            monitor.UpperThreshold = 10f;
            monitor.Hysteresis = 0.5f;
            monitor.HoldOff = 20;
            monitor.Waveforms = true;
            monitor.OneSixCycleRmsAndPhasors = true;
            monitor.PreStartDuration = 100;
            monitor.PostStartDuration = 1000;
            monitor.PreStopDuration = 100;
            monitor.PostStopDuration = 100;
        }

        /// <summary>
        /// Only a lower threshold is set; the upper one is cleared to null because an interruption
        /// is detected only as a drop.
        /// </summary>
        private static void ApplyDefaultValuesToThreePhaseVoltageInterruption(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            // The lower threshold is 10 here, against 30 in the two-out-of-three variant below.
            // Every other value matches.
            monitor.LowerThreshold = 10f;
            monitor.UpperThreshold = null;
            monitor.Hysteresis = 0.5f;
            monitor.HoldOff = 20;
            monitor.Waveforms = true;
            monitor.OneSixCycleRmsAndPhasors = true;
            monitor.PreStartDuration = 100;
            monitor.PostStartDuration = 1000;
            monitor.PreStopDuration = 100;
            monitor.PostStopDuration = 100;
        }

        private static void ApplyDefaultValuesToTwoOutOfThreePhaseVoltageInterruption(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            // This is identical to the three-phase interruption defaults except for the lower
            // threshold of 30.
            monitor.LowerThreshold = 30f;
            monitor.UpperThreshold = null;
            monitor.Hysteresis = 0.5f;
            monitor.HoldOff = 20;
            monitor.Waveforms = true;
            monitor.OneSixCycleRmsAndPhasors = true;
            monitor.PreStartDuration = 100;
            monitor.PostStartDuration = 1000;
            monitor.PreStopDuration = 100;
            monitor.PostStopDuration = 100;
        }

        /// <summary>
        /// Expects monitors on channels 0, 1 and 2; a missing or duplicated channel makes
        /// GetMonitorForChannel throw.
        /// </summary>
        private static void ApplyDefaultValuesToSinglePhaseVoltageDipOrSwell(MonitorGroupViewModel monitorGroup)
        {
            // Exactly channels 0, 1 and 2 are visited. A monitor on any other channel is neither
            // included nor changed.
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                // Only the monitor's own flag is set; the group stays excluded until its
                // IsIncluded is set. Once it is, GetMonitorsToApply returns all three monitors.
                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = 90f;
                monitor.DTO.UpperThreshold = 110f;
                monitor.DTO.Hysteresis = 0.5f;
                monitor.DTO.HoldOff = 20;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        private static void ApplyDefaultValuesToSinglePhaseMovingAverageVoltageDipOrSwell(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                // These values are the same as the full-cycle single-phase defaults except for the
                // thresholds of -10 and 10 instead of 90 and 110.
                monitor.DTO.LowerThreshold = -10f;
                monitor.DTO.UpperThreshold = 10f;
                monitor.DTO.Hysteresis = 0.5f;
                monitor.DTO.HoldOff = 20;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        /// <summary>
        /// No thresholds are set here; those depend on the CT ratios this group needs to be
        /// applicable.
        /// </summary>
        private static void ApplyDefaultValuesToCurrentExceedance(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);

                monitor.IsIncluded = true;
                monitor.DTO.Hysteresis = 0.5f;
                // The hold-off is 10 here, against 20 in the voltage dip and swell defaults.
                monitor.DTO.HoldOff = 10;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        /// <summary>
        /// Only the upper limit is set, and there is no hold-off, so HoldOff keeps whatever value
        /// it had.
        /// </summary>
        private static void ApplyDefaultValuesToRapidVoltageChange(MonitorGroupViewModel monitorGroup)
        {
            // Waveforms is not set either, so both it and HoldOff keep their earlier values.
            var monitor = monitorGroup.GetMonitor().DTO;

            monitor.UpperThreshold = 3f;
            monitor.Hysteresis = 0.5f;
            monitor.OneSixCycleRmsAndPhasors = true;
            monitor.PreStartDuration = 100;
            monitor.PostStartDuration = 2000;
            monitor.PreStopDuration = 2000;
            monitor.PostStopDuration = 100;
        }

        private static void ApplyDefaultValuesToSignificantVoltageChange(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);

                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = -2f;
                monitor.DTO.UpperThreshold = 2f;
                monitor.DTO.Hysteresis = 0.5f;
                monitor.DTO.HoldOff = 10;
                // Only the two significant-change helpers set PassbandFrequency, both to 25.
                monitor.DTO.PassbandFrequency = 25;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        private static void ApplyDefaultValuesToSignificantCurrentChange(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                // These values mirror the significant voltage change defaults except that no
                // thresholds are set, as in the current exceedance defaults.
                var monitor = monitorGroup.GetMonitorForChannel(i);

                monitor.IsIncluded = true;
                monitor.DTO.Hysteresis = 0.5f;
                monitor.DTO.HoldOff = 10;
                monitor.DTO.PassbandFrequency = 25;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        private static void ApplyDefaultValuesToVoltageDistortion(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);

                monitor.IsIncluded = true;
                // This uses the block-based capture flags instead of Waveforms. Each recording
                // window is fifty times longer than the 100 and 1000 used by the event-based dip
                // and swell defaults.
                monitor.DTO.UpperThreshold = 8f;
                monitor.DTO.Hysteresis = 0.5f;
                monitor.DTO.HoldOff = 500;
                monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = true;
                monitor.DTO.TenTwelveCycleBlockHarmonics = true;
                monitor.DTO.PreStartDuration = 5000;
                monitor.DTO.PostStartDuration = 50000;
                monitor.DTO.PreStopDuration = 5000;
                monitor.DTO.PostStopDuration = 5000;
            }
        }

        private static void ApplyDefaultValuesToVoltageUnbalance(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            // This is the single-monitor counterpart of the distortion defaults. It sets only the
            // block RMS flag and no harmonics flag.
            monitor.UpperThreshold = 2f;
            monitor.Hysteresis = 0.5f;
            monitor.HoldOff = 500;
            monitor.TenTwelveCycleBlockRmsAndPhasors = true;
            monitor.PreStartDuration = 5000;
            monitor.PostStartDuration = 50000;
            monitor.PreStopDuration = 5000;
            monitor.PostStopDuration = 5000;
        }

        private static void ApplyDefaultValuesToVoltageSpike(MonitorGroupViewModel monitorGroup)
        {
            // The thresholds are peak values taken from an RMS figure: 150 × √2 ≈ 212.13.
            float sqrt2 = (float)Math.Sqrt(2.0);

            // Neither hysteresis nor hold-off is set for spikes, so both keep their earlier
            // values.
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);

                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = -150f * sqrt2;
                monitor.DTO.UpperThreshold = 150f * sqrt2;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        private static void ApplyDefaultValuesToVoltageFastTransient(MonitorGroupViewModel monitorGroup)
        {
            float sqrt2 = (float)Math.Sqrt(2.0);

            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);

                monitor.IsIncluded = true;
                // As with spikes, the limits are peak values: 50 × 1.4142135 gives about ±70.71.
                monitor.DTO.LowerThreshold = -50f * sqrt2;
                monitor.DTO.UpperThreshold = 50f * sqrt2;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        private static void ApplyDefaultValuesToOverUnderFreqOnBlock(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            // The limits follow the supply frequency; for 50 Hz that gives 50 ± 1.25. Any other
            // value leaves both thresholds unchanged.
            switch (monitorGroup.MeterPoint.SupplyFrequency)
            {
                case SupplyFrequenciesEnum.Hz50: monitor.LowerThreshold = 48.75f; monitor.UpperThreshold = 51.25f; break;
                case SupplyFrequenciesEnum.Hz60: monitor.LowerThreshold = 58.75f; monitor.UpperThreshold = 61.25f; break;
                // The 400 Hz band is ±10, which gives 390 and 410.
                case SupplyFrequenciesEnum.Hz400: monitor.LowerThreshold = 390f; monitor.UpperThreshold = 410f; break;
                case SupplyFrequenciesEnum.Hz16Point7: monitor.LowerThreshold = 16.25f; monitor.UpperThreshold = 17.08f; break;
            }

            // This hysteresis of 0.01 is much smaller than the 0.5 used by the voltage monitors.
            // The post-start window of 600000 is the longest set anywhere in this class.
            monitor.Hysteresis = 0.01f;
            monitor.HoldOff = 500;
            monitor.TenTwelveCycleBlockRmsAndPhasors = true;
            monitor.PreStartDuration = 5000;
            monitor.PostStartDuration = 600000;
            monitor.PreStopDuration = 5000;
            monitor.PostStopDuration = 5000;
        }

        /// <summary>
        /// Only the thresholds and hysteresis are set; no recording options or durations are
        /// touched.
        /// </summary>
        private static void ApplyDefaultValuesToVoltageRegulation(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);

                // Unlike the single-monitor helpers, this one sets each channel monitor's included
                // flag.
                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = 90f;
                monitor.DTO.UpperThreshold = 110f;
                monitor.DTO.Hysteresis = 0.5f;
            }
        }

        private static void ApplyDefaultValuesToTrendVoltageDistortion(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);

                monitor.IsIncluded = true;
                // This keeps the upper threshold of 8 used by the event-based distortion defaults
                // but uses a hysteresis of 0.1 instead of 0.5. No recording options or windows are
                // set.
                monitor.DTO.UpperThreshold = 8f;
                monitor.DTO.Hysteresis = 0.1f;
            }
        }

        private static void ApplyDefaultValuesToTrendVoltageUnbalance(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            // Only these two fields are written; hold-off, capture flags and windows keep their
            // earlier values.
            monitor.UpperThreshold = 2f;
            monitor.Hysteresis = 0.1f;
        }

        private static void ApplyDefaultValuesToMainsSignalling(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            // The post-start window of 120000 is shorter than the 600000 used by the frequency
            // defaults but longer than any voltage-event window.
            monitor.UpperThreshold = 0.3f;
            monitor.Hysteresis = 0.1f;
            monitor.HoldOff = 500;
            monitor.TenTwelveCycleBlockRmsAndPhasors = true;
            monitor.TenTwelveCycleBlockHarmonics = true;
            monitor.PreStartDuration = 5000;
            monitor.PostStartDuration = 120000;
            monitor.PreStopDuration = 5000;
            monitor.PostStopDuration = 5000;
        }

        private static void ApplyDefaultValuesToSignalDetection(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            // A hysteresis of 1 is the largest in this class. No hold-off or capture flag is set.
            monitor.UpperThreshold = 2.5f;
            monitor.Hysteresis = 1f;
            monitor.PreStartDuration = 100;
            monitor.PostStartDuration = 1000;
            monitor.PreStopDuration = 100;
            monitor.PostStopDuration = 100;
        }

        /// <summary>
        /// Only the recording windows are set; thresholds and capture flags keep their current
        /// values.
        /// </summary>
        private static void ApplyDefaultValuesDigitalIO(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.GetMonitor().DTO;

            monitor.PreStartDuration = 100;
            monitor.PostStartDuration = 1000;
            monitor.PreStopDuration = 100;
            monitor.PostStopDuration = 100;
        }

        private MonitorViewModel GetMonitorForMonitorId(int id)
        {
            // Single throws if no monitor, or more than one, has this id. SetMonitor relies on
            // this to reject unknown saved monitors.
            return Monitors.Single(m => m.DTO.MonitorId == id);
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Set only in the constructor and never replaced afterwards.
        /// </summary>
        private MonitorGroup DTO
        { get; set; }

        /// <summary>
        /// The list is built once from the prototypes. Its length decides whether the
        /// single-monitor rules in IsIncluded and GetMonitor apply.
        /// </summary>
        private IList<MonitorViewModel> Monitors
        { get; set; }

        private MeterPoint MeterPoint
        { get; set; }

        private MeteringConfig MeteringConfig
        { get; set; }

        #endregion
    }
}
