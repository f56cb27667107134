namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Plain mutable fields with gain defaults of 16, except 1 for the current-sensor gains. Do not
    /// change an instance while it is a key in a hashed collection, because its hash would no
    /// longer match.
    /// </summary>
    public class FrontendParameters
    {
        /// <summary>
        /// Full scale voltage of A1/A3 and B1/B3.
        /// </summary>
        public double FullScaleVoltage13;

        /// <summary>
        /// Full scale voltage of A4 and B4.
        /// </summary>
        public double FullScaleVoltage4;

        /// <summary>
        /// Full scale voltage of A1/A3 and B1/B3 current sensor inputs.
        /// </summary>
        public double FullScaleCurrentSensor13;

        /// <summary>
        /// Full scale voltage of A4 and B4 current sensor inputs.
        /// </summary>
        public double FullScaleCurrentSensor4;

        /// <summary>
        /// Full scale voltage of A1/A3 and B1/B3 current transformer inputs.
        /// </summary>
        public double FullScaleCurrentTransducer13;

        /// <summary>
        /// Gain factor for A1/A3 and B1/B3 voltage inputs.
        /// </summary>
        public int MaxGainFullScaleVoltage13 = 16;

        /// <summary>
        /// Gain factor for A4 and B4 voltage inputs.
        /// </summary>
        public int MaxGainFullScaleVoltage4 = 16;

        /// <summary>
        /// Gain factor for A1/A3 and B1/B3 current sensor inputs.
        /// </summary>
        public int MaxGainFullScaleCurrentSensor13 = 1;

        /// <summary>
        /// Gain factor for A4 and B4 current sensor inputs.
        /// </summary>
        public int MaxGainFullScaleCurrentSensor4 = 1;

        /// <summary>
        /// Gain factor for A1/A3 and B1/B3 current transformer inputs.
        /// </summary>
        public int MaxGainFullScaleCurrentTransducer13 = 16;

        /// <summary>
        /// Gain factor for A4 and B4 current transformer inputs.
        /// </summary>
        public int MaxGainFullScaleCurrentTransducer4 = 16;

        /// <summary>
        /// Full scale voltage of A4 and B4 current transformer inputs.
        /// </summary>
        public double FullScaleCurrentTransducer4;

        /// <summary>
        /// Full scale voltage of digital inputs.
        /// </summary>
        public double DigitalInputFullScaleVoltage;

        /// <summary>
        /// Voltage threshold of digital inputs.
        /// </summary>
        public double DigitalInputThreshold;

        /// <summary>
        /// Major version for Osprey II meter frontend.
        /// </summary>
        public int? MeterMajorVersion;

        /// <summary>
        /// Minor version for Osprey II meter frontend.
        /// </summary>
        public int? MeterMinorVersion;

        /// <summary>
        /// Every field takes part, so a new field must be added here and in GetHashCode to keep the
        /// two consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A derived type is also accepted, because the cast succeeds for subclasses.
            var x = obj as FrontendParameters;
            if (x == null)
            {
                // A null argument or another type is never equal.
                return false;
            }
            else 
            {
                // The nullable versions use lifted equality, so two nulls match but a null never
                // matches a value.
                return (
                    x.FullScaleVoltage13 == FullScaleVoltage13 &&
                    x.FullScaleVoltage4 == FullScaleVoltage4 &&
                    x.FullScaleCurrentSensor13 == FullScaleCurrentSensor13 &&
                    x.FullScaleCurrentSensor4 == FullScaleCurrentSensor4 &&
                    x.FullScaleCurrentTransducer13 == FullScaleCurrentTransducer13 &&
                    x.FullScaleCurrentTransducer4 == FullScaleCurrentTransducer4 &&
                    x.DigitalInputFullScaleVoltage == DigitalInputFullScaleVoltage &&
                    x.DigitalInputThreshold == DigitalInputThreshold &&
                    x.MaxGainFullScaleVoltage13 == MaxGainFullScaleVoltage13 &&
                    x.MaxGainFullScaleVoltage4 == MaxGainFullScaleVoltage4 &&
                    x.MaxGainFullScaleCurrentSensor13 == MaxGainFullScaleCurrentSensor13 &&
                    x.MaxGainFullScaleCurrentSensor4 == MaxGainFullScaleCurrentSensor4 &&
                    x.MaxGainFullScaleCurrentTransducer13 == MaxGainFullScaleCurrentTransducer13 &&
                    x.MaxGainFullScaleCurrentTransducer4 == MaxGainFullScaleCurrentTransducer4 &&
                    x.MeterMajorVersion == MeterMajorVersion &&
                    x.MeterMinorVersion == MeterMinorVersion
                );
            }
        }

        public override int GetHashCode()
        {
            // XOR ignores field order, and equal values cancel out. For example, the default gains
            // of 16 and 16 give 16 ^ 16 = 0, so together they add nothing to the hash. A null
            // version hashes to 0.
            return (
                FullScaleVoltage13.GetHashCode() ^
                FullScaleVoltage4.GetHashCode() ^
                FullScaleCurrentSensor13.GetHashCode() ^
                FullScaleCurrentSensor4.GetHashCode() ^
                FullScaleCurrentTransducer13.GetHashCode() ^
                FullScaleCurrentTransducer4.GetHashCode() ^
                MaxGainFullScaleVoltage13.GetHashCode() ^
                MaxGainFullScaleVoltage4.GetHashCode() ^
                MaxGainFullScaleCurrentSensor13.GetHashCode() ^
                MaxGainFullScaleCurrentSensor4.GetHashCode() ^
                MaxGainFullScaleCurrentTransducer13.GetHashCode() ^
                MaxGainFullScaleCurrentTransducer4.GetHashCode() ^
                DigitalInputFullScaleVoltage.GetHashCode() ^
                DigitalInputThreshold.GetHashCode() ^
                MeterMajorVersion.GetHashCode() ^
                MeterMinorVersion.GetHashCode()
            );
        }

        public override string ToString()
        {
            // The gain fields are left out, so two unequal instances can print the same. Doubles
            // use the current culture, and null versions print as "(.)".
            return $"{FullScaleVoltage13} {FullScaleVoltage4} {FullScaleCurrentSensor13} {FullScaleCurrentSensor4} {FullScaleCurrentTransducer13} {FullScaleCurrentTransducer4} {DigitalInputFullScaleVoltage} {DigitalInputThreshold} ({MeterMajorVersion}.{MeterMinorVersion})";
        }
    }
}
