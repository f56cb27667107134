/*
 * Extends the base metering configuration with trend-filter node lists, harmonic linearization
 * tables, channel maps, continuous-recording options and frequency-band flags, and can hand back a
 * plain MeteringConfig copy of its base state. AddTrendFilterNodes routes a list to one of four
 * slots according to its trend period, while ToMeteringConfig uses reflection so that base fields
 * need not be copied by hand. Five flag properties keep private backing fields and raise change
 * notification through the base class's IsNotifying and NotifyOfPropertyChange; the rest are plain
 * auto-properties. Only members marked [DataMember] take part in data-contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Strings;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class MeteringConfigExt : MeteringConfig 
    {
        /// <summary>
        /// Backing fields for the five notifying flags; they are declared on this subclass, so
        /// ToMeteringConfig, which reads only MeteringConfig's fields, does not carry them over.
        /// </summary>
        private bool _enableGridFlicker;
        private bool _enableFreqBands10M;
        private bool _enableFreqBands3S;
        private bool _enableFreqBandsVarBlock;
        private bool _enableFreqBandsVarTime;

        /// <summary>
        /// Converts MeteringConfigExt to MeteringConfig
        /// </summary>
        /// <returns>MeteringConfig</returns>
        public MeteringConfig ToMeteringConfig()
        {
            // Reads the non-public instance fields of MeteringConfig, not of this subclass, and
            // copies each value from this object into a fresh base instance, so every extension
            // property is left out. Reference-typed fields end up shared between the two objects
            // rather than cloned, and private fields declared in MeteringConfig's own base classes
            // are not returned by this GetFields call and so are not copied.
            MeteringConfig config = new MeteringConfig();
            Type type = config.GetType();
            foreach (FieldInfo fi in type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                fi.SetValue(config, fi.GetValue(this));
            }

            return config;
        }

            /// <summary>
        /// Adds trendFilter list to the list corresponding to the trend period
        /// </summary>
        /// <param name="trendPeriod"></param>
        /// <param name="list"></param>
        public void AddTrendFilterNodes(int trendPeriod, List<GraphNode> list)
        {
            // The order of tests matters: the exact values 3000 and 600000 are checked first, then
            // any other period below 60000 goes to the variable-block list (1000 →
            // VariableBlockTrendFilters) and everything else, including 60000 itself, goes to the
            // variable-time list (900000 → VariableTimeTrendFilters). The list reference is stored
            // as given, replacing any earlier list in that slot.
            if (trendPeriod == 3000)
                ThreeSecondTrendFilters = list;
            else if (trendPeriod == 600000)
                TenMinuteTrendFilters = list;
            else if (trendPeriod < 60000)
                VariableBlockTrendFilters = list;
            else
                VariableTimeTrendFilters = list;

        }

        /// <summary>
        /// Independent of the four node lists; AddTrendFilterNodes never touches this array or
        /// TrendFilterString.
        /// </summary>
        [DataMember]
        public TrendFilter[] TrendFilters { get; set; }

        [DataMember]
        public List<GraphNode> TenMinuteTrendFilters { get; set; }
        [DataMember]
        public List<GraphNode> VariableTimeTrendFilters { get; set; }

        [DataMember]
        public List<GraphNode> ThreeSecondTrendFilters { get; set; }
        [DataMember]
        public List<GraphNode> VariableBlockTrendFilters { get; set; }
        [DataMember]
        public string TrendFilterString { get; set; }


        [DataMember]
        public HarmonicLinearization CTLinearization { get; set; }
        [DataMember]
        public HarmonicLinearization CSLinearization { get; set; }
        [DataMember]
        public HarmonicLinearization VoltageLinearization { get; set; }
        [DataMember]
        public HarmonicLinearization CTLinearization4 { get; set; }
        [DataMember]
        public HarmonicLinearization CSLinearization4 { get; set; }
        [DataMember]
        public HarmonicLinearization VoltageLinearization4 { get; set; }

        [DataMember]
        public DateTime CreationTime { get; set; }
        //extra ItalianRegDip
        public bool EnableTimeSyncEvents { get; set; }
        /// <summary>
        /// This property, the one above it, and the digital IO and IO expander lists below carry no
        /// [DataMember], so data-contract serialization skips them; the lists also start out null.
        /// </summary>
        public bool ItalianRegDipClassification { get; set; }
        public bool EnableVoltageAnonomaly { get; set; }

        //Added Digital IO Parameters
        public List<string> DigitalInputNames { get; set; }
        public List<string> DigitalInputZeroStateNames { get; set; }
        public List<string> DigitalInputOneStateNames { get; set; }
        public List<bool> DigitalInputDefaultStates { get; set; }

        public List<string> DigitalOutputNames { get; set; }
        public List<string> DigitalOutputZeroStateNames { get; set; }
        public List<string> DigitalOutputOneStateNames { get; set; }
        public List<bool> DigitalOutputDefaultStates { get; set; }

        public List<IOExpanderInputChannelType> IoExpanderInputChannels { get; set; }
        public List<IOExpanderOutputChannelType> IoExpanderOutputChannels { get; set; }

        /// <summary>
        /// The display name is looked up under this key in DataContractStrings rather than taken
        /// from the property name.
        /// </summary>
        [Display(Name = "MeteringConfig_EnableGridFlicker"
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableGridFlicker
        {
            get { return _enableGridFlicker; }
            set 
            {
                // Assigning the current value is a no-op, and when IsNotifying is false the field
                // changes silently; the lambda lets NotifyOfPropertyChange take the property name
                // from the expression instead of a string literal.
                if (_enableGridFlicker != value)
                {
                    _enableGridFlicker = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => EnableGridFlicker);
                    }
                }
            }
        }

        [Display(Name = "MeteringConfig_EnableFreqBands10M"
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableFreqBands10M
        {
            get { return _enableFreqBands10M; }
            set
            {
                if (_enableFreqBands10M != value)
                {
                    _enableFreqBands10M = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => EnableFreqBands10M);
                    }
                }
            }
        }

        [Display(Name = "MeteringConfig_EnableFreqBands3S"
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableFreqBands3S
        {
            get { return _enableFreqBands3S; }
            set
            {
                if (_enableFreqBands3S != value)
                {
                    _enableFreqBands3S = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => EnableFreqBands3S);
                    }
                }
            }
        }

        [Display(Name = "MeteringConfig_EnableFreqBandsVarBlock"
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableFreqBandsVarBlock
        {
            get { return _enableFreqBandsVarBlock; }
            set
            {
                if (_enableFreqBandsVarBlock != value)
                {
                    _enableFreqBandsVarBlock = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => EnableFreqBandsVarBlock);
                    }
                }
            }
        }

        [Display(Name = "MeteringConfig_EnableFreqBandsVarTime"
            , ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableFreqBandsVarTime
        {
            get { return _enableFreqBandsVarTime; }
            set
            {
                if (_enableFreqBandsVarTime != value)
                {
                    _enableFreqBandsVarTime = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => EnableFreqBandsVarTime);
                    }
                }
            }
        }

        /// <summary>
        /// The maps are stored as given, with no length or range check.
        /// </summary>
        [DataMember]
        public int[] VoltageChannelMap { get; set; }
        [DataMember]
        public int[] CurrentChannelMap { get; set; }

        [DataMember]
        public bool EnableContinuousWaveRec
        {
            get;
            set;
        }
        [DataMember]
        public bool EnableContinuousCycleRec
        {
            get;
            set;
        }

        [DataMember]
        public bool ContWaveEnableCurrent
        {
            get;
            set;
        }

        /// <summary>
        /// These three counts are nullable, so null is a separate state from zero, and nothing here
        /// assigns a default.
        /// </summary>
        [DataMember]
        public int? ContWaveMaxChan
        {
            get;
            set;
        }

        [DataMember]
        public int? ContWaveNumComponentsV
        {
            get;
            set;
        }

        [DataMember]
        public int? ContWaveNumComponentsI
        {
            get;
            set;
        }

        [DataMember]
        public bool MinMaxOnCycleData
        {
            get;
            set;
        }

        [DataMember]
        public bool ComputeEmmissionHarmonics
        {
            get;
            set;
        }

    }
}
