/*
 * Shows a profile chart for the event selected in the event viewer, choosing the panel from the
 * event prototype's data structure type. When the selection changes, the dispatcher picks a
 * Caliburn.Micro coroutine and runs it. The coroutine yields web service calls for waveform or
 * ten-minute trend data, then activates a chart view model with the result. A null selection, an
 * event without a prototype, or an unsupported type activates nothing. Errors are logged and shown
 * in an error dialog.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Views;

#endregion

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// MEF builds a new instance for each import because creation is NonShared.
    /// </summary>
    [Export(typeof(EventProfileViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class EventProfileViewModel : EventSummaryViewPart
    {
        [ImportingConstructor]
        public EventProfileViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
        }

        #region overrides

        /// <summary>
        /// Runs on every selection change, and a null selection clears the active panel.
        /// </summary>
        protected override void OnSelectedEventChanged(ClassifiedEventViewModel selectedEvent)
        {
            try
            {
                // The try here wraps the dispatch and the Run call, so it also covers whatever Run
                // executes before returning.
                if (selectedEvent != null)
                    CreateEventProfilePanel(selectedEvent).Run();
                else
                    ActivateItem(null);
            }
            catch (Exception e)
            {
                ShowErrorWindow(e);
            }
        }

		#endregion

		#region methods

		private IEnumerable<IResult> CreateEventProfilePanel(ClassifiedEventViewModel selectedEvent)
		{
			// This try covers only choosing the coroutine, because the chosen methods are
			// iterators whose bodies run later, when Run enumerates them.
			try
			{
				if (selectedEvent.Prototype == null)
				{
					ActivateItem(null);
					return null;
				}

				// CycleRms and CycleHarmonic events share one panel builder.
				switch (selectedEvent.Prototype.DataStructureType)
				{
					case MonitorDataStructureType.Wave:
						return CreateWaveEventProfilePanel(selectedEvent);

					case MonitorDataStructureType.CycleRms:
					case MonitorDataStructureType.CycleHarmonic:
						return CreateCycleOrBlockEventProfilePanel(selectedEvent);

					case MonitorDataStructureType.TenMinuteTrend:
						return CreateTrendEventProfilePanel(selectedEvent);

					default:
						ActivateItem(null);
						return null;
				}
			}
			catch (Exception e)
			{
				ShowErrorWindow(e);
				return null;
			}
		}

		/// <summary>
		/// Call server to load waveforms.
		/// </summary>
		private IEnumerable<IResult> LoadWaveforms(List<Waveform> waveforms, int meterPointId,
							MonitorParameterTypes paramType,
							DateTime periodStartUtc, DateTime periodEndUtc)
		{
			// The completion callback assigns the server result to the waveforms parameter.
			var webServiceResult = new WebServiceResult<
				MeterPointEventServiceClient,
				ListWaveformsCompletedEventArgs>(
				c => c.ListWaveformsAsync(
					meterPointId,
					periodStartUtc, periodEndUtc),
				e => waveforms = e.Result);
			yield return webServiceResult;
		}

		private IEnumerable<IResult> CreateWaveEventProfilePanel(ClassifiedEventViewModel eventAdapter)
		{
			var waveforms1 = default(List<Waveform>);
			var waveforms2 = default(List<Waveform>);

			// When the event definition records no waveforms, the panel is cleared and nothing is
			// requested.
			if (eventAdapter.Definition.Waveforms == false)
			{
				ActivateItem(null);
				yield break;
			}

			var meterPointId = eventAdapter.Value.MeterPointId;
			// An unset overlap flag counts as not overlapping; the start timestamp below is
			// required.
			var isOverlapping = eventAdapter.Value.StartStopWindowOverlap.HasValue && eventAdapter.Value.StartStopWindowOverlap.Value;
			// Around the start, the window runs from 10 ms before to 20 ms after; for a start at
			// t, that is t-10ms to t+20ms.
			var preStartUtc = eventAdapter.Value.StartTimestampUtc.Value.AddMilliseconds(-10);
			var postStartUtc = eventAdapter.Value.StartTimestampUtc.Value.AddMilliseconds(20);
			// The pre-stop and post-stop timestamps must be set, because Value throws on a null
			// Nullable.
			var preStopUtc = eventAdapter.Value.PreStopTimestampUtc.Value;
			var postStopUtc = eventAdapter.Value.PostStopTimestampUtc.Value;

			// If the windows overlap, one request spans from preStartUtc to postStopUtc; otherwise
			// it covers only the start window.
			var firstResult = new WebServiceResult<
				MeterPointEventServiceClient,
				ListWaveformsCompletedEventArgs>(
				c => c.ListWaveformsAsync(
					meterPointId,
					preStartUtc, isOverlapping ? postStopUtc : postStartUtc),
				e => waveforms1 = e.Result);
			yield return firstResult;

			// A separate stop-window request is needed only when the two windows do not overlap.
			if (isOverlapping == false)
			{
				var secondResult = new WebServiceResult<
					MeterPointEventServiceClient,
					ListWaveformsCompletedEventArgs>(
					c => c.ListWaveformsAsync(
						meterPointId,
						preStopUtc, postStopUtc),
					e => waveforms2 = e.Result);
				yield return secondResult;
			}

            // Activation follows the yields, so the callbacks have already filled the waveform
            // lists; in the overlapping case waveforms2 stays null and only waveforms1 is passed.
            if (isOverlapping == false)
				ActivateItem(new EventProfileWaveTwoChartViewModel(eventAdapter, waveforms1, waveforms2));
			else
				ActivateItem(new EventProfileWaveOneChartViewModel(eventAdapter, waveforms1));
		}

		private IEnumerable<IResult> CreateCycleOrBlockEventProfilePanel(ClassifiedEventViewModel selectedEvent)
		{
			// Both Value reads throw if the flag is unset.
			if (selectedEvent.Definition.OneSixCycleRmsAndPhasors.Value)
			{
				if (!selectedEvent.Value.StartStopWindowOverlap.Value)
					ActivateItem(new EventProfileCycleOrBlockTwoChartViewModel(selectedEvent));
				else
					ActivateItem(new EventProfileCycleOrBlockOneChartViewModel(selectedEvent));
			}
			else
				ActivateItem(null);
			// The yield break makes this an iterator, so activation happens only when the
			// coroutine is run.
			yield break;
		}

		private IEnumerable<IResult> CreateTrendEventProfilePanel(ClassifiedEventViewModel selectedEvent)
		{
			// Only RMS voltage and voltage THD trends are supported; other types throw while the
			// coroutine runs.
			if (selectedEvent.Prototype.ParameterType != MonitorParameterTypes.RmsVoltage
				 && selectedEvent.Prototype.ParameterType != MonitorParameterTypes.RmsVoltageThd)
				throw new NotImplementedException();

			var value = selectedEvent.Value;
			var meterPointId = value.MeterPointId;
			var trendPoints = default(IList<TrendDataSample>);
			// The window is widened by one hour on each side; for a pre-start of 10:00 and a
			// post-stop of 10:30, it requests 09:00 to 11:30.
			var periodStartUtc = value.PreStartTimestampUtc.Value.AddHours(-1);
			var periodEndUtc = value.PostStopTimestampUtc.Value.AddHours(1);
			var paramNamesUtc = selectedEvent.Prototype.ParameterType == MonitorParameterTypes.RmsVoltageThd
				? new List<string> { "V_THD_1", "V_THD_2", "V_THD_3" }
				: new List<string> { "V_RMS_PCT_1",
												   "V_RMS_PCT_2",
												   "V_RMS_PCT_3",
												 };

			var webServiceResult = new WebServiceResult<
				MeterPointTrendsServiceClient, ListTenMinuteTrendDataCompletedEventArgs>(
				c => c.ListTenMinuteTrendDataAsync(meterPointId, periodStartUtc, periodEndUtc, paramNamesUtc),
				e => trendPoints = e.Result);

			yield return webServiceResult;

			// This runs after the request completes, so trendPoints holds the callback's result.
			ActivateItem(new EventProfileTrendViewModel(trendPoints, selectedEvent.Value.StartTimestampUtc.Value));
		}

		#endregion
		#region utility functions

		/// <summary>
		/// Logs only the message of the error carried by the async arguments, then shows it
		/// modally.
		/// </summary>
		private void ShowErrorWindow(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

		/// <summary>
		/// Logs the exception itself together with its message before showing the dialog.
		/// </summary>
		private void ShowErrorWindow(Exception e)
		{
			Logger.Log(e, LogLevel.Error, e.Message);
			new ErrorWindow(e).ShowDialog();
		}

		#endregion
	}
}
