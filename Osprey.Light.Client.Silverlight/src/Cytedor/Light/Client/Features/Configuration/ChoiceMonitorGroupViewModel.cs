/*
 * Presents a pair of monitor groups, a normal one and a sliding-reference one, to bindings as a
 * single group. Name always comes from the normal group; every other read and every monitor lookup
 * goes to whichever group is currently selected. The constructor selects the sliding-reference
 * group if it is already included, otherwise the normal one. Switching UseSlidingReference later
 * marks the newly selected group included and the other excluded, so after a switch only one of
 * the pair is included.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    using System;

    using Caliburn.Micro;
    using Osprey.Common.DataContracts;

    public class ChoiceMonitorGroupViewModel : PropertyChangedBase, IChoiceMonitorGroupViewModel
    {
        private IMonitorGroupViewModel _selectedMonitorGroup;

        public ChoiceMonitorGroupViewModel(IMonitorGroupViewModel normalMonitorGroup, IMonitorGroupViewModel slidingReferenceMonitorGroup)
        {
            this.NormalMonitorGroup = normalMonitorGroup;
            this.SlidingReferenceMonitorGroup = slidingReferenceMonitorGroup;
            this.SelectedMonitorGroup = this.SlidingReferenceMonitorGroup.IsIncluded ? this.SlidingReferenceMonitorGroup : this.NormalMonitorGroup;
        }

        public string Name 
        { 
            get
            {
                return this.NormalMonitorGroup.Name;
            } 
        }

        public bool IsIncluded
        {
            get
            {
                return this.SelectedMonitorGroup.IsIncluded;
            }
            set
            {
                // Only the selected group changes; the other group of the pair keeps its own
                // inclusion flag.
                this.SelectedMonitorGroup.IsIncluded = value;
                this.NotifyOfPropertyChange(() => this.IsIncluded);
            }
        }

        public bool IsApplicable
        {
            get
            {
                return this.SelectedMonitorGroup.IsApplicable;
            }
        }

        public MonitorGroupType Type
        {
            get
            {
                return this.SelectedMonitorGroup.Type;
            }
        }

        public MonitorViewModel GetMonitorForChannel(int number)
        {
            return this.SelectedMonitorGroup.GetMonitorForChannel(number);
        }

        public MonitorViewModel GetMonitor()
        {
            return this.SelectedMonitorGroup.GetMonitor();
        }

        public bool UseSlidingReference
        {
            get
            {
                // Reference comparison, so the result depends on which instance is selected, not
                // on equal contents.
                return ReferenceEquals(this.SelectedMonitorGroup, this.SlidingReferenceMonitorGroup);
            }
            set
            {
                var selectedMonitorGroup = value ? this.SlidingReferenceMonitorGroup : this.NormalMonitorGroup;
                // Setting the value already in effect does nothing and leaves both inclusion flags
                // untouched; for example, setting true while the sliding group is selected but
                // excluded leaves it excluded.
                if (!ReferenceEquals(selectedMonitorGroup, this._selectedMonitorGroup))
                {
                    this.SelectedMonitorGroup = selectedMonitorGroup;
                    this.SelectedMonitorGroup.IsIncluded = true;
                    if (ReferenceEquals(this.SelectedMonitorGroup, this.NormalMonitorGroup))
                    {
                        this.SlidingReferenceMonitorGroup.IsIncluded = false;
                    }
                    else
                    {
                        this.NormalMonitorGroup.IsIncluded = false;
                    }
                }
            }
        }

        /// <summary>
        /// Defaults go to both groups, not only the selected one, so a later switch also shows
        /// defaulted values.
        /// </summary>
        public void ApplyDefaultValues()
        {
            this.NormalMonitorGroup.ApplyDefaultValues();
            this.SlidingReferenceMonitorGroup.ApplyDefaultValues();
        }

        private IMonitorGroupViewModel SelectedMonitorGroup
        {
            get
            {
                return this._selectedMonitorGroup;
            }
            set
            {
                this._selectedMonitorGroup = value;
            }
        }

        private IMonitorGroupViewModel NormalMonitorGroup { get; set; }

        private IMonitorGroupViewModel SlidingReferenceMonitorGroup { get; set; }
    }

}
