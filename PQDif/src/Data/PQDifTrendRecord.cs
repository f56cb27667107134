/*
 * Holds one trend sample as public nullable fields and turns such samples into text in two ways.
 * Single quantities are double? fields. Per-channel quantities are double? arrays with exactly
 * four slots, index 0 to 3. A null value means no value and is written as empty text, never as 0.
 * ToStringCSV turns a whole sequence of records into one CSV text: a fixed header line, then one
 * line per record, with numbers formatted under the invariant culture. ToStringVerbose dumps this
 * single record as indented label-value lines. Both methods walk the fields in the same order, so
 * adding a field means changing the declaration, both CSV lists and the verbose list.
 */
using PQDif.Logical;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace PQDif.Data
{
    /// <summary>
    /// A plain data carrier with public, mutable fields, no constructor logic and no validation.
    /// Whoever fills a record decides which values exist. Every value starts as null, including
    /// each slot of every array.
    /// </summary>
    public class PQDifTrendRecord : PQDifTrendRecordBase
    {
        /// <summary>
        /// These nullable byte flags are written under different names: in the CSV header and the
        /// verbose dump, IecTrendFlag appears as IEC_CONF_FLAG and IecFlickerFlag as
        /// IEC_FLICKER_LT_FLAG. A null flag becomes empty text, and a set flag is written as its
        /// decimal number, for example 1.
        /// </summary>
        public byte? IecTrendFlag;
        public byte? IecFlickerFlag;

        /// <summary>
        /// Each double? defaults to null, meaning the value was not supplied. Both output methods
        /// render null as empty text rather than 0, so a reader of the output can tell a missing
        /// value from a real zero.
        /// </summary>
        public double? FREQUENCY;
        /// <summary>
        /// Each array is allocated with four slots, and both output methods read indexes 0 through
        /// 3 unconditionally. If an array is replaced with a shorter one they throw
        /// IndexOutOfRangeException, if it is replaced with null they throw NullReferenceException,
        /// and extra slots in a longer one are ignored.
        /// </summary>
        public double?[] V_RMS = new double?[4];      // * 4 Phase
        public double?[] V_RMS_UNDER = new double?[4];      // * 4 Phase
        public double?[] V_RMS_OVER = new double?[4];      // * 4 Phase
        public double?[] V_THD = new double?[4];      // * 4 Phase
        public double?[] CREST_FACTOR = new double?[4];      // * 4 Phase

        /// <summary>
        /// Scalars with no per-channel array. Each one gets exactly one CSV column and one verbose
        /// line, written in this declaration order.
        /// </summary>
        public double? V_POS_MAG;
        public double? V_POS_ANG;
        public double? V_NEG_MAG;
        public double? V_NEG_ANG;
        public double? V_ZERO_MAG;
        public double? V_ZERO_ANG;
        public double? V_UNBALANCE;

        /// <summary>
        /// Three more four-slot groups, which give twelve CSV columns in the order FLICKER,
        /// FLICKER_PST, FLICKER_PLT, each numbered _1 to _4.
        /// </summary>
        public double?[] FLICKER = new double?[4];    // * 4 Phase
        public double?[] FLICKER_PST = new double?[4];    // * 4 Phase
        public double?[] FLICKER_PLT = new double?[4];    // * 4 Phase
               
        /// <summary>
        /// The current group mirrors the voltage groups above: three four-slot arrays followed by
        /// seven scalars, which is 19 CSV columns.
        /// </summary>
        public double?[] I_RMS = new double?[4];      // * 4 Phase
        public double?[] I_THD = new double?[4];      // * 4 Phase
        public double?[] I_TDD = new double?[4];      // * 4 Phase

        /// <summary>
        /// Seven scalars written in exactly this order in both outputs. Moving one here without
        /// moving it in both methods changes nothing in the output, because each method lists the
        /// fields on its own.
        /// </summary>
        public double? I_POS_MAG;
        public double? I_POS_ANG;
        public double? I_NEG_MAG;
        public double? I_NEG_ANG;
        public double? I_ZERO_MAG;
        public double? I_ZERO_ANG;
        public double? I_UNBALANCE;

        /// <summary>
        /// A single four-slot array with no total, unlike the power groups that follow it.
        /// </summary>
        public double?[] K_FACTOR = new double?[4];   // * 4 Phase

        /// <summary>
        /// Each power group pairs a four-slot array with a separate _TOTAL scalar. The total is
        /// never computed from the slots here, so P_TOTAL is whatever was stored and need not equal
        /// the sum of P[0] to P[3].
        /// </summary>
        public double?[] P = new double?[4];          // * 4 Phase
        public double? P_TOTAL;
        public double?[] Q = new double?[4];          // * 4 Phase
        public double? Q_TOTAL;
        public double?[] S = new double?[4];          // * 4 Phase
        public double? S_TOTAL;
        public double?[] P_ANGLE = new double?[4];    // * 4 Phase
        public double? P_ANGLE_TOTAL;
        public double?[] P_FACTOR = new double?[4];    // * 4 Phase
        public double? P_FACTOR_TOTAL;

        /// <summary>
        /// Same array-plus-total layout as the group above. In the CSV each of these four groups
        /// takes five columns, the four slots and then the total, which is 20 columns.
        /// </summary>
        public double?[] P_FUND = new double?[4];     // * 4 Phase
        public double? P_FUND_TOTAL;
        public double?[] Q_FUND = new double?[4];     // * 4 Phase
        public double? Q_FUND_TOTAL;
        public double?[] S_FUND = new double?[4];     // * 4 Phase
        public double? S_FUND_TOTAL;
        public double?[] P_ANGLE_FUND = new double?[4];// * 4 Phase
        public double? P_ANGLE_FUND_TOTAL;

        //Y
        public double? FREQUENCY_MIN;
        /// <summary>
        /// FREQUENCY_MIN and this field, like every _MIN/_MAX pair below, are stored independently.
        /// Nothing here checks that a minimum is not above its maximum or that the plain value lies
        /// between them.
        /// </summary>
        public double? FREQUENCY_MAX;
        /// <summary>
        /// The voltage extremes are six four-slot arrays plus the two unbalance scalars, which is 6
        /// × 4 + 2 = 26 CSV columns.
        /// </summary>
        public double?[] V_RMS_MIN = new double?[4];      // * 4 Phase
        public double?[] V_RMS_MAX = new double?[4];      // * 4 Phase
        public double?[] V_THD_MIN = new double?[4];      // * 4 Phase
        public double?[] V_THD_MAX = new double?[4];      // * 4 Phase
        public double?[] CREST_FACTOR_MIN = new double?[4];      // * 4 Phase
        public double?[] CREST_FACTOR_MAX = new double?[4];      // * 4 Phase
        public double? V_UNBALANCE_MIN;
        public double? V_UNBALANCE_MAX;
        //Y
        public double?[] I_RMS_MIN = new double?[4];      // * 4 Phase
        /// <summary>
        /// The current extremes follow the same pattern as the voltage extremes: six four-slot
        /// arrays and two unbalance scalars, again 26 CSV columns.
        /// </summary>
        public double?[] I_RMS_MAX = new double?[4];      // * 4 Phase
        public double?[] I_THD_MIN = new double?[4];      // * 4 Phase
        public double?[] I_THD_MAX = new double?[4];      // * 4 Phase
        public double?[] I_TDD_MIN = new double?[4];      // * 4 Phase
        public double?[] I_TDD_MAX = new double?[4];      // * 4 Phase
        public double? I_UNBALANCE_MIN;
        public double? I_UNBALANCE_MAX;
        //Y
        public double?[] K_FACTOR_MIN = new double?[4]; // * 4 Phase
        /// <summary>
        /// K_FACTOR_MAX is the last field written by both methods. In the CSV, its fourth slot
        /// closes the row without a trailing comma.
        /// </summary>
        public double?[] K_FACTOR_MAX = new double?[4]; // * 4 Phase

        
         #region To CSV Method
        /// <summary>
        /// Builds the complete CSV text for trendRecords and returns it as one string; nothing is
        /// written to a file or stream. It reads only the elements of the sequence, not this
        /// instance's fields, and enumerates the sequence once inside the try block. An empty
        /// sequence yields just the header line with its newline. A null sequence throws from the
        /// foreach after the culture has been switched, and the finally block still restores it.
        /// </summary>
        public override string ToStringCSV<T>(IEnumerable<T> trendRecords)
        {
            // One builder holds the whole result, so memory grows with the number of records, and
            // every row carries 173 fields.
            StringBuilder sb = new StringBuilder();

            // Header names are written in the same order as the row values, 173 in total. That is
            // 3 leading columns, 63 for the measured values, 25 for the power groups, 20 for the
            // fundamental power groups, 2 for the frequency extremes, 26 voltage extremes, 26
            // current extremes and 8 K factor extremes. Adding or moving a name here without the
            // matching change in the row loop puts every later value under the wrong heading.
            sb.Append("Timestamp,");
            sb.Append("IEC_CONF_FLAG,");
            sb.Append("IEC_FLICKER_LT_FLAG,");

            sb.Append("FREQUENCY,");
            // Per-channel columns use the suffixes _1 to _4, which map to array indexes 0 to 3.
            // The verbose dump labels the same slots [0] to [3].
            sb.Append("V_RMS_1,");sb.Append("V_RMS_2,");sb.Append("V_RMS_3,");sb.Append("V_RMS_4,");
            sb.Append("V_RMS_UNDER_1,"); sb.Append("V_RMS_UNDER_2,"); sb.Append("V_RMS_UNDER_3,"); sb.Append("V_RMS_UNDER_4,");
            sb.Append("V_RMS_OVER_1,"); sb.Append("V_RMS_OVER_2,"); sb.Append("V_RMS_OVER_3,"); sb.Append("V_RMS_OVER_4,");
            sb.Append("V_THD_1,");sb.Append("V_THD_2,");sb.Append("V_THD_3,");sb.Append("V_THD_4,");
            sb.Append("CREST_FACTOR_1,");sb.Append("CREST_FACTOR_2,");sb.Append("CREST_FACTOR_3,");sb.Append("CREST_FACTOR_4,");

            sb.Append("V_POS_MAG,");
            sb.Append("V_POS_ANG,");
            sb.Append("V_NEG_MAG,");
            sb.Append("V_NEG_ANG,");
            sb.Append("V_ZERO_MAG,");
            sb.Append("V_ZERO_ANG,");
            sb.Append("V_UNBALANCE,");

            sb.Append("FLICKER_1,");sb.Append("FLICKER_2,");sb.Append("FLICKER_3,");sb.Append("FLICKER_4,");
            sb.Append("FLICKER_PST_1,");sb.Append("FLICKER_PST_2,");sb.Append("FLICKER_PST_3,");sb.Append("FLICKER_PST_4,");
            sb.Append("FLICKER_PLT_1,");sb.Append("FLICKER_PLT_2,");sb.Append("FLICKER_PLT_3,");sb.Append("FLICKER_PLT_4,");

            sb.Append("I_RMS_1,");sb.Append("I_RMS_2,");sb.Append("I_RMS_3,");sb.Append("I_RMS_4,");
            sb.Append("I_THD_1,");sb.Append("I_THD_2,");sb.Append("I_THD_3,");sb.Append("I_THD_4,");
            sb.Append("I_TDD_1,");sb.Append("I_TDD_2,");sb.Append("I_TDD_3,");sb.Append("I_TDD_4,");

            sb.Append("I_POS_MAG,");
            sb.Append("I_POS_ANG,");
            sb.Append("I_NEG_MAG,");
            sb.Append("I_NEG_ANG,");
            sb.Append("I_ZERO_MAG,");
            sb.Append("I_ZERO_ANG,");
            sb.Append("I_UNBALANCE,");

            sb.Append("K_FACTOR_1,");sb.Append("K_FACTOR_2,");sb.Append("K_FACTOR_3,");sb.Append("K_FACTOR_4,");

            sb.Append("P_1,");sb.Append("P_2,");sb.Append("P_3,");sb.Append("P_4,");
            // Each power group has four channel columns followed by its _TOTAL column. This
            // matches the row loop, which writes the array slots first and then the total scalar.
            sb.Append("P_TOTAL,");
            sb.Append("Q_1,");sb.Append("Q_2,");sb.Append("Q_3,");sb.Append("Q_4,");
            sb.Append("Q_TOTAL,");
            sb.Append("S_1,");sb.Append("S_2,");sb.Append("S_3,");sb.Append("S_4,");
            sb.Append("S_TOTAL,");
            sb.Append("P_ANGLE_1,");sb.Append("P_ANGLE_2,");sb.Append("P_ANGLE_3,");sb.Append("P_ANGLE_4,");
            sb.Append("P_ANGLE_TOTAL,");
            sb.Append("P_FACTOR_1,");sb.Append("P_FACTOR_2,");sb.Append("P_FACTOR_3,");sb.Append("P_FACTOR_4,");
            sb.Append("P_FACTOR_TOTAL,");

            sb.Append("P_FUND_1,");sb.Append("P_FUND_2,");sb.Append("P_FUND_3,");sb.Append("P_FUND_4,");
            sb.Append("P_FUND_TOTAL,");
            sb.Append("Q_FUND_1,");sb.Append("Q_FUND_2,");sb.Append("Q_FUND_3,");sb.Append("Q_FUND_4,");
            sb.Append("Q_FUND_TOTAL,");
            sb.Append("S_FUND_1,");sb.Append("S_FUND_2,");sb.Append("S_FUND_3,");sb.Append("S_FUND_4,");
            sb.Append("S_FUND_TOTAL,");
            sb.Append("P_ANGLE_FUND_1,");sb.Append("P_ANGLE_FUND_2,");sb.Append("P_ANGLE_FUND_3,");sb.Append("P_ANGLE_FUND_4,");
            sb.Append("P_ANGLE_FUND_TOTAL,");

            sb.Append("FREQUENCY_MIN,");
            sb.Append("FREQUENCY_MAX,");

            sb.Append("V_RMS_MIN_1,");sb.Append("V_RMS_MIN_2,");sb.Append("V_RMS_MIN_3,");sb.Append("V_RMS_MIN_4,");
            sb.Append("V_RMS_MAX_1,");sb.Append("V_RMS_MAX_2,");sb.Append("V_RMS_MAX_3,");sb.Append("V_RMS_MAX_4,");
            sb.Append("V_THD_MIN_1,");sb.Append("V_THD_MIN_2,");sb.Append("V_THD_MIN_3,");sb.Append("V_THD_MIN_4,");
            sb.Append("V_THD_MAX_1,");sb.Append("V_THD_MAX_2,");sb.Append("V_THD_MAX_3,");sb.Append("V_THD_MAX_4,");
            sb.Append("CREST_FACTOR_MIN_1,");sb.Append("CREST_FACTOR_MIN_2,");sb.Append("CREST_FACTOR_MIN_3,");sb.Append("CREST_FACTOR_MIN_4,");
            sb.Append("CREST_FACTOR_MAX_1,");sb.Append("CREST_FACTOR_MAX_2,");sb.Append("CREST_FACTOR_MAX_3,");sb.Append("CREST_FACTOR_MAX_4,");
            sb.Append("V_UNBALANCE_MIN,");
            sb.Append("V_UNBALANCE_MAX,");

            sb.Append("I_RMS_MIN_1,");sb.Append("I_RMS_MIN_2,");sb.Append("I_RMS_MIN_3,");sb.Append("I_RMS_MIN_4,");
            sb.Append("I_RMS_MAX_1,");sb.Append("I_RMS_MAX_2,");sb.Append("I_RMS_MAX_3,");sb.Append("I_RMS_MAX_4,");
            sb.Append("I_THD_MIN_1,");sb.Append("I_THD_MIN_2,");sb.Append("I_THD_MIN_3,");sb.Append("I_THD_MIN_4,");
            sb.Append("I_THD_MAX_1,");sb.Append("I_THD_MAX_2,");sb.Append("I_THD_MAX_3,");sb.Append("I_THD_MAX_4,");
            sb.Append("I_TDD_MIN_1,");sb.Append("I_TDD_MIN_2,");sb.Append("I_TDD_MIN_3,");sb.Append("I_TDD_MIN_4,");
            sb.Append("I_TDD_MAX_1,");sb.Append("I_TDD_MAX_2,");sb.Append("I_TDD_MAX_3,");sb.Append("I_TDD_MAX_4,");
            sb.Append("I_UNBALANCE_MIN,");
            sb.Append("I_UNBALANCE_MAX,");

            sb.Append("K_FACTOR_MIN_1,");sb.Append("K_FACTOR_MIN_2,");sb.Append("K_FACTOR_MIN_3,");sb.Append("K_FACTOR_MIN_4,");
            // The final header name has no trailing comma, so the header does not end with an
            // empty extra column. The last row group below follows the same rule.
            sb.Append("K_FACTOR_MAX_1,");sb.Append("K_FACTOR_MAX_2,");sb.Append("K_FACTOR_MAX_3,");sb.Append("K_FACTOR_MAX_4");

            // AppendLine adds Environment.NewLine, so the line ending in the output depends on the
            // platform: CRLF on Windows and LF elsewhere.
            sb.AppendLine();
            // The caller's culture is captured before it is changed, so the finally block can put
            // back exactly what was there.
            CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
            // Under the invariant culture, double formatting uses a period as the decimal
            // separator. Under a culture with a decimal comma, 230.5 would be written as 230,5 and
            // split one field into two, shifting every later column. The custom timestamp format
            // also takes its ':' from the culture's time separator, and the invariant culture
            // makes that a colon.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // The try/finally restores the culture even when a record throws, for example an
            // element of another type or an array set to null.
            try
            {
            foreach (T record in trendRecords)
            {
                // The as-cast turns any element that is not a PQDifTrendRecord into null, and the
                // next line then throws NullReferenceException. Every element must therefore be
                // this class or a type derived from it, whatever T is.
                PQDifTrendRecord pQDifTrendRecord = record as PQDifTrendRecord;

                // The inherited Timestamp is written with six fractional digits, and custom f
                // specifiers truncate. A time of 14:05:09.1234567 therefore has the time part
                // 14:05:09.123456, with the seventh digit dropped rather than rounded.
                sb.Append($"{pQDifTrendRecord.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")},");
                
                // A null nullable byte interpolates to empty text, giving an empty field between
                // two commas. A set flag becomes its decimal number.
                sb.Append($"{pQDifTrendRecord.IecTrendFlag},");
                sb.Append($"{pQDifTrendRecord.IecFlickerFlag},");

                // Nullable ToString returns an empty string when there is no value, so a missing
                // reading becomes an empty field rather than 0 or the word null. A present value
                // is formatted under the invariant culture set above, so 50.01 stays 50.01.
                sb.Append($"{pQDifTrendRecord.FREQUENCY.ToString()},");
                // Each loop writes slots 0 to 3 in index order, each followed by a comma,
                // producing the header's four columns _1 to _4.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.V_RMS[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.V_RMS_UNDER[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.V_RMS_OVER[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.V_THD[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.CREST_FACTOR[i].ToString()},");

                // Seven scalar fields in the same order as the header names V_POS_MAG to
                // V_UNBALANCE; each empty one still keeps its comma, so column positions never
                // shift.
                sb.Append($"{pQDifTrendRecord.V_POS_MAG.ToString()},");
                sb.Append($"{pQDifTrendRecord.V_POS_ANG.ToString()},");
                sb.Append($"{pQDifTrendRecord.V_NEG_MAG.ToString()},");
                sb.Append($"{pQDifTrendRecord.V_NEG_ANG.ToString()},");
                sb.Append($"{pQDifTrendRecord.V_ZERO_MAG.ToString()},");
                sb.Append($"{pQDifTrendRecord.V_ZERO_ANG.ToString()},");
                sb.Append($"{pQDifTrendRecord.V_UNBALANCE.ToString()},");

                // Twelve fields, which is three groups of four slots, in the same order as the
                // three header lines for these arrays.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.FLICKER[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.FLICKER_PST[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.FLICKER_PLT[i].ToString()},");

                // The current arrays come after the flicker groups, matching the header, and are
                // followed by their seven scalars.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_RMS[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_THD[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_TDD[i].ToString()},");

                sb.Append($"{pQDifTrendRecord.I_POS_MAG.ToString()},");
                sb.Append($"{pQDifTrendRecord.I_POS_ANG.ToString()},");
                sb.Append($"{pQDifTrendRecord.I_NEG_MAG.ToString()},");
                sb.Append($"{pQDifTrendRecord.I_NEG_ANG.ToString()},");
                sb.Append($"{pQDifTrendRecord.I_ZERO_MAG.ToString()},");
                sb.Append($"{pQDifTrendRecord.I_ZERO_ANG.ToString()},");
                sb.Append($"{pQDifTrendRecord.I_UNBALANCE.ToString()},");

                // A single four-slot group with no total column, unlike the power groups that
                // follow.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.K_FACTOR[i].ToString()},");

                // Every power group writes its four array slots and then the stored total, five
                // fields per group, in the header's order.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.P[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.P_TOTAL.ToString()},");

                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.Q[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.Q_TOTAL.ToString()},");

                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.S[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.S_TOTAL.ToString()},");

                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.P_ANGLE[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.P_ANGLE_TOTAL.ToString()},");

                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.P_FACTOR[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.P_FACTOR_TOTAL.ToString()},");

                // The four fundamental power groups repeat the five-field pattern, which is 20
                // fields. A null total is still written as an empty field, so the next group
                // starts in its proper column.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.P_FUND[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.P_FUND_TOTAL.ToString()},");

                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.Q_FUND[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.Q_FUND_TOTAL.ToString()},");

                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.S_FUND[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.S_FUND_TOTAL.ToString()},");

                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.P_ANGLE_FUND[i].ToString()},");
                sb.Append($"{pQDifTrendRecord.P_ANGLE_FUND_TOTAL.ToString()},");

                // The extremes start here, in the same order as the header: frequency, the voltage
                // arrays, the voltage unbalance pair, then the current and K factor groups.
                sb.Append($"{pQDifTrendRecord.FREQUENCY_MIN.ToString()},");
                sb.Append($"{pQDifTrendRecord.FREQUENCY_MAX.ToString()},");

                // Six voltage arrays of four slots, written in MIN then MAX order per quantity,
                // matching header names such as V_RMS_MIN_1 to V_RMS_MAX_4.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.V_RMS_MIN[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.V_RMS_MAX[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.V_THD_MIN[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.V_THD_MAX[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.CREST_FACTOR_MIN[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.CREST_FACTOR_MAX[i].ToString()},");
                // The voltage unbalance pair closes the 26 voltage-extreme fields.
                sb.Append($"{pQDifTrendRecord.V_UNBALANCE_MIN.ToString()},");
                sb.Append($"{pQDifTrendRecord.V_UNBALANCE_MAX.ToString()},");

                // Six current arrays, MIN before MAX for each quantity, which is 24 fields before
                // the unbalance pair.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_RMS_MIN[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_RMS_MAX[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_THD_MIN[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_THD_MAX[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_TDD_MIN[i].ToString()},");
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.I_TDD_MAX[i].ToString()},");
                // The current unbalance pair closes the 26 current-extreme fields.
                sb.Append($"{pQDifTrendRecord.I_UNBALANCE_MIN.ToString()},");
                sb.Append($"{pQDifTrendRecord.I_UNBALANCE_MAX.ToString()},");

                // Every value up to here, including all four K_FACTOR_MIN slots, ends with a comma
                // because more values follow on the same row.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.K_FACTOR_MIN[i].ToString()},");
                // This is the last group of the row. Only its final value has no trailing comma,
                // mirroring K_FACTOR_MAX_4 in the header; the first three values are separated by
                // commas like every other group.
                for (int i = 0; i < 4; i++) sb.Append($"{pQDifTrendRecord.K_FACTOR_MAX[i].ToString()}{(i < 3 ? "," : "")}");

                // Each record ends with its own newline, so the text ends with a line break after
                // the last row, and the row count equals the number of records.
                sb.AppendLine();
            }
            }
            finally
            {
                // Restoring here hands the thread back in the caller's culture before the method
                // returns or an exception propagates. Only the row values were produced under the
                // invariant culture; the header holds no culture-dependent text.
                Thread.CurrentThread.CurrentCulture = previousCulture;
            }

            // The result is one header line plus one line per record, each with 173
            // comma-separated fields.
            return sb.ToString();
        }
        #endregion

        #region To Verbose
        /// <summary>
        /// Format String for Trend record debugging
        /// </summary>
        /// <param name="level">Indentation level of the output</param>
        /// <returns>Trend Measurement as a string</returns>
        public override string ToStringVerbose(int level = 0)
        {
            // This method builds its text independently of ToStringCSV and does not switch
            // culture, so its numbers follow the calling thread's culture. On a thread whose
            // culture uses a decimal comma, 230.5 appears as 230,5.
            StringBuilder sb = new StringBuilder();

            // Each line is the indent string at PQDifLogicalBase.MinusIndents[level], then a label
            // padded to twenty characters, then ': ' and the value. Because level is used directly
            // as an index, it must be within the range MinusIndents accepts. The timestamp uses
            // the same six-digit fraction format as the CSV.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Timestamp           : {0}", Timestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));

            // String.Format turns a null argument into empty text, so an absent flag or value
            // leaves nothing after the colon rather than null or 0.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "IEC_CONF_FLAG       : {0}", IecTrendFlag));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "IEC_FLICKER_LT_FLAG : {0}", IecFlickerFlag));

            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FREQUENCY           : {0}", FREQUENCY));
            // Array slots are printed with zero-based labels [0] to [3], one line each, whereas
            // the CSV header numbers the same slots _1 to _4. Each array group produces four
            // lines.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS[0]            : {0}", V_RMS[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS[1]            : {0}", V_RMS[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS[2]            : {0}", V_RMS[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS[3]            : {0}", V_RMS[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_UNDER[0]      : {0}", V_RMS_UNDER[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_UNDER[1]      : {0}", V_RMS_UNDER[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_UNDER[2]      : {0}", V_RMS_UNDER[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_UNDER[3]      : {0}", V_RMS_UNDER[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_OVER[0]       : {0}", V_RMS_OVER[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_OVER[1]       : {0}", V_RMS_OVER[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_OVER[2]       : {0}", V_RMS_OVER[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_OVER[3]       : {0}", V_RMS_OVER[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD[0]            : {0}", V_THD[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD[1]            : {0}", V_THD[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD[2]            : {0}", V_THD[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD[3]            : {0}", V_THD[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR[0]     : {0}", CREST_FACTOR[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR[1]     : {0}", CREST_FACTOR[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR[2]     : {0}", CREST_FACTOR[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR[3]     : {0}", CREST_FACTOR[3]));

            // Scalars get one line each, in the same order as their CSV columns.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_POS_MAG           : {0}", V_POS_MAG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_POS_ANG           : {0}", V_POS_ANG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_NEG_MAG           : {0}", V_NEG_MAG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_NEG_ANG           : {0}", V_NEG_ANG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_ZERO_MAG          : {0}", V_ZERO_MAG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_ZERO_ANG          : {0}", V_ZERO_ANG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_UNBALANCE         : {0}", V_UNBALANCE));

            // Flicker arrays print four lines each, twelve lines for the three groups.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER[0]          : {0}", FLICKER[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER[1]          : {0}", FLICKER[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER[2]          : {0}", FLICKER[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER[3]          : {0}", FLICKER[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER_PST[0]      : {0}", FLICKER_PST[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER_PST[1]      : {0}", FLICKER_PST[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER_PST[2]      : {0}", FLICKER_PST[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER_PST[3]      : {0}", FLICKER_PST[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER_PLT[0]      : {0}", FLICKER_PLT[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER_PLT[1]      : {0}", FLICKER_PLT[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER_PLT[2]      : {0}", FLICKER_PLT[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FLICKER_PLT[3]      : {0}", FLICKER_PLT[3]));

            // The current arrays and their seven scalars follow the flicker groups, as in the CSV.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS[0]            : {0}", I_RMS[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS[1]            : {0}", I_RMS[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS[2]            : {0}", I_RMS[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS[3]            : {0}", I_RMS[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD[0]            : {0}", I_THD[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD[1]            : {0}", I_THD[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD[2]            : {0}", I_THD[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD[3]            : {0}", I_THD[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD[0]            : {0}", I_TDD[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD[1]            : {0}", I_TDD[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD[2]            : {0}", I_TDD[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD[3]            : {0}", I_TDD[3]));

            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_POS_MAG           : {0}", I_POS_MAG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_POS_ANG           : {0}", I_POS_ANG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_NEG_MAG           : {0}", I_NEG_MAG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_NEG_ANG           : {0}", I_NEG_ANG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_ZERO_MAG          : {0}", I_ZERO_MAG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_ZERO_ANG          : {0}", I_ZERO_ANG));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_UNBALANCE         : {0}", I_UNBALANCE));

            // K_FACTOR has no total line, unlike the power groups below.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR[0]         : {0}", K_FACTOR[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR[1]         : {0}", K_FACTOR[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR[2]         : {0}", K_FACTOR[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR[3]         : {0}", K_FACTOR[3]));

            // Each power group lists its four slots and then its _TOTAL line, mirroring the CSV
            // order.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P[0]                : {0}", P[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P[1]                : {0}", P[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P[2]                : {0}", P[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P[3]                : {0}", P[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_TOTAL             : {0}", P_TOTAL));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q[0]                : {0}", Q[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q[1]                : {0}", Q[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q[2]                : {0}", Q[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q[3]                : {0}", Q[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q_TOTAL             : {0}", Q_TOTAL));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S[0]                : {0}", S[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S[1]                : {0}", S[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S[2]                : {0}", S[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S[3]                : {0}", S[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S_TOTAL             : {0}", S_TOTAL));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE[0]          : {0}", P_ANGLE[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE[1]          : {0}", P_ANGLE[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE[2]          : {0}", P_ANGLE[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE[3]          : {0}", P_ANGLE[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE_TOTAL       : {0}", P_ANGLE_TOTAL));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FACTOR[0]         : {0}", P_FACTOR[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FACTOR[1]         : {0}", P_FACTOR[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FACTOR[2]         : {0}", P_FACTOR[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FACTOR[3]         : {0}", P_FACTOR[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FACTOR_TOTAL      : {0}", P_FACTOR_TOTAL));

            // The fundamental groups repeat the five-line pattern: four slots, then the total.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FUND[0]           : {0}", P_FUND[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FUND[1]           : {0}", P_FUND[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FUND[2]           : {0}", P_FUND[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FUND[3]           : {0}", P_FUND[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_FUND_TOTAL        : {0}", P_FUND_TOTAL));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q_FUND[0]           : {0}", Q_FUND[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q_FUND[1]           : {0}", Q_FUND[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q_FUND[2]           : {0}", Q_FUND[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q_FUND[3]           : {0}", Q_FUND[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "Q_FUND_TOTAL        : {0}", Q_FUND_TOTAL));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S_FUND[0]           : {0}", S_FUND[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S_FUND[1]           : {0}", S_FUND[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S_FUND[2]           : {0}", S_FUND[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S_FUND[3]           : {0}", S_FUND[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "S_FUND_TOTAL        : {0}", S_FUND_TOTAL));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE_FUND[0]     : {0}", P_ANGLE_FUND[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE_FUND[1]     : {0}", P_ANGLE_FUND[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE_FUND[2]     : {0}", P_ANGLE_FUND[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE_FUND[3]     : {0}", P_ANGLE_FUND[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "P_ANGLE_FUND_TOTAL  : {0}", P_ANGLE_FUND_TOTAL));

            // From here on, the _MIN and _MAX values follow the CSV column order, so the two
            // outputs can be compared field by field.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FREQUENCY_MIN       : {0}", FREQUENCY_MIN));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "FREQUENCY_MAX       : {0}", FREQUENCY_MAX));

            // The voltage extremes are printed as six four-line array groups followed by the
            // unbalance pair, 26 lines in total.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MIN[0]        : {0}", V_RMS_MIN[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MIN[1]        : {0}", V_RMS_MIN[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MIN[2]        : {0}", V_RMS_MIN[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MIN[3]        : {0}", V_RMS_MIN[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MAX[0]        : {0}", V_RMS_MAX[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MAX[1]        : {0}", V_RMS_MAX[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MAX[2]        : {0}", V_RMS_MAX[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_RMS_MAX[3]        : {0}", V_RMS_MAX[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD_MIN[0]        : {0}", V_THD_MIN[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD_MIN[1]        : {0}", V_THD_MIN[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD_MIN[2]        : {0}", V_THD_MIN[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD_MIN[3]        : {0}", V_THD_MIN[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD_MAX[0]        : {0}", V_THD_MAX[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD_MAX[1]        : {0}", V_THD_MAX[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD_MAX[2]        : {0}", V_THD_MAX[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_THD_MAX[3]        : {0}", V_THD_MAX[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR_MIN[0] : {0}", CREST_FACTOR_MIN[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR_MIN[1] : {0}", CREST_FACTOR_MIN[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR_MIN[2] : {0}", CREST_FACTOR_MIN[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR_MIN[3] : {0}", CREST_FACTOR_MIN[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR_MAX[0] : {0}", CREST_FACTOR_MAX[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR_MAX[1] : {0}", CREST_FACTOR_MAX[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR_MAX[2] : {0}", CREST_FACTOR_MAX[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "CREST_FACTOR_MAX[3] : {0}", CREST_FACTOR_MAX[3]));
            // The unbalance extremes are scalars, so each gets a single line.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_UNBALANCE_MIN     : {0}", V_UNBALANCE_MIN));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "V_UNBALANCE_MAX     : {0}", V_UNBALANCE_MAX));

            // The current extremes match the voltage pattern: six array groups, then the unbalance
            // pair, 26 lines.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MIN[0]        : {0}", I_RMS_MIN[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MIN[1]        : {0}", I_RMS_MIN[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MIN[2]        : {0}", I_RMS_MIN[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MIN[3]        : {0}", I_RMS_MIN[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MAX[0]        : {0}", I_RMS_MAX[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MAX[1]        : {0}", I_RMS_MAX[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MAX[2]        : {0}", I_RMS_MAX[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_RMS_MAX[3]        : {0}", I_RMS_MAX[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD_MIN[0]        : {0}", I_THD_MIN[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD_MIN[1]        : {0}", I_THD_MIN[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD_MIN[2]        : {0}", I_THD_MIN[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD_MIN[3]        : {0}", I_THD_MIN[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD_MAX[0]        : {0}", I_THD_MAX[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD_MAX[1]        : {0}", I_THD_MAX[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD_MAX[2]        : {0}", I_THD_MAX[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_THD_MAX[3]        : {0}", I_THD_MAX[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD_MIN[0]        : {0}", I_TDD_MIN[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD_MIN[1]        : {0}", I_TDD_MIN[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD_MIN[2]        : {0}", I_TDD_MIN[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD_MIN[3]        : {0}", I_TDD_MIN[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD_MAX[0]        : {0}", I_TDD_MAX[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD_MAX[1]        : {0}", I_TDD_MAX[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD_MAX[2]        : {0}", I_TDD_MAX[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_TDD_MAX[3]        : {0}", I_TDD_MAX[3]));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_UNBALANCE_MIN     : {0}", I_UNBALANCE_MIN));
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "I_UNBALANCE_MAX     : {0}", I_UNBALANCE_MAX));

            // The K factor extremes print eight lines, MIN slots first, then MAX slots.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR_MIN[0]     : {0}", K_FACTOR_MIN[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR_MIN[1]     : {0}", K_FACTOR_MIN[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR_MIN[2]     : {0}", K_FACTOR_MIN[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR_MIN[3]     : {0}", K_FACTOR_MIN[3]));
            // K_FACTOR_MAX[3] is the last line. Like every other line it is added with AppendLine,
            // so the text ends with a newline.
            sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR_MAX[0]     : {0}", K_FACTOR_MAX[0])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR_MAX[1]     : {0}", K_FACTOR_MAX[1])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR_MAX[2]     : {0}", K_FACTOR_MAX[2])); sb.AppendLine(String.Format(PQDifLogicalBase.MinusIndents[level] + "K_FACTOR_MAX[3]     : {0}", K_FACTOR_MAX[3]));

            // The result has 173 lines, one for every CSV column, in the same order.
            return sb.ToString();
        }
        #endregion
    }
}
