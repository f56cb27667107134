/*
 * Holds one table of rows in column form: every field is a public array for a single column, and a
 * row is the same index read across all of those arrays. The sized constructor allocates every
 * column at one shared length, so index i lines up in each array. The parameterless constructor
 * allocates nothing, which leaves every field null until the caller assigns the arrays. Nothing
 * here fills, reads or checks the data, and nothing enforces that all columns keep the same length
 * after construction.
 */
namespace Osprey.Common.DataContracts.DataTables
{
    /// <summary>
    /// Every member is a public mutable field rather than a property. Any column can be swapped for
    /// an array of another length at any time, and that silently breaks row alignment for every
    /// reader that indexes across columns.
    /// </summary>
    public class MDATA_HARM_10M
    {
        /// <summary>
        /// Row i of the table is METER_POINT_ID[i] together with element i of every other column.
        /// Code that sorts, filters or resizes one array must do the same to all the others, or the
        /// rows become mixed up.
        /// </summary>
        public int?[] METER_POINT_ID;
        public int?[] SEG_ID;
        /// <summary>
        /// This is the only column whose element type is not nullable. A row without a value here
        /// cannot hold null; after the sized constructor, it holds default(DateTime), which is
        /// DateTime.MinValue. Callers need to treat that value as "unset" themselves if they need
        /// such a state.
        /// </summary>
        public System.DateTime[] MEASUREMENT_DATE_UTC;
        /// <summary>
        /// The int? columns are TREND_PERIOD, IEC_CONF_FLAG, CYCLECOUNT, HARM_NUMBER and the two ID
        /// columns. PERIOD and FREQ are double?, as is every field from V_HARM_1 onward.
        /// </summary>
        public int?[] TREND_PERIOD;
        public int?[] IEC_CONF_FLAG;
        /// <summary>
        /// PERIOD is declared as a double? column even though its neighbours TREND_PERIOD and
        /// CYCLECOUNT are int?. Changing either type alters what callers can store and compare.
        /// </summary>
        public double?[] PERIOD;
        public double?[] FREQ;
        public int?[] CYCLECOUNT;
        /// <summary>
        /// HARM_NUMBER is a per-row value, so each row carries its own number alongside the
        /// suffixed value columns that follow.
        /// </summary>
        public int?[] HARM_NUMBER;
        /// <summary>
        /// From here the value columns come in groups that share a base name with the suffixes _1
        /// to _4. Keeping all four members of a group in step matters to anything that walks a
        /// group by suffix.
        /// </summary>
        public double?[] V_HARM_1;
        public double?[] V_HARM_2;
        public double?[] V_HARM_3;
        public double?[] V_HARM_4;
        public double?[] V_HARM_PCT_DEC_1;
        public double?[] V_HARM_PCT_DEC_2;
        public double?[] V_HARM_PCT_DEC_3;
        public double?[] V_HARM_PCT_DEC_4;
        /// <summary>
        /// The _PCT_DEC and _PCT_FUND variants are separate columns from the plain values above.
        /// Nothing in this type derives one from another, so each must be filled explicitly.
        /// </summary>
        public double?[] V_HARM_PCT_FUND_1;
        public double?[] V_HARM_PCT_FUND_2;
        public double?[] V_HARM_PCT_FUND_3;
        public double?[] V_HARM_PCT_FUND_4;
        public double?[] I_HARM_1;
        public double?[] I_HARM_2;
        public double?[] I_HARM_3;
        public double?[] I_HARM_4;
        public double?[] I_HARM_PCT_FUND_1;
        public double?[] I_HARM_PCT_FUND_2;
        public double?[] I_HARM_PCT_FUND_3;
        public double?[] I_HARM_PCT_FUND_4;
        /// <summary>
        /// The P_, Q_, S_ and P_ANGLE_ groups add a fifth column with the suffix _TOTAL after the
        /// four numbered ones. The earlier V_ and I_ groups have no _TOTAL column.
        /// </summary>
        public double?[] P_HARM_1;
        public double?[] P_HARM_2;
        public double?[] P_HARM_3;
        public double?[] P_HARM_4;
        /// <summary>
        /// P_HARM_TOTAL is stored independently of P_HARM_1 to P_HARM_4; this type never sums or
        /// checks them, so a total can disagree with its parts if a caller writes them separately.
        /// </summary>
        public double?[] P_HARM_TOTAL;
        public double?[] Q_HARM_1;
        public double?[] Q_HARM_2;
        public double?[] Q_HARM_3;
        public double?[] Q_HARM_4;
        public double?[] Q_HARM_TOTAL;
        public double?[] S_HARM_1;
        public double?[] S_HARM_2;
        public double?[] S_HARM_3;
        public double?[] S_HARM_4;
        public double?[] S_HARM_TOTAL;
        public double?[] P_ANGLE_HARM_1;
        public double?[] P_ANGLE_HARM_2;
        public double?[] P_ANGLE_HARM_3;
        public double?[] P_ANGLE_HARM_4;
        public double?[] P_ANGLE_HARM_TOTAL;
        /// <summary>
        /// The INTER_HARM block repeats the layout of the HARM block above. It has the same V_, I_,
        /// P_, Q_, S_ and P_ANGLE_ groups with the same _1 to _4 and _TOTAL suffixes, but in
        /// separate arrays.
        /// </summary>
        public double?[] V_INTER_HARM_1;
        public double?[] V_INTER_HARM_2;
        public double?[] V_INTER_HARM_3;
        public double?[] V_INTER_HARM_4;
        public double?[] V_INTER_HARM_PCT_DEC_1;
        public double?[] V_INTER_HARM_PCT_DEC_2;
        public double?[] V_INTER_HARM_PCT_DEC_3;
        public double?[] V_INTER_HARM_PCT_DEC_4;
        public double?[] V_INTER_HARM_PCT_FUND_1;
        public double?[] V_INTER_HARM_PCT_FUND_2;
        public double?[] V_INTER_HARM_PCT_FUND_3;
        public double?[] V_INTER_HARM_PCT_FUND_4;
        public double?[] I_INTER_HARM_1;
        public double?[] I_INTER_HARM_2;
        public double?[] I_INTER_HARM_3;
        public double?[] I_INTER_HARM_4;
        public double?[] I_INTER_HARM_PCT_FUND_1;
        public double?[] I_INTER_HARM_PCT_FUND_2;
        public double?[] I_INTER_HARM_PCT_FUND_3;
        public double?[] I_INTER_HARM_PCT_FUND_4;
        public double?[] P_INTER_HARM_1;
        public double?[] P_INTER_HARM_2;
        public double?[] P_INTER_HARM_3;
        public double?[] P_INTER_HARM_4;
        public double?[] P_INTER_HARM_TOTAL;
        public double?[] Q_INTER_HARM_1;
        public double?[] Q_INTER_HARM_2;
        public double?[] Q_INTER_HARM_3;
        public double?[] Q_INTER_HARM_4;
        public double?[] Q_INTER_HARM_TOTAL;
        public double?[] S_INTER_HARM_1;
        public double?[] S_INTER_HARM_2;
        public double?[] S_INTER_HARM_3;
        public double?[] S_INTER_HARM_4;
        public double?[] S_INTER_HARM_TOTAL;
        public double?[] P_ANGLE_INTER_HARM_1;
        public double?[] P_ANGLE_INTER_HARM_2;
        public double?[] P_ANGLE_INTER_HARM_3;
        public double?[] P_ANGLE_INTER_HARM_4;
        public double?[] P_ANGLE_INTER_HARM_TOTAL;
        /// <summary>
        /// The _MIN and _MAX columns come in _1 to _4 groups only, for the V_ and I_ families.
        /// There are no P_, Q_, S_ or _TOTAL counterparts.
        /// </summary>
        public double?[] V_HARM_MIN_1;
        public double?[] V_HARM_MIN_2;
        public double?[] V_HARM_MIN_3;
        public double?[] V_HARM_MIN_4;
        public double?[] V_HARM_PCT_DEC_MIN_1;
        public double?[] V_HARM_PCT_DEC_MIN_2;
        public double?[] V_HARM_PCT_DEC_MIN_3;
        public double?[] V_HARM_PCT_DEC_MIN_4;
        public double?[] V_HARM_PCT_FUND_MIN_1;
        public double?[] V_HARM_PCT_FUND_MIN_2;
        public double?[] V_HARM_PCT_FUND_MIN_3;
        public double?[] V_HARM_PCT_FUND_MIN_4;
        public double?[] I_HARM_MIN_1;
        public double?[] I_HARM_MIN_2;
        public double?[] I_HARM_MIN_3;
        public double?[] I_HARM_MIN_4;
        /// <summary>
        /// The _MAX columns are plain stored values, like the _MIN ones. Nothing here keeps a _MAX
        /// entry at or above the matching _MIN entry.
        /// </summary>
        public double?[] V_HARM_MAX_1;
        public double?[] V_HARM_MAX_2;
        public double?[] V_HARM_MAX_3;
        public double?[] V_HARM_MAX_4;
        public double?[] V_HARM_PCT_DEC_MAX_1;
        public double?[] V_HARM_PCT_DEC_MAX_2;
        public double?[] V_HARM_PCT_DEC_MAX_3;
        public double?[] V_HARM_PCT_DEC_MAX_4;
        public double?[] V_HARM_PCT_FUND_MAX_1;
        public double?[] V_HARM_PCT_FUND_MAX_2;
        public double?[] V_HARM_PCT_FUND_MAX_3;
        public double?[] V_HARM_PCT_FUND_MAX_4;
        public double?[] I_HARM_MAX_1;
        public double?[] I_HARM_MAX_2;
        public double?[] I_HARM_MAX_3;
        public double?[] I_HARM_MAX_4;
        /// <summary>
        /// The INTER_HARM _MIN and _MAX groups follow the same pattern as the HARM _MIN and _MAX
        /// groups above, including the lack of P_, Q_, S_ and _TOTAL columns.
        /// </summary>
        public double?[] V_INTER_HARM_MIN_1;
        public double?[] V_INTER_HARM_MIN_2;
        public double?[] V_INTER_HARM_MIN_3;
        public double?[] V_INTER_HARM_MIN_4;
        public double?[] V_INTER_HARM_PCT_DEC_MIN_1;
        public double?[] V_INTER_HARM_PCT_DEC_MIN_2;
        public double?[] V_INTER_HARM_PCT_DEC_MIN_3;
        public double?[] V_INTER_HARM_PCT_DEC_MIN_4;
        public double?[] V_INTER_HARM_PCT_FUND_MIN_1;
        public double?[] V_INTER_HARM_PCT_FUND_MIN_2;
        public double?[] V_INTER_HARM_PCT_FUND_MIN_3;
        public double?[] V_INTER_HARM_PCT_FUND_MIN_4;
        public double?[] I_INTER_HARM_MIN_1;
        public double?[] I_INTER_HARM_MIN_2;
        public double?[] I_INTER_HARM_MIN_3;
        public double?[] I_INTER_HARM_MIN_4;
        /// <summary>
        /// Any new column declared here also needs a matching allocation in the sized constructor.
        /// Without one, it stays null while every other column is allocated, and indexing it throws
        /// NullReferenceException.
        /// </summary>
        public double?[] V_INTER_HARM_MAX_1;
        public double?[] V_INTER_HARM_MAX_2;
        public double?[] V_INTER_HARM_MAX_3;
        public double?[] V_INTER_HARM_MAX_4;
        public double?[] V_INTER_HARM_PCT_DEC_MAX_1;
        public double?[] V_INTER_HARM_PCT_DEC_MAX_2;
        public double?[] V_INTER_HARM_PCT_DEC_MAX_3;
        public double?[] V_INTER_HARM_PCT_DEC_MAX_4;
        public double?[] V_INTER_HARM_PCT_FUND_MAX_1;
        public double?[] V_INTER_HARM_PCT_FUND_MAX_2;
        public double?[] V_INTER_HARM_PCT_FUND_MAX_3;
        public double?[] V_INTER_HARM_PCT_FUND_MAX_4;
        public double?[] I_INTER_HARM_MAX_1;
        public double?[] I_INTER_HARM_MAX_2;
        public double?[] I_INTER_HARM_MAX_3;
        /// <summary>
        /// This is the last declared column. The sized constructor also ends with it, because its
        /// allocations follow the declaration order exactly, which makes a missing column easy to
        /// spot by comparing the two lists.
        /// </summary>
        public double?[] I_INTER_HARM_MAX_4;

        /// <summary>
        /// Leaves every column array null. This suits a serializer or a caller that assigns whole
        /// arrays. Reading any column before assignment throws NullReferenceException.
        /// </summary>
        public MDATA_HARM_10M()
        {
        }

        /// <summary>
        /// Allocates every column at length numRows, so each holds exactly numRows rows. For
        /// example, numRows 3 gives arrays of length 3 with indexes 0 to 2 valid in each. numRows 0
        /// gives empty but non-null arrays. A negative numRows makes the first allocation throw
        /// OverflowException, so no column is assigned.
        /// </summary>
        public MDATA_HARM_10M(int numRows)
        {
            // Each nullable column starts with every element null, so an unfilled cell reads as
            // null, not as 0. MEASUREMENT_DATE_UTC is the exception.
            METER_POINT_ID = new int?[numRows];
            SEG_ID = new int?[numRows];
            // These DateTime elements start at DateTime.MinValue rather than null. That is because
            // the array element type is not nullable.
            MEASUREMENT_DATE_UTC = new System.DateTime[numRows];
            TREND_PERIOD = new int?[numRows];
            IEC_CONF_FLAG = new int?[numRows];
            PERIOD = new double?[numRows];
            FREQ = new double?[numRows];
            CYCLECOUNT = new int?[numRows];
            HARM_NUMBER = new int?[numRows];
            // The allocations are independent statements. A failure partway through, such as
            // running out of memory on a very large numRows, leaves the constructor unfinished and
            // no usable object.
            V_HARM_1 = new double?[numRows];
            V_HARM_2 = new double?[numRows];
            V_HARM_3 = new double?[numRows];
            V_HARM_4 = new double?[numRows];
            V_HARM_PCT_DEC_1 = new double?[numRows];
            V_HARM_PCT_DEC_2 = new double?[numRows];
            V_HARM_PCT_DEC_3 = new double?[numRows];
            V_HARM_PCT_DEC_4 = new double?[numRows];
            V_HARM_PCT_FUND_1 = new double?[numRows];
            V_HARM_PCT_FUND_2 = new double?[numRows];
            V_HARM_PCT_FUND_3 = new double?[numRows];
            V_HARM_PCT_FUND_4 = new double?[numRows];
            I_HARM_1 = new double?[numRows];
            I_HARM_2 = new double?[numRows];
            I_HARM_3 = new double?[numRows];
            I_HARM_4 = new double?[numRows];
            I_HARM_PCT_FUND_1 = new double?[numRows];
            I_HARM_PCT_FUND_2 = new double?[numRows];
            I_HARM_PCT_FUND_3 = new double?[numRows];
            I_HARM_PCT_FUND_4 = new double?[numRows];
            P_HARM_1 = new double?[numRows];
            P_HARM_2 = new double?[numRows];
            P_HARM_3 = new double?[numRows];
            P_HARM_4 = new double?[numRows];
            P_HARM_TOTAL = new double?[numRows];
            Q_HARM_1 = new double?[numRows];
            Q_HARM_2 = new double?[numRows];
            Q_HARM_3 = new double?[numRows];
            Q_HARM_4 = new double?[numRows];
            Q_HARM_TOTAL = new double?[numRows];
            S_HARM_1 = new double?[numRows];
            S_HARM_2 = new double?[numRows];
            S_HARM_3 = new double?[numRows];
            S_HARM_4 = new double?[numRows];
            S_HARM_TOTAL = new double?[numRows];
            P_ANGLE_HARM_1 = new double?[numRows];
            P_ANGLE_HARM_2 = new double?[numRows];
            P_ANGLE_HARM_3 = new double?[numRows];
            P_ANGLE_HARM_4 = new double?[numRows];
            P_ANGLE_HARM_TOTAL = new double?[numRows];
            V_INTER_HARM_1 = new double?[numRows];
            V_INTER_HARM_2 = new double?[numRows];
            V_INTER_HARM_3 = new double?[numRows];
            V_INTER_HARM_4 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_1 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_2 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_3 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_4 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_1 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_2 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_3 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_4 = new double?[numRows];
            I_INTER_HARM_1 = new double?[numRows];
            I_INTER_HARM_2 = new double?[numRows];
            I_INTER_HARM_3 = new double?[numRows];
            I_INTER_HARM_4 = new double?[numRows];
            I_INTER_HARM_PCT_FUND_1 = new double?[numRows];
            I_INTER_HARM_PCT_FUND_2 = new double?[numRows];
            I_INTER_HARM_PCT_FUND_3 = new double?[numRows];
            I_INTER_HARM_PCT_FUND_4 = new double?[numRows];
            P_INTER_HARM_1 = new double?[numRows];
            P_INTER_HARM_2 = new double?[numRows];
            P_INTER_HARM_3 = new double?[numRows];
            P_INTER_HARM_4 = new double?[numRows];
            P_INTER_HARM_TOTAL = new double?[numRows];
            Q_INTER_HARM_1 = new double?[numRows];
            Q_INTER_HARM_2 = new double?[numRows];
            Q_INTER_HARM_3 = new double?[numRows];
            Q_INTER_HARM_4 = new double?[numRows];
            Q_INTER_HARM_TOTAL = new double?[numRows];
            S_INTER_HARM_1 = new double?[numRows];
            S_INTER_HARM_2 = new double?[numRows];
            S_INTER_HARM_3 = new double?[numRows];
            S_INTER_HARM_4 = new double?[numRows];
            S_INTER_HARM_TOTAL = new double?[numRows];
            P_ANGLE_INTER_HARM_1 = new double?[numRows];
            P_ANGLE_INTER_HARM_2 = new double?[numRows];
            P_ANGLE_INTER_HARM_3 = new double?[numRows];
            P_ANGLE_INTER_HARM_4 = new double?[numRows];
            P_ANGLE_INTER_HARM_TOTAL = new double?[numRows];
            // The _MIN and _MAX columns are allocated at the same numRows length as the other
            // columns. They start with every element null, like the other nullable columns.
            V_HARM_MIN_1 = new double?[numRows];
            V_HARM_MIN_2 = new double?[numRows];
            V_HARM_MIN_3 = new double?[numRows];
            V_HARM_MIN_4 = new double?[numRows];
            V_HARM_PCT_DEC_MIN_1 = new double?[numRows];
            V_HARM_PCT_DEC_MIN_2 = new double?[numRows];
            V_HARM_PCT_DEC_MIN_3 = new double?[numRows];
            V_HARM_PCT_DEC_MIN_4 = new double?[numRows];
            V_HARM_PCT_FUND_MIN_1 = new double?[numRows];
            V_HARM_PCT_FUND_MIN_2 = new double?[numRows];
            V_HARM_PCT_FUND_MIN_3 = new double?[numRows];
            V_HARM_PCT_FUND_MIN_4 = new double?[numRows];
            I_HARM_MIN_1 = new double?[numRows];
            I_HARM_MIN_2 = new double?[numRows];
            I_HARM_MIN_3 = new double?[numRows];
            I_HARM_MIN_4 = new double?[numRows];
            V_HARM_MAX_1 = new double?[numRows];
            V_HARM_MAX_2 = new double?[numRows];
            V_HARM_MAX_3 = new double?[numRows];
            V_HARM_MAX_4 = new double?[numRows];
            V_HARM_PCT_DEC_MAX_1 = new double?[numRows];
            V_HARM_PCT_DEC_MAX_2 = new double?[numRows];
            V_HARM_PCT_DEC_MAX_3 = new double?[numRows];
            V_HARM_PCT_DEC_MAX_4 = new double?[numRows];
            V_HARM_PCT_FUND_MAX_1 = new double?[numRows];
            V_HARM_PCT_FUND_MAX_2 = new double?[numRows];
            V_HARM_PCT_FUND_MAX_3 = new double?[numRows];
            V_HARM_PCT_FUND_MAX_4 = new double?[numRows];
            I_HARM_MAX_1 = new double?[numRows];
            I_HARM_MAX_2 = new double?[numRows];
            I_HARM_MAX_3 = new double?[numRows];
            I_HARM_MAX_4 = new double?[numRows];
            V_INTER_HARM_MIN_1 = new double?[numRows];
            V_INTER_HARM_MIN_2 = new double?[numRows];
            V_INTER_HARM_MIN_3 = new double?[numRows];
            V_INTER_HARM_MIN_4 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_MIN_1 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_MIN_2 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_MIN_3 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_MIN_4 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_MIN_1 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_MIN_2 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_MIN_3 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_MIN_4 = new double?[numRows];
            I_INTER_HARM_MIN_1 = new double?[numRows];
            I_INTER_HARM_MIN_2 = new double?[numRows];
            I_INTER_HARM_MIN_3 = new double?[numRows];
            I_INTER_HARM_MIN_4 = new double?[numRows];
            V_INTER_HARM_MAX_1 = new double?[numRows];
            V_INTER_HARM_MAX_2 = new double?[numRows];
            V_INTER_HARM_MAX_3 = new double?[numRows];
            V_INTER_HARM_MAX_4 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_MAX_1 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_MAX_2 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_MAX_3 = new double?[numRows];
            V_INTER_HARM_PCT_DEC_MAX_4 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_MAX_1 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_MAX_2 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_MAX_3 = new double?[numRows];
            V_INTER_HARM_PCT_FUND_MAX_4 = new double?[numRows];
            I_INTER_HARM_MAX_1 = new double?[numRows];
            I_INTER_HARM_MAX_2 = new double?[numRows];
            I_INTER_HARM_MAX_3 = new double?[numRows];
            // After this final allocation, every column has length numRows. That length is the
            // only link between the arrays, so callers must take care to keep all columns the same
            // length.
            I_INTER_HARM_MAX_4 = new double?[numRows];
        }
    }
}
