/*
 * Holds one meter point as a serializable data contract whose setters write backing fields and
 * raise change notifications through the DataContractBase members IsNotifying and
 * NotifyOfPropertyChange. Every setter compares the old and new values first. Most notify only
 * while IsNotifying is true, but Connected, HarmonicMask and InterHarmonicMask call
 * NotifyOfPropertyChange without that check. Connected and MeterId also announce the derived
 * NotConnected and IsAttachedToInstrument, while SupplyFrequency does not announce
 * SupplyFrequencyDouble. Refresh copies state in from another instance through these setters,
 * CreateFromConfig builds a new instance from a MeterConfig, and a static decoder splits a
 * comma-separated description into recognised key=value pairs and leftover text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Light.Strings;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// The data contract serializer writes only members marked DataMember, so Connected,
    /// NotConnected, Discovered, IsAttachedToInstrument, SupplyFrequencyDouble and
    /// InstrumentDescription are not carried in that form.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MeterPoint : DataContractBase
    {
        /// <summary>
        /// Gets and sets a value indicating whether Elvolio export is enabled for this site.
        /// </summary>
        [DataMember]
        [Required]
        public bool ElvolioExportEnabled
        {
            get { return _elvolioExportEnabled; }
            set
            {
                // The equality check stops a repeated assignment of the same value from raising a
                // notification; Name and Description compare references instead of values.
                if (_elvolioExportEnabled != value)
                {
                    _elvolioExportEnabled = value;
                    // When IsNotifying is false the field is still updated, but no change event is
                    // raised.
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => this.ElvolioExportEnabled);
                }
            }
        }

        private bool _elvolioExportEnabled;

        /// <summary>
        /// Gets and sets the high water mark for the job which exports 10 minute data to Elvolio.
        /// </summary>
        [DataMember]
        [Required]
        public long ElvolioExportHwm10M
        {
            get { return _elvolioExportHwm10M; }
            set
            {
                if (_elvolioExportHwm10M != value)
                {
                    _elvolioExportHwm10M = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => this.ElvolioExportHwm10M);
                }
            }
        }

        private long _elvolioExportHwm10M;

        /// <summary>
        /// Gets and sets the high water mark for the job which exports EN50160 events to Elvolio.
        /// </summary>
        [DataMember]
        [Required]
        public long ElvolioExportHwmEvents
        {
            get { return _elvolioExportHwmEvents; }
            set
            {
                if (_elvolioExportHwmEvents != value)
                {
                    _elvolioExportHwmEvents = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => this.ElvolioExportHwmEvents);
                }
            }
        }

        private long _elvolioExportHwmEvents;

        [DataMember]
        [Required]
        public bool AttachedInstrumentIsLegacy
        {
            get { return _attachedInstrumentIsLegacy; }
            set
            {
                if (_attachedInstrumentIsLegacy != value)
                {
                    _attachedInstrumentIsLegacy = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => AttachedInstrumentIsLegacy);
                }
            }
        }

        private bool _attachedInstrumentIsLegacy;

        [DataMember]
        [Required]
        public MeterTypeEnum AttachedMeterType
        {
            // The meter type is stored as its underlying int and cast back on read, so any int,
            // including one with no named enum member, round-trips unchanged.
            get { return (MeterTypeEnum)this._attachedMeterTypeId; }
            set
            {
                // Compares the stored int with the cast of the incoming value, so assigning the
                // same enum member twice raises no notification.
                if (this._attachedMeterTypeId != (int)value)
                {
                    this._attachedMeterTypeId = (int)value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => AttachedMeterType);
                }
            }
        }

        /// <summary>
        /// Starts at 0, so a new instance reports the enum value 0 until a value is assigned.
        /// </summary>
        private int _attachedMeterTypeId;

        [DataMember]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [Display(ResourceType = typeof(DataContractStrings), Name = "MeterPoint_Id")]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => Id);
                }
            }
        }

        private int _id;

        /// <summary>
        /// StringLength rejects names shorter than 1 or longer than 100 characters, and the message
        /// comes from the resource entry named in ErrorMessageResourceName.
        /// </summary>
        [DataMember]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [StringLength(100, MinimumLength = 1, ErrorMessageResourceType = typeof(ValidationStrings), ErrorMessageResourceName = "MeterPoint_000002")]
        [Display(ResourceType = typeof(DataContractStrings), Name = "MeterPoint_Name")]
        public string Name
        {
            get { return _name; }
            set
            {
                // ReferenceEquals compares instances, not contents. A different string object with
                // the same text counts as a change and notifies, while re-assigning the same
                // instance, or null over null, does not.
                if (!ReferenceEquals(_name, value))
                {
                    _name = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => Name);
                }
            }
        }

        private string _name;

        [DataMember]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [StringLength(2000, ErrorMessageResourceType = typeof(ValidationStrings), ErrorMessageResourceName = "MeterPoint_000003")]
        [Display(ResourceType = typeof(DataContractStrings), Name = "MeterPoint_Description")]
        public string Description
        {
            get { return _description; }
            set
            {
                // Uses the same reference comparison as Name, so equal text in a different string
                // instance still notifies.
                if (!ReferenceEquals(_description, value))
                {
                    _description = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => Description);
                }
            }
        }

        private string _description;

        [DataMember]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [Display(ResourceType = typeof(DataContractStrings), Name = "MeterPoint_Topology")]
        public int TopologyId
        {
            get { return _topologyId; }
            set
            {
                if (_topologyId != value)
                {
                    _topologyId = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => TopologyId);
                }
            }
        }

        private int _topologyId;

        /// <summary>
        /// With IsRequired set, the data contract serializer fails deserialization when this member
        /// is absent from the incoming data; VoltageLevel below behaves the same way.
        /// </summary>
        [DataMember(IsRequired=true)]
        [Display(ResourceType = typeof(DataContractStrings), Name = "MeterPoint_SupplyFrequency")]
        public SupplyFrequenciesEnum SupplyFrequency
        {
            get { return _supplyFrequency; }
            set
            {
                if (_supplyFrequency != value)
                {
                    _supplyFrequency = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => SupplyFrequency);
                }
            }
        }

        private SupplyFrequenciesEnum _supplyFrequency;

        [DataMember(IsRequired = true)]
        [Display(ResourceType = typeof(DataContractStrings), Name = "MeterPoint_VoltageLevel")]
        public int VoltageLevel
        {
            get { return _voltageLevel; }
            set
            {
                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => VoltageLevel);
                }
            }
        }

        private int _voltageLevel;

        /// <summary>
        /// Has no DataMember, so it is not carried by the data contract serializer, and Refresh and
        /// CreateFromConfig never set it.
        /// </summary>
        [Display(ResourceType = typeof(DataContractStrings), Name = "MeterPoint_MeterConfiguration")]
        public bool Connected
        {
            get { return _connected; }
            set
            {
                if (_connected != value)
                {
                    _connected = value;
                    // Raised without checking IsNotifying. NotConnected is announced as well
                    // because it has no field of its own and is computed from Connected.
                    this.NotifyOfPropertyChange(() => Connected);
                    this.NotifyOfPropertyChange(() => NotConnected);
                }
            }
        }

        private bool _connected;

        public bool NotConnected
        {
            // Computed on each read, so it is always the inverse of Connected.
            get { return !Connected; }
        }

        [DataMember]
        public int? MeterId
        {
            get { return this._meterId; }
            set
            {
                // Uses the lifted comparison on int?: null against 5 counts as different and null
                // against null as equal, so switching between no meter and a meter notifies while
                // IsNotifying is true.
                if (this._meterId != value)
                {
                    this._meterId = value;
                    if (base.IsNotifying)
                    {
                        this.NotifyOfPropertyChange(() => MeterId);
                        // IsAttachedToInstrument is recomputed from MeterId, so it has to be
                        // announced here whenever MeterId changes.
                        this.NotifyOfPropertyChange(() => IsAttachedToInstrument);
                    }
                }
            }
        }

        private int? _meterId;

        public bool IsAttachedToInstrument
        {
            // True for any assigned id, including 0; false only for null.
            get { return MeterId.HasValue; }
        }

        /// <summary>
        /// Has no DataMember and is not touched by Refresh or CreateFromConfig, so it changes only
        /// through direct assignment.
        /// </summary>
        public bool Discovered
        {
            get { return this._discovered; }
            set
            {
                if (this._discovered != value)
                {
                    this._discovered = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => Discovered);
                }
            }
        }

        private bool _discovered;

        [DataMember]
        public long HarmonicMask
        {
            get { return this._harmonicMask; }
            set
            {
                if (this._harmonicMask != value)
                {
                    this._harmonicMask = value;
                    // Raised without the IsNotifying check that most other setters use;
                    // InterHarmonicMask does the same.
                    NotifyOfPropertyChange(() => HarmonicMask);
                }
            }
        }

        /// <summary>
        /// New instances start with this non-zero mask, while _interHarmonicMask starts at 0.
        /// CreateFromConfig leaves both masks at these defaults.
        /// </summary>
        private long _harmonicMask = 0x2AAAAAAAAAAAAAAA;

        [DataMember]
        public long InterHarmonicMask
        {
            get { return this._interHarmonicMask; }
            set
            {
                if (this._interHarmonicMask != value)
                {
                    this._interHarmonicMask = value;
                    NotifyOfPropertyChange(() => InterHarmonicMask);
                }
            }
        }

        private long _interHarmonicMask;

        public MeterPointTopologyEnum GetTopology()
        {
            // This is a plain cast with no range check, so a TopologyId with no matching enum
            // member comes back as an unnamed enum value instead of failing.
            return (MeterPointTopologyEnum)this.TopologyId;
        }

        [DataMember]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [Display(ResourceType = typeof(DataContractStrings), Name = "MeterPoint_ServiceProviderId")]
        public int ServiceProviderId
        {
            get { return _serviceProviderId; }
            set
            {
                if (_serviceProviderId != value)
                {
                    _serviceProviderId = value;
                    if (base.IsNotifying)
                        NotifyOfPropertyChange(() => ServiceProviderId);
                }
            }
        }

        private int _serviceProviderId;

        public double SupplyFrequencyDouble
        {
            get
            {
                switch (SupplyFrequency)
                {
                    case SupplyFrequenciesEnum.Hertz16_6:
                        // Computed as 50/3, about 16.667, rather than written as a rounded
                        // literal.
                        return (50.0 / 3.0);
                    case SupplyFrequenciesEnum.Hertz50:
                        return 50.0;
                    case SupplyFrequenciesEnum.Hertz60:
                        return 60.0;
                    case SupplyFrequenciesEnum.Hertz400:
                        return 400.0;
                    // Unlisted members fall back to their underlying integer, so a member whose
                    // value is 25 yields 25.0.
                    default:
                        return (int)this.SupplyFrequency;
                }
            }
        }

        /// <summary>
        /// Plain auto-property with no notification and no DataMember; Refresh does not copy it.
        /// </summary>
        public string InstrumentDescription { get; set; }

        /// <summary>
        /// Copies src into this instance through the property setters, so each changed property
        /// raises its own notification under the usual rules and unchanged ones stay silent.
        /// ServiceProviderId, Connected, Discovered, InstrumentDescription and the three export
        /// properties are not copied and keep their current values. src must not be null.
        /// </summary>
        public void Refresh(MeterPoint src)
        {
            this.Id = src.Id;
            this.Name = src.Name;
            this.Description = src.Description;
            this.TopologyId = src.TopologyId;
            this.SupplyFrequency = src.SupplyFrequency;
            this.VoltageLevel = src.VoltageLevel;
            // Assigning MeterId here also announces IsAttachedToInstrument when the id changes.
            this.MeterId = src.MeterId;
            this.HarmonicMask = src.HarmonicMask;
            this.InterHarmonicMask = src.InterHarmonicMask;
            this.AttachedInstrumentIsLegacy = src.AttachedInstrumentIsLegacy;
            this.AttachedMeterType = src.AttachedMeterType;
        }

        /// <summary>
        /// The object initializer runs the listed setters after construction. Id stays 0, the
        /// export flag and high-water marks stay false and 0, and the harmonic masks keep their
        /// field defaults. A null config.Description becomes "Auto created", and the enum casts are
        /// not range-checked.
        /// </summary>
        public static MeterPoint CreateFromConfig(MeterConfig config, int? meterId)
        {
            return new MeterPoint()
            {
                Name = config.MeterPointName,
                Description = config.Description ?? "Auto created",
                TopologyId = (int)config.Topology,
                SupplyFrequency = (SupplyFrequenciesEnum)config.SupplyFrequency,
                VoltageLevel = config.VoltageLevel,
                MeterId = meterId,
                ServiceProviderId = config.ServiceProviderId
            };
        }

        /// <summary>
        /// Splits description on commas. A part goes into metadata when it contains '=' and the
        /// text before its first '=' is in keys (case-sensitive, not trimmed); the text after that
        /// '=' becomes the value. Every other part, including a repeat of a key already taken, is
        /// appended to metadataOther. Example: keys {Bus_ID} with "Bus_ID=7,Site A,Bus_ID=9" gives
        /// metadata {Bus_ID: "7"} and metadataOther "Site A,Bus_ID=9". A null description throws on
        /// Split.
        /// </summary>
        public static void DecodeElvolioMetadata(List<string> keys, string description, out Dictionary<string, string> metadata, out string metadataOther)
        {
            metadata = new Dictionary<string, string>();
            // Starts empty so that the separator check below can tell when nothing has been
            // appended yet.
            metadataOther = "";
            foreach (string desc in description.Split(',')) // split the parts in description
            {
                bool refreshed = false;
                // IndexOf finds the first '=', so "A=b=c" gives the key "A" and the value "b=c".
                int i = desc.IndexOf('=');
                if (i >= 0) // check if part has metadata value
                {
                    string key = desc.Substring(0, i);
                    string value = desc.Substring(i + 1); // note 'value' may be empty, e.g. for "Bus_ID=" to clear existing value
                    // The ContainsKey check keeps the first occurrence of a key and stops Add from
                    // throwing on duplicates; later occurrences fall through as plain text.
                    if (keys.Contains(key) && !metadata.ContainsKey(key)) // check if part is recognized metadata key
                    {
                        // metadata value
                        refreshed = true;
                        metadata.Add(key, value);
                    }
                }
                // Parts kept as text stay in their original order with their spacing unchanged.
                if (!refreshed)
                {
                    // part is not used as metadata
                    if (!string.IsNullOrWhiteSpace(metadataOther))
                        metadataOther += ",";
                    // The comma is skipped while metadataOther is still empty or whitespace. For
                    // ",x" the empty first part appends nothing and the result is "x", not ",x";
                    // an empty description gives an empty metadataOther.
                    metadataOther += desc;
                }
            }
        }
    }
}
