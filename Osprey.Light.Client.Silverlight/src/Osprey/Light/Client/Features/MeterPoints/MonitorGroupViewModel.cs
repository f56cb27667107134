/*
 * Builds the fixed set of monitor groups a meter point can configure, then turns the user's
 * choices in each group into monitors to save or delete. CreateAll makes every group with
 * placeholder MeterMonitor objects keyed by MonitorId. Assign then swaps in a meter point's loaded
 * monitors, matched on MonitorId, and marks those slots enabled. Groups with IsPhaseApplicable use
 * four slots that share the settings held in MeterMonitorCommon; the other groups use only slot 1.
 * GetUpdateOrInsertMonitors and GetDeletedMeterMonitors read IsSelected and the per-slot enabled
 * flags to split slots into those to store and those to remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// One selectable group of up to four monitor slots. The slot properties have private setters,
    /// so only CreateAll and Assign in this class change them.
    /// </summary>
    public class MonitorGroupViewModel
    {
        public string GroupName { get; private set; }
        /// <summary>
        /// When false, GetUpdateOrInsertMonitors returns an empty list and ShouldDeleteMeterMonitor
        /// marks every slot with a non-zero MeterMonitorId for deletion.
        /// </summary>
        public bool IsSelected { get; set; }

        //meterMonitor1
        public MeterMonitor MeterMonitor1 { get; private set; }
        /// <summary>
        /// Assign clears and re-sets all four enabled flags; for groups without IsPhaseApplicable,
        /// the getters read only slot 1's flag.
        /// </summary>
        public bool IsMeterMonitor1Enabled { get; set; }

        //meterMonitor2
        public MeterMonitor MeterMonitor2 { get; private set; }
        public bool IsMeterMonitor2Enabled { get; set; }

        //meterMonitor3
        public MeterMonitor MeterMonitor3 { get; private set; }
        public bool IsMeterMonitor3Enabled { get; set; }

        //meterMonitor4
        public MeterMonitor MeterMonitor4 { get; private set; }
        public bool IsMeterMonitor4Enabled { get; set; }

        /// <summary>
        /// Settings shared by all four slots of a phase-applicable group. GetUpdateOrInsertMonitors
        /// copies its fields onto each returned monitor, and Assign may point it at one of the
        /// loaded slot monitors.
        /// </summary>
        public MeterMonitor MeterMonitorCommon { get; private set; }
        /// <summary>
        /// Decides whether slots 2 to 4 are read at all and whether the shared settings in
        /// MeterMonitorCommon are copied onto the slots.
        /// </summary>
        public bool IsPhaseApplicable { get; set; }

        /// <summary>
        /// Private, so groups are only made by CreateAll, which fills the slots after construction;
        /// only MeterMonitorCommon is created here.
        /// </summary>
        private MonitorGroupViewModel(string groupName, bool isPhaseApplicable)
        {
            try
            {
                GroupName = groupName;
                IsPhaseApplicable = isPhaseApplicable;
                MeterMonitorCommon = new MeterMonitor();
                // Caliburn.Micro's IoC.BuildUp injects dependencies into an instance that already
                // exists, so every MeterMonitor created with new in this class is passed through
                // it before use.
                IoC.BuildUp(MeterMonitorCommon);
            }
            catch (Exception ex)
            {
                // The error is shown but not rethrown, so CreateAll still receives the object with
                // whatever fields were set before the failure.
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Returns the groups in display order, each with fixed MonitorId values. Assign later
        /// matches loaded monitors on these ids, so if two groups shared an id, both would pick up
        /// the same loaded monitor. Phase-applicable groups get four ids and the others get one. If
        /// any step throws, the error is shown and null is returned instead of a partial list.
        /// </summary>
        public static IList<MonitorGroupViewModel> CreateAll()
        {
            try
            {
                var monitorGroups = new List<MonitorGroupViewModel>();

                //no phase applicable monitors
                var monitorGroup = new MonitorGroupViewModel("Three-phase voltage dip/swell", false);
                // Non-phase groups fill only MeterMonitor1 and leave slots 2 to 4 null, which is
                // why the other methods check IsPhaseApplicable before reading those slots.
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 1 } ;
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Three-phase voltage dip/swell (Alternative)", false);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 2 } ;
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Three-phase moving average voltage dip/swell", false);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 3 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Three-phase moving average voltage dip/swell (Alternative)", false);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 4 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                monitorGroups.Add(monitorGroup);

                //phase applicable monitors
                monitorGroup = new MonitorGroupViewModel("Voltage dip/swell", true);
                // This group and its alternative interleave their ids. This one takes the odd ids
                // 5, 7, 9 and 11 for slots 1 to 4, and the alternative takes the even ids 6, 8, 10
                // and 12.
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 5 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 7 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 9 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 11 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Voltage dip/swell (Alternative)", true);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 6 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 8 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 10 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 12 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Moving average voltage dip/swell", true);
                // The same interleaving applies here: odd ids 13 to 19 for this group, even ids 14
                // to 20 for the alternative.
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 13 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 15 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 17 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 19 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Moving average voltage dip/swell (Alternative)", true);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 14 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 16 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 18 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 20 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Current exceedance", true);
                // From this group on, each phase-applicable group takes four consecutive ids, one
                // for each slot.
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 21 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 22 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 23 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 24 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Significant voltage change", true);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 25 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 26 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 27 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 28 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);
                
                monitorGroup = new MonitorGroupViewModel("Significant current change", true);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 29 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 30 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 31 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 32 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Voltage distortion", true);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 33 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 34 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 35 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 36 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Voltage spike", true);
                // This group skips id 37, which goes to "Voltage unbalance" below, so list order
                // and id order differ from here on.
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 38 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 39 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 40 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 41 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Voltage unbalance", false);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 37 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                monitorGroups.Add(monitorGroup);
                
                monitorGroup = new MonitorGroupViewModel("Voltage fast transient", true);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 42 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 43 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 44 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 45 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Over/Under frequency on block", false);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 46 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Voltage regulation", true);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 47 };
                monitorGroup.MeterMonitor2 = new MeterMonitor { MonitorId = 48 };
                monitorGroup.MeterMonitor3 = new MeterMonitor { MonitorId = 49 };
                monitorGroup.MeterMonitor4 = new MeterMonitor { MonitorId = 50 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                IoC.BuildUp(monitorGroup.MeterMonitor2);
                IoC.BuildUp(monitorGroup.MeterMonitor3);
                IoC.BuildUp(monitorGroup.MeterMonitor4);
                monitorGroups.Add(monitorGroup);

                monitorGroup = new MonitorGroupViewModel("Timer Monitor", false);
                monitorGroup.MeterMonitor1 = new MeterMonitor { MonitorId = 51 };
                IoC.BuildUp(monitorGroup.MeterMonitor1);
                monitorGroups.Add(monitorGroup);

                return monitorGroups;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }

            // Reached only through the catch block, so callers get null rather than a partial
            // list.
            return null;
        }

        /// <summary>
        /// Returns the enabled slot monitors of a selected group for saving. An unselected group
        /// yields an empty list, not null. For example, a selected phase-applicable group with
        /// slots 1 and 3 enabled returns MeterMonitor1 and MeterMonitor3, in that order, each
        /// overwritten with the shared settings.
        /// </summary>
        public IList<MeterMonitor> GetUpdateOrInsertMonitors()
        {
            try
            {
                IList<MeterMonitor> monitors = new List<MeterMonitor>();

                if (!IsSelected)
                {
                    return monitors;
                }

                // Slot 1 is considered for every group; slots 2 to 4 are considered only for
                // phase-applicable groups, because they are null otherwise.
                if (IsMeterMonitor1Enabled)
                {
                    monitors.Add(MeterMonitor1);
                }

                if (IsPhaseApplicable)
                {
                    if (IsMeterMonitor2Enabled)
                    {
                        monitors.Add(MeterMonitor2);
                    }

                    if (IsMeterMonitor3Enabled)
                    {
                        monitors.Add(MeterMonitor3);
                    }

                    if (IsMeterMonitor4Enabled)
                    {
                        monitors.Add(MeterMonitor4);
                    }
                }

                // Only phase-applicable groups copy the shared settings; the single monitor of a
                // non-phase group keeps its own values. The copy writes onto the slot objects
                // themselves, so the group's monitors keep these values after the call returns.
                if (IsPhaseApplicable)
                {
                    foreach (var monitor in monitors)
                    {
                        // When Assign has made MeterMonitorCommon one of the slot monitors, that
                        // monitor is copied onto itself and does not change.
                        monitor.DelayRecordingTill = MeterMonitorCommon.DelayRecordingTill;
                        monitor.DelayRecordingTillTime = MeterMonitorCommon.DelayRecordingTillTime;
                        monitor.DelayedRecording = MeterMonitorCommon.DelayedRecording;
                        monitor.HoldOff = MeterMonitorCommon.HoldOff;
                        monitor.Hysteresis = MeterMonitorCommon.Hysteresis;
                        monitor.InterHarmonicsbin = MeterMonitorCommon.InterHarmonicsbin;
                        monitor.OneSixCycleRmsAndPhasors = MeterMonitorCommon.OneSixCycleRmsAndPhasors;
                        monitor.PassbandFrequency = MeterMonitorCommon.PassbandFrequency;
                        monitor.PositionInBinWindow = MeterMonitorCommon.PositionInBinWindow;
                        monitor.PostStartDuration = MeterMonitorCommon.PostStartDuration;
                        monitor.PostStopDuration = MeterMonitorCommon.PostStopDuration;
                        monitor.PreStartDuration = MeterMonitorCommon.PreStartDuration;
                        monitor.PreStopDuration = MeterMonitorCommon.PreStopDuration;
                        monitor.RecordingIntervalHours = MeterMonitorCommon.RecordingIntervalHours;
                        monitor.RecordingIntervalHoursEnable = MeterMonitorCommon.RecordingIntervalHoursEnable;
                        monitor.RecordingIntervalMinutes = MeterMonitorCommon.RecordingIntervalMinutes;
                        monitor.RecordingIntervalMinutesEnable = MeterMonitorCommon.RecordingIntervalMinutesEnable;
                        monitor.RecordingIntervalRepeat = MeterMonitorCommon.RecordingIntervalRepeat;
                        monitor.RecordingIntervalRepeatEnable = MeterMonitorCommon.RecordingIntervalRepeatEnable;
                        monitor.StartRecordingWithoutDelay = MeterMonitorCommon.StartRecordingWithoutDelay;
                        monitor.StopbandFrequency = MeterMonitorCommon.StopbandFrequency;
                        monitor.TenTwelveCycleBlockHarmonics = MeterMonitorCommon.TenTwelveCycleBlockHarmonics;
                        monitor.TenTwelveCycleBlockRmsAndPhasors = MeterMonitorCommon.TenTwelveCycleBlockRmsAndPhasors;
                        monitor.Waveforms = MeterMonitorCommon.Waveforms;
                        monitor.ToggleRelay = MeterMonitorCommon.ToggleRelay;
                        monitor.DisableAutoRelayReset = MeterMonitorCommon.DisableAutoRelayReset;
                    }
                }

                return monitors;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }

            // Null comes back only after an exception, which callers can tell apart from the empty
            // list returned for an unselected group.
            return null;
        }

        /// <summary>
        /// Collects slots whose monitor has a non-zero MeterMonitorId but should be removed: the
        /// disabled slots of a selected group, or every such slot of an unselected group. For
        /// example, in a selected group where slot 2 has MeterMonitorId 0 and slot 3 is disabled
        /// with a non-zero id, only slot 3 is returned.
        /// </summary>
        public IList<MeterMonitor> GetDeletedMeterMonitors()
        {
            try
            {
                IList<MeterMonitor> monitors = new List<MeterMonitor>();

                //MeterMonitor1
                if (ShouldDeleteMeterMonitor(MeterMonitor1, IsMeterMonitor1Enabled))
                {
                    monitors.Add(MeterMonitor1);
                }

                // Slots 2 to 4 are null for non-phase groups, so they are checked only inside this
                // branch.
                if (IsPhaseApplicable)
                {
                    //MeterMonitor2
                    if (ShouldDeleteMeterMonitor(MeterMonitor2, IsMeterMonitor2Enabled))

                    {
                        monitors.Add(MeterMonitor2);
                    }

                    //MeterMonitor3
                    if (ShouldDeleteMeterMonitor(MeterMonitor3, IsMeterMonitor3Enabled))
                    {
                        monitors.Add(MeterMonitor3);
                    }

                    //MeterMonitor4
                    if (ShouldDeleteMeterMonitor(MeterMonitor4, IsMeterMonitor4Enabled))
                    {
                        monitors.Add(MeterMonitor4);
                    }
                }
                return monitors;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }

            return null;
        }
        
        /// <summary>
        /// Loads a meter point's saved monitors into this group by matching each slot's MonitorId
        /// against the list. The group must come from CreateAll, because the match reads the
        /// placeholder ids. A matched slot takes the instance from the list and becomes enabled; an
        /// unmatched slot keeps its placeholder and ends up disabled.
        /// </summary>
        public void Assign(IList<MeterMonitor> meterMonitors)
        {
            try
            {
                // All flags are cleared first, so slots missing from this list do not stay enabled
                // from an earlier call.
                IsMeterMonitor1Enabled = false;
                IsMeterMonitor2Enabled = false;
                IsMeterMonitor3Enabled = false;
                IsMeterMonitor4Enabled = false;

                if (!IsPhaseApplicable)
                {
                    // SingleOrDefault throws when two monitors in the list share a MonitorId. The
                    // catch then shows the error, and any later slots are left unassigned. For
                    // example, the group with id 46 given one monitor with MonitorId 46 takes it
                    // as slot 1 and enables it.
                    var monitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor1.MonitorId);
                    if (monitor != null)
                    {
                        MeterMonitor1 = monitor;
                        IsMeterMonitor1Enabled = true;
                    }
                }
                else
                {
                    //monitor1
                    var monitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor1.MonitorId);
                    if (monitor != null)
                    {
                        MeterMonitor1 = monitor;
                        IsMeterMonitor1Enabled = true;
                    }

                    //monitor2
                    monitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor2.MonitorId);
                    if (monitor != null)
                    {
                        MeterMonitor2 = monitor;
                        IsMeterMonitor2Enabled = true;
                    }

                    //monitor3
                    monitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor3.MonitorId);
                    if (monitor != null)
                    {
                        MeterMonitor3 = monitor;
                        IsMeterMonitor3Enabled = true;
                    }

                    //monitor4
                    monitor = meterMonitors.SingleOrDefault(m => m.MonitorId == MeterMonitor4.MonitorId);
                    if (monitor != null)
                    {
                        MeterMonitor4 = monitor;
                        IsMeterMonitor4Enabled = true;
                    }

                    // Always true inside this branch. MeterMonitorCommon takes the last stored
                    // monitor among this group's slots, so the shared fields show that monitor's
                    // values.
                    if (IsPhaseApplicable)
                    {
                        // If no slot has a non-zero MeterMonitorId, MeterMonitorCommon keeps the
                        // instance built in the constructor.
                        foreach (var meterMonitor in new[] { MeterMonitor1, MeterMonitor2, MeterMonitor3, MeterMonitor4 })
                        {
                            if (meterMonitor.MeterMonitorId != 0)
                            {
                                MeterMonitorCommon = meterMonitor;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Decides deletion for one slot. A monitor whose MeterMonitorId is 0 is never deleted.
        /// Otherwise it is deleted when the group is unselected, or when the group is selected but
        /// the slot is disabled. Any exception returns false, so the slot is kept.
        /// </summary>
        private bool ShouldDeleteMeterMonitor(MeterMonitor meterMonitor, bool isMonitorEnabled)
        {
            try
            {
                if (IsSelected)
                {
                    return !isMonitorEnabled && (meterMonitor.MeterMonitorId != 0);
                }

                return meterMonitor.MeterMonitorId != 0;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }

            return false;
        }
    }
}
