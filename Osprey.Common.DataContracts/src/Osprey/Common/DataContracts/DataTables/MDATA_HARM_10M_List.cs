/*
 * Collects rows of readings column by column, with one growable list per column, and turns them
 * into a MDATA_HARM_10M in a single call. A caller appends one value to every list for each row,
 * so index i of each list refers to the same row. ToMDataHarm10M then sizes the result from the
 * number of MEASUREMENT_DATE_UTC entries and replaces each of the result's 145 columns with an
 * array built from the list of the same name. The lists are the only state. They are public
 * fields, so any code holding the object can append to them, read them or replace them between
 * calls, and nothing here checks that they stay the same length.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Common.DataContracts.DataTables
{
    /// <summary>
    /// The class has no constructor and no method besides the conversion. Every field starts as an
    /// empty list, so a fresh instance converts to a result built with count 0 whose column arrays
    /// all have length zero. List&lt;T&gt; does not synchronize writes, so appends from several
    /// threads at once are not coordinated by anything in this type.
    /// </summary>
    public class MDATA_HARM_10M_List
    {
        /// <summary>
        /// The key columns hold int?, so a row can have null here. A row with no value is still
        /// added by appending null, never by skipping the list, because skipping would shift every
        /// later index out of line with the other columns.
        /// </summary>
        public List<Nullable<int>> METER_POINT_ID = new List<Nullable<int>>();
        public List<Nullable<int>> SEG_ID = new List<Nullable<int>>();
        /// <summary>
        /// This is the only non-nullable column, so every row needs a real DateTime value. Its
        /// Count is what ToMDataHarm10M passes to the result constructor as the row count: three
        /// appended rows give Count 3 and a result built with 3.
        /// </summary>
        public List<DateTime> MEASUREMENT_DATE_UTC = new List<DateTime>();
        /// <summary>
        /// TREND_PERIOD, IEC_CONF_FLAG, CYCLECOUNT and HARM_NUMBER are the other int? columns. With
        /// the two key columns they make six integer columns, and every remaining column except the
        /// date is double?.
        /// </summary>
        public List<Nullable<int>> TREND_PERIOD = new List<Nullable<int>>();
        public List<Nullable<int>> IEC_CONF_FLAG = new List<Nullable<int>>();
        /// <summary>
        /// PERIOD and FREQ are the first double? columns. As in every nullable column, an absent
        /// value is stored as null rather than as zero, so the converted arrays keep null distinct
        /// from 0.0.
        /// </summary>
        public List<Nullable<double>> PERIOD = new List<Nullable<double>>();
        public List<Nullable<double>> FREQ = new List<Nullable<double>>();
        public List<Nullable<int>> CYCLECOUNT = new List<Nullable<int>>();
        public List<Nullable<int>> HARM_NUMBER = new List<Nullable<int>>();
        /// <summary>
        /// The columns from here to P_ANGLE_INTER_HARM_TOTAL come in numbered sets. The V_HARM,
        /// V_HARM_PCT_DEC, V_HARM_PCT_FUND and I_HARM families have suffixes 1 to 4 only. The P, Q,
        /// S and P_ANGLE families add a TOTAL column, giving five lists each.
        /// </summary>
        public List<Nullable<double>> V_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_4 = new List<Nullable<double>>();
        /// <summary>
        /// The PCT_DEC and PCT_FUND sets share the 1 to 4 numbering of V_HARM. The code relates
        /// them only by name, and each list is copied into the result field with the identical
        /// name.
        /// </summary>
        public List<Nullable<double>> V_HARM_PCT_DEC_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_4 = new List<Nullable<double>>();
        /// <summary>
        /// I_HARM has four columns like V_HARM and, unlike the P, Q and S sets below, no TOTAL
        /// column, so code that loops over suffixes must not assume a TOTAL exists for every
        /// family.
        /// </summary>
        public List<Nullable<double>> I_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_4 = new List<Nullable<double>>();
        public List<Nullable<double>> P_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> P_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> P_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> P_HARM_4 = new List<Nullable<double>>();
        /// <summary>
        /// P_HARM_TOTAL is a column of its own, filled by whoever appends rows. Nothing in this
        /// class computes it from P_HARM_1 to P_HARM_4, so a value placed here is converted
        /// unchanged even if it disagrees with those four.
        /// </summary>
        public List<Nullable<double>> P_HARM_TOTAL = new List<Nullable<double>>();
        public List<Nullable<double>> Q_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> Q_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> Q_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> Q_HARM_4 = new List<Nullable<double>>();
        /// <summary>
        /// As with P_HARM_TOTAL, Q_HARM_TOTAL and the S_HARM_TOTAL below are stored as given, not
        /// derived from their numbered columns.
        /// </summary>
        public List<Nullable<double>> Q_HARM_TOTAL = new List<Nullable<double>>();
        public List<Nullable<double>> S_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> S_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> S_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> S_HARM_4 = new List<Nullable<double>>();
        public List<Nullable<double>> S_HARM_TOTAL = new List<Nullable<double>>();
        /// <summary>
        /// The P_ANGLE set follows the same five-column pattern. The class applies no range or unit
        /// rule to any of these doubles, so any double value, NaN included, passes through the
        /// conversion as appended.
        /// </summary>
        public List<Nullable<double>> P_ANGLE_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> P_ANGLE_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> P_ANGLE_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> P_ANGLE_HARM_4 = new List<Nullable<double>>();
        public List<Nullable<double>> P_ANGLE_HARM_TOTAL = new List<Nullable<double>>();
        /// <summary>
        /// The INTER block repeats the layout of the V_HARM through P_ANGLE_HARM block column for
        /// column. Both blocks have 36 lists: four families of four and four families of five.
        /// </summary>
        public List<Nullable<double>> V_INTER_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_4 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_4 = new List<Nullable<double>>();
        public List<Nullable<double>> P_INTER_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> P_INTER_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> P_INTER_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> P_INTER_HARM_4 = new List<Nullable<double>>();
        /// <summary>
        /// The INTER TOTAL columns, like the other TOTAL columns, are carried as given, with no
        /// summing anywhere in this class.
        /// </summary>
        public List<Nullable<double>> P_INTER_HARM_TOTAL = new List<Nullable<double>>();
        public List<Nullable<double>> Q_INTER_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> Q_INTER_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> Q_INTER_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> Q_INTER_HARM_4 = new List<Nullable<double>>();
        public List<Nullable<double>> Q_INTER_HARM_TOTAL = new List<Nullable<double>>();
        public List<Nullable<double>> S_INTER_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> S_INTER_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> S_INTER_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> S_INTER_HARM_4 = new List<Nullable<double>>();
        public List<Nullable<double>> S_INTER_HARM_TOTAL = new List<Nullable<double>>();
        /// <summary>
        /// The P_ANGLE_INTER_HARM set ends the first 81 lists, which ToMDataHarm10M copies first in
        /// declaration order; the MIN and MAX sets follow.
        /// </summary>
        public List<Nullable<double>> P_ANGLE_INTER_HARM_1 = new List<Nullable<double>>();
        public List<Nullable<double>> P_ANGLE_INTER_HARM_2 = new List<Nullable<double>>();
        public List<Nullable<double>> P_ANGLE_INTER_HARM_3 = new List<Nullable<double>>();
        public List<Nullable<double>> P_ANGLE_INTER_HARM_4 = new List<Nullable<double>>();
        public List<Nullable<double>> P_ANGLE_INTER_HARM_TOTAL = new List<Nullable<double>>();

        /// <summary>
        /// The MIN and MAX sets cover only the V_HARM, V_HARM_PCT_DEC, V_HARM_PCT_FUND and I_HARM
        /// families and their INTER counterparts, with four suffixes each and no TOTAL. P, Q, S and
        /// P_ANGLE have no MIN or MAX columns here. Each of the four blocks from here on holds 16
        /// lists.
        /// </summary>
        public List<Nullable<double>> V_HARM_MIN_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_MIN_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_MIN_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_MIN_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_MIN_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_MIN_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_MIN_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_MIN_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_MIN_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_MIN_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_MIN_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_MIN_4 = new List<Nullable<double>>();
        /// <summary>
        /// Adding a new column anywhere in the class needs a matching assignment in ToMDataHarm10M.
        /// The conversion names every field by hand, so a forgotten line leaves that result field
        /// as the constructor set it.
        /// </summary>
        public List<Nullable<double>> I_HARM_MIN_1 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_MIN_2 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_MIN_3 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_MIN_4 = new List<Nullable<double>>();

        /// <summary>
        /// The MAX block mirrors the MIN block suffix for suffix. The class never compares the two,
        /// so a row whose MIN value exceeds its MAX value is accepted and converted as is.
        /// </summary>
        public List<Nullable<double>> V_HARM_MAX_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_MAX_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_MAX_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_MAX_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_MAX_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_MAX_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_MAX_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_DEC_MAX_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_MAX_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_MAX_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_MAX_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_HARM_PCT_FUND_MAX_4 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_MAX_1 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_MAX_2 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_MAX_3 = new List<Nullable<double>>();
        public List<Nullable<double>> I_HARM_MAX_4 = new List<Nullable<double>>();

        /// <summary>
        /// The INTER MIN block has the same 16-column shape as V_HARM_MIN through I_HARM_MIN.
        /// </summary>
        public List<Nullable<double>> V_INTER_HARM_MIN_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_MIN_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_MIN_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_MIN_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_MIN_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_MIN_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_MIN_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_MIN_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_MIN_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_MIN_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_MIN_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_MIN_4 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_MIN_1 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_MIN_2 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_MIN_3 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_MIN_4 = new List<Nullable<double>>();

        /// <summary>
        /// The INTER MAX block is the last one. It brings the total to 145 lists: 81 plus four
        /// blocks of 16.
        /// </summary>
        public List<Nullable<double>> V_INTER_HARM_MAX_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_MAX_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_MAX_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_MAX_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_MAX_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_MAX_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_MAX_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_DEC_MAX_4 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_MAX_1 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_MAX_2 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_MAX_3 = new List<Nullable<double>>();
        public List<Nullable<double>> V_INTER_HARM_PCT_FUND_MAX_4 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_MAX_1 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_MAX_2 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_MAX_3 = new List<Nullable<double>>();
        public List<Nullable<double>> I_INTER_HARM_MAX_4 = new List<Nullable<double>>();

        /// <summary>
        /// Builds a new MDATA_HARM_10M from the current list contents. Each List&lt;T&gt;.ToArray
        /// call allocates a fresh array of the list's elements at that moment. Because int?,
        /// double? and DateTime are value types, later appends, removals or edits to the lists do
        /// not change the returned object, and two calls give two independent results. The lists
        /// are left untouched, so the same instance can keep collecting rows after a conversion.
        /// </summary>
        public MDATA_HARM_10M ToMDataHarm10M()
        {
            // The row count comes only from MEASUREMENT_DATE_UTC, while each column array below is
            // sized by its own list. If a caller appends 3 dates but only 2 FREQ values, the
            // result is built with 3 and gets a 2-element FREQ array, so the caller must keep
            // every list at the same length.
            MDATA_HARM_10M result = new MDATA_HARM_10M(MEASUREMENT_DATE_UTC.Count);
            // Each assignment replaces the result's field with a new array, discarding whatever
            // the constructor may have put there. If outside code has set a list field to null,
            // its ToArray call throws NullReferenceException and no result is returned.
            result.METER_POINT_ID = this.METER_POINT_ID.ToArray();
            result.SEG_ID = this.SEG_ID.ToArray();
            // The date column is copied like the others. Its array length matches the count passed
            // to the constructor, because both come from the same list during this call.
            result.MEASUREMENT_DATE_UTC = this.MEASUREMENT_DATE_UTC.ToArray();
            result.TREND_PERIOD = this.TREND_PERIOD.ToArray();
            result.IEC_CONF_FLAG = this.IEC_CONF_FLAG.ToArray();
            result.PERIOD = this.PERIOD.ToArray();
            result.FREQ = this.FREQ.ToArray();
            result.CYCLECOUNT = this.CYCLECOUNT.ToArray();
            result.HARM_NUMBER = this.HARM_NUMBER.ToArray();
            // There is one assignment per field, in declaration order, and each source and target
            // share a name. The order has no effect on the result, because each line touches only
            // its own pair.
            result.V_HARM_1 = this.V_HARM_1.ToArray();
            result.V_HARM_2 = this.V_HARM_2.ToArray();
            result.V_HARM_3 = this.V_HARM_3.ToArray();
            result.V_HARM_4 = this.V_HARM_4.ToArray();
            result.V_HARM_PCT_DEC_1 = this.V_HARM_PCT_DEC_1.ToArray();
            result.V_HARM_PCT_DEC_2 = this.V_HARM_PCT_DEC_2.ToArray();
            result.V_HARM_PCT_DEC_3 = this.V_HARM_PCT_DEC_3.ToArray();
            result.V_HARM_PCT_DEC_4 = this.V_HARM_PCT_DEC_4.ToArray();
            result.V_HARM_PCT_FUND_1 = this.V_HARM_PCT_FUND_1.ToArray();
            result.V_HARM_PCT_FUND_2 = this.V_HARM_PCT_FUND_2.ToArray();
            result.V_HARM_PCT_FUND_3 = this.V_HARM_PCT_FUND_3.ToArray();
            result.V_HARM_PCT_FUND_4 = this.V_HARM_PCT_FUND_4.ToArray();
            result.I_HARM_1 = this.I_HARM_1.ToArray();
            result.I_HARM_2 = this.I_HARM_2.ToArray();
            result.I_HARM_3 = this.I_HARM_3.ToArray();
            result.I_HARM_4 = this.I_HARM_4.ToArray();
            result.P_HARM_1 = this.P_HARM_1.ToArray();
            result.P_HARM_2 = this.P_HARM_2.ToArray();
            result.P_HARM_3 = this.P_HARM_3.ToArray();
            result.P_HARM_4 = this.P_HARM_4.ToArray();
            // The TOTAL columns are copied exactly like the numbered ones, and no total is
            // recalculated during conversion.
            result.P_HARM_TOTAL = this.P_HARM_TOTAL.ToArray();
            result.Q_HARM_1 = this.Q_HARM_1.ToArray();
            result.Q_HARM_2 = this.Q_HARM_2.ToArray();
            result.Q_HARM_3 = this.Q_HARM_3.ToArray();
            result.Q_HARM_4 = this.Q_HARM_4.ToArray();
            result.Q_HARM_TOTAL = this.Q_HARM_TOTAL.ToArray();
            result.S_HARM_1 = this.S_HARM_1.ToArray();
            result.S_HARM_2 = this.S_HARM_2.ToArray();
            result.S_HARM_3 = this.S_HARM_3.ToArray();
            result.S_HARM_4 = this.S_HARM_4.ToArray();
            result.S_HARM_TOTAL = this.S_HARM_TOTAL.ToArray();
            result.P_ANGLE_HARM_1 = this.P_ANGLE_HARM_1.ToArray();
            result.P_ANGLE_HARM_2 = this.P_ANGLE_HARM_2.ToArray();
            result.P_ANGLE_HARM_3 = this.P_ANGLE_HARM_3.ToArray();
            result.P_ANGLE_HARM_4 = this.P_ANGLE_HARM_4.ToArray();
            result.P_ANGLE_HARM_TOTAL = this.P_ANGLE_HARM_TOTAL.ToArray();
            // The INTER assignments run in the same family order as the block above, so the two
            // blocks can be checked side by side when a column is added.
            result.V_INTER_HARM_1 = this.V_INTER_HARM_1.ToArray();
            result.V_INTER_HARM_2 = this.V_INTER_HARM_2.ToArray();
            result.V_INTER_HARM_3 = this.V_INTER_HARM_3.ToArray();
            result.V_INTER_HARM_4 = this.V_INTER_HARM_4.ToArray();
            result.V_INTER_HARM_PCT_DEC_1 = this.V_INTER_HARM_PCT_DEC_1.ToArray();
            result.V_INTER_HARM_PCT_DEC_2 = this.V_INTER_HARM_PCT_DEC_2.ToArray();
            result.V_INTER_HARM_PCT_DEC_3 = this.V_INTER_HARM_PCT_DEC_3.ToArray();
            result.V_INTER_HARM_PCT_DEC_4 = this.V_INTER_HARM_PCT_DEC_4.ToArray();
            result.V_INTER_HARM_PCT_FUND_1 = this.V_INTER_HARM_PCT_FUND_1.ToArray();
            result.V_INTER_HARM_PCT_FUND_2 = this.V_INTER_HARM_PCT_FUND_2.ToArray();
            result.V_INTER_HARM_PCT_FUND_3 = this.V_INTER_HARM_PCT_FUND_3.ToArray();
            result.V_INTER_HARM_PCT_FUND_4 = this.V_INTER_HARM_PCT_FUND_4.ToArray();
            result.I_INTER_HARM_1 = this.I_INTER_HARM_1.ToArray();
            result.I_INTER_HARM_2 = this.I_INTER_HARM_2.ToArray();
            result.I_INTER_HARM_3 = this.I_INTER_HARM_3.ToArray();
            result.I_INTER_HARM_4 = this.I_INTER_HARM_4.ToArray();
            result.P_INTER_HARM_1 = this.P_INTER_HARM_1.ToArray();
            result.P_INTER_HARM_2 = this.P_INTER_HARM_2.ToArray();
            result.P_INTER_HARM_3 = this.P_INTER_HARM_3.ToArray();
            result.P_INTER_HARM_4 = this.P_INTER_HARM_4.ToArray();
            result.P_INTER_HARM_TOTAL = this.P_INTER_HARM_TOTAL.ToArray();
            result.Q_INTER_HARM_1 = this.Q_INTER_HARM_1.ToArray();
            result.Q_INTER_HARM_2 = this.Q_INTER_HARM_2.ToArray();
            result.Q_INTER_HARM_3 = this.Q_INTER_HARM_3.ToArray();
            result.Q_INTER_HARM_4 = this.Q_INTER_HARM_4.ToArray();
            result.Q_INTER_HARM_TOTAL = this.Q_INTER_HARM_TOTAL.ToArray();
            result.S_INTER_HARM_1 = this.S_INTER_HARM_1.ToArray();
            result.S_INTER_HARM_2 = this.S_INTER_HARM_2.ToArray();
            result.S_INTER_HARM_3 = this.S_INTER_HARM_3.ToArray();
            result.S_INTER_HARM_4 = this.S_INTER_HARM_4.ToArray();
            result.S_INTER_HARM_TOTAL = this.S_INTER_HARM_TOTAL.ToArray();
            result.P_ANGLE_INTER_HARM_1 = this.P_ANGLE_INTER_HARM_1.ToArray();
            result.P_ANGLE_INTER_HARM_2 = this.P_ANGLE_INTER_HARM_2.ToArray();
            result.P_ANGLE_INTER_HARM_3 = this.P_ANGLE_INTER_HARM_3.ToArray();
            result.P_ANGLE_INTER_HARM_4 = this.P_ANGLE_INTER_HARM_4.ToArray();
            result.P_ANGLE_INTER_HARM_TOTAL = this.P_ANGLE_INTER_HARM_TOTAL.ToArray();
            // From here the MIN and MAX columns are copied. These 64 assignments bring the total
            // to 145, one for every list declared above.
            result.V_HARM_MIN_1 = this.V_HARM_MIN_1.ToArray();
            result.V_HARM_MIN_2 = this.V_HARM_MIN_2.ToArray();
            result.V_HARM_MIN_3 = this.V_HARM_MIN_3.ToArray();
            result.V_HARM_MIN_4 = this.V_HARM_MIN_4.ToArray();
            result.V_HARM_PCT_DEC_MIN_1 = this.V_HARM_PCT_DEC_MIN_1.ToArray();
            result.V_HARM_PCT_DEC_MIN_2 = this.V_HARM_PCT_DEC_MIN_2.ToArray();
            result.V_HARM_PCT_DEC_MIN_3 = this.V_HARM_PCT_DEC_MIN_3.ToArray();
            result.V_HARM_PCT_DEC_MIN_4 = this.V_HARM_PCT_DEC_MIN_4.ToArray();
            result.V_HARM_PCT_FUND_MIN_1 = this.V_HARM_PCT_FUND_MIN_1.ToArray();
            result.V_HARM_PCT_FUND_MIN_2 = this.V_HARM_PCT_FUND_MIN_2.ToArray();
            result.V_HARM_PCT_FUND_MIN_3 = this.V_HARM_PCT_FUND_MIN_3.ToArray();
            result.V_HARM_PCT_FUND_MIN_4 = this.V_HARM_PCT_FUND_MIN_4.ToArray();
            result.I_HARM_MIN_1 = this.I_HARM_MIN_1.ToArray();
            result.I_HARM_MIN_2 = this.I_HARM_MIN_2.ToArray();
            result.I_HARM_MIN_3 = this.I_HARM_MIN_3.ToArray();
            result.I_HARM_MIN_4 = this.I_HARM_MIN_4.ToArray();
            result.V_HARM_MAX_1 = this.V_HARM_MAX_1.ToArray();
            result.V_HARM_MAX_2 = this.V_HARM_MAX_2.ToArray();
            result.V_HARM_MAX_3 = this.V_HARM_MAX_3.ToArray();
            result.V_HARM_MAX_4 = this.V_HARM_MAX_4.ToArray();
            result.V_HARM_PCT_DEC_MAX_1 = this.V_HARM_PCT_DEC_MAX_1.ToArray();
            result.V_HARM_PCT_DEC_MAX_2 = this.V_HARM_PCT_DEC_MAX_2.ToArray();
            result.V_HARM_PCT_DEC_MAX_3 = this.V_HARM_PCT_DEC_MAX_3.ToArray();
            result.V_HARM_PCT_DEC_MAX_4 = this.V_HARM_PCT_DEC_MAX_4.ToArray();
            result.V_HARM_PCT_FUND_MAX_1 = this.V_HARM_PCT_FUND_MAX_1.ToArray();
            result.V_HARM_PCT_FUND_MAX_2 = this.V_HARM_PCT_FUND_MAX_2.ToArray();
            result.V_HARM_PCT_FUND_MAX_3 = this.V_HARM_PCT_FUND_MAX_3.ToArray();
            result.V_HARM_PCT_FUND_MAX_4 = this.V_HARM_PCT_FUND_MAX_4.ToArray();
            result.I_HARM_MAX_1 = this.I_HARM_MAX_1.ToArray();
            result.I_HARM_MAX_2 = this.I_HARM_MAX_2.ToArray();
            result.I_HARM_MAX_3 = this.I_HARM_MAX_3.ToArray();
            result.I_HARM_MAX_4 = this.I_HARM_MAX_4.ToArray();
            result.V_INTER_HARM_MIN_1 = this.V_INTER_HARM_MIN_1.ToArray();
            result.V_INTER_HARM_MIN_2 = this.V_INTER_HARM_MIN_2.ToArray();
            result.V_INTER_HARM_MIN_3 = this.V_INTER_HARM_MIN_3.ToArray();
            result.V_INTER_HARM_MIN_4 = this.V_INTER_HARM_MIN_4.ToArray();
            result.V_INTER_HARM_PCT_DEC_MIN_1 = this.V_INTER_HARM_PCT_DEC_MIN_1.ToArray();
            result.V_INTER_HARM_PCT_DEC_MIN_2 = this.V_INTER_HARM_PCT_DEC_MIN_2.ToArray();
            result.V_INTER_HARM_PCT_DEC_MIN_3 = this.V_INTER_HARM_PCT_DEC_MIN_3.ToArray();
            result.V_INTER_HARM_PCT_DEC_MIN_4 = this.V_INTER_HARM_PCT_DEC_MIN_4.ToArray();
            result.V_INTER_HARM_PCT_FUND_MIN_1 = this.V_INTER_HARM_PCT_FUND_MIN_1.ToArray();
            result.V_INTER_HARM_PCT_FUND_MIN_2 = this.V_INTER_HARM_PCT_FUND_MIN_2.ToArray();
            result.V_INTER_HARM_PCT_FUND_MIN_3 = this.V_INTER_HARM_PCT_FUND_MIN_3.ToArray();
            result.V_INTER_HARM_PCT_FUND_MIN_4 = this.V_INTER_HARM_PCT_FUND_MIN_4.ToArray();
            result.I_INTER_HARM_MIN_1 = this.I_INTER_HARM_MIN_1.ToArray();
            result.I_INTER_HARM_MIN_2 = this.I_INTER_HARM_MIN_2.ToArray();
            result.I_INTER_HARM_MIN_3 = this.I_INTER_HARM_MIN_3.ToArray();
            result.I_INTER_HARM_MIN_4 = this.I_INTER_HARM_MIN_4.ToArray();
            result.V_INTER_HARM_MAX_1 = this.V_INTER_HARM_MAX_1.ToArray();
            result.V_INTER_HARM_MAX_2 = this.V_INTER_HARM_MAX_2.ToArray();
            result.V_INTER_HARM_MAX_3 = this.V_INTER_HARM_MAX_3.ToArray();
            result.V_INTER_HARM_MAX_4 = this.V_INTER_HARM_MAX_4.ToArray();
            result.V_INTER_HARM_PCT_DEC_MAX_1 = this.V_INTER_HARM_PCT_DEC_MAX_1.ToArray();
            result.V_INTER_HARM_PCT_DEC_MAX_2 = this.V_INTER_HARM_PCT_DEC_MAX_2.ToArray();
            result.V_INTER_HARM_PCT_DEC_MAX_3 = this.V_INTER_HARM_PCT_DEC_MAX_3.ToArray();
            result.V_INTER_HARM_PCT_DEC_MAX_4 = this.V_INTER_HARM_PCT_DEC_MAX_4.ToArray();
            result.V_INTER_HARM_PCT_FUND_MAX_1 = this.V_INTER_HARM_PCT_FUND_MAX_1.ToArray();
            result.V_INTER_HARM_PCT_FUND_MAX_2 = this.V_INTER_HARM_PCT_FUND_MAX_2.ToArray();
            result.V_INTER_HARM_PCT_FUND_MAX_3 = this.V_INTER_HARM_PCT_FUND_MAX_3.ToArray();
            result.V_INTER_HARM_PCT_FUND_MAX_4 = this.V_INTER_HARM_PCT_FUND_MAX_4.ToArray();
            // A missing assignment line still compiles; it only leaves that field of the result as
            // constructed. Counting 145 assignments is therefore a quick check after edits.
            result.I_INTER_HARM_MAX_1 = this.I_INTER_HARM_MAX_1.ToArray();
            result.I_INTER_HARM_MAX_2 = this.I_INTER_HARM_MAX_2.ToArray();
            result.I_INTER_HARM_MAX_3 = this.I_INTER_HARM_MAX_3.ToArray();
            result.I_INTER_HARM_MAX_4 = this.I_INTER_HARM_MAX_4.ToArray();
            // Returns the new object. This instance keeps its lists and their contents, so a
            // caller wanting a fresh batch must clear or replace the lists itself.
            return result;
        }
    }
}
