/*
 * Holds a UTC start and end that raise PropertyChanged when set, offers local-time views of both,
 * and caches the span between them in seconds. The first Duration read computes and caches the
 * span and subscribes the object to its own PropertyChanged event. Any later change notification
 * clears the cache and raises a Duration notification, so the next read recomputes. Serialized
 * members this contract does not know are kept in ExtensionData.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Controls;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// A DataRangeDesc defines the start and end of a range.  It also calculates a duration.
    /// </summary>
    [DataContract]
    public class DataRangeDesc : IDataAvailability, IExtensibleDataObject, INotifyPropertyChanged
    {
        private DateTime _startDateUtc;

        private DateTime _endDateUtc;

        [DataMember]
        public DateTime StartDateUtc { get { return _startDateUtc; } set { _startDateUtc = value; RaisePropertyChanged("StartDateUtc"); } }

        [DataMember]
        public DateTime EndDateUtc { get { return _endDateUtc; } set { _endDateUtc = value; RaisePropertyChanged("EndDateUtc"); } }

        public DateTime StartDate
        {
            get
            {
                return StartDateUtc.ToLocalTime();
            }
        }

        public DateTime EndDate
        {
            get
            {
                return EndDateUtc.ToLocalTime();
            }
        }

        private double? _duration;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The result is negative when EndDateUtc precedes StartDateUtc; for example, a start of
        /// 10:00:00 and an end of 10:01:30 give 90.
        /// </summary>
        public double Duration
        {
            get
            {
                if (_duration == null)
                {
                    // Computed from the UTC values, and cached until a PropertyChanged is
                    // raised on this object.
                    _duration = (EndDateUtc - StartDateUtc).TotalSeconds;
                    // Removing before adding keeps exactly one self-subscription, however many
                    // times the cache is refilled.
                    PropertyChanged -= OnPropertyChanged;
                    PropertyChanged += OnPropertyChanged;
                }

                return _duration.Value;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The null check stops recursion: raising Duration re-enters this handler, which finds
            // the cache already null and returns.
            if (_duration != null)
            {
                _duration = null;
                RaisePropertyChanged("Duration");
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private ExtensionDataObject extensionDataField;

        public ExtensionDataObject ExtensionData
        {
            get
            {
                return extensionDataField;
            }
            set
            {
                extensionDataField = value;
            }
        }
    }
}
