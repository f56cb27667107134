/*
 * Loads, saves, deletes and applies named graph templates for the graph detail screen, keyed by
 * the screen's graph mode. On activation it clears the list, asks the web service for the mode's
 * templates and rebuilds each chart and its parameter children from the parameter nodes known to
 * the parameter panel, decoding a packed trend-period number into query settings. SaveTemplate
 * copies the current charts into a new template after the user names it, and LoadTemplate pushes
 * the selected template's charts into the legend and its parameters into the parameter panel.
 * Changes to the list are followed by a HasTemplates change notice on the detail screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters;
using Osprey.Light.Client.Framework;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    /// <summary>
    /// Exported as a non-shared part, so each resolution gets its own instance bound to the
    /// GraphDetailViewModel passed in.
    /// </summary>
    [Export(typeof(GraphTemplateViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GraphTemplateViewModel : Screen
    {
        /// <summary>
        /// Owning detail screen; supplies the graph mode, the classified event and the HasTemplates
        /// flag that is re-notified after list changes.
        /// </summary>
        GraphDetailViewModel _detailVM;
        /// <summary>
        /// Backing field for SelectedTemplate; only the property setter should change it so the
        /// IsSelected flags stay in step.
        /// </summary>
        TemplateModel _selectedTemplate;
        /// <summary>
        /// Cached on first read of ParamVM from the parent screen.
        /// </summary>
        GraphParameterViewModel _paramVM;
        readonly object _selectedChartLock = new object();

        /// <summary>
        /// Rebuilt on every activation; the list is cleared before the service call starts.
        /// </summary>
        private BindableCollection<TemplateModel> _templates = new BindableCollection<TemplateModel>();

        public GraphTemplateViewModel(GraphDetailViewModel detailVM)
        {
            _detailVM = detailVM;
            // Property injection runs here, before the selectors below are resolved.
            DisplayName = "Templates";

            //Build Up
            IoC.BuildUp(this);

            // Build shared Meter Point selector
            switch (detailVM.GraphMode)
            {
                // Events mode needs no selector; OnActivate takes the meter point from the detail
                // screen's classified event instead, so both selector properties stay null in this
                // mode.
                case GraphMode.Events:
                    break;
                case GraphMode.Trends:
                    MeterPointsVM = IoC.Get<MeterPointSelectorViewModel>();
                    break;
                case GraphMode.Telemetry:
                    MetersVM = IoC.Get<MeterSelectorViewModel>();
                    break;
            }
        }

        public BindableCollection<TemplateModel> Templates
        {
            get { return _templates; }
            set
            {
                _templates = value;
                NotifyOfPropertyChange(() => Templates);
            }
        }

        /// <summary>
        /// The setter clears IsSelected on the previous template and sets it on the new one, so at
        /// most one template set through this property is flagged at a time; null is allowed and
        /// just clears the old flag.
        /// </summary>
        public TemplateModel SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                if (_selectedTemplate != null) _selectedTemplate.IsSelected = false;

                _selectedTemplate = value;

                if (_selectedTemplate != null) _selectedTemplate.IsSelected = true;

                NotifyOfPropertyChange(() => SelectedTemplate);
            }
        }

        /// <summary>
        /// Assumes Parent is a GraphDetailViewModel; the cast throws otherwise, and the first
        /// non-null result is kept for later reads.
        /// </summary>
        public GraphParameterViewModel ParamVM
        {
            get
            {
                if (_paramVM == null)
                {
                    _paramVM = ((GraphDetailViewModel)Parent).ParamVM;
                }
                return _paramVM;
            }
        }

        /// <summary>
        /// Not cached: every read goes back to the parent screen, with the same cast rule as
        /// ParamVM.
        /// </summary>
        public GraphLegendViewModel LegendVM
        {
            get { return ((GraphDetailViewModel)Parent).LegendVM; }
        }

        public MeterPointSelectorViewModel MeterPointsVM { get; set; }

        public MeterSelectorViewModel MetersVM { get; set; }

        public void RemoveTemplate()
        {
            // Nothing happens without a selection. The template is deleted through its own model
            // first, then dropped from the list, and the first remaining one becomes selected, or
            // null when the list is now empty.
            if (SelectedTemplate == null) return;
            SelectedTemplate.DeleteTemplate();
            Templates.Remove(SelectedTemplate);
            if (Templates.Count == 0) SelectedTemplate = null;
            else SelectedTemplate = Templates[0];
            _detailVM.NotifyOfPropertyChange(() => _detailVM.HasTemplates);
        }

        /// <summary>
        /// The charts list is read only inside the prompt callback, after the user confirms, so its
        /// contents at that moment are what get saved.
        /// </summary>
        public void SaveTemplate(List<ChartModel> charts)
        {
            var _aRadPrompt = new RadPrompt();

            RadWindow.Prompt(@"Please enter Template name:", (s, e) =>
            {
                // A cancelled or closed prompt leaves a null or false result and saves nothing.
                if (e.DialogResult.HasValue && e.DialogResult.Value)
                {
                    var template = new TemplateModel();

                    // Each chart is copied and renamed by position, e.g. the second chart becomes
                    // "Chart 2", and gets a fresh root node whose children are the copied child
                    // charts' own graph nodes.
                    for (int i = 0; i < charts.Count; i++)
                    {
                        ChartModel chart = charts[i];
                        var templateChart = chart.Copy();
                        templateChart.Name = string.Format("Chart {0}", i + 1);
                        templateChart.GraphNode = new GraphNode();
                        templateChart.GraphNode.IsDefaultSelection = true;
                        templateChart.Children.ToList().ForEach(c =>
                        {
                            templateChart.GraphNode.Children.Add(c.GraphNode);
                        });
                        template.Charts.Add(templateChart);
                    }

                    template.TemplateName = e.PromptResult;

                    // A graph mode outside the three cases leaves the type as Unknown.
                    var templType = GraphTemplateType.Unknown;
                    switch (_detailVM.GraphMode)
                    {
                        case GraphMode.Events:
                            templType = GraphTemplateType.Events;
                            break;
                        case GraphMode.Trends:
                            templType = GraphTemplateType.Trends;
                            break;
                        case GraphMode.Telemetry:
                            templType = GraphTemplateType.Telemetry;
                            break;
                    }

                    template.SaveTemplate(templType);
                    Templates.Add(template);

                    // A new template is only auto-selected when nothing was selected; then it is
                    // the first entry, not necessarily the one just added.
                    if (SelectedTemplate == null)
                    {
                        SelectedTemplate = Templates[0];
                    }

                    _detailVM.NotifyOfPropertyChange(() => _detailVM.HasTemplates);
                }
            });
        }

        public void LoadTemplate()
        {
            // Clearing the legend's selected chart first means the charts added below start from
            // no selection.
            if (SelectedTemplate == null) return;
            LegendVM.SelectedChart = null;
            for (int i = 0; i < SelectedTemplate.Charts.Count; i++)
            {
                var chart = SelectedTemplate.Charts[i];

                // Root nodes carry the spectrum or phasor flag so the legend can build the
                // matching chart kind; Line needs no flag.
                switch (chart.ChartType)
                {
                    case ChartType.Line:
                        break;
                    case ChartType.Spectrum:
                        chart.GraphNode.IsSpectrum = true;
                        break;
                    case ChartType.Phasor:
                        chart.GraphNode.IsPhasor = true;
                        break;
                }

                // The chart's query settings are handed to the legend before AddNewChart is
                // called, which is the order the legend reads them in.
                LegendVM.TemplateParams = chart.CurrQueryParms;
                LegendVM.AddNewChart(chart.GraphNode);
                // The static flag is raised only around this one assignment and lowered straight
                // after, so later selections behave as usual.
                GraphNode.DisableSelectedEvent = true;
                chart.GraphNode.IsSelected = true;
                GraphNode.DisableSelectedEvent = false;

                // Child charts and child nodes are paired by index, so both lists must have the
                // same order; the loop count comes from the node list. Each node takes its
                // harmonic from its chart before it is added to the parameter panel.
                for (int j = 0; j < chart.GraphNode.Children.Count; j++)
                {
                    ChartModel childChart = chart.Children[j];
                    GraphNode childNode = chart.GraphNode.Children[j];
                    childNode.Harmonic = childChart.CurrentHarmonicValue;
                    ParamVM.AddParameter(childNode);
                }
            }
        }

        /// <summary>
        /// A click on any tree item selects the template at the root of that item's tree, and the
        /// property is only set when the template actually changes, avoiding repeat notices.
        /// </summary>
        public void HandleTreeViewSelection(RadRoutedEventArgs e)
        {
            var item = e.OriginalSource as RadTreeViewItem;

            if (item.IsRootItem)
            {
                if (SelectedTemplate != (TemplateModel)item.DataContext)
                {
                    SelectedTemplate = (TemplateModel)item.DataContext;
                }
            }
            else
            {
                var rootItem = item.RootItem;
                if (SelectedTemplate != (TemplateModel)rootItem.DataContext)
                {
                    SelectedTemplate = (TemplateModel)rootItem.DataContext;
                }
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // Same mode-to-type mapping as in SaveTemplate; an unmatched mode requests Unknown
            // templates.
            var templType = GraphTemplateType.Unknown;
            switch (_detailVM.GraphMode)
            {
                case GraphMode.Events:
                    templType = GraphTemplateType.Events;
                    break;
                case GraphMode.Trends:
                    templType = GraphTemplateType.Trends;
                    break;
                case GraphMode.Telemetry:
                    templType = GraphTemplateType.Telemetry;
                    break;
            }

            var webResult =
                new WebServiceResult<List<GraphTemplate>>(s => s.GetTemplates(templType),
                    e =>
                    {
                        // On a failed call the loop is skipped, but the selection and HasTemplates
                        // lines below still run, leaving the cleared list with no selection.
                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            foreach (var templModel in e.Result)
                            {
                                var template = new TemplateModel();

                                template.TemplateName = templModel.TemplateName;
                                template.TemplateId = templModel.TemplateId;

                                // Chart names come from the server index, so a skipped chart
                                // leaves a gap, e.g. Chart 1 and Chart 3.
                                for (int i = 0; i < templModel.Charts.Count; i++)
                                {
                                    var templChart = templModel.Charts[i];

                                    // The chart is built only if at least one of its parameter
                                    // names matches a node in the parameter panel; the first such
                                    // node decides the chart type.
                                    var queryNames = templChart.Params.Select(p => p.ParamName);
                                    var contains =
                                        ParamVM.GraphNodes.FirstOrDefault(n => queryNames.Contains(n.Name));

                                    if (contains != null)
                                    {
                                        // Phasor is tested last, so a node flagged as both
                                        // spectrum and phasor gives a phasor chart.
                                        ChartType chartType = ChartType.Line;
                                        if (contains.IsSpectrum)
                                        {
                                            chartType = ChartType.Spectrum;
                                        }
                                        if (contains.IsPhasor)
                                        {
                                            chartType = ChartType.Phasor;
                                        }

                                        var chartTemplate = new ChartModel(_detailVM.GraphMode, chartType);
                                        chartTemplate.Name = string.Format("Chart {0}", i + 1);
                                        chartTemplate.TemplateName = templModel.TemplateName;
                                        chartTemplate.IsChart = true;

                                        // The chart is bound to the current meter point or meter
                                        // of the mode; a mode outside these cases leaves both
                                        // unset.
                                        switch (_detailVM.GraphMode)
                                        {
                                            case GraphMode.Events:
                                                chartTemplate.CurrentMeterPoint =
                                                    _detailVM.ClassifiedEventViewModel.MeterPoint;
                                                break;
                                            case GraphMode.Trends:
                                                chartTemplate.CurrentMeterPoint =
                                                    MeterPointsVM.MeterPointRegistry.ActiveMeterPoint;
                                                break;
                                            case GraphMode.Telemetry:
                                                chartTemplate.CurrentMeter =
                                                    MetersVM.MeterPointRegistry.ActiveMeter;
                                                break;
                                        }

                                        chartTemplate.GraphNode = new GraphNode();
                                        chartTemplate.GraphNode.IsDefaultSelection = true;

                                        // Params has at least one entry here, since a match was
                                        // found above. The period is a packed decimal number:
                                        // thousands and above are the variable period, the
                                        // hundreds digit the selected period, the tens digit the
                                        // block flag and the units digit the time flag. For
                                        // example 12311 gives variable period 12, selected period
                                        // 3, block flag 1 and time flag 1.
                                        var iTempPeriod = templChart.Params.FirstOrDefault().TrendPeriod;

                                        var iVarPeriod = iTempPeriod / 1000;
                                        iTempPeriod = iTempPeriod % 1000;

                                        var iSelPeriod = iTempPeriod / 100;
                                        iTempPeriod = iTempPeriod % 100;

                                        var iBlockPeriodChecked = Math.Floor(iTempPeriod / 10);
                                        iTempPeriod = iTempPeriod % 10;

                                        var iTimePeriodChecked = iTempPeriod;

                                        // A digit above zero switches the related flag on.
                                        chartTemplate.CurrQueryParms = new QueryParamsModel()
                                        {
                                            SelectedPeriod = (TrendPeriod)(int)iSelPeriod,
                                            SelectedVariablePeriod = (int)iVarPeriod,
                                            TimePeriodChecked = iTimePeriodChecked > 0,
                                            BlockPeriodChecked = iBlockPeriodChecked > 0
                                        };

                                        template.Charts.Add(chartTemplate);

                                        // Each parameter whose name matches a panel node becomes a
                                        // child chart; unmatched parameters are dropped without
                                        // notice.
                                        templChart.Params.ToList().ForEach(param =>
                                        {
                                            var contain =
                                                ParamVM.GraphNodes.FirstOrDefault(n => n.Name == param.ParamName);

                                            if (contain != null)
                                            {
                                                // The node is copied field by field from the panel's
                                                // node, so the template's child has its own node
                                                // object instead of sharing the panel's.
                                                var node = new GraphNode
                                                {
                                                    ChannelNumber = contain.ChannelNumber,
                                                    DataSource = contain.DataSource,
                                                    Harmonic = contain.Harmonic,
                                                    IsDefaultSelection = contain.IsDefaultSelection,
                                                    IsEnabled = contain.IsEnabled,
                                                    IsHarmonic = contain.IsHarmonic,
                                                    IsPhasor = contain.IsPhasor,
                                                    IsSelectable = contain.IsSelectable,
                                                    IsSelected = contain.IsSelected,
                                                    IsSpectrum = contain.IsSpectrum,
                                                    IsTenMinPeriodOnly = contain.IsTenMinPeriodOnly,
                                                    LongName = contain.LongName,
                                                    Name = contain.Name,
                                                    ParameterType = contain.ParameterType,
                                                    Parent = contain.Parent,
                                                    ParentName = contain.ParentName,
                                                    SelectedHarmonic = contain.SelectedHarmonic,
                                                    ShortName = contain.ShortName,
                                                    SqlColumnName = contain.SqlColumnName,
                                                    SqlTableName = contain.SqlTableName
                                                };

                                                // The type comes from the chart-level match, not
                                                // from this parameter's node, so every child gets
                                                // the same type as its chart.
                                                chartType = ChartType.Line;
                                                if (contains.IsSpectrum)
                                                {
                                                    chartType = ChartType.Spectrum;
                                                }
                                                if (contains.IsPhasor)
                                                {
                                                    chartType = ChartType.Phasor;
                                                }

                                                var childModel = new ChartModel(_detailVM.GraphMode, chartType);
                                                // A harmonic number above zero marks the child as
                                                // harmonic; zero leaves it a plain parameter. The
                                                // value is also stored on the node and in the
                                                // child's query settings.
                                                childModel.CurrentHarmonicValue = (decimal)param.HarmNumber;
                                                node.Harmonic = childModel.CurrentHarmonicValue;
                                                childModel.CurrentIsHarmonic = (decimal)param.HarmNumber > 0;
                                                childModel.Name = node.LongName;
                                                childModel.GraphNode = node;
                                                childModel.Parent = chartTemplate;
                                                childModel.CurrQueryParms = new QueryParamsModel()
                                                {
                                                    SelectedPeriod = (TrendPeriod)(int)iSelPeriod,
                                                    SelectedVariablePeriod = (int)iVarPeriod,
                                                    TimePeriodChecked = iTimePeriodChecked > 0,
                                                    BlockPeriodChecked = iBlockPeriodChecked > 0,
                                                    Harmonic = (decimal)param.HarmNumber
                                                };
                                                chartTemplate.Children.Add(childModel);
                                                // The child's node is also added under the chart's
                                                // root node, keeping both lists in the same order
                                                // that LoadTemplate relies on when pairing them by
                                                // index.
                                                chartTemplate.GraphNode.Children.Add(childModel.GraphNode);
                                            }
                                        });
                                    }
                                }

                                // A template is added even when none of its charts matched, in
                                // which case it has no charts.
                                Templates.Add(template);
                            }
                        }
                        // The first template is selected after each load, or null if none came
                        // back.
                        SelectedTemplate = Templates.Count > 0 ? Templates[0] : null;
                        _detailVM.NotifyOfPropertyChange(() => _detailVM.HasTemplates);
                    });

            // The clear runs before the request starts, so old entries are gone while the call is
            // pending and the callback fills an empty list.
            Templates.Clear();
            // The single web service result is run as a Caliburn coroutine; the callback above
            // fires when the call completes.
            Coroutine.BeginExecute(new List<IResult>() { webResult }.Cast<IResult>().ToList().GetEnumerator());
        }
    }
}
