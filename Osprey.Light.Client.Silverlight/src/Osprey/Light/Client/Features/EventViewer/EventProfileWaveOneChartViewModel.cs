/*
 * Builds the data for one chart that plots channels 1 to 4 of an event's waveform samples against
 * time. The constructor calls the static CreateSeries once per channel, reads the chart and axis
 * titles from the application strings, and attaches a zoom behaviour; the two-chart model in this
 * namespace reuses CreateSeries. CreateSeries reports its own errors and returns null, while any
 * other constructor failure is logged and shown in an error window. Closing the screen clears the
 * behaviour.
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
    using System.Linq;
    using Telerik.Windows.Controls;
    using Visiblox.Charts;

    #endregion Framework using statements

    public class EventProfileWaveOneChartViewModel : Screen
    {
        private IBehaviour _chartBehaviour;

        #region Constructors

        public EventProfileWaveOneChartViewModel(ClassifiedEventViewModel classifiedEvent, IList<Waveform> waveforms)
        {
            try
            {
                // Each call walks the full waveform list again; a channel the data lacks yields an
                // empty list, not an error.
                this.ItemsSource1 = CreateSeries(waveforms, classifiedEvent, 1);
                this.ItemsSource2 = CreateSeries(waveforms, classifiedEvent, 2);
                this.ItemsSource3 = CreateSeries(waveforms, classifiedEvent, 3);
                this.ItemsSource4 = CreateSeries(waveforms, classifiedEvent, 4);

                this.ChartTitle = Client.Assets.Resources.ApplicationStrings.EventProfileWaveChartView_Chart1Title;
                this.XAxisTitle = Client.Assets.Resources.ApplicationStrings.EventProfileWaveChartView_XAxisTitle;
                this.YAxisTitle = Client.Assets.Resources.ApplicationStrings.EventProfileWaveChartView_YAxisTitle;

                this.ChartBehaviour = CreateBehaviours();
            }
            catch (Exception e)
            {
                // Reached for failures in the title lookups or behaviour creation, since
                // CreateSeries catches its own; any property not yet assigned stays null.
                this.ShowErrorWindow(e);
            }
        }

        /// <summary>
        /// close is true when the screen is closing and false when it is only deactivated; only
        /// closing clears the behaviour, and the setter's change notification lets the bound chart
        /// drop it.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                ChartBehaviour = null;
            }

            base.OnDeactivate(close);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// A BehaviourManager holding one new ZoomBehaviour, returned as the chart's single
        /// IBehaviour; each call builds a fresh instance.
        /// </summary>
        private IBehaviour CreateBehaviours()
        {
            BehaviourManager bm = new BehaviourManager();
            bm.Behaviours.Add(new ZoomBehaviour());
            return bm as IBehaviour;
        }

        /// <summary>
        /// Builds (seconds from origin, sample value) points for one channel across all
        /// waveforms, keeping only points from -0.01 s to 0.02 s; the origin is the event start
        /// unless given. Returns null after showing the error if anything throws, for example when
        /// the event has no start timestamp.
        /// </summary>
        internal static IList<Tuple<double, double>> CreateSeries(IList<Waveform> waveforms, ClassifiedEventViewModel classifiedEvent, int channel, DateTime? origin = null)
        {
            try
            {
                Func<Waveform, float[][]> paramSelector = waveform =>
                {
                    // Parameter types other than voltage and current waveforms yield no channel
                    // arrays, so every channel gives an empty series.
                    switch (classifiedEvent.Prototype.ParameterType)
                    {
                        case MonitorParameterTypes.Waveform_Voltage: return waveform.VSamples;
                        case MonitorParameterTypes.Waveform_Current: return waveform.ISamples;
                    }
                    return new float[0][];
                };

                Func<float[][], float[]> channelSelector = stream =>
                {
                    // A channel past the end, such as channel 4 when only three arrays exist,
                    // gives an empty array and so an empty series.
                    return channel <= stream.Length ? stream[channel - 1] : new float[0]; // channel numbers are one based
                };

                // Capacity is the channel's total sample count over all waveforms, an upper bound
                // since points outside the window are dropped; three waveforms of 512 samples give
                // 1536.
                var items = new List<Tuple<double, double>>(waveforms.Aggregate(0, (accum, wave) => channelSelector(paramSelector(wave)).Length + accum));

                foreach (var waveform in waveforms)
                {
                    DateTime t = waveform.StartTime;
                    // Sample spacing is 200 ticks per SubSampleIncr unit; SubSampleIncr 5 gives
                    // 1000 ticks, or 0.0001 s.
                    var subSampleSpan = TimeSpan.FromTicks(200 * waveform.SubSampleIncr);
                    // Offsets are relative to the origin: the event start, or the stop for stop
                    // waveforms.
                    TimeSpan ts = t - (origin ?? classifiedEvent.Value.StartTimestampUtc).Value;

                    // Each waveform starts at its own offset, so all waveforms share one time
                    // axis; one starting 5 ms before the origin begins at x = -0.005.
                    double x = ts.TotalSeconds;

                    foreach (var v in channelSelector(paramSelector(waveform)))
                    {
                        // Skipped samples still advance x, so later samples keep their correct
                        // times; with the 0.0001 s step above, sample k lies at -0.005 + k ×
                        // 0.0001 s, so roughly samples 0 to 250 are kept.
                        if (x >= -0.01 && x <= 0.02)
                        {
                            items.Add(Tuple.Create(x, (double)v));
                        }

                        x += subSampleSpan.TotalSeconds;
                    }
                }

                return items;
            }
            catch(Exception e)
            {
                // The error is shown here, not rethrown, so callers get null and their own catch
                // blocks do not run.
                ErrorHelper.ShowErrorDialog(e);
            }

            return null;
        }

        public void ShowMessage(string message)
        {
            // used extensivly by Ria services Submit()--which this application does not use.
        }

        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            var error = e.Error;
            Logger.Log(LogLevel.Error, error.Message);
            ErrorWindow errorWindow = new ErrorWindow(error);
            errorWindow.ShowDialog();
        }

        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            ErrorWindow errorWindow = new ErrorWindow(e);
            errorWindow.ShowDialog();
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The private setter notifies only when the reference changes; only the constructor and
        /// OnDeactivate set it.
        /// </summary>
        public IBehaviour ChartBehaviour
        {
            get { return _chartBehaviour; }
            private set
            {
                if (_chartBehaviour != value)
                {
                    _chartBehaviour = value;
                    NotifyOfPropertyChange(() => ChartBehaviour);
                }
            }
        }

        /// <summary>
        /// Gets the chart title from the resource.
        /// </summary>
        public string ChartTitle { get; private set; }

        /// <summary>
        /// Channel 1 points as (seconds from event start, value); null if CreateSeries failed.
        /// ItemsSource2 to 4 hold channels 2 to 4.
        /// </summary>
        public IList<Tuple<double, double>> ItemsSource1 { get; private set; }

        public IList<Tuple<double, double>> ItemsSource2 { get; private set; }

        public IList<Tuple<double, double>> ItemsSource3 { get; private set; }

        public IList<Tuple<double, double>> ItemsSource4 { get; private set; }

        public string XAxisTitle { get; private set; }

        public string YAxisTitle { get; private set; }

        #endregion Properties
    }
}
