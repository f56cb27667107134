/*
 * Turns one GraphPhasor's column-keyed data into Phasor values (magnitude and angle) that a graph
 * view binds to at a chosen sample. The constructor stores the GraphPhasor and calls
 * ResolveColumnNames, which uses the PhasorType and the config's ParameterType.Id to pick channel
 * column names, compute axis maxima and set titles and layout values. Every Phasor property is
 * computed on read by CreatePhasor from Data at the current Index, so no phasor is cached. Update
 * moves Index to the sample for a timestamp and raises change notifications so bound views read
 * the properties again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Common.Helpers;
using System.Windows;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    /// <summary>
    /// Derives from Caliburn.Micro's PropertyChangedBase so NotifyOfPropertyChange reaches bound
    /// views; most setters here notify on every assignment, while IsTotalVisible notifies only on a
    /// real change.
    /// </summary>
    public class PhasorModel : PropertyChangedBase
    {
        #region Fields

        /// <summary>
        /// Candidate magnitude columns for channel 1 in priority order: ResolveColumnNames takes
        /// the first one that appears in GraphPhasor.PhasorColumns. For example, if PhasorColumns
        /// holds P_EXP_1 and P_IMP_1 but neither P_1 nor P_FUND_1, P_EXP_1 is chosen. The other
        /// power lists follow the same order for their channel.
        /// </summary>
        private static readonly List<string> _powerChannel1MagnitudeColumns = new List<string>
        {
            "P_1",
            "P_FUND_1",
            "P_EXP_1",
            "P_IMP_1",
        };

        /// <summary>
        /// Angle candidates are searched separately from the magnitude list, so if PhasorColumns
        /// holds P_1 and P_ANGLE_FUND_1 but not P_ANGLE_1, those two are paired.
        /// </summary>
        private static readonly List<string> _powerChannel1AngleColumns = new List<string>
        {
            "P_ANGLE_1",
            "P_ANGLE_FUND_1",
            "P_ANGLE_EXP_1",
            "P_ANGLE_IMP_1",
        };

        private static readonly List<string> _powerChannel2MagnitudeColumns = new List<string>
        {
            "P_2",
            "P_FUND_2",
            "P_EXP_2",
            "P_IMP_2",
        };

        private static readonly List<string> _powerChannel2AngleColumns = new List<string>
        {
            "P_ANGLE_2",
            "P_ANGLE_FUND_2",
            "P_ANGLE_EXP_2",
            "P_ANGLE_IMP_2",
        };

        private static readonly List<string> _powerChannel3MagnitudeColumns = new List<string>
        {
            "P_3",
            "P_FUND_3",
            "P_EXP_3",
            "P_IMP_3",
        };

        private static readonly List<string> _powerChannel3AngleColumns = new List<string>
        {
            "P_ANGLE_3",
            "P_ANGLE_FUND_3",
            "P_ANGLE_EXP_3",
            "P_ANGLE_IMP_3",
        };

        private static readonly List<string> _powerChannel4MagnitudeColumns = new List<string>
        {
            "P_4",
            "P_FUND_4",
            "P_EXP_4",
            "P_IMP_4",
        };

        private static readonly List<string> _powerChannel4AngleColumns = new List<string>
        {
            "P_ANGLE_4",
            "P_ANGLE_FUND_4",
            "P_ANGLE_EXP_4",
            "P_ANGLE_IMP_4",
        };

        /// <summary>
        /// The total lists are searched only in the Id 6 branch, which is also the only place that
        /// sets IsTotalVisible.
        /// </summary>
        private static readonly List<string> _powerTotalMagnitudeColumns = new List<string>
        {
            "P_TOTAL",
            "P_FUND_TOTAL",
            "P_EXP_TOTAL",
            "P_IMP_TOTAL",
        };

        private static readonly List<string> _powerTotalAngleColumns = new List<string>
        {
            "P_ANGLE_TOTAL",
            "P_ANGLE_FUND_TOTAL",
            "P_ANGLE_EXP_TOTAL",
            "P_ANGLE_IMP_TOTAL",
        };

        #region LineVoltageAndCurrent Columns
        /// <summary>
        /// Fixed names read by the VoltagePhasorChannel properties whatever the PhasorType;
        /// ResolveColumnNames never uses them. The angle names equal those in the fundamental set
        /// below, while the magnitude names differ (V_FUND_1 against V_FUND_MAG_1).
        /// </summary>
        private static readonly string _voltagePhasorChannel1MagnitudeColumn = "V_FUND_1";
        private static readonly string _voltagePhasorChannel1AngleColumn = "V_FUND_ANGLE_1";
        private static readonly string _voltagePhasorChannel2MagnitudeColumn = "V_FUND_2";
        private static readonly string _voltagePhasorChannel2AngleColumn = "V_FUND_ANGLE_2";
        private static readonly string _voltagePhasorChannel3MagnitudeColumn = "V_FUND_3";
        private static readonly string _voltagePhasorChannel3AngleColumn = "V_FUND_ANGLE_3";
        private static readonly string _voltagePhasorChannel4MagnitudeColumn = "V_FUND_4";
        private static readonly string _voltagePhasorChannel4AngleColumn = "V_FUND_ANGLE_4";


        /// <summary>
        /// Current counterparts of the set above, read only by the CurrentPhasorChannel properties.
        /// </summary>
        private static readonly string _currentPhasorChannel1MagnitudeColumn = "I_FUND_1";
        private static readonly string _currentPhasorChannel1AngleColumn = "I_FUND_ANGLE_1";
        private static readonly string _currentPhasorChannel2MagnitudeColumn = "I_FUND_2";
        private static readonly string _currentPhasorChannel2AngleColumn = "I_FUND_ANGLE_2";
        private static readonly string _currentPhasorChannel3MagnitudeColumn = "I_FUND_3";
        private static readonly string _currentPhasorChannel3AngleColumn = "I_FUND_ANGLE_3";
        private static readonly string _currentPhasorChannel4MagnitudeColumn = "I_FUND_4";
        private static readonly string _currentPhasorChannel4AngleColumn = "I_FUND_ANGLE_4";
        #endregion

        #region FundamentalPhasor Columns
        /// <summary>
        /// Chosen for Channel phasors when ParameterType.Id is 1 and assigned without checking
        /// PhasorColumns; a column absent from Data then shows as a zero phasor in CreatePhasor and
        /// as 0 in the maximum.
        /// </summary>
        private static readonly string _voltageFundamentalPhasorChannel1MagnitudeColumn = "V_FUND_MAG_1";
        private static readonly string _voltageFundamentalPhasorChannel1AngleColumn = "V_FUND_ANGLE_1";
        private static readonly string _voltageFundamentalPhasorChannel2MagnitudeColumn = "V_FUND_MAG_2";
        private static readonly string _voltageFundamentalPhasorChannel2AngleColumn = "V_FUND_ANGLE_2";
        private static readonly string _voltageFundamentalPhasorChannel3MagnitudeColumn = "V_FUND_MAG_3";
        private static readonly string _voltageFundamentalPhasorChannel3AngleColumn = "V_FUND_ANGLE_3";
        private static readonly string _voltageFundamentalPhasorChannel4MagnitudeColumn = "V_FUND_MAG_4";
        private static readonly string _voltageFundamentalPhasorChannel4AngleColumn = "V_FUND_ANGLE_4";

        /// <summary>
        /// Chosen for Channel phasors when ParameterType.Id is 2, under the same rule as the set
        /// above.
        /// </summary>
        private static readonly string _currentFundamentalPhasorChannel1MagnitudeColumn = "I_FUND_MAG_1";
        private static readonly string _currentFundamentalPhasorChannel1AngleColumn = "I_FUND_ANGLE_1";
        private static readonly string _currentFundamentalPhasorChannel2MagnitudeColumn = "I_FUND_MAG_2";
        private static readonly string _currentFundamentalPhasorChannel2AngleColumn = "I_FUND_ANGLE_2";
        private static readonly string _currentFundamentalPhasorChannel3MagnitudeColumn = "I_FUND_MAG_3";
        private static readonly string _currentFundamentalPhasorChannel3AngleColumn = "I_FUND_ANGLE_3";
        private static readonly string _currentFundamentalPhasorChannel4MagnitudeColumn = "I_FUND_MAG_4";
        private static readonly string _currentFundamentalPhasorChannel4AngleColumn = "I_FUND_ANGLE_4";
        #endregion

        #region PhasorGraph Columns
        /// <summary>
        /// Sequence names read by the sequence properties; the magnitude names also feed the Single
        /// and Dual maximum calculations, which index Data by these names directly.
        /// </summary>
        private static readonly string _voltagePositiveSequenceMagnitudeColumn = "V_POS_MAG";
        private static readonly string _voltagePositiveSequenceAngleColumn = "V_POS_ANG";
        private static readonly string _voltageNegativeSequenceMagnitudeColumn = "V_NEG_MAG";
        private static readonly string _voltageNegativeSequenceAngleColumn = "V_NEG_ANG";
        private static readonly string _voltageZeroSequenceMagnitudeColumn = "V_ZERO_MAG";
        private static readonly string _voltageZeroSequenceAngleColumn = "V_ZERO_ANG";

        /// <summary>
        /// Each current name here is paired with its voltage name above in the Dual calculations,
        /// which keep the larger of the two maxima.
        /// </summary>
        private static readonly string _currentPositiveSequenceMagnitudeColumn = "I_POS_MAG";
        private static readonly string _currentPositiveSequenceAngleColumn = "I_POS_ANG";
        private static readonly string _currentNegativeSequenceMagnitudeColumn = "I_NEG_MAG";
        private static readonly string _currentNegativeSequenceAngleColumn = "I_NEG_ANG";
        private static readonly string _currentZeroSequenceMagnitudeColumn = "I_ZERO_MAG";
        private static readonly string _currentZeroSequenceAngleColumn = "I_ZERO_ANG";
        #endregion


        /// <summary>
        /// Axis scale for Channel phasors: the largest absolute value over the resolved channel
        /// magnitude columns.
        /// </summary>
        private double _maximumMagnitude;
        /// <summary>
        /// The three sequence scales are filled only for DualSequence and SingleSequence types and
        /// stay 0 for Channel types.
        /// </summary>
        private double _positiveMaximumMagnitude;
        private double _negativeMaximumMagnitude;
        private double _zeroMaximumMagnitude;
        private PhasorType _phasorType;
        private GraphPhasor _graphPhasor;
        /// <summary>
        /// Sample position into every Data column; only Update sets it, so each getter reads
        /// position 0 until the first Update.
        /// </summary>
        private int _index;
        /// <summary>
        /// Resolved names behind the Channel properties; they stay null for sequence types and for
        /// Ids the switch does not match, and CreatePhasor turns null into a zero phasor.
        /// </summary>
        private string _channel1MagColumn;
        private string _channel1AngColumn;
        private string _channel2MagColumn;
        private string _channel2AngColumn;
        private string _channel3MagColumn;
        private string _channel3AngColumn;
        private string _channel4MagColumn;
        private string _channel4AngColumn;
        private string _channelTotalMagColumn;
        private string _channelTotalAngColumn;
        /// <summary>
        /// True only after the Id 6 branch; it decides whether the total column enters the maximum,
        /// whether Update notifies ChannelTotal, and the total column width.
        /// </summary>
        private bool _isTotalVisible;

        private bool _isCurrent;
        private bool _isVoltage;
        private string _phasorTitle;
        private string _channel1Title;
        private string _channel2Title;
        private string _channel3Title;
        private string _channel4Title;
        private string _channelTotalTitle;
        /// <summary>
        /// Star width when the total is shown, Auto otherwise; written together with _minWidth.
        /// </summary>
        private GridLength _channelTotalWidth;
        private double _minWidth;
        private string _channelTitleUnit;

        #endregion

        #region Constructors

        /// <summary>
        /// Both fields are assigned before ResolveColumnNames because it reads PhasorType (backed
        /// by _phasorType) and _graphPhasor throughout; a null graphPhasor fails at the first line.
        /// </summary>
        public PhasorModel(GraphPhasor graphPhasor)
        {
            _phasorType = graphPhasor.PhasorType;
            _graphPhasor = graphPhasor;

            ResolveColumnNames();
        }

        #endregion

        /// <summary>
        /// Builds all derived state once, from the constructor. Each case writes only the values
        /// for its type; a PhasorType value not listed leaves the column names null and the maxima
        /// 0.
        /// </summary>
        private void ResolveColumnNames()
        {
            switch (PhasorType)
            {
                case PhasorType.Channel:
                    // Id 6 resolves each column by priority search against PhasorColumns and is
                    // the only branch with a total channel.
                    if (_graphPhasor.Config.ParameterType.Id == 6)
                    {
                        _channel1MagColumn = _powerChannel1MagnitudeColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channel1AngColumn = _powerChannel1AngleColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channel2MagColumn = _powerChannel2MagnitudeColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channel2AngColumn = _powerChannel2AngleColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channel3MagColumn = _powerChannel3MagnitudeColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channel3AngColumn = _powerChannel3AngleColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channel4MagColumn = _powerChannel4MagnitudeColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channel4AngColumn = _powerChannel4AngleColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channelTotalMagColumn = _powerTotalMagnitudeColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        _channelTotalAngColumn = _powerTotalAngleColumns.FirstOrDefault(c => _graphPhasor.PhasorColumns.Contains(c));
                        // Set before CalculateChannelMaximumMagnitude, which adds the total column
                        // only when this flag is true, and before the width lines that read it.
                        IsTotalVisible = true;
                    }
                    else if (_graphPhasor.Config.ParameterType.Id == 1)
                    {
                        _channel1MagColumn = _voltageFundamentalPhasorChannel1MagnitudeColumn;
                        _channel1AngColumn = _voltageFundamentalPhasorChannel1AngleColumn;
                        _channel2MagColumn = _voltageFundamentalPhasorChannel2MagnitudeColumn;
                        _channel2AngColumn = _voltageFundamentalPhasorChannel2AngleColumn;
                        _channel3MagColumn = _voltageFundamentalPhasorChannel3MagnitudeColumn;
                        _channel3AngColumn = _voltageFundamentalPhasorChannel3AngleColumn;
                        _channel4MagColumn = _voltageFundamentalPhasorChannel4MagnitudeColumn;
                        _channel4AngColumn = _voltageFundamentalPhasorChannel4AngleColumn;
                    }
                    else if (_graphPhasor.Config.ParameterType.Id == 2)
                    {
                        _channel1MagColumn = _currentFundamentalPhasorChannel1MagnitudeColumn;
                        _channel1AngColumn = _currentFundamentalPhasorChannel1AngleColumn;
                        _channel2MagColumn = _currentFundamentalPhasorChannel2MagnitudeColumn;
                        _channel2AngColumn = _currentFundamentalPhasorChannel2AngleColumn;
                        _channel3MagColumn = _currentFundamentalPhasorChannel3MagnitudeColumn;
                        _channel3AngColumn = _currentFundamentalPhasorChannel3AngleColumn;
                        _channel4MagColumn = _currentFundamentalPhasorChannel4MagnitudeColumn;
                        _channel4AngColumn = _currentFundamentalPhasorChannel4AngleColumn;
                    }

                    // Runs after the names are chosen because it reads them; for an Id matched by
                    // no branch all names are null and the result is 0.
                    MaximumMagnitude = CalculateChannelMaximumMagnitude();

                    // Every title is a resource string formatted with the parameter type's SI
                    // value, so the text follows ParameterType rather than fixed units.
                    ChannelTitleUnit = string.Format("[{0}]", _graphPhasor.Config.ParameterType.SI);
                    Channel1Title = string.Format(ApplicationStrings.Graphs_Phasor_Channel_1, _graphPhasor.Config.ParameterType.SI);
                    Channel2Title = string.Format(ApplicationStrings.Graphs_Phasor_Channel_2, _graphPhasor.Config.ParameterType.SI);
                    Channel3Title = string.Format(ApplicationStrings.Graphs_Phasor_Channel_3, _graphPhasor.Config.ParameterType.SI);
                    Channel4Title = string.Format(ApplicationStrings.Graphs_Phasor_Channel_4, _graphPhasor.Config.ParameterType.SI);
                    ChannelTotalTitle = string.Format(ApplicationStrings.Graphs_Phasor_Channel_Total, _graphPhasor.Config.ParameterType.SI);
                    // With a total column the layout gains a star-sized column and a wider
                    // minimum, 960 rather than 808.
                    ChannelTotalWidth = IsTotalVisible ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;
                    MinWidth = IsTotalVisible ? 960 : 808;

                    break;

                // One scale per sequence is shared by voltage and current, so both are drawn
                // against the same axis.
                case PhasorType.DualSequence:
                    PositiveMaximumMagnitude = CalculateDualPositiveSequenceMaximumMagnitude();
                    NegativeMaximumMagnitude = CalculateDualNegativeSequenceMaximumMagnitude();
                    ZeroMaximumMagnitude = CalculateDualZeroSequenceMaximumMagnitude();
                    break;

                case PhasorType.SingleSequence:
                    // Voltage or current is chosen by Id, with the matching flag and title; any
                    // other Id leaves both flags false and all three maxima 0.
                    if (_graphPhasor.Config.ParameterType.Id == 1)
                    {
                        IsVoltage = true;
                        PhasorTitle = ApplicationStrings.Graphs_Phasor_Voltage;
                        PositiveMaximumMagnitude = CalculateSingleMaximumMagnitude(_voltagePositiveSequenceMagnitudeColumn);
                        NegativeMaximumMagnitude = CalculateSingleMaximumMagnitude(_voltageNegativeSequenceMagnitudeColumn);
                        ZeroMaximumMagnitude = CalculateSingleMaximumMagnitude(_voltageZeroSequenceMagnitudeColumn);
                    }
                    else if (_graphPhasor.Config.ParameterType.Id == 2)
                    {
                        IsCurrent = true;
                        PhasorTitle = ApplicationStrings.Graphs_Phasor_Current;
                        PositiveMaximumMagnitude = CalculateSingleMaximumMagnitude(_currentPositiveSequenceMagnitudeColumn);
                        NegativeMaximumMagnitude = CalculateSingleMaximumMagnitude(_currentNegativeSequenceMagnitudeColumn);
                        ZeroMaximumMagnitude = CalculateSingleMaximumMagnitude(_currentZeroSequenceMagnitudeColumn);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the largest signed value in the named column when Data has any entries, else 0;
        /// unlike the Channel calculation, negative values do not count by size.
        /// </summary>
        private double CalculateSingleMaximumMagnitude(string column)
        {
            double max = 0;

            if (_graphPhasor.Data.Count > 0)
            {
                double max1 = _graphPhasor.Data[column].Max();
                return max1;
            }

            return max;
        }

        /// <summary>
        /// Takes the larger of the voltage and current positive-sequence maxima: column maxima of
        /// 231.5 and 4.2 give 231.5. Returns 0 when Data is empty.
        /// </summary>
        private double CalculateDualPositiveSequenceMaximumMagnitude()
        {
            double max = 0;

            if (_graphPhasor.Data.Count > 0)
            {
                double max1 = _graphPhasor.Data[_voltagePositiveSequenceMagnitudeColumn].Max();
                double max2 = _graphPhasor.Data[_currentPositiveSequenceMagnitudeColumn].Max();
                List<double> values = new List<double>() { max1, max2};
                max = values.Max();
            }

            return max;
        }

        /// <summary>
        /// Same pattern as the positive case, over the two negative-sequence columns.
        /// </summary>
        private double CalculateDualNegativeSequenceMaximumMagnitude()
        {
            double max = 0;

            if (_graphPhasor.Data.Count > 0)
            {
                double max1 = _graphPhasor.Data[_voltageNegativeSequenceMagnitudeColumn].Max();
                double max2 = _graphPhasor.Data[_currentNegativeSequenceMagnitudeColumn].Max();
                List<double> values = new List<double>() { max1, max2 };
                max = values.Max();
            }

            return max;
        }

        /// <summary>
        /// Same pattern again, over the two zero-sequence columns.
        /// </summary>
        private double CalculateDualZeroSequenceMaximumMagnitude()
        {
            double max = 0;

            if (_graphPhasor.Data.Count > 0)
            {
                double max1 = _graphPhasor.Data[_voltageZeroSequenceMagnitudeColumn].Max();
                double max2 = _graphPhasor.Data[_currentZeroSequenceMagnitudeColumn].Max();
                List<double> values = new List<double>() { max1, max2 };
                max = values.Max();
            }

            return max;
        }

        /// <summary>
        /// Builds the Channel scale from absolute maxima, so sign is ignored: channel results of
        /// 120, 80, 0 and 0 plus a total column whose largest absolute value is 150 give 150. The
        /// list holds at least four entries, so values.Max always has values to compare.
        /// </summary>
        private double CalculateChannelMaximumMagnitude()
        {
            double max = 0;

            if (_graphPhasor.Data.Count > 0)
            {
                List<double> values = new List<double>();
                values.Add(CalculateColumnAbsoluteMaximum(_channel1MagColumn));
                values.Add(CalculateColumnAbsoluteMaximum(_channel2MagColumn));
                values.Add(CalculateColumnAbsoluteMaximum(_channel3MagColumn));
                values.Add(CalculateColumnAbsoluteMaximum(_channel4MagColumn));

                if (IsTotalVisible)
                {
                    values.Add(CalculateColumnAbsoluteMaximum(_channelTotalMagColumn));
                }
                max = values.Max();
            }

            return max;
        }

        /// <summary>
        /// This returns the largest absolute value in one column, or 0 when the column is unset or
        /// absent from the data.
        /// </summary>
        private double CalculateColumnAbsoluteMaximum(string column)
        {
            if (string.IsNullOrEmpty(column) || !_graphPhasor.Data.ContainsKey(column))
            {
                return 0;
            }

            // A column holding -12.5, 3 and 10 yields 12.5, because each value's sign is dropped
            // before comparing.
            return _graphPhasor.Data[column].Max(c => Math.Abs(c));
        }

        #region Properties

        public GraphPhasor GraphPhasor
        {
            get { return _graphPhasor; }
        }

        /// <summary>
        /// Current sample position, read by CreatePhasor for every phasor property.
        /// </summary>
        public int Index
        {
            get { return _index; }
        }

        public PhasorType PhasorType
        {
            get { return _phasorType; }
        }

        /// <summary>
        /// Recomputed on each read from Data at Index; Update raises the notification that makes
        /// the view read it again.
        /// </summary>
        public Phasor Channel1
        {
            get { return CreatePhasor(_channel1MagColumn, _channel1AngColumn); }
        }

        public Phasor Channel2
        {
            get { return CreatePhasor(_channel2MagColumn, _channel2AngColumn); }
        }

        public Phasor Channel3
        {
            get { return CreatePhasor(_channel3MagColumn, _channel3AngColumn); }
        }

        public Phasor Channel4
        {
            get { return CreatePhasor(_channel4MagColumn, _channel4AngColumn); }
        }

        /// <summary>
        /// Update notifies this only when IsTotalVisible is true, though a read at any time still
        /// returns a value.
        /// </summary>
        public Phasor ChannelTotal
        {
            get { return CreatePhasor(_channelTotalMagColumn, _channelTotalAngColumn); }
        }

        /// <summary>
        /// Unlike most setters here, notifies only when the value actually changes.
        /// </summary>
        public bool IsTotalVisible
        {
            get 
            { 
                return _isTotalVisible;
            }
            set
            {
                if (_isTotalVisible != value)
                {
                    _isTotalVisible = value;
                    NotifyOfPropertyChange(() => IsTotalVisible);
                }
            }
        }

        /// <summary>
        /// Reads the fixed V_FUND names whatever the PhasorType, so a GraphPhasor without those
        /// columns gives a zero phasor.
        /// </summary>
        public Phasor VoltagePhasorChannel1
        {
            get { return CreatePhasor(_voltagePhasorChannel1MagnitudeColumn, _voltagePhasorChannel1AngleColumn); }
        }

        public Phasor VoltagePhasorChannel2
        {
            get { return CreatePhasor(_voltagePhasorChannel2MagnitudeColumn, _voltagePhasorChannel2AngleColumn); }
        }

        public Phasor VoltagePhasorChannel3
        {
            get { return CreatePhasor(_voltagePhasorChannel3MagnitudeColumn, _voltagePhasorChannel3AngleColumn); }
        }

        public Phasor VoltagePhasorChannel4
        {
            get { return CreatePhasor(_voltagePhasorChannel4MagnitudeColumn, _voltagePhasorChannel4AngleColumn); }
        }

        /// <summary>
        /// Current counterpart of the voltage properties, with the same zero-phasor result when its
        /// columns are absent.
        /// </summary>
        public Phasor CurrentPhasorChannel1
        {
            get { return CreatePhasor(_currentPhasorChannel1MagnitudeColumn, _currentPhasorChannel1AngleColumn); }
        }

        public Phasor CurrentPhasorChannel2
        {
            get { return CreatePhasor(_currentPhasorChannel2MagnitudeColumn, _currentPhasorChannel2AngleColumn); }
        }

        public Phasor CurrentPhasorChannel3
        {
            get { return CreatePhasor(_currentPhasorChannel3MagnitudeColumn, _currentPhasorChannel3AngleColumn); }
        }

        public Phasor CurrentPhasorChannel4
        {
            get { return CreatePhasor(_currentPhasorChannel4MagnitudeColumn, _currentPhasorChannel4AngleColumn); }
        }

        /// <summary>
        /// Sequence phasors read fixed names; a Channel-type GraphPhasor lacking these columns gets
        /// zero phasors.
        /// </summary>
        public Phasor VoltagePositiveSequence
        {
            get { return CreatePhasor(_voltagePositiveSequenceMagnitudeColumn, _voltagePositiveSequenceAngleColumn); }
        }

        public Phasor VoltageNegativeSequence
        {
            get { return CreatePhasor(_voltageNegativeSequenceMagnitudeColumn, _voltageNegativeSequenceAngleColumn); }
        }

        public Phasor VoltageZeroSequence
        {
            get { return CreatePhasor(_voltageZeroSequenceMagnitudeColumn, _voltageZeroSequenceAngleColumn); }
        }

        public Phasor CurrentPositiveSequence
        {
            get { return CreatePhasor(_currentPositiveSequenceMagnitudeColumn, _currentPositiveSequenceAngleColumn); }
        }

        public Phasor CurrentNegativeSequence
        {
            get { return CreatePhasor(_currentNegativeSequenceMagnitudeColumn, _currentNegativeSequenceAngleColumn); }
        }

        public Phasor CurrentZeroSequence
        {
            get { return CreatePhasor(_currentZeroSequenceMagnitudeColumn, _currentZeroSequenceAngleColumn); }
        }

        /// <summary>
        /// Notifies on every assignment, even an unchanged value; the maximum properties are
        /// written only from ResolveColumnNames.
        /// </summary>
        public double MaximumMagnitude
        {
            get { return _maximumMagnitude; }
            set
            {
                _maximumMagnitude = value;
                NotifyOfPropertyChange(() => MaximumMagnitude);
            }
        }

        public double PositiveMaximumMagnitude
        {
            get { return _positiveMaximumMagnitude; }
            set
            {
                _positiveMaximumMagnitude = value;
                NotifyOfPropertyChange(() => PositiveMaximumMagnitude);
            }
        }
        public double NegativeMaximumMagnitude
        {
            get { return _negativeMaximumMagnitude; }
            set
            {
                _negativeMaximumMagnitude = value;
                NotifyOfPropertyChange(() => NegativeMaximumMagnitude);
            }
        }
        public double ZeroMaximumMagnitude
        {
            get { return _zeroMaximumMagnitude; }
            set
            {
                _zeroMaximumMagnitude = value;
                NotifyOfPropertyChange(() => ZeroMaximumMagnitude);
            }
        }

        /// <summary>
        /// IsVoltage and IsCurrent are set only in the SingleSequence case, at most one of them,
        /// and stay false otherwise.
        /// </summary>
        public bool IsVoltage
        {
            get { return _isVoltage; }
            set { _isVoltage = value; NotifyOfPropertyChange(() => IsVoltage); }
        }

        public bool IsCurrent
        {
            get { return _isCurrent; }
            set { _isCurrent = value; NotifyOfPropertyChange(() => IsCurrent); }
        }

        public string PhasorTitle
        {
            get { return _phasorTitle; }
            set { _phasorTitle = value; NotifyOfPropertyChange(() => PhasorTitle); }
        }

        /// <summary>
        /// Holds the SI value in square brackets, for example [V] when SI is V; unlike the title
        /// properties, its setter raises no change notification.
        /// </summary>
        public string ChannelTitleUnit
        {
            get { return _channelTitleUnit; }
            set { _channelTitleUnit = value; }
        }

        public string Channel1Title
        {
            get { return _channel1Title; }
            set { _channel1Title = value; NotifyOfPropertyChange(() => Channel1Title); }
        }

        public string Channel2Title
        {
            get { return _channel2Title; }
            set { _channel2Title = value; NotifyOfPropertyChange(() => Channel2Title); }
        }

        public string Channel3Title
        {
            get { return _channel3Title; }
            set { _channel3Title = value; NotifyOfPropertyChange(() => Channel3Title); }
        }

        public string Channel4Title
        {
            get { return _channel4Title; }
            set { _channel4Title = value; NotifyOfPropertyChange(() => Channel4Title); }
        }

        public string ChannelTotalTitle
        {
            get { return _channelTotalTitle; }
            set { _channelTotalTitle = value; NotifyOfPropertyChange(() => ChannelTotalTitle); }
        }

        /// <summary>
        /// Star or Auto depending on IsTotalVisible, written once by ResolveColumnNames.
        /// </summary>
        public GridLength ChannelTotalWidth
        {
            get { return _channelTotalWidth; }
            set 
            { 
                _channelTotalWidth = value; 
                NotifyOfPropertyChange(() => ChannelTotalWidth); }
        }

        /// <summary>
        /// 960 with a total column and 808 without, written once by ResolveColumnNames.
        /// </summary>
        public double MinWidth
        {
            get { return _minWidth; }
            set { _minWidth = value; NotifyOfPropertyChange(() => MinWidth); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Moves Index to the position of timestamp in TimestampsLocal, then notifies every phasor
        /// property so bound views fetch values at the new position. If TimestampsLocal holds t0,
        /// t1 and t2 and timestamp equals t1, Index becomes 1 and Channel1 then reads element 1 of
        /// its magnitude and angle columns. All groups are notified whatever the PhasorType.
        /// </summary>
        public void Update(DateTime timestamp)
        {
            // Index is assigned before any notification so handlers that read the properties see
            // the new position.
            _index = _graphPhasor.TimestampsLocal.IndexOf(timestamp);

            NotifyOfPropertyChange(() => Channel1);
            NotifyOfPropertyChange(() => Channel2);
            NotifyOfPropertyChange(() => Channel3);
            NotifyOfPropertyChange(() => Channel4);
            if (IsTotalVisible)
            {
                NotifyOfPropertyChange(() => ChannelTotal);
            }
            NotifyOfPropertyChange(() => VoltagePhasorChannel1);
            NotifyOfPropertyChange(() => VoltagePhasorChannel2);
            NotifyOfPropertyChange(() => VoltagePhasorChannel3);
            NotifyOfPropertyChange(() => VoltagePhasorChannel4);
            NotifyOfPropertyChange(() => CurrentPhasorChannel1);
            NotifyOfPropertyChange(() => CurrentPhasorChannel2);
            NotifyOfPropertyChange(() => CurrentPhasorChannel3);
            NotifyOfPropertyChange(() => CurrentPhasorChannel4);
            NotifyOfPropertyChange(() => VoltagePositiveSequence);
            NotifyOfPropertyChange(() => VoltageNegativeSequence);
            NotifyOfPropertyChange(() => VoltageZeroSequence);
            NotifyOfPropertyChange(() => CurrentPositiveSequence);
            NotifyOfPropertyChange(() => CurrentNegativeSequence);
            NotifyOfPropertyChange(() => CurrentZeroSequence);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns Phasor(0, 0) unless both names are set, Data is non-empty and holds both
        /// columns; only then are values read at Index. Magnitude and angle come from the same
        /// position, so the two columns are taken to line up sample for sample.
        /// </summary>
        private Phasor CreatePhasor(string magColumn, string angColumn)
        {
            double magnitude = 0;
            double angle = 0;

            // Together these checks make a null name, empty Data or a missing column yield the
            // zero phasor instead of a failed lookup.
            if (!string.IsNullOrEmpty(magColumn) &&
                !string.IsNullOrEmpty(angColumn) &&
                _graphPhasor.Data.Count > 0 &&
                _graphPhasor.Data.ContainsKey(magColumn) &&
                _graphPhasor.Data.ContainsKey(angColumn))
            {
                magnitude = _graphPhasor.Data[magColumn][Index];
                angle = _graphPhasor.Data[angColumn][Index];
            }

            return new Phasor(magnitude, angle);
        }

        #endregion
    }
}
