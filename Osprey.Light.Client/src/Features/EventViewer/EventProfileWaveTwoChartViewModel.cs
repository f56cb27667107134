/*
 * Backs a view with two zoomable line charts of an event's waveform profile. Chart 1 plots the
 * start waveforms and chart 2 plots the stop waveforms, with four series each. The constructor
 * sets every title, series list and behaviour once, and
 * EventProfileWaveOneChartViewModel.CreateSeries builds the points. Chart 2's calls also pass the
 * event's measurement timestamp. After construction, only the two behaviour properties change,
 * when OnDeactivate clears them on close, so only they raise change notifications. An exception
 * during construction is logged and shown in an error window rather than propagated, and any
 * property not yet assigned is left null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Views;
using Visiblox.Charts;
using Color = System.Windows.Media.Color;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventProfileWaveTwoChartViewModel : Screen
    {
        /// <summary>
        /// Backing field for Chart1Behaviour. It is null until the constructor assigns it and
        /// becomes null again after a close.
        /// </summary>
        private IBehaviour _chart1Behaviour;

        private IBehaviour _chart2Behaviour;

        public EventProfileWaveTwoChartViewModel(ClassifiedEventViewModel classifiedEvent, IList<Waveform> startWaveforms, IList<Waveform> stopWaveforms)
        {
            // Nothing thrown in this block escapes. A failing CreateSeries call skips the
            // remaining assignments, so later series, the axis titles and both behaviours stay
            // null while the constructor still returns normally.
            try
            {
                Chart1Title = ApplicationStrings.EventProfileWaveChartView_Chart1Title;
                Chart2Title = ApplicationStrings.EventProfileWaveChartView_Chart2Title;

                // The channel number passed to CreateSeries picks which of the four series a
                // property feeds; chart 1 and chart 2 use the same numbering so their series line
                // up. Chart 2 measures time from the event stop (the measurement time).
                Chart1ItemsSource1 = EventProfileWaveOneChartViewModel.CreateSeries(startWaveforms, classifiedEvent, 1);
                Chart1ItemsSource2 = EventProfileWaveOneChartViewModel.CreateSeries(startWaveforms, classifiedEvent, 2);
                Chart1ItemsSource3 = EventProfileWaveOneChartViewModel.CreateSeries(startWaveforms, classifiedEvent, 3);
                Chart1ItemsSource4 = EventProfileWaveOneChartViewModel.CreateSeries(startWaveforms, classifiedEvent, 4);
                Chart2ItemsSource1 = EventProfileWaveOneChartViewModel.CreateSeries(stopWaveforms, classifiedEvent, 1, classifiedEvent.Value.MeasurementTimestampUtc);
                Chart2ItemsSource2 = EventProfileWaveOneChartViewModel.CreateSeries(stopWaveforms, classifiedEvent, 2, classifiedEvent.Value.MeasurementTimestampUtc);
                Chart2ItemsSource3 = EventProfileWaveOneChartViewModel.CreateSeries(stopWaveforms, classifiedEvent, 3, classifiedEvent.Value.MeasurementTimestampUtc);
                Chart2ItemsSource4 = EventProfileWaveOneChartViewModel.CreateSeries(stopWaveforms, classifiedEvent, 4, classifiedEvent.Value.MeasurementTimestampUtc);
                XAxisTitle = ApplicationStrings.EventProfileWaveChartView_XAxisTitle;
                YAxisTitle = ApplicationStrings.EventProfileWaveChartView_YAxisTitle;

                // Each chart gets its own manager from a separate call, so the two charts never
                // share one behaviour instance.
                Chart1Behaviour = CreateBehaviours();
                Chart2Behaviour = CreateBehaviours();
            }
            catch (Exception exception)
            {
                ShowErrorWindow(exception);
            }
        }

        protected override void OnDeactivate(bool close)
        {
            // Only a real close releases the behaviours. A plain deactivation (close false) keeps
            // them for reactivation.
            if (close)
            {
                // Assigning null goes through the private setter, which raises PropertyChanged so
                // a bound view receives null.
                Chart1Behaviour = null;
                Chart2Behaviour = null;
            }

            base.OnDeactivate(close);
        }

        /// <summary>
        /// Builds a new BehaviourManager holding a single ZoomBehaviour. It is called once per
        /// chart, so each chart gets a distinct instance.
        /// </summary>
        private IBehaviour CreateBehaviours()
        {
            var behaviourManager = new BehaviourManager();

            behaviourManager.Behaviours.Add(new ZoomBehaviour());

            return behaviourManager;
        }

        public string Chart1Title { get; private set; }
        public string Chart2Title { get; private set; }

        public IBehaviour Chart1Behaviour
        {
            get
            {
                return _chart1Behaviour;
            }
            private set
            {
                // This is a reference comparison, so assigning the same instance again raises no
                // PropertyChanged.
                if (_chart1Behaviour != value)
                {
                    _chart1Behaviour = value;
                    NotifyOfPropertyChange(() => Chart1Behaviour);
                }
            }
        }

        public IBehaviour Chart2Behaviour
        {
            get
            {
                return _chart2Behaviour;
            }
            private set
            {
                if (_chart2Behaviour != value)
                {
                    _chart2Behaviour = value;
                    NotifyOfPropertyChange(() => Chart2Behaviour);
                }
            }
        }

        /// <summary>
        /// These are the point lists for the eight series, as returned by CreateSeries. They are
        /// assigned only in the constructor, so their setters need no change notification.
        /// </summary>
        public IList<Tuple<double, double>> Chart1ItemsSource1 { get; private set; }
        public IList<Tuple<double, double>> Chart1ItemsSource2 { get; private set; }
        public IList<Tuple<double, double>> Chart1ItemsSource3 { get; private set; }
        public IList<Tuple<double, double>> Chart1ItemsSource4 { get; private set; }
        public IList<Tuple<double, double>> Chart2ItemsSource1 { get; private set; }
        public IList<Tuple<double, double>> Chart2ItemsSource2 { get; private set; }
        public IList<Tuple<double, double>> Chart2ItemsSource3 { get; private set; }
        public IList<Tuple<double, double>> Chart2ItemsSource4 { get; private set; }

        public string XAxisTitle { get; private set; }
        public string YAxisTitle { get; private set; }

        public void ShowMessage(string message)
        {
        }

        /// <summary>
        /// Both lines dereference e.Error, so this overload needs completion args that carry an
        /// error.
        /// </summary>
        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            // Log the error
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        /// <summary>
        /// The constructor's catch uses this overload. Unlike the other overload, it passes the
        /// exception itself to the logger as well as its message.
        /// </summary>
        public void ShowErrorWindow(Exception e)
        {
            // Log the error
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
    }
}
