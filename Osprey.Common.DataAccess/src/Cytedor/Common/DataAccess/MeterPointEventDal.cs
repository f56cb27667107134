/*
 * Reads and writes power-quality records for one meter point and turns reader rows into data
 * contracts. Most SQL text comes from the imported SqlProvider; ListEvents instead runs its own
 * scalar query and a stored procedure. Period queries first reject non-UTC bounds and convert them
 * with ConvertTimestamp. They then pass a positional object array to a parameter mapper that names
 * each value, and a row mapper reads each result row by column position or name. ListEvents can
 * move the requested window so it ends after the meter point's last event, and it reclassifies
 * dips, swells and interruptions through ReportingDal.Classify after mapping. Sparkline images are
 * read, inserted and updated under a five-part key of standard, meter point, monitor, timestamp
 * and category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Extensions;

namespace Osprey.Common.DataAccess;

/// <summary>
/// MEF exports the class under IMeterPointEventDal, and with the NonShared policy each import
/// receives a new instance with its own injected SqlProvider.
/// </summary>
[Export(typeof(IMeterPointEventDal))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class MeterPointEventDal : DalBase<IOspreySqlProvider>, IMeterPointEventDal
{
    IOspreyNLogger _logger = OspreyLogManager.GetNLogger();

    /// <summary>
    /// Filled in by MEF composition; every public method except ListEvents asks it for SQL text, so
    /// if it is left null those calls throw NullReferenceException.
    /// </summary>
    [Import(typeof(IOspreySqlProvider))]
    public override IOspreySqlProvider SqlProvider { get; set; }

    /// <summary>
    /// Returns the classified events of one meter point under the given standard between two UTC
    /// bounds. When searchFromLastEvent is set, the bounds are replaced by a window anchored to the
    /// last recorded event. If that meter point has no events, an empty list comes back without
    /// calling the stored procedure.
    /// </summary>
    public List<ClassifiedEvent> ListEvents(ClassificationStandardType standard, int meterPointId, DateTime periodStartUtc,
        DateTime periodEndUtc, bool searchFromLastEvent)
    {
        // Both bounds must carry DateTimeKind.Utc even when searchFromLastEvent later overwrites
        // them, so a Local value throws here first.
        EnsureUniversalTime(periodStartUtc);
        EnsureUniversalTime(periodEndUtc);

        if (searchFromLastEvent)
        {
            // first search for the date of the last event
            var sqlEL = "SELECT MAX({0}) FROM {1} WHERE {2} = {3}".FormatString("MEASUREMENT_DATE_UTC", "MDATA_Events", "METER_POINT_ID", meterPointId);

            // Yields the largest MEASUREMENT_DATE_UTC in MDATA_Events for this meter point;
            // meterPointId is an int and is written straight into the SQL text rather than bound
            // as a parameter.
            var lastMeasurementDate = ExecuteScalar<object>(sqlEL);

            // MAX over no rows gives SQL NULL, so testing for both null and DBNull.Value covers
            // either way ExecuteScalar may report that the meter point has no events.
            if (lastMeasurementDate == null || lastMeasurementDate == DBNull.Value)
            {
                return new List<ClassifiedEvent>();
            }

            // Truncates the last event's time to midnight and adds a day, so the window ends at
            // the midnight after that event's day; for example a last event at 14:30 on day D
            // gives an end of 00:00 on day D+1.
            var periodEnd = ((DateTime) lastMeasurementDate).Date.AddDays(1);

            // Keeps the length the caller asked for, but never less than one day; a 6-hour request
            // widens to 24 hours, while a 3-day request stays 3 days.
            var window = periodEndUtc - periodStartUtc;
            if (window < TimeSpan.FromDays(1))
                window = TimeSpan.FromDays(1);
            
            // forcing the period to span at least 24 hours, ending after the day of the last event
            periodStartUtc = periodEnd.AddTicks(-window.Ticks);
            // Traced through: a last event on day D with a 3-day request gives a start of 00:00 on
            // D-2 and an end of 00:00 on D+1, so the whole day of the last event always lies
            // inside the window.
            periodEndUtc = periodEnd;
        }

        // Calls the RETURN_EVENTS stored procedure. The object array order (standard id, meter
        // point, start, end) must match the indices ClassifiedEventParameterMapper reads. Each row
        // goes through ClassifiedEventMapper and then Classify, with DECLARED_VOLTAGE read by name
        // rather than by position.
        return ExecuteStoredProc<object[], ClassifiedEvent>("RETURN_EVENTS",
            new object[] {(int) standard, meterPointId, periodStartUtc.ConvertTimestamp(), periodEndUtc.ConvertTimestamp()},
            ClassifiedEventParameterMapper, reader => Classify(standard, ClassifiedEventMapper(reader), reader.GetField<double?>("DECLARED_VOLTAGE")));
    }

    /// <summary>
    /// Dips, swells and interruptions (the events the reports assess) get their class under the standard as the
    /// reports give it; other events stay unclassified.
    /// </summary>
    private static ClassifiedEvent Classify(ClassificationStandardType standard, ClassifiedEvent classified, double? declaredVoltage)
    {
        // Only these four event types reach the classifier; any other type keeps the EventClass
        // and EventClassName that ClassifiedEventMapper read from the row, which may be null.
        var type = classified.EventType;
        if (type == PQEventTypes.ThreePhaseVoltageDipOrSwell || type == PQEventTypes.SinglePhaseVoltageDipOrSwell ||
            type == PQEventTypes.ThreePhaseVoltageInterruption || type == PQEventTypes.TwoOutOfThreePhaseVoltageInterruption)
        {
            // A null IsUpperThresholdExceeded counts as false here, while residual voltage,
            // declared voltage and duration pass on as nullable values; the tuple's first item
            // becomes the class code and the second the class name.
            var eventClass = ReportingDal.Classify(standard, classified.ResidualVoltage, declaredVoltage, classified.IsUpperThresholdExceeded == true, classified.Duration);
            classified.EventClass = eventClass.Item1;
            classified.EventClassName = eventClass.Item2;
        }
        return classified;
    }

    /// <summary>
    /// Fetches one raw event by meter point, start timestamp and monitor; the provider receives
    /// these values and returns the SQL text, and no parameter mapper is used.
    /// </summary>
    public RawEvent GetRawEvent(int meterPointId, long startTimestamp, int monitorId)
    {
        var sql = SqlProvider.GetRawEvent(meterPointId, startTimestamp, monitorId);

        // Columns are read by name, so their order in the query does not matter. COMPLETED maps to
        // true only when it is 1 and to false for any other number. A null START_TIMESTAMP_UTC
        // stays null through the ?. conversion, while TIMESTAMP_UTC is read as a non-nullable
        // long.
        return ExecuteReaderSingle(sql, reader => new RawEvent
        {
            Timestamp = reader.GetField<long>("TIMESTAMP_UTC").ConvertTimestamp(),
            StartTimestamp = reader.GetField<long?>("START_TIMESTAMP_UTC")?.ConvertTimestamp(),
            MeterPointId = reader.GetField<int>("METER_POINT_ID"),
            MonitorId = reader.GetField<int>("MONITOR_ID"),
            Completed = reader.GetField<int>("COMPLETED") == 1,
            EventType = (PQEventTypes) reader.GetField<int>("EVENT_TYPE_ID"),
            Min1 = reader.GetField<double?>("MIN1"),
            Min2 = reader.GetField<double?>("MIN2"),
            Min3 = reader.GetField<double?>("MIN3"),
            Max1 = reader.GetField<double?>("MAX1"),
            Max2 = reader.GetField<double?>("MAX2"),
            Max3 = reader.GetField<double?>("MAX3"),
            Duration = reader.GetField<double?>("DURATION")
        });
    }

    /// <summary>
    /// Lists the classification standards; ClassificationStandardMapper reads by position, so the
    /// provider's query must return id, name and description in that order.
    /// </summary>
    public List<ClassificationStandard> ListClassificationStandards()
    {
        var sql = SqlProvider.ListClassificationStandards();

        return ExecuteReader(sql, ClassificationStandardMapper);
    }

    /// <summary>
    /// Returns one-sixth-cycle samples for a meter point in a UTC window. It differs from
    /// ListAllSixthCycleData only in the provider query it runs. Both methods share the same
    /// parameter and row mappers, so both queries must bind METER_POINT_ID, PERIOD_START and
    /// PERIOD_END and return the same 102-column layout.
    /// </summary>
    public List<SixthCycleDataPoint> ListSixthCycleData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc)
    {
        EnsureUniversalTime(periodStartUtc);
        EnsureUniversalTime(periodEndUtc);

        var sql = SqlProvider.ListOneSixthCycleSamples();

        return ExecuteReader(
            sql,
            new object[] {meterPointId, periodStartUtc.ConvertTimestamp(), periodEndUtc.ConvertTimestamp()},
            ListSixthCycleDataParamMapper,
            ListSixthCycleDataMapper);
    }

    /// <summary>
    /// Same flow as ListSixthCycleData but with the provider's ListSixthCycleSamples query; its
    /// column layout must stay in step with the other query because ListSixthCycleDataMapper reads
    /// by position.
    /// </summary>
    public List<SixthCycleDataPoint> ListAllSixthCycleData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc)
    {
        EnsureUniversalTime(periodStartUtc);
        EnsureUniversalTime(periodEndUtc);

        var sql = SqlProvider.ListSixthCycleSamples();

        return ExecuteReader(
            sql,
            new object[] { meterPointId, periodStartUtc.ConvertTimestamp(), periodEndUtc.ConvertTimestamp() },
            ListSixthCycleDataParamMapper,
            ListSixthCycleDataMapper);
    }

    /// <summary>
    /// Returns the waveforms recorded for a meter point in a UTC window; each row carries a
    /// compressed blob and a start timestamp that ListWaveformMapper decodes.
    /// </summary>
    public List<Waveform> ListWaveforms(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc)
    {
        EnsureUniversalTime(periodStartUtc);
        EnsureUniversalTime(periodEndUtc);

        var sql = SqlProvider.ListWaveforms();

        var waveforms = ExecuteReader(
            sql,
            new object[] {meterPointId, periodStartUtc.ConvertTimestamp(), periodEndUtc.ConvertTimestamp()},
            ListWaveformsParameterMapper,
            ListWaveformMapper);

        return waveforms.ToList();
    }

    /// <summary>
    /// Reads a stored sparkline image for one event key. The tuple holds the image bytes, the
    /// completeness flag and the record count in that order, which differs from the image,
    /// rec_count, isComplete order taken by the insert and update methods.
    /// </summary>
    public Tuple<byte[], bool, int> GetSparklineImage(ClassificationStandardType classificationStandardType,
        int meterpointId, int monitorId, DateTime eventTimestamp, int category)
    {
        var sql = SqlProvider.GetSparklineImage();

        // The five key values are positional, and GetSparklineImageParamMapper reads them as
        // standard id, meter point, monitor, timestamp and category.
        return ExecuteReaderSingle(
            sql,
            new object[] { (int)classificationStandardType, meterpointId, monitorId, eventTimestamp.ConvertTimestamp(), category },
            GetSparklineImageParamMapper,
            GetSparklineImageDataMapper
            );
    }

    /// <summary>
    /// Stores a sparkline image under the same five-part key that GetSparklineImage reads;
    /// isComplete is written as 1 or 0 into an Int32 parameter.
    /// </summary>
    public void InsertSparklineImage(ClassificationStandardType classificationStandardType, int meterpointId,
        int monitorId, DateTime eventTimestamp, int category, byte[] image, int rec_count, bool isComplete)
    {
        var sql = SqlProvider.InsertSparklineImage();

        // The mapping lambda ignores its argument and builds every parameter from the method's own
        // parameters.
        ExecuteInsert(sql, image, arg =>  new[]
        {
            DbParameterMapping.Create("CLASSIF_STANDARD_ID", DbType.Int32, (int) classificationStandardType),
            DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, meterpointId),
            DbParameterMapping.Create("MONITOR_ID", DbType.Int32, monitorId),
            DbParameterMapping.Create("TIME_STAMP", DbType.Int64, eventTimestamp.ConvertTimestamp()),
            DbParameterMapping.Create("CATEGORY", DbType.Int32, category),
            DbParameterMapping.Create("IMAGE", DbType.Binary, image),
            DbParameterMapping.Create("REC_COUNT", DbType.Int32, rec_count),
            DbParameterMapping.Create("IS_COMPLETE", DbType.Int32, Convert.ToInt32(isComplete))
        });
    }

    /// <summary>
    /// Binds the same eight parameter names as InsertSparklineImage, so the provider's insert and
    /// update SQL must both use those names.
    /// </summary>
    public void UpdateSparklineImage(ClassificationStandardType classificationStandardType, int meterpointId,
        int monitorId, DateTime eventTimestamp, int category, byte[] image, int rec_count, bool isComplete)
    {
        var sql = SqlProvider.UpdateSparklineImage();

        ExecuteUpdate(sql, image, args => new[]
        {
            DbParameterMapping.Create("CLASSIF_STANDARD_ID", DbType.Int32, (int) classificationStandardType),
            DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, meterpointId),
            DbParameterMapping.Create("MONITOR_ID", DbType.Int32, monitorId),
            DbParameterMapping.Create("TIME_STAMP", DbType.Int64, eventTimestamp.ConvertTimestamp()),
            DbParameterMapping.Create("CATEGORY", DbType.Int32, category),
            DbParameterMapping.Create("IMAGE", DbType.Binary, image),
            DbParameterMapping.Create("REC_COUNT", DbType.Int32, rec_count),
            DbParameterMapping.Create("IS_COMPLETE", DbType.Int32, Convert.ToInt32(isComplete))
        });
    }

    /// <summary>
    /// Rejects DateTimeKind.Local and DateTimeKind.Unspecified with an ArgumentException. It checks
    /// only the Kind flag, so a value relabelled Utc through DateTime.SpecifyKind passes no matter
    /// which clock it came from.
    /// </summary>
    private static void EnsureUniversalTime(DateTime value)
    {
        if (value.Kind != DateTimeKind.Utc)
        {
            throw new ArgumentException("UTC date time expected.");
        }
    }

    /// <summary>
    /// Column 0 is read with GetInt64 and cast to the enum; columns 1 and 2 are read with GetString
    /// and have no null check.
    /// </summary>
    private static ClassificationStandard ClassificationStandardMapper(IDataReader reader)
    {
        return new ClassificationStandard
        {
            Type = (ClassificationStandardType) reader.GetInt64(0),
            Name = reader.GetString(1),
            Description = reader.GetString(2)
        };
    }

    /// <summary>
    /// Names the ListEvents array by index: [0] standard id, [1] meter point, [2] start and [3] end
    /// timestamps; IN_METER is always bound to null here.
    /// </summary>
    private static List<DbParameterMapping> ClassifiedEventParameterMapper(object[] values)
    {
        return new List<DbParameterMapping>
        {
            DbParameterMapping.Create("CLASSIF_STANDARD_ID", DbType.Int32, values[0]),
            DbParameterMapping.Create("IN_METERPOINT", DbType.Int32, values[1]),
            DbParameterMapping.Create("IN_METER", DbType.Int32, null),
            DbParameterMapping.Create("IN_START_DATE", DbType.Int64, values[2]),
            DbParameterMapping.Create("IN_END_DATE", DbType.Int64, values[3])
        };
    }

    /// <summary>
    /// Returns null for a database null and otherwise the stored value with its Kind set to Utc;
    /// SpecifyKind only relabels the value and shifts no hours.
    /// </summary>
    private static DateTime? GetUtcDateTimeFromReader(IDataReader reader, int index)
    {
        if (!reader.IsDBNull(index))
        {
            return DateTime.SpecifyKind(reader.GetDateTime(index), DateTimeKind.Utc);
        }

        return null;
    }

    /// <summary>
    /// Reads one RETURN_EVENTS row strictly by position, so column order is a contract with the
    /// procedure: 0 duration, 1 to 5 timestamps, 6 overlap flag, 7 config id, 8 meter monitor, 9 to
    /// 12 meter and meter point ids and names, 13 and 14 minimum and maximum, 15 skipped, 16
    /// threshold flag, 17 residual voltage, 18 monitor, 19 event type, 20 to 23 class, class name,
    /// network class and description, 24 has-current.
    /// </summary>
    private static ClassifiedEvent ClassifiedEventMapper(IDataReader reader)
    {
        var result = new ClassifiedEvent();

        var index = 0;
        result.Duration = reader.IsDBNull(index) ? (double?) null : reader.GetDouble(index);
        
        index++;
        // Timestamps are stored as microsecond counts: TicksPerMillisecond / 1000 is 10 ticks per
        // microsecond, so a stored 1,000,000 becomes 10,000,000 ticks, one second after
        // DateTime.MinValue. These five columns have no null check, so each must hold a value.
        result.MeasurementTimestampUtc = new DateTime(reader.GetInt64(index++) * (TimeSpan.TicksPerMillisecond / 1000), DateTimeKind.Utc);

        result.PreStartTimestampUtc = new DateTime(reader.GetInt64(index++) * (TimeSpan.TicksPerMillisecond / 1000), DateTimeKind.Utc);
        result.PostStartTimestampUtc = new DateTime(reader.GetInt64(index++) * (TimeSpan.TicksPerMillisecond / 1000), DateTimeKind.Utc);
        result.PreStopTimestampUtc = new DateTime(reader.GetInt64(index++) * (TimeSpan.TicksPerMillisecond / 1000), DateTimeKind.Utc);
        result.PostStopTimestampUtc = new DateTime(reader.GetInt64(index++) * (TimeSpan.TicksPerMillisecond / 1000), DateTimeKind.Utc);
        // A string flag is true only for "1" and false for any other text, while a database null
        // stays null.
        result.StartStopWindowOverlap = reader.IsDBNull(index) ? (bool?) null : reader.GetString(index) == "1";
        
        index++;
        result.MeteringConfigId = reader.GetInt32(index++);
        // A missing meter monitor becomes 0 instead of null; index advances on its own line
        // because the ternary reads the same column twice.
        result.MeterMonitorId = reader.IsDBNull(index) ? 0 : reader.GetInt32(index);
        index++;
        result.MeterId = reader.GetInt32(index++);
        result.MeterSerialNumber = reader.GetString(index++);
        result.MeterPointId = reader.GetInt32(index++);
        result.MeterPointName = reader.GetString(index++);
        result.Minimum1 = reader.IsDBNull(index) ? (double?) null : reader.GetDouble(index);
        index++;
        result.Maximum1 = reader.IsDBNull(index) ? (double?) null : reader.GetDouble(index);
        index++;
        // This second increment skips column 15 without reading it, so the query must still return
        // a column there for the threshold flag to land at 16.
        index++;
        result.IsUpperThresholdExceeded = reader.IsDBNull(index) ? (bool?) null : reader.GetString(index) == "1";
        index++;
        result.ResidualVoltage = reader.IsDBNull(index) ? (double?) null : reader.GetDouble(index);
        index++;
        result.MonitorId = reader.GetInt32(index++);
        // The integer is cast to PQEventTypes with no range check, so an unknown id gives an
        // unnamed enum value that Classify then leaves alone.
        result.EventType = (PQEventTypes) reader.GetInt32(index++);
        result.EventClass = reader.IsDBNull(index) ? null : reader.GetString(index);
        index++;
        result.EventClassName = reader.IsDBNull(index) ? null : reader.GetString(index);
        index++;
        result.NetworkClass = reader.IsDBNull(index) ? null : reader.GetString(index);
        index++;
        result.Description = reader.IsDBNull(index) ? null : reader.GetString(index);
        index++;
        // HasCurrent is false for a database null; otherwise ParseBool decides from the column
        // value.
        result.HasCurrent = !reader.IsDBNull(index) && reader.ParseBool(index);
        index++;

        return result;
    }

    /// <summary>
    /// Binds the three positional values shared by both sixth-cycle queries: the meter point and
    /// the start and end timestamps already converted by ConvertTimestamp.
    /// </summary>
    private static List<DbParameterMapping> ListSixthCycleDataParamMapper(object[] values)
    {
        return new List<DbParameterMapping>
        {
            DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, values[0]),
            DbParameterMapping.Create("PERIOD_START", DbType.Int64, values[1]),
            DbParameterMapping.Create("PERIOD_END", DbType.Int64, values[2])
        };
    }

    /// <summary>
    /// Reads the five-element key array built in GetSparklineImage in the same order; the names
    /// match those bound by InsertSparklineImage and UpdateSparklineImage, apart from IMAGE,
    /// REC_COUNT and IS_COMPLETE.
    /// </summary>
    private static List<DbParameterMapping> GetSparklineImageParamMapper(object[] values)
    {
        return new List<DbParameterMapping>
        {
            DbParameterMapping.Create("CLASSIF_STANDARD_ID", DbType.Int32, values[0]),
            DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, values[1]),
            DbParameterMapping.Create("MONITOR_ID", DbType.Int32, values[2]),
            DbParameterMapping.Create("TIME_STAMP", DbType.Int64, values[3]),
            DbParameterMapping.Create("CATEGORY", DbType.Int32, values[4])
        };
    }

    /// <summary>
    /// Column 0 must hold the image bytes, since the cast throws for anything else, including
    /// DBNull. Column 1 is an Int32 where any non-zero value means complete. Column 2 is the record
    /// count.
    /// </summary>
    private static Tuple<byte[], bool, int> GetSparklineImageDataMapper(IDataReader reader)
    {
        byte[] sparklineImage = (byte[])reader.GetValue(0);

        bool isComplete = Convert.ToBoolean(reader.GetInt32(1));

        int rec_count = reader.GetInt32(2);

        return new Tuple<byte[], bool, int>(sparklineImage, isComplete, rec_count);
    }

    /// <summary>
    /// Maps a sixth-cycle row by position over 102 columns. Column 0 is the timestamp, then 1 Freq,
    /// 2 to 5 VRms, 6 to 9 VAvg, 10 to 13 VRmsPct, and 14 to 19 VRmsAlt and VRmsAltPct for three
    /// channels each. Next come 20 to 31 IRms, IAvg and IRipple, 32 to 56 the P, Q, S, PAngle and
    /// PFactor groups of five, and 57 to 60 Crest. The rest are 61 to 76 the VFund and IFund
    /// magnitudes and angles, and 77 to 101 the fundamental groups of five.
    /// </summary>
    private static SixthCycleDataPoint ListSixthCycleDataMapper(IDataReader reader)
    {
        var result = new SixthCycleDataPoint();
        var index = 0;
        // Uses the same microsecond scale as ClassifiedEventMapper, 10 ticks per stored unit, and
        // unlike every later column it has no null check.
        result.MeasurementTimestampUtc = new DateTime(reader.GetInt64(index++) * (TimeSpan.TicksPerMillisecond / 1000), DateTimeKind.Utc);
        // Each value stays nullable and is narrowed from double to float, which keeps about seven
        // significant digits; for example 230.123456789 is held as about 230.12346.
        result.Freq = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRms1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRms2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRms3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRms4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VAvg1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VAvg2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VAvg3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VAvg4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsPct1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsPct2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsPct3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsPct4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsAlt1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsAlt2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsAlt3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsAltPct1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsAltPct2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VRmsAltPct3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        // Current columns start here at index 20; inserting or removing one assignment above
        // shifts every later read onto the wrong column.
        result.IRms1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IRms2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IRms3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IRms4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IAvg1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IAvg2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IAvg3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IAvg4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IRipple1 = reader.IsDBNull(index) ? (float?)null : (float)reader.GetDouble(index);
        index++;
        result.IRipple2 = reader.IsDBNull(index) ? (float?)null : (float)reader.GetDouble(index);
        index++;
        result.IRipple3 = reader.IsDBNull(index) ? (float?)null : (float)reader.GetDouble(index);
        index++;
        result.IRipple4 = reader.IsDBNull(index) ? (float?)null : (float)reader.GetDouble(index);
        index++;
        result.P1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.P2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.P3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.P4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.Q1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.Q2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.Q3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.Q4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.QTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.S1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.S2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.S3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.S4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.STotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngle1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngle2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngle3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngle4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngleTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactor1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactor2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactor3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactor4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactorTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.Crest1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.Crest2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.Crest3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.Crest4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        // Fundamental-component columns start here at index 61 with the four VFundMag values.
        result.VFundMag1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VFundMag2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VFundMag3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VFundMag4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VFundAngle1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VFundAngle2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VFundAngle3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.VFundAngle4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IFundMag1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IFundMag2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IFundMag3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IFundMag4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IFundAngle1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IFundAngle2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IFundAngle3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.IFundAngle4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFund1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFund2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFund3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFund4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFundTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.QFund1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.QFund2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.QFund3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.QFund4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.QFundTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.SFund1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.SFund2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.SFund3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.SFund4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.SFundTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngleFund1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngleFund2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngleFund3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngleFund4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PAngleFundTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactorFund1 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactorFund2 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactorFund3 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        result.PFactorFund4 = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        // Index 101 is the last column read; any further columns the query returns are ignored.
        result.PFactorFundTotal = reader.IsDBNull(index) ? (float?) null : (float) reader.GetDouble(index);
        index++;
        
        return result;
    }

    /// <summary>
    /// Decodes column 0 with Waveform.FromNrbfCompressed. If the blob leaves StartTime at
    /// DateTime.MinValue, the row's start timestamp from column 1 fills it in; otherwise the blob's
    /// own start time is kept.
    /// </summary>
    private static Waveform ListWaveformMapper(IDataReader reader)
    {
        var waveform = Waveform.FromNrbfCompressed(reader.GetField<byte[]>(0));
        // Column 1 is read and converted on every row, even when the blob already supplies a start
        // time.
        var startTimestampUtc = reader.GetField<long>(1).ConvertTimestamp();
        if (waveform.StartTime == DateTime.MinValue)
            waveform.StartTime = startTimestampUtc;

        return waveform;
    }

    /// <summary>
    /// Uses the same names and order as ListSixthCycleDataParamMapper, so the waveform query must
    /// also bind METER_POINT_ID, PERIOD_START and PERIOD_END.
    /// </summary>
    private List<DbParameterMapping> ListWaveformsParameterMapper(object[] values)
    {
        return new List<DbParameterMapping>
        {
            DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, values[0]),
            DbParameterMapping.Create("PERIOD_START", DbType.Int64, values[1]),
            DbParameterMapping.Create("PERIOD_END", DbType.Int64, values[2])
        };
    }
}
