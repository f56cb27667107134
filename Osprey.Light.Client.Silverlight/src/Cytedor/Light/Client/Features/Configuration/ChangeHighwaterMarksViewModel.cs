/*
 * Caliburn.Micro screen backing a dialog that holds one meter and a chosen timestamp for changing
 * high-water marks. The timestamp starts at midnight of the current day. Update and Cancel both
 * close the screen, but only Update sets IsSuccess. Code that opens the dialog can therefore read
 * IsSuccess and Timestamp after it closes to tell a confirmed change from a cancelled one.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    using System;

    using Caliburn.Micro;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Log.Silverlight;
    using Osprey.Light.Client.Assets.Resources;

    public class ChangeHighwaterMarksViewModel: Screen
    {
        #region Fields

        private DateTime _timeStamp;

        #endregion
        #region Constructors and Destructors

        public ChangeHighwaterMarksViewModel(Meter meter)
        {
            this.DisplayName = ApplicationStrings.ChangeHighwaterMarksView_Title;
            this.Instrument = meter;
            this.Timestamp = DateTime.Today;
        }

        #endregion
        #region Public Properties

        public bool IsSuccess { get; set; }

        public Meter Instrument { get; private set; }

        public DateTime Timestamp
        {
            get
            {
                return this._timeStamp;
            }
            set
            {
                if (this._timeStamp != value)
                {
                    this._timeStamp = value;
                    this.NotifyOfPropertyChange(() => this.Timestamp);
                }
            }
        }

        #endregion
        #region Public Methods

        public void Cancel()
        {
            this.TryClose();
        }

        public void Update()
        {
            // Set before closing so the flag is already true when the closing logic and any caller
            // look at the result.
            this.IsSuccess = true;
            this.TryClose();
        }

        #endregion
        #region Methods

        protected override void OnActivate()
        {
            base.OnActivate();
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
        }

        #endregion
    }
}
