using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.ComponentModel.Composition;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Caliburn.Micro;
using Osprey.Common.Controls.Silverlight;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Telerik.Windows.Controls.Legend;
using Point = System.Windows.Point;
using Osprey.Common.Log.Silverlight;
using Fixed = Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphViewModel : Screen, IDisposable
    {
        #region Private Members

        /// <summary>
        /// The names used with FindName in OnViewAttached to find the two charts in the content
        /// view; a content view whose chart carries another name leaves Chart or Chart2 null.
        /// </summary>
        private const string _chartName = "Chart";
        private const string _chart2Name = "Chart2";
        /// <summary>
        /// Set in the constructor from detailVM.LegendVM; the constructor copies its selected
        /// periods and checkbox states into the first query parameters.
        /// </summary>
        private GraphLegendViewModel _legendVM;
        private UserControl _graphViewContent;
        /// <summary>
        /// Filled once from IoC in the constructor; its active meter point supplies the starting
        /// MeterPointId, or 0 when no meter point is active.
        /// </summary>
        private readonly MeterPointRegistry _meterPointRegistry;
        private ChartModel _chartModel;
        private bool _chart2Visible;
        private bool _isEventsVisible;
        private bool _isTrendsVisible;
        private GraphDetailViewModel _detailVM;
        /// <summary>
        /// Default upper zoom limit exposed through MaxZoom, 1000 in each direction.
        /// </summary>
        private Size _maxZoom = new Size(1000, 1000);
        /// <summary>
        /// Pan offset and zoom of Chart as seen through RadPanOffset and RadZoom. Sibling view
        /// models write these when the user pans or zooms another chart, and OnViewAttached seeds
        /// them from the locked sibling; the fields ending in 2 do the same for Chart2.
        /// </summary>
        private Point _radPanOffset;
        private Size _radZoom;
        private Point _radPanOffset2;
        private Size _radZoom2;
        private RadCartesianChart _chart;
        private RadCartesianChart _chart2;
        /// <summary>
        /// True while the pointer is over Chart, and kept true after leaving while the left button
        /// is held. PanOffsetChanged and ZoomChanged act only when it is set, and siblings read it
        /// through IsMouseOver to skip the chart that started a change.
        /// </summary>
        private bool _isMouseOver;
        /// <summary>
        /// True from a right press on Chart until the release or until the pointer leaves;
        /// MouseMove pans only while it is set.
        /// </summary>
        private bool _isRightClick;
        private bool _isMouseOver2;
        private bool _isRightClick2;
        /// <summary>
        /// Last pointer position MouseMove saw over Chart while it had data; each pan step is the
        /// difference between the new position and this one.
        /// </summary>
        private Point _previousPosition;
        private Point _previousPosition2;
        /// <summary>
        /// Marks the chart whose pan and zoom the others follow. A chart that the user pans or
        /// zooms sets it on itself and clears it on every sibling not under the mouse, and lookups
        /// with SingleOrDefault expect at most one holder.
        /// </summary>
        private bool _hasPanZoomLocked = false;
        private bool _hasPanZoomLocked2 = false;
        /// <summary>
        /// Set between a left press and release on Chart; while it is set, MouseLeave keeps
        /// _isMouseOver true, so a drag that leaves the plot still counts as this chart's change.
        /// </summary>
        private bool _isLeftButtonDown;
        private bool _isLeftButtonDown2;
        /// <summary>
        /// Chart2Visible switches this to one star when it becomes true and back to Auto when it
        /// becomes false.
        /// </summary>
        private GridLength _chart2Width = GridLength.Auto;
        private Thickness _borderThickness;
        private int _row;
        private int _column;
        /// <summary>
        /// Legend entries built by this view model: one per trend or event child, three per
        /// spectrum. RemoveSeries finds an entry again by its title.
        /// </summary>
        private LegendItemCollection _legendItems = new LegendItemCollection();
        private string _chartTitle;
        /// <summary>
        /// Every category label is shown until SetCategoricalAxisLabelInterval computes a wider
        /// interval.
        /// </summary>
        private int _harmonicSpectrumLabelInterval = 1;
        /// <summary>
        /// True selects the whole-number harmonic bars (X = 0, 1, …, 63); false selects the
        /// half-step interharmonic bars (X = 0.5, 1.5, …, 63.5).
        /// </summary>
        private bool _isHarmonics = true;
        /// <summary>
        /// Created in OnInitialize from DetailVM.PropertyChanged; the subscription made from it is
        /// the one Dispose ends.
        /// </summary>
        private IObservable<System.Reactive.EventPattern<System.ComponentModel.PropertyChangedEventArgs>> _trendlineObserver;
        private IDisposable _trendLineSubscriber;
        /// <summary>
        /// Timestamp of the spectrum currently shown; null means no spectrum data is bound, and the
        /// setter keeps ShowHarmonicButtons equal to HasValue.
        /// </summary>
        private DateTime? _playbackTimeStamp;
        private bool _showHarmonicButtons;
        /// <summary>
        /// Marked volatile because it is written by the dialog's Deactivated handler and read
        /// inside a closure queued with BeginOnUIThread.
        /// </summary>
        private volatile bool _isDialogAcknowledged;
        /// <summary>
        /// The truncation dialog currently open, or null once its Deactivated handler has run.
        /// </summary>
        private GraphResultsTruncatedViewModel _graphResultsTruncateVM;
        /// <summary>
        /// These keep the event start and end lines from being added twice when data is refetched;
        /// RemoveSeries resets them once no children remain.
        /// </summary>
        private bool _isStartAnnotiationAdded;
        private bool _isEndAnnotiationAdded;

        #endregion Private Members

        #region Contrustor

        /// <summary>
        /// Order matters here: DetailVM is set first because LegendVM is read from it, LegendVM
        /// comes before the query parameters that read its periods, and ChartModel goes through its
        /// setter, so the Children handler is attached before CurrQueryParms is filled.
        /// </summary>
        public GraphViewModel(ChartModel chartModel, GraphDetailViewModel detailVM, int row)
        {
            Row = row;
            DisplayName = chartModel.Name;
            DetailVM = detailVM;
            // BuildUp fills [Import] members such as WindowManager, which HandleResultsTruncated
            // uses to open its dialog.
            IoC.BuildUp(this);
            _meterPointRegistry = IoC.Get<MeterPointRegistry>();
            LegendVM = detailVM.LegendVM;
            ChartModel = chartModel;
            // The harmonic value is doubled, so half-step interharmonics become whole numbers. For
            // example, 2.5 is sent as 5.
            ChartModel.CurrQueryParms = new QueryParamsModel
                                            {
                                                MeterPointId = _meterPointRegistry.ActiveMeterPoint != null ? _meterPointRegistry.ActiveMeterPoint.Id : 0,
                                                FromGraph = DetailVM.FromGraph,
                                                ToGraph = DetailVM.ToGraph,
                                                SelectedPeriod = _legendVM.SelectedPeriod,
                                                SelectedVariablePeriod = _legendVM.SelectedVariablePeriod,
                                                Harmonic = Math.Round(chartModel.CurrentHarmonicValue * 2), //round down because on the server the harmonics need to be rounded up to work on the integer harmonic ranges (ie 0.5 harmonic will resolve to harmonic 1)
                                                TimePeriodChecked = _legendVM.TimePeriodChecked,
                                                BlockPeriodChecked = _legendVM.BlockPeriodChecked
                                            };
            // Graph modes other than Events, Trends and Telemetry leave ChartTitle null.
            SetChartDefaultTitle();
        }

        /// <summary>
        /// For Events the title reads point name, a colon, the event class and the start time in
        /// brackets, which requires ClassifiedEventViewModel to hold a value; Trends shows the
        /// meter point name and Telemetry the meter serial number.
        /// </summary>
        private void SetChartDefaultTitle()
        {
            switch (DetailVM.GraphMode)
            {
                case GraphMode.Events:
                    ChartTitle = string.Format("{0} : {1} ({2})", ChartModel.CurrentMeterPoint.Name,
                        DetailVM.ClassifiedEventViewModel.Value.EventClassName, DetailVM.ClassifiedEventViewModel.Value.StartTimestampLocal.ToString());
                    break;
                case GraphMode.Trends:
                    ChartTitle = ChartModel.CurrentMeterPoint.Name;
                    break;
                case GraphMode.Telemetry:
                    ChartTitle = ChartModel.CurrentMeter.SerialNumber;
                    break;
                default:
                    break;
            }
        }

        #endregion Contrustor

        #region Properties

        public Size MaxZoom
        {
            get { return _maxZoom; }
            set
            {
                _maxZoom = value;
                NotifyOfPropertyChange(() => MaxZoom);
            }
        }

        public Point RadPanOffset
        {
            get { return _radPanOffset; }
            set
            {
                _radPanOffset = value;
                NotifyOfPropertyChange(() => RadPanOffset);
            }
        }

        public Size RadZoom
        {
            get { return _radZoom; }
            set
            {
                _radZoom = value;
                NotifyOfPropertyChange(() => RadZoom);
            }
        }

        public Point RadPanOffset2
        {
            get { return _radPanOffset2; }
            set
            {
                _radPanOffset2 = value;
                NotifyOfPropertyChange(() => RadPanOffset2);
            }
        }

        public Size RadZoom2
        {
            get { return _radZoom2; }
            set
            {
                _radZoom2 = value;
                NotifyOfPropertyChange(() => RadZoom2);
            }
        }

        /// <summary>
        /// The setter raises no change notification. Siblings read the value in PanOffsetChanged
        /// and ZoomChanged to skip the chart that started a change, and the pan nudge in AddTrends
        /// and AddEvents writes it.
        /// </summary>
        public bool IsMouseOver
        {
            get { return _isMouseOver; }
            set
            {
                _isMouseOver = value;
            }
        }

        public bool IsMouseOver2
        {
            get { return _isMouseOver2; }
            set
            {
                _isMouseOver2 = value;
            }
        }

        /// <summary>
        /// AddTrends, AddEvents and OnViewAttached look for the single view model with this flag
        /// set and copy its horizontal pan or zoom.
        /// </summary>
        public bool HasPanZoomLocked
        {
            get { return _hasPanZoomLocked; }
            set
            {
                _hasPanZoomLocked = value;
                NotifyOfPropertyChange(() => HasPanZoomLocked);
            }
        }

        public bool HasPanZoomLocked2
        {
            get { return _hasPanZoomLocked2; }
            set
            {
                _hasPanZoomLocked2 = value;
                NotifyOfPropertyChange(() => HasPanZoomLocked2);
            }
        }

        public GraphLegendViewModel LegendVM
        {
            get { return _legendVM; }
            set
            {
                _legendVM = value;
                NotifyOfPropertyChange(() => LegendVM);
            }
        }

        public MeterPointRegistry MeterPointRegistry
        {
            get { return _meterPointRegistry; }
        }

        /// <summary>
        /// Holds the content view chosen in OnViewAttached; ProcessPhasorGraphData casts it to
        /// GraphPhasorView to swap in the phasor sub-view.
        /// </summary>
        public UserControl GraphViewContent
        {
            get
            {
                return _graphViewContent;
            }
            set
            {
                _graphViewContent = value;
                NotifyOfPropertyChange(() => GraphViewContent);
            }
        }

        /// <summary>
        /// Each assignment attaches a new handler to the model's Children. Only Add and Remove
        /// actions reach AddSeries or RemoveSeries; after every change, whatever its action,
        /// DetailVM rechecks its two Can properties.
        /// </summary>
        public ChartModel ChartModel
        {
            get { return _chartModel; }
            set
            {
                _chartModel = value;
                NotifyOfPropertyChange(() => ChartModel);
                if (_chartModel == null) return;
                _chartModel.Children.CollectionChanged += (s, e) =>
                {
                    switch (e.Action)
                    {
                        case NotifyCollectionChangedAction.Add:
                            AddSeries(e.NewItems);
                            break;
                        case NotifyCollectionChangedAction.Remove:
                            RemoveSeries(e.OldItems);
                            break;
                    }
                    DetailVM.NotifyOfPropertyChange(() => DetailVM.CanUpdateTrendlineControlWindow);
                    DetailVM.NotifyOfPropertyChange(() => DetailVM.CanUpdateUpdateGraphData);
                };
            }
        }

        /// <summary>
        /// Set to true by ProcessLineGraphData when an event's start and stop windows do not
        /// overlap, which is the case where the second chart carries the stop-window points.
        /// </summary>
        public bool Chart2Visible
        {
            get { return _chart2Visible; }
            set
            {
                _chart2Visible = value;
                if (_chart2Visible)
                {
                    Chart2Width = new GridLength(1, GridUnitType.Star);
                }
                else
                {
                    Chart2Width = GridLength.Auto;
                }
                NotifyOfPropertyChange(() => Chart2Visible);
            }
        }

        public GridLength Chart2Width
        {
            get { return _chart2Width; }
            set
            {
                _chart2Width = value;
                NotifyOfPropertyChange(() => Chart2Width);
            }
        }

        public bool IsEventsVisible
        {
            get { return _isEventsVisible; }
            set
            {
                _isEventsVisible = value;
                NotifyOfPropertyChange(() => IsEventsVisible);
            }
        }

        public bool IsTrendsVisible
        {
            get { return _isTrendsVisible; }
            set
            {
                _isTrendsVisible = value;
                NotifyOfPropertyChange(() => IsTrendsVisible);
            }
        }

        public GraphDetailViewModel DetailVM
        {
            get { return _detailVM; }
            set
            {
                _detailVM = value;
                NotifyOfPropertyChange(() => DetailVM);
            }
        }

        /// <summary>
        /// Assigned in OnViewAttached; null before the view is attached.
        /// </summary>
        public RadCartesianChart Chart
        {
            get { return _chart; }
        }

        public RadCartesianChart Chart2
        {
            get { return _chart2; }
        }

        public int Row
        {
            get { return _row; }
            set
            {
                _row = value;
                NotifyOfPropertyChange(() => Row);
            }
        }

        public int Column
        {
            get { return _column; }
            set
            {
                _column = value;
                NotifyOfPropertyChange(() => Column);
            }
        }

        public LegendItemCollection LegendItems
        {
            get { return _legendItems; }
            set
            {
                _legendItems = value;
                NotifyOfPropertyChange(() => LegendItems);
            }
        }

        public Thickness BorderThickness
        {
            get { return _borderThickness; }
            set
            {
                _borderThickness = value;
                NotifyOfPropertyChange(() => BorderThickness);
            }
        }

        public FontWeight FontWeight
        {
            get
            {
                if (!ChartModel.IsSelected)
                    return FontWeights.Normal;
                else
                    return FontWeights.Bold;
            }
        }

        public string ChartTitle
        {
            get { return _chartTitle; }
            set
            {
                _chartTitle = value;
                NotifyOfPropertyChange(() => ChartTitle);
            }
        }

        public int HarmonicSpectrumLabelInterval
        {
            get { return _harmonicSpectrumLabelInterval; }
            set
            {
                _harmonicSpectrumLabelInterval = value;
                NotifyOfPropertyChange(() => HarmonicSpectrumLabelInterval);
            }
        }

        /// <summary>
        /// Written by RebindHarmonicSeries, including from the thread that the IsHarmonics setter
        /// starts, as well as by the spectrum loading and clearing code; a value shows the harmonic
        /// buttons and null hides them.
        /// </summary>
        public DateTime? PlayBackTimestamp
        {
            get { return _playbackTimeStamp; }
            set
            {
                _playbackTimeStamp = value;
                if (_playbackTimeStamp.HasValue)
                {
                    ShowHarmonicButtons = true;
                }
                else
                {
                    ShowHarmonicButtons = false;
                }
                NotifyOfPropertyChange(() => PlayBackTimestamp);
            }
        }

        public bool ShowHarmonicButtons
        {
            get { return _showHarmonicButtons; }
            set
            {
                _showHarmonicButtons = value;
                NotifyOfPropertyChange(() => ShowHarmonicButtons);
            }
        }

        /// <summary>
        /// Injected by IoC.BuildUp in the constructor; the auto-property is null before that call.
        /// </summary>
        [Import]
        private TelerikWindowManager WindowManager { get; set; }

        /// <summary>
        /// The IsHarmonics notification is raised right after the thread starts, so bindings update
        /// before the bars are rebound. Passing true to RebindHarmonicsDataCombined rescales the
        /// series for the new mode and forces a rebind at a snapped timestamp even when it equals
        /// the one already shown.
        /// </summary>
        public bool IsHarmonics
        {
            get
            {
                return _isHarmonics;
            }
            set
            {
                _isHarmonics = value;

                // Playback is paused while the harmonic data is rebound on a worker thread. It
                // resumes on the UI thread only if it was running before.
                bool paused = false;
                if (DetailVM.CanPause)
                {
                    DetailVM.Pause();
                    paused = true;
                }

                new Thread(() =>
                           {
                               RebindHarmonicsDataCombined(true);
                               if (paused)
                               {
                                   Caliburn.Micro.Execute.OnUIThread(() =>
                                                                         {
                                                                             DetailVM.Play();
                                                                         });

                               }
                           }).Start();

                NotifyOfPropertyChange(() => IsHarmonics);
            }
        }

        public bool IsDeltaTopology
        {
            // A topology id of 2 marks delta wiring.
            get { return ChartModel.CurrentMeterPoint.TopologyId == 2; }
        }

        #endregion Properties

        #region Events Implementation

        /// <summary>
        /// _isLeftButtonDown is what MouseLeave checks. A double click writes a zoom of (0, 0) to
        /// Chart, the same value ZoomChanged pushes to siblings when a chart is fully zoomed out.
        /// </summary>
        public void MouseLeftButtonDown(MouseButtonEventArgs e)
        {
            _isLeftButtonDown = true;
            if (e.ClickCount == 2)
            {
                Chart.Zoom = new Size(0, 0);
            }
        }

        public void MouseLeftButtonUp(MouseButtonEventArgs e)
        {
            _isLeftButtonDown = false;
        }

        /// <summary>
        /// Pans Chart by hand while the right button is held over it. For example, a move from
        /// (100, 50) to (110, 45) adds (10, −5) to PanOffset. When either converted data value is
        /// null the move does not pan, but the position is still recorded.
        /// </summary>
        public void MouseMove(MouseEventArgs e)
        {
            // The cast assumes line data. It throws when the first series is bound to another list
            // type or to null.
            if (Chart.Series.Any() && (Chart.Series[0].ItemsSource as List<DataPointModel<IComparable, double>>).Count > 0)
            {
                Point currentPosition = e.GetPosition(Chart);
                var data = Chart.ConvertPointToData(currentPosition);
                if (_isRightClick && _isMouseOver && data.FirstValue != null && data.SecondValue != null)
                {
                    Point currentPos = e.GetPosition(Chart);
                    double deltaX = currentPos.X - _previousPosition.X;
                    double deltaY = currentPos.Y - _previousPosition.Y;
                    var newPanOffset = new Point(Chart.PanOffset.X + deltaX, Chart.PanOffset.Y + deltaY);
                    Chart.PanOffset = newPanOffset;
                }
                // Recorded on every move over a chart with data, pressed or not, so the first drag
                // step measures from the last hover position instead of jumping.
                _previousPosition = currentPosition;
            }
        }

        public void MouseEnter()
        {
            _isMouseOver = true;
        }

        /// <summary>
        /// Leaving during a left-button drag keeps _isMouseOver set, so zoom or pan events fired by
        /// that drag still reach the siblings; a right-button pan ends as soon as the pointer
        /// leaves.
        /// </summary>
        public void MouseLeave()
        {
            if (!_isLeftButtonDown)
                _isMouseOver = false;
            if (_isRightClick)
                _isRightClick = false;
        }

        /// <summary>
        /// Marking the event handled stops it bubbling further; in Silverlight this also keeps the
        /// plug-in's own right-click menu from opening, which leaves the right button free for
        /// panning.
        /// </summary>
        public void MouseRightButtonDown(MouseButtonEventArgs e)
        {
            _isRightClick = true;
            e.Handled = true;
        }

        public void MouseRightButtonUp()
        {
            _isRightClick = false;
        }

        /// <summary>
        /// Acts only for the chart under the mouse, so offsets pushed into siblings through
        /// RadPanOffset do not bounce back from them. This chart takes the lock and every other
        /// chart not under the mouse loses it.
        /// </summary>
        public void PanOffsetChanged(ChartPanOffsetChangedEventArgs e)
        {
            if (_isMouseOver)
            {
                // The lock is taken even when there is only one chart, so a chart added later
                // finds this one as the source to copy from.
                HasPanZoomLocked = true;
                if (DetailVM.Items.Count > 1)
                {
                    // Charts under the mouse are excluded, so the chart that started the change is
                    // not written back to.
                    var viewModels = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().Where(c => !c.IsMouseOver).ToList();
                    if (viewModels != null)
                    {
                        foreach (var current in viewModels)
                        {
                            current.HasPanZoomLocked = false;
                            // Only the horizontal pan is shared between charts. Each chart keeps
                            // its own vertical offset.
                            current.RadPanOffset = new Point(e.NewPanOffset.X, current.RadPanOffset.Y);
                        }
                    }
                }

                // Only the date-time axes of Trends and Telemetry get a new step unit; Events
                // charts plot relative seconds and are skipped.
                switch (DetailVM.GraphMode)
                {
                    case GraphMode.Trends:
                    case GraphMode.Telemetry:
                        SetDateTimeAxisMajorStepUnit(((DateTimeContinuousAxis)Chart.HorizontalAxis).ActualVisibleRange.Minimum,
                                                            ((DateTimeContinuousAxis)Chart.HorizontalAxis).ActualVisibleRange.Maximum);
                        break;
                }
            }
        }

        /// <summary>
        /// Shares zoom the same way PanOffsetChanged shares pan: only the width is copied, and each
        /// chart keeps its own height. For example, a new zoom of (3, 2) turns a sibling's (1, 4)
        /// into (3, 4).
        /// </summary>
        public void ZoomChanged(ChartZoomChangedEventArgs e)
        {
            if (_isMouseOver)
            {
                HasPanZoomLocked = true;
                if (DetailVM.Items.Count > 1)
                {
                    var viewModels = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().Where(c => !c.IsMouseOver).ToList();
                    if (viewModels != null)
                    {
                        foreach (var current in viewModels)
                        {
                            current.HasPanZoomLocked = false;
                            // A zoom of 1 by 1 means fully zoomed out. The other charts are reset
                            // to (0,0) rather than given width 1.
                            if (e.NewZoom.Height == 1 && e.NewZoom.Width == 1)
                            {
                                current.RadZoom = new Size(0, 0);
                                continue;
                            }
                            current.RadZoom = new Size(e.NewZoom.Width, current.RadZoom.Height);
                        }
                    }
                }

                switch (DetailVM.GraphMode)
                {
                    case GraphMode.Trends:
                    case GraphMode.Telemetry:
                        SetDateTimeAxisMajorStepUnit(((DateTimeContinuousAxis)Chart.HorizontalAxis).ActualVisibleRange.Minimum, 
                                                            ((DateTimeContinuousAxis)Chart.HorizontalAxis).ActualVisibleRange.Maximum);
                        break;
                }
            }
        }

        /// <summary>
        /// Chart2 counterparts of the handlers above. They use the fields ending in 2, so the two
        /// charts pan, zoom and hold their locks independently of each other.
        /// </summary>
        public void MouseLeftButtonDown2(MouseButtonEventArgs e)
        {
            _isLeftButtonDown2 = true;
            if (e.ClickCount == 2)
            {
                Chart2.Zoom = new Size(0, 0);
            }
        }

        public void MouseLeftButtonUp2(MouseButtonEventArgs e)
        {
            _isLeftButtonDown2 = false;
        }

        /// <summary>
        /// Same right-drag pan as MouseMove, measured against _previousPosition2 on Chart2.
        /// </summary>
        public void MouseMove2(MouseEventArgs e)
        {
            if (Chart2.Series.Any() && (Chart2.Series[0].ItemsSource as List<DataPointModel<IComparable, double>>).Count > 0)
            {
                Point currentPosition = e.GetPosition(Chart2);
                var data = Chart2.ConvertPointToData(currentPosition);

                if (_isRightClick2 && _isMouseOver2 && data.FirstValue != null && data.SecondValue != null)
                {
                    Point currentPos = e.GetPosition(Chart2);
                    double deltaX = currentPos.X - _previousPosition2.X;
                    double deltaY = currentPos.Y - _previousPosition2.Y;
                    var newPanOffset = new Point(Chart2.PanOffset.X + deltaX, Chart2.PanOffset.Y + deltaY);
                    Chart2.PanOffset = newPanOffset;
                }
                _previousPosition2 = currentPosition;
            }
        }

        public void MouseEnter2()
        {
            _isMouseOver2 = true;
        }

        public void MouseLeave2()
        {
            if (!_isLeftButtonDown2)
                _isMouseOver2 = false;
            if (_isRightClick2)
                _isRightClick2 = false;
        }

        public void MouseRightButtonDown2(MouseButtonEventArgs e)
        {
            _isRightClick2 = true;
            e.Handled = true;
        }

        public void MouseRightButtonUp2()
        {
            _isRightClick2 = false;
        }

        /// <summary>
        /// Shares only the horizontal offset of Chart2 through the siblings' RadPanOffset2; unlike
        /// PanOffsetChanged it does not recompute a date-time step unit.
        /// </summary>
        public void PanOffsetChanged2(ChartPanOffsetChangedEventArgs e)
        {
            if (_isMouseOver2)
            {
                HasPanZoomLocked2 = true;
                if (DetailVM.Items.Count > 1)
                {
                    var viewModels = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().Where(c => !c.IsMouseOver2).ToList();
                    if (viewModels != null)
                    {
                        foreach (var current in viewModels)
                        {
                            current.HasPanZoomLocked2 = false;
                            current.RadPanOffset2 = new Point(e.NewPanOffset.X, current.RadPanOffset2.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A 1 by 1 zoom resets the siblings' Chart2 zoom to (0, 0); any other zoom copies only its
        /// width and leaves each sibling's height.
        /// </summary>
        public void ZoomChanged2(ChartZoomChangedEventArgs e)
        {
            if (_isMouseOver2)
            {
                HasPanZoomLocked2 = true;
                if (DetailVM.Items.Count > 1)
                {
                    var viewModels = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().Where(c => !c.IsMouseOver2).ToList();
                    if (viewModels != null)
                    {
                        foreach (var current in viewModels)
                        {
                            current.HasPanZoomLocked2 = false;
                            if (e.NewZoom.Height == 1 && e.NewZoom.Width == 1)
                            {
                                current.RadZoom2 = new Size(0, 0);
                                continue;
                            }
                            current.RadZoom2 = new Size(e.NewZoom.Width, current.RadZoom2.Height);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The label thresholds in SetDateTimeAxisMajorStepUnit depend on Chart.ActualWidth, so a
        /// resize recomputes them from the visible range. The cast requires Chart's horizontal axis
        /// to be a DateTimeContinuousAxis.
        /// </summary>
        public void SizeChanged()
        {
            SetDateTimeAxisMajorStepUnit(((DateTimeContinuousAxis)Chart.HorizontalAxis).ActualVisibleRange.Minimum,
                                                ((DateTimeContinuousAxis)Chart.HorizontalAxis).ActualVisibleRange.Maximum);
        }

        /// <summary>
        /// The spectrum chart handles only the double click; it sets no mouse or lock state, so its
        /// pan and zoom stay out of the sharing between siblings.
        /// </summary>
        public void HarmonicSpectrumMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                Chart.Zoom = new Size(0, 0);
            }
        }

        /// <summary>
        /// Pan, zoom and resize each change how many categories fit on screen, so all three
        /// recompute the label interval.
        /// </summary>
        public void HarmonicSpectrumPanOffsetChanged(ChartPanOffsetChangedEventArgs e)
        {
            SetCategoricalAxisLabelInterval();
        }

        public void HarmonicSpectrumZoomChanged(ChartZoomChangedEventArgs e)
        {
            SetCategoricalAxisLabelInterval();
        }

        public void HarmonicSpectrumSizeChanged()
        {
            SetCategoricalAxisLabelInterval();
        }

        /// <summary>
        /// Chooses how many category labels to step over: interval = ceiling(N ÷ (ActualWidth ÷
        /// visible categories)), with N 20 in harmonic mode and 42 in interharmonic mode. For
        /// example, a 640 px chart showing 64 categories has 10 px per category, which gives an
        /// interval of 2 for harmonics and ceiling(4.2) = 5 for interharmonics.
        /// </summary>
        public void SetCategoricalAxisLabelInterval()
        {
            // The left and right edges of the plot clip are shifted back by the pan offset.
            // Converting them to data gives the category range that is actually visible.
            var first = Chart.ConvertPointToData(new Point(Chart.PlotAreaClip.Location.X - Math.Abs(Chart.PanOffset.X), Chart.PlotAreaClip.Y),
                        Chart.HorizontalAxis,
                        Chart.VerticalAxis);

            var last = Chart.ConvertPointToData(new Point(Chart.PlotAreaClip.Right - Math.Abs(Chart.PanOffset.X), Chart.PlotAreaClip.Y),
                        Chart.HorizontalAxis,
                        Chart.VerticalAxis);

            // The default of 64 is used when either plot-area edge maps outside the data, so the
            // interval still comes out finite.
            double visiblePoints = 64;
            // Both edges have to map to a category; the difference of their X values is the
            // visible category count. For example, edges at 10 and 42 give 32.
            if (first.FirstValue != null && last.FirstValue != null)
            {
                visiblePoints = ((double)last.FirstValue - (double)first.FirstValue);
            }

            int maxAllowableHarmonics = 0;
            if (IsHarmonics)
            {
                maxAllowableHarmonics = 20;
            }
            else
            {
                maxAllowableHarmonics = 42;
            }

            var pointsWidth = Chart.ActualWidth / visiblePoints;
            var numberOfPerpoints = Math.Ceiling(maxAllowableHarmonics / pointsWidth);
            HarmonicSpectrumLabelInterval = (int)numberOfPerpoints;
        }

        #endregion EventsImplementation

        #region Private Methods

        /// <summary>
        /// Runs one data request for chartModel on a new thread: it builds a date range for the
        /// graph mode, calls GetGraphDataBytes through WebServiceResult, and in the callback
        /// decodes the reply, hands it to the spectrum, phasor or line processor, refreshes
        /// DetailVM's Can properties and handles truncation. completeAction runs last, and only
        /// when the reply is OK and processing throws nothing. The Add methods use it for new
        /// children, and the throttled date-range refetch uses it for existing ones.
        /// </summary>
        public void FetchGraphData(ChartModel chartModel, Action completeAction)
        {
            // A false result from SaveNewParameters ends the fetch early, so no request is made.
            if (!chartModel.SaveNewParameters(DetailVM.FromGraph.ToUniversalTime(), DetailVM.ToGraph.ToUniversalTime(), chartModel.CurrentHarmonicValue))
                return;

            // Only one fetch runs per chart model at a time. Any earlier thread is aborted before
            // a new one replaces it.
            if (chartModel.WorkerThread != null)
            {
                chartModel.WorkerThread.Abort();
            }

            // The thread is kept on the model so that a later call can abort it; the Completed
            // handler sets it back to null.
            chartModel.WorkerThread = new Thread(() =>
            {
                // Request defaults: Trends leaves meterId at 0, Telemetry leaves meterPointId at
                // 0, and Events leaves meterId at 0 and name empty.
                DateRange dateRange = null;
                var meterPointId = 0;
                var meterId = 0;
                var name = string.Empty;

                // Trends and Telemetry request the chosen From–To range in UTC; Events ignore that
                // range and use the event's own capture window.
                if (DetailVM.GraphMode == GraphMode.Trends)
                {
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
                    // The window ends at whichever comes later, post-stop or post-start. This
                    // keeps a short event from cutting off the post-start data.
                    var endDate = DetailVM.ClassifiedEventViewModel.Value.PostStopTimestampUtc.Value >
                                  DetailVM.ClassifiedEventViewModel.Value.PostStartTimestampUtc.Value
                                      ? DetailVM.ClassifiedEventViewModel.Value.PostStopTimestampUtc.Value
                                      : DetailVM.ClassifiedEventViewModel.Value.PostStartTimestampUtc.Value;
                    dateRange = new DateRange(DetailVM.ClassifiedEventViewModel.Value.PreStartTimestampUtc.Value, endDate);
                    meterPointId = DetailVM.ClassifiedEventViewModel.Value.MeterPointId;                                                
                }

                // The range is shown in local time in the message; in Events mode the name part is
                // empty.
                DetailVM.DiagnosticMessage = string.Format("Fetching data for {0} between {1} and {2} for {3}", name, dateRange.StartLocal, dateRange.EndLocal, chartModel.GraphNode.LongName);

                // Times the request; the elapsed time goes into the second diagnostic message.
                var watch = Fixed.Stopwatch.StartNew();

                // The variable period sent is SelectedVariablePeriod times VariableMultiplier. The
                // harmonic sent is CurrentHarmonicValue as it is, not the doubled
                // CurrQueryParms.Harmonic.
                var wsr = new WebServiceResult<byte[]>(s => s.GetGraphDataBytes(meterId, meterPointId, chartModel.GraphNode,
                                                                        dateRange, chartModel.CurrQueryParms.SelectedPeriod,
                                                                        chartModel.CurrQueryParms.SelectedVariablePeriod * chartModel.CurrQueryParms.VariableMultiplier, chartModel.CurrentHarmonicValue),
                                                                        args =>
                                                                        {
                                                                            watch.Stop();
                                                                            // When EnsureExecuteOK fails, nothing else in this
                                                                            // callback runs: no processing, no truncation
                                                                            // handling and no completeAction.
                                                                            if (ErrorHelper.EnsureExecuteOK(args))
                                                                            {
                                                                                try
                                                                                {
                                                                                    var graphData = new GraphData();
                                                                                    graphData = GzipJsonStreamDeserialize<GraphData>(args.Result);

                                                                                    // {4} takes the node name and {3} the elapsed time,
                                                                                    // which puts the duration at the end of the message.
                                                                                    DetailVM.DiagnosticMessage = string.Format("Fetched data for {0} between {1} and {2} for {4}. Took {3} seconds", name, dateRange.StartLocal, dateRange.EndLocal,
                                                                                        watch.ElapsedTime, chartModel.GraphNode.LongName);
                                                                                    if (DetailVM.GraphMode == GraphMode.Events)
                                                                                    {
                                                                                        // An empty Content list skips the warning check; Max
                                                                                        // would throw on an empty sequence.
                                                                                        if (graphData.Content.Any())
                                                                                        {
                                                                                            // Wave data carries no point at the trigger time, so
                                                                                            // the latest returned timestamp is used instead. If
                                                                                            // it comes before the event start, a one-time
                                                                                            // warning is played.
                                                                                            var maxDateForWavePoints = graphData.Content.Max(d => d.TimestampUTC); //waves do not return trigger timestamp points, so use the max from the grid
                                                                                            if (maxDateForWavePoints < DetailVM.ClassifiedEventViewModel.Value.StartTimestampUtc)
                                                                                            {
                                                                                                // Fetches run on several threads. Checking and
                                                                                                // setting the flag inside the lock makes sure the
                                                                                                // warning animation starts only once.
                                                                                                lock (GraphDetailViewModel.Object)
                                                                                                {
                                                                                                    if (!DetailVM.WasDataWarningShowed)
                                                                                                    {
                                                                                                        DetailVM.WasDataWarningShowed = true;
                                                                                                        Caliburn.Micro.Execute.OnUIThread(() => ((Storyboard)((GraphDetailView)((ViewAware)DetailVM).GetView()).Resources["WarningAnimation"]).Begin());
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }

                                                                                    // Spectrum and Phasor have their own processors;
                                                                                    // every other chart type, Line included, goes
                                                                                    // through ProcessLineGraphData.
                                                                                    if (chartModel.ChartType == ChartType.Spectrum)
                                                                                    {
                                                                                        ProcessSpectrumGraphData(graphData, chartModel);
                                                                                    }
                                                                                    else if (chartModel.ChartType == ChartType.Phasor)
                                                                                    {
                                                                                        ProcessPhasorGraphData(graphData, chartModel);
                                                                                    }                                                                                    
                                                                                    else
                                                                                    {
                                                                                        ProcessLineGraphData(graphData, chartModel);
                                                                                    }

                                                                                    // With data in place, DetailVM re-evaluates whether
                                                                                    // markers, crosshair, legend and tools can be used.
                                                                                    DetailVM.NotifyOfPropertyChange(() => DetailVM.CanToggleGraphMarkers);
                                                                                    DetailVM.NotifyOfPropertyChange(() => DetailVM.CanToggleGraphCrosshair);
                                                                                    DetailVM.NotifyOfPropertyChange(() => DetailVM.CanToggleGraphLegend);
                                                                                    DetailVM.NotifyOfPropertyChange(() => DetailVM.CanUtiliseTools);

                                                                                    // The count passed to the dialog is what actually
                                                                                    // arrived: spectrum rows, phasor timestamps or line
                                                                                    // points.
                                                                                    if (graphData.ResultsTruncated)
                                                                                    {
                                                                                        chartModel.IsTruncated = true;
                                                                                        if (chartModel.ChartType == ChartType.Spectrum)
                                                                                        {
                                                                                            HandleResultsTruncated(graphData.HarmonicSpectrumContent.Count, chartModel);
                                                                                        }
                                                                                        else if (chartModel.ChartType == ChartType.Phasor)
                                                                                        {
                                                                                            HandleResultsTruncated(graphData.PhasorContent.TimestampsUTC.Count, chartModel);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            HandleResultsTruncated(graphData.Content.Count, chartModel);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        chartModel.IsTruncated = false;
                                                                                    }

                                                                                    // completeAction is called from this callback; the
                                                                                    // Add methods wrap their chart changes in
                                                                                    // Execute.OnUIThread inside it.
                                                                                    completeAction();
                                                                                }
                                                                                catch (Exception ex)
                                                                                {
                                                                                    // Any exception in decoding or processing ends up in
                                                                                    // an error dialog, and completeAction is then
                                                                                    // skipped.
                                                                                    ErrorHelper.ShowErrorDialog(ex);
                                                                                }
                                                                            }
                                                                        });
                // While loading, the node cannot be selected, and its selectable ancestors are
                // flagged. The Completed handler restores IsSelectable on the node itself only.
                DetailVM.IsLoading = true;
                chartModel.GraphNode.IsSelectable = false;
                GraphNode graphNode = chartModel.GraphNode;
                while (graphNode.Parent != null)
                {
                    graphNode = graphNode.Parent;
                    if (graphNode.IsSelectable)
                    {
                        graphNode.TempIsSelectable = true;
                    }
                }
                try
                {
                    // Completed marks the node selectable again, clears WorkerThread so the next
                    // call has nothing to abort, and ends the loading state.
                    wsr.BeginExecute(null).Completed += (s, e) =>
                    {
                        chartModel.GraphNode.IsSelectable = true;
                        GraphNode parentNode = chartModel.GraphNode;
                        while (parentNode.Parent != null)
                        {
                            parentNode = parentNode.Parent;
                        }
                        chartModel.WorkerThread = null;
                        DetailVM.IsLoading = false;
                    };
                }
                catch
                {
                }
            });

            chartModel.WorkerThread.Start();
        }

        /// <summary>
        /// Shows one channel's bars for one timestamp. From the 128 stored points it takes X = 0,
        /// 1, …, 63 in harmonic mode or 0.5, 1.5, …, 63.5 in interharmonic mode. The first child's
        /// HarmonicDataSeries is the source, and timeStamp must be one of its keys. The ItemsSource
        /// change is sent to the UI thread, while PlayBackTimestamp is set on the calling thread.
        /// </summary>
        private void RebindHarmonicSeries(int seriesIndex, DateTime timeStamp)
        {
            // seriesIndex is a channel number from 1 to 3. The chart's series are zero-based,
            // hence the index minus 1.
            var harmonicData = ChartModel.Children.First().HarmonicDataSeries[timeStamp].ChannelData[seriesIndex];
            var dataPoints = new List<DataPointModel<double, double>>();
            var justHarmonics = IsHarmonics ? 0 : 0.5;

            for (double i = justHarmonics; i < 64; i++)
            {
                dataPoints.Add(harmonicData.First(p => p.X == i));
            }
            Caliburn.Micro.Execute.OnUIThread(() => ((ChartSeries)Chart.Series[seriesIndex - 1]).ItemsSource = dataPoints);

            PlayBackTimestamp = timeStamp;
        }

        /// <summary>
        /// Brings the three channel series to the playback position
        /// DetailVM.CombinedTimestamps[AnimateDataValue]. A channel with data at that exact time is
        /// rebound; otherwise it snaps to the next later timestamp if that is less than one
        /// ActualPeriod away, or it is cleared. setVerticalMax rescales the data first and forces a
        /// rebind after a snap. With no animation data, every series is emptied.
        /// </summary>
        public void RebindHarmonicsDataCombined(bool setVerticalMax)
        {
            // There is nothing to rebind before AddHarmonicSpectrum has added the bar series.
            if (Chart.Series.Count == 0)
                return;
            /*
                check to see if current time has data for all
                    if not, find nearest
                    if not then clear all
            */

            if (DetailVM.AnimationDataCount > 0)
            {
                // AnimateDataValue indexes CombinedTimestamps, so it has to stay below that list's
                // length.
                var timeStamp = DetailVM.CombinedTimestamps[(int)DetailVM.AnimateDataValue];

                if (setVerticalMax)
                {
                    // The second argument is true for nodes under "Trends FreqBand Spectrum", the
                    // same test ProcessSpectrumGraphData uses.
                    ChartModel.ScaleHarmonicDataSeries(IsHarmonics, ChartModel.GraphNode != null && ChartModel.GraphNode.ParentName == "Trends FreqBand Spectrum");
                }

                // The timestamp shown before this pass; a snapped timestamp equal to it is not
                // rebound again unless setVerticalMax is set.
                var previousTimeStamp = PlayBackTimestamp ?? timeStamp;
                for (int i = 1; i < 4; i++)
                {
                    var foundMatch = ChartModel.Children.First().HarmonicDataSeries.FirstOrDefault(s => s.Key.Equals(timeStamp));

                    // FirstOrDefault on a dictionary returns a default pair when there is no
                    // match. A MinValue key therefore means no data at this exact timestamp.
                    if (foundMatch.Key == DateTime.MinValue)
                    {
                        var newTimeStamp = DateTime.MinValue;
                        // Example: with a period of 200 ms and no data at time t, a next key at t
                        // + 150 ms is used, while one at t + 250 ms is not and the channel is
                        // cleared.
                        var period = ChartModel.CurrQueryParms.ActualPeriod;

                        //after
                        var afterSet = ChartModel.Children.First().HarmonicDataSeries.FirstOrDefault(s => s.Key > timeStamp);
                        // The first key later than timeStamp in the dictionary's enumeration; a
                        // MinValue key here means there is no later timestamp.
                        DateTime afterDate = afterSet.Key;

                        if (afterDate != DateTime.MinValue)
                        {
                            var diff = afterDate - timeStamp;
                            // The player snaps forward only when the next timestamp is less than
                            // one period ahead; otherwise this channel is cleared.
                            if (diff.TotalMilliseconds < period)
                                newTimeStamp = afterDate;
                        }

                        //set a default
                        if (PlayBackTimestamp == null)
                            PlayBackTimestamp = timeStamp;

                        //only rebind data if we are at the beginning, we have a next point - that is different than the current on and rebind everything or we don't have data at this timestamp
                        if ((newTimeStamp != DateTime.MinValue && newTimeStamp != previousTimeStamp) || (setVerticalMax && newTimeStamp != DateTime.MinValue))
                        {
                            RebindHarmonicSeries(i, newTimeStamp);
                        }
                        else
                        {
                            if (newTimeStamp == DateTime.MinValue)
                            {
                                PlayBackTimestamp = null;
                                // Clearing a channel also sets PlayBackTimestamp to null, which
                                // hides the harmonic buttons.
                                Caliburn.Micro.Execute.OnUIThread(() => ((ChartSeries)Chart.Series[i - 1]).ItemsSource = null);
                            }
                        }
                    }
                    else
                    {
                        RebindHarmonicSeries(i, timeStamp);
                    }
                    
                }
                
                // Label spacing and the tooltip template follow IsHarmonics; the two templates are
                // taken from application resources by key.
                Caliburn.Micro.Execute.OnUIThread(() =>
                                                      {
                                                          SetCategoricalAxisLabelInterval();
                                                          if (IsHarmonics)
                                                          {
                                                              Chart.TooltipTemplate =
                                                                 (DataTemplate)
                                                                 System.Windows.Application.Current.Resources["TooltipTemplateHarmonic"];
                                                          }
                                                          else
                                                          {
                                                              Chart.TooltipTemplate =
                                                                 (DataTemplate)
                                                                 System.Windows.Application.Current.Resources["TooltipTemplateInterharmonic"];
                                                          }
                                                      });

            }
            else
            {
                // With no frames to play, every series is emptied and PlayBackTimestamp is
                // cleared, which hides the harmonic buttons.
                Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    foreach (var series in Chart.Series)
                    {
                        series.ItemsSource = null;
                    }
                });

                PlayBackTimestamp = null;
            }
        }

        /// <summary>
        /// Converts the reply's points into the chart model's RadDataSeries and RadDataSeries2.
        /// Events use seconds relative to the event start as X; Trends and Telemetry use local
        /// timestamps. Afterwards it updates DetailVM's axis ranges and, for date-time charts, the
        /// step unit.
        /// </summary>
        private void ProcessLineGraphData(GraphData graphData, ChartModel chartModel)
        {
            List<DataPointModel<IComparable, double>> dataSeries = new List<DataPointModel<IComparable, double>>();
            // Stays empty unless an event has separate start and stop windows, so RadDataSeries2
            // is then an empty list.
            List<DataPointModel<IComparable, double>> dataSeries2 = new List<DataPointModel<IComparable, double>>();

            switch (DetailVM.GraphMode)
            {
                case GraphMode.Events:
                    // The event's boundary timestamps and duration are read with .Value, so each
                    // of them has to be set for an event chart.
                    var startUTC = DetailVM.ClassifiedEventViewModel.Value.StartTimestampUtc.Value;
                    // The duration is given in seconds. Multiplying it by ticks-per-second gives
                    // the end instant; for example, 0.25 s adds 2,500,000 ticks.
                    var endUTC = DetailVM.ClassifiedEventViewModel.Value.StartTimestampUtc.Value.AddTicks((long)(DetailVM.ClassifiedEventViewModel.Value.Duration.Value * TimeSpan.TicksPerSecond));
                    var preStartUTC = DetailVM.ClassifiedEventViewModel.Value.PreStartTimestampUtc.Value;
                    var postStartUTC = DetailVM.ClassifiedEventViewModel.Value.PostStartTimestampUtc.Value;
                    var preStopUTC = DetailVM.ClassifiedEventViewModel.Value.PreStopTimestampUtc.Value;
                    var postStopUTC = DetailVM.ClassifiedEventViewModel.Value.PostStopTimestampUtc.Value;
                    var nonOverLapping = !DetailVM.ClassifiedEventViewModel.Value.StartStopWindowOverlap.Value;

                    // When the start and stop windows do not overlap, the pre/post-start points go
                    // to the first chart and the pre/post-stop points go to the second. Both are
                    // still timed relative to the event start.
                    if (nonOverLapping)
                    {
                        // Each window's points are ordered by time before conversion, because gaps
                        // are measured between neighbouring points.
                        var maxPoints = graphData.Content.Where(p => p.TimestampUTC >= preStartUTC && p.TimestampUTC <= postStartUTC).OrderBy(p => p.TimestampUTC);
                        var dipPoints = graphData.Content.Where(p => p.TimestampUTC >= preStopUTC && p.TimestampUTC <= postStopUTC).OrderBy(p => p.TimestampUTC);
                        // split the max and min data
                        dataSeries = ProcessLinePoints(graphData.Config, maxPoints, chartModel, startUTC);
                        dataSeries2 = ProcessLinePoints(graphData.Config, dipPoints, chartModel, startUTC, endUTC);
                        IsEventsVisible = true;
                        Chart2Visible = true;
                    }
                    else
                    {
                        // Overlapping windows go into one series on Chart, with all returned
                        // points in the order of the reply.
                        dataSeries = ProcessLinePoints(graphData.Config, graphData.Content, chartModel, startUTC, endUTC, true);
                    }

                    // The end line goes on Chart2 when the windows are split, as the stop-window
                    // points are drawn there; the flags let each line appear once per chart.
                    Caliburn.Micro.Execute.OnUIThread(() =>
                    {
                        AddEventStartAnnotation();
                        AddEventEndAnnotation(nonOverLapping ? Chart2 : Chart, DetailVM.ClassifiedEventViewModel.Value.Duration.Value);
                    });
                    break;
                case GraphMode.Trends:
                    // IsTrendsVisible is set only in Trends; Telemetry converts the points the
                    // same way without it.
                    IsTrendsVisible = true;
                    dataSeries = ProcessLinePoints(graphData.Config, graphData.Content, chartModel, null);
                    break;
                case GraphMode.Telemetry:
                    dataSeries = ProcessLinePoints(graphData.Config, graphData.Content, chartModel, null);
                    break;                
            }

            // These are copied into new lists because the series bind to these properties.
            // Assigning a new list also hands the chart a new source.
            chartModel.RadDataSeries = new List<DataPointModel<IComparable, double>>(dataSeries);
            chartModel.RadDataSeries2 = new List<DataPointModel<IComparable, double>>(dataSeries2);
            // An empty result leaves the axis ranges and the step unit as they were.
            if (dataSeries.Count > 0)
            {
                DetailVM.SetMinimumMaximumRange();
                switch (DetailVM.GraphMode)
                {
                    case GraphMode.Events:
                        // The second range is set only when the stop window produced points.
                        if (dataSeries2.Count > 0)
                            DetailVM.SetMinimum2Maximum2Range();
                        break;
                    case GraphMode.Trends:
                    case GraphMode.Telemetry:
                        // The axis step is computed from the first and last X of the data, so the
                        // series must already be ordered by time.
                        Caliburn.Micro.Execute.OnUIThread(() =>
                                                        SetDateTimeAxisMajorStepUnit((DateTime)chartModel.RadDataSeries.First().X,
                                                                                     (DateTime)chartModel.RadDataSeries.Last().X));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Turns spectrum rows into HarmonicDataSeries. Rows are grouped by local timestamp, and
        /// each group becomes three channel lists of 128 points, X = 0 to 63.5 in steps of 0.5;
        /// missing harmonics are zero. The first timestamp becomes PlayBackTimestamp, and the
        /// distinct timestamps go to DetailVM as animation frames together with the current period.
        /// </summary>
        private void ProcessSpectrumGraphData(GraphData graphData, ChartModel chartModel)
        {
            List<DataPointModel<double, double>> channel1Points = null,
                                                 channel2Points = null,
                                                 channel3Points = null;
            List<DateTime> timeStamps = null;
            var dataSeries = new Dictionary<DateTime, ChartModel.HarmonicSpectrumData>();

            Fixed.Stopwatch w = Fixed.Stopwatch.StartNew();
            // Distinct keeps first-seen order, so the frames follow the order of rows in the
            // reply, as do the groups and dictionary keys below.
            timeStamps = graphData.HarmonicSpectrumContent.Select(h => h.TimestampLocal).Distinct().ToList();
            w.Stop();

            w = Fixed.Stopwatch.StartNew();
            var groupedSeries = graphData.HarmonicSpectrumContent.GroupBy(h => h.TimestampLocal);
            w.Stop();

            w.Start();
            foreach (var g in groupedSeries)
            {
                channel1Points = new List<DataPointModel<double, double>>();
                channel2Points = new List<DataPointModel<double, double>>();
                channel3Points = new List<DataPointModel<double, double>>();

                // This loop steps 0, 0.5, 1 … 63.5, so each timestamp holds 128 points per
                // channel. RebindHarmonicSeries and AddHarmonicSpectrum each pick the 64 points
                // with whole X values (harmonics) or with half X values (interharmonics). Each of
                // those X values must be present, or their First call throws.
                for (double i = 0; i < 64; i = i + 0.5)
                {
                    double c1Val = 0;
                    double c2Val = 0;
                    double c3Val = 0;

                    // Harmonic 1 is always left at zero, so it never takes the vertical scale away
                    // from the other bars.
                    if (i != 1)
                    {
                        // If a group holds more than one row for the same harmonic number, the
                        // first one is used.
                        var foundMatch = g.FirstOrDefault(h => h.HarmonicNumber == i);
                        if (foundMatch != null)
                        {
                            c1Val = foundMatch.Channel1;
                            c2Val = foundMatch.Channel2;
                            c3Val = foundMatch.Channel3;
                        }
                    }

                    channel1Points.Add(new DataPointModel<double, double>(i, c1Val));
                    channel2Points.Add(new DataPointModel<double, double>(i, c2Val));
                    channel3Points.Add(new DataPointModel<double, double>(i, c3Val));
                }

                var data = new ChartModel.HarmonicSpectrumData();
                // Channels are keyed 1 to 3, the keys RebindHarmonicSeries and AddHarmonicSpectrum
                // look up.
                data.ChannelData.Add(1, channel1Points);
                data.ChannelData.Add(2, channel2Points);
                data.ChannelData.Add(3, channel3Points);

                // GroupBy yields each timestamp once, so Add never meets a duplicate key here.
                dataSeries.Add(g.Key, data);
            }
            w.Stop();

            chartModel.HarmonicDataSeries = dataSeries;
            // Scaling runs over the whole set for the current harmonic mode; the flag picks out
            // nodes under "Trends FreqBand Spectrum".
            chartModel.ScaleHarmonicDataSeries(IsHarmonics, chartModel.GraphNode != null && chartModel.GraphNode.ParentName == "Trends FreqBand Spectrum");
            // On an empty reply FirstOrDefault gives DateTime.MinValue, and PlayBackTimestamp
            // becomes null.
            var timeStamp = timeStamps.FirstOrDefault();
            if (timeStamp != DateTime.MinValue)
            {
                PlayBackTimestamp = timeStamp;
            }
            else
            {
                PlayBackTimestamp = null;
            }

            // In Events the period comes from the table name through GetEventsPeriod; in other
            // modes the ActualPeriod already in the query parameters is used.
            if (DetailVM.GraphMode == GraphMode.Events)
            {
                ChartModel.CurrQueryParms.ActualPeriod = GetEventsPeriod(chartModel);
            }

            // DetailVM receives the distinct local timestamps together with the period that
            // RebindHarmonicsDataCombined later uses for snapping.
            DetailVM.AddAnimationData(timeStamps, ChartModel.CurrQueryParms.ActualPeriod);
        }

        // MDATA_CYCLE       - Semi cycles   - returns each point - 3 cycles
        // MDATA_BLOCKS      - Blocks        - 200ms
        // MDATA_HARM_BLOCKS - Harm_Blocks   - 200ms
        // MDATA_WAVES       - Waves         - 1ms
        // MDATA_SP          - 1 Min         - 60000ms
        // MDATA_10SF        - 10 sec        - 10000ms
        private int GetEventsPeriod(ChartModel chartModel)
        {
            // Modes not listed here return 0. Callers use it as the playback period, and
            // RebindHarmonicsDataCombined then never snaps to a later timestamp, because no
            // positive difference is below 0.
            int eventsPeriod = 0;
            switch (chartModel.GraphNode.SqlTableName)
            {
                case "MDATA_CYCLE":
                    eventsPeriod = 3;
                    break;
                case "MDATA_BLOCKS":
                case "MDATA_HARM_BLOCKS":
                    eventsPeriod = 200;
                    break;
                case "MDATA_WAVES":
                    eventsPeriod = 1;
                    break;
            }

            return eventsPeriod;
        }

        /// <summary>
        /// A table that is not listed falls back to the query's ActualPeriod, in milliseconds, as
        /// the expected spacing between points.
        /// </summary>
        private long GetTrendPeriod(ChartModel chartModel)
        {
            long trendPeriod = 0;
            // For example, MDATA_10SF gives 10000 ms, so gaps over 15 s break a trend line in
            // ProcessLinePoints unless the node has its own GapPeriod.
            switch (chartModel.GraphNode.SqlTableName)
            {
                case "MDATA_10SF":
                    trendPeriod = 10000;
                    break;
                case "MDATA_SP":
                    trendPeriod = 60000;
                    break;
                default:
                    trendPeriod = chartModel.CurrQueryParms.ActualPeriod;
                    break;
            }

            return trendPeriod;
        }

        /// <summary>
        /// Picks the phasor sub-view for the reply's PhasorType on the UI thread, or the
        /// NoDataTemplate when there is no data; GraphViewContent has to be the GraphPhasorView
        /// that OnViewAttached creates for phasor charts. The model and the animation frames are
        /// then set up from the reply in every case, with a period from GetEventsPeriod.
        /// </summary>
        private void ProcessPhasorGraphData(GraphData data, ChartModel chartModel)
        {
            if (data.PhasorContent.Data != null && data.PhasorContent.Data.Any())
            {
                switch (data.PhasorContent.PhasorType)
                {
                    case PhasorType.Channel:
                        Execute.OnUIThread(delegate { ((GraphPhasorView)GraphViewContent).PhasorContent.Content = new GraphPhasorChannelView(); });
                        break;
                    case PhasorType.DualSequence:
                        Execute.OnUIThread(delegate { ((GraphPhasorView)GraphViewContent).PhasorContent.Content = new GraphPhasorDualSequenceView(); });
                        break;
                    case PhasorType.SingleSequence:
                        Execute.OnUIThread(delegate { ((GraphPhasorView)GraphViewContent).PhasorContent.Content = new GraphPhasorSingleSequenceView(); });
                        break;
                };
            }
            else
            {
                // Without data the host shows the phasor view's NoDataTemplate resource instead of
                // a sub-view.
                Execute.OnUIThread(delegate { ((GraphPhasorView)GraphViewContent).PhasorContent.ContentTemplate = (DataTemplate)((GraphPhasorView)GraphViewContent).Resources["NoDataTemplate"]; });
            }

            data.PhasorContent.Config = data.Config;
            // PhasorContent carries the reply's Config before the PhasorModel is built from it.
            chartModel.CurrentPhasor = new PhasorModel(data.PhasorContent);
            ChartModel.CurrQueryParms.ActualPeriod = GetEventsPeriod(chartModel);

            DetailVM.AddAnimationData(data.PhasorContent.TimestampsLocal, ChartModel.CurrQueryParms.ActualPeriod);
        }

        /// <summary>
        /// Builds chart points from graphPoints in order and puts a null between two points whose
        /// spacing is more than 1.5 times the expected spacing, so the line breaks there. graphNode
        /// is the reply's Config; its GapPeriod, when set, is the expected spacing for Trends and
        /// Telemetry, and otherwise GetTrendPeriod supplies it. For Events the expected spacing is
        /// the smallest gap found in the points passed in.
        /// </summary>
        private List<DataPointModel<IComparable, double>> ProcessLinePoints(GraphNode graphNode, 
            IEnumerable<GraphPoint> graphPoints, ChartModel chartModel, DateTime? startDate, 
            DateTime? endDate = null, bool isOverlapEvent = false)
        {
            List<DataPointModel<IComparable, double>> dataSeries = new List<DataPointModel<IComparable, double>>();
            DataPointModel<IComparable, double> previousDataPoint = null;
            GraphPoint previousGraphPoint = null;

            // Double.MaxValue means that gap splitting never fires in trend mode, and it also
            // never fires for an event series with fewer than two points.
            double smallestEventPeriod = Double.MaxValue;
            // Example for Events: points at 0, 20, 40 and 100 ms give a smallest spacing of 20 ms,
            // so the 60 ms gap before the last point exceeds 30 ms and breaks the line.
            if (DetailVM.GraphMode == GraphMode.Events)
            {
                if (chartModel.GraphNode.DataSource == MonitorDataStructureType.ChannelPhasors)
                {
                    // For standard data, the spacing is a fixed 1000/15 ms, so one point is
                    // expected every 66.67 ms.
                    smallestEventPeriod = 66.666666666666671;
                }
                else
                {
                    GraphPoint previousPoint = null;
                    graphPoints.Foreach(p =>
                    {
                        if (previousPoint != null)
                        {
                            double timeDifference = (p.TimestampLocal - previousPoint.TimestampLocal).TotalMilliseconds;
                            if (timeDifference < smallestEventPeriod)
                                smallestEventPeriod = timeDifference;
                        }
                        previousPoint = p;
                    });
                }
            }

            // A point that fails to convert is skipped. Its predecessor is left in place, so the
            // gap check then measures from the last good point.
            graphPoints.Foreach(currentGraphPoint =>
            {
                try
                {
                    // Trends and Telemetry pass a null startDate and plot timestamps instead, so
                    // RelativeTime is left as it was.
                    if (startDate != null)
                    {
                        // The relative time is in seconds from the event start, and points before
                        // the start come out negative. This is why the start annotation sits at X
                        // = 0 and the end annotation sits at the duration.
                        currentGraphPoint.RelativeTime = (currentGraphPoint.TimestampUTC - startDate.Value).Ticks / (double)TimeSpan.TicksPerSecond;
                    }
                    DataPointModel<IComparable, double> currentDataPoint = null;
                    var currentMode = DetailVM.GraphMode; /* ReSharper disable SwitchStatementMissingSomeCases */
                    switch (currentMode) /* ReSharper restore SwitchStatementMissingSomeCases */
                    {
                        case GraphMode.Events:
                            // Event points use the relative seconds as X, so a point 0.5 s before
                            // the trigger sits at X = −0.5.
                            currentDataPoint = new DataPointModel<IComparable, double>(currentGraphPoint.RelativeTime, currentGraphPoint.Value);
                                               
                            //don't draw events where there is a gap in data > WDS data
                            if (previousDataPoint != null)
                            {
                                double difference = (currentGraphPoint.TimestampLocal - previousGraphPoint.TimestampLocal).TotalMilliseconds;
                                // A gap larger than 1.5 times the smallest spacing puts a null
                                // into the list, and the chart breaks the line there. For example,
                                // with 66.67 ms spacing, any gap over 100 ms breaks the line.
                                if (difference > smallestEventPeriod * 1.5)
                                {
                                    dataSeries.Add(null);
                                }
                            }
                            break;
                        case GraphMode.Trends:
                        case GraphMode.Telemetry:
                            // Trend and telemetry points use the local timestamp as X.
                            currentDataPoint = new DataPointModel<IComparable, double>(currentGraphPoint.TimestampLocal, currentGraphPoint.Value);
                            // Worked out for each point; a node's GapPeriod takes precedence over
                            // the table period.
                            long eventPeriod = graphNode.GapPeriod.HasValue ? (long)graphNode.GapPeriod.Value.TotalMilliseconds : GetTrendPeriod(chartModel);

                            //don't draw trends where there is a gap in data > period/interval of that sql table
                            if (previousDataPoint != null)
                            {
                                double difference = (currentGraphPoint.TimestampLocal - previousGraphPoint.TimestampLocal).TotalMilliseconds;
                                // For example, on a table with a 60000 ms period, a 95 s gap is
                                // more than 90 s, so a null is inserted and the line is not drawn
                                // across the gap.
                                if (difference > eventPeriod * 1.5)
                                {
                                    dataSeries.Add(null);
                                }
                            }
                            break;
                    }
                    // When a null is added, it goes before the current point, so the break lies
                    // between the previous point and this one.
                    dataSeries.Add(currentDataPoint);
                    previousDataPoint = currentDataPoint;
                    previousGraphPoint = currentGraphPoint;
                }
                catch (Exception)
                {

                }
            });

            return dataSeries;
        }

        /// <summary>
        /// Draws a vertical line at X = 0, the event start, on Chart's horizontal axis; it has to
        /// run on the UI thread, which ProcessLineGraphData arranges.
        /// </summary>
        private void AddEventStartAnnotation()
        {
            if (!_isStartAnnotiationAdded)
            {
                var startLine = new CartesianGridLineAnnotation
                                    {
                                        Value = 0,
                                        Axis = Chart.HorizontalAxis,
                                        Stroke = new SolidColorBrush(Colors.DarkGray),
                                        StrokeThickness = 2,
                                        LabelDefinition = new ChartAnnotationLabelDefinition
                                                              {
                                                                  Location = ChartAnnotationLabelLocation.Left,
                                                                  HorizontalAlignment = HorizontalAlignment.Left,
                                                                  HorizontalOffset = 5,
                                                                  VerticalOffset = -20,
                                                              }
                                    };
                Chart.Annotations.Add(startLine);
                _isStartAnnotiationAdded = true;
            }
        }

        /// <summary>
        /// Draws the end line at X = duration on the given chart, labelled with three decimals, so
        /// a duration of 0.25 shows 0.250; the start line carries no label text.
        /// </summary>
        private void AddEventEndAnnotation(RadCartesianChart chart, double duration)
        {
            if (!_isEndAnnotiationAdded)
            {
                var endLine = new CartesianGridLineAnnotation
                                  {
                                      Value = duration,
                                      Label = duration.ToString("F3"),
                                      Axis = chart.HorizontalAxis,
                                      Stroke = new SolidColorBrush(Colors.DarkGray),
                                      StrokeThickness = 2,
                                      LabelDefinition = new ChartAnnotationLabelDefinition
                                                            {
                                                                Location = ChartAnnotationLabelLocation.Left,
                                                                HorizontalAlignment = HorizontalAlignment.Right,
                                                                HorizontalOffset = -5,
                                                                VerticalOffset = -20
                                                            }
                                  };
                chart.Annotations.Add(endLine);
                _isEndAnnotiationAdded = true;
            }
        }

        /// <summary>
        /// Handles children added to ChartModel: each one gets this chart's CurrQueryParms and is
        /// then routed by mode and type. Spectrum children go to AddHarmonicSpectrum in every mode;
        /// in Events, phasor children go to AddPhasor and the rest to AddEvents; in Trends and
        /// Telemetry every non-spectrum child goes to AddTrends.
        /// </summary>
        private void AddSeries(IList newItems)
        {
            newItems.Cast<ChartModel>().ToList().ForEach(chartModel =>
            {
                // Each child is given the parent's query parameters, so its fetch uses the
                // parent's periods and settings.
                chartModel.CurrQueryParms = ChartModel.CurrQueryParms;
                switch (DetailVM.GraphMode)
                {
                    case GraphMode.Events:

                        if (chartModel.ChartType == ChartType.Spectrum)
                        {
                            AddHarmonicSpectrum(chartModel);
                        }
                        else if (chartModel.ChartType == ChartType.Phasor)
                        {
                            AddPhasor(chartModel);
                        }
                        else
                        {
                            AddEvents(chartModel);
                        }
                        break;
                    case GraphMode.Trends:

                        if (chartModel.ChartType == ChartType.Spectrum)
                        {
                            AddHarmonicSpectrum(chartModel);
                        }
                        else
                        {
                            AddTrends(chartModel);
                        }
                        break;
                    case GraphMode.Telemetry:

                        if (chartModel.ChartType == ChartType.Spectrum)
                        {
                            AddHarmonicSpectrum(chartModel);
                        }
                        else
                        {
                            AddTrends(chartModel);
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// Only fetches; ProcessPhasorGraphData already swaps in the phasor view and model, so the
        /// completion has nothing left to do.
        /// </summary>
        private void AddPhasor(ChartModel chartModel)
        {
            FetchGraphData(chartModel, () =>
            {
            });
        }

        /// <summary>
        /// After the fetch, adds three bar series on the UI thread, channel 1 red, 2 green and 3
        /// blue. Each is filled from the first timestamp in HarmonicDataSeries and gets one legend
        /// entry titled with the name, the channel label and the channel number.
        /// </summary>
        private void AddHarmonicSpectrum(ChartModel chartModel)
        {
            FetchGraphData(chartModel, () =>
            {
                Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    for (int i = 1; i < 4; i++)
                    {
                        var lineSeries = new BarSeries();
                        lineSeries.CategoryBinding = CreateBinding("X");
                        lineSeries.ValueBinding = CreateBinding("Y");

                        // An empty HarmonicDataSeries leaves the bars without data; the series
                        // still exist, so RebindHarmonicsDataCombined can fill them later.
                        if (chartModel.HarmonicDataSeries.Any())
                        {
                            var firstHarmonicDataSeries = chartModel.HarmonicDataSeries.First();
                            var firstHarmonicData = firstHarmonicDataSeries.Value.ChannelData[i];
                            var dataPoints = new List<DataPointModel<double, double>>();
                            // 0 picks the whole-number X values and 0.5 the half steps; the loop
                            // adds 1 each time, which gives 64 bars.
                            var justHarmonics = IsHarmonics ? 0 : 0.5;

                            for (double j = justHarmonics; j < 64; j++)
                            {
                                dataPoints.Add(firstHarmonicData.First(p => p.X == j));
                            }
                            lineSeries.ItemsSource = dataPoints;
                        }

                        Style barStyle = new Style(typeof(Border));
                        SolidColorBrush markerColor = null;
                        if (i == 1)
                        {
                            markerColor = new SolidColorBrush(Colors.Red);
                        }
                        else if (i == 2)
                        {
                            markerColor = new SolidColorBrush(Colors.Green);
                        }
                        else if (i == 3)
                        {
                            markerColor = new SolidColorBrush(Colors.Blue);
                        }
                        // The bars are drawn as Borders, so setting the Border background colours
                        // every bar of the series.
                        barStyle.Setters.Add(new Setter(Border.BackgroundProperty, markerColor));
                        lineSeries.DefaultVisualStyle = barStyle;

                        Chart.Series.Add(lineSeries);

                        LegendItems.Add(new LegendItem
                        {
                            MarkerFill = markerColor,
                            Title = string.Format("{0} {1} {2}", chartModel.Name, ApplicationStrings.MeterPoint_FundamentalsGrid_View_Channel, i)
                        });
                    }

                    SetCategoricalAxisLabelInterval();
                });
            });
        }

        /// <summary>
        /// Creates the line series and its legend entry before fetching, so the legend lists the
        /// child at once, and adds the series to Chart only after data has arrived. A chart that
        /// does not hold the pan/zoom lock first takes the locked sibling's horizontal offset.
        /// Point markers and series order are updated afterwards.
        /// </summary>
        private void AddTrends(ChartModel chartModel)
        {
            LineSeries lineSeries = CreateTrendLineSeries(chartModel);
            // A harmonic child's title is its formatted harmonic value followed by its name;
            // RemoveSeries builds the same string to find the entry.
            LegendItems.Add(new LegendItem { MarkerFill = lineSeries.Stroke, Title = chartModel.CurrentIsHarmonic ? string.Format("{0} {1}", chartModel.CurrentHarmonicValueFormatted, chartModel.Name) : chartModel.Name });

            FetchGraphData(chartModel, () =>
            {
                Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    // The series joins the chart only now, after the data has been processed, and
                    // on the UI thread.
                    Chart.Series.Add(lineSeries);

                    //only sync the pan offset for the below scenarios
                    if (!HasPanZoomLocked)
                    {
                        var current = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().
                            Where(c => c.HasPanZoomLocked).SingleOrDefault();
                        if (current != null)
                        {
                            // Only X is taken from the locked chart; this chart keeps its own
                            // vertical offset.
                            Chart.PanOffset = new Point(current.RadPanOffset.X, Chart.PanOffset.Y);
                            // This pan nudge of +1 then −1 runs later on the UI thread. It makes
                            // the chart binding re-apply the locked chart's offset. IsMouseOver is
                            // raised around each change so that PanOffsetChanged accepts it.
                            new Thread(() => Caliburn.Micro.Execute.OnUIThread(() =>
                            {
                                //Tap in to telerik binding to reset the graph's pan offset
                                current.IsMouseOver = true;
                                current.RadPanOffset = new Point(current.RadPanOffset.X + 1, current.RadPanOffset.Y);
                                current.IsMouseOver = false;
                                current.IsMouseOver = true;
                                current.RadPanOffset = new Point(current.RadPanOffset.X + -1, current.RadPanOffset.Y);
                                current.IsMouseOver = false;
                            })).Start();
                        }
                    }

                    UpdateGraphPoints();

                    FixScaledGraphs(Chart);
                });
            });
        }

        /// <summary>
        /// Re-creates the chart's series ordered by their highest Y, largest first, when the chart
        /// has at least two. For example, series peaking at 10 and 230 come back in the order 230,
        /// 10. sourcePath picks RadDataSeries or RadDataSeries2 for event charts; trend series
        /// ignore it.
        /// </summary>
        private void FixScaledGraphs(RadCartesianChart chart, string sourcePath = null)
        {
            if (chart.Series.Count > 1)
            {
                // Series are ordered by their largest Y, highest first, ignoring the null gap
                // markers. Empty series are left out and are dropped when the chart is rebuilt.
                List<CartesianSeries> furthestSeries = chart.Series.Where(s => (s.ItemsSource as List<DataPointModel<IComparable, double>>).Count > 0)
                            .OrderByDescending(s => (s.ItemsSource as List<DataPointModel<IComparable, double>>).Where(m => m != null).Max(m => m.Y)).ToList();

                if (furthestSeries.Any())
                {
                    // Every series is rebuilt in that order. The series with the largest values is
                    // added first and is drawn underneath the others.
                    chart.Series.Clear();
                    foreach (var currentSeries in furthestSeries)
                    {
                        CartesianSeries series = null;
                        switch (DetailVM.GraphMode)
                        {
                            case GraphMode.Events:
                                series = CreateEventScatterLineSeries((ChartModel)currentSeries.Tag, sourcePath);
                                break;
                            case GraphMode.Trends:
                            case GraphMode.Telemetry:
                                series = CreateTrendLineSeries((ChartModel)currentSeries.Tag);
                                break;
                        }                        
                        // Each rebuilt series is created from the model stored in the old series'
                        // Tag and binds to that model again.
                        chart.Series.Add(series);
                    }
                }
            }
        }

        /// <summary>
        /// For each chart in DetailVM.Charts: when any child holds more than 8000 points, markers
        /// are turned off through ShowGraphPoints; otherwise DetailVM's marker toggle handler runs.
        /// For example, one child with 8001 points turns markers off.
        /// </summary>
        private void UpdateGraphPoints()
        {
            foreach (GraphViewModel graph in DetailVM.Charts)
            {
                //Check if already been overridden - do not toggle
                if (graph.ChartModel.Children.Any(i => i.RadDataSeries != null && i.RadDataSeries.Count > 8000))
                {
                    DetailVM.ShowGraphPoints = false;
                }
                else
                {
                    DetailVM.HandleGraphMarkToggle();
                }
            }
        }

        /// <summary>
        /// Builds a line series for one child, using the next colour for the mode. The tuple holds
        /// a brush and a dash length: a positive length gives a dash pattern of that single value,
        /// 0 a solid line. Tag holds the model that RemoveSeries and FixScaledGraphs use to find
        /// the series, and ItemsSource is bound to chartModel.RadDataSeries.
        /// </summary>
        private LineSeries CreateTrendLineSeries(ChartModel chartModel)
        {
            Style lineStyle = null;
            Tuple<Brush, int> colors = null;
            switch (DetailVM.GraphMode)
            {
                case GraphMode.Trends:
                    colors = chartModel.GetNextChannelColor();
                    break;
                case GraphMode.Telemetry:
                    colors = chartModel.GetNextTelemetryChannelColor();
                    break;
            }
            var lineSeries = new LineSeries { StrokeThickness = 1, Stroke = colors.Item1, DashArray = colors.Item2 > 0 ? new DoubleCollection { colors.Item2 } : null, StrokeShapeStyle = lineStyle, CategoryBinding = CreateBinding("X"), ValueBinding = CreateBinding("Y"), Tag = chartModel };
            lineSeries.SetBinding(ChartSeries.ItemsSourceProperty, new System.Windows.Data.Binding { Path = new System.Windows.PropertyPath("RadDataSeries"), Source = chartModel });
            return lineSeries;
        }

        /// <summary>
        /// Scatter-line counterpart for events, plotting X as seconds from the event start;
        /// sourcePath names the model property to bind, RadDataSeries or RadDataSeries2. Each call
        /// takes the next colour from GetNextChannelColor.
        /// </summary>
        private ScatterLineSeries CreateEventScatterLineSeries(ChartModel chartModel, string sourcePath)
        {
            Style lineStyle = null;
            var colors = chartModel.GetNextChannelColor();
            var lineSeries = new ScatterLineSeries { StrokeThickness = 1, Stroke = colors.Item1, StrokeShapeStyle = lineStyle, XValueBinding = CreateBinding("X"), YValueBinding = CreateBinding("Y"), Tag = chartModel };
            lineSeries.SetBinding(ChartSeries.ItemsSourceProperty, new System.Windows.Data.Binding { Path = new System.Windows.PropertyPath(sourcePath), Source = chartModel });
            return lineSeries;
        }

        /// <summary>
        /// Creates series for both charts before fetching: Chart gets the start-window or
        /// whole-event points, and Chart2 the stop-window points. After data arrives, each chart is
        /// synced to the sibling that holds its own lock, markers are updated, and its series are
        /// reordered.
        /// </summary>
        private void AddEvents(ChartModel chartModel)
        {
            ScatterLineSeries lineSeries = CreateEventScatterLineSeries(chartModel, "RadDataSeries");
            LegendItems.Add(new LegendItem { MarkerFill = lineSeries.Stroke, Title = chartModel.CurrentIsHarmonic ? string.Format("{0} {1}", chartModel.CurrentHarmonicValueFormatted, chartModel.Name) : chartModel.Name });
            ScatterLineSeries lineSeries2 = CreateEventScatterLineSeries(chartModel, "RadDataSeries2");

            FetchGraphData(chartModel, () =>
            {
                Caliburn.Micro.Execute.OnUIThread(() =>
                {
                    Chart.Series.Add(lineSeries);

                    UpdateGraphPoints();

                    //only sync the pan offset for the below scenarios
                    if (!HasPanZoomLocked)
                    {
                        var current = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().
                            Where(c => c.HasPanZoomLocked).SingleOrDefault();
                        if (current != null)
                        {
                            Chart.PanOffset = new Point(current.RadPanOffset.X, Chart.PanOffset.Y);
                            new Thread(() => Caliburn.Micro.Execute.OnUIThread(() =>
                            {
                                //Tap in to telerik binding to reset the graph's pan offset
                                current.IsMouseOver = true;
                                current.RadPanOffset = new Point(current.RadPanOffset.X + 1, current.RadPanOffset.Y);
                                current.IsMouseOver = false;
                                current.IsMouseOver = true;
                                current.RadPanOffset = new Point(current.RadPanOffset.X + -1, current.RadPanOffset.Y);
                                current.IsMouseOver = false;
                            })).Start();
                        }
                    }

                    FixScaledGraphs(Chart, "RadDataSeries");

                    // lineSeries2 is added even when the windows overlap; RadDataSeries2 is then
                    // an empty list.
                    Chart2.Series.Add(lineSeries2);

                    UpdateGraphPoints();

                    // Chart2 syncs with the sibling that holds the second lock, separately from
                    // Chart's lock.
                    if (!HasPanZoomLocked2)
                    {
                        var current2 = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().
                            Where(c => c.HasPanZoomLocked2).SingleOrDefault();
                        if (current2 != null)
                        {
                            Chart2.PanOffset = new Point(current2.RadPanOffset2.X, Chart2.PanOffset.Y);
                            new Thread(() => Caliburn.Micro.Execute.OnUIThread(() =>
                            {
                                //Tap in to telerik binding to reset the graph's pan offset
                                current2.IsMouseOver2 = true;
                                current2.RadPanOffset2 = new Point(current2.RadPanOffset2.X + 1, current2.RadPanOffset2.Y);
                                current2.IsMouseOver2 = false;
                                current2.IsMouseOver2 = true;
                                current2.RadPanOffset2 = new Point(current2.RadPanOffset2.X + -1, current2.RadPanOffset2.Y);
                                current2.IsMouseOver2 = false;
                            })).Start();
                        }
                    }

                    FixScaledGraphs(Chart2, "RadDataSeries2");

                });
            });
        }

        /// <summary>
        /// Reads a point's value by property name, here X or Y of DataPointModel.
        /// </summary>
        private PropertyNameDataPointBinding CreateBinding(string propertyName)
        {
            return new PropertyNameDataPointBinding { PropertyName = propertyName };
        }

        /// <summary>
        /// Handles children removed from ChartModel: each gives back its colour, loses its series
        /// in both charts by Tag and its legend entry by title, and a chart with no series left has
        /// its zoom reset. When two children share a title, the first matching legend entry is
        /// removed.
        /// </summary>
        private void RemoveSeries(IEnumerable removedItems)
        {
            removedItems.Cast<ChartModel>().ToList().ForEach(graph =>
            {
                /* ReSharper disable SwitchStatementMissingSomeCases */
                switch (DetailVM.GraphMode)
                {
                    case GraphMode.Trends:
                    case GraphMode.Events:
                        // Trends and Events return a channel colour and Telemetry a telemetry
                        // colour, matching the colour calls in CreateTrendLineSeries and
                        // CreateEventScatterLineSeries.
                        graph.RemoveChannelColor();
                        break;
                    case GraphMode.Telemetry:
                        graph.RemoveTelemetryColor();
                        break;
                }
                /* ReSharper restore SwitchStatementMissingSomeCases */

                if (graph.ChartType == ChartType.Spectrum)
                {
                    // Removing a spectrum clears every bar series and legend item, because all
                    // three channel series belong to that single spectrum.
                    Chart.Series.Clear();
                    LegendItems.Clear();
                    PlayBackTimestamp = null;
                    DetailVM.SetAnimationState();
                }

                Chart.Series.Remove(Chart.Series.FirstOrDefault(s => s.Tag == graph));
                // The same title format that AddTrends and AddEvents use for the legend.
                string chartName = graph.CurrentIsHarmonic ? string.Format("{0} {1}", graph.CurrentHarmonicValueFormatted, graph.Name) : graph.Name;
                LegendItem item = LegendItems.FirstOrDefault(l => l.Title == chartName);
                if (item != null)
                {
                    LegendItems.Remove(item);
                }
                // A chart left without series has its zoom set back to (0, 0) for the next series.
                if (Chart.Series.Count == 0)
                {
                    Chart.Zoom = new Size(0, 0);
                }
                // Chart2 is null in views that define no second chart.
                if (Chart2 != null)
                {
                    Chart2.Series.Remove(Chart2.Series.FirstOrDefault(s => s.Tag == graph));
                    if (Chart2.Series.Count == 0)
                    {
                        Chart2.Zoom = new Size(0, 0);
                    }
                }
            });

            // When the last child is removed, the annotation flags are reset, so the next event
            // load draws new start and end lines.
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
        }

        /// <summary>
        /// This method either adjusts the time period of the graphs if its too small to display on the axis. Will set the date interval and date format.
        /// </summary>
        /// <param name="first">DateTime to start at.</param>
        /// <param name="last">DateTime to end at.</param>
        private void SetDateTimeAxisMajorStepUnit(DateTime first, DateTime last)
        {
            // When the range is empty there is no span to divide, so the axis is left as it is.
            if (last == first) return;

            var periodTimeSpan = last - first;
            // The unit is chosen from the visible span first to last, but the step is sized from
            // the full range DetailVM.Minimum to Maximum.
            var totalRange = (DateTime)DetailVM.Maximum - (DateTime)DetailVM.Minimum;

            // Counts calendar months apart and ignores days: the last day of one month to the
            // first day of the next counts as 1.
            int totalPeriodInMonths = ((last.Year - first.Year) * 12) + last.Month - first.Month;

            // Reset on every call; nothing below changes it.
            DetailVM.LabelInterval = 1;

            string fullDateFormat;
            // The thresholds scale with chart width. For example, on a 900 px chart, a range under
            // 20 s shows milliseconds and a range under 20 min shows seconds.
            var secondModePlotWidth = Chart.ActualWidth / 45;
            var minuteModePlotWidth = Chart.ActualWidth / 45;
            var hourModePlotWidth = Chart.ActualWidth / 45;
            var dayModePlotWidth = Chart.ActualWidth / 72;
            var monthModePlotWidth = Chart.ActualWidth / 54;

            // Example on a 900 px chart: a visible span of 2 hours is not under 20 seconds or 20
            // minutes but is under 20 hours, so the unit is minutes with HH:mm labels. A full
            // range of 6 hours is 360 minutes, and SetMajorStep(360, 45) with 20 label slots gives
            // a step of 18 minutes.
            if (periodTimeSpan.TotalSeconds < secondModePlotWidth)
            {
                DetailVM.MajorStepUnit = TimeInterval.Millisecond;
                DetailVM.LabelFormat = "ss.fff";
                DetailVM.MajorStep = SetMajorStep(((int)Math.Ceiling(totalRange.TotalMilliseconds)), 54);

                fullDateFormat = "dd/MMM/yyyy HH:mm:ss";
            }
            else if (periodTimeSpan.TotalMinutes < minuteModePlotWidth)
            {
                DetailVM.MajorStepUnit = TimeInterval.Second;
                DetailVM.LabelFormat = "mm.ss";
                DetailVM.MajorStep = SetMajorStep(((int)Math.Ceiling(totalRange.TotalSeconds)), 45);

                fullDateFormat = "dd/MMM/yyyy HH:mm";
            }
            else if (periodTimeSpan.TotalHours < hourModePlotWidth)
            {
                DetailVM.MajorStepUnit = TimeInterval.Minute;
                DetailVM.LabelFormat = "HH:mm";
                DetailVM.MajorStep = SetMajorStep(((int)Math.Ceiling(totalRange.TotalMinutes)), 45);

                fullDateFormat = "dd/MMM/yyyy HH:mm";
            }
            else if (periodTimeSpan.TotalDays < dayModePlotWidth)
            {
                DetailVM.MajorStepUnit = TimeInterval.Hour;
                DetailVM.LabelFormat = "dd HH:mm";
                DetailVM.MajorStep = SetMajorStep(((int)Math.Ceiling(totalRange.TotalHours)), 72);

                fullDateFormat = "dd/MMM/yyyy";
            }
            else if (totalPeriodInMonths < monthModePlotWidth)
            {
                DetailVM.MajorStepUnit = TimeInterval.Day;
                DetailVM.LabelFormat = "dd MMM";
                DetailVM.MajorStep = SetMajorStep(((int)Math.Ceiling(totalRange.TotalDays)), 54);

                fullDateFormat = "dd/MMM/yyyy";
            }
            else
            {
                DetailVM.MajorStepUnit = TimeInterval.Month;
                DetailVM.LabelFormat = "MMM yyyy";
                DetailVM.MajorStep = SetMajorStep(((int)Math.Ceiling((double)totalPeriodInMonths)), 72);

                fullDateFormat = "MMM/yyyy";
            }

            // The axis title shows the visible span in the coarser date format chosen along with
            // the unit.
            string title = string.Format("Time ({0}  -  {1})", first.ToString(fullDateFormat), last.ToString(fullDateFormat));
            DetailVM.Title = title;
            // When a crosshair is present, its vertical-line label gets the same format as the
            // axis labels.
            if (DetailVM.ShowGraphCrosshair)
            {
                var chartBehavior = Chart.Behaviors.FirstOrDefault(b => b is ChartCrosshairBehavior) as ChartCrosshairBehavior;
                if (chartBehavior != null)
                {
                    var def = chartBehavior.VerticalLineLabelDefinition;
                    // Braces are doubled so that the result becomes a format string such as
                    // {0:HH:mm}.
                    def.Format = string.Format("{{0:{0}}}", DetailVM.LabelFormat);
                    chartBehavior.VerticalLineLabelDefinition = def;
                }
            }
        }

        /// <summary>
        /// When every unit of the full range fits in a label slot, the step is 1; otherwise it is
        /// units ÷ slots and can be fractional.
        /// </summary>
        private double SetMajorStep(int zoomUnitCount, int labelPixelWidth)
        {
            var numberOfPoints = Chart.ActualWidth / labelPixelWidth;
            double majorStep = 0;
            if (numberOfPoints > zoomUnitCount)
            {
                majorStep = 1;
            }
            else
            {
                // The step spreads the whole-range units over the label slots that fit. For
                // example, 600 px at 45 px per label gives 13.3 slots; 120 minutes ÷ 13.3 is about
                // 9 minutes per step.
                majorStep = zoomUnitCount / numberOfPoints;
            }

            return majorStep;
        }

        /// <summary>
        /// Shows the truncation dialog with the count received unless DetailVM suppresses it; the
        /// check and the dialog run later on the UI thread through BeginOnUIThread.
        /// </summary>
        private void HandleResultsTruncated(int count, ChartModel chartModel)
        {
            if (!DetailVM.IsResultsTruncateDialogSurpressed)
            {
                Caliburn.Micro.Execute.BeginOnUIThread(() =>
                {
                    // Only one truncation dialog can be open at a time. After it has been
                    // acknowledged, later truncations show no new dialog from this view model.
                    if(_graphResultsTruncateVM == null || (!_graphResultsTruncateVM.IsActive && !_isDialogAcknowledged))
                    {
                        _graphResultsTruncateVM = new GraphResultsTruncatedViewModel(count);
                        _isDialogAcknowledged = false;
                        WindowManager.ShowDialog(_graphResultsTruncateVM);
                        // The handler is attached after ShowDialog. It records the acknowledgement
                        // and copies the suppress choice to DetailVM, which turns off the dialog
                        // for all charts.
                        _graphResultsTruncateVM.Deactivated += (s, e) =>
                        {
                            _isDialogAcknowledged = true;
                            DetailVM.IsResultsTruncateDialogSurpressed = _graphResultsTruncateVM.SurpressDialog;
                            _graphResultsTruncateVM = null;
                        };
                    }
                });
            }
        }

        #endregion Private Methods

        #region Override Methods

        /// <summary>
        /// Watches DetailVM for changes to FromGraph or ToGraph, with the property names taken from
        /// expressions. Throttle without a scheduler uses Rx's default scheduler, so the refetch
        /// callback runs off the UI thread; FetchGraphData starts its own thread in any case.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _trendlineObserver = Observable.FromEventPattern<System.ComponentModel.PropertyChangedEventHandler, System.ComponentModel.PropertyChangedEventArgs>(
                h => DetailVM.PropertyChanged += h, h => DetailVM.PropertyChanged -= h);
            // Date range changes are throttled to 3 seconds, so fast dragging triggers one refetch
            // after the input settles.
            _trendLineSubscriber = _trendlineObserver.Where(e => e.EventArgs.PropertyName == ((Expression<Func<DateTime>>)(() => DetailVM.FromGraph)).GetMemberInfo().Name ||
                                                            e.EventArgs.PropertyName == ((Expression<Func<DateTime>>)(() => DetailVM.ToGraph)).GetMemberInfo().Name)
                                         .Throttle(TimeSpan.FromSeconds(3)).Subscribe(e =>
                                         {
                                             switch (DetailVM.GraphMode) // ReSharper disable SwitchStatementMissingSomeCases
                                             {
                                                 case GraphMode.Trends:
                                                     // Only the chart for the active meter point or
                                                     // active meter refetches. Charts for other points
                                                     // keep their data.
                                                     if (DetailVM.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint.Id == ChartModel.CurrentMeterPoint.Id) // ReSharper restore MemberHidesStaticFromOuterClass
                                                     {
                                                         // Each child is refetched with an empty completion,
                                                         // because its series already exists and reads its
                                                         // points from the model.
                                                         ChartModel.Children.Foreach(c =>
                                                         {
                                                             FetchGraphData(c, () =>
                                                             {
                                                             });
                                                         });
                                                     }
                                                     break;
                                                 case GraphMode.Telemetry:
                                                     // Telemetry compares the active meter with this
                                                     // chart's meter instead of meter points.
                                                     if (DetailVM.MetersVM.MeterPointRegistry.ActiveMeter.Id == ChartModel.CurrentMeter.Id)
                                                     {
                                                         ChartModel.Children.Foreach(c =>
                                                         {
                                                             FetchGraphData(c, () =>
                                                             {
                                                             });
                                                         });
                                                     }

                                                     break;

                                             }
                                         });
        }

        /// <summary>
        /// Chooses the content view for the graph mode and chart type, makes this view model its
        /// DataContext and places it in the GraphView. It then finds Chart and Chart2 by name,
        /// copies the locked siblings' horizontal zoom and pan into this chart's properties, and
        /// adds crosshairs when they are turned on.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            switch (DetailVM.GraphMode)
            {
                case GraphMode.Events:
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
                    ((GraphView)view).GraphContent.Content = GraphViewContent;                    
                    break;
                case GraphMode.Trends:
                case GraphMode.Telemetry:                    
                    switch(ChartModel.ChartType)
                    {
                        case ChartType.Line:
                            GraphViewContent = new GraphTrendsView();
                            break;
                        case ChartType.Spectrum:
                            GraphViewContent = new GraphHarmonicSpectrumView();
                            break;
                        case ChartType.Phasor:
                            GraphViewContent = new GraphPhasorView();
                            break;
                    }
                    GraphViewContent.DataContext = this;
                    ((GraphView)view).GraphContent.Content = GraphViewContent;
                    break;
            }

            // The charts are found by the names Chart and Chart2 in the content view. Chart2 is
            // null in views that do not define it.
            _chart = ((UserControl)((GraphView) view).GraphContent.Content).FindName(_chartName) as RadCartesianChart;
            if (!HasPanZoomLocked)
            {
                // SingleOrDefault requires that at most one chart holds the pan/zoom lock; if two
                // hold it, it throws.
                var current = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().Where(c => c.HasPanZoomLocked).SingleOrDefault();
                if (current != null)
                {
                    // Only the zoom width and the pan X come from the locked chart; this chart
                    // keeps its own height and Y.
                    RadZoom = new Size(current.RadZoom.Width, RadZoom.Height);
                    RadPanOffset = new Point(current.RadPanOffset.X, RadPanOffset.Y);
                }
            }

            // Chart2 is looked up after the Chart lock check and is null in views without a second
            // chart; its own lock is checked separately.
            _chart2 = ((UserControl)((GraphView)view).GraphContent.Content).FindName(_chart2Name) as RadCartesianChart;
            if (!HasPanZoomLocked2)
            {
                var current = DetailVM.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().Where(c => c.HasPanZoomLocked2).SingleOrDefault();
                if (current != null)
                {
                    RadZoom2 = new Size(current.RadZoom2.Width, RadZoom2.Height);
                    RadPanOffset2 = new Point(current.RadPanOffset2.X, RadPanOffset2.Y);
                }
            }

            if (DetailVM.ShowGraphCrosshair)
            {
                DetailVM.AddChartCrosshair(this);
                if (DetailVM.ClassifiedEventViewModel != null)
                {
                    // Chart2 gets a crosshair only when the event's windows are split, the case
                    // where Chart2 shows data.
                    if (!DetailVM.ClassifiedEventViewModel.Value.StartStopWindowOverlap.Value)
                        DetailVM.AddChart2Crosshair(this);
                }
            }
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);
        }

        #endregion Override Methods

        #region IDisposable

        public void Dispose()
        {
            // Ending this subscription detaches the PropertyChanged handler from DetailVM, so the
            // date changes stop refetching.
            _trendLineSubscriber.Dispose();
        }

        #endregion IDisposable
    }
}
