using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;

namespace Osprey.Light.Client.Features.Graphs.Converters
{
    /// <summary>
    /// This converter is primarily used in the Metric Selector control that allow
    /// users to select a metric that is compatible to another metric.
    /// 
    /// Note: It is iimportant to use this only aas OneWay binding.
    /// 
    /// </summary>
    public class MetricCompatCoverter : IValueConverter
    {
        private readonly GraphNode _baseNode;
        readonly GraphLegendViewModel _legendVM;

        public MetricCompatCoverter(GraphNode baseNode, GraphLegendViewModel graphVM)
        {
            _baseNode = baseNode;
            _legendVM = graphVM;
        }

        /// <summary>
        /// Checks if any of the node's children contains the given type id.
        /// </summary>
        private static bool? NodeChildrenHasParamType(GraphNode node, int typeId)
        {
            if (node.Children.Count != 0)
                return node.Children.Select(c => NodeChildrenHasParamType(c, typeId)).Aggregate((l, r) =>
                {
                    if (l != null && r != null)
                        return (l.Value || r.Value);
                    return l ?? r;
                });
            if (node.ParameterType == null)
                return null;
            return node.ParameterType.Id == typeId;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value counts as compatible. Any other value must be a boxed Int32, or the
            // casts below throw.
            if (value == null) return true;           

            //** When there is no currently selected graph, everything is compatible
            if ((Int32)value == -1 && _legendVM.SelectedChart == null)
            {
                return true;
            }

            //** Currently selected graph is set to all metrics
            if ((Int32)value == -1 && _legendVM.SelectedChart != null)
            {
                switch (_legendVM.SelectedPeriod)
                {
                    case TrendPeriod.Ten_Minute:
                    case TrendPeriod.Ten_Second:
                        if (_legendVM.SelectedChart.ChartType == ChartType.Spectrum)
                        {
                            bool spectrum = GraphNode.GetDescendants(_baseNode).Any(d => d.IsSpectrum);
                            return spectrum;
                        }
                        if (_legendVM.SelectedChart.ChartType == ChartType.Phasor)
                        {
                            bool phasor = GraphNode.GetDescendants(_baseNode).Any(d => d.IsPhasor);
                            return phasor;
                        }
                        // For other chart types, a parent node is offered only if it has a plain
                        // descendant that is neither phasor nor spectrum. A leaf node is always
                        // offered.
                        if (_baseNode.Children.Count > 0)
                        {
                            bool result = GraphNode.GetDescendants(_baseNode).Any(d =>
                                !d.IsPhasor && !d.IsSpectrum && !ReferenceEquals(d, _baseNode));
                            return result;
                        }
                        else
                        {
                            return true;
                        }
                    case TrendPeriod.Three_Second:
                    case TrendPeriod.Variable:
                        // Metrics that exist only at the ten-minute period are hidden for the
                        // shorter periods.
                        return !_baseNode.IsTenMinPeriodOnly;
                    default:
                        return true;
                }
            }

            //** Special comparisons if there is an currently selected type
            if ((Int32)value > 0 && _legendVM.SelectedChart != null)
            {
                switch (_legendVM.SelectedChart.ChartType)
                {
                    case ChartType.Line:
                        if (_legendVM.SelectedChart.Children.Any() && _baseNode.ParameterType != null)
                        {
                            // Assumes the first child's node has a parameter type; a null one here
                            // throws.
                            if (_baseNode.ParameterType.Id == _legendVM.SelectedChart.Children.First().GraphNode.ParameterType.Id)
                            {
                                if (_baseNode.IsTenMinPeriodOnly)
                                {
                                    return (_legendVM.SelectedChart.CurrQueryParms.SelectedPeriod ==
                                            TrendPeriod.Ten_Minute);
                                }
                                return true;
                            }
                            return false;
                        }
                        if (_baseNode.IsTenMinPeriodOnly)
                        {
                            return (_legendVM.SelectedPeriod == TrendPeriod.Ten_Minute);
                        }
                        // Falls through to the recursive child check at the end of the method.
                        break;
                    case ChartType.Spectrum:
                    case ChartType.Phasor:
                        if (_legendVM.SelectedChart.Children.Any())
                        {
                            // Spectrum and phasor charts accept only the very node they already
                            // show, compared by reference.
                            return (_legendVM.SelectedChart.Children.First().GraphNode == _baseNode);
                        }
                        return false;
                }                
            }
            else if (_baseNode.ParameterType != null)
            {
                //** If any other metric has been selected, make sure that only rmetrics matching with the
                //** then selected containers are allowed (we do not want to allow different containers in the same trend)
                return (_baseNode.ParameterType.Id == (Int32)value);
            }

            //** Some metrics (Zero, Pos Seq, Neg Seq) do not have a containing type.
            //** We need to recursively check their children to see if they have compatible metrics.
            var nhaspt = NodeChildrenHasParamType(_baseNode, (Int32)value);
            // An unknown result (null) is treated as compatible.
            return (!nhaspt.HasValue || nhaspt.Value) ? true : false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
