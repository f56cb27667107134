/*
 * Turns classified events into over or under frequency scatter points of (duration, extreme
 * value), one per event in list order. For each event the y value is Maximum1 when the upper
 * threshold was exceeded and Minimum1 otherwise; an event missing any value it needs throws, which
 * is logged and shown in an error window and leaves ItemsSource null.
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

    public class EventScatterPlotOverUnderFrequencyViewModel : PropertyChangedBase
    {
        #region Constructors

        public EventScatterPlotOverUnderFrequencyViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource = classifiedEvents.Select(e =>
                    {
                        // Only the chosen extreme is read, so an event with the upper flag set
                        // needs no Minimum1. Example: flag true, Maximum1 50.6 and Minimum1 49.8
                        // give y = 50.6; flag false gives 49.8.
                        double y = e.Value.IsUpperThresholdExceeded.Value ? e.Value.Maximum1.Value : e.Value.Minimum1.Value;
                        return Tuple.Create(e.Value.Duration.Value, y);
                    })
                    .ToList();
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
