/*
 * Builds the fixed catalogue of meter monitor groups and moves each group's monitor settings
 * between the editing screen and lists of MeterMonitor records. CreateAll is the only way to make
 * a group, because the constructor is private. It fills slot 1 for every group, and slots 2 to 4
 * only for phase-based groups. Assign loads stored records into the slots by MonitorId and sets
 * the enabled flags. GetUpdateOrInsertMonitors and GetDeletedMeterMonitors then split the slots
 * into records to save and records to remove, based on IsSelected and each slot's flag. Each
 * method catches exceptions and shows an error dialog, then returns null or false where it returns
 * a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class MonitorGroupViewModel
    {
        #region Properties

        public string GroupName { get; private set; }

        /// <summary>
        /// When false, GetUpdateOrInsertMonitors returns an empty list and every slot with a
        /// nonzero MeterMonitorId is reported for deletion.
        /// </summary>
        public bool IsSelected { get; set; }

        public MeterMonitor MeterMonitor1 { get; private set; }
        
        /// <summary>
        /// Set to true by Assign when a stored record matched this slot. It is read by
        /// GetUpdateOrInsertMonitors and, through ShouldDeleteMeterMonitor, by
        /// GetDeletedMeterMonitors.
        /// </summary>
        public bool IsMeterMonitor1Enabled { get; set; }

        /// <summary>
        /// CreateAll leaves slots 2 to 4 null for single-phase groups, so every method touches them
        /// only when IsPhaseApplicable is true.
        /// </summary>
        public MeterMonitor MeterMonitor2 { get; private set; }

        public bool IsMeterMonitor2Enabled { get; set; }

        public MeterMonitor MeterMonitor3 { get; private set; }

        public bool IsMeterMonitor3Enabled { get; set; }

        public MeterMonitor MeterMonitor4 { get; private set; }

        public bool IsMeterMonitor4Enabled { get; set; }

        /// <summary>
        /// Source of the settings shared by all enabled slots of a phase-based group;
        /// GetUpdateOrInsertMonitors copies its fields onto each of them. Single-phase groups never
        /// read it.
        /// </summary>
        public MeterMonitor MeterMonitorCommon { get; private set; }
        
        /// <summary>
        /// Chooses, in every method, between handling slot 1 alone and handling all four slots.
        /// </summary>
        public bool IsPhaseApplicable { get; set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Runs before CreateAll fills the slots. IoC.BuildUp gives the new shared-settings monitor
        /// its injected dependencies. If BuildUp throws, the dialog is shown but construction still
        /// completes, with GroupName and IsPhaseApplicable already set.
        /// </summary>
        private MonitorGroupViewModel(string groupName, bool isPhaseApplicable)
        {
            try
            {
                GroupName = groupName;
                IsPhaseApplicable = isPhaseApplicable;
                MeterMonitorCommon = new MeterMonitor();
                IoC.BuildUp(MeterMonitorCommon);
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the groups in display order, each with hard-coded MonitorIds; Assign later
        /// matches stored records against these ids. Each id from 1 to 51 is used exactly once
        /// across all groups.
        /// </summary>
        public static IList<MonitorGroupViewModel> CreateAll()
        {
            try
            {
            IList<MonitorGroupViewModel> monitors = new List<MonitorGroupViewModel>();

            //Single Phase Monitors
            MonitorGroupViewModel m = new MonitorGroupViewModel("Three-phase voltage dip/swell", false);
            // Each monitor gets its MonitorId first and is then passed to IoC.BuildUp, before its
            // group is added to the list.
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 1 };
            
            IoC.BuildUp(m.MeterMonitor1);

            monitors.Add(m);
            m = new MonitorGroupViewModel("Three-phase voltage dip/swell (Alternative)", false);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 2 };
            
            IoC.BuildUp(m.MeterMonitor1);

            monitors.Add(m);
            m = new MonitorGroupViewModel("Three-phase moving average voltage dip/swell", false);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 3 };
            
            IoC.BuildUp(m.MeterMonitor1);
            
            monitors.Add(m);
            m = new MonitorGroupViewModel("Three-phase moving average voltage dip/swell (Alternative)", false);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 4 };
            
            IoC.BuildUp(m.MeterMonitor1);
            
            monitors.Add(m);

            //Phase Based Monitors
            m = new MonitorGroupViewModel("Voltage dip/swell", true);
            // This group takes the odd ids 5, 7, 9 and 11, and its Alternative group below takes
            // the even ids 6, 8, 10 and 12 between them; the moving-average pair does the same
            // with 13 to 20.
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 5 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 7 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 9 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 11 };

            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);

            monitors.Add(m);
            m = new MonitorGroupViewModel("Voltage dip/swell (Alternative)", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 6 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 8 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 10 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 12 };
            
            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);
            
            monitors.Add(m);
            m = new MonitorGroupViewModel("Moving average voltage dip/swell", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 13 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 15 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 17 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 19 };
            
            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);
            
            monitors.Add(m);
            m = new MonitorGroupViewModel("Moving average voltage dip/swell (Alternative)", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 14 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 16 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 18 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 20 };
            
            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);
            
            monitors.Add(m);
            m = new MonitorGroupViewModel("Current exceedance", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 21 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 22 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 23 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 24 };

            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);
            
            monitors.Add(m);
            
            m = new MonitorGroupViewModel("Significant voltage change", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 25 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 26 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 27 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 28 };
            
            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);

            monitors.Add(m);
            m = new MonitorGroupViewModel("Significant current change", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 29 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 30 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 31 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 32 };
            
            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);
            
            monitors.Add(m);
            m = new MonitorGroupViewModel("Voltage distortion", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 33 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 34 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 35 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 36 };
            
            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);
            
            monitors.Add(m);
            m = new MonitorGroupViewModel("Voltage spike", true);
            // Ids 38 to 41 are used here, while id 37 goes to the Voltage unbalance group that
            // follows, so list order and id order differ at this point.
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 38 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 39 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 40 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 41 };

            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);

            monitors.Add(m);
            
            //Single Phase Monitors
            m = new MonitorGroupViewModel("Voltage unbalance", false);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 37 };

            IoC.BuildUp(m.MeterMonitor1);

            monitors.Add(m);
            
            //Phase Based Monitors
            m = new MonitorGroupViewModel("Voltage fast transient", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 42 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 43 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 44 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 45 };

            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);

            monitors.Add(m);
            
            //Single Phase Monitors
            m = new MonitorGroupViewModel("Over/Under frequency on block", false);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 46 };

            IoC.BuildUp(m.MeterMonitor1);


            monitors.Add(m);
            
            //Phase Based Monitors
            m = new MonitorGroupViewModel("Voltage regulation", true);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 47 };
            m.MeterMonitor2 = new MeterMonitor() { MonitorId = 48 };
            m.MeterMonitor3 = new MeterMonitor() { MonitorId = 49 };
            m.MeterMonitor4 = new MeterMonitor() { MonitorId = 50 };

            IoC.BuildUp(m.MeterMonitor1);
            IoC.BuildUp(m.MeterMonitor2);
            IoC.BuildUp(m.MeterMonitor3);
            IoC.BuildUp(m.MeterMonitor4);
            
            monitors.Add(m);
            
            //Single Phase Monitors
            m = new MonitorGroupViewModel("Timer Monitor", false);
            m.MeterMonitor1 = new MeterMonitor() { MonitorId = 51 };

            IoC.BuildUp(m.MeterMonitor1);

            monitors.Add(m);
            return monitors;
            }
            catch (Exception e)
            {
                // Callers receive null rather than a partial list when any step throws.
                ErrorHelper.ShowErrorDialog(e);
            }
            return null;
        }

        /// <summary>
        /// Collects the slots that should be saved: only enabled slots, and only when the group is
        /// selected. For phase-based groups, it also writes the shared settings into each collected
        /// monitor in place.
        /// </summary>
        public IList<MeterMonitor> GetUpdateOrInsertMonitors()
        {
            try
            {
            IList<MeterMonitor> updateOrInsertMonitors = new List<MeterMonitor>();
            // An unselected group contributes nothing here; its stored records are reported by
            // GetDeletedMeterMonitors instead.
            if (!IsSelected) return updateOrInsertMonitors;

            // Slot 1 is the only slot that single-phase groups have.
            if (IsMeterMonitor1Enabled) updateOrInsertMonitors.Add(MeterMonitor1);
            
            //Add object if enabled
            if (IsPhaseApplicable)
            {
            if (IsMeterMonitor2Enabled) updateOrInsertMonitors.Add(MeterMonitor2);
            if (IsMeterMonitor3Enabled) updateOrInsertMonitors.Add(MeterMonitor3);
            if (IsMeterMonitor4Enabled) updateOrInsertMonitors.Add(MeterMonitor4);
            }
            // Example: a selected phase group with slots 1 and 3 enabled yields the list
            // [MeterMonitor1, MeterMonitor3], and both receive MeterMonitorCommon's HoldOff,
            // Hysteresis, recording durations and the other fields below. Single-phase monitors
            // keep their own values.
            if (IsPhaseApplicable)
            {
            foreach (MeterMonitor meterMonitor in updateOrInsertMonitors)
            {
                meterMonitor.DelayRecordingTill = MeterMonitorCommon.DelayRecordingTill;
                meterMonitor.DelayRecordingTillTime = MeterMonitorCommon.DelayRecordingTillTime;
                meterMonitor.DelayedRecording = MeterMonitorCommon.DelayedRecording;
                meterMonitor.HoldOff = MeterMonitorCommon.HoldOff;
                meterMonitor.Hysteresis = MeterMonitorCommon.Hysteresis;
                meterMonitor.ActivationVoltagePctDecl = MeterMonitorCommon.ActivationVoltagePctDecl;
                meterMonitor.ActivationCurrent = MeterMonitorCommon.ActivationCurrent;
                meterMonitor.InterHarmonicsbin = MeterMonitorCommon.InterHarmonicsbin;
                meterMonitor.OneSixCycleRmsAndPhasors = MeterMonitorCommon.OneSixCycleRmsAndPhasors;
                meterMonitor.PassbandFrequency = MeterMonitorCommon.PassbandFrequency;
                meterMonitor.PositionInBinWindow = MeterMonitorCommon.PositionInBinWindow;
                meterMonitor.PostStartDuration = MeterMonitorCommon.PostStartDuration;
                meterMonitor.PostStopDuration = MeterMonitorCommon.PostStopDuration;
                meterMonitor.PreStartDuration = MeterMonitorCommon.PreStartDuration;
                meterMonitor.PreStopDuration = MeterMonitorCommon.PreStopDuration;
                meterMonitor.RecordingIntervalHours = MeterMonitorCommon.RecordingIntervalHours;
                meterMonitor.RecordingIntervalHoursEnable = MeterMonitorCommon.RecordingIntervalHoursEnable;
                meterMonitor.RecordingIntervalMinutes = MeterMonitorCommon.RecordingIntervalMinutes;
                meterMonitor.RecordingIntervalMinutesEnable = MeterMonitorCommon.RecordingIntervalMinutesEnable;
                meterMonitor.RecordingIntervalRepeat = MeterMonitorCommon.RecordingIntervalRepeat;
                meterMonitor.RecordingIntervalRepeatEnable = MeterMonitorCommon.RecordingIntervalRepeatEnable;
                meterMonitor.StartRecordingWithoutDelay = MeterMonitorCommon.StartRecordingWithoutDelay;
                meterMonitor.StopbandFrequency = MeterMonitorCommon.StopbandFrequency;
                meterMonitor.TenTwelveCycleBlockHarmonics = MeterMonitorCommon.TenTwelveCycleBlockHarmonics;
                meterMonitor.TenTwelveCycleBlockRmsAndPhasors = MeterMonitorCommon.TenTwelveCycleBlockRmsAndPhasors;
                meterMonitor.Waveforms = MeterMonitorCommon.Waveforms;
                meterMonitor.ToggleRelay = MeterMonitorCommon.ToggleRelay;
                meterMonitor.DisableAutoRelayReset = MeterMonitorCommon.DisableAutoRelayReset;
            }
            }
            return updateOrInsertMonitors;
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
            return null;
        }

        /// <summary>
        /// Reports slots whose stored record must be removed, using ShouldDeleteMeterMonitor for
        /// each existing slot. Slots 2 to 4 are checked only for phase-based groups, where
        /// CreateAll has filled them.
        /// </summary>
        public IList<MeterMonitor> GetDeletedMeterMonitors()
        {
            try
            {
            IList<MeterMonitor> deleteMeterMonitors = new List<MeterMonitor>();
            if (ShouldDeleteMeterMonitor(MeterMonitor1, IsMeterMonitor1Enabled)) deleteMeterMonitors.Add(MeterMonitor1);
            if (IsPhaseApplicable)
            {
            if (ShouldDeleteMeterMonitor(MeterMonitor2, IsMeterMonitor2Enabled)) deleteMeterMonitors.Add(MeterMonitor2);
            if (ShouldDeleteMeterMonitor(MeterMonitor3, IsMeterMonitor3Enabled)) deleteMeterMonitors.Add(MeterMonitor3);
            if (ShouldDeleteMeterMonitor(MeterMonitor4, IsMeterMonitor4Enabled)) deleteMeterMonitors.Add(MeterMonitor4);
            }
            return deleteMeterMonitors;
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
            return null;
        }
        /// <summary>
        /// Loads stored records into this group. Each slot is matched by the MonitorId that
        /// CreateAll gave it, so this must be called on a group from CreateAll whose slots are set.
        /// </summary>
        public void Assign(IList<MeterMonitor> meterMonitors)
        {
            try
            {
                // Flags are cleared first, so a slot with no matching record ends up disabled even
                // if it was enabled before.
                IsMeterMonitor1Enabled = false;
                IsMeterMonitor2Enabled = false;
                IsMeterMonitor3Enabled = false;
                IsMeterMonitor4Enabled = false;
            if(IsPhaseApplicable == false)
            {
            // SingleOrDefault throws when two records share the id, and so does a null list. The
            // exception is caught, and the flags stay cleared for any slot not reached yet.
            MeterMonitor singlePhaseMonitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor1.MonitorId);
            if (singlePhaseMonitor != null)
            {
            // The slot now holds the list's own instance, including its MeterMonitorId. Later
            // edits and the save list therefore act on the loaded record.
            MeterMonitor1 = singlePhaseMonitor;
            IsMeterMonitor1Enabled = true;
            }
            }
            else
            {
            MeterMonitor singlePhaseMonitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor1.MonitorId);
            if (singlePhaseMonitor != null)
            {
            MeterMonitor1 = singlePhaseMonitor;
            IsMeterMonitor1Enabled = true;
            }
            MeterMonitor phaseMonitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor2.MonitorId);
            if (phaseMonitor != null)
            {
            MeterMonitor2 = phaseMonitor;
            IsMeterMonitor2Enabled = true;
            }
            phaseMonitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor3.MonitorId);
            if (phaseMonitor != null)
            {
            MeterMonitor3 = phaseMonitor;
            IsMeterMonitor3Enabled = true;
            }
            phaseMonitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor4.MonitorId);
            if (phaseMonitor != null)
            {
            MeterMonitor4 = phaseMonitor;
            IsMeterMonitor4Enabled = true;
            }
            // The last of this group's four slots with a nonzero MeterMonitorId becomes the
            // shared-settings source, so monitors of other groups in the list are never used.
            if (IsPhaseApplicable)
            {
            // MeterMonitorCommon then refers to the same object as that slot, so edits made
            // through it also change that slot. If every MeterMonitorId is 0, the previous shared
            // object is kept.
            foreach (MeterMonitor mm in new[] { MeterMonitor1, MeterMonitor2, MeterMonitor3, MeterMonitor4 })
            {
                if (mm.MeterMonitorId != 0)
                {
                    MeterMonitorCommon = mm;
                }
            }
            }
            }
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        /// <summary>
        /// Decides removal by selection, enabled flag and whether the record has a nonzero
        /// MeterMonitorId. Selected and enabled gives false. Selected, disabled and id 12 gives
        /// true. Unselected with id 12 gives true. Any id of 0 gives false. If an exception is
        /// caught, it also returns false.
        /// </summary>
        private bool ShouldDeleteMeterMonitor(MeterMonitor meterMonitor, bool isMonitorEnabled)
        {
            try
            {
            return IsSelected 
                   ? !isMonitorEnabled && meterMonitor.MeterMonitorId != 0
                   : meterMonitor.MeterMonitorId != 0;
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
            return false;
        }
        #endregion
    }
}
