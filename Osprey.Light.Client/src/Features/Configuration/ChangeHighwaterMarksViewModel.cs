/*
 * A Caliburn.Micro screen that shows a meter together with an editable timestamp, which starts at
 * today's date. Update sets IsSuccess to true before closing, while Cancel closes and leaves it
 * false, so IsSuccess tells the two ways of closing apart.
 */
using System;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Configuration
{
    public class ChangeHighwaterMarksViewModel : Screen
    {
        #region Public Properties

        public bool IsSuccess { get; set; }

        public Meter Instrument { get; private set; }

        private DateTime _timeStamp;

        public DateTime Timestamp
        {
            get => _timeStamp;
            set
            {
                // Notification is raised only when the value actually changes.
                if (_timeStamp != value)
                {
                    _timeStamp = value;
                    NotifyOfPropertyChange(() => Timestamp);
                }
            }
        }

        #endregion

        public ChangeHighwaterMarksViewModel(Meter meter)
        {
            DisplayName = ApplicationStrings.ChangeHighwaterMarksView_Title;
            Instrument = meter;
            // DateTime.Today has a time part of midnight, so the dialog starts with the current
            // date and no time of day.
            Timestamp = DateTime.Today;
        }

        public void Cancel()
        {
            TryClose();
        }

        public void Update()
        {
            // This is set before TryClose, so the flag is already true when the screen closes.
            IsSuccess = true;

            TryClose();
        }

        protected override void OnActivate()
        {
            base.OnActivate();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
        }
    }
}
