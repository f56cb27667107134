/*
 * Chooses and activates the detail panel shown for the event selected in the event summary. A
 * selection change calls a builder that switches on the prototype's data structure type. The
 * waveform and trend builders are coroutines: they yield web service requests, store each reply in
 * a local through the completion callback, and only then create the chart screen from the stored
 * data. Cycle and block events need no request and pick a one-chart or two-chart screen from the
 * event itself. Whenever there is nothing to show, ActivateItem(null) clears the panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Log.Silverlight;
using Osprey.Common.Framework;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.EventViewer
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
	[Export(typeof(EventProfileViewModel))]
	public class EventProfileViewModel : EventSummaryViewPart
    {
        [ImportingConstructor]
        public EventProfileViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
        }

        protected override void OnSelectedEventChanged(ClassifiedEventViewModel selectedEvent)
        {
            try
            {
                if (selectedEvent != null) {
                    CreateEventProfilePanel(selectedEvent).Run();
                } else {
                    ActivateItem(null);
                }
            }
            catch (Exception ex)
            {
                ShowErrorWindow(ex);
            }
        }

        /// <summary>
        /// Returns null, not an empty sequence, when no panel applies. The branch methods are
        /// iterators, so their bodies, including the trend branch's throw, run only when the
        /// returned sequence is enumerated, not inside this try.
        /// </summary>
        private IEnumerable<IResult> CreateEventProfilePanel(ClassifiedEventViewModel selectedEvent)
        {
            try {
                if(selectedEvent.Prototype == null) {
                    ActivateItem(null);
                    return null;
                }

                switch(selectedEvent.Prototype.DataStructureType) {
                    case MonitorDataStructureType.Waveform:
                        return CreateWaveEventProfilePanel(selectedEvent);
                    case MonitorDataStructureType.Cycle:
                    case MonitorDataStructureType.Block:
                        return CreateCycleOrBlockEventProfilePanel(selectedEvent);
                    case MonitorDataStructureType.Trend:
                        return CreateTrendEventProfilePanel(selectedEvent);
                    default:
                        ActivateItem(null);
                        return null;
                }
            } catch (Exception ex) {
                ShowErrorWindow(ex);
                return null;
            }
        }

        private IEnumerable<IResult> LoadWaveforms(
            List<Waveform> waveforms, 
            Int32 meterPointId, 
            MonitorParameterTypes paramType, 
            DateTime periodStartUtc, 
            DateTime periodEndUtc)
        {
            IList<DateTime> timestamps = new List<DateTime>();

            yield return new WebServiceResult<List<Waveform>>(s => s.ListWaveforms(meterPointId, periodStartUtc, periodEndUtc), e => {
                waveforms = e.Result.ToList();
            });
        }

        /// <summary>
        /// Overlapping start and stop windows are fetched in one request and drawn on one chart;
        /// otherwise each window is fetched separately and drawn on its own chart. Exits with the
        /// panel cleared when the definition has waveforms turned off.
        /// </summary>
        private IEnumerable<IResult> CreateWaveEventProfilePanel(ClassifiedEventViewModel eventAdapter)
        {
            if(eventAdapter.Definition.Waveforms == false) {
                ActivateItem(null);
                yield break;
            }

            var meterPointId = eventAdapter.Value.MeterPointId;
            var paramType = eventAdapter.Prototype.ParameterType;
            // A missing overlap flag counts as not overlapping, as in the cycle/block branch.
            var isOverlapping = eventAdapter.Value.StartStopWindowOverlap.HasValue && eventAdapter.Value.StartStopWindowOverlap.Value;
            // The start window spans 10 ms before to 20 ms after the start timestamp; the stop
            // window is the event's stored pre-stop to post-stop span.
            var preStartUtc = eventAdapter.Value.StartTimestampUtc.Value.AddMilliseconds(-10);
            var postStartUtc = eventAdapter.Value.StartTimestampUtc.Value.AddMilliseconds(20);
            var preStopUtc = eventAdapter.Value.PreStopTimestampUtc.Value;
            var postStopUtc = eventAdapter.Value.PostStopTimestampUtc.Value;
            List<Waveform> waveforms1 = null, waveforms2 = null;


            // When the windows overlap, one span runs from 10 ms before the start to the post-stop
            // time and covers both; a start of 12:00:00.000 and a post-stop of 12:00:00.150 give
            // 11:59:59.990 to 12:00:00.150.
            yield return new WebServiceResult<List<Waveform>>(s => s.ListWaveforms(meterPointId, preStartUtc, (isOverlapping ? postStopUtc : postStartUtc)), e => {
                waveforms1 = e.Result.ToList();
            });

            if(!isOverlapping) {
                yield return new WebServiceResult<List<Waveform>>(s => s.ListWaveforms(meterPointId, preStopUtc, postStopUtc), e => {
                    waveforms2 = e.Result.ToList();
                });
            }

            // The screen is built after the yields, relying on each request's callback having
            // filled waveforms1 and waveforms2 before the coroutine resumes.
            ActivateItem(!isOverlapping ? new EventProfileWaveTwoChartViewModel(eventAdapter, waveforms1, waveforms2) : (Screen)new EventProfileWaveOneChartViewModel(eventAdapter, waveforms1));
        }

        private IEnumerable<IResult> CreateCycleOrBlockEventProfilePanel(ClassifiedEventViewModel selectedEvent)
        {
            // Reads the nullable flag's Value, so the definition must have it set; a null flag
            // throws here.
            if(selectedEvent.Definition.OneSixCycleRmsAndPhasors.Value) {
                if(!(selectedEvent.Value.StartStopWindowOverlap.HasValue && selectedEvent.Value.StartStopWindowOverlap.Value)) {
                    ActivateItem(new EventProfileCycleOrBlockTwoChartViewModel(selectedEvent));
                } else {
                    ActivateItem(new EventProfileCycleOrBlockOneChartViewModel(selectedEvent));
                }
            } else {
                ActivateItem(null);
            }
            // Ends the sequence at once, so nothing is awaited for these events.
            yield break;
        }

        private IEnumerable<IResult> CreateTrendEventProfilePanel(ClassifiedEventViewModel selectedEvent)
        {
            // Only voltage and real-power trends are charted; any other parameter type throws when
            // the sequence is first enumerated.
            if (selectedEvent.Prototype.ParameterType != MonitorParameterTypes.Voltage && selectedEvent.Prototype.ParameterType != MonitorParameterTypes.RealPower)
            {
                throw new NotImplementedException();
            }

            var @event = selectedEvent.Value;
            var meterPointId = @event.MeterPointId;
            IList<TrendDataSample> trendPoints = null;

            // Asks for ten-minute trend data from one hour before pre-start to one hour after
            // post-stop; a pre-start of 10:00 and a post-stop of 10:05 give 09:00 to 11:05.
            var periodStartUtc = @event.PreStartTimestampUtc.Value.AddHours(-1);
            var periodEndUtc = @event.PostStopTimestampUtc.Value.AddHours(1);
            // Three names, one per phase, matching the three values the trend screen reads from
            // each sample.
            var paramNamesUtc = selectedEvent.Prototype.ParameterType == MonitorParameterTypes.RealPower
                ? new List<string>(new[] { "P_1", "P_2", "P_3" })
                : new List<string>(new[] { "V_RMS_PCT_1", "V_RMS_PCT_2", "V_RMS_PCT_3" });

            yield return new WebServiceResult<List<TrendDataSample>>(
                s => s.ListTenMinuteTrendData(meterPointId, periodStartUtc, periodEndUtc, paramNamesUtc.ToArray()),
                e => {
                    trendPoints = e.Result.ToList();
            });
            
            // The trend chart's X values are seconds from the event start, so points before it are
            // negative.
            ActivateItem(new EventProfileTrendViewModel(trendPoints, selectedEvent.Value.StartTimestampUtc.Value));
        }

        /// <summary>
        /// This overload logs only the error message, while the Exception overload also passes the
        /// exception itself to the logger.
        /// </summary>
        private void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        private void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
    }
}
