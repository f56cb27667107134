/*
 * Carries a start and an end instant in UTC as a data contract, and exposes local-time views plus
 * a lazily cached Duration in seconds. The first read of Duration hooks the object's own
 * PropertyChanged event. After that, any change to another property clears the cache and announces
 * Duration as changed.
 */
namespace Osprey.Common.Services.WPF.OspreyLightServiceReference
{
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/Osprey.Common.DataContracts.Controls")]
    public class DataRangeDesc : object, global::Osprey.Common.DataContracts.Controls.IDataAvailability, global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Null until Duration is first read, and null again after any other property changes.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private double? _duration;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime EndDateUtcField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime StartDateUtcField;

        public System.DateTime StartDate
        {
            get
            {
                return this.StartDateUtc.ToLocalTime();
            }
        }

        public System.DateTime EndDate
        {
            get
            {
                return this.EndDateUtc.ToLocalTime();
            }
        }

        /// <summary>
        /// Before the first read no handler is attached, so changes to StartDateUtc or EndDateUtc
        /// raise no Duration notification until then.
        /// </summary>
        public double Duration
        {
            get
            {
                // For a start of 10:00:00 and an end of 10:01:30, the cached value is 90.
                if ((this._duration.HasValue == false))
                {
                    this._duration = (this.EndDate - this.StartDate).TotalSeconds;
                    // Removing the handler first keeps exactly one subscription, however many
                    // times the cache is rebuilt.
                    this.PropertyChanged -= this.OnPropertyChanged;
                    this.PropertyChanged += this.OnPropertyChanged;
                }
                return this._duration.Value;
            }
        }

        void OnPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Without this return, raising Duration below would re-enter this handler and recurse
            // without end.
            if (propertyChangedEventArgs.PropertyName == "Duration")
            {
                return;
            }
            this._duration = null;
            this.RaisePropertyChanged("Duration");
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime EndDateUtc
        {
            get
            {
                return this.EndDateUtcField;
            }
            set
            {
                // Setting an equal value raises nothing, so it also leaves a cached Duration in
                // place.
                if ((this.EndDateUtcField.Equals(value) != true))
                {
                    this.EndDateUtcField = value;
                    this.RaisePropertyChanged("EndDateUtc");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime StartDateUtc
        {
            get
            {
                return this.StartDateUtcField;
            }
            set
            {
                if ((this.StartDateUtcField.Equals(value) != true))
                {
                    this.StartDateUtcField = value;
                    this.RaisePropertyChanged("StartDateUtc");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            // Copied to a local so that the null check and the call see the same delegate.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
