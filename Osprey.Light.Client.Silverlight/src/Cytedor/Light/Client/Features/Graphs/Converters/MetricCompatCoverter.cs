/*
 * Decides, for one graph node, whether a bound integer id fits the legend's currently selected
 * chart and period, returning a bool. Convert reads the legend view model's SelectedChart and
 * SelectedPeriod on every call, so one converter instance gives different answers as the selection
 * changes. The value -1 is judged by period and chart type, and positive values with a chart
 * selected by the chart's first parameter or its type. Remaining cases fall back to a recursive
 * search of the node's subtree for a matching parameter type id.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Features.Graphs.Enums;

namespace Osprey.Light.Client.Features.Graphs.Converters
{
    public class MetricCompatCoverter : IValueConverter
    {
        private readonly GraphNode _baseNode;
        private GraphLegendViewModel _legendVM;

        public MetricCompatCoverter(GraphNode baseNode, GraphLegendViewModel graphVM)
        {
            _baseNode = baseNode;
            _legendVM = graphVM;
        }

        /// <summary>
        /// Tree search for a parameter type: null for a leaf with no parameter type. When combining
        /// children, a null result defers to its sibling's result.
        /// </summary>
        private static bool? NodeChildrenHasParamType(GraphNode node, int typeId)
        {
            if (node.Children.Count > 0)
            {
                // Aggregate without a seed needs a non-empty sequence, which the Count check
                // guarantees. Example: children giving null, false and true fold left to right to
                // false and then true. Children giving only null stay null, which callers treat as
                // compatible.
                return node.Children.Select(c => NodeChildrenHasParamType(c, typeId))
                         .Aggregate((l, r) =>
                         {
                             if (l.HasValue && r.HasValue)
                                 return l.Value || r.Value;
                             return l ?? r;
                         });
            }
            if (node.ParameterType == null)
                return null;
            return (node.ParameterType.Id == typeId);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value counts as compatible.
            if (value == null) return true;

            // Every non-null value is unboxed as int, so the binding must supply a boxed int.
            if ((int)value == -1 && (_legendVM.SelectedChart == null)) return true;

            if ((int)value == -1 && (_legendVM.SelectedChart != null))
            {
                switch (_legendVM.SelectedPeriod)
                {
                    case TrendPeriod.TenMinutes:
                    case TrendPeriod.TenSeconds:
                        if (_legendVM.SelectedChart.ChartType == ChartType.Spectrum)
                        {
                            return GraphNode.GetDescendants(_baseNode).Any(d => d.IsSpectrum);
                        }
                        if (_legendVM.SelectedChart.ChartType == ChartType.Phasor)
                        {
                            return GraphNode.GetDescendants(_baseNode).Any(d => d.IsPhasor);
                        }
                        // Excludes the base node itself, so a parent passes only through a
                        // descendant that is neither phasor nor spectrum; a leaf passes below.
                        if (_baseNode.Children.Count > 0)
                            return GraphNode.GetDescendants(_baseNode).Any(d => !d.IsPhasor && !d.IsSpectrum && d != _baseNode);
                        return true;
                    case TrendPeriod.ThreeSeconds:
                    case TrendPeriod.Variable:
                        // Three-second and variable periods reject ten-minute-only nodes; any
                        // other period value reaches the true below.
                        return !_baseNode.IsTenMinPeriodOnly;
                }
                return true;
            }

            if ((int)value > 0 && (_legendVM.SelectedChart != null))
            {
                switch (_legendVM.SelectedChart.ChartType)
                {
                    case ChartType.Line:
                        // A line chart that already has parameters accepts only a node with the
                        // same parameter type as its first child. A ten-minute-only node also
                        // needs the chart's own query period to be ten minutes, not the legend's.
                        if (_legendVM.SelectedChart.Children.Any() && _baseNode.ParameterType != null)
                        {
                            if (_baseNode.ParameterType.Id == _legendVM.SelectedChart.Children.First().GraphNode.ParameterType.Id)
                            {
                                if (_baseNode.IsTenMinPeriodOnly)
                                {
                                    return _legendVM.SelectedChart.CurrQueryParms.SelectedPeriod ==
                                           TrendPeriod.TenMinutes;
                                }
                                return true;
                            }
                            return false;
                        }
                        // With no chart parameters or no node parameter type, the legend's period
                        // decides for ten-minute-only nodes; other nodes fall through to the
                        // subtree search.
                        if (_baseNode.IsTenMinPeriodOnly)
                        {
                            return _legendVM.SelectedPeriod == TrendPeriod.TenMinutes;
                        }
                        break;
                    case ChartType.Spectrum:
                    case ChartType.Phasor:
                        // Spectrum and phasor charts accept only the node their first child
                        // already uses, and nothing when they are empty.
                        if (_legendVM.SelectedChart.Children.Any())
                        {
                            return _legendVM.SelectedChart.Children.First().GraphNode == _baseNode;
                        }
                        return false;
                }

                // Reached by line charts that fell through and by any other chart type. A null
                // result, meaning no parameter type anywhere below, counts as compatible.
                var chartChildrenExist = NodeChildrenHasParamType(_baseNode, (int)value);
                return chartChildrenExist == null || chartChildrenExist.Value;
            }

            // Zero, values below -1 and positive values with no chart selected end here. A node
            // with its own parameter type matches by id; otherwise its subtree is searched.
            if (_baseNode.ParameterType != null)
                return _baseNode.ParameterType.Id == (int)value;

            var nodeChildrenExist = NodeChildrenHasParamType(_baseNode, (int)value);
            return nodeChildrenExist == null || nodeChildrenExist.Value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion runs one way only; converting back throws.
            throw new NotSupportedException();
        }
    }
}
