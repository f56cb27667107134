/*
 * Several column-oriented power-quality data tables, plus a binary angle reader and a harmonic
 * mask filter. HarmonicsAngles reads per-phase angle floats from a binary stream, but only for
 * harmonics enabled in a mask. HarmonicsDataTransfer keeps harmonic and inter-harmonic tables as
 * lists of columns, each reached through a name-to-index lookup. GetHarms reshapes four per-phase
 * columns into [harmonic][phase] arrays, and ApplyDownloadMask removes rows that stay within mask
 * limits. The other classes are parallel-array tables, where index i in every array is one row,
 * sized by their numRows constructors and written out as CSV.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.DataContracts.DataTables
{
    [Serializable]
    public class HarmonicsAngles
    {
        /// <summary>
        /// Indexed [harmonic][phase] with 64 harmonics and 4 phases; the row of a harmonic disabled
        /// in the mask stays null.
        /// </summary>
        public float[][] VAngles;
        /// <summary>
        /// Stays null when the data was read without current data.
        /// </summary>
        public float[][] IAngles;

        /// <summary>
        /// The reader and its memory stream are disposed after parsing, and any bytes past the
        /// angle data are ignored.
        /// </summary>
        public static HarmonicsAngles CreateFromBinary(byte[] data, HarmonicMask mask, bool hasCurrentData)
        {
            using(var reader = new BinaryReader(new MemoryStream(data)))
            {
                return CreateFromBinary(reader, mask, hasCurrentData);
            }
        }

        /// <summary>
        /// Reads from the reader's current position: one float per enabled harmonic per phase for
        /// voltage, then the same count again for current when hasCurrentData is set.
        /// </summary>
        public static HarmonicsAngles CreateFromBinary(BinaryReader reader, HarmonicMask mask, bool hasCurrentData)
        {
            // A null mask is replaced so the loops below always have EnableHarmonic to test; that
            // array must hold at least 64 entries.
            if (mask == null) mask = new HarmonicMask(true);

            HarmonicsAngles output = new HarmonicsAngles();
            output.VAngles = new float[64][];

            // The stream is phase-major: every enabled harmonic for phase 0 comes first, then
            // phase 1, and so on. For example, with only harmonics 1 and 3 enabled the order is
            // V[1][0], V[3][0], V[1][1], V[3][1], and so on, 8 floats in all.
            for (int phase = 0; phase < 4; phase++)
            {
                for (int harmonicNumber = 0; harmonicNumber < 64; harmonicNumber++)
                {
                    if (mask.EnableHarmonic[harmonicNumber])
                    {
                        // The row is allocated only on the phase 0 pass and filled on later
                        // passes, so it relies on the mask giving the same answer on every pass.
                        if (phase == 0)
                        {
                            output.VAngles[harmonicNumber] = new float[4];
                        }

                        output.VAngles[harmonicNumber][phase] = reader.ReadSingle();
                    }
                }
            }

            // Current angles follow all voltage angles and use the same phase-major layout.
            if (hasCurrentData)
            {
                output.IAngles = new float[64][];

                for (int phase = 0; phase < 4; phase++)
                {
                    for (int harmonicNumber = 0; harmonicNumber < 64; harmonicNumber++)
                    {
                        if (mask.EnableHarmonic[harmonicNumber])
                        {
                            if (phase == 0)
                            {
                                output.IAngles[harmonicNumber] = new float[4];
                            }

                            output.IAngles[harmonicNumber][phase] = reader.ReadSingle();
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Writes eight column names, voltage then current, in the same phase order as the angle
        /// arrays.
        /// </summary>
        public static void WriteCsvHeader(StreamWriter streamWriterHarmonics)
        {
            // Column numbers run 1 to 4, while the arrays index phases 0 to 3.
            for (int i = 1; i <= 4; i++)
            {
                streamWriterHarmonics.Write("V_ANGLE_{0},", i);
            }

            for (int i = 1; i <= 4; i++)
            {
                // No trailing comma after the last column and no line end are written, unlike the voltage headers.
                streamWriterHarmonics.Write(i < 4 ? "I_ANGLE_{0}," : "I_ANGLE_{0}", i);
            }
        }
    }

    /// <summary>
    /// One harmonics record held as columns: each inner list of HarmColumnData or
    /// InterHarmColumnData is a database column with one entry per row, and the lookups map a field
    /// name to the position of its column.
    /// </summary>
    [Serializable]
    public class HarmonicsDataTransfer
    {
        public System.DateTime Timestamp;
        public int MeterPointID;
        public int SegmentID;
        public int NumVoltageFields;
        public bool HasCurrentData;
        /// <summary>
        /// Maps field names to positions in HarmColumnData; GetHarms throws when this is null and
        /// harmonic data is requested.
        /// </summary>
        public Dictionary<string, int> ColumnFieldLookup;
        /// <summary>
        /// Maps field names to positions in InterHarmColumnData.
        /// </summary>
        public Dictionary<string, int> InterHarmColumnFieldLookup;
        public string DecoderID;

        /// <summary>
        /// Contains harmonic fields in database column order.
        /// </summary>
        public List<List<object>> HarmColumnData = new List<List<object>>();

        /// <summary>
        /// Contains inter-harmonic fields in database column order.
        /// </summary>
        public List<List<object>> InterHarmColumnData = new List<List<object>>();

        public HarmonicsDataTransfer()
        {
        }

        /// <summary>
        /// Each accessor below only supplies a field base name, and GetHarms expands it into one
        /// column name per phase.
        /// </summary>
        public T[][] VRms<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("VRms", interHarmonics);
        }

        public T[][] VPercentageDeclared<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("VPercentageDeclared", interHarmonics);
        }

        public T[][] VPercentageFund<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("VPercentageFund", interHarmonics);
        }

        public T[][] IPercentageFund<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("IPercentageFund", interHarmonics);
        }

        public T[][] IRms<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("IRms", interHarmonics);
        }

        public T[][] P<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("P", interHarmonics);
        }

        public T[][] Q<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("Q", interHarmonics);
        }

        public T[][] S<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("S", interHarmonics);
        }

        public T[][] PowerAngle<T>(bool interHarmonics = false)
        {
            return GetHarms<T>("PowerAngle", interHarmonics);
        }


        /// <summary>
        /// Builds a T[64][4] array from four per-phase columns. A row's position, not the
        /// HarmonicNumber column, decides which harmonic it fills, so every column must hold at
        /// least 64 rows or indexing throws.
        /// </summary>
        private T[][] GetHarms<T>(string fieldName, bool interHarmonics)
        {
            var fieldLookup = interHarmonics ? InterHarmColumnFieldLookup : ColumnFieldLookup;
            if (fieldLookup == null) throw new Exception("ColumnFieldLookup/InterHarmColumnFieldLookup may not be null");

            T[][] harms = new T[64][];
            var columnData = new List<object>[4];
            for (int i = 0; i < 4; i++)
            {
                int colIndex;
                // Constants.PQFields.GetFieldName combines the base name with the phase index; if
                // the name is missing for any phase, the whole call fails.
                if (!fieldLookup.TryGetValue(Constants.PQFields.GetFieldName(fieldName, i), out colIndex))
                {
                    throw new Exception(string.Format("Unable to lookup {0} field {1}", interHarmonics? "InterHarmonic" : "Harmonic", Constants.PQFields.GetFieldName(fieldName, i)));
                }
                if (interHarmonics)
                {
                    columnData[i] = InterHarmColumnData[colIndex];
                }
                else
                {
                    columnData[i] = HarmColumnData[colIndex];
                }
            }
            for (int harmonicNumber = 0; harmonicNumber < 64; harmonicNumber++)
            {
                harms[harmonicNumber] = new T[4];
                for (int phase = 0; phase < 4; phase++)
                {
                    object val = columnData[phase][harmonicNumber];
                    // Values already of type T are cast directly. Other values go through
                    // Convert.ChangeType with the invariant culture, so a stored string "1.5"
                    // converts to 1.5 under any locale, and a stored double can be read as float.
                    // A null cell throws when T is a value type.
                    if (val is T)
                    {
                        harms[harmonicNumber][phase] = (T)val;
                    }
                    else
                    {
                        harms[harmonicNumber][phase] = (T)Convert.ChangeType(val, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
            return harms;
        }

        /// <summary>
        /// Removes all harmonic rows whose values on every phase stay within the harmonic mask limits, indicating they are not significant.
        /// </summary>
        /// <param name="mask">The mask, or null, if no downloadMask should be applied.</param>
        public void ApplyDownloadMask(HarmonicMask mask, Dictionary<string, int> columnFieldLookup, Dictionary<string, int> interHarmColumnFieldLookup)
        {
            // columnIndex is reused as the out target of every lookup in both passes.
            int columnIndex;
            // These per-phase column arrays are filled for the harmonic pass and then refilled for
            // the inter-harmonic pass.
            var declaredHarms = new List<object>[4];
            var currentHarms = new List<object>[4];
            // Nothing is removed when there is no mask, no harmonic column data or no voltage
            // limit array.
            if (mask == null || HarmColumnData.Count == 0 || mask.VoltageHarmLimit == null)
            {
                return;
            }

            //Move from the top down, decimating harmonics as a particular harmonic passes mask limits.
            if (!columnFieldLookup.TryGetValue("HarmonicNumber", out columnIndex)) return;
            // Used for each row's harmonic number and, through its Count, for the number of rows.
            var harmNumberCol = HarmColumnData[columnIndex];
            bool hasCurrentMask = false;
            // Every phase needs a VPercentageDeclared column, or the method returns before
            // removing anything. IRms columns are optional, and finding one for any phase turns on
            // the current check.
            for (int phase = 0; phase < 4; phase++)
            {
                if (!columnFieldLookup.TryGetValue(Constants.PQFields.GetFieldName("VPercentageDeclared", phase), out columnIndex))
                {
                    return;
                }
                declaredHarms[phase] = HarmColumnData[columnIndex];

                if (columnFieldLookup.TryGetValue(Constants.PQFields.GetFieldName("IRms", phase), out columnIndex))
                {
                    currentHarms[phase] = HarmColumnData[columnIndex];
                    hasCurrentMask = true;
                }
            }

            // The current check needs both IRms columns and current limits.
            hasCurrentMask = hasCurrentMask && mask.CurrentHarmLimit != null;

            // This writes into the caller's mask array, so the -1 limit for harmonic 0 stays after
            // the call returns.
            mask.VoltageHarmLimit[0] = -1; //clear any noise in the DC term so as to clear it if it's quiet but still positive

            // Rows are walked from last to first so that RemoveAt only shifts rows already
            // visited. For example, removing row 5 of 10 moves rows 6 to 9 down, and those rows
            // have already been checked.
            for (int rowNum = harmNumberCol.Count - 1; rowNum >= 0; rowNum--)
            {
                int harmNum = Convert.ToInt32(harmNumberCol[rowNum]);

                // A row whose harmonic number has no entry in the limit arrays is always kept.
                if (harmNum >= mask.VoltageHarmLimit.Length) continue;
                if (mask.CurrentHarmLimit != null && harmNum >= mask.CurrentHarmLimit.Length) continue;

                // A row is removed only when no phase is above its limit. Because the test is
                // strict, a value equal to the limit still counts as within it. For example, with
                // a limit of 0.5 and phase values 0.2, 0.1, 0.7 and 0.0, phase 2 is above the
                // limit, so the row is kept.
                bool shouldDecimate = true;
                for (int i = 0; i < 4; i++)
                {
                    if (Convert.ToSingle(declaredHarms[i][rowNum]) > mask.VoltageHarmLimit[harmNum])
                    {
                        shouldDecimate = false;
                        break;
                    }
                    if ((hasCurrentMask && Convert.ToSingle(currentHarms[i][rowNum]) > mask.CurrentHarmLimit[harmNum]))
                    {
                        shouldDecimate = false;
                        break;
                    }
                }

                if (shouldDecimate)
                {
                    //latest to the earliest, remove all elements in all arrays at harmonicColumnIndex
                    for (int i = 0; i < HarmColumnData.Count; i++)
                    {
                        // The row is removed from every column, including columns not tested, so
                        // all columns stay the same length and rows stay aligned.
                        HarmColumnData[i].RemoveAt(rowNum);
                    }
                }
            }

            // The inter-harmonic pass runs only when that table has a HarmonicNumber column, and
            // the same per-phase rules apply.
            if (!interHarmColumnFieldLookup.TryGetValue("HarmonicNumber", out columnIndex)) return;
            // Here the column only supplies the row count, because inter-harmonic limits are
            // single values rather than per-harmonic arrays.
            harmNumberCol = InterHarmColumnData[columnIndex];
            bool hasInterCurrentMask = false;
            for (int phase = 0; phase < 4; phase++)
            {
                if (!interHarmColumnFieldLookup.TryGetValue(Constants.PQFields.GetFieldName("VPercentageDeclared", phase), out columnIndex))
                {
                    return;
                }
                declaredHarms[phase] = InterHarmColumnData[columnIndex];

                if (interHarmColumnFieldLookup.TryGetValue(Constants.PQFields.GetFieldName("IRms", phase), out columnIndex))
                {
                    currentHarms[phase] = InterHarmColumnData[columnIndex];
                    hasInterCurrentMask = true;
                }
            }

            // The result also carries over the CurrentHarmLimit check from the harmonic pass, even
            // though the comparison below uses CurrentInterHarmLimit.
            hasCurrentMask = hasCurrentMask && hasInterCurrentMask;

            // Walks backwards for the same reason as the harmonic pass: removals then shift only
            // rows already visited.
            for (int rowIndex = harmNumberCol.Count - 1; rowIndex >= 0; rowIndex--)
            {
                bool shouldDecimate = true;
                for (int i = 0; i < 4; i++)
                {
                    // Every phase is compared with the single VoltageInterHarmLimit, with the same
                    // strict test as the harmonic pass.
                    if (Convert.ToSingle(declaredHarms[i][rowIndex]) > mask.VoltageInterHarmLimit)
                    {
                        shouldDecimate = false;
                        break;
                    }
                    // hasCurrentMask is set only when both the harmonic and inter-harmonic tables
                    // have IRms columns.
                    if ((hasCurrentMask && Convert.ToSingle(currentHarms[i][rowIndex]) > mask.CurrentInterHarmLimit))
                    {
                        shouldDecimate = false;
                        break;
                    }
                }

                if (shouldDecimate)
                {
                    //latest to the earliest, remove all elements in all arrays at harmonicColumnIndex
                    for (int i = 0; i < InterHarmColumnData.Count; i++)
                    {
                        InterHarmColumnData[i].RemoveAt(rowIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parallel arrays where index i in every array is one frequency row.
    /// </summary>
    [Serializable]
    public class MDATA_10SF
    {
        public int[] METER_POINT_ID;
        public int[] SEG_ID;
        public System.DateTime[] MEASUREMENT_DATE_UTC;
        public double[] M_FREQUENCY;
        public int[] FrequencyDataID;
        public int[] MeterIndex;
        public int[] NumCycles;
        public int[] Duration;

        public MDATA_10SF()
        {
        }

        /// <summary>
        /// Allocates every array with numRows entries; the parameterless constructor leaves all of
        /// them null.
        /// </summary>
        public MDATA_10SF(int numRows)
        {
            FrequencyDataID = new int[numRows];
            this.METER_POINT_ID = new int[numRows];
            this.SEG_ID = new int[numRows];
            this.MeterIndex = new int[numRows];
            this.MEASUREMENT_DATE_UTC = new System.DateTime[numRows];
            this.M_FREQUENCY = new double[numRows];
            NumCycles = new int[numRows];
            Duration = new int[numRows];
        }

        /// <summary>
        /// Writes four column names, each followed by the separator except the last, then ends the
        /// line.
        /// </summary>
        public static void WriteCsvHeader(StreamWriter writer, string separator = ",")
        {
            writer.Write("MEASUREMENT_DATE_UTC{0}", separator);
            writer.Write("METER_POINT_ID{0}", separator);
            writer.Write("SEG_ID{0}", separator);
            writer.Write("M_FREQUENCY");                    
            writer.WriteLine();
        }

        /// <summary>
        /// Dates and doubles are formatted with the writer's format provider, so the output follows
        /// its culture.
        /// </summary>
        public void WriteCsvRow(StreamWriter writer, int rowID, string separator = ",")
        {
            writer.Write("{0}{1}", MEASUREMENT_DATE_UTC[rowID], separator);
            writer.Write("{0}{1}", METER_POINT_ID[rowID], separator);
            writer.Write("{0}{1}", SEG_ID[rowID], separator);
            writer.Write("{0}{1}", M_FREQUENCY[rowID], separator);
            writer.WriteLine();
        }

        /// <summary>
        /// Replaces meter-point IDs in place, but only in rows whose SEG_ID is nonzero. For
        /// example, with a lookup of 7 to 42, a row with SEG_ID 3 and METER_POINT_ID 7 becomes 42,
        /// while a row with SEG_ID 0 keeps 7. An ID missing from the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        public void MapMeterPoints(Dictionary<int, int> meterPointLookup)
        {
            for (int i = 0; i < METER_POINT_ID.Length; i++)
            {
                if (SEG_ID[i] != 0)
                {
                    this.METER_POINT_ID[i] = meterPointLookup[METER_POINT_ID[i]];
                }
            }
        }
    }

    /// <summary>
    /// Parallel arrays of phasor rows; Dispose does nothing.
    /// </summary>
    [Serializable]
    public class PhasorsTable : IDisposable
    {
        public System.DateTime[] MEASUREMENT_DATE_UTC;
        public int[] METER_POINT_ID;
        public int[] SEG_ID;
        public byte[][] VoltagePhasors;
        public byte[][] CurrentPhasors;
        public int[] PhasorID;
        public int[] MeterIndex;
        public int[] NumPhasors;
        public byte[][] Phasors;
        /// <summary>
        /// A single shared zero-row instance, so any field reassigned on it is seen by every user.
        /// </summary>
        public static readonly PhasorsTable EmptyTable = new PhasorsTable(0);

        public PhasorsTable()
        {
        }

        /// <summary>
        /// VoltagePhasors and CurrentPhasors are not allocated here and stay null.
        /// </summary>
        public PhasorsTable(int numRows)
        {
            PhasorID = new int[numRows];
            METER_POINT_ID = new int[numRows];
            SEG_ID = new int[numRows];
            this.MeterIndex = new int[numRows];
            this.MEASUREMENT_DATE_UTC = new System.DateTime[numRows];
            // Each row's phasor byte array starts out null.
            Phasors = new byte[numRows][];
            NumPhasors = new int[numRows];
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Parallel arrays where index i is one segment.
    /// </summary>
    [Serializable]
    public class SegmentsTable
    {
        public int[] SegmentID;
        public System.DateTime[] Timestamp;
        public System.DateTime?[] SegmentEndTimestamp;
        public string[] ConfigKey;
        public int[] ConfigId;
        public string[] BlobDecoderSetKey;
        public int[] MeterPointID;

        /// <summary>
        /// Created by both constructors, so the lookup is never null.
        /// </summary>
        public Dictionary<int, string> MeterpointNameLookup = new Dictionary<int, string>();

        public SegmentsTable(int numRows)
        {
            SegmentID = new int[numRows];
            Timestamp = new System.DateTime[numRows];
            SegmentEndTimestamp = new System.DateTime?[numRows];
            ConfigKey = new string[numRows];
            ConfigId = new int[numRows];
            MeterPointID = new int[numRows];
            BlobDecoderSetKey = new string[numRows];
        }

        public SegmentsTable()
        {
        }

        public static void WriteCsvHeader(StreamWriter writer)
        {
            // The header order matches the row order in WriteToCsv; BlobDecoderSetKey is not
            // exported.
            writer.WriteLine("SegmentID,Timestamp,SegmentEndTimestamp,ConfigKey,MeterPointID,ConfigID");
        }

        public void WriteToCsv(StreamWriter writer)
        {
            // SegmentID.Length sets the row count, so every other array must be at least that
            // long. A null SegmentEndTimestamp prints as an empty field, and ConfigKey is written
            // without quoting.
            for (int i = 0; i < SegmentID.Length; i++)
            {
                writer.WriteLine("{0},{1},{2},{3},{4},{5}", SegmentID[i], Timestamp[i], SegmentEndTimestamp[i], ConfigKey[i], MeterPointID[i], ConfigId[i]);
            }
        }
    }


    /// <summary>
    /// Parallel arrays where index i is one system log event.
    /// </summary>
    [Serializable]
    public class SysLogEventTable
    {
        public int[] SysLogEventID;
        public byte[] Type;
        public string[] Message;
        public System.DateTime[] Timestamp;
        public byte[] Severity;
        public string[] Thread;
        public int[] LogNamespace;
        public int[] LogCode;
        public string[] LogParameters;
        public string[] ExceptionMessage;
        public string[] Exception;
        public string[] Username;
        public string[] OspreyUser;

        public SysLogEventTable()
        {
        }

        public SysLogEventTable(int numRows)
        {
            SysLogEventID = new int[numRows];
            Type = new byte[numRows];
            Message = new string[numRows];
            Timestamp = new System.DateTime[numRows];
            Severity = new byte[numRows];
            Thread = new string[numRows];
            LogNamespace = new int[numRows];
            LogCode = new int[numRows];
            LogParameters = new string[numRows];
            ExceptionMessage = new string[numRows];
            Exception = new string[numRows];
            Username = new string[numRows];
            OspreyUser = new string[numRows];
        }

        public static void WriteCsvHeader(StreamWriter writer)
        {
            writer.Write("Timestamp,");
            writer.Write("Username,");
            writer.Write("OspreyUser,");
            writer.Write("Severity,");
            writer.Write("Type,");
            writer.Write("Thread,");
            writer.Write("Message,");
            writer.Write("ExceptionMessage,");
            writer.WriteLine();
        }

        /// <summary>
        /// Text fields go through MeterPointsMeterTable.QuoteCsvField. Severity and Type bytes are
        /// cast to the enums below so they print as names; a byte with no matching member prints as
        /// its number.
        /// </summary>
        public void WriteCsvRow(StreamWriter writer, int rowID)
        {
            writer.Write("{0},", Timestamp[rowID]);
            writer.Write("{0},", MeterPointsMeterTable.QuoteCsvField(Username[rowID]));
            writer.Write("{0},", MeterPointsMeterTable.QuoteCsvField(OspreyUser[rowID]));
            writer.Write("{0},", (LogSeverity)Severity[rowID]);
            writer.Write("{0},", (LogType)Type[rowID]);
            writer.Write("{0},", MeterPointsMeterTable.QuoteCsvField(Thread[rowID]));
            writer.Write("{0},", MeterPointsMeterTable.QuoteCsvField(Message[rowID]));
            writer.Write("{0},", MeterPointsMeterTable.QuoteCsvField(ExceptionMessage[rowID]));
            writer.WriteLine();
        }

        /// <summary>
        /// The member values are the stored byte codes read in WriteCsvRow.
        /// </summary>
        public enum LogSeverity { Debug = 0, Info = 1, Event = 2, Warning = 3, Error = 4, Critical = 5 };
        public enum LogType { System = 0, DSP = 1, Application = 2, Monitor = 3, MeterGateway = 4, DiagnosticsGateway = 5, Android = 6, OtherApplication = 7 };
    }
}
