/*
 * Describes a meter the application connects to, as a data contract whose properties can raise
 * change notifications through IsNotifying and NotifyOfPropertyChange. Properties with backing
 * fields notify only when the stored value changes, and most of them send the notification only
 * while IsNotifying is true. Plain auto-properties such as SerialNumber, Password and
 * CalibrationDate raise no notification at all. The DataAnnotations attributes only declare
 * validation rules, and nothing in this class applies them.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Light.Strings;
using Osprey.Common.DataContracts.Framework;
using System.ComponentModel.DataAnnotations;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class Meter : DataContractBase
    {
        /// <summary>
        /// Backing fields for the properties that raise change notifications.
        /// </summary>
        private int id;
        private bool connected;
        private string transportParameter;
        private MeterTypeEnum _meterType;
        private bool _isLegacyInstrument;
        private bool _autoConnect;

        /// <summary>
        /// Type of meter object to load
        /// </summary>
        [DataMember]
        [Required]
        public MeterTypeEnum MeterType
        {
            get
            {
                return _meterType;
            }
            set
            {
                // Comparing first means that assigning the current value again neither writes nor
                // notifies, which avoids redundant notifications.
                if (_meterType != value)
                {
                    _meterType = value;
                    // When IsNotifying is false the new value is still stored; only the
                    // notification is skipped.
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => MeterType);
                }
            }
        }

        /// <summary>
        /// Determines if the meter is an older model
        /// Used by meters that need different behaviour because of different firmware
        /// </summary>
        [DataMember]
        [Required]
        public bool IsLegacyInstrument
        {
            get
            {
                return _isLegacyInstrument;
            }
            set
            {
                if (_isLegacyInstrument != value)
                {
                    _isLegacyInstrument = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => IsLegacyInstrument);
                }
            }
        }

        /// <summary>
        /// The display name is looked up in DataContractStrings under the key Meter_Id.
        /// </summary>
        [Display(Name = "Meter_Id", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                if (id != value)
                {
                    id = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Id);
                }
            }
        }

        /// <summary>
        /// Required, with a length of 1 to 50 characters, so an empty string fails the minimum.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Used for authentication of comms with the meter (not stored in the db)
        /// </summary>
        [DataMember]
        [StringLength(16, MinimumLength = 1)]
        public string Password { get; set; }

        /// <summary>
        /// Service provider for the instrument to hook up
        /// </summary>
        [DataMember]
        public int ServiceProviderId { get; set; }

        [DataMember]
        public HighwaterMarks HighwaterMarks { get; set; }

        [DataMember]
        public string TransportParameter
        {
            get
            {
                return transportParameter;
            }
            set
            {
                // ReferenceEquals compares string instances rather than contents, so an equal
                // string held in a different instance is still stored and still notifies.
                if (!ReferenceEquals(transportParameter, value))
                {
                    transportParameter = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => TransportParameter);
                }
            }
        }

        [DataMember]
        [Required]
        public int CurrentMeterPointId { get; set; }

        /// <summary>
        /// Not a DataMember, so the connection state is left out of data contract serialization.
        /// </summary>
        public bool Connected
        {
            get
            {
                return connected;
            }
            set
            {
                if (connected != value)
                {
                    connected = value;
                    // Raised without checking IsNotifying, unlike the gated properties above;
                    // AutoConnect behaves the same way.
                    NotifyOfPropertyChange(() => Connected);
                }
            }
        }

        [DataMember]
        public bool AutoConnect
        {
            get
            {
                return _autoConnect;
            }
            set
            {
                if (_autoConnect != value)
                {
                    _autoConnect = value;
                    NotifyOfPropertyChange(() => AutoConnect);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so an unset calibration date is DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime CalibrationDate { get; set; }

        [DataMember]
        public string Calibrator { get; set; }

        [DataMember]
        public string Firmware { get; set; }
    }
}
