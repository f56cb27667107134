/*
 * Serializable meter description covering type, identity, credentials, transport setting,
 * calibration and connection state. It derives from DataContractBase. Its hand-written setters
 * store a value only when it differs and then call the inherited NotifyOfPropertyChange.
 * MeterType, IsLegacyInstrument, Id and TransportParameter notify only while IsNotifying is set,
 * while Connected and AutoConnect notify unconditionally. The auto-properties raise no
 * notifications.
 */
namespace Osprey.Common.DataContracts
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    using Osprey.Common.DataContracts.Framework;
    using Osprey.Light.Strings;

    [Serializable]
    [DataContract]
    public class Meter : DataContractBase
    {
        private int id;
        private bool connected;
        private string transportParameter;
        private MeterTypeEnum _meterType;
        private bool _isLegacyInstrument;
        private bool _autoConnect;

        /// <summary>
        /// [Required] on a non-nullable value type always passes, since the value can never be
        /// null; the same holds for IsLegacyInstrument and CurrentMeterPointId.
        /// </summary>
        [DataMember]
        [Required]
        public MeterTypeEnum MeterType
        {
            get
            {
                return this._meterType;
            }

            set
            {
                if (this._meterType != value)
                {
                    this._meterType = value;

                    if (this.IsNotifying)
                    {
                        this.NotifyOfPropertyChange(() => this.MeterType);
                    }
                }
            }
        }

        [DataMember]
        [Required]
        public bool IsLegacyInstrument
        {
            get
            {
                return this._isLegacyInstrument;
            }

            set
            {
                if (this._isLegacyInstrument != value)
                {
                    this._isLegacyInstrument = value;

                    if (this.IsNotifying)
                    {
                        this.NotifyOfPropertyChange(() => this.IsLegacyInstrument);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets Id.
        /// </summary>
        [Display(Name = "Meter_Id", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int Id
        {
            get
            {
                return this.id;
            }

            set
            {
                if (this.id != value)
                {
                    this.id = value;

                    if (this.IsNotifying)
                    {
                        this.NotifyOfPropertyChange(() => this.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Required rejects null, empty and whitespace strings by default; StringLength then caps
        /// the length at 50.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Not Required, so null passes; a non-null value must be 1 to 16 characters, so an empty
        /// string fails.
        /// </summary>
        [DataMember]
        [StringLength(16, MinimumLength = 1)]
        public string Password { get; set; }

        [DataMember]
        public int ServiceProviderId { get; set; }
        
        [DataMember]
        public HighwaterMarks HighwaterMarks { get; set; }

        [DataMember]
        public string TransportParameter
        {
            get
            {
                return this.transportParameter;
            }

            set
            {
                // Compares references, not text: a separate string with the same characters still
                // counts as a change and is stored and notified.
                if (!object.ReferenceEquals(this.transportParameter, value))
                {
                    this.transportParameter = value;

                    if (this.IsNotifying)
                    {
                        this.NotifyOfPropertyChange(() => this.TransportParameter);
                    }
                }
            }
        }

        [DataMember]
        [Required]
        public int CurrentMeterPointId { get; set; }

        /// <summary>
        /// Has no DataMember, so it is left out of the data contract.
        /// </summary>
        public bool Connected
        {
            get
            {
                return this.connected;
            }

            set
            {
                if (this.connected != value)
                {
                    this.connected = value;
                    // Notifies without checking IsNotifying, unlike the setters above.
                    this.NotifyOfPropertyChange(() => this.Connected);
                }
            }
        }

        /// <summary>
        /// Part of the data contract, unlike Connected, yet like Connected it notifies on change
        /// without checking IsNotifying.
        /// </summary>
        [DataMember]
        public bool AutoConnect
        {
            get
            {
                return this._autoConnect;
            }
            set
            {
                if (this._autoConnect != value)
                {
                    this._autoConnect = value;
                    this.NotifyOfPropertyChange(() => this.AutoConnect);
                }
            }
        }

        [DataMember]
        public DateTime CalibrationDate { get; set; }

        [DataMember]
        public string Calibrator { get; set; }

        [DataMember]
        public string Firmware { get; set; }
    }
}
