/*
 * Screen that keeps the list of saved graph templates for the current graph mode and lets the user
 * save the current charts as a named template, delete the selected one or load it into the legend
 * and parameter view models. Activation clears the list and starts an asynchronous request for the
 * mode's template type, and the completion handler rebuilds TemplateModel and ChartModel trees by
 * matching saved parameter names against ParamVM.GraphNodes. ParamVM and LegendVM are read through
 * Parent cast to GraphDetailViewModel, so they work only once this screen has such a parent. After
 * each add, removal or reload, the detail view model is told that HasTemplates may have changed.
 */
namespace Osprey.Light.Client.Features.Graphs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using Caliburn.Micro;
    using Osprey.Common.DataContracts;
    using Osprey.Light.Client.Features.Graphs.Enums;
    using Osprey.Light.Client.Features.Graphs.Models;
    using Osprey.Light.Client.Features.MeterPoints;
    using Osprey.Light.Client.Features.Meters;
    using Osprey.Light.Client.Framework;
    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// NonShared creation means each resolution yields a new instance, so every detail view gets
    /// its own template list and selection state.
    /// </summary>
    [Export(typeof(GraphTemplateViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GraphTemplateViewModel : Screen
    {
        /// <summary>
        /// Initialized here so that Clear and Add work before any template has been retrieved.
        /// </summary>
        private BindableCollection<TemplateModel> _templates = new BindableCollection<TemplateModel>();
        /// <summary>
        /// Source of GraphMode and the target of HasTemplates notifications; ParamVM and LegendVM
        /// come from Parent instead.
        /// </summary>
        private GraphDetailViewModel _detailVM;
        private TemplateModel _selectedTemplate;
        /// <summary>
        /// Cached lazily by the ParamVM getter on its first read.
        /// </summary>
        private GraphParameterViewModel _paramVM;
        private ChartModel _selectedGraph;
        private readonly object _selectedChartLock = new object();

        public GraphTemplateViewModel(GraphDetailViewModel detailVM)
        {
            _detailVM = detailVM;

            DisplayName = "Templates";

            // Injects any imported properties into this instance before the mode-specific
            // selectors are resolved.
            IoC.BuildUp(this);

            // Only Trends and Telemetry resolve a selector; in Events mode both MeterPointsVM and
            // MetersVM stay null, and OnGetTemplatesCompleted reads each of them only in its
            // matching mode.
            switch (detailVM.GraphMode)
            {
                case GraphMode.Trends:
                    MeterPointsVM = IoC.Get<MeterPointSelectorViewModel>(); ;
                    break;

                case GraphMode.Telemetry:
                    MetersVM = IoC.Get<MeterSelectorViewModel>(); ;
                    break;
            }
        }

        #region NotifyBindable Properties
        #region Templates
        /// <summary>
        /// Gets/Sets Templates
        /// </summary>
        public BindableCollection<TemplateModel> Templates
        {
            get
            {
                return _templates;
            }

            set
            {
                // Replacing the whole collection raises a change notification so bound views
                // rebind; Clear and Add on the existing collection notify through
                // BindableCollection itself.
                _templates = value;
                NotifyOfPropertyChange(() => Templates);
            }
        }
        #endregion

        #region SelectedTemplate
        /// <summary>
        /// Gets/Sets SelectedTemplate
        /// </summary>
        public TemplateModel SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }

            set
            {
                // Clears the flag on the outgoing template and sets it on the incoming one, so at
                // most one template marked through this property carries IsSelected; null
                // deselects everything, and the notification is raised even when the same value is
                // assigned again.
                if (_selectedTemplate != null)
                {
                    _selectedTemplate.IsSelected = false;
                }

                _selectedTemplate = value;

                if (_selectedTemplate != null)
                {
                    _selectedTemplate.IsSelected = true;
                }

                NotifyOfPropertyChange(() => SelectedTemplate);
            }
        }
        #endregion

        #region ParamVM
        /// <summary>
        /// Gets Params
        /// </summary>
        public GraphParameterViewModel ParamVM
        {
            get
            {
                // Resolved from the parent on the first read and cached afterwards, so a later
                // change of parent is not picked up; the cast fails if Parent is not a
                // GraphDetailViewModel at that moment.
                return _paramVM ?? (_paramVM = ((GraphDetailViewModel)Parent).ParamVM);
            }
        }
        #endregion

        #region LegendVM
        /// <summary>
        /// Gets LegendVM
        /// </summary>
        public GraphLegendViewModel LegendVM
        {
            get
            {
                // Unlike ParamVM this is not cached and is re-read from the parent on every
                // access.
                return ((GraphDetailViewModel)Parent).LegendVM;
            }
        }
        #endregion

        #region MeterPointsVM
        /// <summary>
        /// Gets/Sets MeterPointsVM
        /// </summary>
        public MeterPointSelectorViewModel MeterPointsVM { get; set; }
        #endregion

        #region MetersVM
        /// <summary>
        /// Gets/Sets MetersVM
        /// </summary>
        public MeterSelectorViewModel MetersVM { get; set; }
        #endregion
        #endregion

        #region Delegated Commands
        public void RemoveTemplate()
        {
            // With nothing selected there is nothing to delete.
            if (SelectedTemplate == null)
            {
                return;
            }

            // The model deletes itself before it leaves the list; afterwards the selection moves
            // to the first remaining template, or to null when the list is empty.
            SelectedTemplate.DeleteTemplate();

            // SelectedTemplate still refers to the removed template here, and the setter below
            // clears its IsSelected flag when the selection moves.
            Templates.Remove(SelectedTemplate);

            if (Templates.Count == 0)
            {
                SelectedTemplate = null;
            }
            else
            {
                SelectedTemplate = Templates[0];
            }

            _detailVM.NotifyOfPropertyChange(() => _detailVM.HasTemplates);
        }

        /// <summary>
        /// Prompts for a name and, only on OK, builds a template from copies of the given charts,
        /// saves it under the template type derived from the graph mode and appends it to the list.
        /// The charts list is captured by the callback and read when the dialog closes.
        /// </summary>
        public void SaveTemplate(List<ChartModel> charts)
        {
            RadPrompt prompt = new RadPrompt();

            RadWindow.Prompt(
                "Please enter Template name:",
                (s, e) =>
                {
                    // DialogResult is nullable, and only an explicit true continues; cancel or
                    // close leaves the list unchanged.
                    if (e.DialogResult == true)
                    {
                        TemplateModel template = new TemplateModel();

                        for (int i = 0; i < charts.Count; i++)
                        {
                            ChartModel currentChart = charts[i];
                            ChartModel templateChart = currentChart.Copy();
                            // Names follow position, so the chart at index 0 becomes "Chart 1"
                            // regardless of its own name.
                            templateChart.Name = string.Format("Chart {0}", i + 1);
                            // A fresh root node replaces the copied one, and the child charts'
                            // nodes are attached under it in the same order as
                            // templateChart.Children, keeping the two lists index-aligned for
                            // LoadTemplate.
                            templateChart.GraphNode = new GraphNode()
                            {
                                IsDefaultSelection = true
                            };

                            templateChart.Children.ToList()
                                .ForEach(
                                    (c) =>
                                    {
                                        templateChart.GraphNode.Children.Add(c.GraphNode);
                                        return;
                                    });

                            template.Charts.Add(templateChart);
                        }

                        template.TemplateName = e.PromptResult;

                        // Events, Trends and Telemetry map to their template types; any other mode
                        // leaves Undefined.
                        GraphTemplateType graphType = GraphTemplateType.Undefined;

                        switch (_detailVM.GraphMode)
                        {
                            case GraphMode.Events:
                                graphType = GraphTemplateType.Event;
                                break;

                            case GraphMode.Trends:
                                graphType = GraphTemplateType.Trend;
                                break;

                            case GraphMode.Telemetry:
                                graphType = GraphTemplateType.Telemetry;
                                break;
                        }

                        template.SaveTemplate(graphType);

                        Templates.Add(template);

                        // An existing selection is kept; the first template is selected only when
                        // nothing was selected.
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
            if (SelectedTemplate == null)
            {
                return;
            }

            // Clearing the legend selection first means the charts added below start from no
            // selected chart.
            LegendVM.SelectedChart = null;

            for (int i = 0; i < SelectedTemplate.Charts.Count; i++)
            {
                ChartModel chart = SelectedTemplate.Charts[i];
                // Spectrum and phasor charts flag their root node before it goes to the legend;
                // other types leave the node untouched.
                ChartType newType = chart.ChartType;

                switch (newType)
                {
                    case ChartType.Spectrum:
                        chart.GraphNode.IsSpectrum = true;
                        break;

                    case ChartType.Phasor:
                        chart.GraphNode.IsPhasor = true;
                        break;

                    default:
                        break;
                }

                // Assigned before AddNewChart for each chart, so every call sees that chart's
                // saved query parameters rather than the previous chart's.
                LegendVM.TemplateParams = chart.CurrQueryParms;

                LegendVM.AddNewChart(chart.GraphNode);
                // The static flag is raised around the assignment so the node is marked selected
                // without running its selection-event handling, then restored so later selections
                // behave normally.
                GraphNode.DisableSelectedEvent = true;
                chart.GraphNode.IsSelected = true;
                GraphNode.DisableSelectedEvent = false;

                // Walks GraphNode.Children by index and reads chart.Children at the same index,
                // relying on both lists being built in step as in SaveTemplate and
                // OnGetTemplatesCompleted.
                for (int j = 0; j < chart.GraphNode.Children.Count; j++)
                {
                    ChartModel chartModel = chart.Children[j];
                    GraphNode childNode = chart.GraphNode.Children[j];
                    // The node takes the child chart's harmonic value before it is registered with
                    // the parameter view model.
                    childNode.Harmonic = chartModel.CurrentHarmonicValue;

                    ParamVM.AddParameter(childNode);
                }
            }
        }

        public void HandleTreeViewSelection(RadRoutedEventArgs e)
        {
            // Any clicked item is mapped to its template: a root item's DataContext is the
            // template itself, while a nested item uses the DataContext of its root.
            RadTreeViewItem currentItem = e.Source as RadTreeViewItem;

            if (currentItem.IsRootItem)
            {
                // Assigning only on a change avoids the notification the setter would raise for
                // the same value.
                if (SelectedTemplate != (TemplateModel)currentItem.DataContext)
                {
                    SelectedTemplate = (TemplateModel)currentItem.DataContext;
                }
            }
            else
            {
                RadTreeViewItem rootItem = currentItem.RootItem;

                if (SelectedTemplate != (TemplateModel)rootItem.DataContext)
                {
                    SelectedTemplate = (TemplateModel)rootItem.DataContext;
                }
            }
        }
        #endregion

        protected override void OnActivate()
        {
            base.OnActivate();

            // Same mode-to-template-type mapping as in SaveTemplate; any other mode requests
            // Undefined.
            GraphTemplateType graphTemplateType = GraphTemplateType.Undefined;

            switch (_detailVM.GraphMode)
            {
                case GraphMode.Events:
                    graphTemplateType = GraphTemplateType.Event;
                    break;

                case GraphMode.Trends:
                    graphTemplateType = GraphTemplateType.Trend;
                    break;

                case GraphMode.Telemetry:
                    graphTemplateType = GraphTemplateType.Telemetry;
                    break;
            }

            // Wraps the service call GetTemplatesAsync for the chosen type together with the
            // completion callback, so the request can run as a Caliburn coroutine result.
            Osprey.Common.Framework.WebServiceResult<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.GraphTemplatesServiceClient, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.GetTemplatesCompletedEventArgs> retrieveTemplates = new Osprey.Common.Framework.WebServiceResult<Osprey.Common.Services.Silverlight.OspreyLightServiceReference.GraphTemplatesServiceClient, Osprey.Common.Services.Silverlight.OspreyLightServiceReference.GetTemplatesCompletedEventArgs>((s) => s.GetTemplatesAsync(graphTemplateType), (e) => OnGetTemplatesCompleted(e));

            // Cleared before the request so the reply is not appended to the previous activation's
            // templates; the list stays empty until the callback fills it.
            Templates.Clear();

            // Starts the single-result coroutine and returns at once; the templates arrive later
            // through OnGetTemplatesCompleted.
            Coroutine.BeginExecute(new[] { retrieveTemplates }.Cast<IResult>().ToList().GetEnumerator());
        }

        private void OnGetTemplatesCompleted(Osprey.Common.Services.Silverlight.OspreyLightServiceReference.GetTemplatesCompletedEventArgs e)
        {
            // Ensure that our request completed successfully
            if (e.EnsureExecuteOK())
            {
                // Every returned template becomes a TemplateModel, and its charts are named by
                // their index in the saved template even when earlier charts are skipped: if chart
                // 0 has no matching parameter, the next one kept is still named "Chart 2".
                e.Result.ToList()
                    .ForEach(
                        (graphTemplate) =>
                        {
                            TemplateModel template = new TemplateModel();

                            template.TemplateName = graphTemplate.TemplateName;

                            template.TemplateId = graphTemplate.TemplateId;

                            for (int i = 0; i < graphTemplate.Charts.Count; i++)
                            {
                                var currentChart = graphTemplate.Charts[i];

                                IEnumerable<string> paramNames = currentChart.Params.Select((p) => p.ParamName);

                                // A saved chart is kept only if at least one of its parameter
                                // names matches a node in ParamVM.GraphNodes; the first such node,
                                // in GraphNodes order, decides the chart type.
                                GraphNode contains = ParamVM.GraphNodes.FirstOrDefault((n) => paramNames.Contains(n.Name));

                                if (contains != null)
                                {

                                    ChartType chartType = ChartType.Line;

                                    if (contains.IsSpectrum)
                                    {
                                        chartType = ChartType.Spectrum;
                                    }

                                    // Phasor is checked after Spectrum, so a node flagged as both
                                    // yields a phasor chart.
                                    if (contains.IsPhasor)
                                    {
                                        chartType = ChartType.Phasor;
                                    }

                                    ChartModel chartTemplate = new ChartModel(_detailVM.GraphMode, chartType);

                                    chartTemplate.Name = string.Format("Chart {0}", i + 1);

                                    chartTemplate.TemplateName = graphTemplate.TemplateName;

                                    chartTemplate.IsChart = true;

                                    // The chart is tied to the current event's meter point, the
                                    // active meter point or the active meter, depending on the
                                    // mode.
                                    switch (_detailVM.GraphMode)
                                    {
                                        case GraphMode.Events:
                                            chartTemplate.CurrentMeterPoint = _detailVM.ClassifiedEventViewModel.MeterPoint;
                                            break;

                                        case GraphMode.Trends:

                                            chartTemplate.CurrentMeterPoint = MeterPointsVM.MeterPointRegistry.ActiveMeterPoint;
                                            break;

                                        case GraphMode.Telemetry:

                                            chartTemplate.CurrentMeter = MetersVM.MeterPointRegistry.ActiveMeter;
                                            break;
                                    }

                                    chartTemplate.GraphNode = new GraphNode()
                                    {
                                        IsDefaultSelection = true
                                    };

                                    // Params is non-empty here because a match was found among its
                                    // names. The first parameter's TrendPeriod packs several
                                    // settings and is split by decimal division and remainders;
                                    // decimal division does not truncate, so the int casts do. For
                                    // 2311: 2311/1000 = 2.311 gives variable period 2, 311/100 =
                                    // 3.11 gives selected period 3, 11/10 = 1.1 sets the block
                                    // flag, and the final remainder 1 sets the time flag.
                                    decimal trendPeriod = currentChart.Params.FirstOrDefault().TrendPeriod;

                                    decimal varPeriod = trendPeriod / 1000;

                                    trendPeriod %= 1000;

                                    decimal selectedPeriod = trendPeriod / 100;

                                    trendPeriod %= 100;

                                    decimal blockPeriodChecked = trendPeriod / 10;

                                    trendPeriod %= 10;

                                    decimal timePeriodChecked = trendPeriod;

                                    // The same decoded settings are repeated on every child chart
                                    // below, together with that parameter's harmonic.
                                    chartTemplate.CurrQueryParms = new QueryParamsModel()
                                    {
                                        SelectedPeriod = (Osprey.Common.Services.Silverlight.OspreyLightServiceReference.TrendPeriod)(int)selectedPeriod,
                                        SelectedVariablePeriod = (int)varPeriod,
                                        TimePeriodChecked = timePeriodChecked > 0,
                                        BlockPeriodChecked = blockPeriodChecked > 0
                                    };

                                    template.Charts.Add(chartTemplate);

                                    // Each saved parameter is resolved again by exact name, and
                                    // any name without a node is skipped silently, so a chart can
                                    // end up with fewer children than its saved parameters.
                                    currentChart.Params.ToList()
                                        .ForEach(
                                            (param) =>
                                            {
                                                GraphNode currentNode = ParamVM.GraphNodes.FirstOrDefault(n => n.Name == param.ParamName);

                                                if (currentNode == null)
                                                {
                                                    return;
                                                }

                                                // The listed properties are copied into a new node
                                                // so the template's child does not share the
                                                // parameter tree's node; Parent stays the original
                                                // node's parent, and the node's own children are not
                                                // copied.
                                                GraphNode clone = new GraphNode();

                                                clone.ChannelNumber = currentNode.ChannelNumber;
                                                clone.DataSource = currentNode.DataSource;
                                                clone.Harmonic = currentNode.Harmonic;
                                                clone.IsDefaultSelection = currentNode.IsDefaultSelection;
                                                clone.IsEnabled = currentNode.IsEnabled;
                                                clone.IsHarmonic = currentNode.IsHarmonic;
                                                clone.IsPhasor = currentNode.IsPhasor;
                                                clone.IsSelectable = currentNode.IsSelectable;
                                                clone.IsSelected = currentNode.IsSelected;
                                                clone.IsSpectrum = currentNode.IsSpectrum;
                                                clone.IsTenMinPeriodOnly = currentNode.IsTenMinPeriodOnly;
                                                clone.LongName = currentNode.LongName;
                                                clone.Name = currentNode.Name;
                                                clone.ParameterType = currentNode.ParameterType;
                                                clone.Parent = currentNode.Parent;
                                                clone.ParentName = currentNode.ParentName;
                                                clone.SelectedHarmonic = currentNode.SelectedHarmonic;
                                                clone.ShortName = currentNode.ShortName;
                                                clone.SqlColumnName = currentNode.SqlColumnName;
                                                clone.SqlTableName = currentNode.SqlTableName;


                                                if (clone != null)
                                                {
                                                    // The type is recomputed from the chart's matched
                                                    // node, not from this parameter's node, so every
                                                    // child shares its chart's type; this also reassigns
                                                    // the chartType local captured from the enclosing
                                                    // loop.
                                                    chartType = ChartType.Line;

                                                    if (contains.IsSpectrum)
                                                    {
                                                        chartType = ChartType.Spectrum;
                                                    }

                                                    if (contains.IsPhasor)
                                                    {
                                                        chartType = ChartType.Phasor;
                                                    }

                                                    ChartModel newNode = new ChartModel(_detailVM.GraphMode, chartType);

                                                    // The saved harmonic replaces the value copied from
                                                    // the source node, and the chart counts as harmonic
                                                    // only when that number is above zero.
                                                    newNode.CurrentHarmonicValue = (decimal)param.HarmNumber;

                                                    clone.Harmonic = newNode.CurrentHarmonicValue;

                                                    newNode.CurrentIsHarmonic = ((decimal)param.HarmNumber > 0);

                                                    newNode.Name = clone.LongName;
                                                    newNode.GraphNode = clone;
                                                    newNode.Parent = chartTemplate;
                                                    newNode.CurrQueryParms = new QueryParamsModel()
                                                    {
                                                        SelectedPeriod = (Osprey.Common.Services.Silverlight.OspreyLightServiceReference.TrendPeriod)(int)selectedPeriod,
                                                        SelectedVariablePeriod = (int)varPeriod,
                                                        TimePeriodChecked = timePeriodChecked > 0,
                                                        BlockPeriodChecked = blockPeriodChecked > 0,
                                                        Harmonic = (decimal)param.HarmNumber
                                                    };

                                                    // Adding to both lists together keeps
                                                    // chartTemplate.Children and its GraphNode.Children
                                                    // index-aligned, which LoadTemplate relies on.
                                                    chartTemplate.Children.Add(newNode);
                                                    chartTemplate.GraphNode.Children.Add(newNode.GraphNode);
                                                }
                                            });
                                }
                            }

                            // A template is added even when every chart was skipped, leaving it
                            // with no charts.
                            this.Templates.Add(template);
                        });
            }

            // Runs whether or not the request succeeded, so the selection is reset to the first
            // template or null and HasTemplates is re-notified in both cases.
            SelectedTemplate = Templates.Count > 0 ? Templates[0] : null;
            _detailVM.NotifyOfPropertyChange(() => _detailVM.HasTemplates);
        }
    }
}
