/*
 * Backs an "Add Chart" dialog that decides which of three chart kinds (line, spectrum, phasor) may
 * be chosen for a graph mode and an optional node, and which trend period choices must be made
 * before Ok is enabled. The constructor calls SetChartMode, which writes the allowed and selected
 * flags through their property setters, so opacity and change notifications follow each
 * assignment. Selecting a kind moves its matching opacity property between 0.5 and 1. Ok and
 * Cancel record the outcome in IsSuccess before closing, and GetSelectedChartType reduces the
 * selection flags to a single ChartType.
 */
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Graphs
{
    public class GraphNewChartViewModel : Screen
    {
        bool _isLineChart;
        bool _isSpectrumChart;
        bool _isPhasorChart;
        
        /// <summary>
        /// The allowed flags start false, so on a fresh instance a kind is allowed only if
        /// SetChartMode sets it.
        /// </summary>
        bool _isPhasorChartAllowed;
        bool _isSpectrumChartAllowed;
        bool _isLineChartAllowed;

        /// <summary>
        /// Opacities start at 0.5, the value the selection setters use for an unselected kind,
        /// matching the selection flags that start false.
        /// </summary>
        private double _phasorChartOpacity = 0.5;
        private double _spectrumChartOpacity = 0.5;
        private double _lineChartOpacity = 0.5;

        public GraphNewChartViewModel(GraphMode graphMode, GraphNode graphNode)
        {
            DisplayName = "Add Chart";
            // Passing isNew as true lets SetChartMode choose a default selection as well as
            // restricting the allowed kinds.
            SetChartMode(graphMode, graphNode, true);
        }

        public bool IsLineChart
        {
            get => _isLineChart;
            set
            {
                // Setting one kind true does not clear the other two, so several selection flags
                // can be true at once; GetSelectedChartType settles that by fixed priority.
                _isLineChart = value;
                if (_isLineChart)
                    LineChartOpacity = 1;
                else
                    LineChartOpacity = 0.5;
                NotifyOfPropertyChange(() => IsLineChart);
            }
        }

        public bool IsSpectrumChart
        {
            get => _isSpectrumChart;
            set
            {
                _isSpectrumChart = value;
                if (_isSpectrumChart)
                    SpectrumChartOpacity = 1;
                else
                    SpectrumChartOpacity = 0.5;
                NotifyOfPropertyChange(() => IsSpectrumChart);
            }
        }

        public bool IsPhasorChart
        {
            get => _isPhasorChart;
            set
            {
                _isPhasorChart = value;
                if (_isPhasorChart)
                    PhasorChartOpacity = 1;
                else
                    PhasorChartOpacity = 0.5;
                NotifyOfPropertyChange(() => IsPhasorChart);
            }
        }

        public double LineChartOpacity
        {
            get => _lineChartOpacity;
            set
            {
                _lineChartOpacity = value;
                NotifyOfPropertyChange(() => LineChartOpacity);
            }
        }

        public double SpectrumChartOpacity
        {
            get => _spectrumChartOpacity;
            set
            {
                _spectrumChartOpacity = value;
                NotifyOfPropertyChange(() => SpectrumChartOpacity);
            }
        }

        public double PhasorChartOpacity
        {
            get => _phasorChartOpacity;
            set
            {
                _phasorChartOpacity = value;
                NotifyOfPropertyChange(() => PhasorChartOpacity);
            }
        }



        BindableCollection<TrendPeriodModel> _trendPeriodModels;
        public BindableCollection<TrendPeriodModel> TrendPeriodModels
        {
            get => _trendPeriodModels;
            set
            {
                _trendPeriodModels = value;
            }
        }

        TrendPeriod _selectedPeriod;
        public TrendPeriod SelectedPeriod
        {
            get => _selectedPeriod;
            set
            {
                // Only the four listed periods change the variable flag; any other TrendPeriod
                // value leaves IsSelectedPeriodVariable as it was.
                _selectedPeriod = value;
                switch (_selectedPeriod)
                {
                    case TrendPeriod.Ten_Minute:
                    case TrendPeriod.Three_Second:
                    case TrendPeriod.Ten_Second:
                        IsSelectedPeriodVariable = false;
                        break;
                    case TrendPeriod.Variable:
                        IsSelectedPeriodVariable = true;
                        break;
                }
                NotifyOfPropertyChange(() => SelectedPeriod);
            }
        }

        bool _isSelectedPeriodVariable;
        public bool IsSelectedPeriodVariable
        {
            get
            {
                // The stored flag counts only in trends mode; for Events or Telemetry this returns
                // false even after SelectedPeriod was set to Variable, and CanOk is then true.
                return _isSelectedPeriodVariable && IsTrends;
            }
            set
            {
                _isSelectedPeriodVariable = value;
                NotifyOfPropertyChange(() => IsSelectedPeriodVariable);
                // CanOk reads this flag, so its binding is refreshed here as well.
                NotifyOfPropertyChange(() => CanOk);
            }
        }

        bool _isTrends;
        public bool IsTrends
        {
            get => _isTrends;
            set
            {
                _isTrends = value;
                NotifyOfPropertyChange(() => IsTrends);
            }
        }

        int _selectedVariablePeriod = 1;
        public int SelectedVariablePeriod
        {
            get => _selectedVariablePeriod;
            set
            {
                // Zero or negative input is dropped without any notification, so setting 0 after 5
                // leaves the value at 5; the initial value 1 keeps it positive from the start.
                if (value > 0)
                {
                    _selectedVariablePeriod = value;
                    NotifyOfPropertyChange(() => SelectedVariablePeriod);
                }
            }
        }

        bool _timePeriodChecked;
        public bool TimePeriodChecked
        {
            get => _timePeriodChecked;
            set
            {
                _timePeriodChecked = value;
                NotifyOfPropertyChange(() => TimePeriodChecked);
                // Either period checkbox can satisfy CanOk, so the guard is refreshed on every
                // change.
                NotifyOfPropertyChange(() => CanOk);
            }
        }

        bool _blockPeriodChecked;
        public bool BlockPeriodChecked
        {
            get => _blockPeriodChecked;
            set
            {
                _blockPeriodChecked = value;
                NotifyOfPropertyChange(() => BlockPeriodChecked);
                NotifyOfPropertyChange(() => CanOk);
            }
        }

        /// <summary>
        /// Set true by Ok and false by Cancel just before the screen closes, so it can be read once
        /// the dialog is gone.
        /// </summary>
        public bool IsSuccess { get; set; }

        GraphMode _graphMode;
        private GraphNode _graphNode;

        public bool IsLineChartAllowed
        {
            get => _isLineChartAllowed;
            set
            {
                _isLineChartAllowed = value;
            }
        }

        public bool IsPhasorChartAllowed
        {
            get => _isPhasorChartAllowed;
            set
            {
                _isPhasorChartAllowed = value;
                NotifyOfPropertyChange(() => IsPhasorChartAllowed);
            }
        }
        public bool IsSpectrumChartAllowed
        {
            get => _isSpectrumChartAllowed;
            set
            {
                _isSpectrumChartAllowed = value;
                NotifyOfPropertyChange(() => IsSpectrumChartAllowed);
            }
        }

        /// <summary>
        /// Caliburn.Micro pairs a property named Can plus an action name with that action, so this
        /// guards Ok. Example: with IsTrends true, SelectedPeriod Variable and neither box checked,
        /// it returns false; checking either box makes it true.
        /// </summary>
        public bool CanOk
        {
            get
            {
                if (IsSelectedPeriodVariable)
                    return BlockPeriodChecked || TimePeriodChecked;
                else
                    return true;
            }
        }

        #region methods

        public void Ok()
        {
            IsSuccess = true;
            // IsSuccess is assigned before TryClose so the result is already in place when the
            // screen closes.
            TryClose();
        }

        public void Cancel()
        {
            IsSuccess = false;
            TryClose();
        }

        public ChartType GetSelectedChartType()
        {
            // Checks line, then spectrum, then phasor, so phasor is also the result when no
            // selection flag is true.
            if (IsLineChart)
                return ChartType.Line;
            else if (IsSpectrumChart)
                return ChartType.Spectrum;
            else
                return ChartType.Phasor;
        }

        /// <summary>
        /// Narrows the allowed kinds for the mode and node and, when isNew is true, also picks a
        /// default kind. Each branch assigns only some flags, so on a repeated call the flags it
        /// skips keep their earlier values.
        /// </summary>
        public void SetChartMode(GraphMode graphMode, GraphNode graphNode, bool isNew = false)
        {
            _graphMode = graphMode;
            _graphNode = graphNode;

            #region SetChartTypeMask

            switch (_graphMode)
            {
                case GraphMode.Events:
                    // An events node that is neither spectrum nor phasor allows only the line chart.
                    if (_graphNode != null)
                    {
                        if (_graphNode.IsSpectrum)
                        {
                            IsSpectrumChartAllowed = true;
                            if (isNew)
                                IsSpectrumChart = true;

                            // The line flags are not touched in this branch, so line keeps
                            // whatever it had before, which is false on a fresh instance.
                            IsPhasorChartAllowed = false;
                            IsPhasorChart = false;
                        }
                        else if (_graphNode.IsPhasor)
                        {
                            IsPhasorChartAllowed = true;
                            if (isNew)
                                IsPhasorChart = true;

                            IsSpectrumChartAllowed = false;
                            IsSpectrumChart = false;
                        }
                        else
                        {
                            IsLineChartAllowed = true;
                            if (isNew)
                                IsLineChart = true;

                            IsSpectrumChartAllowed = false;
                            IsSpectrumChart = false;
                            IsPhasorChartAllowed = false;
                            IsPhasorChart = false;
                        }
                    }
                    else
                    {
                        // Without a node every kind stays open, and a new dialog starts on line.
                        IsLineChartAllowed = true;
                        IsSpectrumChartAllowed = true;
                        IsPhasorChartAllowed = true;
                        if (isNew)
                            IsLineChart = true;
                    }
                    break;



                case GraphMode.Trends:
                    // No branch in trends mode sets IsPhasorChartAllowed, so phasor stays
                    // disallowed unless an earlier call enabled it.
                    if (_graphNode != null)
                    {
                        if (_graphNode.IsSpectrum)
                        {
                            IsSpectrumChartAllowed = true;
                            if (isNew)
                                IsSpectrumChart = true;

                            IsLineChartAllowed = false;
                            IsLineChart = false;
                        }
                        else
                        {
                            IsLineChartAllowed = true;
                            if (isNew)
                                IsLineChart = true;

                            IsSpectrumChartAllowed = false;
                            IsSpectrumChart = false;
                        }
                    }
                    else
                    {
                        IsLineChartAllowed = true;
                        IsSpectrumChartAllowed = true;
                        if (isNew)
                            IsLineChart = true;
                    }
                    // Setting this lets IsSelectedPeriodVariable start honouring the stored
                    // variable flag.
                    IsTrends = true;
                    break;



                case GraphMode.Telemetry:
                    IsLineChartAllowed = true;
                    // Telemetry selects line whether or not isNew is true.
                    IsLineChart = true;
                    break;
            }

            #endregion

            // When two of the three allowed flags are false the remaining kind is selected even if
            // isNew was false; if all three are false the first test matches and phasor is chosen.
            // Example: a fresh Events dialog for a phasor node has line and spectrum disallowed,
            // so IsPhasorChart is set true again here.
            if (!IsLineChartAllowed && !IsSpectrumChartAllowed)
                IsPhasorChart = true;
            else if (!IsLineChartAllowed && !IsPhasorChartAllowed)
                IsSpectrumChart = true;
            else if (!IsSpectrumChartAllowed && !IsPhasorChartAllowed)
                IsLineChart = true;
        }
    }
    #endregion
}
