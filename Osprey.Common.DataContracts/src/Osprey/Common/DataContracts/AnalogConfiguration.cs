/*
 * Stores four-entry calibration gain and offset arrays plus calibration metadata, and validates,
 * compares and converts them to and from text. IsValid and Equals both branch on
 * Constants.Meter.IsKudu. Under that flag offsets must lie near zero and the digital input arrays
 * are checked and compared. Otherwise offsets must lie in 30000–34000 and the digital input arrays
 * are ignored. ToString writes labelled lines whose prefixes Parse later looks up, and Parse sends
 * each array line through ArrayParseFunc, which demands exactly four comma-separated numbers.
 */
using System;
using System.Linq;
using System.Text;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    public class AnalogConfiguration
    {
        /// <summary>
        /// Every array holds four channel entries; IsValid indexes 0 to 3 directly and throws on a
        /// shorter array, while Parse always replaces these with new four-element arrays.
        /// </summary>
        public double[] VoltageGains = new double[4];

        public double[] CurrentSenseGains = new double[4];

        public double[] CurrentTransducerGains = new double[4];

        public double[] VoltageOffsets = new double[4];

        public double[] CurrentSenseOffsets = new double[4];

        public double[] CurrentTransducerOffsets = new double[4];

        public double[] DigitalInputGains = new double[4];

        public double[] DigitalInputOffsets = new double[4];

        public DateTime CalibrationDate;

        public string Calibrator;

        /// <summary>
        /// Defaults to empty rather than null because GetHashCode calls GetHashCode on it; a null
        /// serial number makes GetHashCode throw.
        /// </summary>
        public string SerialNumber = "";

        /// <summary>
        /// Checks the four channels in turn and returns false at the first value outside its
        /// inclusive range. For example, a voltage offset of 32000 passes without the Kudu flag but
        /// fails with it, where offsets must stay within ±100.
        /// </summary>
        public bool IsValid()
        {
            for(int i=0; i<4; ++i)
            {
                if (!IsBetween(VoltageGains[i], -10, 10))
                    return false;
                if (!IsBetween(CurrentSenseGains[i], -10, 10))
                    return false;
                if (!IsBetween(CurrentTransducerGains[i], -10, 10))
                    return false;

                if (Constants.Meter.IsKudu)
                {
                    if (!IsBetween(VoltageOffsets[i], -100, 100))
                        return false;
                    if (!IsBetween(CurrentSenseOffsets[i], -100, 100))
                        return false;
                    if (!IsBetween(CurrentTransducerOffsets[i], -100, 100))
                        return false;

                    if (!IsBetween(DigitalInputGains[i], -10, 10))
                        return false;
                    // Digital input offsets must be negative, from -2000 to -1000 inclusive, so an
                    // offset of 0 fails.
                    if (!IsBetween(DigitalInputOffsets[i], -2000, -1000))
                        return false;
                }
                else
                {
                    // Without the Kudu flag the digital input gains and offsets are not checked at
                    // all.
                    if (!IsBetween(VoltageOffsets[i], 30000, 34000))
                        return false;
                    if (!IsBetween(CurrentSenseOffsets[i], 30000, 34000))
                        return false;
                    if (!IsBetween(CurrentTransducerOffsets[i], 30000, 34000))
                        return false;
                }
            }
            return true;
        }

        private bool IsBetween(double value, double min, double max)
        { 
            // Both bounds are inclusive, so a value equal to min or max passes.
            return (value >=min) && (value <= max);
        }

        /// <summary>
        /// Always compares the six analog arrays, and compares the digital input arrays only under
        /// the Kudu flag. SerialNumber, Calibrator and CalibrationDate play no part in equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            AnalogConfiguration other = obj as AnalogConfiguration;
            if (other == null)
                return false;
            if (object.ReferenceEquals(other, this))
                return true;
            if (!Compare("VoltageGains", VoltageGains, other.VoltageGains))
                return false;
            if (!Compare("CurrentSenseGains", CurrentSenseGains, other.CurrentSenseGains))
                return false;
            if (!Compare("CurrentTransducerGains", CurrentTransducerGains, other.CurrentTransducerGains))
                return false;
            if (!Compare("VoltageOffsets", VoltageOffsets, other.VoltageOffsets))
                return false;
            if (!Compare("CurrentSenseOffsets", CurrentSenseOffsets, other.CurrentSenseOffsets))
                return false;
            if (!Compare("CurrentTransducerOffsets", CurrentTransducerOffsets, other.CurrentTransducerOffsets))
                return false;

            if (Constants.Meter.IsKudu)
            {
                if (!Compare("DigitalInputOffsets", DigitalInputOffsets, other.DigitalInputOffsets))
                    return false;
                if (!Compare("DigitalInputGains", DigitalInputGains, other.DigitalInputGains))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The same reference, including both null, counts as equal; one null array or differing
        /// lengths does not. Elements match when they differ by at most 0.00001: 1.000005 against
        /// 1.0 matches, but 1.00002 against 1.0 fails and prints the first mismatch.
        /// </summary>
        private bool Compare(string type, double[] a1, double[] a2)
        {
            if (object.ReferenceEquals(a1, a2))
                return true;
            if ((a1 == null) || (a2 == null) || (a1.Length != a2.Length))
                return false;
            for(int i=0; i<a1.Length; ++i)
            {
                if (Math.Abs(a1[i] - a2[i]) > .00001)
                {
                    // The array label is argument {5}, so it appears first in the message even
                    // though it is passed last.
                    Console.WriteLine("Failed {5} at {0}: {1} != {2}, diff: {3} eps: {4}", i, a1[i], a2[i], a1[i] - a2[i], .00001, type);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// XORs the hashes of the six analog arrays with the serial number's hash.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(VoltageGains) ^ GetHashCode(CurrentSenseGains) ^ GetHashCode(CurrentTransducerGains) ^
                GetHashCode(VoltageOffsets) ^ GetHashCode(CurrentSenseOffsets) ^ GetHashCode(CurrentTransducerOffsets) ^ SerialNumber.GetHashCode();
        }

        private int GetHashCode(double[] a)
        {
            int retVal = 0;
            foreach(var i in a)
            {
                retVal ^= a.GetHashCode();
            }
            return retVal;
        }

        /// <summary>
        /// Writes the serial number, calibration date, calibrator and all eight arrays, one per
        /// line, using the same labels Parse searches for. The date is written in the 24-hour
        /// yyyy-MM-dd HH:mm:ss form.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Serial Number: {0}", SerialNumber); sb.AppendLine();
            sb.AppendFormat("Calibration Date: {0}", CalibrationDate.ToString("yyyy-MM-dd HH:mm:ss")); sb.AppendLine();
            sb.AppendFormat("Calibrator: {0}", Calibrator); sb.AppendLine();
            sb.AppendFormat("Voltage Gains: {0}", VoltageGains.Concat(",")); sb.AppendLine();
            sb.AppendFormat("Voltage Offsets: {0}", VoltageOffsets.Concat(",")); sb.AppendLine();
            sb.AppendFormat("CurrentSensor Gains: {0}", CurrentSenseGains.Concat(",")); sb.AppendLine();
            sb.AppendFormat("CurrentSensor Offsets: {0}", CurrentSenseOffsets.Concat(",")); sb.AppendLine();
            sb.AppendFormat("CurrentTransducer Gains: {0}", CurrentTransducerGains.Concat(",")); sb.AppendLine();
            sb.AppendFormat("CurrentTransducer Offsets: {0}", CurrentTransducerOffsets.Concat(",")); sb.AppendLine();
            sb.AppendFormat("DigitalInput Gains: {0}", DigitalInputGains.Concat(",")); sb.AppendLine();
            sb.AppendFormat("DigitalInput Offsets: {0}", DigitalInputOffsets.Concat(",")); sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// The header lines appear only for MeterIndex.A, and digital input lines are never
        /// written, so Parse cannot read this output back.
        /// </summary>
        public string ToString(MeterIndex index)
        {
            var sb = new StringBuilder();
            if (index == MeterIndex.A)
            {
                sb.AppendFormat("Serial Number: {0}", SerialNumber); sb.AppendLine();
                sb.AppendFormat("Calibration Date: {0}", CalibrationDate.ToString("yyyy-MM-dd HH:mm:ss")); sb.AppendLine();
                sb.AppendFormat("Calibrator: {0}", Calibrator); sb.AppendLine();
                sb.AppendLine();
            }
            sb.Append("MeterIndex: "); sb.Append(index); sb.AppendLine();
            sb.AppendFormat("Voltage Gains: {0}", VoltageGains.Concat(",")); sb.AppendLine();
            sb.AppendFormat("Voltage Offsets: {0}", VoltageOffsets.Concat(",")); sb.AppendLine();
            sb.AppendFormat("CurrentSensor Gains: {0}", CurrentSenseGains.Concat(",")); sb.AppendLine();
            sb.AppendFormat("CurrentSensor Offsets: {0}", CurrentSenseOffsets.Concat(",")); sb.AppendLine();
            sb.AppendFormat("CurrentTransducer Gains: {0}", CurrentTransducerGains.Concat(",")); sb.AppendLine();
            sb.AppendFormat("CurrentTransducer Offsets: {0}", CurrentTransducerOffsets.Concat(",")); sb.AppendLine();
           return sb.ToString();
        }

        /// <summary>
        /// Splits the text on '\n' only and finds each field by the first line that starts with its
        /// label, so the order of lines does not matter. Serial Number, Calibration Date and all
        /// eight array lines are required and throw when missing, while Calibrator is optional and
        /// stays null without its line.
        /// </summary>
        public static AnalogConfiguration Parse(string inputString)
        {
            var retVal = new AnalogConfiguration();
            var lines = inputString.Split('\n');
            var serialLine = lines.FirstOrDefault((x) => { return x.StartsWith("Serial Number:"); });
            if (serialLine == null)
            {
                throw new Exception("Parse error - did not find prefix: 'Serial Number:'");
            }
            // Splitting on every ':' keeps only the text between the first and second colons, so a
            // serial number containing ':' is cut short.
            retVal.SerialNumber = serialLine.Split(':')[1].Trim();

            var dateLine = lines.FirstOrDefault((x)=>{ return x.StartsWith("Calibration Date:"); });
            if (dateLine == null)
            {
                throw new Exception("Parse error - did not find prefix: 'Calibration Date:'");
            }
            // Splits at the first colon only, because the HH:mm:ss part of the value has colons of
            // its own. DateTime.Parse uses the current culture.
            retVal.CalibrationDate = DateTime.Parse(dateLine.Split(new[] { ':' }, 2)[1]);

            retVal.VoltageGains = ArrayParseFunc(lines, "Voltage Gains:");
            retVal.VoltageOffsets = ArrayParseFunc(lines, "Voltage Offsets:");
            retVal.CurrentSenseGains = ArrayParseFunc(lines, "CurrentSensor Gains:");
            retVal.CurrentSenseOffsets = ArrayParseFunc(lines, "CurrentSensor Offsets:");
            retVal.CurrentTransducerGains = ArrayParseFunc(lines, "CurrentTransducer Gains:");
            retVal.CurrentTransducerOffsets = ArrayParseFunc(lines, "CurrentTransducer Offsets:");
            retVal.DigitalInputGains = ArrayParseFunc(lines, "DigitalInput Gains:");
            retVal.DigitalInputOffsets = ArrayParseFunc(lines, "DigitalInput Offsets:");

            var calibrationLine = lines.FirstOrDefault((x) => { return x.StartsWith("Calibrator:"); });
            if (calibrationLine != null)
            {
                // As with the serial number, any text after a second colon is dropped.
                retVal.Calibrator = calibrationLine.Split(':')[1].Trim();
            }
            return retVal;
        }

        /// <summary>
        /// Takes the text after the first colon and splits it on commas, throwing unless there are
        /// exactly four parts. Each part goes through double.Parse with the current culture, so the
        /// values must not use ',' as their decimal separator; leading and trailing whitespace such
        /// as a left-over '\r' is accepted.
        /// </summary>
        private static double[] ArrayParseFunc(string[] lines, string prefix)
        {
            var serialLine = lines.FirstOrDefault((x) => { return x.StartsWith(prefix); });
            if (serialLine == null)
            {
                throw new Exception(string.Format("Parse error - did not find prefix: '{0}'", prefix));
            }
            var parts = serialLine.Split(':')[1].Split(',');
            if (parts.Length != 4)
            {
                throw new Exception(string.Format("Parse error in line: '{0}'", serialLine));
            }
            var retVal = new double[4];
            for(int i=0; i<4; ++i)
            {
                retVal[i] = double.Parse(parts[i]);
            }
            return retVal;
        }
    }
}
