/*
 * Builds data for two waveform charts of one event, the first from the start waveform list and the
 * second from the stop waveform list. Both charts reuse
 * EventProfileWaveOneChartViewModel.CreateSeries for channels 1 to 4; the start series are timed
 * from the event start and the stop series from the measurement timestamp. Each chart gets its own
 * zoom behaviour, and closing the screen clears both. Constructor errors outside CreateSeries are
 * logged and shown in an error window.
 */
namespace Osprey.Light.Client.Features.EventViewer
{
    #region Framework using statements

    using Caliburn.Micro;

    using Osprey.Common.DataContracts;
    using Osprey.Common.Log.Silverlight;
    using Osprey.Light.Client.Framework;
    using Osprey.Light.Client.Views;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Telerik.Windows.Controls;
    using Visiblox.Charts;

    #endregion Framework using statements

    public class EventProfileWaveTwoChartViewModel : Screen
    {
        private IBehaviour _chart1Behaviour;

        private IBehaviour _chart2Behaviour;

        #region Constructors

        public EventProfileWaveTwoChartViewModel(ClassifiedEventViewModel classifiedEvent, IList<Waveform> startWaveforms, IList<Waveform> stopWaveforms)
        {
            try
            {
                this.Chart1Title = Client.Assets.Resources.ApplicationStrings.EventProfileWaveChartView_Chart1Title;
                this.Chart2Title = Client.Assets.Resources.ApplicationStrings.EventProfileWaveChartView_Chart2Title;

                // With no origin passed, CreateSeries times these points from the event start
                // timestamp; if that timestamp is missing, each of the four calls shows its own
                // error dialog and returns null.
                this.Chart1ItemsSource1 = EventProfileWaveOneChartViewModel.CreateSeries(startWaveforms, classifiedEvent, 1);
                this.Chart1ItemsSource2 = EventProfileWaveOneChartViewModel.CreateSeries(startWaveforms, classifiedEvent, 2);
                this.Chart1ItemsSource3 = EventProfileWaveOneChartViewModel.CreateSeries(startWaveforms, classifiedEvent, 3);
                this.Chart1ItemsSource4 = EventProfileWaveOneChartViewModel.CreateSeries(startWaveforms, classifiedEvent, 4);

                // The stop series measure time from the event stop (the measurement time), so
                // CreateSeries keeps stop samples lying within -0.01 s to 0.02 s of the stop.
                this.Chart2ItemsSource1 = EventProfileWaveOneChartViewModel.CreateSeries(stopWaveforms, classifiedEvent, 1, classifiedEvent.Value.MeasurementTimestampUtc);
                this.Chart2ItemsSource2 = EventProfileWaveOneChartViewModel.CreateSeries(stopWaveforms, classifiedEvent, 2, classifiedEvent.Value.MeasurementTimestampUtc);
                this.Chart2ItemsSource3 = EventProfileWaveOneChartViewModel.CreateSeries(stopWaveforms, classifiedEvent, 3, classifiedEvent.Value.MeasurementTimestampUtc);
                this.Chart2ItemsSource4 = EventProfileWaveOneChartViewModel.CreateSeries(stopWaveforms, classifiedEvent, 4, classifiedEvent.Value.MeasurementTimestampUtc);

                this.XAxisTitle = Client.Assets.Resources.ApplicationStrings.EventProfileWaveChartView_XAxisTitle;
                this.YAxisTitle = Client.Assets.Resources.ApplicationStrings.EventProfileWaveChartView_YAxisTitle;

                // Each chart is given its own BehaviourManager and ZoomBehaviour instance rather
                // than a shared one.
                this.Chart1Behaviour = CreateBehaviours();
                this.Chart2Behaviour = CreateBehaviours();
            }
            catch (Exception e)
            {
                this.ShowErrorWindow(e);
            }
        }

        /// <summary>
        /// With close true both behaviours are set to null, raising a change notification for each
        /// so the bound charts drop them; a plain deactivation keeps them.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                this.Chart1Behaviour = null;
                this.Chart2Behaviour = null;
            }

            base.OnDeactivate(close);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Same construction as in the one-chart model: a BehaviourManager holding a single new
        /// ZoomBehaviour, returned as IBehaviour; each call returns a fresh instance.
        /// </summary>
        private IBehaviour CreateBehaviours()
        {
            BehaviourManager bm = new BehaviourManager();
            bm.Behaviours.Add(new ZoomBehaviour());
            return bm as IBehaviour;
        }

        public void ShowMessage(string message)
        {
            // used extensivly by Ria services Submit()--which this application does not use.
        }

        /// <summary>
        /// Logs only the error's message, unlike the Exception overload, which passes the exception
        /// to the logger too.
        /// </summary>
        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            var error = e.Error;
            Logger.Log(LogLevel.Error, error.Message);
            ErrorWindow errorWindow = new ErrorWindow(error);
            errorWindow.ShowDialog();
        }

        /// <summary>
        /// Called from the constructor's catch: logs at error level, then opens an ErrorWindow for
        /// the exception.
        /// </summary>
        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            ErrorWindow errorWindow = new ErrorWindow(e);
            errorWindow.ShowDialog();
        }

        #endregion Methods

        #region Properties

        public string Chart1Title { get; private set; }

        public string Chart2Title { get; private set; }

        /// <summary>
        /// The setter notifies only on a changed reference and is private, so only the constructor
        /// and OnDeactivate change it; Chart2Behaviour works the same way.
        /// </summary>
        public IBehaviour Chart1Behaviour
        {
            get { return _chart1Behaviour; }
            private set
            {
                if (_chart1Behaviour != value)
                {
                    _chart1Behaviour = value;
                    NotifyOfPropertyChange(() => Chart1Behaviour);
                }
            }
        }

        public IBehaviour Chart2Behaviour
        {
            get { return _chart2Behaviour; }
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
        /// Start-waveform points for channel 1 as (seconds from event start, value); null if
        /// CreateSeries failed. The next three properties hold channels 2 to 4.
        /// </summary>
        public IList<Tuple<double, double>> Chart1ItemsSource1 { get; private set; }

        public IList<Tuple<double, double>> Chart1ItemsSource2 { get; private set; }

        public IList<Tuple<double, double>> Chart1ItemsSource3 { get; private set; }

        public IList<Tuple<double, double>> Chart1ItemsSource4 { get; private set; }

        /// <summary>
        /// Stop-waveform points for channel 1, with seconds counted from the measurement timestamp
        /// instead; the next three hold channels 2 to 4.
        /// </summary>
        public IList<Tuple<double, double>> Chart2ItemsSource1 { get; private set; }

        public IList<Tuple<double, double>> Chart2ItemsSource2 { get; private set; }

        public IList<Tuple<double, double>> Chart2ItemsSource3 { get; private set; }

        public IList<Tuple<double, double>> Chart2ItemsSource4 { get; private set; }

        public string XAxisTitle { get; private set; }

        public string YAxisTitle { get; private set; }

        #endregion Properties
    }
}
