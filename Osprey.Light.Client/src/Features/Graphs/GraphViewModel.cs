/*
 * Manages one graph panel's chart series, legend, axes and view. RemoveSeries takes the
 * ChartModels removed from this panel. It clears their colours, series and legend entries. It then
 * walks every panel in DetailVM.Charts, renaming legend items and rescaling graphs whose
 * left/right axis side changed. SetDateTimeAxisMajorStepUnit and SetMajorStep choose the time-axis
 * unit, label format and step from the visible span and the chart's pixel width. OnInitialize
 * subscribes to DetailVM's FromGraph/ToGraph changes to refetch data, and Dispose ends that
 * subscription. OnViewAttached builds the view content, finds the named charts, copies pan/zoom
 * from a locked panel and adds crosshairs.
 */
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Light.Client.Features.Graphs.Enums;
using System;
using System.ComponentModel;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Legend;
using System.Linq;
using System.Collections.Generic;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Graphs.Models;
using System.Windows.Controls;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using Osprey.Light.Client.Features.Meters;
using System.Windows;
using System.Reactive.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Media;
using Telerik.Charting;
using MediaColor = System.Windows.Media.Color;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphViewModel : Screen, IDisposable
    {
        private static readonly object _object = new object();

        #region private methods
        /// <summary>
        /// The items must all be ChartModel, since Cast throws on any other type. Each removed
        /// graph is cleaned out of Chart, LegendItems and Chart2. Only then are the remaining
        /// graphs on every panel rescaled, because removing a graph can change which axis side the
        /// others should use.
        /// </summary>
        private void RemoveSeries(System.Collections.IEnumerable removedItems)
        {
            var removedChartModels = removedItems.Cast<ChartModel>().ToList();

            removedChartModels.ForEach(graph =>
            {
                // The colour is released from the mode's own palette: Events and Trends share
                // channel colours, while Telemetry uses telemetry colours. Any other mode releases
                // nothing.
                switch (DetailVM.GraphMode)
                {
                    case GraphMode.Events:
                    case GraphMode.Trends:
                        graph.RemoveChannelColor();
                        break;
                    case GraphMode.Telemetry:
                        graph.RemoveTelemetryColor();
                        break;
                    default:
                        break;
                }

                // A spectrum graph takes the whole chart, so removing one clears every series and
                // legend item. It also drops the playback timestamp and refreshes the animation
                // state through DetailVM.
                if (graph.ChartType == ChartType.Spectrum)
                {
                    //Remove all spectrum graphs
                    Chart.Series.Clear();
                    LegendItems.Clear();

                    PlayBackTimestamp = null;

                    DetailVM.SetAnimationState();
                }

                //remove serie
                var removedSeries = Chart.Series
                    .FirstOrDefault(s => s.Tag != null && (s.Tag as OspreyDataPoint).ChartTag == graph.Tag && (s.Tag as OspreyDataPoint).GraphMode == graph.GraphMode);

                if (removedSeries != null && Chart.Series != null)
                {
                    try
                    {
                        Chart.Series.Remove(removedSeries);
                    }
                    catch { }
                }
                UpdateGraphPrimarySecondaryAxes();

                // Rebuilds the legend title the graph was shown with, then strips the side marker
                // so a match works whatever side it had. For example, "Voltage [R]" becomes
                // "voltage ", which also matches a legend title "Voltage [L]". A harmonic graph is
                // prefixed with its formatted harmonic, as in "{harmonic} Voltage [L]".
                string scaleString = (graph.ShouldBeSecondary || graph.ShouldBeSecondaryRef) ? "[R]" : "[L]";
                string graphName = (graph.CurrentIsHarmonic) ?
                    $"{graph.CurrentHarmonicValueFormatted} {graph.Name} {scaleString}" :
                    $"{graph.Name} {scaleString}";
                var lfChartName = graphName.Replace("[R]", "").Replace("[L]", "").ToLower();

                //remove legend items
                var removedLegendItem = LegendItems
                    .FirstOrDefault(l => l.Title.Replace("[R]", "").Replace("[L]", "").ToLower() == lfChartName);

                // The loop repeats the lookup until nothing matches, so duplicate legend entries
                // with the same name are all removed.
                while (removedLegendItem != null)
                {
                    LegendItems.Remove(removedLegendItem);
                    removedLegendItem = LegendItems
                               .FirstOrDefault(l => l.Title.Replace("[R]", "").Replace("[L]", "").ToLower() == lfChartName);
                }

                //reset zoom
                if (Chart.Series.Count == 0)
                {
                    Chart.Zoom = new Size(0, 0);
                }

                // Chart2 is only found when the view contains the second chart, so this step is
                // skipped when it is absent.
                if (Chart2 != null)
                {
                    var removedSeries2 = Chart2.Series
                   .FirstOrDefault(s => s.Tag != null && (s.Tag as OspreyDataPoint).ChartTag == graph.Tag && (s.Tag as OspreyDataPoint).GraphMode == graph.GraphMode);

                    Chart2.Series.Remove(removedSeries2);

                    //reset zoom
                    if (Chart2.Series.Count == 0)
                    {
                        Chart2.Zoom = new Size(0, 0);
                    }
                }
            });

            //reset annoation
            if (!ChartModel.Children.Any())
            {
                _isStartAnnotiationAdded = false;
                _isEndAnnotiationAdded = false;

                Chart.Annotations.Clear();
                if (Chart2 != null)
                {
                    Chart2.Annotations.Clear();
                }
            }

            //Rescale other remaining graphs
            for (var p = 0; p < DetailVM.Charts.Count; p++)
            {
                var graphViewModel = DetailVM.Charts[p];

                lock (graphViewModel.ChartModel.Object)
                {
                    for (var i = 0; i < graphViewModel.ChartModel.Children.Count; i++)
                    {
                        var chartModel = graphViewModel.ChartModel.Children[i];

                        //update legend item - if the graph need to be rescaled, the legend needs to be changed
                        string scaleString = (chartModel.ShouldBeSecondary || chartModel.ShouldBeSecondaryRef) ? "[R]" : "[L]";
                        string graphName = (chartModel.CurrentIsHarmonic) ?
                            $"{chartModel.CurrentHarmonicValueFormatted} {chartModel.Name} {scaleString}" :
                            $"{chartModel.Name} {scaleString}";
                        string lfChartKeptName = graphName.Replace("[R]", "").Replace("[L]", "").ToLower();

                        var removedLegendItem = LegendItems.FirstOrDefault(l => l.Title.Replace("[R]", "").Replace("[L]", "").ToLower() == lfChartKeptName);

                        // Only graphs whose side changed are touched. The legend item is replaced
                        // with the same marker fill and the new title, which moves it to the end
                        // of LegendItems.
                        if (removedLegendItem != null && removedLegendItem.Title != graphName)
                        {
                            var newLegendItem = new LegendItem() { MarkerFill = removedLegendItem.MarkerFill, Title = graphName };
                            LegendItems.Remove(removedLegendItem);
                            LegendItems.Add(newLegendItem);

                            chartModel.Refresh();

                            if (chartModel.RadDataSeries != null && chartModel.RadDataSeries.Count > 0)
                            {
                                chartModel.ScaleRadDataSeries();
                                FixScaledGraphs(Chart, null);

                                // With a vertical axis already on Chart, the parent's primary axis
                                // replaces it when the titles differ. It is detached from any
                                // Canvas first, because a WPF element can belong to only one
                                // parent. Exceptions from the swap are swallowed.
                                if (chartModel.Parent.PrimaryAxis != null && Chart.VerticalAxis != null)
                                {
                                    var verticalAxis = chartModel.Parent.PrimaryAxis;
                                    if ((Chart.VerticalAxis == null && verticalAxis != null) ||
                                        (Chart.VerticalAxis != null && verticalAxis != null && Chart.VerticalAxis.Title != verticalAxis.Title))
                                    {
                                        try
                                        {
                                            if (Chart.VerticalAxis != verticalAxis)
                                            {
                                                if (verticalAxis.Parent is Canvas parentCanvas)
                                                {
                                                    parentCanvas.Children.Remove(verticalAxis);
                                                }

                                                Chart.VerticalAxis = verticalAxis;
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                else
                                {
                                    // With no chart-level vertical axis, the first series' axis
                                    // title is updated to the parent's primary axis title before
                                    // trying the same swap.
                                    if (chartModel.Parent.PrimaryAxis != null && Chart.Series.FirstOrDefault()?.VerticalAxis != null)
                                    {
                                        Chart.Series.FirstOrDefault().VerticalAxis.Title = chartModel.Parent.PrimaryAxis.Title;
                                        var verticalAxis = chartModel.Parent.PrimaryAxis;
                                        if ((Chart.VerticalAxis == null && verticalAxis != null) ||
                                            (Chart.VerticalAxis != null && verticalAxis != null && Chart.VerticalAxis.Title != verticalAxis.Title))
                                        {
                                            try
                                            {
                                                if (Chart.VerticalAxis != verticalAxis)
                                                {
                                                    if (verticalAxis.Parent is Canvas parentCanvas)
                                                    {
                                                        parentCanvas.Children.Remove(verticalAxis);
                                                    }

                                                    Chart.VerticalAxis = verticalAxis;
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }

                            // The same rescale for graphs drawn on Chart2. Here only the axis
                            // title is copied from the parent's second primary axis.
                            if (chartModel.RadDataSeries2 != null && chartModel.RadDataSeries2.Count > 0)
                            {
                                chartModel.ScaleRadDataSeries();
                                FixScaledGraphs(Chart2, null);

                                if (chartModel.Parent.PrimaryAxis2 != null)
                                {
                                    Chart2.VerticalAxis.Title = chartModel.Parent.PrimaryAxis2.Title;
                                }
                            }

                            if (chartModel.HarmonicDataSeries != null && chartModel.HarmonicDataSeries.Count > 0)
                            {
                                //maintain the current harmonic selection
                                int rescaleId;

                                // Harmonic graphs under the "Trends FreqBand Spectrum" node pass
                                // true to ScaleHarmonicDataSeries, and all others pass false. The
                                // harmonic selection itself is kept via IsHarmonics.
                                if (chartModel.GraphNode != null && chartModel.GraphNode.ParentName == "Trends FreqBand Spectrum")
                                {
                                    rescaleId = 1;
                                }
                                else rescaleId = 0;

                                chartModel.ScaleHarmonicDataSeries(IsHarmonics, rescaleId != 0);
                            }
                        }
                    }
                }
            }

            // Runs once after all panels are rescaled, rather than per graph.
            FixShakeGraphIntoAlignment();
        }

        /// <summary>
        /// Chooses the axis unit by comparing the span first..last against thresholds scaled from
        /// the chart width. The step count uses the whole DetailVM Minimum..Maximum range instead.
        /// For a 900 px chart the thresholds are 20 (seconds, minutes, hours), 12.5 days and about
        /// 16.7 months. A 10 s span uses milliseconds, and a 5 h span uses minutes. A 30-day span
        /// within one month boundary uses days.
        /// </summary>
        private void SetDateTimeAxisMajorStepUnit(DateTime first, DateTime last)
        {
            // An empty span or a chart not yet attached leaves the current axis settings
            // unchanged.
            if (last == first)
                return;

            if (Chart == null)
                return;

            // The range is built on demand, because the Minimum..Maximum difference below needs
            // it.
            if (DetailVM.Maximum == null)
                DetailVM.SetMinimumMaximumRange();


            var diff = last - first;
            var total_diff = (DateTime)DetailVM.Maximum - (DateTime)DetailVM.Minimum;
            // Counts calendar-month boundaries crossed, not elapsed months: 31 Jan to 1 Feb counts
            // as 1.
            var monthCount = (last.Year - first.Year) * 12 + last.Month - first.Month;

            DetailVM.LabelInterval = 1;

            string shortDateTime;
            var ctw1 = Chart.ActualWidth / 45;
            var ctw2 = Chart.ActualWidth / 45;
            var ctw3 = Chart.ActualWidth / 45;
            var ctw4 = Chart.ActualWidth / 72;
            var ctw5 = Chart.ActualWidth / 54;

            // The second argument to SetMajorStep is the pixel width allowed per label, matching
            // the divisor used for that branch's threshold except for the millisecond case.
            if (diff.TotalSeconds < ctw1)
            {
                DetailVM.MajorStepUnit = TimeInterval.Millisecond;

                DetailVM.LabelFormat = "ss.fff";
                DetailVM.MajorStep = SetMajorStep((int)Math.Ceiling(total_diff.TotalMilliseconds), 54);

                shortDateTime = "dd/MMM/yyyy HH:mm:ss";

                DetailVM.Title = string.Format("Time ({0}  -  {1})", first.ToString(shortDateTime), last.ToString(shortDateTime));
            }
            else if (diff.TotalMinutes < ctw2)
            {
                DetailVM.MajorStepUnit = TimeInterval.Second;

                DetailVM.LabelFormat = "mm.ss";
                DetailVM.MajorStep = SetMajorStep((int)Math.Ceiling(total_diff.TotalSeconds), 45);

                shortDateTime = "dd/MMM/yyyy HH:mm";
                DetailVM.Title = string.Format("Time ({0}  -  {1})", first.ToString(shortDateTime), last.ToString(shortDateTime));
            }
            else if (diff.TotalHours < ctw3)
            {
                DetailVM.MajorStepUnit = TimeInterval.Minute;

                DetailVM.LabelFormat = "HH:mm";
                DetailVM.MajorStep = SetMajorStep((int)Math.Ceiling(total_diff.TotalMinutes), 45);

                shortDateTime = "dd/MMM/yyyy HH:mm";
                DetailVM.Title = string.Format("Time ({0}  -  {1})", first.ToString(shortDateTime), last.ToString(shortDateTime));
            }
            else if (diff.TotalDays < ctw4)
            {
                DetailVM.MajorStepUnit = TimeInterval.Hour;

                DetailVM.LabelFormat = "dd HH:mm";
                DetailVM.MajorStep = SetMajorStep((int)Math.Ceiling(total_diff.TotalHours), 72);

                shortDateTime = "dd/MMM/yyyy";
                DetailVM.Title = string.Format("Time ({0}  -  {1})", first.ToString(shortDateTime), last.ToString(shortDateTime));
            }
            else if (monthCount < ctw5) //months
            {
                DetailVM.MajorStepUnit = TimeInterval.Day;

                DetailVM.LabelFormat = "dd MMM";
                DetailVM.MajorStep = SetMajorStep((int)Math.Ceiling(total_diff.TotalDays), 54);

                shortDateTime = "dd/MMM/yyyy";
                DetailVM.Title = string.Format("Time ({0}  -  {1})", first.ToString(shortDateTime), last.ToString(shortDateTime));
            }
            else //Years
            {
                DetailVM.MajorStepUnit = TimeInterval.Month;

                DetailVM.LabelFormat = "MMM yyyy";
                DetailVM.MajorStep = SetMajorStep((int)Math.Ceiling((Double)monthCount), 72);

                shortDateTime = "MMM/yyyy";
                DetailVM.Title = string.Format("Time ({0}  -  {1})", first.ToString(shortDateTime), last.ToString(shortDateTime));
            }

            if (DetailVM.ShowGraphCrosshair)
            {
                // The crosshair's vertical label is updated synchronously on the UI thread so it
                // uses the new label format. For "HH:mm" this gives "{0:HH:mm}". The edited
                // definition is then assigned back to the behaviour.
                Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        var crosshair = Chart.Behaviors.FirstOrDefault(b => b is ChartCrosshairBehavior) as ChartCrosshairBehavior;
                        if (crosshair == null)
                            return;

                        var vlDef = crosshair.VerticalLineLabelDefinition;
                        vlDef.Format = $"{{0:{DetailVM.LabelFormat}}}";
                        crosshair.VerticalLineLabelDefinition = vlDef;
                    }));
            }
        }

        /// <summary>
        /// Returns how many units one major step covers so labels fit the chart. Labels that fit =
        /// ActualWidth / labelPixelWidth. With 900 px and 45 px per label, 20 fit, so 300 minutes
        /// gives a step of 15 and 10 minutes gives 1. The result is never below 1 when more labels
        /// fit than there are units.
        /// </summary>
        private double SetMajorStep(int zoomUnitCount, int labelPixelWidth)
        {
            double actualHorizontalAxisLength = Chart.ActualWidth / labelPixelWidth;

            double majorStep = 0.0;

            if (actualHorizontalAxisLength > zoomUnitCount)
            {
                majorStep = 1;
            }
            else
            {
                majorStep = zoomUnitCount / actualHorizontalAxisLength;
            }

            return majorStep;
        }

        /// <summary>
        /// Shows the truncated-results dialog on the UI thread unless the user has suppressed it. A
        /// new dialog is created only when none exists, or when the existing one is inactive and
        /// not yet acknowledged, so repeated truncations do not stack dialogs.
        /// </summary>
        private void HandleResultsTruncated(int count, ChartModel chartModel)
        {
            if (!DetailVM.IsResultsTruncateDialogSurpressed)
            {
                Execute.BeginOnUIThread(() =>
               {
                   if (_graphResultsTruncateVM == null || (!_graphResultsTruncateVM.IsActive && !_isDialogAcknowledged))
                   {
                       _graphResultsTruncateVM = new GraphResultsTruncatedViewModel(count);
                       _isDialogAcknowledged = false;

                       // When the dialog closes, this handler marks it acknowledged and copies the
                       // user's "suppress" choice into DetailVM. It then clears the reference so a
                       // later truncation can show it again unless suppressed.
                       _graphResultsTruncateVM.Deactivated += (s, e) =>
                       {
                           _isDialogAcknowledged = true;
                           DetailVM.IsResultsTruncateDialogSurpressed = _graphResultsTruncateVM.SurpressDialog;
                           _graphResultsTruncateVM = null;
                       };

                       WindowManager.ShowDialog(_graphResultsTruncateVM);
                   }
               });
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The observable attaches to DetailVM.PropertyChanged only while subscribed, and
            // disposing the subscription detaches the handler.
            _trendlineObserver = Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
             h => DetailVM.PropertyChanged += h,
             h => DetailVM.PropertyChanged -= h);

            // Property names are taken from expressions, so the filter follows renames of
            // FromGraph/ToGraph. Throttle waits for 3 s with no further change and passes on only
            // the last event, so dragging the range causes one refetch. The callback runs on Rx's
            // default scheduler, not the UI thread.
            _trendLineSubscriber = _trendlineObserver.Where(e => e.EventArgs.PropertyName == ((System.Linq.Expressions.Expression<Func<DateTime>>)(() => DetailVM.FromGraph)).GetMemberInfo().Name
                            || e.EventArgs.PropertyName == ((System.Linq.Expressions.Expression<Func<DateTime>>)(() => DetailVM.ToGraph)).GetMemberInfo().Name)
                            .Throttle(TimeSpan.FromSeconds(3)) //to prevent many update request to the server
                            .Subscribe(e =>
                            {
                                switch (DetailVM.GraphMode)
                                {
                                    case GraphMode.Events:

                                        break;
                                    case GraphMode.Trends:
                                        // Data is refetched only when this panel belongs to the
                                        // currently active meter point (Trends) or meter
                                        // (Telemetry). Events mode never refetches here.
                                        if (DetailVM.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint?.Id == ChartModel.CurrentMeterPoint.Id)
                                        {
                                            foreach (var chartModel in ChartModel.Children)
                                            {
                                                FetchGraphData(chartModel, () => { });
                                            }
                                        }

                                        break;
                                    case GraphMode.Telemetry:
                                        if (DetailVM.MetersVM.MeterPointRegistry.ActiveMeter?.Id == ChartModel.CurrentMeter.Id)
                                        {
                                            foreach (var chartModel in ChartModel.Children)
                                            {
                                                FetchGraphData(chartModel, () => { });
                                            }
                                        }
                                        break;
                                }
                            });
        }

        /// <summary>
        /// The content view depends on mode and chart type. Line charts use the events view or the
        /// trends view, and spectrum and phasor charts share views across modes. The DataContext is
        /// set to this view model so the inner view binds here.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            switch (DetailVM.GraphMode)
            {
                case GraphMode.Events:
                    {
                        switch (ChartModel.ChartType)
                        {
                            case ChartType.Line:
                                GraphViewContent = new GraphEventsView();
                                break;
                            case ChartType.Spectrum:
                                GraphViewContent = new GraphHarmonicSpectrumView();
                                break;
                            case ChartType.Phasor:
                                GraphViewContent = new GraphPhasorView();
                                break;
                        }

                        GraphViewContent.DataContext = this;
                        (view as GraphView).GraphContent.Content = GraphViewContent;
                    }

                    break;
                case GraphMode.Trends:
                case GraphMode.Telemetry:
                    switch (ChartModel.ChartType)
                    {
                        case ChartType.Line:
                            GraphViewContent = new GraphTrendsView();
                            break;
                        case ChartType.Spectrum:
                            GraphViewContent = new GraphHarmonicSpectrumView();
                            // Trends and Telemetry spectrum views hide the harmonic buttons.
                            // Events spectrum views leave them as they are.
                            ShowHarmonicButtons = false;
                            break;
                        case ChartType.Phasor:
                            GraphViewContent = new GraphPhasorView();
                            break;
                    }

                    GraphViewContent.DataContext = this;
                    (view as GraphView).GraphContent.Content = GraphViewContent;
                    break;
            }

            // Charts are found by name inside the chosen content. A view without a chart of that
            // name leaves the field null.
            _chart = ((view as GraphView).GraphContent.Content as UserControl).FindName(_chartName) as RadCartesianChart;

            // When this panel does not hold the pan/zoom lock, it copies the horizontal zoom width
            // and pan X from the panel that does. It keeps its own height and Y. SingleOrDefault
            // throws if more than one panel holds the lock.
            if (!HasPanZoomLocked)
            {
                var firstGraphViewModel = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel))
                    .Cast<GraphViewModel>()
                    .Where(c => c.HasPanZoomLocked)
                    .SingleOrDefault();

                if (firstGraphViewModel != null)
                {
                    RadZoom = new Size(firstGraphViewModel.RadZoom.Width, RadZoom.Height);
                    RadPanOffset = new Point(firstGraphViewModel.RadPanOffset.X, RadPanOffset.Y);
                }
            }

            _chart2 = ((view as GraphView).GraphContent.Content as UserControl).FindName(_chart2Name) as RadCartesianChart;

            if (!HasPanZoomLocked2)
            {
                var firstGraphViewModel = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel))
                   .Cast<GraphViewModel>()
                   .Where(c => c.HasPanZoomLocked2)
                   .SingleOrDefault();

                if (firstGraphViewModel != null)
                {
                    RadZoom2 = new Size(firstGraphViewModel.RadZoom2.Width, RadZoom2.Height);
                    RadPanOffset2 = new Point(firstGraphViewModel.RadPanOffset2.X, RadPanOffset2.Y);
                }
            }

            // Chart2 gets a crosshair only when a classified event exists and its start and stop
            // windows do not overlap.
            if (DetailVM.ShowGraphCrosshair)
            {
                DetailVM.AddChartCrosshair(this);
                if (DetailVM.ClassifiedEventViewModel != null && !DetailVM.ClassifiedEventViewModel.Value.StartStopWindowOverlap.Value)
                {
                    DetailVM.AddChart2Crosshair(this);
                }
            }
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
        }

        /// <summary>
        /// Ends the FromGraph/ToGraph subscription created in OnInitialize, which also detaches it
        /// from DetailVM.
        /// </summary>
        public void Dispose()
        {
            _trendLineSubscriber.Dispose();
        }

        /// <summary>
        /// True when the series has an axis whose title differs from the chart's axis title. The
        /// first series' axis is used if the chart has none. If neither exists, the comparison is
        /// against null.
        /// </summary>
        private bool HasOtherVerticalAxis(CartesianSeries s)
        {
            return s.VerticalAxis != null && s.VerticalAxis.Title != (Chart.VerticalAxis ?? Chart.Series.FirstOrDefault()?.VerticalAxis)?.Title;
        }

        /// <summary>
        /// Same test as HasOtherVerticalAxis, but it requires that the chart or its first series
        /// has a vertical axis. Otherwise reading Title throws.
        /// </summary>
        private bool HasOtherVerticalAxisTitle(CartesianSeries s)
        {
            return s.VerticalAxis != null &&
            s.VerticalAxis.Title != (Chart.VerticalAxis ?? Chart.Series.FirstOrDefault()?.VerticalAxis).Title;
        }
        #endregion private methods
    }
}
