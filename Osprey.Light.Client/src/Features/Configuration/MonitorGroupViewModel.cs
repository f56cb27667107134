/*
 * Builds the editable view of one monitor group for a meter point and wraps each monitor prototype
 * in its own MonitorViewModel. The group's type decides which monitors a lookup reaches and which
 * default settings ApplyDefaultValues writes into their DTOs. Some types take a single monitor,
 * picked by ReplicateNum or as the first one; the others walk channels 0 to 2 and include each of
 * them. Group and monitor inclusion together decide what GetMonitorsToApply returns. ReplicateNum
 * also drives the display names, and its setter raises change notifications for the names that
 * depend on it.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Osprey.Common.DataContracts;


namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// Derives from Caliburn.Micro's PropertyChangedBase, which supplies the NotifyOfPropertyChange
    /// and IsNotifying members used by the setters below.
    /// </summary>
    public class MonitorGroupViewModel: Caliburn.Micro.PropertyChangedBase, IMonitorGroupViewModel
    {
        /// <summary>
        /// Backing field for IsIncluded; it starts false, so a new group is excluded until it is
        /// set.
        /// </summary>
        private bool _isIncluded;
        /// <summary>
        /// Backing field for ReplicateNum, a 1-based position among the group's monitors, or null
        /// when the group is not replicated.
        /// </summary>
        private int? _replicateNum;

        /// <summary>
        /// The replicateNum argument goes through the ReplicateNum setter, so the name
        /// notifications fire there only when the value differs from the initial null.
        /// </summary>
        public MonitorGroupViewModel(MeterPoint meterPoint, MeteringConfigExt meteringConfig, MonitorGroup dto, IList<MonitorDefinition> prototypes, int? replicateNum = null)
        {
            DTO = dto;
            MeterPoint = meterPoint;
            MeteringConfig = meteringConfig;
            // Creates one monitor view model per prototype in prototype order, so the index-based
            // lookups below follow the order of prototypes.
            Monitors = prototypes.Select(p => new MonitorViewModel(meterPoint, meteringConfig, p)).ToList();
            ReplicateNum = replicateNum;
        }

        /// <summary>
        /// Returns the first monitor; an empty group makes the list indexer throw.
        /// </summary>
        public MonitorViewModel GetMonitor()
        {
            return Monitors[0];
        }

        /// <summary>
        /// Returns null instead of throwing when the index is past the end; for example, with 3
        /// monitors index 3 gives null and index 2 gives the third.
        /// </summary>
        public MonitorViewModel GetMonitorAt(int monitorIndex = 0)
        {
            return Monitors.Count() > monitorIndex ? Monitors[monitorIndex] : null;
        }

        /// <summary>
        /// Single throws if no monitor, or more than one, has a prototype on this channel, so
        /// channel-based defaults need exactly one monitor per channel.
        /// </summary>
        public MonitorViewModel GetMonitorForChannel(int number)
        {
            return Monitors.Where(m => m.Prototype.Channel == number).Single();
        }

        /// <summary>
        /// Finds the monitor whose DTO MonitorId matches the incoming value and passes the value to
        /// that monitor's Assign; an unknown or duplicated id throws from Single.
        /// </summary>
        public void SetMonitor(MeterMonitor value)
        {
            GetMonitorForMonitorId(value.MonitorId).Assign(value);

            // Loading a stored monitor also includes the whole group, so GetMonitorsToApply will
            // report it.
            IsIncluded = true;
        }

        /// <summary>
        /// Picks a default-setting routine by the group type from the DTO; several types and their
        /// Alt variants share one routine.
        /// </summary>
        public void ApplyDefaultValues()
        {
            switch (DTO.Type)
            {
                case MonitorGroupType.ThreePhaseVoltageDipOrSwell:
                case MonitorGroupType.ThreePhaseVoltageDipOrSwellAlt:
                    ApplyDefaultValuesToThreePhaseVoltageDipOrSwell(this);
                    break;
                case MonitorGroupType.ThreePhaseMovingAverageVoltageDipOrSwell:
                case MonitorGroupType.ThreePhaseMovingAverageVoltageDipOrSwellAlt:
                    ApplyDefaultValuesToThreePhaseMovingAverageVoltageDipOrSwell(this);
                    break;
                case MonitorGroupType.ThreePhaseVoltageInterruption:
                    ApplyDefaultValuesToThreePhaseVoltageInterruption(this);
                    break;
                case MonitorGroupType.TwoOutOfThreePhaseVoltageInterruption:
                    ApplyDefaultValuesToTwoOutOfThreePhaseVoltageInterruption(this);
                    break;
                case MonitorGroupType.VoltageDipOrSwell:
                case MonitorGroupType.VoltageDipOrSwellAlt:
                    ApplyDefaultValuesToSinglePhaseVoltageDipOrSwell(this);
                    break;
                case MonitorGroupType.MovingAverageVoltageDipOrSwell:
                case MonitorGroupType.MovingAverageVoltageDipOrSwellAlt:
                    ApplyDefaultValuesToSinglePhaseMovingAverageVoltageDipOrSwell(this);
                    break;
                case MonitorGroupType.CurrentExceedance:
                    ApplyDefaultValuesToCurrentExceedance(this);
                    break;
                case MonitorGroupType.RapidVoltageChange:
                    ApplyDefaultValuesToRapidVoltageChange(this);
                    break;
                case MonitorGroupType.SignificantVoltageChange:
                    ApplyDefaultValuesToSignificantVoltageChange(this);
                    break;
                case MonitorGroupType.SignificantCurrentChange:
                    ApplyDefaultValuesToSignificantCurrentChange(this);
                    break;
                case MonitorGroupType.VoltageDistortion:
                    ApplyDefaultValuesToVoltageDistortion(this);
                    break;
                case MonitorGroupType.VoltageUnbalance:
                    ApplyDefaultValuesToVoltageUnbalance(this);
                    break;
                case MonitorGroupType.VoltageSpike:
                    ApplyDefaultValuesToVoltageSpike(this);
                    break;
                case MonitorGroupType.VoltageFastTransient:
                    ApplyDefaultValuesToVoltageFastTransient(this);
                    break;
                case MonitorGroupType.OverUnderFreqOnBlock:
                    ApplyDefaultValuesToOverUnderFreqOnBlock(this);
                    break;
                case MonitorGroupType.VoltageRegulation:
                    ApplyDefaultValuesToVoltageRegulation(this);
                    break;
                case MonitorGroupType.TrendVoltageDistortion:
                    ApplyDefaultValuesToTrendVoltageDistortion(this);
                    break;
                case MonitorGroupType.TrendVoltageUnbalance:
                    ApplyDefaultValuesToTrendVoltageUnbalance(this);
                    break;
                case MonitorGroupType.MainsSignalling:
                    ApplyDefaultValuesToMainsSignalling(this);
                    break;
                case MonitorGroupType.SignalDetection:
                    ApplyDefaultValuesToSignalDetection(this);
                    break;
                case MonitorGroupType.DigitalIO:
                    ApplyDefaultValuesDigitalIO(this);
                    break;
                case MonitorGroupType.SynchroPhasorRawFrequency:
                    ApplyDefaultValuesToOverUnderFreqOnPhasor(this);
                    break;
                case MonitorGroupType.OscillationPhasorVoltage:
                    ApplyDefaultValuesToOscillationPhasor(this);
                    break;
                // Any group type without a defaults routine ends here with an ArgumentException,
                // so each new group type needs its own case.
                default:
                    throw new ArgumentException("Invalid monitor group type.");
            }
        }

        /// <summary>
        /// Builds a new list each call; it is empty while the group is excluded, even if some
        /// monitors are marked as included.
        /// </summary>
        public IList<MonitorViewModel> GetMonitorsToApply()
        {
            return IsIncluded ? Monitors.Where(mv => mv.IsIncluded).ToList() : new List<MonitorViewModel>();
        }

        /// <summary>
        /// Writes defaults only to the chosen monitor and leaves its IsIncluded as it is. With
        /// ReplicateNum 2, GetMonitorAt(1) picks the second monitor; with no ReplicateNum, the
        /// first monitor is used.
        /// </summary>
        private static void ApplyDefaultValuesToThreePhaseVoltageDipOrSwell(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.LowerThreshold = 90;
            monitor.DTO.UpperThreshold = 110;
            monitor.DTO.Hysteresis = 0.5F;
            monitor.DTO.HoldOff = 20;
            monitor.DTO.Waveforms = true;
            monitor.DTO.OneSixCycleRmsAndPhasors = true;
            monitor.DTO.PreStartDuration = 100;
            monitor.DTO.PostStartDuration = 1000;
            monitor.DTO.PreStopDuration = 100;
            monitor.DTO.PostStopDuration = 100;
        }

        /// <summary>
        /// Same monitor choice as the three-phase dip/swell routine, with thresholds of -10 and 10
        /// instead of 90 and 110.
        /// </summary>
        private static void ApplyDefaultValuesToThreePhaseMovingAverageVoltageDipOrSwell(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.LowerThreshold = -10;
            monitor.DTO.UpperThreshold = 10;
            monitor.DTO.Hysteresis = 0.5F;
            monitor.DTO.HoldOff = 20;
            monitor.DTO.Waveforms = true;
            monitor.DTO.OneSixCycleRmsAndPhasors = true;
            monitor.DTO.PreStartDuration = 100;
            monitor.DTO.PostStartDuration = 1000;
            monitor.DTO.PreStopDuration = 100;
            monitor.DTO.PostStopDuration = 100;
        }

        /// <summary>
        /// Sets only a lower threshold of 10; the other settings match the three-phase dip/swell
        /// routine.
        /// </summary>
        private static void ApplyDefaultValuesToThreePhaseVoltageInterruption(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.LowerThreshold = 10;
            // Clearing UpperThreshold removes any value set before, so the upper limit is
            // deliberately left empty.
            monitor.DTO.UpperThreshold = null;
            monitor.DTO.Hysteresis = 0.5F;
            monitor.DTO.HoldOff = 20;
            monitor.DTO.Waveforms = true;
            monitor.DTO.OneSixCycleRmsAndPhasors = true;
            monitor.DTO.PreStartDuration = 100;
            monitor.DTO.PostStartDuration = 1000;
            monitor.DTO.PreStopDuration = 100;
            monitor.DTO.PostStopDuration = 100;
        }

        /// <summary>
        /// Same as the three-phase interruption routine except for a lower threshold of 30.
        /// </summary>
        private static void ApplyDefaultValuesToTwoOutOfThreePhaseVoltageInterruption(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.LowerThreshold = 30;
            monitor.DTO.UpperThreshold = null;
            monitor.DTO.Hysteresis = 0.5F;
            monitor.DTO.HoldOff = 20;
            monitor.DTO.Waveforms = true;
            monitor.DTO.OneSixCycleRmsAndPhasors = true;
            monitor.DTO.PreStartDuration = 100;
            monitor.DTO.PostStartDuration = 1000;
            monitor.DTO.PreStopDuration = 100;
            monitor.DTO.PostStopDuration = 100;
        }

        /// <summary>
        /// Unlike the single-monitor routines, this marks each of the monitors on channels 0, 1 and
        /// 2 as included and gives each the same settings.
        /// </summary>
        private static void ApplyDefaultValuesToSinglePhaseVoltageDipOrSwell(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = 90;
                monitor.DTO.UpperThreshold = 110;
                monitor.DTO.Hysteresis = 0.5F;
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
        /// Per-channel version of the moving-average defaults: includes channels 0 to 2 and sets
        /// thresholds of -10 and 10 on each.
        /// </summary>
        private static void ApplyDefaultValuesToSinglePhaseMovingAverageVoltageDipOrSwell(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = -10;
                monitor.DTO.UpperThreshold = 10;
                monitor.DTO.Hysteresis = 0.5F;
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
        /// Sets no thresholds, so any existing LowerThreshold and UpperThreshold on channels 0 to 2
        /// stay as they were; HoldOff here is 10, not 20.
        /// </summary>
        private static void ApplyDefaultValuesToCurrentExceedance(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.Hysteresis = 0.5F;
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
        /// Single-monitor routine with only an upper threshold; it sets no HoldOff or Waveforms,
        /// and its PostStart and PreStop durations are 2000.
        /// </summary>
        private static void ApplyDefaultValuesToRapidVoltageChange(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.UpperThreshold = 3;
            monitor.DTO.Hysteresis = 0.5F;
            monitor.DTO.OneSixCycleRmsAndPhasors = true;
            monitor.DTO.PreStartDuration = 100;
            monitor.DTO.PostStartDuration = 2000;
            monitor.DTO.PreStopDuration = 2000;
            monitor.DTO.PostStopDuration = 100;
        }

        /// <summary>
        /// Includes channels 0 to 2 with symmetric thresholds of -2 and 2 and a PassbandFrequency
        /// of 25.
        /// </summary>
        private static void ApplyDefaultValuesToSignificantVoltageChange(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = -2;
                monitor.DTO.UpperThreshold = 2;
                monitor.DTO.Hysteresis = 0.5F;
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

        /// <summary>
        /// Current counterpart of the significant-change defaults: it keeps PassbandFrequency 25
        /// but leaves the thresholds untouched.
        /// </summary>
        private static void ApplyDefaultValuesToSignificantCurrentChange(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.Hysteresis = 0.5F;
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

        /// <summary>
        /// Includes channels 0 to 2 and enables both the 10/12-cycle block RMS and harmonics
        /// recording, with durations ten to a hundred times those of the waveform-based groups.
        /// </summary>
        private static void ApplyDefaultValuesToVoltageDistortion(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.UpperThreshold = 8;
                monitor.DTO.Hysteresis = 0.5F;
                monitor.DTO.HoldOff = 500;
                monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = true;
                monitor.DTO.TenTwelveCycleBlockHarmonics = true;
                monitor.DTO.PreStartDuration = 5000;
                monitor.DTO.PostStartDuration = 50000;
                monitor.DTO.PreStopDuration = 5000;
                monitor.DTO.PostStopDuration = 5000;
            }
        }

        /// <summary>
        /// Single-monitor block defaults with an upper threshold of 2; unlike voltage distortion,
        /// harmonics recording is not switched on.
        /// </summary>
        private static void ApplyDefaultValuesToVoltageUnbalance(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.UpperThreshold = 2;
            monitor.DTO.Hysteresis = 0.5F;
            monitor.DTO.HoldOff = 500;
            monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = true;

            monitor.DTO.PreStartDuration = 5000;
            monitor.DTO.PostStartDuration = 50000;
            monitor.DTO.PreStopDuration = 5000;
            monitor.DTO.PostStopDuration = 5000;
        }

        /// <summary>
        /// Includes channels 0 to 2 with symmetric thresholds scaled by the square root of two and
        /// no Hysteresis or HoldOff.
        /// </summary>
        private static void ApplyDefaultValuesToVoltageSpike(MonitorGroupViewModel monitorGroup)
        {
            // Worked value: 150 × 1.41421 gives thresholds of about -212.13 and 212.13.
            var SQRT2 = (float)Math.Sqrt(2);
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = -150 * SQRT2;
                monitor.DTO.UpperThreshold = 150 * SQRT2;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        /// <summary>
        /// Same as the spike routine with a factor of 50, so the thresholds come to about -70.71
        /// and 70.71.
        /// </summary>
        private static void ApplyDefaultValuesToVoltageFastTransient(MonitorGroupViewModel monitorGroup)
        {
            var SQRT2 = (float)Math.Sqrt(2);
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = -50 * SQRT2;
                monitor.DTO.UpperThreshold = 50 * SQRT2;
                monitor.DTO.Waveforms = true;
                monitor.DTO.OneSixCycleRmsAndPhasors = true;
                monitor.DTO.PreStartDuration = 100;
                monitor.DTO.PostStartDuration = 1000;
                monitor.DTO.PreStopDuration = 100;
                monitor.DTO.PostStopDuration = 100;
            }
        }

        /// <summary>
        /// Thresholds follow the meter point's supply frequency; for example 50 Hz gives 48.75 to
        /// 51.25, a band of ±1.25 Hz.
        /// </summary>
        private static void ApplyDefaultValuesToOverUnderFreqOnBlock(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            // A SupplyFrequency that matches none of these four cases leaves both thresholds as
            // they were, while the settings after the switch are still written.
            switch (monitorGroup.MeterPoint.SupplyFrequency)
            {
                case SupplyFrequenciesEnum.Hertz50:
                    monitor.DTO.LowerThreshold = 48.75F;
                    monitor.DTO.UpperThreshold = 51.25F;
                    break;
                case SupplyFrequenciesEnum.Hertz60:
                    monitor.DTO.LowerThreshold = 58.75F;
                    monitor.DTO.UpperThreshold = 61.25F;
                    break;
                case SupplyFrequenciesEnum.Hertz400:
                    monitor.DTO.LowerThreshold = 390;
                    monitor.DTO.UpperThreshold = 410;
                    break;
                case SupplyFrequenciesEnum.Hertz16_6:
                    monitor.DTO.LowerThreshold = 16.25F;
                    monitor.DTO.UpperThreshold = 17.08F;
                    break;
            }
            // The remaining settings do not depend on supply frequency; PostStartDuration 600000
            // is the longest in this file.
            monitor.DTO.Hysteresis = 0.01F;
            monitor.DTO.HoldOff = 500;
            monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = true;

            monitor.DTO.PreStartDuration = 5000;
            monitor.DTO.PostStartDuration = 600000;
            monitor.DTO.PreStopDuration = 5000;
            monitor.DTO.PostStopDuration = 5000;
        }

        /// <summary>
        /// Uses the same frequency bands as the block routine, but records phasors instead of block
        /// RMS or waveforms, with HoldOff 0.
        /// </summary>
        private static void ApplyDefaultValuesToOverUnderFreqOnPhasor(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();

            switch(monitorGroup.MeterPoint.SupplyFrequency)
            {
                case SupplyFrequenciesEnum.Hertz50:
                    monitor.DTO.LowerThreshold = 48.75F;
                    monitor.DTO.UpperThreshold = 51.25F;
                    break;
                case SupplyFrequenciesEnum.Hertz60:
                    monitor.DTO.LowerThreshold = 58.75F;
                    monitor.DTO.UpperThreshold = 61.25F;
                    break;
                case SupplyFrequenciesEnum.Hertz400:
                    monitor.DTO.LowerThreshold = 390;
                    monitor.DTO.UpperThreshold = 410;
                    break;
                case SupplyFrequenciesEnum.Hertz16_6:
                    monitor.DTO.LowerThreshold = 16.25F;
                    monitor.DTO.UpperThreshold = 17.08F;
                    break;
            }
            monitor.DTO.Hysteresis = 0.01F;
            monitor.DTO.HoldOff = 0;
            monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = false;
            monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = false;

            // Every phasor and wave store period, start and stop, before and after, is set to the
            // same 30000.
            monitor.DTO.PhasorStartPreStorePeriod = 30000;
            monitor.DTO.PhasorStartPostStorePeriod = 30000;
            monitor.DTO.PhasorStopPreStorePeriod = 30000;
            monitor.DTO.PhasorStopPostStorePeriod = 30000;

            monitor.DTO.WaveStartPreStorePeriod = 30000;
            monitor.DTO.WaveStartPostStorePeriod = 30000;
            monitor.DTO.WaveStopPreStorePeriod = 30000;
            monitor.DTO.WaveStopPostStorePeriod = 30000;

            monitor.DTO.Phasors = true;
            monitor.DTO.Waveforms = false;

            monitor.DTO.PreStartDuration = 5000;
            monitor.DTO.PostStartDuration = 600000;
            monitor.DTO.PreStopDuration = 5000;
            monitor.DTO.PostStopDuration = 5000;
        }

        /// <summary>
        /// Chooses the monitor by MonitorId, not by position: ReplicateNum 1 to 7 maps through the
        /// switch to a fixed id, and the monitor is also marked as included.
        /// </summary>
        private static void ApplyDefaultValuesToOscillationPhasor(MonitorGroupViewModel monitorGroup)
        {
            // Starting value for the id, kept when ReplicateNum is null or outside 1 to 7, so
            // those cases use the same monitor as replicate 1.
            int monitorID = 94;

            switch( monitorGroup.ReplicateNum)
            {
                case 1:
                    monitorID = 94;
                    break;
                case 2:
                    monitorID = 95;
                    break;
                case 3:
                    monitorID = 96;
                    break;
                case 4:
                    monitorID = 99;
                    break;
                case 5:
                    monitorID = 100;
                    break;
                case 6:
                    monitorID = 101;
                    break;
                case 7:
                    monitorID = 102;
                    break;
            }

            // Single throws unless exactly one monitor in this group carries the chosen id.
            MonitorViewModel monitor = monitorGroup.GetMonitorForMonitorId(monitorID);

            
            monitor.IsIncluded = true;
            monitor.DTO.UpperThreshold = 2.5F;
            monitor.DTO.Hysteresis = 0.01F;
            monitor.DTO.HoldOff = 2;
            
            // Only the monitors for replicates 5 and 7 get a VoltagePowerPhaseThreshold of 5; for
            // all the others it is cleared to null.
            if (monitorID == 100 || monitorID == 102)
            {
                monitor.DTO.VoltagePowerPhaseThreshold = 5F;
            }
            else
            {
                monitor.DTO.VoltagePowerPhaseThreshold = null;
            }
            monitor.DTO.DipBlankingSeconds = 15F;
            monitor.DTO.DisableFreqDurationExt = false;
            monitor.DTO.DisableFreqBlanking = false;     
                           
            monitor.DTO.OneSixCycleRmsAndPhasors = true;
            monitor.DTO.PreStartDuration = 5000;
            monitor.DTO.PostStartDuration = 5000;
            monitor.DTO.PreStopDuration = 5000;
            monitor.DTO.PostStopDuration = 5000;

            monitor.DTO.Waveforms = false;
            monitor.DTO.Phasors = true;

            monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = false;
            monitor.DTO.TenTwelveCycleBlockHarmonics = false;

        }

        /// <summary>
        /// Includes channels 0 to 2 and sets only thresholds of 90 and 110 and the hysteresis;
        /// recording durations are left untouched.
        /// </summary>
        private static void ApplyDefaultValuesToVoltageRegulation(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.LowerThreshold = 90;
                monitor.DTO.UpperThreshold = 110;
                monitor.DTO.Hysteresis = 0.5F;
            }
        }

        /// <summary>
        /// Includes channels 0 to 2 with an upper threshold of 8, the same as voltage distortion,
        /// but a finer hysteresis of 0.1 and no recording settings.
        /// </summary>
        private static void ApplyDefaultValuesToTrendVoltageDistortion(MonitorGroupViewModel monitorGroup)
        {
            for (int i = 0; i < 3; i++)
            {
                var monitor = monitorGroup.GetMonitorForChannel(i);
                monitor.IsIncluded = true;
                monitor.DTO.UpperThreshold = 8;
                monitor.DTO.Hysteresis = 0.1F;
            }
        }

        /// <summary>
        /// Single-monitor trend defaults with only an upper threshold of 2 and a hysteresis of 0.1.
        /// </summary>
        private static void ApplyDefaultValuesToTrendVoltageUnbalance(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.UpperThreshold = 2;
            monitor.DTO.Hysteresis = 0.1F;
        }

        /// <summary>
        /// Single-monitor block defaults with harmonics recording switched on and a
        /// PostStartDuration of 120000.
        /// </summary>
        private static void ApplyDefaultValuesToMainsSignalling(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.UpperThreshold = 0.3F;
            monitor.DTO.Hysteresis = 0.1F;
            monitor.DTO.HoldOff = 500;
            monitor.DTO.TenTwelveCycleBlockRmsAndPhasors = true;
            monitor.DTO.TenTwelveCycleBlockHarmonics = true;
            monitor.DTO.PreStartDuration = 5000;
            monitor.DTO.PostStartDuration = 120000;
            monitor.DTO.PreStopDuration = 5000;
            monitor.DTO.PostStopDuration = 5000;
        }

        /// <summary>
        /// Single-monitor defaults with an upper threshold of 2.5 and a hysteresis of 1, the
        /// largest in this file.
        /// </summary>
        private static void ApplyDefaultValuesToSignalDetection(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.UpperThreshold = 2.5F;
            monitor.DTO.Hysteresis = 1;
            monitor.DTO.PreStartDuration = 100;
            monitor.DTO.PostStartDuration = 1000;
            monitor.DTO.PreStopDuration = 100;
            monitor.DTO.PostStopDuration = 100;
        }

        /// <summary>
        /// Writes only the four recording durations to the chosen monitor and leaves its thresholds
        /// as they are.
        /// </summary>
        private static void ApplyDefaultValuesDigitalIO(MonitorGroupViewModel monitorGroup)
        {
            var monitor = monitorGroup.ReplicateNum != null ? monitorGroup.GetMonitorAt(monitorGroup.ReplicateNum.Value - 1) : monitorGroup.GetMonitor();
            monitor.DTO.PreStartDuration = 100;
            monitor.DTO.PostStartDuration = 1000;
            monitor.DTO.PreStopDuration = 100;
            monitor.DTO.PostStopDuration = 100;
        }

        /// <summary>
        /// Lookup by the DTO's MonitorId, shared by SetMonitor and the oscillation defaults; it
        /// throws if the id is missing or duplicated.
        /// </summary>
        private MonitorViewModel GetMonitorForMonitorId(int id)
        {
            return Monitors.Where(m => m.DTO.MonitorId == id).Single();
        }

        /// <summary>
        /// Oscillation phasor groups show the chosen monitor's prototype name; every other type
        /// shows the group name with its replicate number.
        /// </summary>
        public string Name
        {
            get
            {
                return Type != MonitorGroupType.OscillationPhasorVoltage ? ReplicateName : ReplicateMonitorName;
            }
        }

        public string GroupName
        {
            get
            {
                return DTO.MonitorGroupName;
            }
        }

        /// <summary>
        /// Example: a group named "X" with ReplicateNum 2 gives "X 2"; with no ReplicateNum it
        /// gives just "X".
        /// </summary>
        public string ReplicateName
        {
            get
            {
                return ReplicateNum != null ? string.Format("{0} {1}", DTO.MonitorGroupName, ReplicateNum) : DTO.MonitorGroupName;
            }
        }

        /// <summary>
        /// With a ReplicateNum it reads the name of the prototype at that 1-based position and
        /// turns a null name into an empty string; without one it returns the first prototype's
        /// name unchanged.
        /// </summary>
        public string ReplicateMonitorName
        {

            get
            {
                // A ReplicateNum past the monitor count makes GetMonitorAt return null, and
                // reading Prototype from it then throws.
                return ReplicateNum != null ? GetMonitorAt(ReplicateNum.Value - 1).Prototype.Name ?? "" : GetMonitor().Prototype.Name;
            }
        }

        /// <summary>
        /// Drives the monitor choice in the defaults routines and both derived names; values are
        /// 1-based.
        /// </summary>
        public int? ReplicateNum
        {
            get
            {
                return _replicateNum;
            }
            set
            {
                // Skips both the assignment and the notifications when the value does not change.
                if (_replicateNum != value)
                {
                    _replicateNum = value;
                    // IsNotifying lets change events be switched off; the two name properties are
                    // raised too because they are computed from ReplicateNum.
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ReplicateNum);
                        NotifyOfPropertyChange(() => ReplicateName);
                        NotifyOfPropertyChange(() => ReplicateMonitorName);
                    }
                }
            }
        }

        /// <summary>
        /// Controls whether GetMonitorsToApply returns anything; the event is raised on every set,
        /// even when the value is unchanged.
        /// </summary>
        public bool IsIncluded
        {
            get
            {
                return _isIncluded;
            }
            set
            {
                _isIncluded = value;
                // When the group holds exactly one monitor, that monitor is marked as included
                // whether the group is being included or excluded.
                if (Monitors.Count == 1)
                {
                    Monitors[0].IsIncluded = true;
                }
                NotifyOfPropertyChange(() => IsIncluded);
            }
        }

        /// <summary>
        /// Current-based groups apply only when the metering configuration has at least one CT
        /// ratio; all other types always apply.
        /// </summary>
        public bool IsApplicable
        {
            get
            {
                switch (Type)
                {
                    case MonitorGroupType.CurrentExceedance:
                    case MonitorGroupType.SignificantCurrentChange:
                        // Checking for null first keeps Length from being read on a missing array.
                        return MeteringConfig.CtRatios != null && MeteringConfig.CtRatios.Length > 0;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Read straight from the DTO; it selects the defaults routine, the name format and whether
        /// the group applies.
        /// </summary>
        public MonitorGroupType Type
        {
            get
            {
                return DTO.Type;
            }
        }

        /// <summary>
        /// The group's data contract; Type, GroupName and ReplicateName read from it, and it is set
        /// only in the constructor.
        /// </summary>
        private MonitorGroup DTO
        {
            get;
            set;
        }

        /// <summary>
        /// Built once in the constructor in prototype order; position, channel and MonitorId
        /// lookups all search this list.
        /// </summary>
        private IList<MonitorViewModel> Monitors
        {
            get;
            set;
        }

        /// <summary>
        /// Only its SupplyFrequency is read here, to choose the frequency bands in the
        /// over/under-frequency routines.
        /// </summary>
        private MeterPoint MeterPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the configuration passed to the constructor; IsApplicable reads its CtRatios.
        /// </summary>
        private MeteringConfig MeteringConfig
        {
            get;
            set;
        }
    }
}
