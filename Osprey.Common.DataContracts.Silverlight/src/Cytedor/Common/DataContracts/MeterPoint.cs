/*
 * A bindable meter-point record built on DataContractBase. Each settable property keeps a private
 * backing field and, only when the new value differs, calls NotifyOfPropertyChange, usually
 * guarded by IsNotifying. Connected, HarmonicMask and InterHarmonicMask notify without that guard.
 * NotConnected and IsAttachedToInstrument are computed from other properties, so the setters they
 * depend on also raise notifications for them. Refresh copies a subset of values from another
 * instance through these setters, CreateFromConfig builds a new instance from a MeterConfig, and
 * DecodeElvolioMetadata splits a comma-separated description into known key/value pairs and
 * everything else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Osprey.Light.Strings;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	/// <summary>
    /// Represents an individual site in the network.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MeterPoint : DataContractBase
    {
        //******************* Members *************************

        int _id = 0;
        string _name = null;
        string _description = null;
        int _topologyId = 0;
        /// <summary>
        /// Starts at the enum's zero value; SupplyFrequencyDouble returns a number for it through
        /// whichever branch matches that value.
        /// </summary>
        SupplyFrequenciesEnum _supplyFrequency = 0;
        int _voltageLevel = 0;
        bool _connected = false;
		/// <summary>
		/// Null means no instrument is attached; IsAttachedToInstrument reads only whether this has
		/// a value.
		/// </summary>
		int? _meterId = null;
        bool _discovered = false;
		/// <summary>
		/// New instances start with this fixed non-zero mask, while the inter-harmonic mask starts
		/// at zero; CreateFromConfig does not change either.
		/// </summary>
		long _harmonicMask = 0x2AAAAAAAAAAAAAAA;
        long _interHarmonicMask = 0;
        int _serviceProviderId = 0;
        bool _attachedInstrumentIsLegacy = false;
        /// <summary>
        /// Stored as a plain int and exposed only through the AttachedMeterType enum property,
        /// which casts in both directions.
        /// </summary>
        int _attachedMeterTypeId = 0;
        bool _elvolioExportEnabled = false;
        long _elvolioExportHwm10M = 0;
        long _elvolioExportHwmEvents = 0;

        //******************* Data properties *************************

        [DataMember]
        [Required]
        public bool ElvolioExportEnabled
        {
            get { return _elvolioExportEnabled; }
            set
            {
                // The equality check means that assigning the current value raises no
                // notification, so Refresh can copy every field without flooding listeners.
                if (_elvolioExportEnabled != value)
                {
                    _elvolioExportEnabled = value;
                    // With IsNotifying false, the field still changes but nothing is announced, so
                    // bound views keep showing the old value until they are refreshed some other
                    // way.
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ElvolioExportEnabled);
                }
            }
        }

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
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ElvolioExportHwm10M);
                }
            }
        }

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
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ElvolioExportHwmEvents);
                }
            }
        }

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
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => AttachedInstrumentIsLegacy);
                }
            }
        }

        [DataMember]
        [Required]
        public MeterTypeEnum AttachedMeterType
        {
            // The cast does no range check; an id that no MeterTypeEnum member has is returned as
            // that raw number.
            get { return (MeterTypeEnum)_attachedMeterTypeId; }
            set
            {
                // The comparison is done on the underlying int, so the enum value and the stored
                // id must share the same numbering.
                if (_attachedMeterTypeId != (int)value)
                {
                    _attachedMeterTypeId = (int)value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => AttachedMeterType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [Display(Name = "MeterPoint_Id", ResourceType = typeof(DataContractStrings))]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Id);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the meter point configuration.
        /// </summary>
        /// <value>
        /// The name of the meter point configuration.
        /// </value>
        [Display(Name = "MeterPoint_Name", ResourceType = typeof(DataContractStrings))]
        [StringLength(100, MinimumLength = 1, ErrorMessageResourceName = "MeterPoint_000002", ErrorMessageResourceType = typeof(ValidationStrings))]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // String inequality compares contents, so setting an equal string held in a
                // different instance changes nothing and notifies nobody.
                if (_name != value)
                {
                    _name = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Name);
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [Display(Name = "MeterPoint_Description", ResourceType = typeof(DataContractStrings))]
        [StringLength(2000, ErrorMessageResourceName = "MeterPoint_000003", ErrorMessageResourceType = typeof(ValidationStrings))]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Description);
                }
            }
        }

        /// <summary>
        /// Get or sets the id of the network topology to which the meter point belongs.
        /// </summary>
        /// <value>
        /// The network topology id.
        /// </value>
        [Display(Name = "MeterPoint_Topology", ResourceType = typeof(DataContractStrings))]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [DataMember]
        public int TopologyId
        {
            get { return _topologyId; }
            set
            {
                if (_topologyId != value)
                {
                    _topologyId = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => TopologyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the supply frequency.
        /// </summary>
        /// <value>
        /// The supply frequency.
        /// </value>
		[Display(Name = "MeterPoint_SupplyFrequency", ResourceType = typeof(DataContractStrings))]
        [DataMember(IsRequired = true)]
        public SupplyFrequenciesEnum SupplyFrequency
        {
            get { return _supplyFrequency; }
            set
            {
                if (_supplyFrequency != value)
                {
                    _supplyFrequency = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => SupplyFrequency);
                }
            }
        }

		/// <summary>
        /// Gets or sets the voltage level.
        /// </summary>
        /// <value>
        /// The voltage level.
        /// </value>
		[Display(Name = "MeterPoint_VoltageLevel", ResourceType = typeof(DataContractStrings))]
		[DataMember(IsRequired = true)]
        public int VoltageLevel
        {
            get { return _voltageLevel; }
            set
            {
                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => VoltageLevel);
                }
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is connected.
		/// </summary>
		/// <value>
		///   <c>true</c> if connected; otherwise, <c>false</c>.
		/// </value>
		[Display(Name = "MeterPoint_MeterConfiguration", ResourceType = typeof(DataContractStrings))]
        public bool Connected
        {
            get { return _connected; }
            set
            {
                // This setter ignores IsNotifying and always notifies, both for itself and for
                // NotConnected. NotConnected has no setter or field of its own, so this is the
                // only point where its change is announced.
                if (_connected != value)
                {
                    _connected = value;
                    NotifyOfPropertyChange(() => Connected);
                    NotifyOfPropertyChange(() => NotConnected);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is not connected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is not connected; otherwise, <c>false</c>.
        /// </value>
        public bool NotConnected
        {
            get
            {
                // Always the inverse of Connected. Like Connected, it carries no DataMember
                // attribute, so neither is part of the data contract.
                return !Connected;
            }
        }

		/// <summary>
        /// Gets or sets the meter identifier.
        /// </summary>
        /// <value>
        /// The meter identifier.
        /// </value>
		[DataMember]
        public int? MeterId
        {
            get { return _meterId; }
            set
            {
                // Nullable comparison: null to 5 or 5 to null counts as a change, while null to
                // null does not.
                if (_meterId != value)
                {
                    _meterId = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeterId);
                        // IsAttachedToInstrument is derived from MeterId, so it is re-announced
                        // together with it. The IsNotifying guard applies to both notifications.
                        NotifyOfPropertyChange(() => IsAttachedToInstrument);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is attached to instrument.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is attached to instrument; otherwise, <c>false</c>.
        /// </value>
        public bool IsAttachedToInstrument
        {
            get
            {
                // For example, MeterId = 0 still counts as attached; only null means not attached.
                return MeterId.HasValue;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="MeterPoint"/> is discovered.
        /// </summary>
        /// <value>
        ///   <c>true</c> if discovered; otherwise, <c>false</c>.
        /// </value>
        public bool Discovered
        {
            get { return _discovered; }
            set
            {
                if (_discovered != value)
                {
                    _discovered = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Discovered);
                }
            }
        }

		/// <summary>
        /// Gets or sets the harmonic mask.
        /// </summary>
        /// <value>
        /// The harmonic mask.
        /// </value>
		[DataMember]
        public long HarmonicMask
        {
            get { return _harmonicMask; }
            set
            {
                if (_harmonicMask != value)
                {
                    _harmonicMask = value;
                    // Unlike most setters, this one notifies even when IsNotifying is false. The
                    // same holds for InterHarmonicMask below.
                    NotifyOfPropertyChange(() => HarmonicMask);
                }
            }
        }

		/// <summary>
        /// Gets or sets the inter harmonic mask.
        /// </summary>
        /// <value>
        /// The inter harmonic mask.
        /// </value>
		[DataMember]
        public long InterHarmonicMask
        {
            get { return _interHarmonicMask; }
            set
            {
                if (_interHarmonicMask != value)
                {
                    _interHarmonicMask = value;
                    NotifyOfPropertyChange(() => InterHarmonicMask);
                }
            }
        }

        public MeterPointTopologyEnum GetTopology()
        {
            // A direct cast with no validation; a TopologyId that is not a member of
            // MeterPointTopologyEnum passes through as its number.
            return (MeterPointTopologyEnum)TopologyId;
        }


        /// <summary>
        /// Gets or sets the service provider id.
        /// </summary>
        /// <value>
        /// The service provider id.
        /// </value>
        [Display(Name = "MeterPoint_ServiceProviderId", ResourceType = typeof(DataContractStrings))]
        [Required(ErrorMessageResourceType = typeof(ValidationStrings))]
        [DataMember]
        public int ServiceProviderId
        {
            get { return _serviceProviderId; }
            set
            {
                if (_serviceProviderId != value)
                {
                    _serviceProviderId = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ServiceProviderId);
                }
            }
        }

        public double SupplyFrequencyDouble
        {
            get
            {
                // Maps the enum to a frequency in hertz. Hertz16_6 gives 50/3, about 16.667,
                // rather than a rounded 16.6.
                switch (SupplyFrequency)
                {
                    case SupplyFrequenciesEnum.Hertz16_6:
                        return 50d / 3;
                    case SupplyFrequenciesEnum.Hertz50:
                        return 50d;
                    case SupplyFrequenciesEnum.Hertz60:
                        return 60d;
                    case SupplyFrequenciesEnum.Hertz400:
                        return 400d;
                    default:
                        // Any other value, including values that are not defined members, is
                        // returned as its underlying integer converted to double.
                        return (int)SupplyFrequency;
                }
            }
        }

        /// <summary>
        /// Gets or sets the description entered for the instrument when it was registered.
        /// </summary>
        /// <value>
        /// The instrument description.
        /// </value>
        public string InstrumentDescription { get; set; }

        /// <summary>
        /// Copies through the property setters, so only values that really differ raise
        /// notifications. ServiceProviderId, Connected, Discovered, InstrumentDescription and the
        /// three Elvolio export fields are not copied and keep their current values. A null src
        /// throws on its first read.
        /// </summary>
        public void Refresh(MeterPoint src)
        {
            Id = src.Id;
            Name = src.Name;
            Description = src.Description;
            TopologyId = src.TopologyId;
            SupplyFrequency = src.SupplyFrequency;
            VoltageLevel = src.VoltageLevel;
            // Besides MeterId, this assignment may also announce IsAttachedToInstrument through
            // the MeterId setter.
            MeterId = src.MeterId;
            HarmonicMask = src.HarmonicMask;
            InterHarmonicMask = src.InterHarmonicMask;
            AttachedInstrumentIsLegacy = src.AttachedInstrumentIsLegacy;
            AttachedMeterType = src.AttachedMeterType;
        }

        /// <summary>
        /// Instantiate a new MeterPoint from a MeterConfig.
        /// </summary>
        /// <param name="config"></param>
        /// <param name="meterId"></param>
        /// <returns></returns>
        public static MeterPoint CreateFromConfig(MeterConfig config, int? meterId)
        {
            // Id, Connected, Discovered and both masks keep their field defaults. A null
            // config.Description becomes "Auto created". The topology and supply-frequency values
            // from config are cast to the int and enum types this class stores.
            MeterPoint mp = new MeterPoint()
            {
                Name = config.MeterPointName,
                Description = config.Description ?? "Auto created",
                TopologyId = (int)config.Topology,
                SupplyFrequency = (SupplyFrequenciesEnum)config.SupplyFrequency,
                VoltageLevel = config.VoltageLevel,
                MeterId = meterId,
                ServiceProviderId = config.ServiceProviderId
            };
            return mp;
        }

        /// <summary>
        /// Splits description on commas. A part of the form key=value whose key is in keys and not
        /// yet in metadata goes into metadata; every other part is re-joined, in order, into
        /// metadataOther. Example: keys [site, region] and "site=A,foo,region=B,site=C" give
        /// metadata {site: A, region: B} and metadataOther "foo,site=C".
        /// </summary>
        public static void DecodeElvolioMetadata(List<string> keys, string description, out Dictionary<string, string> metadata, out string metadataOther)
        {
            metadata = new Dictionary<string, string>();
            metadataOther = "";
            // A null description throws here. An empty description yields a single empty part, so
            // metadataOther stays empty.
            foreach (string part in description.Split(','))
            {
                bool addToOther = false;
                // Only the first '=' splits the part, so "a=b=c" gives key "a" and value "b=c".
                // Keys are not trimmed, so " site=A" will not match "site".
                int diff = part.IndexOf('=');
                if (diff >= 0)
                {
                    string key = part.Substring(0, diff);
                    string val = part.Substring(diff + 1);
                    // A repeated key keeps its first value, and the later part falls through to
                    // metadataOther. When addToOther is set, the part has been consumed and is not
                    // appended.
                    if (keys.Contains(key) && !metadata.ContainsKey(key))
                    {
                        addToOther = true;
                        metadata.Add(key, val);
                    }
                }
                if (!addToOther)
                {
                    // A comma is added only after non-blank content. Leading empty or
                    // whitespace-only parts therefore lead to no separator; for example, ",foo"
                    // ends as "foo".
                    if (!string.IsNullOrWhiteSpace(metadataOther))
                        metadataOther += ",";
                    metadataOther += part;
                }
            }
        }
    }
}
