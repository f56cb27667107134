/*
 * Holds decoded measurement records in memory and renders them as text. Trend records share a
 * timestamp base and must supply their own CSV and indented verbose output. A waveform carries the
 * event window, nominal value and sample period, and keeps its sample records keyed by timestamp.
 * Its verbose output indents lines by nesting level using the indent tables on PQDifLogicalBase,
 * then appends its records as CSV. Every timestamp is printed with six fractional digits so that
 * microsecond precision shows.
 */
using System.Globalization;
using System.Text;

namespace PQDif.Data;

public abstract class PQDifTrendRecordBase
{
    public DateTime Timestamp; // precision = microseconds

    /// <summary>
    /// Generic so each derived type can format a list of its own record type, with one header and
    /// one row per record.
    /// </summary>
    public abstract string ToStringCSV<T>(IEnumerable<T> trendRecords) where T : PQDifTrendRecordBase;
    public abstract string ToStringVerbose(int level = 0);

    public override string ToString()
    {
        // The "ffffff" part prints microseconds, so 123456 µs past the second appears as
        // ".123456".
        return Timestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff");
    }
}

public class PQDifWaveform
{
    public DateTime StartTimestamp; // precision = microseconds
    public DateTime EndTimestamp; // precision = microseconds
    public double? Nominal;

    public TimeSpan SamplePeriod; // precision = microseconds
    /// <summary>
    /// Keying by timestamp means a second record with the same timestamp replaces the first rather
    /// than being added. Dictionary enumeration order is not guaranteed to be time order.
    /// </summary>
    public Dictionary<DateTime, PQDifWaveformRecord> WaveformRecords = new Dictionary<DateTime, PQDifWaveformRecord>();

    public string ToStringVerbose(int level = 0)
    {
        StringBuilder sb = new StringBuilder();

        // The level argument must be a valid index into both MinusIndents and PlusIndents.
        sb.AppendLine($"{Logical.PQDifLogicalBase.MinusIndents[level]}StartTimestamp : {StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")}");
        sb.AppendLine($"{Logical.PQDifLogicalBase.MinusIndents[level]}EndTimestamp   : {EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")}");
        sb.AppendLine($"{Logical.PQDifLogicalBase.MinusIndents[level]}Nominal        : {Nominal ?? default}");
        sb.AppendLine($"{Logical.PQDifLogicalBase.MinusIndents[level]}SamplePeriod   : {SamplePeriod}");

        // The header uses the plus indent, and the CSV block after it is appended without any
        // indent.
        sb.AppendLine($"{Logical.PQDifLogicalBase.PlusIndents[level]}WaveformRecords");
        sb.Append(PQDifWaveformRecord.ToStringCSV(WaveformRecords.Values));

        return sb.ToString();
    }

    public override string ToString()
    {
        return string.Format("Event: {0}V @ {1} - {2} ({3})", Nominal ?? default, StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff"), EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff"), SamplePeriod);
    }
}

public class PQDifWaveformRecord
{
    public DateTime Timestamp; // precision = microseconds
    /// <summary>
    /// ToString and ToStringCSV read indexes 0 to 3 of both arrays, so each array must keep at
    /// least four elements.
    /// </summary>
    public double?[] V_INST = new double?[4];
    public double?[] I_INST = new double?[4];

    /// <summary>
    /// Writes one fixed header, then one row per record in enumeration order. A null reading goes
    /// through Convert.ToString(object, IFormatProvider), which returns an empty string, so it
    /// becomes an empty cell, as in "1.5,,2". InvariantCulture keeps the decimal point as '.', so
    /// no comma ever appears inside a number.
    /// </summary>
    public static string ToStringCSV(IEnumerable<PQDifWaveformRecord> waveformRecords)
    {
        var csv = new StringBuilder();

        csv.Append("Timestamp,");

        csv.Append("V_INST_1,");
        csv.Append("V_INST_2,");
        csv.Append("V_INST_3,");
        csv.Append("V_INST_4,");

        csv.Append("I_INST_1,");
        csv.Append("I_INST_2,");
        csv.Append("I_INST_3,");
        csv.Append("I_INST_4");

        csv.AppendLine();

        foreach (PQDifWaveformRecord waveformRecordBase in waveformRecords)
        {
            csv.Append(waveformRecordBase.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff") + ",");

            csv.Append(Convert.ToString(waveformRecordBase.V_INST[0], CultureInfo.InvariantCulture) + ",");
            csv.Append(Convert.ToString(waveformRecordBase.V_INST[1], CultureInfo.InvariantCulture) + ",");
            csv.Append(Convert.ToString(waveformRecordBase.V_INST[2], CultureInfo.InvariantCulture) + ",");
            csv.Append(Convert.ToString(waveformRecordBase.V_INST[3], CultureInfo.InvariantCulture) + ",");

            csv.Append(Convert.ToString(waveformRecordBase.I_INST[0], CultureInfo.InvariantCulture) + ",");
            csv.Append(Convert.ToString(waveformRecordBase.I_INST[1], CultureInfo.InvariantCulture) + ",");
            csv.Append(Convert.ToString(waveformRecordBase.I_INST[2], CultureInfo.InvariantCulture) + ",");
            // No trailing comma here, so each row has the same nine columns as the header.
            csv.Append(Convert.ToString(waveformRecordBase.I_INST[3], CultureInfo.InvariantCulture));

            csv.AppendLine();
        }

        return csv.ToString();
    }

    public override string ToString()
    {
        // String.Format prints a null array element as an empty string, which leaves gaps such as
        // "V[1,,3,4]".
        return string.Format("{0}: V[{1},{2},{3},{4}] I[{5},{6},{7},{8}]",
            Timestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff"),
            V_INST[0], V_INST[1], V_INST[2], V_INST[3],
            I_INST[0], I_INST[1], I_INST[2], I_INST[3]);
    }
}
