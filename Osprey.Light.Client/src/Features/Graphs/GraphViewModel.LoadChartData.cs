/*
 * Fetches and draws one chart's data. The graph mode of the detail view model picks the date range
 * and either a meter or a meter point id, and these go to a web service call that returns
 * gzip-compressed JSON bytes. On success a background task deserializes the bytes into GraphData
 * and hands it to a processing method for the chart type, then reports truncation and runs the
 * caller's completion action. Before the call the graph node is made unselectable and the detail
 * view is marked as loading; both are restored in the result's Completed handler and on the
 * failure path.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Caliburn.Micro;
using Osprey.Light.Client.Features.Shell;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;
using Osprey.Common.Framework;
using Osprey.Light.Client.Framework;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Legend;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Data;
using Console = System.Console;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphViewModel : Screen, IDisposable
    {
        /// <summary>
        /// Expects DetailVM and chartModel to be set. Trends mode reads
        /// chartModel.CurrentMeterPoint, Telemetry mode reads chartModel.CurrentMeter, and Events
        /// mode reads the classified event's timestamps, so each of these must be present for its
        /// mode. completeAction is invoked only after the data has been processed without an
        /// exception.
        /// </summary>
        public void LoadChartData(ChartModel chartModel, Action completeAction)
        {
            DateRange dateRange = null;
            // Each mode sets only one of meterPointId and meterId, so the other is sent to the
            // service as zero.
            int meterPointId = 0;
            int meterId = 0;
            // Events mode never assigns a name, so its diagnostic messages show an empty name.
            string name = string.Empty;

            if (DetailVM.GraphMode == GraphMode.Trends)
            {
                // The From/To pickers hold local times, which are converted to UTC before being
                // sent to the service.
                dateRange = new DateRange(DetailVM.FromGraph.ToUniversalTime(), DetailVM.ToGraph.ToUniversalTime());
                meterPointId = chartModel.CurrentMeterPoint.Id;
                name = chartModel.CurrentMeterPoint.Name;
            }
            else if (DetailVM.GraphMode == GraphMode.Telemetry)
            {
                dateRange = new DateRange(DetailVM.FromGraph.ToUniversalTime(), DetailVM.ToGraph.ToUniversalTime());
                meterId = chartModel.CurrentMeter.Id;
                name = chartModel.CurrentMeter.SerialNumber;
            }
            else if (DetailVM.GraphMode == GraphMode.Events)
            {
                // The range ends at the later of the post-stop and post-start timestamps. For
                // example, a post-start of 10:05 and a post-stop of 10:03 gives an end of 10:05.
                // Each nullable timestamp is read through .Value, so a missing one throws
                // InvalidOperationException.
                DateTime postStop = DetailVM.ClassifiedEventViewModel.Value.PostStopTimestampUtc.Value > DetailVM.ClassifiedEventViewModel.Value.PostStartTimestampUtc.Value
                    ? DetailVM.ClassifiedEventViewModel.Value.PostStopTimestampUtc.Value
                    : DetailVM.ClassifiedEventViewModel.Value.PostStartTimestampUtc.Value;

                // An event graph starts at the pre-start timestamp, not at the event's own start.
                dateRange = new DateRange(DetailVM.ClassifiedEventViewModel.Value.PreStartTimestampUtc.Value
                    , postStop);
                meterPointId = DetailVM.ClassifiedEventViewModel.Value.MeterPointId;
            }

            DetailVM.DiagnosticMessage = string.Format("Fetching data for {0} between {1} and {2} for {3}", name, dateRange.StartLocal, dateRange.EndLocal, chartModel.GraphNode.LongName);

            // Stopped first thing in the callback, so the reported time covers only the service
            // round trip and not deserialization or drawing.
            Stopwatch watch = Stopwatch.StartNew();

            // The variable period is sent pre-multiplied. For example, SelectedVariablePeriod 5
            // with VariableMultiplier 60 sends 300.
            WebServiceResult<byte[]> result = new WebServiceResult<byte[]>(s => s.GetGraphDataBytes(meterId, meterPointId, chartModel.GraphNode, dateRange, chartModel.CurrQueryParms.SelectedPeriod, chartModel.CurrQueryParms.SelectedVariablePeriod * chartModel.CurrQueryParms.VariableMultiplier, chartModel.CurrentHarmonicValue), args =>
            {
                watch.Stop();

                if (ErrorHelper.EnsureExecuteOK(args))
                {
                    // Deserializing and processing run on a thread-pool task. The only UI work
                    // here, the warning storyboard, is marshalled back with Execute.OnUIThread.
                    Task.Run(() =>
                    {
                        try
                        {
                            GraphData data = null;
                            data = GzipJsonStreamDeserialize<GraphData>(args.Result);

                            // The format placeholders are out of order on purpose: {3} is the
                            // elapsed time and {4} is the node's long name.
                            DetailVM.DiagnosticMessage = string.Format("Fetched data for {0} between {1} and {2} for {4}. Took {3} seconds", name, dateRange.StartLocal, dateRange.EndLocal, watch.ElapsedTime, chartModel.GraphNode.LongName);

                            if (DetailVM.GraphMode == GraphMode.Events)
                            {
                                // Ensure that some data was returned between the start date of the event and the end date of the graph
                                if (data.Content.Any() && data.Content.Max(d => d.TimestampUTC) < DetailVM.ClassifiedEventViewModel.Value.StartTimestampUtc)
                                {
                                    // Locking the shared GraphDetailViewModel.Object makes the
                                    // check and set of WasDataWarningShowed atomic, so concurrent
                                    // loads start the warning animation once.
                                    lock (GraphDetailViewModel.Object)
                                    {
                                        if (!DetailVM.WasDataWarningShowed)
                                        {
                                            DetailVM.WasDataWarningShowed = true;

                                            Execute.OnUIThread(() =>
                                            {
                                                // The cast with as leaves story null if the resource
                                                // is not a Storyboard, and the null check then skips
                                                // the animation.
                                                Storyboard story = ((GraphDetailView)DetailVM.GetView()).Resources["WarningAnimation"] as Storyboard;

                                                if (story != null)
                                                {
                                                    story.Begin();
                                                }
                                            });
                                        }
                                    }
                                }
                            }

                            // Wait up to ten seconds for the chart to become available.
                            for (int i = 0; i < 100; i++)
                            {
                                // Polls 100 times at 100 ms, about ten seconds. If Chart is still
                                // null after that, processing goes ahead anyway.
                                if (Chart == null)
                                {
                                    Task.Delay(100).Wait();
                                }
                                else
                                {
                                    break;
                                }
                            }

                            if (chartModel.ChartType == ChartType.Spectrum)
                            {
                                ProcessSpectrumGraphData(data, chartModel);
                            }
                            else if (chartModel.ChartType == ChartType.Phasor)
                            {
                                ProcessPhasorGraphData(data, chartModel);
                            }
                            else
                            {
                                // Every chart type other than Spectrum and Phasor is treated as a
                                // line graph.
                                ProcessLineGraphData(data, chartModel);
                            }

                            // These notifications make bound commands re-query their availability
                            // now that data is loaded.
                            DetailVM.NotifyOfPropertyChange(() => DetailVM.CanToggleGraphMarkers);
                            DetailVM.NotifyOfPropertyChange(() => DetailVM.CanToggleGraphCrosshair);
                            DetailVM.NotifyOfPropertyChange(() => DetailVM.CanToggleGraphLegend);
                            DetailVM.NotifyOfPropertyChange(() => DetailVM.CanUtiliseTools);

                            if (data.ResultsTruncated)
                            {
                                // Every load sets IsTruncated either way, so a flag left over from
                                // an earlier load does not persist.
                                chartModel.IsTruncated = true;

                                if (chartModel.ChartType == ChartType.Spectrum)
                                {
                                    HandleResultsTruncated(data.HarmonicSpectrumContent.Count, chartModel);
                                }
                                else if (chartModel.ChartType == ChartType.Phasor)
                                {
                                    // The count passed matches what each chart plots: spectrum
                                    // entries, phasor timestamps, or line content points.
                                    HandleResultsTruncated(data.PhasorContent.TimestampsUTC.Count, chartModel);
                                }
                                else
                                {
                                    HandleResultsTruncated(data.Content.Count, chartModel);
                                }
                            }
                            else
                            {
                                chartModel.IsTruncated = false;
                            }

                            completeAction();
                        }
                        catch (Exception ex)
                        {
                            // An exception anywhere in deserializing or processing is reported in
                            // a dialog, and completeAction is then skipped.
                            ErrorHelper.ShowErrorDialog(ex);
                        }
                    });
                }
                else
                {
                    // When the call fails, this makes the node selectable again and clears the
                    // worker and loading state, the same as the Completed handler does.
                    chartModel.GraphNode.IsSelectable = true;

                    GraphNode node = chartModel.GraphNode;

                    while (node.Parent != null)
                    {
                        node = node.Parent;
                    }

                    chartModel.WorkerThread = null;
                    DetailVM.IsLoading = false;
                }
            });

            // Set before the request starts, so the loading state and the locked node are in place
            // before any callback can clear them.
            DetailVM.IsLoading = true;
            chartModel.GraphNode.IsSelectable = false;

            GraphNode parent = chartModel.GraphNode;

            // Only ancestors are examined, not the node itself, and each one that is currently
            // selectable gets TempIsSelectable set.
            while (parent.Parent != null)
            {
                parent = parent.Parent;

                if (parent.IsSelectable)
                {
                    parent.TempIsSelectable = true;
                }
            }

            try
            {
                // Attached before BeginExecute is called, so the handler cannot miss the
                // completion.
                result.Completed += (s, e) =>
                {
                    chartModel.GraphNode.IsSelectable = true;

                    GraphNode node = chartModel.GraphNode;

                    while (node.Parent != null)
                    {
                        node = node.Parent;
                    }

                    chartModel.WorkerThread = null;
                    DetailVM.IsLoading = false;
                };

                // Starts the asynchronous request; its result is delivered through the callback
                // above.
                result.BeginExecute(null, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads what the server's GzipJsonStreamSerialize wrote: gzip-compressed JSON of a T (Newtonsoft defaults).
        /// </summary>
        private static T GzipJsonStreamDeserialize<T>(byte[] bytes)
        {
            // Decompression and JSON parsing are streamed over the byte array, with no
            // intermediate string. Disposing the outer readers closes the gzip and memory streams.
            using (var gzip = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(bytes), System.IO.Compression.CompressionMode.Decompress))
            using (var reader = new System.IO.StreamReader(gzip))
            using (var jsonReader = new Newtonsoft.Json.JsonTextReader(reader))
            {
                return new Newtonsoft.Json.JsonSerializer().Deserialize<T>(jsonReader);
            }
        }

        enum DeltaCrossStates
        {
            Start,
            End,
            Clear,
            Ready
        }
    }
}
