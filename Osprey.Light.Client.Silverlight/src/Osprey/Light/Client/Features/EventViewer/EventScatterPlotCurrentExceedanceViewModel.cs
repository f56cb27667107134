/*
 * Turns a list of classified events into scatter points of (duration, Maximum1), one point per
 * event in list order, for a current exceedance plot. The projection runs in the constructor; if
 * any event lacks a duration or Maximum1, reading .Value throws, the error is logged and shown in
 * an error window, and ItemsSource stays null for the whole list.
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

    public class EventScatterPlotCurrentExceedanceViewModel : PropertyChangedBase
    {
        #region Constructors

        public EventScatterPlotCurrentExceedanceViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource = classifiedEvents.Select(e => Tuple.Create(e.Value.Duration.Value, e.Value.Maximum1.Value)).ToList();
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

        /// <summary>
        /// Logs only the message, while the Exception overload below passes the whole exception to
        /// the logger.
        /// </summary>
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

        public IList<Tuple<double, double>> ItemsSource { get; private set; }

        #endregion Properties
    }
}
