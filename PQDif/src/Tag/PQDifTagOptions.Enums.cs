using System;

namespace PQDif.Tag
{
    /// <summary>
    /// Coded option values for power-quality file tags. Each enum's numeric values are what gets
    /// stored, so renumbering a member changes how existing files are read and written.
    /// </summary>
    public static partial class PQDifTagOptions
    {
        public static partial class AllOptions
        {
            public enum TagChanTriggerTypeIDOption
            {
                /// <summary>
                /// The members after NONE take no explicit values, so each is one more than the
                /// previous: NORMAL_TO_LO is 1 and RATE is 28. Inserting or reordering a member
                /// shifts every later code.
                /// </summary>
                ID_CTT_NONE = 0,//!< none
                ID_CTT_NORMAL_TO_LO,//!< normal to low threshold
                ID_CTT_NORMAL_TO_LO_LO,//!< normal to low-low thresh.
                ID_CTT_NORMAL_TO_HI,//!< normal to high threshold
                ID_CTT_NORMAL_TO_HI_HI,//!< normal to high-high thresh.
                ID_CTT_LO_LO_TO_LO,//!< low-low to low threshold
                ID_CTT_LO_LO_TO_NORMAL,//!< low-low to normal threshold
                ID_CTT_LO_LO_TO_HI,//!< low-low to high threshold
                ID_CTT_LO_LO_TO_HI_HI,//!< low-low to high-high thresh.
                ID_CTT_LO_TO_LO_LO,//!< low to low-low threshold
                ID_CTT_LO_TO_NORMAL,//!< low to normal threshold
                ID_CTT_LO_TO_HI,//!< low to high threshold
                ID_CTT_LO_TO_HI_HI,//!< low to high-high thresh.
                ID_CTT_HI_TO_LO_LO,//!< high to low-low threshold
                ID_CTT_HI_TO_LO,//!< high to low threshold
                ID_CTT_HI_TO_NORMAL,//!< high to normal threshold
                ID_CTT_HI_TO_HI_HI,//!< high to high-high threshold
                ID_CTT_HI_HI_TO_LO_LO,//!< high-high to low-low thresh.
                ID_CTT_HI_HI_TO_LO,//!< high-high to low threshold
                ID_CTT_HI_HI_TO_NORMAL,//!< high-high to normal thresh.
                ID_CTT_HI_HI_TO_HI,//!< high-high to high threshold
                /// <summary>
                /// The deadband, periodic, manual, cross, module and rate triggers carry on the
                /// same implicit count, so DB_LO is 21.
                /// </summary>
                ID_CTT_DB_LO,//!< deadband low
                ID_CTT_DB_HI,//!< deadband high
                ID_CTT_PERIODIC,//!< periodic
                ID_CTT_MANUAL,//!< manual
                ID_CTT_INT_CROSS_TRIG,//!< internal cross trigger
                ID_CTT_EXT_CROSS_TRIG,//!< external cross trigger
                ID_CTT_MODULE,//!< module trigger
                ID_CTT_RATE,//!< rate-of-change trigger (Max dy/dx)
            }

            public enum TagCompressionAlgorithmIDOption
            {
                ID_COMP_ALG_NONE = 0,//!< none
                ID_COMP_ALG_ZLIB = 0x01,//!< zlib
                /// <summary>
                /// The codes jump from 0x01 to 0x40, so values in between are not defined here.
                /// </summary>
                ID_COMP_ALG_PKZIPCL = 0x40,//!< command-line PkZip (.zip), Linux & Win
            }

            public enum TagCompressionStyleIDOption
            {
                /// <summary>
                /// This is a plain enum without [Flags], so whole-file and record-level style are
                /// separate choices rather than bits to combine.
                /// </summary>
                ID_COMP_STYLE_NONE = 0,//!< none
                ID_COMP_STYLE_TOTALFILE = 0x01,//!< whole file
                ID_COMP_STYLE_RECORDLEVEL = 0x02,//!< by record
            }
            public enum TagHintDefaultDisplayIDOption
            {
                ID_DEFAULT_DONTCARE = 0,//!< don't care
                ID_DEFAULT_MAG = 1,//!< magnitude
                ID_DEFAULT_ANG = 2,//!< angle
                ID_DEFAULT_REAL = 3,//!< real component
                ID_DEFAULT_IMAG = 4,//!< imaginary component
                ID_DEFAULT_RX = 5,//!< real/imaginary combo
            }
            /// <summary>
            /// Each step from FEMTO to TERA raises the power of ten by three. For example, MILLI
            /// (5) is 10^-3, and NONE (6) is the unscaled 10^0, not "no hint"; DONTCARE (0) is the
            /// no-hint value.
            /// </summary>
            public enum TagHintGreekPrefixIDOption
            {
                ID_GREEK_DONTCARE = 0,//!< don't care
                ID_GREEK_FEMTO = 1,//!< 10^-15
                ID_GREEK_PICO = 2,//!< 10^-12
                ID_GREEK_NANO = 3,//!< 10^-9
                ID_GREEK_MICRO = 4,//!< 10^-6
                ID_GREEK_MILLI = 5,//!< 10^-3
                ID_GREEK_NONE = 6,//!< 10^0
                ID_GREEK_KILO = 7,//!< 10^3
                ID_GREEK_MEGA = 8,//!< 10^6
                ID_GREEK_GIGA = 9,//!< 10^9
                ID_GREEK_TERA = 10,//!< 10^12
            }
            /// <summary>
            /// There is no member with value 0, so a zero read from a file has no name.
            /// </summary>
            public enum TagHintPreferredUnitsIDOption
            {
                ID_PREFER_ENG = 1,//!< engineering units
                ID_PREFER_PCT = 2,//!< (percent) of nominal
                ID_PREFER_PU = 3,//!< per unit
            }
            /// <summary>
            /// The codes have gaps: 10–12 and 35 are not defined, so a read value in those slots
            /// does not match any named phase.
            /// </summary>
            public enum TagPhaseIDOption
            {
                ID_PHASE_NONE = 0,//!< no phase
                // physical phases values 
                ID_PHASE_AN = 1,//!< phase A, L1
                ID_PHASE_BN = 2,//!< phase B, L2
                ID_PHASE_CN = 3,//!< phase C, L3
                ID_PHASE_NG = 4,//!< phase N, L0
                ID_PHASE_AB = 5,//!< phase AB, L1L2
                ID_PHASE_BC = 6,//!< phase BC, L2L3
                ID_PHASE_CA = 7,//!< phase CA, L3L1
                // other constant values
                ID_PHASE_RES = 8,//!< residual
                ID_PHASE_NET = 9,//!< net
                ID_PHASE_TOTAL = 13,//!< total
                ID_PHASE_LN_AVE = 14,//!< line to neutral average
                ID_PHASE_LL_AVE = 15,//!< line to line average
                ID_PHASE_WORST = 16,//!< worst
                ID_PHASE_PLUS = 17,//!< positive sequence
                ID_PHASE_MINUS = 18,//!< negative sequence
                ID_PHASE_GENERAL_1 = 19,//!< general calc. 1
                ID_PHASE_GENERAL_2 = 20,//!< general calc. 2
                ID_PHASE_GENERAL_3 = 21,//!< general calc. 3
                ID_PHASE_GENERAL_4 = 22,//!< general calc. 4
                ID_PHASE_GENERAL_5 = 23,//!< general calc. 5
                ID_PHASE_GENERAL_6 = 24,//!< general calc. 6
                ID_PHASE_GENERAL_7 = 25,//!< general calc. 7
                ID_PHASE_GENERAL_8 = 26,//!< general calc. 8
                ID_PHASE_GENERAL_9 = 27,//!< general calc. 9
                ID_PHASE_GENERAL_10 = 28,//!< general calc. 10
                ID_PHASE_GENERAL_11 = 29,//!< general calc. 11
                ID_PHASE_GENERAL_12 = 30,//!< general calc. 12
                ID_PHASE_GENERAL_13 = 31,//!< general calc. 13
                ID_PHASE_GENERAL_14 = 32,//!< general calc. 14
                ID_PHASE_GENERAL_15 = 33,//!< general calc. 15
                ID_PHASE_GENERAL_16 = 34,//!< general calc. 16
                ID_PHASE_LN_MAX = 36,//!< max line to neutral
                ID_PHASE_LN_MIN = 37,//!< min line to neutral
                ID_PHASE_LL_MAX = 38,//!< max line to line
                ID_PHASE_LL_MIN = 39,//!< min line to line
            }
            public enum TagQuantityMeasuredIDOption
            {
                ID_QM_NONE = 0,//!< none
                ID_QM_VOLTAGE = 1,//!< voltage
                ID_QM_CURRENT = 2,//!< current
                ID_QM_POWER = 3,//!< power
                ID_QM_ENERGY = 4,//!< energy
                ID_QM_TEMPERATURE = 5,//!< temperature
                ID_QM_PRESSURE = 6,//!< pressure
                ID_QM_CHARGE = 7,//!< electric charge
                ID_QM_EFIELD = 8,//!< electric field
                ID_QM_MFIELD = 9,//!< magnetic field
                ID_QM_VELOCITY = 10,//!< (linear) velocity
                ID_QM_BEARING = 11,//!< (angular) position
                ID_QM_FORCE = 12,//!< (linear) force
                ID_QM_TORQUE = 13,//!< torque
                ID_QM_POSITION = 14,//!< (linear) position			
                ID_QM_FLUXLINKAGE = 15,//!< flux linkage
                ID_QM_FLUXDENSITY = 16,//!< flux density
                ID_QM_STATUS = 17,//!< status
                ID_QM_HUMIDITY = 18,//!< humidity
            }
            /// <summary>
            /// Members are not declared in numeric order: TIMESTAMP is 0x01 and SECONDS is 0x02.
            /// Codes 0x04 and 0x05 are not defined.
            /// </summary>
            public enum TagQuantityUnitsIDOption
            {
                ID_QU_NONE = 0,//!< units prefix none
                ID_QU_SECONDS = 0x02,//!< units prefix seconds (since 1970)
                ID_QU_TIMESTAMP = 0x01,//!< unit prefix timestamp
                ID_QU_CYCLES = 0x03,//!< units prefix cycles
                ID_QU_VOLTS = 0x06,//!< units prefix volts
                ID_QU_AMPS = 0x07,//!< units prefix amps
                ID_QU_VA = 0x08,//!< units prefix VA
                ID_QU_WATTS = 0x09,//!< units prefix watts
                ID_QU_VARS = 0x0A,//!< units prefix VARs
                ID_QU_OHMS = 0x0B,//!< units prefix ohms
                ID_QU_SIEMENS = 0x0C,//!< units prefix Siemens
                ID_QU_VOLTSPERAMP = 0x0D,//!< units prefix V/A
                ID_QU_JOULES = 0x0E,//!< units prefix Joules
                ID_QU_HERTZ = 0x0F,//!< units prefix Hertz
                ID_QU_CELCIUS = 0x10,//!< units prefix celcius
                ID_QU_DEGREES = 0x11,//!< units prefix degrees
                ID_QU_DB = 0x12,//!< units prefix dB
                ID_QU_PERCENT = 0x13,//!< units prefix percent
                ID_QU_PERUNIT = 0x14,//!< units prefix per-unit
                ID_QU_SAMPLES = 0x15,//!< units prefix samples
                ID_QU_VARHOURS = 0x16,//!< units prefix VAR-hour
                ID_QU_WATTHOURS = 0x17,//!< units prefix Wat-hours
                ID_QU_VAHOURS = 0x18,//!< units prefix VA-hours
                ID_QU_MPS = 0x19,//!< units prefix m/s
                ID_QU_MPH = 0x1A,//!< units prefix miles/hour
                ID_QU_BARS = 0x1B,//!< units prefix bars
                ID_QU_PASCALS = 0x1C,//!< units prefix Pascals
                ID_QU_NEWTONS = 0x1D,//!< units prefix Newtons
                ID_QU_NEWTONMETERS = 0x1E,//!< units prefix N-m
                ID_QU_RPM = 0x1F,//!< units prefix RPM
                ID_QU_RADPERSEC = 0x20,//!< units prefix rad/sec
                ID_QU_METERS = 0x21,//!< units prefix meters
                ID_QU_WEBERTURNS = 0x22,//!< units prefix webers-turn
                ID_QU_TESLAS = 0x23,//!< units prefix Teslas
                ID_QU_WEBERS = 0x24,//!< units prefix webers
                ID_QU_VOLTSPERVOLT = 0x25, //!< per-volt per-volt
                ID_QU_AMPSPERAMP = 0x26, //!< per-amp per-amp
                ID_QU_AMPSPERVOLT = 0x27, //!< per-amp per-volt
                ID_QU_MPS2 = 0x28,//!< m/s/s
                ID_QU_MPS3 = 0x29,//!< m/s/s/s
                ID_QU_RADPERSEC2 = 0x2A,//!< rad/s/s
                ID_QU_RADPERSEC3 = 0x2B,//!< rad/s/s/s
                ID_QU_SABINS = 0x2C,//!< sabins
            }
            /// <summary>
            /// There is no member with value 0, and the 3ELMENT spelling is part of the member
            /// name, so renaming it breaks code that uses that name.
            /// </summary>
            public enum TagSettingPhysicalConnectionOption
            {
                /// <summary>
                /// SINGLE_PHASE, 3ELMENT_WYE and 2_5ELEMENT_WYE all measure line-to-neutral. The
                /// 2.5-element wye is the one that also measures the neutral voltage.
                /// </summary>
                ID_SINGLE_PHASE = 1,//!< L-N
                ID_2ELEMENT_DELTA = 2,//!< L-L
                ID_2_5ELEMENT_WYE = 3,//!< L-N w/ measured V_N
                ID_3ELMENT_WYE = 4,//!< L-N
                ID_3ELEMENT_DELTA = 5,//!< L-L
                ID_SPLIT_PHASE = 6,//!< Split-phase
                ID_2ELEMENT_2PHASE = 7,//!< two-element 2-phase
            }
            /// <summary>
            /// With [Flags], storage methods are meant to be OR-ed together. For example, SCALED |
            /// INCREMENT is 6, and ToString() gives both names. Every member is a distinct power of
            /// two, so any combination decodes without ambiguity.
            /// </summary>
            [Flags]
            public enum TagStorageMethodIDOptions
            {
                /// <summary>
                /// There is no member with value 0. A zero field therefore prints as "0" and does
                /// not match any named method.
                /// </summary>
                ID_SERIES_METHOD_VALUES = 1,//!< ea. point in series
                ID_SERIES_METHOD_SCALED = 2,//!< use scale & offset
                ID_SERIES_METHOD_INCREMENT = 4,//!< use xStart & xStep
            }
            public enum TagTriggerMethodIDOption
            {
                /// <summary>
                /// The members after NONE also count up implicitly, so CHANNEL is 1 and
                /// PERIODIC_STATS is 4.
                /// </summary>
                ID_TRIGGER_METH_NONE = 0,
                ID_TRIGGER_METH_CHANNEL,
                ID_TRIGGER_METH_PERIODIC,
                ID_TRIGGER_METH_EXTERNAL,
                ID_TRIGGER_METH_PERIODIC_STATS
            }
            /// <summary>
            /// These are combinable bits. LOW | HIGH is 0x03 and means both thresholds; a check for
            /// one kind should test the bit, not compare for equality.
            /// </summary>
            [Flags]
            public enum TagTriggerTypeIDOptions
            {
                ID_TRIG_NONE = 0,//!< none
                ID_TRIG_LOW = 0x01,//!< low
                ID_TRIG_HIGH = 0x02,//!< high
                ID_TRIG_RATE = 0x04,//!< rate-of-change
                ID_TRIG_SHAPE = 0x08,//!< waveform shape
                /// <summary>
                /// At 0x10, OTHER is the next free bit after SHAPE. A new kind needs 0x20 or higher
                /// so it does not overlap the existing bits.
                /// </summary>
                ID_TRIG_OTHER = 0x10
            }
            /// <summary>
            /// Values start at 1, so 0 does not match either transformer type.
            /// </summary>
            public enum TagXDTransformerTypeIDOption
            {
                ID_XFORMER_TYPE_PT = 1,//!< Potential transformer
                ID_XFORMER_TYPE_CT = 2,//!< Current transformer
            }
        }
    }
}
