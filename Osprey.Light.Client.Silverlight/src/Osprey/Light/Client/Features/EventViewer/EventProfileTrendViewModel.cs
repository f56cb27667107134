/*
 * Turns a list of trend samples into chart rows and supplies the titles and zoom behaviour for the
 * chart that shows them. Each row holds the seconds elapsed since the given start date and the
 * first three values of the sample. Construction errors are logged and shown in a modal error
 * window instead of being thrown. Closing the screen drops the behaviour and raises a change
 * notification for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Views;
using Visiblox.Charts;
using Logger = Osprey.Common.Log.Silverlight.Logger;
using LogLevel = Osprey.Common.Log.Silverlight.LogLevel;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventProfileTrendViewModel : Screen
    {
        #region "Private Members"
        private IBehaviour _chartBehaviour;

        #endregion

        #region "Constructor"

        public EventProfileTrendViewModel(IList<TrendDataSample> trendPoints, DateTime startDate)
        {
            try
            {
                // Ticks are 100 ns units, so dividing by 1e7 gives seconds: a sample 90 s after
                // startDate becomes 90.0. Only Data indexes 0 to 2 are read, and each value is
                // cast to a nullable float. A null list throws here and goes to the catch.
                ItemsSource = trendPoints.Select(dataPoint => new Tuple<double, float?, float?, float?>((dataPoint.TimestampUtc - startDate).Ticks / 1e7, (float?)dataPoint.Data[0].Value, (float?)dataPoint.Data[1].Value, (float?)dataPoint.Data[2].Value)).ToList();
                XAxisTitle = ApplicationStrings.EventProfileTrendViewModel_XAxisTitle;
                YAxisTitle = ApplicationStrings.EventProfileTrendViewModel_YAxisTitle;
                ChartBehaviour = CreateBehaviours();
             }

            catch (Exception ex)
            {
                // The properties are assigned in order, so any of them that comes after the one
                // that failed stays unset.
                ShowErrorWindow(ex);
            }
        }

        #endregion

        #region "Public Methods & Override"
        protected override void OnDeactivate(bool close)
        {
            // A plain deactivation keeps the behaviour. Only a close clears it.
            if (close)
            {
                ChartBehaviour = null;
            }

            base.OnDeactivate(close);
        }

        /// <summary>
        /// The manager holds a single zoom behaviour.
        /// </summary>
        private IBehaviour CreateBehaviours()
        {
            var manager = new BehaviourManager();
            manager.Behaviours.Add(new ZoomBehaviour());
            return manager;
        }

        #endregion

        #region "Public Properties"

        public IBehaviour ChartBehaviour
        {
            get { return _chartBehaviour; }
            private set
            {
                // Setting the same instance again raises no notification.
                if (_chartBehaviour == value) return;
                _chartBehaviour = value;
                NotifyOfPropertyChange(() => ChartBehaviour);
            }
        }

        public string ChartTitle { get { return ApplicationStrings.EventProfileTrendViewModel_ChartTitle; } }

        public IList<Tuple<double, float?, float?, float?>> ItemsSource { get; private set; }

        public string XAxisTitle { get; private set; }

        public string YAxisTitle { get; private set; }

        #endregion

        #region "Public Methods"

        public void ShowMessage(string message)
        {
        }

        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            Logger.Log( LogLevel.Error,  e.Error.Message);
            var errorWnd = new ErrorWindow(e.Error);
            errorWnd.ShowDialog();
        }

        public void ShowErrorWindow(Exception e)
        {
            // The whole exception is logged along with its message before the modal window opens.
            Logger.Log(e, LogLevel.Error, e.Message);
            var errorWnd = new ErrorWindow(e);
            errorWnd.ShowDialog();
        }
        #endregion

    }
}
