/*
 * Combines a normal monitor group and a sliding-reference monitor group behind one monitor-group
 * interface. Name, group and replicate data always come from the normal group. Inclusion,
 * applicability, type and monitor lookups come from whichever group is currently selected. The
 * constructor chooses the starting selection from the sliding group's inclusion flag. After that,
 * UseSlidingReference switches the selection and keeps the two inclusion flags opposite to each
 * other.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// This VM is an IMonitorGroupViewModel that is composed of a NormalMonitorGroup and a SlidingReferenceMonitorGroup, and it delegates some calls to
    /// the selected MonitorGroup. It uses a Switch that determines which group is selected. It might be simpler not to use a Switch and have it be, instead,
    /// a list and a "switch item," but this approach works. Either way, it needs to use one of its own IMonitorGroupViewModel instances to be able
    /// to implement certain other methods and behaviors, including its Type.
    /// </summary>
    public class ChoiceMonitorGroupViewModel : PropertyChangedBase, IChoiceMonitorGroupViewModel
    {
        private IMonitorGroupViewModel _selectedMonitorGroup;

        #region IMonitorGroupViewModel Delegation Properties

        public string Name
        {
            // This reads the normal group even while the sliding-reference group is selected.
            get { return NormalMonitorGroup.Name; }
        }

        public string GroupName
        {
            get { return NormalMonitorGroup.GroupName; }
        }

        public string ReplicateName
        {
            get { return NormalMonitorGroup.ReplicateName; }
        }

        public string ReplicateMonitorName
        {
            get { return NormalMonitorGroup.ReplicateMonitorName; }
        }

        public int? ReplicateNum
        {
            get
            {
                return NormalMonitorGroup.ReplicateNum;
            }
            set
            {
                // The comparison uses the normal group's current value, because that group is
                // where the number is stored. ReplicateName and ReplicateMonitorName are raised as
                // well, so that bindings read them again after the number changes.
                int? v = NormalMonitorGroup.ReplicateNum;
                if (v != value)
                {
                    NormalMonitorGroup.ReplicateNum = value;
                    NotifyOfPropertyChange(() => ReplicateNum);
                    NotifyOfPropertyChange(() => ReplicateName);
                    NotifyOfPropertyChange(() => ReplicateMonitorName);
                }
            }
        }

        public bool IsIncluded
        {
            get { return SelectedMonitorGroup.IsIncluded; }
            set
            {
                // There is no equality check here, so a change notification is raised even when
                // the same value is written again.
                SelectedMonitorGroup.IsIncluded = value;
                NotifyOfPropertyChange(() => IsIncluded);
            }
        }

        public bool IsApplicable
        {
            get { return SelectedMonitorGroup.IsApplicable; }
        }

        public MonitorGroupType Type
        {
            get { return SelectedMonitorGroup.Type; }
        }

        #endregion

        public bool UseSlidingReference
        {
            // This is a reference comparison against the sliding-reference instance.
            get { return SelectedMonitorGroup == SlidingReferenceMonitorGroup; }
            set
            {
                IMonitorGroupViewModel selected = value
                    ? SlidingReferenceMonitorGroup
                    : NormalMonitorGroup;
                // Choosing the group that is already selected does nothing, so in that case the
                // inclusion flags keep whatever values they had.
                if (selected != _selectedMonitorGroup)
                {
                    SelectedMonitorGroup = selected;
                    // Example: with the normal group selected, setting true selects the sliding
                    // group, includes it and then excludes the normal group. Setting false
                    // afterwards reverses all three steps.
                    SelectedMonitorGroup.IsIncluded = true;
                    IMonitorGroupViewModel other = SelectedMonitorGroup == NormalMonitorGroup
                        ? SlidingReferenceMonitorGroup
                        : NormalMonitorGroup;
                    other.IsIncluded = false;
                }
            }
        }

        private IMonitorGroupViewModel SelectedMonitorGroup 
        { 
            get
            { 
                return _selectedMonitorGroup;
            } 
            set
            {
                _selectedMonitorGroup = value;
            }
        }

        private IMonitorGroupViewModel NormalMonitorGroup { get; set; }
        private IMonitorGroupViewModel SlidingReferenceMonitorGroup { get; set; }

        public ChoiceMonitorGroupViewModel (IMonitorGroupViewModel normalMonitorGroup, IMonitorGroupViewModel slidingReferenceMonitorGroup)
        {
            NormalMonitorGroup = normalMonitorGroup;
            SlidingReferenceMonitorGroup = slidingReferenceMonitorGroup;
            // If the sliding group is not included, the normal group is selected, whatever the
            // normal group's own inclusion flag is.
            SelectedMonitorGroup = SlidingReferenceMonitorGroup.IsIncluded
                ? SlidingReferenceMonitorGroup
                : NormalMonitorGroup;
        }

        public MonitorViewModel GetMonitorForChannel(int number)
        {
            // Monitor lookups follow the current selection, so the same channel number can give a
            // monitor from a different group after UseSlidingReference changes.
            return SelectedMonitorGroup.GetMonitorForChannel(number);
        }

        public MonitorViewModel GetMonitor()
        {
            return SelectedMonitorGroup.GetMonitor();
        }

        public MonitorViewModel GetMonitorAt(int monitorIndex = 0)
        {
            return SelectedMonitorGroup.GetMonitorAt(monitorIndex);
        }

        public void ApplyDefaultValues()
        {
            // Defaults are applied to both groups, not only the selected one.
            NormalMonitorGroup.ApplyDefaultValues();
            SlidingReferenceMonitorGroup.ApplyDefaultValues();
        }
    }
}
