/*
 * Builds a single chart of four waveform channels for an event whose start and stop windows
 * overlap, with titles and a zoom behaviour. The constructor calls CreateSeries once per channel.
 * CreateSeries picks voltage or current samples by the event's parameter type and takes one
 * channel from every waveform. It places each sample on an X axis of seconds from the event start
 * and keeps only the span from 10 ms before to 20 ms after it. Failures are logged and shown, and
 * a failing series comes back null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;
using Caliburn.Micro;
using Visiblox.Charts;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventProfileWaveOneChartViewModel : Screen
    {
        private IBehaviour _chartBehaviour;

        public EventProfileWaveOneChartViewModel(ClassifiedEventViewModel classifiedEvent, IList<Waveform> waveforms)
        {
            try
            {
                // Channels are 1-based; a channel beyond the number of arrays in a waveform yields
                // no points for that waveform.
                ItemsSource1 = CreateSeries(waveforms, classifiedEvent, 1);
                ItemsSource2 = CreateSeries(waveforms, classifiedEvent, 2);
                ItemsSource3 = CreateSeries(waveforms, classifiedEvent, 3);
                ItemsSource4 = CreateSeries(waveforms, classifiedEvent, 4);

                ChartTitle = ApplicationStrings.EventProfileWaveChartView_Chart1Title;
                XAxisTitle = ApplicationStrings.EventProfileWaveChartView_XAxisTitle;
                YAxisTitle = ApplicationStrings.EventProfileWaveChartView_YAxisTitle;
                ChartBehaviour = CreateBehaviours();
            }
            catch (Exception ex)
            {
                ShowErrorWindow(ex);
            }
        }

        protected override void OnDeactivate(bool close)
        {

            // Clearing on close raises a property change so the bound chart drops the behaviour; a
            // deactivation without closing keeps it.
            if (close)
            {
                ChartBehaviour = null;
            }

            base.OnDeactivate(close);
        }


        private IBehaviour CreateBehaviours()
        {
            BehaviourManager behaviourManager = new BehaviourManager();
            behaviourManager.Behaviours.Add(new ZoomBehaviour());

            return behaviourManager;
        }

        /// <summary>
        /// Passing origin moves the zero of the X axis away from the event start; the kept range
        /// stays -0.01 to 0.02 seconds around that zero.
        /// </summary>
        internal static IList<Tuple<double, double>> CreateSeries(IList<Waveform> waveforms, ClassifiedEventViewModel classifiedEvent, Int32 channel, DateTime? origin = null)
        {
            try
            {
                Func<Waveform, float[][]> paramSelector = waveform => {
                    switch(classifiedEvent.Prototype.ParameterType) {
                        case MonitorParameterTypes.Voltage:
                            return waveform.VSamples;
                        case MonitorParameterTypes.Current:
                            return waveform.ISamples;
                        default:
                            // Other parameter types yield no channel arrays, so every channel
                            // gives an empty series.
                            return new Single[0][];
                    }
                };
                Func<Single[][], Single[]> channelSelector = stream => (channel <= stream.Length ? stream[channel - 1] : new Single[0]);
                // Sums every sample of the chosen channel across all waveforms, so it is an upper
                // bound that also counts samples later filtered out.
                var capacity = waveforms.Aggregate(0, (accum, wave) => channelSelector(paramSelector(wave)).Length + accum);
                var list = new List<Tuple<double, double>>(capacity);
                var waveStart = default(DateTime);
                var intercycleDuration = default(TimeSpan);
                var cycleStart = default(Double);

                foreach (var wave in waveforms)
                {
                    waveStart = wave.StartTime;
                    // Used as the spacing between consecutive samples; 10000 ticks, for instance,
                    // advances X by 0.001 s per sample.
                    intercycleDuration = TimeSpan.FromTicks(wave.DuoInterSampleTicks);
                    // X starts at the wave offset from the origin (the event start unless given)
                    // in seconds and is advanced by one spacing per sample.
                    cycleStart = (waveStart - (origin ?? classifiedEvent.Value.StartTimestampUtc).Value).TotalSeconds;

                    foreach (var sample in channelSelector(paramSelector(wave)))
                    {
                        // A wave starting 15 ms before origin with 1 ms spacing gives x = -0.015,
                        // -0.014, and so on; about the first five samples fall below -0.01 and are
                        // skipped. Samples past 0.02 are skipped too, though the loop keeps
                        // advancing X.
                        if (cycleStart >= -.01 && cycleStart <= .02)
                        {
                            list.Add(Tuple.Create(cycleStart, (double)sample));
                        }

                        cycleStart += intercycleDuration.TotalSeconds;
                    }
                }

                return list;
            }
            catch(Exception ex)
            {
                // After the dialog the method falls through to return null, so the caller's series
                // property is null rather than empty.
                ex.ShowErrorDialog();
            }

            return null;
        }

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

        public string ChartTitle { get; private set; }

        public IList<Tuple<double, double>> ItemsSource1 { get; private set; }
        public IList<Tuple<double, double>> ItemsSource2 { get; private set; }
        public IList<Tuple<double, double>> ItemsSource3 { get; private set; }
        public IList<Tuple<double, double>> ItemsSource4 { get; private set; }

        public string XAxisTitle { get; private set; }

        public string YAxisTitle { get; private set; }

        public void ShowMessage(string message)
        {
        }
        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }
        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
    }
}
