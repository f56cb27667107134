// Stand-in for GSF's COMTRADE Schema (GSF.COMTRADE.Schema): the configuration (.cfg) of one COMTRADE record set.
using System.Globalization;
using System.Text;
using GSF.Units.EE;

namespace GSF.COMTRADE;

/// <summary>
/// One analog channel line of the configuration: value = Multiplier * stored + Adder.
/// </summary>
public class AnalogChannel
{
    public int Index;
    public string Name;
    public string PhaseID = "";
    public string CircuitComponent = "";
    public string Units = "";
    public SignalType SignalType;
    public double Multiplier = 1.0D;
    public double Adder;
    public double Skew;
    public double MinValue;
    public double MaxValue;
    public double PrimaryRatio = 1.0D;
    public double SecondaryRatio = 1.0D;
    public char ScalingIdentifier = 'P';

    internal string ToCfgLine() => string.Join(",",
        Index.ToString(CultureInfo.InvariantCulture), Name, PhaseID, CircuitComponent, Units,
        Number(Multiplier), Number(Adder), Number(Skew), Number(MinValue), Number(MaxValue),
        Number(PrimaryRatio), Number(SecondaryRatio), ScalingIdentifier.ToString());

    internal static string Number(double value) => value.ToString("R", CultureInfo.InvariantCulture);
}

/// <summary>
/// One status (digital) channel line of the configuration.
/// </summary>
public class DigitalChannel
{
    public int Index;
    public string Name;
    public string PhaseID = "";
    public string CircuitComponent = "";
    public int NormalState;

    internal string ToCfgLine() => string.Join(",", Index.ToString(CultureInfo.InvariantCulture), Name, PhaseID, CircuitComponent, NormalState.ToString(CultureInfo.InvariantCulture));
}

/// <summary>
/// The COMTRADE configuration (IEEE C37.111, revision 1999 or 2013). <see cref="FileImage"/> gives the .cfg text.
/// </summary>
public class Schema
{
    public string StationName;
    public string DeviceID;
    public int Version = 1999;
    public AnalogChannel[] AnalogChannels = Array.Empty<AnalogChannel>();
    public DigitalChannel[] DigitalChannels = Array.Empty<DigitalChannel>();
    public double NominalFrequency = 60.0D;
    /// <summary>Sampling rate in samples per second and the sample count at that rate.</summary>
    public double SampleRate;
    public long TotalSamples;
    public Ticks StartTime;
    public Ticks TriggerTime;
    public FileType FileType = FileType.Binary;
    /// <summary>The time multiplier: a record's timestamp field counts microseconds divided by this factor.</summary>
    public double TimeFactor = 1.0D;
    public string TimeCode = "+0";
    public string LocalCode = "+0";
    public TimeQualityIndicatorCode TimeQualityIndicatorCode = TimeQualityIndicatorCode.Locked;
    public LeapSecondIndicator LeapSecondIndicator = LeapSecondIndicator.NoLeapSecondAdjustment;

    public int TotalAnalogChannels => AnalogChannels.Length;
    public int TotalDigitalChannels => DigitalChannels.Length;
    public int TotalChannels => TotalAnalogChannels + TotalDigitalChannels;

    /// <summary>Bytes of one binary record: sample number, timestamp, analog values and 16-bit status words.</summary>
    public int BinaryRecordLength
    {
        get
        {
            var analogSize = FileType switch { FileType.Binary => 2, FileType.Binary32 => 4, FileType.Float32 => 4, _ => 0 };
            return 8 + analogSize * TotalAnalogChannels + 2 * ((TotalDigitalChannels + 15) / 16);
        }
    }

    public string FileImage
    {
        get
        {
            var sb = new StringBuilder();
            void Line(string text) => sb.Append(text).Append("\r\n");
            Line(string.Join(",", StationName ?? "", DeviceID ?? "", Version.ToString(CultureInfo.InvariantCulture)));
            Line($"{TotalChannels},{TotalAnalogChannels}A,{TotalDigitalChannels}D");
            foreach (var analog in AnalogChannels)
            {
                Line(analog.ToCfgLine());
            }

            foreach (var digital in DigitalChannels)
            {
                Line(digital.ToCfgLine());
            }

            Line(AnalogChannel.Number(NominalFrequency));
            Line("1");
            Line($"{AnalogChannel.Number(SampleRate)},{TotalSamples.ToString(CultureInfo.InvariantCulture)}");
            Line(FormatTime(StartTime));
            Line(FormatTime(TriggerTime));
            Line(FileType.ToString().ToUpperInvariant());
            Line(AnalogChannel.Number(TimeFactor));
            if (Version >= 2013)
            {
                Line($"{TimeCode},{LocalCode}");
                Line($"{((byte)TimeQualityIndicatorCode).ToString("X", CultureInfo.InvariantCulture)},{(byte)LeapSecondIndicator}");
            }

            return sb.ToString();
        }
    }

    private static string FormatTime(Ticks time) => ((DateTime)time).ToString("dd/MM/yyyy,HH:mm:ss.ffffff", CultureInfo.InvariantCulture);
}
