/*
 * Serves event data for meter points and draws small PNG sparklines of sixth-cycle measurements
 * for one classified event. The list methods hand their arguments straight to the imported DAL.
 * CreateSixthCycleSparkLine first asks the DAL for a stored image. When it must draw one, it
 * collects the event's points with ListAllSixthCycleData, checks them for gaps with
 * DetermineIfAllPointsRetrieved, draws them with GenerateChart, and saves the PNG back through an
 * insert or an update. Every method uses MeterPointEventDal, so MEF composition must set it before
 * any call.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Osprey.Common.DataContracts;
using ScottPlot;
using Osprey.Common.Interfaces.DataAccess;
using System.IO;
using Osprey.Common.DataAccess;

#endregion Using Directives

namespace Osprey.Light.Services.Services
{
    /// <summary>
    /// This class is the wcf service object, event information for meter points.
    /// </summary>
    [Export(typeof(MeterPointEventService)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointEventService
    {
        #region ImportedServices

        /// <summary>
        /// Set by MEF through [Import]. It stays null on an instance made with new outside
        /// composition, and every public method then fails on first use.
        /// </summary>
        [Import]
        // ReSharper disable once MemberCanBePrivate.Global
        public IMeterPointEventDal MeterPointEventDal { get; set; }

        #endregion //ImportedServices

        #region Private Variables

        /// <summary>
        /// A monitor with this id is always treated as an overlapping window, both in
        /// ListAllSixthCycleData and in DetermineIfAllPointsRetrieved, whatever its overlap flag
        /// says.
        /// </summary>
        private const int TimerMonitorId = 57;
        /// <summary>
        /// Pixel size of every generated sparkline: 150 wide by 38 high.
        /// </summary>
        private const int SparkLineHeight = 38;
        private const int SparkLineWidth = 150;

        /// <summary>
        /// Series colours for channels 1 to 3 in the three-channel categories. Channel 1 is also
        /// used for the single Freq series, while Ptotal and Qtotal are drawn in black.
        /// </summary>
        private static readonly Color Channel1Color =  Color.Red;
        private static readonly Color Channel2Color =  Color.FromArgb(12, 134, 12);
        private static readonly Color Channel3Color = Color.FromArgb(255, 5, 68, 249);

        #endregion //Private Variables

        #region Class Variables

        /// <summary>
        /// Block duration for data points as they appear in the database
        /// </summary>
        public int BlockMillisecondDuration = 200;

        #endregion //Class Variables
      
        #region Constructor

        /// <summary>
        /// This is the constructor for the object which is immported from the services.dll.
        /// </summary>
        public MeterPointEventService()
        {      
        }

        #endregion //Constructor

        #region Public Methods

        /// <summary>
        /// List events
        /// </summary>
        /// <param name="standard"></param>
        /// <param name="meterPointId">meterPointId</param>
        /// <param name="periodStartUtc">The start datetime.</param>
        /// <param name="periodEndUtc">The end datetime.</param>
        /// <param name="searchFromLastEvent">determine if we want to do a backwards search from last event returned.</param>
        /// <returns>Returns a list of events.</returns>
        public List<ClassifiedEvent> ListEvents(ClassificationStandardType standard, int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, bool searchFromLastEvent)
        {
            // Passes the arguments to the DAL unchanged and returns its list as is.
            return MeterPointEventDal.ListEvents(standard, meterPointId, periodStartUtc, periodEndUtc, searchFromLastEvent);
        }

        /// <summary>
        /// List classification standards
        /// </summary>
        /// <returns></returns>
        public List<ClassificationStandard> ListClassificationStandards()
        {
            // Passes the call to the DAL and returns its list of standards unchanged.
            return MeterPointEventDal.ListClassificationStandards();
        }

        /// <summary>
        /// Create a sparkline as a byte array.
        /// </summary>
        /// <param name="classificationStandardType"></param>
        /// <param name="cevent"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public byte[] CreateSixthCycleSparkLine(ClassificationStandardType classificationStandardType, ClassifiedEvent cevent, SixthCycleSparkLineCategory category)
        {
            // Looks up a stored image for this standard, meter point, monitor, event start and
            // category. StartTimestampUtc.Value throws if the event has no start time. The tuple's
            // Item1 is the image bytes, Item2 a flag and Item3 a count, and the steps below use
            // them in that order.
            var result = MeterPointEventDal.GetSparklineImage(classificationStandardType, cevent.MeterPointId,
                                                              cevent.MonitorId, cevent.StartTimestampUtc.Value, (int)category);

            // A tuple with a null Item1 goes to the else branch just like a null tuple, so a new
            // row is inserted rather than updated.
            if (result != null && result.Item1 != null)
            {
                // When Item2 is true, the stored image is returned without reading any data
                // points.
                if (result.Item2)
                {
                    return result.Item1;
                }

                // The raw list keeps its null separator so the chart can break its lines. The
                // filtered copy is used for counting and for the gap check.
                var allSixthCycleData = ListAllSixthCycleData(cevent);
                var sixthCycleData = allSixthCycleData.Where(s => s != null).ToList();
                // The image is redrawn only when more real points exist now than Item3 records.
                // For example, with Item3 = 40, 40 current points return the stored bytes, while
                // 55 points redraw the image and update the row.
                if (sixthCycleData.Count <= result.Item3)
                {
                    return result.Item1;
                }

                // If there are now more points than stored but still none at all (possible only
                // when Item3 is negative), nothing is drawn and an empty array comes back instead
                // of the stored image.
                if(sixthCycleData.Count > 0)
                {
                    bool allPointsRetrieved = DetermineIfAllPointsRetrieved(sixthCycleData, cevent);

                    // The bitmap and the stream are disposed once the bytes are copied out;
                    // ToArray copies the stream contents, so the returned array outlives both.
                    using (var b = GenerateChart(allSixthCycleData.ToList(), category))
                    {
                        using (var s = new MemoryStream())
                        {
                            b.Save(s, ImageFormat.Png);
                            var blobImage = s.ToArray();

                            // Overwrites the stored row with the new PNG, the current non-null
                            // point count and the gap-check result. Later calls compare against
                            // these values.
                            MeterPointEventDal.UpdateSparklineImage(classificationStandardType, cevent.MeterPointId, cevent.MonitorId, cevent.StartTimestampUtc.Value, (int)category, blobImage, sixthCycleData.Count, allPointsRetrieved);
                            return blobImage;
                        }
                    }
                }
                // Reached only when no points exist; callers get an empty array rather than null.
                return new byte[0];
            }
            else
            {
                // No stored image exists, so the data is collected the same way as in the update
                // path.
                var allSixthCycleData = ListAllSixthCycleData(cevent);
                var sixthCycleData = allSixthCycleData.Where(s => s != null).ToList();
                if (sixthCycleData.Count > 0)
                {
                    // Same draw-and-save sequence as the update branch, but it creates the row
                    // with InsertSparklineImage.
                    var allPointsRetrieved = DetermineIfAllPointsRetrieved(sixthCycleData, cevent);
                    using (var b = GenerateChart(allSixthCycleData.ToList(), category))
                    {
                        using (var s = new MemoryStream())
                        {
                            b.Save(s, ImageFormat.Png);
                            var blobImage = s.ToArray();

                            MeterPointEventDal.InsertSparklineImage(classificationStandardType, cevent.MeterPointId, cevent.MonitorId, cevent.StartTimestampUtc.Value, (int)category, blobImage, sixthCycleData.Count, allPointsRetrieved);
                            return blobImage;
                        }
                    }
                }

                // With no data points no image row is written, so the next call queries the DAL
                // again.
                return new byte[0];
            }
        }

        /// <summary>
        /// List sixth cycle data for the period
        /// </summary>
        /// <param name="meterPointId"></param>
        /// <param name="periodStartUtc"></param>
        /// <param name="periodEndUtc"></param>
        /// <returns></returns>
        public List<SixthCycleDataPoint> ListSixthCycleData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc)
        {
            // Passes the arguments straight to the DAL.
            return MeterPointEventDal.ListSixthCycleData(meterPointId, periodStartUtc, periodEndUtc);
        }

        /// <summary>
        /// List waveform data for the period
        /// </summary>
        /// <param name="meterPointId"></param>
        /// <param name="periodStartUtc"></param>
        /// <param name="periodEndUtc"></param>
        /// <returns></returns>
        public List<Waveform> ListWaveforms(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc)
        {
            // Passes the arguments straight to the DAL.
            return MeterPointEventDal.ListWaveforms(meterPointId, periodStartUtc, periodEndUtc);
        }

        #endregion //Public Methods 

        #region Private Methods

        /// <summary>
        /// Builds the point list for one event. It holds either a single window, or two windows
        /// separated by one null entry. All four Pre/Post timestamps must have values, or the casts
        /// below throw InvalidOperationException.
        /// </summary>
        private IList<SixthCycleDataPoint> ListAllSixthCycleData(ClassifiedEvent cevent)
        {
            // For any monitor other than the timer, the cast also throws if StartStopWindowOverlap
            // is null.
            var overlap = cevent.MonitorId != TimerMonitorId ? (bool)cevent.StartStopWindowOverlap : true; //if the monitor is the timer, it does not have overlap.

            var startForPre = (DateTime)cevent.PreStartTimestampUtc;
            var startForPost = (DateTime)cevent.PostStartTimestampUtc;
            var stopForPre = (DateTime)cevent.PreStopTimestampUtc;
            var stopForPost = (DateTime)cevent.PostStopTimestampUtc;

            // When the windows overlap, one query covers PreStart up to PostStop, as long as
            // PostStop is later than PostStart. Otherwise it ends at PostStart. Example: PostStart
            // 10:00:02 and PostStop 10:00:05 with overlap gives PreStart to 10:00:05; without
            // overlap the first query stops at 10:00:02.
            var endDateToUse = overlap && startForPost < stopForPost ? stopForPost : startForPost;

            var returnList = new List<SixthCycleDataPoint>();
            returnList.AddRange(MeterPointEventDal.ListAllSixthCycleData(cevent.MeterPointId, startForPre, endDateToUse));

            //No overlap, we have actually two sparklines, that need to be created for one event.
            if (!overlap)
            {
                // This null marks the boundary between the start window and the stop window.
                // Callers in this class strip nulls before checking completeness.
                returnList.Add(null); //Place holder
                // Second query for the stop window, PreStop to PostStop, appended after the null
                // separator.
                returnList.AddRange(MeterPointEventDal.ListAllSixthCycleData(cevent.MeterPointId, stopForPre, stopForPost));
            }

            return returnList;
        }

        /// <summary>
        /// Draws the points as line segments, starting a new segment at every null. Timestamps in
        /// ticks form the x axis, so spacing follows real time, and a missing measurement value is
        /// drawn as 0.
        /// </summary>
        private Bitmap GenerateChart(List<SixthCycleDataPoint> dataPoints, SixthCycleSparkLineCategory category)
        {
            // Grid and frame are turned off so only the data lines fill the small image.
            var plot = new Plot(SparkLineWidth, SparkLineHeight);
            plot.Grid(false);
            plot.Frameless();
            
            var dataset = new List<SixthCycleDataPoint>();
            // Points are collected into a temporary dataset and written to the plot whenever a
            // null or the final index is reached. Example: [a, b, null, c, d] draws one segment
            // a-b at the null and another c-d at the last index.
            for (var i = 0; i < dataPoints.Count; i++)
            {
                //Some categories, the lines are all broken to avoid a straight line.  If the next data point
                //is null, it means we are crossing the boundary of the start and stop events.
                if ((dataPoints[i] == null && dataset.Count != 0) || i == dataPoints.Count - 1) //if it is the last point, we need to plot here.
                {
                    // The last point is added before drawing, unless it is the null separator
                    // itself. A leading null with an empty dataset is simply skipped.
                    if (i == dataPoints.Count - 1 && dataPoints[i] != null)
                    {
                        dataset.Add(dataPoints[i]);
                    }

                    switch (category)
                    {
                        // Each AddScatter call uses line width 1 and marker size 0, so only
                        // connecting lines appear; a one-point segment therefore draws nothing
                        // visible.
                        case SixthCycleSparkLineCategory.Vrms:
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.VRmsPct1.GetValueOrDefault()).ToArray(),
                                            Channel1Color, 1, 0);
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.VRmsPct2.GetValueOrDefault()).ToArray(),
                                            Channel2Color, 1, 0);
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.VRmsPct3.GetValueOrDefault()).ToArray(),
                                            Channel3Color, 1, 0);
                            break;
                        case SixthCycleSparkLineCategory.Irms:
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.IRms1.GetValueOrDefault()).ToArray(),
                                            Channel1Color, 1, 0);
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.IRms2.GetValueOrDefault()).ToArray(),
                                            Channel2Color, 1, 0);
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.IRms3.GetValueOrDefault()).ToArray(),
                                            Channel3Color, 1, 0);
                            break;
                        // Total active and reactive power are single series, so one call draws
                        // each.
                        case SixthCycleSparkLineCategory.Ptotal:
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.PTotal.GetValueOrDefault()).ToArray(),
                                            Color.Black, 1, 0);
                            break;
                        case SixthCycleSparkLineCategory.Qtotal:
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.QTotal.GetValueOrDefault()).ToArray(),
                                            Color.Black, 1, 0);
                            break;
                        case SixthCycleSparkLineCategory.Freq:
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.Freq.GetValueOrDefault()).ToArray(),
                                            Channel1Color, 1, 0);
                            break;
                        case SixthCycleSparkLineCategory.Angle:
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.VFundAngle1.GetValueOrDefault()).ToArray(),
                                            Channel1Color, 1,0 );
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.VFundAngle2.GetValueOrDefault()).ToArray(),
                                            Channel2Color, 1, 0);
                            plot.AddScatter(dataset.Select(x => (double)x.MeasurementTimestampUtc.Ticks).ToArray(),
                                            dataset.Select(x => x.VFundAngle3.GetValueOrDefault()).ToArray(),
                                            Channel3Color, 1, 0);
                            break;
                    }
                    // Clearing here is what keeps the start window and the stop window as
                    // separate, unconnected series.
                    dataset.Clear();
                }
                else if (dataPoints[i] != null)
                {
                    dataset.Add(dataPoints[i]);
                }
            }
            // The caller owns the returned bitmap and must dispose it.
            return plot.GetBitmap();
        }

        /// <summary>
        /// Returns true when the points cover each window without a gap of 10 ms or more. That
        /// means the first point lies within 10 ms after the window's start, each following point
        /// within 10 ms of the one before, and the last point within 10 ms before the window's end.
        /// An empty list, or a window with no points, stays true because its loop never runs.
        /// </summary>
        private bool DetermineIfAllPointsRetrieved(List<SixthCycleDataPoint> dataPoints, ClassifiedEvent cevent)
        {
            bool allPointsRetrieved = true;
            // Holds the last element of the list. The loop compares by reference to spot the final
            // point, so that point is checked against the window end instead of the gap to the
            // point before.
            SixthCycleDataPoint lastPoint = dataPoints.LastOrDefault(); //default for null.
            SixthCycleDataPoint current = null;

            try
            {
                // Monitor 57 is treated as overlapping, as in ListAllSixthCycleData. For any other
                // monitor a null flag throws here.
                if (cevent.MonitorId == TimerMonitorId || cevent.StartStopWindowOverlap!.Value)
                {
                    // One pass over the whole list in the order given, which assumes the DAL
                    // returns points sorted by time. Example: PreStart 12:00:00.000 with points at
                    // .004 and .015 passes the first check (4 ms) but fails the second (11 ms
                    // gap).
                    foreach (var p in dataPoints)
                    {
                        if (current == null)
                        {
                            // The first point is measured only from PreStart. If it is also the
                            // last point, its distance to PostStop is never checked.
                            var delta = p.MeasurementTimestampUtc - cevent.PreStartTimestampUtc!.Value;
                            if (delta.TotalMilliseconds < 10)
                            {
                                current = p;
                            }
                            else
                            {
                                allPointsRetrieved = false;
                                break;
                            }
                        }
                        else if (p == lastPoint) //this is the last point, determine if it is close to post stop.
                        {
                            var delta = cevent.PostStopTimestampUtc!.Value - p.MeasurementTimestampUtc;
                            if (delta.TotalMilliseconds < 10)
                            {
                                current = p;
                            }
                            else
                            {
                                allPointsRetrieved = false;
                                break;
                            }
                        }
                        else //determine if the next point is close to the current point.
                        {
                            var delta = p.MeasurementTimestampUtc - current.MeasurementTimestampUtc;
                            if (delta.TotalMilliseconds < 10)
                            {
                                current = p;
                            }
                            else
                            {
                                allPointsRetrieved = false;
                                break;
                            }  
                        }
                    }
                }
                else
                {
                    //Pre line
                    var preChartPoints = dataPoints.Where(p => p.MeasurementTimestampUtc >= cevent.PreStartTimestampUtc!.Value &&
                                                                p.MeasurementTimestampUtc <= cevent.PostStartTimestampUtc!.Value).OrderBy(p => p.MeasurementTimestampUtc).ToList();
                    // lastPoint is reset to this window's last point, so the end check compares
                    // against PostStart rather than PostStop.
                    lastPoint = preChartPoints.LastOrDefault();

                    foreach (var p in preChartPoints)
                    {
                        if (current == null)
                        {
                            var delta = p.MeasurementTimestampUtc - cevent.PreStartTimestampUtc!.Value;
                            if (delta.TotalMilliseconds < 10)
                            {
                                current = p;
                            }
                            else
                            {
                                allPointsRetrieved = false;
                                break;
                            }
                        }
                        else if (p == lastPoint) //this is the last point, determine if it is close to post start.
                        {
                            var delta = cevent.PostStartTimestampUtc!.Value - p.MeasurementTimestampUtc;
                            if (delta.TotalMilliseconds < 10)
                            {
                                current = p;
                            }
                            else
                            {
                                allPointsRetrieved = false;
                                break;
                            }
                        }
                        else //determine if the next point is close to the current point.
                        {
                            var delta = p.MeasurementTimestampUtc - current.MeasurementTimestampUtc;
                            if (delta.TotalMilliseconds < 10)
                            {
                                current = p;
                            }
                            else
                            {
                                allPointsRetrieved = false;
                                break;
                            }
                        }
                    }

                    //Post line
                    if (allPointsRetrieved)
                    {
                        // The stop window is checked only if the start window passed, and only
                        // after current is reset. Otherwise the first stop point would be compared
                        // with the last start point.
                        current = null;
                        // Points between PreStop and PostStop inclusive. When the two ranges share
                        // a timestamp, a point can fall into both windows.
                        var postChartPoints =
                            dataPoints.Where(p => p.MeasurementTimestampUtc >= cevent.PreStopTimestampUtc!.Value &&
                                                    p.MeasurementTimestampUtc <= cevent.PostStopTimestampUtc!.Value)
                                        .OrderBy(p => p.MeasurementTimestampUtc).ToList();
                        lastPoint = postChartPoints.LastOrDefault();

                        foreach (var p in postChartPoints)
                        {
                            if (current == null)
                            {
                                var delta = p.MeasurementTimestampUtc - cevent.PreStopTimestampUtc!.Value;
                                if (delta.TotalMilliseconds < 10)
                                {
                                    current = p;
                                }
                                else
                                {
                                    allPointsRetrieved = false;
                                    break;
                                }
                            }
                            else if (p == lastPoint) //this is the last point, determine if it is close to post stop.
                            {
                                var delta = cevent.PostStopTimestampUtc!.Value - p.MeasurementTimestampUtc;
                                if (delta.TotalMilliseconds < 10)
                                {
                                    current = p;
                                }
                                else
                                {
                                    allPointsRetrieved = false;
                                    break;
                                }
                            }
                            else //determine if the next point is close to the current point
                            {
                                var delta = p.MeasurementTimestampUtc - current.MeasurementTimestampUtc;
                                if (delta.TotalMilliseconds < 10)
                                {
                                    current = p;
                                }
                                else
                                {
                                    allPointsRetrieved = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows without change, so a null timestamp or flag reaches the caller as the
                // original exception.
                throw;
            }

            // This result is stored next to the image, where it becomes the tuple flag that makes
            // later calls return the stored bytes without checking again.
            return allPointsRetrieved;
        }
        #endregion //Private Methods
    }

    
}
