using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the MeterPointEvents class
    /// </summary>
    public interface IMeterPointEventDal
    {
        /// <summary>
        /// List all events of the specified meter point within the specified period
        /// </summary>
        /// <param name="standard">Event classification standard</param>
        /// <param name="meterPointId">The id of the meter point to which events refer</param>
        /// <param name="periodStartUtc">The start of the period (UTC)</param>
        /// <param name="periodEndUtc">The end of the period (UTC)</param>
        /// <param name="searchFromLastEvent">apply for TOV event before the end date of the previous event is used to load events</param>
        /// <returns>A list of events</returns>
        List<ClassifiedEvent> ListEvents(ClassificationStandardType standard, int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, bool searchFromLastEvent);

        /// <summary>
        /// List all classification standards
        /// </summary>
        /// <returns>A list of event classification standards</returns>
        List<ClassificationStandard> ListClassificationStandards();

        /// <summary>
        /// Lists six-cycles of data containing events for the specified period
        /// </summary>
        /// <param name="meterPointId">The id of the meter point to which the data applies</param>
        /// <param name="periodStartUtc">The start of the period (UTC)</param>
        /// <param name="periodEndUtc">The end of the period (UTC)</param>
        /// <returns>A list of data points</returns>
        List<SixthCycleDataPoint> ListSixthCycleData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc);

        /// <summary>
        /// Lists six-cycles of data for the specified period
        /// </summary>
        /// <param name="meterPointId">The id of the meter point to which the data applies</param>
        /// <param name="periodStartUtc">The start of the period (UTC)</param>
        /// <param name="periodEndUtc">The end of the period (UTC)</param>
        /// <returns>A list of data points</returns>
        List<SixthCycleDataPoint> ListAllSixthCycleData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc);

        /// <summary>
        /// Lists all four-cycle wave forms within the specified cycle
        /// </summary>
        /// <param name="meterPointId">The id of the meter point to which data applies</param>
        /// <param name="periodStartUtc">The start of the period (UTC)</param>
        /// <param name="periodEndUtc">The end of the period (UTC)</param>
        /// <returns>A list of wave forms</returns>
        List<Waveform> ListWaveforms(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc);

        /// <summary>
        /// Gets sparkline from DB
        /// </summary>
        /// <param name="classificationStandardType">Classification standard type</param>
        /// <param name="meterpointId">The id of the meter point to which data applies</param>
        /// <param name="monitorId">ID of the monitor the event is for</param>
        /// <param name="eventTimestamp">The start of the event</param>
        /// <param name="category">category of the event</param>
        /// <returns>Sparkline image</returns>
        Tuple<byte[], bool, int> GetSparklineImage(ClassificationStandardType classificationStandardType, int meterpointId,
            int monitorId, DateTime eventTimestamp, int category);

        /// <summary>
        /// Inserts sparkline into DB
        /// </summary>
        /// <param name="classificationStandardType">Classification standard type</param>
        /// <param name="meterpointId">The id of the meter point to which data applies</param>
        /// <param name="monitorId">ID of the monitor the event is for</param>
        /// <param name="eventTimestamp">The start of the event</param>
        /// <param name="category">category of the event</param>
        /// <param name="image">Sparkline image</param>
        /// <param name="rec_count">Optional record count</param>
        /// <param name="isComplete">If data are complete or truncated</param>
        void InsertSparklineImage(ClassificationStandardType classificationStandardType, int meterpointId, int monitorId, DateTime eventTimestamp, int category, byte[] image, int rec_count, bool isComplete);

        /// <summary>
        /// Updates sparkline in DB
        /// </summary>
        /// <param name="classificationStandardType">Classification standard type</param>
        /// <param name="meterpointId">The id of the meter point to which data applies</param>
        /// <param name="monitorId">ID of the monitor the event is for</param>
        /// <param name="eventTimestamp">The start of the event</param>
        /// <param name="category">category of the event</param>
        /// <param name="image">Sparkline image</param>
        /// <param name="rec_count">Optional record count</param>
        /// <param name="isComplete">If data are complete or truncated</param>
        void UpdateSparklineImage(ClassificationStandardType classificationStandardType, int meterpointId, int monitorId, DateTime eventTimestamp, int category, byte[] image, int rec_count, bool isComplete);

        /// <summary>
        /// Retrieves raw event data connected to given event
        /// </summary>
        /// <param name="meterPointId">Meter Point ID the event belongs to</param>
        /// <param name="startTimestamp">Start timestamp of the event</param>
        /// <param name="monitorId">ID of the instrumentation monitor responsible for the event</param>
        /// <returns>Raw event object represenation of the database record</returns>
        RawEvent GetRawEvent(int meterPointId, long startTimestamp, int monitorId);
    }
}
