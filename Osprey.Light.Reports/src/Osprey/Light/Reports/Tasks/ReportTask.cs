/*
 * Builds and renders assessment reports with Telerik Reporting, exported through MEF as a
 * non-shared IReportTask so each import gets a new instance. It exposes static expression
 * functions to report layouts, builds graph sub-reports, category groups and line or bar series,
 * and turns ten-minute readings and classified events into typed data rows. The rows carry a Type
 * of "D" or "E", which the group filters use to keep reading lines apart from event bars, and a
 * Series number that gives each reading series its own group. The static _data and the instance
 * _criteria must be set before these helpers run, because the axis, row and expression code reads
 * them directly. Rendering fills a ReportResult with PDF or DOCX bytes, logs errors and records
 * elapsed times in Timings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.IO;
using NLog;
using Osprey.Common;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Interfaces.DataAccess;
using Telerik.Reporting;
using Telerik.Reporting.Expressions;
using ReportProcessor = Telerik.Reporting.Processing.ReportProcessor;
using RenderingResult = Telerik.Reporting.Processing.RenderingResult;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Management;
using Osprey.Common.Interfaces;
using Osprey.Light.Reports.Layouts.Generic;
using Osprey.Light.Reports.Resources;
using Osprey.Light.Reports.Interfaces;

namespace Osprey.Light.Reports.Tasks
{
    [Export(typeof(IReportTask))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ReportTask : IReportTask
    {
        #region Member Declarations

        // Header sub-report.
        InstanceReportSource _headerReportSource;

        /// <summary>
        /// Static, so every ReportTask instance shares one value. The static [Function] methods
        /// below can only reach report data through it, so it must hold the current report's data
        /// before the layouts evaluate their expressions.
        /// </summary>
        private static AssessmentReportData _data;
        /// <summary>
        /// Supplies the date range that the X axes are built from, and the meter point name and
        /// classification standard that go into the output file names.
        /// </summary>
        private ReportCriteria _criteria;

        /// <summary>
        /// NonShared creation policy gives each task its own data access instance rather than the
        /// container's shared one.
        /// </summary>
        [Import(typeof(IReportingDal), RequiredCreationPolicy = CreationPolicy.NonShared)]
        IReportingDal _reportingDal;

        /// <summary>
        /// Read by RenderDOCX for the environment setting that chooses between metafile and image
        /// graphs.
        /// </summary>
        [Import(typeof(IOspreyConfigDal))]
        public IOspreyConfigDal _ospreyConfigDal { get; set; }

        private List<ReportClassifiedEvent> _dipEvents;

        #endregion

        #region ReportExpressions

        /// <summary>
        /// Registered as a user function so report layout expressions can call it. Returns true
        /// when any metering config has current, and false when the list is empty.
        /// </summary>
        [Function]
        public static bool IsCurrentSubReportVisible()
        {
            return _data.MeteringConfigs.Any(c=>c.HasCurrent);
        }

        /// <summary>
        /// True when the site has meter type ids and the largest of them exceeds id. For ids {1,
        /// 3}, id 2 gives true and id 3 gives false. The Count check comes first because Max throws
        /// on an empty list.
        /// </summary>
        [Function]
        public static bool IsVisibleForMeterTypeId(int id)
        {
            return _data.SiteInfo.MeterTypeIds.Count > 0 && _data.SiteInfo.MeterTypeIds.Max() > id;
        }
       
        #endregion

        #region Graph Creation Methods

        /// <summary>
        /// Builds a ten-minute graph sub-report with its title and Y axis title. Min and max are
        /// applied only when supplied, and doing so assumes the Y axis uses a NumericalScale,
        /// otherwise the cast throws. The X axis range and step come from _criteria, with the
        /// seven-day assessment count as the data count.
        /// </summary>
        private TenMinReadingsSubReport CreateTenMinReadingsSubReport(string graphTitle, string YAxisTitle, double? yAxisMin = null, double? yAxisMax = null)
        {
            TenMinReadingsSubReport report = new TenMinReadingsSubReport();
            report.TenMinuteGraph.Titles[0].Text = graphTitle;
            report.YAxis.Title = YAxisTitle;
            if (yAxisMin != null)
            {
                ((NumericalScale)report.YAxis.Scale).Minimum = yAxisMin.Value;               
            }
            if (yAxisMax != null)
            {
                ((NumericalScale)report.YAxis.Scale).Maximum = yAxisMax.Value;
            }
            SetXAxisStep(report.XAxis, _data.SevenDayAssessments.Count);

            return report;
        }

        /// <summary>
        /// Builds the profile sub-report and sets only its titles. Its series are added separately
        /// by AddProfileGraphSeries.
        /// </summary>
        private ProfileSubReport CreateProfileSubReport(string graphTitle, string YAxisTitle)
        {
            ProfileSubReport report = new ProfileSubReport();
            report.ProfileGraph.Titles[0].Text = graphTitle;
            report.YAxis.Title = YAxisTitle;
            return report;
        }

        /// <summary>
        /// Returns the midpoint of the two dates. For 00:00 and 12:00 on the same day the half span
        /// is 21600 seconds, which gives 06:00.
        /// </summary>
        private DateTime GetAverageDate(DateTime minDate, DateTime maxDate)
        {
            TimeSpan ts = maxDate - minDate;
            double totalSeconds = ts.TotalSeconds/2;
            return minDate.AddSeconds(totalSeconds);
        }

        /// <summary>
        /// The maximum is DateTo plus one day, so readings from the whole of the last selected day
        /// fall inside the axis. Axes without a DateTimeScale are left alone.
        /// </summary>
        private void SetXAxisRange(GraphAxis graphAxis)
        {
            if (graphAxis.Scale is DateTimeScale)
            {
                // graph can sometimes be mis-aligned by 1+ hours if it is in a different time zone
                ((DateTimeScale)graphAxis.Scale).Minimum = _criteria.DateFrom.ToLocalTime();
                ((DateTimeScale)graphAxis.Scale).Maximum = _criteria.DateTo.AddDays(1).ToLocalTime();
            }
        }

        /// <summary>
        /// The range is set before the step, and the step calculation also sets the label format
        /// and units. Non-date axes get neither.
        /// </summary>
        private void SetXAxisStep(GraphAxis graphAxis, int dataCount)
        {
            SetXAxisRange(graphAxis);

            if (graphAxis.Scale is DateTimeScale)
            {
                ((DateTimeScale)graphAxis.Scale).LabelStep = CalculateXAxisStep(graphAxis, dataCount);
                ((DateTimeScale)graphAxis.Scale).MajorStep = CalculateXAxisStep(graphAxis, dataCount);
            }
        }

        /// <summary>
        /// Chooses the date axis unit, label format and step from the selected span. The span is
        /// measured from DateFrom to DateTo plus one day in local time. Only the hour branch uses
        /// axisCount; the other branches depend only on the dates. Non-date axes get a step of 1.
        /// </summary>
        private int CalculateXAxisStep(GraphAxis graphAxis, int axisCount)
        {
            int step = 1;

            if (graphAxis.Scale is DateTimeScale)
            {
                // Adding a day counts the end date inclusively, so a DateFrom equal to DateTo
                // gives a one-day span and selects the hourly view.
                DateTime dateTo = _criteria.DateTo.ToLocalTime().AddDays(1); // if same, add a day
                TimeSpan dateRange = dateTo - _criteria.DateFrom.ToLocalTime();
                // Counts calendar month boundaries, not elapsed months. From 1 Jan to 31 Jan the
                // end becomes 1 Feb, which gives 1 month and a 31-day span, so the day branch is
                // used with step 4.
                int monthsInRange = (dateTo.Year - _criteria.DateFrom.ToLocalTime().Year) * 12 + dateTo.Month - _criteria.DateFrom.ToLocalTime().Month;

                //Daily view
                if (dateRange.TotalDays <= 1)
                {
                    // Hourly labels for a single day, labelling every hour below 13 points and
                    // every second hour from 13 up.
                    graphAxis.LabelFormat = @"{0:HH:mm}";
                    ((DateTimeScale)graphAxis.Scale).MajorUnit = DateTimeScaleUnits.Hours;
                    ((DateTimeScale)graphAxis.Scale).LabelUnit = DateTimeScaleUnits.Hours;
                    // With only 13 dates on a date axis (daily view 00:00 - 00:00 inclusive) we need to show every date
                    if (axisCount < 13)
                    {
                        step = 1;
                    }
                    else
                    {
                        step = 2;
                    }
                }
                //Monthly 4 week view or less
                else if (monthsInRange <= 1)
                {
                    // The day branch covers spans of up to two month boundaries apart. For 1 Jan
                    // to 20 Jan the span is 20 days, which falls in the 12–24 band, so every
                    // second day is labelled.
                    graphAxis.LabelFormat = @"{0:dd MMM}";
                    ((DateTimeScale)graphAxis.Scale).MajorUnit = DateTimeScaleUnits.Days;
                    ((DateTimeScale)graphAxis.Scale).LabelUnit = DateTimeScaleUnits.Days;
                    if (dateRange.TotalDays < 12)
                    {
                        step = 1;
                    }
                    else if(dateRange.TotalDays <= 24)
                    {
                        step = 2;
                    }
                    else if(dateRange.TotalDays <= 36)
                    {
                        step = 4;
                    }
                    else if(dateRange.TotalDays <= 48)
                    {
                        step = 5;
                    }
                    else
                    {
                        step = 6;
                    }
                }
                //Yearly 1 year or less
                else if(monthsInRange <= 12)
                {
                    // Monthly labels. From 15 Mar to 30 Nov the end becomes 1 Dec, which gives 9
                    // months, so the step is 2.
                    graphAxis.LabelFormat = @"{0:MMM yy}";
                    ((DateTimeScale)graphAxis.Scale).MajorUnit = DateTimeScaleUnits.Months;
                    ((DateTimeScale)graphAxis.Scale).LabelUnit = DateTimeScaleUnits.Months;
                    if (monthsInRange < 9)
                    {
                        step = 1;
                    }
                    else
                    {
                        step = 2;
                    }

                }
                //Yearly plus
                else
                {
                    // Spans of more than 12 month boundaries are labelled by year, one label per
                    // year.
                    graphAxis.LabelFormat = @"{0:yyyy}";
                    ((DateTimeScale)graphAxis.Scale).MajorUnit = DateTimeScaleUnits.Years;
                    ((DateTimeScale)graphAxis.Scale).LabelUnit = DateTimeScaleUnits.Years;
                    step = 1;
                }
            }

            return step;
        }
        
        /// <summary>
        /// Builds a line series bound to =Fields.X and =Fields.Y, named from Y and the series
        /// number so names stay distinct across groups. Y "A" with series 2 gives the name
        /// "ASeries2". The legend entry stays hidden unless legendText is non-empty. Line type and
        /// style override the defaults only when supplied.
        /// </summary>
        private LineSeries CreateLineSeries(int series, GraphCoordinateSystem coordinateSystem, GraphGroup categoryGroup, GraphGroup seriesGroup, string X, string Y, Color lineColor, LineSeries.LineTypes? lineType = null, Telerik.Reporting.Drawing.LineStyle? lineStyle = null, string legendText = null, bool showOnlyDataPoint = false)
        {
            LineSeries lineSeries = new LineSeries();
            lineSeries.Name = string.Format("{0}Series{1}", Y, series);
            lineSeries.ArrangeMode = GraphSeriesArrangeMode.Clustered;
            lineSeries.LineStyle.LineColor = lineColor;
            lineSeries.CoordinateSystem = coordinateSystem;
            lineSeries.CategoryGroup = categoryGroup;
            lineSeries.SeriesGroup = seriesGroup;
            lineSeries.X = string.Format("=Fields.{0}", X);
            lineSeries.Y = string.Format("=Fields.{0}", Y);
            lineSeries.LegendItem.Style.Visible = false;

            if (lineType != null)
            {
                lineSeries.LineType = lineType.Value;
            }
            if (lineStyle != null)
            {
                lineSeries.LineStyle.LineStyle = lineStyle.Value;
            }
            if (!string.IsNullOrEmpty(legendText))
            {
                lineSeries.LegendItem.Value = legendText;
                lineSeries.LegendItem.Style.Visible = true;
                lineSeries.LegendItem.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8);
            }

            // Point-only mode hides the line and draws red circle markers at each data point.
            if (showOnlyDataPoint)
            {
                lineSeries.MarkerType = DataPointMarkerType.Circle;
                lineSeries.LineStyle.Visible = false;
                lineSeries.DataPointStyle.Visible = true;
                lineSeries.DataPointStyle.BackgroundColor = Color.Red;
                lineSeries.DataPointStyle.Color = Color.Red;
                lineSeries.DataPointStyle.LineColor = Color.Red;
                
            }

            return lineSeries;
        }

        /// <summary>
        /// Builds the event bar series. Y is assigned as given rather than as a field expression,
        /// so when AddTenMinGraphSeries passes a number as text, every event bar rises to that same
        /// height. X0 uses the same field as X.
        /// </summary>
        private static BarSeries CreateEventBarSeries(GraphCoordinateSystem coordinateSystem, GraphGroup categoryGroup, GraphGroup seriesGroup, string X, string Y)
        {
            BarSeries barSeries = new BarSeries();
            barSeries.Name = "EventSeries";
            barSeries.ArrangeMode = GraphSeriesArrangeMode.Stacked;
            barSeries.CategoryGroup = categoryGroup;
            barSeries.CoordinateSystem = coordinateSystem;
            barSeries.SeriesGroup = seriesGroup;
            barSeries.X = string.Format("=Fields.{0}", X);
            barSeries.X0 = string.Format("=Fields.{0}", X);
            barSeries.Y = Y;
            // An alpha of 32 gives the bar outline a faint, mostly transparent black edge.
            barSeries.DataPointStyle.LineColor = Color.FromArgb(32, 0, 0, 0);
            barSeries.LegendItem.Style.Visible = false;
            return barSeries;
        }

        /// <summary>
        /// Groups by Timestamp and keeps only rows whose Type is "E", the rows that AddEventRows
        /// creates.
        /// </summary>
        private GraphGroup CreateEventCategoryGroup()
        {
            GraphGroup eventCategoryGroup = CreateGraphGroup("Events", "Timestamp");
            eventCategoryGroup.Filters.Add("=Fields.Type", FilterOperator.Equal, "E");
            return eventCategoryGroup;
        }

        /// <summary>
        /// Keeps only data rows ("D") of one series. The series number is compared as text, and it
        /// also names the group, so series 3 gives "Group3".
        /// </summary>
        private GraphGroup CreateSeriesCategoryGroup(int series)
        {
            GraphGroup eventCategoryGroup = CreateGraphGroup(series.ToString(), "Timestamp");
            eventCategoryGroup.Filters.Add("=Fields.Type", FilterOperator.Equal, "D");
            eventCategoryGroup.Filters.Add("=Fields.Series", FilterOperator.Equal, series.ToString());
            return eventCategoryGroup;
        }

        /// <summary>
        /// The group name is "Group" followed by gapGroup. Grouping is added only when a column is
        /// given; otherwise the group has no grouping expression.
        /// </summary>
        private GraphGroup CreateGraphGroup(string gapGroup, string groupingColumn = null)
        {
            GraphGroup seriesCategoryGroup = new GraphGroup();
            seriesCategoryGroup.Name = string.Format("{0}{1}", "Group", gapGroup);
            if (!string.IsNullOrEmpty(groupingColumn))
            {
                seriesCategoryGroup.Groupings.Add(string.Format("=Fields.{0}", groupingColumn));                
            }
            return seriesCategoryGroup;
        }

        /// <summary>
        /// Adds the event bars, then one category group per distinct non-null Series value, with
        /// one line per entry in seriesColumns. The key is the Y field name, Item1 the colour and
        /// Item2 the legend text. Event rows have no Series, so they never create a reading group.
        /// </summary>
        private void AddTenMinGraphSeries<T>(Graph graph, List<T> data, Dictionary<string, Tuple<Color, string>> seriesColumns, double? eventBarYAxisMax = null, bool createEventSeries = true) where T : ISource
        {
            List<int> distinctSeries = data.Where(d => d.Series != null).Select(d => d.Series.Value).Distinct().ToList();
            // Despite its name, this flag turns true after the first series is processed. Legend
            // text is therefore attached only to the lines of the first series, so each column
            // appears in the legend once.
            bool first = false;
            if (createEventSeries)
            {
                //Create Event Group
                GraphGroup eventCategoryGroup = CreateEventCategoryGroup();
                graph.CategoryGroups.Add(eventCategoryGroup);
                // Without an explicit maximum, the bar height is the current maximum of the first
                // coordinate system's Y axis. This assumes that system is Cartesian with a
                // numerical Y scale.
                double seriesMax = eventBarYAxisMax.HasValue ? eventBarYAxisMax.Value : ((NumericalScale)((CartesianCoordinateSystem)graph.CoordinateSystems[0]).YAxis.Scale).Maximum;
                BarSeries eventBarSeries = CreateEventBarSeries(graph.CoordinateSystems.ElementAt(0), eventCategoryGroup, graph.SeriesGroups.ElementAt(0), "Timestamp", seriesMax.ToString());
                graph.Series.Add(eventBarSeries);
            }
            foreach (int ser in distinctSeries)
            {
                //Create category
                GraphGroup data1SeriesCategoryGroup = CreateSeriesCategoryGroup(ser);
                graph.CategoryGroups.Add(data1SeriesCategoryGroup);
                foreach (var col in seriesColumns)
                {
                    //Create Series
                    LineSeries lineSeries = CreateLineSeries(ser, graph.CoordinateSystems.ElementAt(0), data1SeriesCategoryGroup, graph.SeriesGroups.ElementAt(0), "Timestamp", col.Key, col.Value.Item1, null, null, first ? null : col.Value.Item2);
                    graph.Series.Add(lineSeries);

                }
                first = true;
            }
        }

        /// <summary>
        /// Adds one Timestamp-grouped category and one line per column to the profile graph, with
        /// legend text on every line because there is only one group.
        /// </summary>
        private void AddProfileGraphSeries(ProfileSubReport report, Dictionary<string, Tuple<Color, string>> seriesColumns)
        {
            //Create category
            GraphGroup seriesCategoryGroup = CreateGraphGroup("1", "Timestamp");
            report.ProfileGraph.CategoryGroups.Add(seriesCategoryGroup);
            foreach (var col in seriesColumns)
            {
                //Create Series
                LineSeries lineSeries = CreateLineSeries(1, report.CartesianCoordinateSystem, seriesCategoryGroup, report.ProfileGraph.SeriesGroups.ElementAt(0), "Timestamp", col.Key, col.Value.Item1, null, null, col.Value.Item2);
                report.ProfileGraph.Series.Add(lineSeries);
            }
        }

        /// <summary>
        /// The same as the profile version, but for any graph, grouping and plotting X against the
        /// given category column instead of Timestamp.
        /// </summary>
        private void AddSeriesToGraph(Graph graph, Dictionary<string, Tuple<Color, string>> seriesColumns, string categoryColumn)
        {
            //Create category
            GraphGroup seriesCategoryGroup = CreateGraphGroup("1", categoryColumn);
            graph.CategoryGroups.Add(seriesCategoryGroup);
            foreach (var col in seriesColumns)
            {
                //Create Series
                LineSeries lineSeries = CreateLineSeries(1, graph.CoordinateSystems.ElementAt(0), seriesCategoryGroup, graph.SeriesGroups.ElementAt(0), categoryColumn, col.Key, col.Value.Item1, null, null, col.Value.Item2);
                graph.Series.Add(lineSeries);
            }
        }

        #endregion

        #region Data Row Methods
        
        /// <summary>
        /// Creates a list of type ISource with the information from _tenMinuteRowsWithGaps
        /// </summary>
        /// <param name="columns">An action to add the correect columns to the list of T</param>
        /// <param name="includeEvents">Include events by default</param>
        /// <returns>a List of T</returns>
        private List<T> CreateDataRows<T>(Action<TenMinuteRow, T> columns, bool includeEvents = true) where T : ISource
        {
            // Rows are added series by series in dictionary order, and events are appended after
            // all data rows.
            List<T> data = new List<T>();
            foreach (var kvp in _tenMinuteRowsWithGaps)
            {
                //add data
                foreach (var row in kvp.Value)
                {
                    // T is built through its parameterless constructor, and the columns action
                    // then copies the reading values into it.
                    T tenMinuteData = Activator.CreateInstance<T>();
                    tenMinuteData.Type = "D";
                    // The dictionary key becomes the Series number, which
                    // CreateSeriesCategoryGroup later filters on.
                    tenMinuteData.Series = kvp.Key;
                    tenMinuteData.Timestamp = row.MEASUREMENT_DATE_LOCAL;
                    columns(row, tenMinuteData);
                    data.Add(tenMinuteData);
                }
            }

            if (includeEvents)
            {
                AddEventRows(data);
            }

            return data;
        }

        /// <summary>
        /// Averages or otherwise combines readings into a one-week profile. Rows are grouped by day
        /// of week, hour and minute, and the columns action receives each group. Type and Series
        /// are left unset on these rows.
        /// </summary>
        private List<T> CreateProfileDataRows<T>(Action<IEnumerable<TenMinuteRow>, T> columns) where T : ISource
        {
            List<T> data = new List<T>();
            //add data
            var rows = _data.TenMinuteRows.GroupBy(d => new
            {
                d.MEASUREMENT_DATE_LOCAL.DayOfWeek,
                d.MEASUREMENT_DATE_LOCAL.Hour,
                d.MEASUREMENT_DATE_LOCAL.Minute
            });
            foreach (var row in rows)
            {
                T tenMinuteData = Activator.CreateInstance<T>();
                // Maps each weekday onto a fixed week starting 1 Jan 2000, with Sunday (0) as day
                // 1. A Wednesday 14:30 group becomes 4 Jan 2000 14:30, so the profile axis always
                // spans the same seven days.
                tenMinuteData.Timestamp = new DateTime(2000, 1, (int)row.Key.DayOfWeek + 1, row.Key.Hour, row.Key.Minute, 0);
                columns(row, tenMinuteData);
                data.Add(tenMinuteData);
            }
            return data;
        }

        /// <summary>
        /// Adds "Event" rows to the supplied data list from _data.ClassifiedEvents
        /// </summary>
        /// <param name="data">the list of ISource to add events to</param>
        private void AddEventRows<T>(List<T> data) where T : ISource
        {
            // Adds one "E" row per classified event at its local start time, with no values or
            // Series. Only the event bar category group picks these rows up.
            foreach (var eventRow in _data.ClassifiedEvents)
            {
                T tenMinuteData = Activator.CreateInstance<T>();
                tenMinuteData.Type = "E";
                tenMinuteData.Timestamp = eventRow.StartDateLocal;
                data.Add(tenMinuteData);
            }
        }
        #endregion

        #region Rendering Methods

        /// <summary>
        /// Renders _reportSource with default device settings. On success the bytes go to
        /// result.PDF; on rendering errors each error is logged and HasError is set.
        /// </summary>
        private void RenderPDF(ReportResult result)
        {
            try
            {
                Stopwatch sw = Stopwatch.StartNew();
                RenderingResult pdfResult = _reportProcessor.RenderReport("PDF", _reportSource, new Hashtable());

                if (pdfResult.HasErrors)
                {
                    foreach (var error in pdfResult.Errors)
                    {
                        StringBuilder stackStrings = new StringBuilder();
                        stackStrings.AppendLine(error.Message + error.StackTrace);
                        _logger.ErrorException(String.Format("One or more errors occured while rendering PDF report:{0}{1}", Environment.NewLine, stackStrings.ToString()), error);
                    }
                    result.HasError = true;
                }
                else
                {
                    result.PDF = pdfResult.DocumentBytes;
                }
                sw.Stop();
                Timings.Add("Render report (PDF)", sw.Elapsed);

                // The file name is the document name, meter point name and classification standard
                // joined by hyphens. It is set even when rendering reported errors.
                result.PDF_FileName = string.Format("{0}-{1}-{2}", pdfResult.DocumentName, _criteria.MeterPoint.Name, _criteria.ClassificationStandardType.ToString());


                Stopwatch writePdfSw = Stopwatch.StartNew();
                // With a debugger attached, the rendered bytes are also written under the file
                // name, relative to the current working directory.
                if (Debugger.IsAttached)
                {
                    File.WriteAllBytes(result.PDF_FileName, pdfResult.DocumentBytes);
                }
                writePdfSw.Stop();
                Timings.Add("Write report to file (PDF)", writePdfSw.Elapsed);
            }
            catch(Exception ex)
            {
                _logger.ErrorException("An exception occurred while rendering PDF report.", ex);
            }
            finally
            {
                // Runs even after an exception, so any path that leaves PDF null or empty is
                // flagged as an error.
                if ((result.PDF == null) || (result.PDF != null && result.PDF.Length == 0))
                {
                    result.HasError = true;
                }
            }
        }

        /// <summary>
        /// Works like RenderPDF, but rendering errors do not set HasError here. The finally block
        /// flags the result instead when DOCX is still null or empty.
        /// </summary>
        private void RenderDOCX(ReportResult result)
        {
            try
            {
                Stopwatch sw = Stopwatch.StartNew();
                Hashtable deviceInfo = new Hashtable();
                // Word export: Word can show the % sign on the Profile axis twice, so graphs can be saved as images instead of metafiles.
                deviceInfo["UseMetafile"] = !_ospreyConfigDal.GetEnvironmentValue("Osprey.SaveDOCXReportGraphsAsImages", false);
                RenderingResult docxResult = _reportProcessor.RenderReport("DOCX", _reportSource, deviceInfo);
                if (docxResult.HasErrors)
                {
                    foreach (var error in docxResult.Errors)
                    {
                        StringBuilder stackStrings = new StringBuilder();
                        stackStrings.AppendLine(error.Message + error.StackTrace);
                        _logger.ErrorException(String.Format("One or more errors occured while rendering DOCX report:{0}{1}", Environment.NewLine, stackStrings.ToString()), error);
                    }
                }
                else
                {
                    result.DOCX = docxResult.DocumentBytes;
                }
                sw.Stop();
                Timings.Add("Render report (DOCX)", sw.Elapsed);

                result.DOCX_FileName = string.Format("{0}-{1}-{2}", docxResult.DocumentName, _criteria.MeterPoint.Name, _criteria.ClassificationStandardType.ToString());

                Stopwatch writeDocxSw = Stopwatch.StartNew();
                writeDocxSw.Stop();
                Timings.Add("Write report to file (DOCX)", writeDocxSw.Elapsed);
            }
            catch (Exception ex)
            {
                _logger.ErrorException("An exception occurred while rendering DOCX report.", ex);
            }
            finally
            {
                if ((result.DOCX == null) || (result.DOCX != null && result.DOCX.Length == 0))
                {
                    result.HasError = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// The footer text refers to the report's output rather than the assessment.
        /// This requires user and time of report (i.e. when it was output).
        /// </summary>
        /// <param name="createdByTextBox"></param>
        /// <param name="createdDateTextBox"></param>
        private void PopulateReportFooter(TextBox createdByTextBox, TextBox createdDateTextBox)
        {
            // Reads the interactive user from WMI. First throws if the query returns nothing, and
            // only NotImplementedException is caught, so other WMI failures propagate to the
            // caller.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT UserName FROM Win32_ComputerSystem");
            string createdByUser;
            try
            {
                createdByUser = (string)searcher.Get().Cast<ManagementBaseObject>().First()["UserName"];
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI: the account the server runs under stands in for the signed-in user.
                createdByUser = Environment.UserDomainName + "\\" + Environment.UserName;
            }

            createdByTextBox.Value = string.Format(ReportStrings.Footer_CreatedBy_Text, createdByUser);
            // The timestamp is local server time in sortable form, followed by the local time
            // zone's display name.
            createdDateTextBox.Value = string.Format(ReportStrings.Footer_CreatedDate_Text, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), TimeZoneInfo.Local.ToString());
        }

        /// <summary>
        /// Wraps an in-memory report so the processor and sub-report items can use it as a report
        /// source.
        /// </summary>
        private InstanceReportSource CreateInstanceReportSource(Report report)
        {
            InstanceReportSource source = new InstanceReportSource();
            source.ReportDocument = report;

            return source;
        }

    }
}
