/*
 * Holds the parameters of an event search: a meter point, a local start time, a length in days, an
 * optional classification standard and a search-from-last-event flag. The end and the UTC bounds
 * are computed on every read from the start and the length, so setting either one moves them.
 */
using System;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventSearchCriteria
    {
        /// <summary>
        /// The default search starts at local midnight seven days ago and runs 8 days, so it ends
        /// at midnight tomorrow and covers all of today. It uses no standard and no search from the
        /// last event.
        /// </summary>
        public EventSearchCriteria(MeterPoint meterPoint) : this(meterPoint, DateTime.Today.AddDays(-7), false, 8, null)
        {
        }

        public EventSearchCriteria(MeterPoint meterPoint, DateTime periodStart, bool searchFromLastEvent,
            int periodDurationInDays,
            ClassificationStandard classificationStandard)
        {
            MeterPoint = meterPoint;
            PeriodStartLocal = periodStart;
            PeriodDurationInDays = periodDurationInDays;
            ClassificationStandard = classificationStandard;
            SearchFromLastEvent = searchFromLastEvent;
        }

        private EventSearchCriteria()
        {
        }

        /// <summary>
        /// Empty is a single shared instance made by the private constructor, with every property
        /// at its default. Its setters are public, so a change made through Empty is seen by every
        /// user of it.
        /// </summary>
        public static readonly EventSearchCriteria Empty = new EventSearchCriteria();
        public MeterPoint MeterPoint { get; set; }

        public DateTime PeriodStartLocal { get; set; }
        public int PeriodDurationInDays { get; set; }
        public DateTime PeriodEndLocal => PeriodStartLocal.AddDays(PeriodDurationInDays);

        public ClassificationStandard ClassificationStandard { get; set; }
        /// <summary>
        /// ToUniversalTime converts using the machine's time zone and treats an Unspecified kind as
        /// local. A value already of Utc kind is returned unchanged.
        /// </summary>
        public DateTime PeriodStartUtc => PeriodStartLocal.ToUniversalTime();
        public DateTime PeriodEndUtc => PeriodEndLocal.ToUniversalTime();
        public bool SearchFromLastEvent { get; set; }
    }
}
