/*
 * Turns classified events into significant current change scatter points of (duration, Maximum1 -
 * Minimum1), one per event in list order. Events are not filtered, so one event lacking a
 * duration, maximum or minimum throws on .Value; the error is logged and shown in an error window,
 * and ItemsSource stays null.
 */
namespace Osprey.Light.Client.Features.EventViewer
{
    #region Framework using statements

    using Caliburn.Micro;

    using Osprey.Common.Log.Silverlight;
    using Osprey.Light.Client.Views;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    #endregion Framework using statements

    public class EventScatterPlotSignificantCurrentChangeViewModel : PropertyChangedBase
    {
        #region Constructors

        public EventScatterPlotSignificantCurrentChangeViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                // Example: Maximum1 12.5 and Minimum1 4.0 give a y of 8.5, the spread between the
                // two.
                ItemsSource = classifiedEvents.Select(e => Tuple.Create(e.Value.Duration.Value, e.Value.Maximum1.Value - e.Value.Minimum1.Value)).ToList();
            }
            catch (Exception e)
            {
                this.ShowErrorWindow(e);
            }
        }

        #endregion Constructors

        #region Methods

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

        /// <summary>
        /// Used by the constructor's catch; logs the exception at error level before showing it in
        /// an ErrorWindow.
        /// </summary>
        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            ErrorWindow errorWindow = new ErrorWindow(e);
            errorWindow.ShowDialog();
        }

        #endregion Methods

        #region Properties

        public IList<Tuple<double, double>> ItemsSource { get; private set; }

        #endregion Properties
    }
}
