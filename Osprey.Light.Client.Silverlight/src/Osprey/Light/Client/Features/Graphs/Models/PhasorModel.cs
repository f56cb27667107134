/*
 * Turns one GraphPhasor's sampled columns into bindable phasor values and chart settings for a
 * phasor graph view. The constructor stores the GraphPhasor and runs ResolveColumnNames, which
 * branches on PhasorType and on the parameter type Id. Those branches pick magnitude and angle
 * column names, compute the magnitude scales, and set titles and layout widths. Each phasor
 * property builds a fresh Phasor through CreatePhasor from two columns at the current Index, so
 * nothing is cached between reads. Update moves Index to a timestamp's position and raises change
 * notifications so bound views read the phasors again at that sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Dto;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.TableChanges.Models;
using Osprey.Light.Client.Features.Tables.Models;
using System.Windows;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    /// <summary>
    /// Extends Caliburn.Micro's PropertyChangedBase, whose NotifyOfPropertyChange raises
    /// PropertyChanged with the property name taken from the lambda; that is how bound views learn
    /// to re-read values.
    /// </summary>
    public class PhasorModel : PropertyChangedBase
    {
        #region Properties

        /// <summary>
        /// The object given to the constructor; it supplies the Data, PhasorColumns,
        /// TimestampsLocal and Config read throughout this class.
        /// </summary>
        public GraphPhasor GraphPhasor { get { return _graphPhasor; } }

        /// <summary>
        /// Sample position used by CreatePhasor for every column read. It is 0 until Update runs,
        /// so phasor properties read before then show the first sample.
        /// </summary>
        public int Index { get { return _index; } }

        /// <summary>
        /// Copied from the GraphPhasor in the constructor and not assigned anywhere else; it
        /// selects the branch taken in ResolveColumnNames.
        /// </summary>
        public PhasorType PhasorType { get { return _phasorType; } }

        /// <summary>
        /// Channel1 to Channel4 and ChannelTotal use the column names chosen in ResolveColumnNames.
        /// Those names are assigned only for PowerPhasor, so for other phasor types they stay null
        /// and each of these properties returns a zero phasor.
        /// </summary>
        public Phasor Channel1
        {
            get
            {
                return CreatePhasor(_channel1MagColumn, _channel1AngColumn);
            }
        }

        public Phasor Channel2
        {
            get
            {
                return CreatePhasor(_channel2MagColumn, _channel2AngColumn);
            }
        }

        public Phasor Channel3
        {
            get
            {
                return CreatePhasor(_channel3MagColumn, _channel3AngColumn);
            }
        }

        public Phasor Channel4
        {
            get
            {
                return CreatePhasor(_channel4MagColumn, _channel4AngColumn);
            }
        }

        public Phasor ChannelTotal
        {
            get
            {
                return CreatePhasor(_channelTotalMagColumn, _channelTotalAngColumn);
            }
        }

        /// <summary>
        /// Set to true only in the Active Power branch of ResolveColumnNames; otherwise it keeps
        /// the field default false. It decides whether the total channel counts toward
        /// MaximumMagnitude, is notified in Update, and widens the layout. Unlike most setters
        /// here, it raises a notification only when the value changes.
        /// </summary>
        public bool IsTotalVisible
        {
            set
            {
                if (_isTotalVisible != value)
                {
                    _isTotalVisible = value;
                    NotifyOfPropertyChange(() => IsTotalVisible);
                }
            }

            get
            {
                return _isTotalVisible;
            }
        }

        /// <summary>
        /// The four voltage and four current channel properties read fixed column names rather than
        /// resolved ones, so they give values whatever the PhasorType, provided Data holds the
        /// columns. Their magnitude names differ from the ones the PowerPhasor voltage and current
        /// branches select, while the angle names are the same.
        /// </summary>
        public Phasor VoltagePhasorChannel1
        {
            get
            {
                return CreatePhasor(_voltagePhasorChannel1MagnitudeColumn, _voltagePhasorChannel1AngleColumn);
            }
        }

        public Phasor VoltagePhasorChannel2
        {
            get
            {
                return CreatePhasor(_voltagePhasorChannel2MagnitudeColumn, _voltagePhasorChannel2AngleColumn);
            }
        }

        public Phasor VoltagePhasorChannel3
        {
            get
            {
                return CreatePhasor(_voltagePhasorChannel3MagnitudeColumn, _voltagePhasorChannel3AngleColumn);
            }
        }

        public Phasor VoltagePhasorChannel4
        {
            get
            {
                return CreatePhasor(_voltagePhasorChannel4MagnitudeColumn, _voltagePhasorChannel4AngleColumn);
            }
        }

        public Phasor CurrentPhasorChannel1
        {
            get
            {
                return CreatePhasor(_currentPhasorChannel1MagnitudeColumn, _currentPhasorChannel1AngleColumn);
            }
        }

        public Phasor CurrentPhasorChannel2
        {
            get
            {
                return CreatePhasor(_currentPhasorChannel2MagnitudeColumn, _currentPhasorChannel2AngleColumn);
            }
        }

        public Phasor CurrentPhasorChannel3
        {
            get
            {
                return CreatePhasor(_currentPhasorChannel3MagnitudeColumn, _currentPhasorChannel3AngleColumn);
            }
        }

        public Phasor CurrentPhasorChannel4
        {
            get
            {
                return CreatePhasor(_currentPhasorChannel4MagnitudeColumn, _currentPhasorChannel4AngleColumn);
            }
        }

        /// <summary>
        /// The six sequence properties read fixed magnitude and angle columns; their scales come
        /// from the single or dual maximum methods depending on PhasorType.
        /// </summary>
        public Phasor VoltagePositiveSequence
        {
            get
            {
                return CreatePhasor(_voltagePositiveSequenceMagnitudeColumn, _voltagePositiveSequenceAngleColumn);
            }
        }

        public Phasor VoltageNegativeSequence
        {
            get
            {
                return CreatePhasor(_voltageNegativeSequenceMagnitudeColumn, _voltageNegativeSequenceAngleColumn);
            }
        }

        public Phasor VoltageZeroSequence
        {
            get
            {
                return CreatePhasor(_voltageZeroSequenceMagnitudeColumn, _voltageZeroSequenceAngleColumn);
            }
        }

        public Phasor CurrentPositiveSequence
        {
            get
            {
                return CreatePhasor(_currentPositiveSequenceMagnitudeColumn, _currentPositiveSequenceAngleColumn);
            }
        }

        public Phasor CurrentNegativeSequence
        {
            get
            {
                return CreatePhasor(_currentNegativeSequenceMagnitudeColumn, _currentNegativeSequenceAngleColumn);
            }
        }

        public Phasor CurrentZeroSequence
        {
            get
            {
                return CreatePhasor(_currentZeroSequenceMagnitudeColumn, _currentZeroSequenceAngleColumn);
            }
        }

        /// <summary>
        /// Common scale for Channel1 to Channel4 and, when shown, ChannelTotal; set only in the
        /// PowerPhasor branch and left at 0 otherwise.
        /// </summary>
        public double MaximumMagnitude                                  
        {
            set
            {
                _maximumMagnitude = value;
                NotifyOfPropertyChange(() => MaximumMagnitude);
            }

            get
            {
                return _maximumMagnitude;
            }
        }

        /// <summary>
        /// Positive, negative and zero sequence scales, set for SequencePhasor and
        /// DualSequencePhasor. Each stays 0 for other types, and also for a SequencePhasor whose
        /// parameter type Id is neither 1 nor 2.
        /// </summary>
        public double PositiveMaximumMagnitude
        {
            set
            {
                _positiveMaximumMagnitude = value;
                NotifyOfPropertyChange(() => PositiveMaximumMagnitude);
            }

            get
            {
                return _positiveMaximumMagnitude;
            }
        }

        public double NegativeMaximumMagnitude
        {
            set
            {
                _negativeMaximumMagnitude = value;
                NotifyOfPropertyChange(() => NegativeMaximumMagnitude);
            }

            get
            {
                return _negativeMaximumMagnitude;
            }
        }

        public double ZeroMaximumMagnitude
        {
            set
            {
                _zeroMaximumMagnitude = value;
                NotifyOfPropertyChange(() => ZeroMaximumMagnitude);
            }

            get
            {
                return _zeroMaximumMagnitude;
            }
        }

        /// <summary>
        /// IsVoltage and IsCurrent are set only in the SequencePhasor branch, and the constructor
        /// sets at most one of them; both stay false for other phasor types.
        /// </summary>
        public bool IsVoltage
        {
            set
            {
                _isVoltage = value;
                NotifyOfPropertyChange(() => IsVoltage);
            }

            get
            {
                return _isVoltage;
            }
        }

        public bool IsCurrent
        {
            set
            {
                _isCurrent = value;
                NotifyOfPropertyChange(() => IsCurrent);
            }

            get
            {
                return _isCurrent;
            }
        }

        public string PhasorTitle
        {
            set
            {
                _phasorTitle = value;
                NotifyOfPropertyChange(() => PhasorTitle);
            }

            get
            {
                return _phasorTitle;
            }
        }

        /// <summary>
        /// Holds the SI unit wrapped in brackets, set in the PowerPhasor branch. This setter raises
        /// no change notification, so a view bound to it sees the value present when it first reads
        /// it.
        /// </summary>
        public string ChannelTitleUnit
        {
            set
            {
                _channelTitleUnit = value;
            }

            get
            {
                return _channelTitleUnit;
            }
        }

        /// <summary>
        /// Channel titles are filled only in the PowerPhasor branch by formatting resource strings
        /// with the SI unit as argument; other phasor types leave them null.
        /// </summary>
        public string Channel1Title
        {
            set
            {
                _channel1Title = value;
                NotifyOfPropertyChange(() => Channel1Title);
            }

            get
            {
                return _channel1Title;
            }
        }

        public string Channel2Title
        {
            set
            {
                _channel2Title = value;
                NotifyOfPropertyChange(() => Channel2Title);
            }

            get
            {
                return _channel2Title;
            }
        }

        public string Channel3Title
        {
            set
            {
                _channel3Title = value;
                NotifyOfPropertyChange(() => Channel3Title);
            }

            get
            {
                return _channel3Title;
            }
        }

        public string Channel4Title
        {
            set
            {
                _channel4Title = value;
                NotifyOfPropertyChange(() => Channel4Title);
            }

            get
            {
                return _channel4Title;
            }
        }

        public string ChannelTotalTitle
        {
            set
            {
                _channelTotalTitle = value;
                NotifyOfPropertyChange(() => ChannelTotalTitle);
            }

            get
            {
                return _channelTotalTitle;
            }
        }

        /// <summary>
        /// Star width when the total channel is visible, so the total column takes the remaining
        /// space, and Auto otherwise; chosen in the PowerPhasor branch after IsTotalVisible is
        /// settled.
        /// </summary>
        public GridLength ChannelTotalWidth
        {
            set
            {
                _channelTotalWidth = value;
                NotifyOfPropertyChange(() => ChannelTotalWidth);
            }

            get
            {
                return _channelTotalWidth;
            }
        }

        /// <summary>
        /// Layout minimum of 960 when the total channel is shown and 808 when not; set only for
        /// PowerPhasor and left at 0 for other types.
        /// </summary>
        public double MinWidth
        {
            set
            {
                _minWidth = value;
                NotifyOfPropertyChange(() => MinWidth);
            }

            get
            {
                return _minWidth;
            }
        }
        #endregion Properties

        /// <summary>
        /// Column choices, scales and titles are settled here and not recomputed later; only the
        /// phasor values read Data afresh on each access. A null argument fails on the first line
        /// with a NullReferenceException.
        /// </summary>
        public PhasorModel(GraphPhasor graphPhasor)
        {
            
            // Both fields must be assigned before ResolveColumnNames, which switches on PhasorType
            // and reads _graphPhasor in each case it handles.
            _phasorType = graphPhasor.PhasorType;
            _graphPhasor = graphPhasor;

            ResolveColumnNames();
        }

        /// <summary>
        /// Configures the instance for its PhasorType. A PhasorType outside the three handled cases
        /// leaves every resolved column, scale and title at its default, so only the properties
        /// reading fixed column names can show data.
        /// </summary>
        private void ResolveColumnNames()
        {
            switch (PhasorType)
            {
                // The parameter type Id selects the column set: Id 6 looks up power columns, while
                // Id 1 and Id 2 take the fixed fundamental voltage or current names. The scale,
                // title and width steps after the if chain run for any Id.
                case PhasorType.PowerPhasor:                    
                    if (_graphPhasor.Config.ParameterType.Id == 6) // Active Power
                    {
                        // Each candidate list is searched in its listed order and the first name
                        // present in PhasorColumns wins, so with both "P_FUND_1" and "P_EXP_1"
                        // present, "P_FUND_1" is chosen. When no candidate is present,
                        // FirstOrDefault gives null and CreatePhasor returns a zero phasor for
                        // that channel.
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
                        // Set before the scale and width steps below, since both read it; the
                        // total column then counts toward MaximumMagnitude.
                        IsTotalVisible = true;
                    }
                    else if (_graphPhasor.Config.ParameterType.Id == 1) // Voltage
                    {
                        // The voltage and current branches assign names without consulting
                        // PhasorColumns, so the chosen columns are not checked against what the
                        // GraphPhasor lists.
                        _channel1MagColumn = _voltageFundamentalPhasorChannel1MagnitudeColumn;
                        _channel1AngColumn = _voltageFundamentalPhasorChannel1AngleColumn;
                        _channel2MagColumn = _voltageFundamentalPhasorChannel2MagnitudeColumn;
                        _channel2AngColumn = _voltageFundamentalPhasorChannel2AngleColumn;
                        _channel3MagColumn = _voltageFundamentalPhasorChannel3MagnitudeColumn;
                        _channel3AngColumn = _voltageFundamentalPhasorChannel3AngleColumn;
                        _channel4MagColumn = _voltageFundamentalPhasorChannel4MagnitudeColumn;
                        _channel4AngColumn = _voltageFundamentalPhasorChannel4AngleColumn;
                    }
                    else if (_graphPhasor.Config.ParameterType.Id == 2) // Current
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
                    // Must come after the column assignment above. On a PowerPhasor whose Id
                    // matched no branch, the channel columns are null here, and they add nothing
                    // to the scale.
                    MaximumMagnitude = CalculateChannelMaximumMagnitude();

                    // The unit is wrapped in brackets, so an SI text of "A" gives "[A]".
                    ChannelTitleUnit = string.Format("[{0}]", _graphPhasor.Config.ParameterType.SI);

                    // The SI text is passed as the format argument, so each resource string
                    // decides where, or whether, the unit appears.
                    Channel1Title = string.Format(Assets.Resources.ApplicationStrings.Graphs_Phasor_Channel_1, _graphPhasor.Config.ParameterType.SI);
                    Channel2Title = string.Format(Assets.Resources.ApplicationStrings.Graphs_Phasor_Channel_2, _graphPhasor.Config.ParameterType.SI);
                    Channel3Title = string.Format(Assets.Resources.ApplicationStrings.Graphs_Phasor_Channel_3, _graphPhasor.Config.ParameterType.SI);
                    Channel4Title = string.Format(Assets.Resources.ApplicationStrings.Graphs_Phasor_Channel_4, _graphPhasor.Config.ParameterType.SI);
                    ChannelTotalTitle = string.Format(Assets.Resources.ApplicationStrings.Graphs_Phasor_Channel_Total, _graphPhasor.Config.ParameterType.SI);

                    // Worked case: after the Active Power branch IsTotalVisible is true, giving a
                    // star-sized total column and MinWidth 960; after the voltage or current
                    // branch it is false, giving Auto and 808.
                    ChannelTotalWidth = IsTotalVisible ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;
                    MinWidth = IsTotalVisible ? 960 : 808;
                    break;
                // Each sequence scale is shared by voltage and current, so both are drawn against
                // the larger of the two maxima. Titles, IsVoltage and IsCurrent are not set in
                // this case.
                case PhasorType.DualSequencePhasor:
                    PositiveMaximumMagnitude = CalculateDualPositiveSequenceMaximumMagnitude();
                    NegativeMaximumMagnitude = CalculateDualNegativeSequenceMaximumMagnitude();
                    ZeroMaximumMagnitude = CalculateDualZeroSequenceMaximumMagnitude();
                    break;
                case PhasorType.SequencePhasor:
                    // Only Id 1 and Id 2 are handled; any other Id leaves both flags false, the
                    // title null and the scales at 0. Each scale comes from one magnitude column
                    // of the chosen quantity.
                    if (_graphPhasor.Config.ParameterType.Id == 1) // Voltage
                    {
                        IsVoltage = true;
                        PhasorTitle = Assets.Resources.ApplicationStrings.Graphs_Phasor_Voltage;

                        PositiveMaximumMagnitude = CalculateSingleMaximumMagnitude(_voltagePositiveSequenceMagnitudeColumn);
                        NegativeMaximumMagnitude = CalculateSingleMaximumMagnitude(_voltageNegativeSequenceMagnitudeColumn);
                        ZeroMaximumMagnitude = CalculateSingleMaximumMagnitude(_voltageZeroSequenceMagnitudeColumn);
                    }
                    else if (_graphPhasor.Config.ParameterType.Id == 2) // Current
                    {
                        IsCurrent = true;
                        PhasorTitle = Assets.Resources.ApplicationStrings.Graphs_Phasor_Current;
                        
                        PositiveMaximumMagnitude = CalculateSingleMaximumMagnitude(_currentPositiveSequenceMagnitudeColumn);
                        NegativeMaximumMagnitude = CalculateSingleMaximumMagnitude(_currentNegativeSequenceMagnitudeColumn);
                        ZeroMaximumMagnitude = CalculateSingleMaximumMagnitude(_currentZeroSequenceMagnitudeColumn);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns 0 when Data is empty. Otherwise it takes the signed maximum of the column, read
        /// through the indexer with no ContainsKey test, so the column must be present whenever
        /// Data is non-empty. For values 2, -5 and 3 it gives 3, where ColumnAbsoluteMaximum would
        /// give 5.
        /// </summary>
        private double CalculateSingleMaximumMagnitude(string column)
        {
            double result = 0.0;

            if (_graphPhasor.Data.Count > 0)
            {
                result = _graphPhasor.Data[column].Max();
            }
            return result;
        }

        /// <summary>
        /// Takes the signed maximum of the voltage and of the current positive sequence magnitude
        /// columns and returns the larger, or 0 when Data is empty; for maxima 230 and 12 it
        /// returns 230. Both columns must be present whenever Data is non-empty.
        /// </summary>
        private double CalculateDualPositiveSequenceMaximumMagnitude()
        {
            double result = 0.0;

            if (_graphPhasor.Data.Count > 0)
            {
                double voltagePositiveSequenceMagnitudeMax = _graphPhasor.Data[_voltagePositiveSequenceMagnitudeColumn].Max();
                double currentPositiveSequenceMagnitudeMax = _graphPhasor.Data[_currentPositiveSequenceMagnitudeColumn].Max();
                result = new List<double> { voltagePositiveSequenceMagnitudeMax, currentPositiveSequenceMagnitudeMax }.Max();
            }
            return result;
        }

        /// <summary>
        /// Same steps as the positive sequence version, applied to the voltage and current negative
        /// sequence magnitude columns.
        /// </summary>
        private double CalculateDualNegativeSequenceMaximumMagnitude()
        {

            double result = 0.0;

            if (_graphPhasor.Data.Count > 0)
            {
                double voltageNegativeSequenceMagnitudeMax = _graphPhasor.Data[_voltageNegativeSequenceMagnitudeColumn].Max();
                double currentNegativeSequenceMagnitudeMax = _graphPhasor.Data[_currentNegativeSequenceMagnitudeColumn].Max();
                result = new List<double> { voltageNegativeSequenceMagnitudeMax, currentNegativeSequenceMagnitudeMax }.Max();
            }
            return result;
        }

        /// <summary>
        /// Same steps again, for the voltage and current zero sequence magnitude columns.
        /// </summary>
        private double CalculateDualZeroSequenceMaximumMagnitude()
        {
            double result = 0.0;

            if (_graphPhasor.Data.Count > 0)
            {
                double voltageZeroSequenceMagnitudeMax = _graphPhasor.Data[_voltageZeroSequenceMagnitudeColumn].Max();
                double currentZeroSequenceMagnitudeMax = _graphPhasor.Data[_currentZeroSequenceMagnitudeColumn].Max();
                result = new List<double> { voltageZeroSequenceMagnitudeMax, currentZeroSequenceMagnitudeMax }.Max();
            }
            return result;
        }

        /// <summary>
        /// Returns the largest absolute magnitude across the four channel columns, plus the total
        /// column when IsTotalVisible, or 0 when Data is empty. For channel maxima of 4, 7, 5 and 0
        /// and a total of 12, it returns 12 when the total is shown and 7 when it is not.
        /// </summary>
        private double CalculateChannelMaximumMagnitude()
        {
            double result = 0.0;

            if (_graphPhasor.Data.Count > 0)
            {
                var magList = new List<double>();
                // A null or missing channel column name counts as 0 here, just as CreatePhasor
                // handles the same case by returning a zero phasor.
                magList.Add(ColumnAbsoluteMaximum(_channel1MagColumn));
                magList.Add(ColumnAbsoluteMaximum(_channel2MagColumn));
                magList.Add(ColumnAbsoluteMaximum(_channel3MagColumn));
                magList.Add(ColumnAbsoluteMaximum(_channel4MagColumn));

                // IsTotalVisible must already be settled when this runs; the Active Power branch
                // sets it before calling this method.
                if (IsTotalVisible)
                {
                    magList.Add(ColumnAbsoluteMaximum(_channelTotalMagColumn));
                }

                result = magList.Max();
            }

            return result;
        }

        /// <summary>
        /// Largest absolute value in a column, so a column holding -9 and 4 yields 9. A null, empty
        /// or absent name yields 0 instead of a lookup.
        /// </summary>
        private double ColumnAbsoluteMaximum(string column)
        {
            if (string.IsNullOrEmpty(column) || !_graphPhasor.Data.ContainsKey(column))
            {
                return 0.0;
            }
            return _graphPhasor.Data[column].Max(c => Math.Abs(c));
        }

        /// <summary>
        /// Moves every phasor property to the sample at the given timestamp. Positions in
        /// TimestampsLocal must line up with positions in each Data column, since the found
        /// position is used directly as the column index.
        /// </summary>
        public void Update(DateTime timestamp)
        {
            // The timestamp is matched by IndexOf, so it must equal a stored value exactly;
            // whatever IndexOf returns becomes Index for every later phasor read.
            _index = _graphPhasor.TimestampsLocal.IndexOf(timestamp);

            // The notifications follow the index change so bound views re-run the getters, each of
            // which builds a fresh Phasor at the new Index.
            NotifyOfPropertyChange(() => Channel1);
            NotifyOfPropertyChange(() => Channel2);
            NotifyOfPropertyChange(() => Channel3);
            NotifyOfPropertyChange(() => Channel4);
            // ChannelTotal is notified only while the total channel is visible; the other phasor
            // properties are notified on every call, whatever the PhasorType.
            if (IsTotalVisible) { NotifyOfPropertyChange(() => ChannelTotal); }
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

        /// <summary>
        /// Builds a Phasor from one magnitude and one angle column at Index. It falls back to
        /// magnitude 0 and angle 0 when either name is null or empty, Data is empty, or either
        /// column is missing, so channels the current type does not use read as zero.
        /// </summary>
        private Phasor CreatePhasor(string magColumn, string angColumn)
        {
            double mag = 0;
            double ang = 0;

            if (!string.IsNullOrEmpty(magColumn) && !string.IsNullOrEmpty(angColumn) && _graphPhasor.Data.Count > 0)
            {
                if (_graphPhasor.Data.ContainsKey(magColumn) && _graphPhasor.Data.ContainsKey(angColumn))
                {
                    // Both reads use the same Index, so magnitude and angle come from the same
                    // sample.
                    mag = _graphPhasor.Data[magColumn][Index];
                    ang = _graphPhasor.Data[angColumn][Index];
                }
            }

            return new Phasor(mag, ang);
        }        
        
        /// <summary>
        /// Candidate power column names per channel, in priority order for ResolveColumnNames. Each
        /// magnitude list lines up position by position with its angle list, but the two are
        /// searched separately, so magnitude and angle can come from different positions when only
        /// some names are present.
        /// </summary>
        static readonly List<string> _powerChannel1MagnitudeColumns = new List<string> {"P_1", "P_FUND_1", "P_EXP_1", "P_IMP_1"};
        static readonly List<string> _powerChannel1AngleColumns = new List<string> {"P_ANGLE_1", "P_ANGLE_FUND_1", "P_ANGLE_EXP_1", "P_ANGLE_IMP_1"};
        static readonly List<string> _powerChannel2MagnitudeColumns = new List<string> {"P_2", "P_FUND_2", "P_EXP_2", "P_IMP_2"};
        static readonly List<string> _powerChannel2AngleColumns = new List<string> {"P_ANGLE_2", "P_ANGLE_FUND_2", "P_ANGLE_EXP_2", "P_ANGLE_IMP_2"};
        static readonly List<string> _powerChannel3MagnitudeColumns = new List<string> { "P_3", "P_FUND_3", "P_EXP_3", "P_IMP_3" };
        static readonly List<string> _powerChannel3AngleColumns = new List<string> { "P_ANGLE_3", "P_ANGLE_FUND_3", "P_ANGLE_EXP_3", "P_ANGLE_IMP_3" };
        static readonly List<string> _powerChannel4MagnitudeColumns = new List<string> { "P_4", "P_FUND_4", "P_EXP_4", "P_IMP_4" };
        static readonly List<string> _powerChannel4AngleColumns = new List<string> { "P_ANGLE_4", "P_ANGLE_FUND_4", "P_ANGLE_EXP_4", "P_ANGLE_IMP_4" };
        static readonly List<string> _powerTotalMagnitudeColumns = new List<string> { "P_TOTAL", "P_FUND_TOTAL", "P_EXP_TOTAL", "P_IMP_TOTAL" };
        static readonly List<string> _powerTotalAngleColumns = new List<string> { "P_ANGLE_TOTAL", "P_ANGLE_FUND_TOTAL", "P_ANGLE_EXP_TOTAL", "P_ANGLE_IMP_TOTAL" };

        /// <summary>
        /// Fixed voltage and current channel columns read by the VoltagePhasorChannel and
        /// CurrentPhasorChannel properties.
        /// </summary>
        static readonly string _voltagePhasorChannel1MagnitudeColumn = "V_FUND_1";
        static readonly string _voltagePhasorChannel1AngleColumn = "V_FUND_ANGLE_1";
        static readonly string _voltagePhasorChannel2MagnitudeColumn = "V_FUND_2";
        static readonly string _voltagePhasorChannel2AngleColumn = "V_FUND_ANGLE_2";
        static readonly string _voltagePhasorChannel3MagnitudeColumn = "V_FUND_3";
        static readonly string _voltagePhasorChannel3AngleColumn = "V_FUND_ANGLE_3";
        static readonly string _voltagePhasorChannel4MagnitudeColumn = "V_FUND_4";
        static readonly string _voltagePhasorChannel4AngleColumn = "V_FUND_ANGLE_4";
        static readonly string _currentPhasorChannel1MagnitudeColumn = "I_FUND_1";
        static readonly string _currentPhasorChannel1AngleColumn = "I_FUND_ANGLE_1";
        static readonly string _currentPhasorChannel2MagnitudeColumn = "I_FUND_2";
        static readonly string _currentPhasorChannel2AngleColumn = "I_FUND_ANGLE_2";
        static readonly string _currentPhasorChannel3MagnitudeColumn = "I_FUND_3";
        static readonly string _currentPhasorChannel3AngleColumn = "I_FUND_ANGLE_3";
        static readonly string _currentPhasorChannel4MagnitudeColumn = "I_FUND_4";
        static readonly string _currentPhasorChannel4AngleColumn = "I_FUND_ANGLE_4";

        /// <summary>
        /// Fixed fundamental columns that the PowerPhasor branch assigns for voltage (Id 1) and
        /// current (Id 2). Their angle names equal the ones above; only the magnitude names differ.
        /// </summary>
        static readonly string _voltageFundamentalPhasorChannel1MagnitudeColumn = "V_FUND_MAG_1";
        static readonly string _voltageFundamentalPhasorChannel1AngleColumn = "V_FUND_ANGLE_1";
        static readonly string _voltageFundamentalPhasorChannel2MagnitudeColumn = "V_FUND_MAG_2";
        static readonly string _voltageFundamentalPhasorChannel2AngleColumn = "V_FUND_ANGLE_2";
        static readonly string _voltageFundamentalPhasorChannel3MagnitudeColumn = "V_FUND_MAG_3";
        static readonly string _voltageFundamentalPhasorChannel3AngleColumn = "V_FUND_ANGLE_3";
        static readonly string _voltageFundamentalPhasorChannel4MagnitudeColumn = "V_FUND_MAG_4";
        static readonly string _voltageFundamentalPhasorChannel4AngleColumn = "V_FUND_ANGLE_4";
        static readonly string _currentFundamentalPhasorChannel1MagnitudeColumn = "I_FUND_MAG_1";
        static readonly string _currentFundamentalPhasorChannel1AngleColumn = "I_FUND_ANGLE_1";
        static readonly string _currentFundamentalPhasorChannel2MagnitudeColumn = "I_FUND_MAG_2";
        static readonly string _currentFundamentalPhasorChannel2AngleColumn = "I_FUND_ANGLE_2";
        static readonly string _currentFundamentalPhasorChannel3MagnitudeColumn = "I_FUND_MAG_3";
        static readonly string _currentFundamentalPhasorChannel3AngleColumn = "I_FUND_ANGLE_3";
        static readonly string _currentFundamentalPhasorChannel4MagnitudeColumn = "I_FUND_MAG_4";
        static readonly string _currentFundamentalPhasorChannel4AngleColumn = "I_FUND_ANGLE_4";

        /// <summary>
        /// Voltage sequence columns, read both by the sequence properties and by the single and
        /// dual maximum calculations.
        /// </summary>
        static readonly string _voltagePositiveSequenceMagnitudeColumn = "V_POS_MAG";
        static readonly string _voltagePositiveSequenceAngleColumn = "V_POS_ANG";
        static readonly string _voltageNegativeSequenceMagnitudeColumn = "V_NEG_MAG";
        static readonly string _voltageNegativeSequenceAngleColumn = "V_NEG_ANG";
        static readonly string _voltageZeroSequenceMagnitudeColumn = "V_ZERO_MAG";
        static readonly string _voltageZeroSequenceAngleColumn = "V_ZERO_ANG";

        /// <summary>
        /// Current sequence columns, used in the same places as the voltage ones.
        /// </summary>
        static readonly string _currentPositiveSequenceMagnitudeColumn = "I_POS_MAG";
        static readonly string _currentPositiveSequenceAngleColumn = "I_POS_ANG";
        static readonly string _currentNegativeSequenceMagnitudeColumn = "I_NEG_MAG";
        static readonly string _currentNegativeSequenceAngleColumn = "I_NEG_ANG";
        static readonly string _currentZeroSequenceMagnitudeColumn = "I_ZERO_MAG";
        static readonly string _currentZeroSequenceAngleColumn = "I_ZERO_ANG";

        /// <summary>
        /// Resolved column names for Channel1 to Channel4 and the total; null until the PowerPhasor
        /// branch assigns them, and they stay null for other types.
        /// </summary>
        string _channel1MagColumn;
        string _channel1AngColumn;
        string _channel2MagColumn;
        string _channel2AngColumn;
        string _channel3MagColumn;
        string _channel3AngColumn;
        string _channel4MagColumn;
        string _channel4AngColumn;
        string _channelTotalMagColumn;
        string _channelTotalAngColumn;
        bool _isTotalVisible;
        bool _isCurrent;
        bool _isVoltage;
        string _phasorTitle;

        string _channel1Title;
        string _channel2Title;
        string _channel3Title;
        string _channel4Title;
        string _channelTotalTitle;
        GridLength _channelTotalWidth;
        double _minWidth;

        double _maximumMagnitude;
        double _positiveMaximumMagnitude;
        double _negativeMaximumMagnitude;
        double _zeroMaximumMagnitude;

        PhasorType _phasorType;
        GraphPhasor _graphPhasor;
        int _index;            
        /// <summary>
        /// Written only through ChannelTitleUnit, in the PowerPhasor branch.
        /// </summary>
        string _channelTitleUnit;
    }
}
