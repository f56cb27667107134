using System;
using System.IO;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts;

/// <summary>
///     Represents the scaling factors for a meter instrument.
/// </summary>
[Serializable]
[DataContract]
public class ScaleFactors
{
    //In the documentation for Proteus 3 and Proteus 2 the term base currents and base voltages are used, hence they are maintained to represent the full scale value of the input signal
    //To prevent confusion between current transducer and current sensor we use full scale voltage when dealing with current transducers and full scale current when specifying current sensors
    //To create an instance of ScaleFactors, either specify full scale current sensor or current transducer full scale voltage to specify a CT with burden, else CT coefficients are computed incorrectly
    /// <summary>
    ///     Full scale voltage for voltage inputs, default value is 660.
    ///     These can be set when creating an instance of ScaleFactors.
    /// </summary>
    [Obsolete("Kept for backwards compatibility - use FullScaleVoltage instead")]
    public const int DefaultFullScaleVoltage = 660;

    /// <summary>
    ///     Used to represent full scale current sensor value, default value is 6.5
    ///     If current sensors with different current ranges are to be used (ex. 50/5, 100/5, 200/5 etc.,)
    ///     populate the appropriate set of CTs (0-3 or 4-7) in the instance of ScaleFactors that is being created.
    /// </summary>
    [Obsolete("Kept for backwards compatibility - use FullScaleCurrentSensor instead")]
    public const double DefaultFullScaleCurrentSensorCurrent = 6.5;

    /// <summary>
    ///     Used to represent current transducer full scale voltage, default value is 1.5
    ///     Assumes CTs are of same type (either high burden or low burden) and are used along with external burden resistor when high burden CTs are used
    ///     populate the appropriate set of CTs (0-3 or 4-7) in the instance of ScaleFactors that is being created.
    /// </summary>
    [Obsolete("Kept for backwards compatibility - use FullScaleCurrentTransducer instead")]
    public const double DefaultFullScaleCurrentTransducerVoltage = 1.5;

    /// <summary>
    ///     This is the maximum rms value that a channel can generate when using 16 bit resolution.
    /// 	This will be 0V for VTs and 0A for CTs.
    /// </summary>
    public const double MaxDigitalRms16Bit = 23169.7679;

    //So basically it comes down to
    //VOLTAGE
    //VT ratio * full scale base voltage(660 or 720)
    //Default CT type is voltage sensor or if ct types not specified
    //CURRENT
    //Option 1:
    //	Settable CT RATIO (5/5 or 200/5)
    //  Assuming the number of chanels is 8 because of our previous hardware
    //	First four CT channels - CurrentSensor, Last four CT channels - CurrentTransducer
    //	Full scale sensor voltage 	6.5 or 50E-3 param	(0-3 or 4-7)
    //	or
    //	Full scale current VOLTAGE 	1.5 or 50E-3 param	(4-7)
    //VT effective ratio * full scale base voltage(660 or 720)
    /// <summary>
    ///     Gets or sets voltage scale factors for the 8 possible inputs.
    /// </summary>
    [DataMember]
    public float[] VoltageScaleFactors;

    /// <summary>
    ///     Gets or sets current scale factors for the 8 possible inputs.
    /// </summary>
    [DataMember]
    public float[] CurrentScaleFactors;

    /// <summary>
    ///     Gets or sets power scale factors for the 8 possible inputs.
    /// </summary>
    [DataMember]
    public float[] PowerScaleFactors;

    /// <summary>
    ///     Full scale voltage for channels 1-3, Vt's.
    /// </summary>
    public double FullScaleVoltage13 = DefaultFullScaleVoltage;

    /// <summary>
    ///     Full scale voltage for channel 4, Vt.
    /// </summary>
    public double FullScaleVoltage4 = DefaultFullScaleVoltage;

    /// <summary>
    ///     Full scale current sensor value for channels 1-3.
    /// </summary>
    public double FullScaleCurrentSensor13 = DefaultFullScaleCurrentSensorCurrent;

    /// <summary>
    ///     Full scale current sensor value for channel 4.
    /// </summary>
    public double FullScaleCurrentSensor4 = DefaultFullScaleCurrentSensorCurrent;

    /// <summary>
    ///     Full scale current transducer voltage for channels 1-3.
    /// </summary>
    public double FullScaleCurrentTransducer13 = DefaultFullScaleCurrentTransducerVoltage;

    /// <summary>
    ///     Full scale current transducer voltage for channel 4.
    /// </summary>
    public double FullScaleCurrentTransducer4 = DefaultFullScaleCurrentTransducerVoltage;

    /// <summary>
    ///     Unity scale factors (1.0) when CT and Power scale factors are specified by the parameters below.
    /// </summary>
    public static readonly ScaleFactors UnityFactorsWithCurrent;

    /// <summary>
    ///     Unity scale factors (1.0) when CT and Power scale factors are not specified by the parameters below.
    /// </summary>
    public static readonly ScaleFactors UnityFactorsWithoutCurrent;

    /// <summary>
    /// Builds the two shared unity instances once. UnityFactorsWithoutCurrent leaves
    /// CurrentScaleFactors and PowerScaleFactors null, so its HasCurrent is false and ToBinary
    /// writes 16 bytes for it. These instances are shared, so calling SetUnity or assigning arrays
    /// on them changes them for every user.
    /// </summary>
    static ScaleFactors()
    {
        UnityFactorsWithCurrent = new ScaleFactors();
        UnityFactorsWithCurrent.VoltageScaleFactors = new[] { 1.0f, 1.0f, 1.0f, 1.0f };
        UnityFactorsWithCurrent.CurrentScaleFactors = new[] { 1.0f, 1.0f, 1.0f, 1.0f };
        UnityFactorsWithCurrent.PowerScaleFactors = new[] { 1.0f, 1.0f, 1.0f, 1.0f };

        UnityFactorsWithoutCurrent = new ScaleFactors();
        UnityFactorsWithoutCurrent.VoltageScaleFactors = new[] { 1.0f, 1.0f, 1.0f, 1.0f };
    }

    /// <summary>
    ///     Creates an empty instance of the <see cref="ScaleFactors" /> with
    ///     <seealso cref="VoltageScaleFactors" />, <seealso cref="CurrentScaleFactors" />,
    ///     and <seealso cref="PowerScaleFactors" /> set to null.
    /// </summary>
    public ScaleFactors()
    {
    }

    /// <summary>
    ///     Creates an instance of the <see cref="ScaleFactors" /> class with the
    ///     given specified VT ratios, CT ratios, CT types and full scale values.
    /// </summary>
    /// <param name="vtRatios">VT (or effective) ratios for the 4 channels.</param>
    /// <param name="ctRatios">CT ratios for the 4 channels.</param>
    /// <param name="currentSensorTypes">CT type.</param>
    /// <param name="fullScaleVoltage13">Full scale voltage for voltage sensors 1-3, Vt's.</param>
    /// <param name="fullScaleVoltage4">Full scale voltage for voltage sensor 4, Vt.</param>
    /// <param name="fullScaleCurrentSensor13">Full scale current for sensors 1-3.</param>
    /// <param name="fullScaleCurrentSensor4">Full scale current for sensor 4.</param>
    /// <param name="fullScaleCurrentTransducer13">Full scale voltage value for sensors 1-3.</param>
    /// <param name="fullScaleCurrentTransducer4">Full scale voltage value for sensor 4.</param>
    public ScaleFactors(float[] vtRatios, float[] ctRatios, CurrentSensorTypes[] currentSensorTypes, double fullScaleVoltage13, double fullScaleVoltage4, double fullScaleCurrentSensor13, double fullScaleCurrentSensor4, double fullScaleCurrentTransducer13, double fullScaleCurrentTransducer4)
    {
        // Exactly four VT ratios are required. Index 3 is channel 4, and the loop below uses that
        // index to choose FullScaleVoltage4.
        if (vtRatios.Length != 4)
        {
            throw new Exception("VT ratio must be specified for all channels");
        }

        if (fullScaleVoltage13 <= 0)
        {
            throw new Exception("fullScaleVoltage13 voltage must be specified as positive number");
        }

        // The full scale values are stored before any factor is computed, because the loops read
        // these fields rather than the parameters.
        this.FullScaleVoltage13 = fullScaleVoltage13;
        this.FullScaleVoltage4 = fullScaleVoltage4;
        this.FullScaleCurrentSensor13 = fullScaleCurrentSensor13;
        this.FullScaleCurrentSensor4 = fullScaleCurrentSensor4;
        this.FullScaleCurrentTransducer13 = fullScaleCurrentTransducer13;
        this.FullScaleCurrentTransducer4 = fullScaleCurrentTransducer4;

        // Counts per volt: ratio * full scale / MaxDigitalRms16Bit. For example, ratio 1 and 660 V
        // give 660 / 23169.7679 ≈ 0.028485 V per count, so a raw RMS of 23169.7679 reads 660 V.
        VoltageScaleFactors = new float[vtRatios.Length];

        for (int i = 0; i < vtRatios.Length; i++)
        {
            // Indices 0-2 share the "13" full scale values, and only index 3 uses the "4" values.
            bool isChannel4 = i >= 3;
            VoltageScaleFactors[i] = (float)(vtRatios[i] * (isChannel4 ? this.FullScaleVoltage4 / MaxDigitalRms16Bit : this.FullScaleVoltage13 / MaxDigitalRms16Bit));
        }

        // With null ctRatios, current and power factors stay null, HasCurrent is false, and
        // currentSensorTypes is never read.
        if (ctRatios != null)
        {
            // Both the sensor and transducer full scales for channels 1-3 must be positive,
            // whatever sensor types the channels use.
            if (fullScaleCurrentSensor13 <= 0)
            {
                throw new Exception("fullScaleCurrentSensor13 voltage must be specified as positive number");
            }

            if (this.FullScaleCurrentTransducer13 <= 0)
            {
                throw new Exception("FullScaleCurrentTransducer13 voltage must be specified as positive number");
            }

            if (ctRatios.Length != 4)
            {
                throw new ArgumentException("CT ratio must be specified for all channels");
            }

            if (currentSensorTypes.Length != 4)
            {
                throw new Exception("Current sensors must be specified for all channels");
            }

            // Both arrays are sized from vtRatios. The length checks above make this equal to the
            // four CT entries.
            CurrentScaleFactors = new float[vtRatios.Length];
            PowerScaleFactors = new float[vtRatios.Length];

            for (int i = 0; i < ctRatios.Length; i++)
            {
                bool isChannel4 = i >= 3;
                // The sensor type picks the full scale. A current sensor scales by amps, for
                // example 6.5 / 23169.7679 ≈ 0.00028054 A per count at ratio 1. A current
                // transducer scales by volts, for example 1.5 / 23169.7679 ≈ 0.000064739 per
                // count.
                switch (currentSensorTypes[i])
                {
                    case CurrentSensorTypes.CurrentTransducer:
                        CurrentScaleFactors[i] = (float)(ctRatios[i] * (isChannel4 ? this.FullScaleCurrentTransducer4 / MaxDigitalRms16Bit : this.FullScaleCurrentTransducer13 / MaxDigitalRms16Bit));
                        break;
                    case CurrentSensorTypes.CurrentSensor:
                        CurrentScaleFactors[i] = (float)(ctRatios[i] * (isChannel4 ? this.FullScaleCurrentSensor4 / MaxDigitalRms16Bit : this.FullScaleCurrentSensor13 / MaxDigitalRms16Bit));
                        break;
                    // Any other enum value aborts construction with no partial result, since the
                    // exception leaves the constructor.
                    default:
                        throw new ArgumentException("Invalid value encountered for current sensor type");
                }


                // Power per count is the product of the voltage and current factors, for example
                // 0.028485 * 0.00028054 ≈ 7.99e-6 W per count.
                PowerScaleFactors[i] = (float)(VoltageScaleFactors[i] * CurrentScaleFactors[i]);
            }
        }
    }

    /// <summary>
    ///     Converts this instance into little endian binary representation.
    /// </summary>
    /// <returns>Binary representation of this instance for use with OffsetVerifier.</returns>
    public byte[] ToBinary()
    {
        // The layout is four voltage floats (16 bytes), optionally followed by four current floats
        // (32 bytes in all), written by BinaryWriter in little-endian order. Power factors are not
        // written, because FromBinary recomputes them.
        byte[] scales = new byte[CurrentScaleFactors == null ? 16 : 32];
        BinaryWriter writer = new BinaryWriter(new MemoryStream(scales));

        // All four voltage factors are always written, so VoltageScaleFactors must hold at least
        // four entries.
        writer.Write(VoltageScaleFactors[0]);
        writer.Write(VoltageScaleFactors[1]);
        writer.Write(VoltageScaleFactors[2]);
        writer.Write(VoltageScaleFactors[3]);

        if (CurrentScaleFactors is not null)
        {
            writer.Write(CurrentScaleFactors[0]);
            writer.Write(CurrentScaleFactors[1]);
            writer.Write(CurrentScaleFactors[2]);
            writer.Write(CurrentScaleFactors[3]);
        }

        return scales;
    }

    /// <summary>
    ///     Returns a new instance of the <see cref="ScaleFactors" /> class based on the
    ///     binary representation of scale factors.
    /// </summary>
    /// <param name="binary">Binary scale factors to be converted to doubles.</param>
    /// <returns>New instance of <see cref="ScaleFactors" />.</returns>
    public static ScaleFactors FromBinary(byte[] binary)
    {
        // Input shorter than 16 bytes ends the stream early, and the reader throws. Any length
        // over 16 is read as carrying current factors, so 17 to 31 bytes also run out during the
        // current reads.
        BinaryReader reader = new BinaryReader(new MemoryStream(binary));

        ScaleFactors factors = new()
        {
            VoltageScaleFactors = [reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()]
        };

        if (binary.Length > 16)
        {
            factors.CurrentScaleFactors = [reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()];
            // Power is rebuilt as voltage * current in float. It can differ in the last bits from
            // the double-then-float product the constructor stores.
            factors.PowerScaleFactors = [factors.VoltageScaleFactors[0] * factors.CurrentScaleFactors[0],
                                         factors.VoltageScaleFactors[1] * factors.CurrentScaleFactors[1],
                                         factors.VoltageScaleFactors[2] * factors.CurrentScaleFactors[2],
                                         factors.VoltageScaleFactors[3] * factors.CurrentScaleFactors[3]];
        }

        return factors;
    }

    /// <summary>
    ///     Sets the voltage, current, and power scale factors to unity (1.0) values.  Scale factors can be seen on analog inputs only if configuration file is prepared using CreateRawConfig.
    /// </summary>
    public void SetUnity()
    {
        // Unlike UnityFactorsWithoutCurrent, this sets current and power factors too, so
        // HasCurrent becomes true.
        VoltageScaleFactors = new[] { 1.0f, 1.0f, 1.0f, 1.0f };
        CurrentScaleFactors = new[] { 1.0f, 1.0f, 1.0f, 1.0f };
        PowerScaleFactors = new[] { 1.0f, 1.0f, 1.0f, 1.0f };
    }

    /// <summary>
    ///     Converts the given value to the engineering voltage value based upon the set
    ///     voltage scale factors.
    /// </summary>
    /// <typeparam name="TInput">Numeric type of <paramref name="value" />.</typeparam>
    /// <param name="value">Value to be converted into engineering voltage value.</param>
    /// <param name="channel">Channel (0-3) associated with the <paramref name="value" />.</param>
    /// <returns>Engineering voltage value for the given <paramref name="value" />.</returns>
    public float DigitalToVoltage<TInput>(TInput value, int channel)
    {
        // Channel indexes the array directly. A channel outside the array length, or a null array,
        // throws.
        return Convert.ToSingle(value) * VoltageScaleFactors[channel];
    }

    /// <summary>
    ///     Converts the given engineering voltage value to a raw digital value using
    ///     the voltage scale factors
    /// </summary>
    /// <typeparam name="TInput">Numeric type of <paramref name="value" />.</typeparam>
    /// <param name="value">Value to be converted into engineering voltage value.</param>
    /// <param name="channel">Channel (0-3) associated with the <paramref name="value" />.</param>
    /// <returns>Digital value for the given engineering voltage <paramref name="value" />.</returns>
    public float VoltageToDigital<TInput>(TInput value, int channel)
    {
        // This divides by the factor. A zero factor gives infinity or NaN in float rather than an
        // exception.
        return Convert.ToSingle(value) / VoltageScaleFactors[channel];
    }

    /// <summary>
    ///     Converts the given value to the engineering current value based upon the set
    ///     current scale factors.
    /// </summary>
    /// <typeparam name="TInput">Numeric type of <paramref name="value" />.</typeparam>
    /// <param name="value">Value to be converted into engineering current value.</param>
    /// <param name="channel">Channel (0-3) associated with the <paramref name="value" />.</param>
    /// <returns>Engineering current value for the given <paramref name="value" />.</returns>
    public float DigitalToCurrent<TInput>(TInput value, int channel)
    {
        // CurrentScaleFactors is null when the instance was built without CT ratios, so check
        // HasCurrent first.
        return Convert.ToSingle(value) * CurrentScaleFactors[channel];
    }

    /// <summary>
    ///     Converts the given engineering current value to a raw digital value using
    ///     the current scale factors
    /// </summary>
    /// <typeparam name="TInput">Numeric type of <paramref name="value" />.</typeparam>
    /// <param name="value">Value to be converted into engineering current value.</param>
    /// <param name="channel">Channel (0-3) associated with the <paramref name="value" />.</param>
    /// <returns>Digital value for the given engineering current <paramref name="value" />.</returns>
    public float CurrentToDigital<TInput>(TInput value, int channel)
    {
        // This is the inverse of DigitalToCurrent. Both need a non-null CurrentScaleFactors and a
        // nonzero factor for the channel.
        return Convert.ToSingle(value) / CurrentScaleFactors[channel];
    }

    /// <summary>
    ///     Converts the given value to the engineering power value based upon the set
    ///     power scale factors.
    /// </summary>
    /// <typeparam name="TInput">Numeric type of <paramref name="value" />.</typeparam>
    /// <param name="value">Value to be converted into engineering power value.</param>
    /// <param name="channel">Channel (0-3) associated with the <paramref name="value" />.</param>
    /// <returns>Engineering power value for the given <paramref name="value" />.</returns>
    public float DigitalToPower<TInput>(TInput value, int channel)
    {
        // PowerScaleFactors is null whenever CurrentScaleFactors is null.
        return Convert.ToSingle(value) * PowerScaleFactors[channel];
    }

    /// <summary>
    ///     Converts the given engineering power value to a raw digital value using
    ///     the power scale factors
    /// </summary>
    /// <typeparam name="TInput">Numeric type of <paramref name="value" />.</typeparam>
    /// <param name="value">Value to be converted into engineering power value.</param>
    /// <param name="channel">Channel (0-3) associated with the <paramref name="value" />.</param>
    /// <returns>Digital value for the given engineering power <paramref name="value" />.</returns>
    public float PowerToDigital<TInput>(TInput value, int channel)
    {
        return Convert.ToSingle(value) / PowerScaleFactors[channel];
    }

    /// <summary>
    /// True only when CurrentScaleFactors is set. It does not check PowerScaleFactors, but the
    /// constructor, FromBinary and SetUnity always set both together.
    /// </summary>
    public bool HasCurrent
    {
        get
        {
            return CurrentScaleFactors is not null;
        }
    }
}
