/*
 * Holds one meter point as a serialisable data contract that raises property-change notifications
 * through DataContractBase. Most setters store a value only when it differs and notify only when
 * IsNotifying is set. NotConnected and IsAttachedToInstrument are computed properties, notified
 * together with the property they read. Refresh copies a chosen set of fields from another
 * instance through those same setters, so change notifications follow the usual rules.
 * CreateFromConfig builds a new point from a MeterConfig. DecodeElvolioMetadata is a standalone
 * helper that splits a comma-separated description into recognised key=value pairs and a leftover
 * string.
 */
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using Osprey.Light.Strings;

namespace Osprey.Common.DataContracts
{
	[Serializable()]
	[System.Runtime.Serialization.DataContract()]
    public class MeterPoint : DataContractBase
    {
        private int _id;
        private string _name;
        private string _description;
        private int _topologyId;
        private SupplyFrequenciesEnum _supplyFrequency;
        private int _voltageLevel;
        private bool _connected;
        private int? _meterId;
        private bool _discovered;
        /// <summary>
        /// Starts nonzero, unlike the inter-harmonic mask, which starts at zero. A point built with
        /// the parameterless constructor, including one from CreateFromConfig, keeps this value
        /// until HarmonicMask is set.
        /// </summary>
        private long _harmonicMask = 0x2AAAAAAAAAAAAAAAL;
        private long _interHarmonicMask;
        private int _serviceProviderId;
        private bool _attachedInstrumentIsLegacy;
        private int _attachedMeterTypeId;
        private bool _elvolioExportEnabled;
        private long _elvolioExportHwm10M;
        private long _elvolioExportHwmEvents;


        /// <summary>
        /// Refresh does not copy this flag or either export high-water mark, so a refreshed
        /// instance keeps its own values for all three.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        [Required()]
        public bool ElvolioExportEnabled
        {
            get => _elvolioExportEnabled;
            set
            {
                // Comparing first means that assigning the same value raises no notification, so a
                // bulk copy such as Refresh signals only the fields that actually changed.
                if (_elvolioExportEnabled != value)
                {
                    _elvolioExportEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ElvolioExportEnabled);
                }
            }
        }


        [System.Runtime.Serialization.DataMember()]
        [Required()]
        public long ElvolioExportHwm10M
        {
            get => _elvolioExportHwm10M;
            set
            {
                if (_elvolioExportHwm10M != value)
                {
                    _elvolioExportHwm10M = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ElvolioExportHwm10M);
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        [Required()]
        public long ElvolioExportHwmEvents
        {
            get => _elvolioExportHwmEvents;
            set
            {
                if (_elvolioExportHwmEvents != value)
                {
                    _elvolioExportHwmEvents = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ElvolioExportHwmEvents);
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        [Required()]
        public bool AttachedInstrumentIsLegacy
        {
            get => _attachedInstrumentIsLegacy;
            set
            {
                if (_attachedInstrumentIsLegacy != value)
                {
                    _attachedInstrumentIsLegacy = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => AttachedInstrumentIsLegacy);
                }
            }
        }

        /// <summary>
        /// Backed by an int field, so any integer round-trips through the casts, including values
        /// that have no named enum member.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        [Required()]
        public MeterTypeEnum AttachedMeterType
        {
            get => (MeterTypeEnum)_attachedMeterTypeId;
            set
            {
                if (_attachedMeterTypeId != (int)value)
                {
                    _attachedMeterTypeId = (int)value;
                    if (IsNotifying) NotifyOfPropertyChange(() => AttachedMeterType);
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public int Id
        {
            get => _id;
            set
            {
                if (_id != value)
                {
                    _id = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Id);
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        [StringLength(100, MinimumLength = 1, ErrorMessageResourceType = typeof(ValidationStrings), ErrorMessageResourceName = "MeterPoint_000002")]
        public string Name
        {
            get => _name;
            set
            {
                // Compares references rather than text. An equal string held in a different
                // instance, such as one copied in by Refresh, still counts as a change and is
                // stored and notified again.
                if (!ReferenceEquals(_name, value))
                {
                    _name = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Name);
                }
            }
        }


        [System.Runtime.Serialization.DataMember()]
        [StringLength(2000, ErrorMessageResourceType = typeof(ValidationStrings), ErrorMessageResourceName = "MeterPoint_000003")]
        public string Description
        {
            get => _description;
            set
            {
                // Same reference comparison as Name: equal text in a new string instance still
                // raises a notification.
                if (!ReferenceEquals(_description, value))
                {
                    _description = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Description);
                }
            }
        }


        [System.Runtime.Serialization.DataMember()]
        public int TopologyId
        {
            get => _topologyId;
            set
            {
                if (_topologyId != value)
                {
                    _topologyId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TopologyId);
                }
            }
        }


        [System.Runtime.Serialization.DataMember()]
        public SupplyFrequenciesEnum SupplyFrequency
        {
            get => _supplyFrequency;
            set
            {
                if (_supplyFrequency != value)
                {
                    _supplyFrequency = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => SupplyFrequency);
                }
            }
        }


        [System.Runtime.Serialization.DataMember()]
        public int VoltageLevel
        {
            get => _voltageLevel;
            set
            {
                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => VoltageLevel);
                }
            }
        }

        /// <summary>
        /// Not a data member, so it is not serialised and must be set on each side. The setter
        /// notifies both Connected and NotConnected without checking IsNotifying, because
        /// NotConnected is computed from it.
        /// </summary>
        public bool Connected
        {
            get => _connected;
            set
            {
                if (_connected != value)
                {
                    _connected = value;
                    NotifyOfPropertyChange(() => Connected);
                    NotifyOfPropertyChange(() => NotConnected);
                }
            }
        }

        public bool NotConnected
        {
            get { return Connected == false; }
        }


        [System.Runtime.Serialization.DataMember()]
        public int? MeterId
        {
            get => _meterId;
            set
            {
                // Uses nullable comparison: null to a value, a value to null, and one value to
                // another each count as a change.
                if (_meterId != value)
                {
                    _meterId = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeterId);
                        // IsAttachedToInstrument is computed from MeterId, so its notification is
                        // raised here. Without it, bindings to that property would go stale.
                        NotifyOfPropertyChange(() => IsAttachedToInstrument);
                    }
                }
            }
        }

        public bool IsAttachedToInstrument
        {
            get
            {
                return (MeterId.HasValue);
            }
        }

        /// <summary>
        /// Not a data member, so this flag is local to each instance and is also skipped by
        /// Refresh.
        /// </summary>
        public bool Discovered
        {
            get => _discovered;
            set
            {
                if (_discovered != value)
                {
                    _discovered = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Discovered);
                }
            }
        }

        [System.Runtime.Serialization.DataMember()]
        public long HarmonicMask
        {
            get => _harmonicMask;
            set
            {
                if (_harmonicMask != value)
                {
                    _harmonicMask = value;
                    // Unlike most setters in this class, this one notifies even when IsNotifying
                    // is false; InterHarmonicMask behaves the same way.
                    NotifyOfPropertyChange(() => HarmonicMask);
                }
            }
        }


        [System.Runtime.Serialization.DataMember()]
        public long InterHarmonicMask
        {
            get => _interHarmonicMask;
            set
            {
                if (_interHarmonicMask != value)
                {
                    _interHarmonicMask = value;
                    NotifyOfPropertyChange(() => InterHarmonicMask);
                }
            }
        }

        /// <summary>
        /// Reinterprets the stored integer as the enum with no range check. CreateFromConfig fills
        /// TopologyId with the reverse cast from config.Topology.
        /// </summary>
        public MeterPointTopologyEnum GetTopology()
        {
            return (MeterPointTopologyEnum)TopologyId;
        }

        [System.Runtime.Serialization.DataMember()]
        public int ServiceProviderId
        {
            get => _serviceProviderId;
            set
            {
                if (_serviceProviderId != value)
                {
                    _serviceProviderId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ServiceProviderId);
                }
            }
        }

        /// <summary>
        /// Gets the supply frequency as a real number
        /// </summary>
        public double SupplyFrequencyDouble
        {
            get
            {
                // Named cases give fixed hertz values; for example, Hertz16_6 returns
                // 16.666666666666666. Any other enum value falls to the default, which returns the
                // enum's underlying integer as the frequency.
                switch (SupplyFrequency)
                {
                    case SupplyFrequenciesEnum.Hertz16_6: return 16.666666666666666;
                    case SupplyFrequenciesEnum.Hertz50: return 50.0;
                    case SupplyFrequenciesEnum.Hertz60: return 60.0;
                    case SupplyFrequenciesEnum.Hertz400: return 400.0;
                    default: return (int)SupplyFrequency;
                }
            }
        }

        /// <summary>
        /// Text the client shows for the attached instrument; not a data member, so it is never sent.
        /// </summary>
        public string InstrumentDescription { get; set; }

        /// <summary>
        /// Links to the attached instrument's operator panel (HMI) that the client builds and shows; not data members.
        /// </summary>
        public string HMINavigateUrl { get; set; }

        public string HMIHttpNavigateUrl { get; set; }

        /// <summary>
        /// Transfer selected fields from another onto this
        /// </summary>
        public void Refresh(MeterPoint src)
        {
            // src must not be null. Every copy goes through a setter, so MeterId also refreshes
            // IsAttachedToInstrument. ServiceProviderId, Connected, Discovered, the export fields
            // and the client-only text and URLs keep this instance's values.
            this.Id = src.Id;
            this.Name = src.Name;
            this.Description = src.Description;
            this.TopologyId = src.TopologyId;
            this.SupplyFrequency = src.SupplyFrequency;
            this.VoltageLevel = src.VoltageLevel;
            this.MeterId = src.MeterId;
            this.HarmonicMask = src.HarmonicMask;
            this.InterHarmonicMask = src.InterHarmonicMask;
            this.AttachedInstrumentIsLegacy = src.AttachedInstrumentIsLegacy;
            this.AttachedMeterType = src.AttachedMeterType;
        }


        public static MeterPoint CreateFromConfig(MeterConfig config, int? meterId)
        {
            // Id stays zero and HarmonicMask keeps its field default. A null config.Description
            // becomes a fixed placeholder text, while a null MeterPointName stays null.
            // SupplyFrequency is cast from the config value with no range check.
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
        /// Static helper. For example, keys ["site"] with description "site=A,x,site=B" gives
        /// metadata {site: A} and metadataOther "x,site=B". Both outputs are always assigned fresh,
        /// even when no key matches.
        /// </summary>
        public static void DecodeElvolioMetadata(List<string> keys, string description, out Dictionary<string, string> metadata, out string metadataOther)
        {
            metadata = new Dictionary<string, string>();
            metadataOther = "";


            // description must not be null, since Split is called on it directly. An empty
            // description yields one empty piece, which leaves metadataOther empty.
            var bits = description.Split(',');

            foreach (var b in bits)
            {
                var found = false;
                // Splits only at the first '=', so a value may itself contain '='. Keys are
                // compared exactly, with no trimming or case folding, so " site" does not match
                // "site".
                var dataIdx = b.IndexOf('=');
                if (dataIdx >= 0)
                {
                    var key = b.Substring(0, dataIdx);
                    var value = b.Substring(dataIdx + 1);
                    // Only the first occurrence of a key is kept. Later duplicates, and pieces
                    // whose key is not in keys, fall through to metadataOther unchanged.
                    if (keys.Contains(key) && !metadata.ContainsKey(key))
                    {
                        found = true;
                        metadata.Add(key, value);
                    }
                }

                if (found == false)
                {
                    // A comma is added only after existing non-blank content. For example, a
                    // leading whitespace piece " " followed by "x" gives " x" with no separator.
                    if (string.IsNullOrWhiteSpace(metadataOther) == false) metadataOther += ",";
                    metadataOther += b;
                }
            }
        }
    }
}
