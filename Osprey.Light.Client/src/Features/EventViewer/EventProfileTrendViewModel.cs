/*
 * Turns a list of three-valued trend samples into chart points and exposes them, with axis titles
 * and a zoom behaviour, for a chart view. The constructor does all the work. Each sample becomes
 * an X value in seconds relative to a given start date, plus three Y values. Any failure is logged
 * and shown in an error window, which leaves the properties unset. When the screen closes, the
 * behaviour is cleared so the bound chart releases it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Views;
using Caliburn.Micro;
using Visiblox.Charts;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventProfileTrendViewModel : Screen
    {
        private IBehaviour _chartBehaviour;

        public EventProfileTrendViewModel(IList<TrendDataSample> trendPoints, DateTime startDate)
        {
            try
            {
                // TimeSpan ticks are 100 ns, so dividing by 1e7 gives seconds; a sample 30 minutes
                // before startDate lands at -1800. Only Data[0] to Data[2] are read, so each
                // sample needs at least three values.
                Func<TrendDataSample, Tuple<double, float?, float?, float?>> selector = dataPoint => new Tuple<double, float?, float?, float?>(
                    (dataPoint.TimestampUtc - startDate).Ticks / 1e7, 
                    (float)dataPoint.Data[0].Value, 
                    (float)dataPoint.Data[1].Value,
                    (float)dataPoint.Data[2].Value);

                ItemsSource = trendPoints.Select(p => selector(p)).ToList();

                XAxisTitle = ApplicationStrings.EventProfileTrendViewModel_XAxisTitle;
                YAxisTitle = ApplicationStrings.EventProfileTrendViewModel_YAxisTitle;
                ChartBehaviour = CreateBehaviours();
            }
            catch (Exception ex)
            {
                ShowErrorWindow(ex);
            }
        }

        protected override void OnDeactivate(bool close)
        {
            if (close) {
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
        public IBehaviour ChartBehaviour
        {
            get { return _chartBehaviour; }
            // Notifies only when the reference changes, so assigning the same manager again raises
            // no event.
            private set
            {
                if (_chartBehaviour != value)
                {
                    _chartBehaviour = value;
                    NotifyOfPropertyChange(() => ChartBehaviour);
                }
            }
        }

        public string ChartTitle
        {
            get { return ApplicationStrings.EventProfileTrendViewModel_ChartTitle; }
        }

        public IList<Tuple<double, float?, float?, float?>> ItemsSource { get; private set; }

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
