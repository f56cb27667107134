/*
 * Backs the Add Chart dialog. It decides which chart kinds (line, spectrum, phasor) may be picked
 * for a graph mode and an optional graph node, tracks which kind is picked, and gathers
 * trend-period options. SetChartMode runs from the constructor with isNew true and can be called
 * again later. It sets the allowed flags and the selection through the property setters, so each
 * setter also updates the matching opacity and raises change notifications. The period properties
 * feed CanOk, which gates Ok; after the dialog closes, IsSuccess and GetSelectedChartType tell
 * whether it was confirmed and which kind was chosen.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;
using OspreyLightService = Osprey.Common.Services.Silverlight.OspreyLightServiceReference;

namespace Osprey.Light.Client.Features.Graphs
{
    public class GraphNewChartViewModel : Screen
    {
        private bool _isLineChart;
        private bool _isSpectrumChart;
        private bool _isPhasorChart;
        private BindableCollection<TrendPeriodModel> _trendPeriodModels;
        private OspreyLightService.TrendPeriod _selectedPeriod;
        private bool _isSelectedPeriodVariable;
        private bool _timePeriodChecked;
        private bool _blockPeriodChecked;
        private bool _isTrends;
        private GraphMode _graphMode;
        private GraphNode _graphNode;
        private bool _isPhasorChartAllowed;
        private bool _isSpectrumChartAllowed;
        private bool _isLineChartAllowed;
        /// <summary>
        /// Each opacity starts at .5, the value the chart-kind setters give an unselected kind, and
        /// becomes 1 when its kind is selected.
        /// </summary>
        private double _phasorChartOpacity = .5;
        private double _spectrumChartOpacity = .5;
        private double _lineChartOpacity = .5;
        /// <summary>
        /// Starts at 1, and the setter refuses anything below 1, so it never holds zero or a
        /// negative number.
        /// </summary>
        private int _selectedVariablePeriod = 1;

        public GraphNewChartViewModel(GraphMode graphMode, GraphNode graphNode)
        {
            DisplayName = "Add Chart";
            // isNew true lets SetChartMode preselect a default kind. All allowed flags are still
            // false here, so any flag a branch does not set counts as not allowed.
            SetChartMode(graphMode, graphNode, isNew: true);
        }

        public bool IsLineChart
        {
            get
            {
                return _isLineChart;
            }
            set
            {
                // Setting true does not clear the other kinds' flags, so more than one can be
                // true; GetSelectedChartType resolves such overlaps by checking line first.
                _isLineChart = value;
                if (_isLineChart)
                {
                    LineChartOpacity = 1;
                }
                else
                {
                    LineChartOpacity = .5;
                }

                NotifyOfPropertyChange(() => IsLineChart);
            }
        }

        public bool IsSpectrumChart
        {
            get
            {
                return _isSpectrumChart;
            }
            set
            {
                _isSpectrumChart = value;
                if (_isSpectrumChart)
                {
                    SpectrumChartOpacity = 1;
                }
                else
                {
                    SpectrumChartOpacity = .5;
                }

                NotifyOfPropertyChange(() => IsSpectrumChart);
            }
        }

        public bool IsPhasorChart
        {
            get
            {
                return _isPhasorChart;
            }
            set
            {
                _isPhasorChart = value;
                if (_isPhasorChart)
                {
                    PhasorChartOpacity = 1;
                }
                else
                {
                    PhasorChartOpacity = .5;
                }

                NotifyOfPropertyChange(() => IsPhasorChart);
            }
        }

        public double LineChartOpacity
        {
            get
            {
                return _lineChartOpacity;
            }
            set
            {
                _lineChartOpacity = value;
                NotifyOfPropertyChange(() => LineChartOpacity);
            }
        }

        public double SpectrumChartOpacity
        {
            get
            {
                return _spectrumChartOpacity;
            }
            set
            {
                _spectrumChartOpacity = value;
                NotifyOfPropertyChange(() => SpectrumChartOpacity);
            }
        }

        public double PhasorChartOpacity
        {
            get
            {
                return _phasorChartOpacity;
            }
            set
            {
                _phasorChartOpacity = value;
                NotifyOfPropertyChange(() => PhasorChartOpacity);
            }
        }

        /// <summary>
        /// Replacing the collection raises no change notification; only changes made inside the
        /// BindableCollection itself reach bound controls.
        /// </summary>
        public BindableCollection<TrendPeriodModel> TrendPeriodModels
        {
            get
            {
                return _trendPeriodModels;
            }

            set
            {
                _trendPeriodModels = value;
            }
        }

        public OspreyLightService.TrendPeriod SelectedPeriod
        {
            get
            {
                return _selectedPeriod;
            }
            set
            {
                _selectedPeriod = value;
                // Hour, Day and Week clear the variable flag and Variable sets it; any other
                // TrendPeriod value leaves the flag as it was.
                switch (_selectedPeriod)
                {
                    case (OspreyLightService.TrendPeriod.Hour):
                    case (OspreyLightService.TrendPeriod.Day):
                    case (OspreyLightService.TrendPeriod.Week):
                        IsSelectedPeriodVariable = false;
                        break;
                    case (OspreyLightService.TrendPeriod.Variable):
                        IsSelectedPeriodVariable = true;
                        break;
                }

                NotifyOfPropertyChange(() => SelectedPeriod);
            }
        }

        public bool IsSelectedPeriodVariable
        {
            get
            {
                // Reports true only in trends mode, so outside Trends a Variable period never
                // blocks CanOk.
                return (_isSelectedPeriodVariable && IsTrends);
            }
            set
            {
                _isSelectedPeriodVariable = value;
                NotifyOfPropertyChange(() => IsSelectedPeriodVariable);
                // CanOk depends on this flag, so its change is announced as well.
                NotifyOfPropertyChange(() => CanOk);
            }
        }

        public bool IsTrends
        {
            get
            {
                return _isTrends;
            }
            set
            {
                _isTrends = value;
                NotifyOfPropertyChange(() => IsTrends);
            }
        }

        public int SelectedVariablePeriod
        {
            get
            {
                return _selectedVariablePeriod;
            }
            set
            {
                // Zero or negative input is dropped with no notification; for example, entering 0
                // keeps the previous value, such as 1.
                if (value > 0)
                {
                    _selectedVariablePeriod = value;
                    NotifyOfPropertyChange(() => SelectedVariablePeriod);
                }
            }
        }

        public bool TimePeriodChecked
        {
            get
            {
                return _timePeriodChecked;
            }
            set
            {
                _timePeriodChecked = value;
                NotifyOfPropertyChange(() => TimePeriodChecked);
                // Checking either the time or the block option is enough to satisfy CanOk for a
                // variable period.
                NotifyOfPropertyChange(() => CanOk);
            }
        }

        public bool BlockPeriodChecked
        {
            get
            {
                return _blockPeriodChecked;
            }
            set
            {
                _blockPeriodChecked = value;
                NotifyOfPropertyChange(() => BlockPeriodChecked);
                NotifyOfPropertyChange(() => CanOk);
            }
        }

        public bool IsSuccess { get; set; }

        public bool IsLineChartAllowed
        {
            get
            {
                return _isLineChartAllowed;
            }
            set
            {
                _isLineChartAllowed = value;
            }
        }

        public bool IsPhasorChartAllowed
        {
            get
            {
                return _isPhasorChartAllowed;
            }
            set
            {
                _isPhasorChartAllowed = value;
                NotifyOfPropertyChange(() => IsPhasorChartAllowed);
            }
        }

        public bool IsSpectrumChartAllowed
        {
            get
            {
                return _isSpectrumChartAllowed;
            }
            set
            {
                _isSpectrumChartAllowed = value;
                NotifyOfPropertyChange(() => IsSpectrumChartAllowed);
            }
        }

        public bool CanOk
        {
            get
            {
                // Caliburn.Micro uses this by name as the guard for Ok. Ok is blocked only when a
                // variable period is active in trends mode and neither option is checked: Variable
                // in Trends with both unchecked gives false || false || false = false, and
                // checking either option gives true.
                return (!IsSelectedPeriodVariable || BlockPeriodChecked || TimePeriodChecked);
            }
        }

        public void Ok()
        {
            // IsSuccess records the outcome before TryClose asks the screen's conductor or window
            // manager to close it.
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            IsSuccess = false;
            TryClose();
        }
        public ChartType GetSelectedChartType()
        {
            // Priority is line, then spectrum. Phasor is returned whenever neither of those is
            // selected, including when no kind is selected at all.
            if (IsLineChart)
            {
                return ChartType.Line;
            }
            else if (IsSpectrumChart)
            {
                return ChartType.Spectrum;
            }

            return ChartType.Phasor;
        }

        public void SetChartMode(GraphMode graphMode, GraphNode graphNode, bool isNew = false)
        {
            // Allowed flags that the chosen branch does not assign keep their earlier values,
            // either false from construction or whatever a previous call left.
            _graphMode = graphMode;
            _graphNode = graphNode;
            switch (_graphMode)
            {
                case GraphMode.Events:
                    // A null node places no constraint on the choice, so all three kinds become
                    // allowed.
                    if (_graphNode != null)
                    {
                        // Spectrum is tested before phasor, so a node reporting both is treated as
                        // spectrum.
                        if (_graphNode.IsSpectrum)
                        {
                            IsSpectrumChartAllowed = true;
                            if (isNew)
                            {
                                IsSpectrumChart = true;
                            }

                            IsPhasorChartAllowed = false;
                            IsPhasorChart = false;
                        }
                        else if (_graphNode.IsPhasor)
                        {
                            IsPhasorChartAllowed = true;
                            if (isNew)
                            {
                                IsPhasorChart = true;
                            }

                            IsSpectrumChartAllowed = false;
                            IsSpectrumChart = false;
                        }
                        else
                        {
                            // Any other node allows only the line chart.
                            IsLineChartAllowed = true;
                            if (isNew)
                            {
                                IsLineChart = true;
                            }

                            IsSpectrumChartAllowed = false;
                            IsSpectrumChart = false;
                            IsPhasorChartAllowed = false;
                            IsPhasorChart = false;
                        }
                    }
                    else
                    {
                        IsLineChartAllowed = true;
                        IsSpectrumChartAllowed = true;
                        IsPhasorChartAllowed = true;
                        if (isNew)
                        {
                            IsLineChart = true;
                        }
                    }

                    break;
                case GraphMode.Trends:
                    // This branch never touches phasor. With a node it allows exactly one of
                    // spectrum or line.
                    if (_graphNode != null)
                    {
                        if (_graphNode.IsSpectrum)
                        {
                            IsSpectrumChartAllowed = true;
                            if (isNew)
                            {
                                IsSpectrumChart = true;
                            }

                            IsLineChartAllowed = false;
                            IsLineChart = false;
                        }
                        else
                        {
                            IsLineChartAllowed = true;
                            if (isNew)
                            {
                                IsLineChart = true;
                            }

                            IsSpectrumChartAllowed = false;
                            IsSpectrumChart = false;
                        }
                    }
                    else
                    {
                        IsLineChartAllowed = true;
                        IsSpectrumChartAllowed = true;
                        if (isNew)
                        {
                            IsLineChart = true;
                        }
                    }

                    // Set true on every Trends call and never reset by this method; only this
                    // makes IsSelectedPeriodVariable able to report true.
                    IsTrends = true;
                    break;
                // Telemetry always selects the line chart, even when isNew is false.
                case GraphMode.Telemetry:
                    IsLineChartAllowed = true;
                    IsLineChart = true;
                    break;
            }

            // When only one kind remains allowed, it is forced selected regardless of isNew.
            // Example: a new dialog in Trends with a spectrum node leaves line false and phasor
            // false from construction, so the second test selects spectrum. In Trends with any
            // other node, spectrum and phasor end up false, so the third test selects line.
            if (!IsLineChartAllowed && !IsSpectrumChartAllowed)
            {
                IsPhasorChart = true;
            }
            else if (!IsLineChartAllowed && !IsPhasorChartAllowed)
            {
                IsSpectrumChart = true;
            }
            else if (!IsSpectrumChartAllowed && !IsPhasorChartAllowed)
            {
                IsLineChart = true;
            }
        }
    }
}
