/*
 * Turns classified events into significant voltage change scatter points of (duration, Maximum1 -
 * Minimum1), one per kept event in list order. Unlike the current change model, it first drops
 * events missing a duration, maximum or minimum, so those events are left out rather than failing
 * the whole list; other errors are logged and shown in an error window.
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

    public class EventScatterPlotSignificantVoltageChangeViewModel : PropertyChangedBase
    {
        #region Constructors

        public EventScatterPlotSignificantVoltageChangeViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                // The Where runs before the Select, so every .Value read in the projection has a
                // value. Example: of three events where the second lacks Minimum1, only the first
                // and third become points, in that order.
                ItemsSource = classifiedEvents.Where(x => x.Value.Duration.HasValue && x.Value.Minimum1.HasValue && x.Value.Maximum1.HasValue)
                                              .Select(e => Tuple.Create(e.Value.Duration.Value, e.Value.Maximum1.Value - e.Value.Minimum1.Value))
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
