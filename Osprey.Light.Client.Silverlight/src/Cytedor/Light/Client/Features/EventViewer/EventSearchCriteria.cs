/*
 * Holds the settings of an event search: meter point, a local start, a length in whole days, a
 * classification standard and a flag for searching from the last event. PeriodEndLocal and both
 * UTC bounds are computed on every read from PeriodStartLocal and PeriodDurationInDays, so
 * changing either one moves them.
 */
using System;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventSearchCriteria
    {
        /// <summary>
        /// Made by the private constructor, so every property keeps its default: null references,
        /// DateTime.MinValue start, zero days (end equals start) and false. The setters are public,
        /// so any change to this shared instance is seen by every reader.
        /// </summary>
        public static readonly EventSearchCriteria Empty = new EventSearchCriteria();

        /// <summary>
        /// The default window starts at local midnight seven days ago and runs eight days. Its end
        /// is therefore midnight tomorrow, so today is fully covered. No classification standard is
        /// set.
        /// </summary>
        public EventSearchCriteria(MeterPoint meterPoint)
            : this(meterPoint, DateTime.Today.AddDays(-7), false, 8, null)
        {
        }

        public EventSearchCriteria(MeterPoint meterPoint, DateTime periodStart, bool searchFromLastEvent, int periodDurationInDays, ClassificationStandard classificationStandard)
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

        public MeterPoint MeterPoint { get; set; }

        public DateTime PeriodStartLocal { get; set; }

        public int PeriodDurationInDays { get; set; }

        public DateTime PeriodEndLocal
        {
            get
            {
                return PeriodStartLocal.AddDays(PeriodDurationInDays);
            }
        }

        public ClassificationStandard ClassificationStandard { get; set; }

        public DateTime PeriodStartUtc
        {
            // ToUniversalTime uses the Kind of the stored value. DateTime.Today has Kind Local, so
            // the default start moves by the local UTC offset.
            get { return PeriodStartLocal.ToUniversalTime(); }
        }

        public DateTime PeriodEndUtc
        {
            get { return PeriodEndLocal.ToUniversalTime(); }
        }

        public bool SearchFromLastEvent
        {
            get;
            set;
        }
    }
}
