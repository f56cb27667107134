/*
 * Holds one harmonic's trend reading and turns readings into text in two layouts. ToStringCSV
 * writes a header row and then one row per record from whatever sequence is passed in. It reads
 * only those records, never the instance it is called on. ToStringVerbose dumps the instance's own
 * fields one per line, indented by level through the shared indent tables in PQDifLogicalBase.
 * Both methods walk the six four-slot arrays in the same fixed order: voltage RMS, min and max,
 * then current RMS, min and max, with slots 0 to 3 inside each.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using PQDif.Logical;

namespace PQDif.Data
{
    /// <summary>
    /// One timestamped reading for a single harmonic. Each quantity holds four values, indexed 0 to
    /// 3.
    /// </summary>
    public class PQDifTrendHarmRecord : PQDifTrendRecordBase
    {
        /// <summary>
        /// Decimal keeps its scale when printed, so a stored 3 prints as "3" and a stored 3.50
        /// prints as "3.50" in both dumps.
        /// </summary>
        public decimal HarmNo;

        /// <summary>
        /// Header and rows must list columns in the same order. Each line ends with a comma, so
        /// every line has one empty trailing field.
        /// </summary>
        public override string ToStringCSV<T>(IEnumerable<T> trendRecords)
        {
            // The whole text is built in memory and returned at once. An empty sequence still
            // returns the header line on its own.
            StringBuilder sb = new StringBuilder();

            // Column names number the slots 1 to 4, one higher than the array index they read, so
            // V_RMS_1 holds V_RMS[0] and V_RMS_4 holds V_RMS[3].
            sb.Append("Timestamp,");
            sb.Append("HarmNo,");
            sb.Append("V_RMS_1,");
            sb.Append("V_RMS_2,");
            sb.Append("V_RMS_3,");
            sb.Append("V_RMS_4,");           
            sb.Append("V_RMS_MIN_1,");
            sb.Append("V_RMS_MIN_2,");
            sb.Append("V_RMS_MIN_3,");
            sb.Append("V_RMS_MIN_4,");
            sb.Append("V_RMS_MAX_1,");
            sb.Append("V_RMS_MAX_2,");
            sb.Append("V_RMS_MAX_3,");
            sb.Append("V_RMS_MAX_4,");
            // Current columns come after all twelve voltage columns. A new quantity must go in at
            // the same position both here and in the row loop below, or every later column shifts
            // under the wrong header.
            sb.Append("I_RMS_1,");
            sb.Append("I_RMS_2,");
            sb.Append("I_RMS_3,");
            sb.Append("I_RMS_4,");            
            sb.Append("I_RMS_MIN_1,");
            sb.Append("I_RMS_MIN_2,");
            sb.Append("I_RMS_MIN_3,");
            sb.Append("I_RMS_MIN_4,");
            sb.Append("I_RMS_MAX_1,");
            sb.Append("I_RMS_MAX_2,");
            sb.Append("I_RMS_MAX_3,");
            sb.Append("I_RMS_MAX_4,");
            // This ends the header after 26 named columns, Timestamp, HarmNo and the 24 readings,
            // followed by the environment's newline.
            sb.AppendLine();

            // Rows come out in the sequence's own enumeration order. Nothing here sorts them by
            // timestamp or by harmonic number.
            foreach (var t in trendRecords)
            {
                // Records of any other type become null here and fail on the first field access.
                PQDifTrendHarmRecord trendRecord = t as PQDifTrendHarmRecord;

                // Microsecond precision keeps sub-second timestamps distinct in the dump.
                sb.Append(trendRecord.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff") + ",");
                // The invariant culture keeps '.' as the decimal separator, so 2.5 never prints as
                // 2,5 and splits into an extra CSV field.
                sb.Append(trendRecord.HarmNo.ToString(CultureInfo.InvariantCulture) + ",");
                // A null value prints as an empty field, so the column count stays the same
                // whether a reading was present or not.
                sb.Append(Convert.ToString(trendRecord.V_RMS[0], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS[1], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS[2], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS[3], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS_MIN[0], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS_MIN[1], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS_MIN[2], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS_MIN[3], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS_MAX[0], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS_MAX[1], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS_MAX[2], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.V_RMS_MAX[3], CultureInfo.InvariantCulture) + ",");
                // The first current value lands in the 15th field (Timestamp, HarmNo and 12
                // voltage fields come before it), which lines up with I_RMS_1 in the header.
                sb.Append(Convert.ToString(trendRecord.I_RMS[0], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS[1], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS[2], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS[3], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS_MIN[0], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS_MIN[1], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS_MIN[2], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS_MIN[3], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS_MAX[0], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS_MAX[1], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS_MAX[2], CultureInfo.InvariantCulture) + ",");
                sb.Append(Convert.ToString(trendRecord.I_RMS_MAX[3], CultureInfo.InvariantCulture) + ",");
                // Each row ends with a trailing comma and a newline, just like the header, so
                // header and rows keep equal field counts.
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same fields and order as the CSV columns, one per line.
        /// </summary>
        public override string ToStringVerbose(int level = 0)
        {
            // Unlike the CSV method, this reads the fields of this instance and takes no sequence.
            StringBuilder sb = new StringBuilder();

            // The timestamp uses the same microsecond format as the CSV, so one reading can be
            // matched across the two dumps.
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "Timestamp           : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            // string.Format uses the current culture here, unlike the CSV, so HarmNo 2.5 may print
            // as 2,5 in some locales. A null array slot prints as nothing after the colon.
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "HarmNo              : {0}", HarmNo));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS[0]            : {0}", V_RMS[0]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS[1]            : {0}", V_RMS[1]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS[2]            : {0}", V_RMS[2]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS[3]            : {0}", V_RMS[3]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MIN[0]        : {0}", V_RMS_MIN[0]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MIN[1]        : {0}", V_RMS_MIN[1]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MIN[2]        : {0}", V_RMS_MIN[2]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MIN[3]        : {0}", V_RMS_MIN[3]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MAX[0]        : {0}", V_RMS_MAX[0]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MAX[1]        : {0}", V_RMS_MAX[1]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MAX[2]        : {0}", V_RMS_MAX[2]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MAX[3]        : {0}", V_RMS_MAX[3]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS[0]            : {0}", I_RMS[0]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS[1]            : {0}", I_RMS[1]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS[2]            : {0}", I_RMS[2]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS[3]            : {0}", I_RMS[3]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MIN[0]        : {0}", I_RMS_MIN[0]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MIN[1]        : {0}", I_RMS_MIN[1]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MIN[2]        : {0}", I_RMS_MIN[2]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MIN[3]        : {0}", I_RMS_MIN[3]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MAX[0]        : {0}", I_RMS_MAX[0]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MAX[1]        : {0}", I_RMS_MAX[1]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MAX[2]        : {0}", I_RMS_MAX[2]));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MAX[3]        : {0}", I_RMS_MAX[3]));
           
            return sb.ToString();
        }

        /// <summary>
        /// Both flags start at 0, not null.
        /// </summary>
        public byte? IecTrendFlag = 0;
        /// <summary>
        /// Neither flag is written by either dump method in this class.
        /// </summary>
        public byte? IecFlickerFlag = 0;
        /// <summary>
        /// Every array has a fixed length of 4. Both dump methods read indices 0 to 3 without
        /// checking, so each array must keep at least four slots.
        /// </summary>
        public double?[] V_RMS = new double?[4];
        public double?[] V_RMS_MIN = new double?[4];
        public double?[] V_RMS_MAX = new double?[4];
        public double?[] I_RMS = new double?[4];
        public double?[] I_RMS_MIN = new double?[4];
        public double?[] I_RMS_MAX = new double?[4];
    }

}
