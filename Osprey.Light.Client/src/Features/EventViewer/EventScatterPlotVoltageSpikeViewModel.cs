/*
 * Builds scatter-plot points from classified events, with Maximum1 on y. The x value is taken from
 * a number after the first colon in Description when one parses, and otherwise from Duration.
 * Points are built once in the constructor and exposed through ItemsSource, and any failure is
 * logged and shown in a modal error dialog.
 */
using Caliburn.Micro;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Light.Client.Features.EventViewer
{
    public class EventScatterPlotVoltageSpikeViewModel : PropertyChangedBase
    {
        public EventScatterPlotVoltageSpikeViewModel(IList<ClassifiedEventViewModel> classifiedEvents)
        {
            try
            {
                ItemsSource = classifiedEvents.Select(e =>
                {
                    // The second colon-separated segment is the one tried, so "Spike:3.5" gives x
                    // = 3.5 and "a:2:7" gives x = 2. "Spike", "Spike:abc" and a null Description
                    // all fall back; in the null case the ?. operators make the Length test false.
                    var descriptionParts = e.Value.Description?.Split(':');
                    // Text that does not parse as a number, using the current culture, falls back
                    // to Duration.
                    double descriptionValue;
                    if (descriptionParts?.Length > 1 && double.TryParse(descriptionParts[1], out descriptionValue))
                        return Tuple.Create(descriptionValue, e.Value.Maximum1.Value);
                    // A missing Duration plots at x = 0 through GetValueOrDefault. Maximum1.Value
                    // still throws when it is unset, which aborts the whole list.
                    return Tuple.Create(e.Value.Duration.GetValueOrDefault(), e.Value.Maximum1.Value);
                }).ToList();
            }
            catch (Exception ex)
            {
                ShowErrorWindow(ex);
            }
        }

        public IList<Tuple<double, double>> ItemsSource { get; private set; }

        public void ShowMessage(string message)
        {
        }

        public void ShowErrorWindow(System.ComponentModel.AsyncCompletedEventArgs e)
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
