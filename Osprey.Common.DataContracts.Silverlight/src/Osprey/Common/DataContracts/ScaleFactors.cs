/*
 * Converts between raw digital readings and engineering values for four channels, using
 * per-channel multipliers for voltage, current and power, where each power factor is the product
 * of that channel's voltage and current factors. The ratio constructor derives the factors from
 * transformer ratios and sensor types. The unity presets and SetUnity install factors of 1, so
 * values pass through unchanged. Conversions multiply when going from digital and divide when
 * going back, indexing the arrays by channel, and the current and power arrays stay null when no
 * CT ratios are given, which HasCurrent reports.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class ScaleFactors
    {
        public const int MaxTerminalVoltage = 660; // 2*330V
        public const double MaxCurrentSensorCurrent = 6500 / 1000d; // 500A * 13
        public const double MaxCurrentTransducerVoltage = 1500 / 1000d; // 2.5A * 15mV * 40
        public const int MaxDigitalInput = 23170;

        [DataMember]
        public float[] VoltageScaleFactors;
        [DataMember]
        public float[] CurrentScaleFactors;
        [DataMember]
        public float[] PowerScaleFactors;

        // For use when there is no meaningful gain/attenuation applied
        public static readonly ScaleFactors UnityFactorsWithCurrent = new ScaleFactors
        {
            VoltageScaleFactors = new[] {1f, 1f, 1f, 1f},
            CurrentScaleFactors = new[] {1f, 1f, 1f, 1f},
            PowerScaleFactors = new[] {1f, 1f, 1f, 1f}
        };

        /// <summary>
        /// Leaves CurrentScaleFactors and PowerScaleFactors null, so HasCurrent is false and the
        /// current and power conversions cannot be used with this instance.
        /// </summary>
        public static readonly ScaleFactors UnityFactorsWithoutCurrent = new ScaleFactors
        {
            VoltageScaleFactors = new[] { 1f, 1f, 1f, 1f },
        };

        public ScaleFactors()
        {
        }

        /// <summary>
        /// Each factor is the ratio times a full-scale value, divided by MaxDigitalInput; for a VT
        /// ratio of 1 that is 1 × 660 / 23170 ≈ 0.02849, so a reading of 23170 converts to 660. A
        /// null ctRatios skips current and power entirely, while any array given whose length is
        /// not 4 throws.
        /// </summary>
        public ScaleFactors(float[] vtRatios, float[] ctRatios, CurrentSensorTypes[] currentSensorTypes)
        {
            if (vtRatios.Length != 4)
                throw new Exception("VT ratio must be specified for all channels");

            VoltageScaleFactors = new float[vtRatios.Length];
            for (int i = 0; i < vtRatios.Length; i++)
                VoltageScaleFactors[i] = (float) (vtRatios[i]*MaxTerminalVoltage/MaxDigitalInput);

            if (ctRatios != null)
            {
                if (ctRatios.Length != 4)
                    throw new ArgumentException("CT ratio must be specified for all channels");

                if (currentSensorTypes.Length != 4)
                    throw new Exception("Current sensors must be specified for all channels");

                CurrentScaleFactors = new float[vtRatios.Length];
                PowerScaleFactors = new float[vtRatios.Length];

                for (int i = 0; i < ctRatios.Length; i++)
                {
                    CurrentSensorTypes sensorType = currentSensorTypes[i];

                    // A CT ratio of 1 gives 1.5 / 23170 ≈ 6.47e-5 for a current transducer and 6.5
                    // / 23170 ≈ 2.81e-4 for a current sensor; any other sensor type throws.
                    if (sensorType == CurrentSensorTypes.CurrentTransducer)
                        CurrentScaleFactors[i] = (float)(ctRatios[i] * MaxCurrentTransducerVoltage / MaxDigitalInput);
                    else if (sensorType == CurrentSensorTypes.CurrentSensor)
                        CurrentScaleFactors[i] = (float)(ctRatios[i] * MaxCurrentSensorCurrent / MaxDigitalInput);
                    else
                        throw new ArgumentException("Invalid value encountered for current sensor type");

                    PowerScaleFactors[i] = (float)(VoltageScaleFactors[i] * CurrentScaleFactors[i]);
                }
            }
        }

        /// <summary>
        /// Replaces all three arrays with fresh ones, so HasCurrent becomes true even after a
        /// constructor call that skipped current.
        /// </summary>
        public void SetUnity()
        {
            VoltageScaleFactors = new[] {1f, 1f, 1f, 1f};
            CurrentScaleFactors = new[] { 1f, 1f, 1f, 1f };
            PowerScaleFactors = new[] {1f, 1f, 1f, 1f};
        }

        /// <summary>
        /// TInput must be a type Convert.ToSingle accepts, and channel indexes the factor arrays,
        /// so it must be 0 to 3 for arrays built here.
        /// </summary>
        public float DigitalToVoltage<TInput>(TInput value, int channel)
        {
            return Convert.ToSingle(value)*VoltageScaleFactors[channel];
        }

        public float VoltageToDigital<TInput>(TInput value, int channel)
        {
            return Convert.ToSingle(value)/VoltageScaleFactors[channel];
        }

        /// <summary>
        /// Indexing a null CurrentScaleFactors throws a NullReferenceException, so check HasCurrent
        /// first; the power conversions depend on the same condition.
        /// </summary>
        public float DigitalToCurrent<TInput>(TInput value, int channel)
        {
            return Convert.ToSingle(value)*CurrentScaleFactors[channel];
        }

        public float CurrentToDigital<TInput>(TInput value, int channel)
        {
            return Convert.ToSingle(value)/CurrentScaleFactors[channel];
        }

        public float DigitalToPower<TInput>(TInput value, int channel)
        {
            return Convert.ToSingle(value)*PowerScaleFactors[channel];
        }

        public float PowerToDigital<TInput>(TInput value, int channel)
        {
            return Convert.ToSingle(value)/PowerScaleFactors[channel];
        }

        public bool HasCurrent
        {
            get { return CurrentScaleFactors != null; }
        }
    }
}
