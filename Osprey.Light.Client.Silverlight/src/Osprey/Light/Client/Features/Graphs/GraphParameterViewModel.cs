/*
 * Loads a parameter tree from a web service, trims it to the graph mode, and lets the user pick
 * which parameters appear on the legend's selected chart. On first activation the service call
 * fills RootNode, which is bound to the tree view, and GraphNodes, a flat list of the nodes; the
 * harmonic choices are filled at the same time. Each node's SelectedEvent queues a worker thread
 * that adds or removes that parameter through the legend view model, and the queue runs these
 * threads one at a time. The legend view model comes from the parent GraphDetailViewModel on first
 * read and reports chart and trace changes back, which reset the tree's selection and enabled
 * state and the selected harmonic. _disableNodeSelectedEvent and GraphNode.DisableSelectedEvent
 * stop the selection handler while the code sets IsSelected itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using Caliburn.Micro;
using ImageTools.Helpers;
using Osprey.Common.Controls.Silverlight.Events;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Features.Graphs.Converters;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Resources.Strings;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Osprey.Light.Client.Features.Graphs
{
    using Enums;
    using Models;
    using Strings;

    /// <summary>
    /// Exported through MEF under its own type; NonShared means each import gets a fresh instance,
    /// so each screen keeps its own tree, thread queue and legend link.
    /// </summary>
    [Export(typeof (GraphParameterViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GraphParameterViewModel : Screen
    {
        /// <summary>
        /// Node last assigned through SelectedNode; every assignment raises
        /// SelectedParmChangedEvent with the old and new node.
        /// </summary>
        private GraphNode _selectedNode;
        /// <summary>
        /// Null means no harmonic is chosen; the setter writes this value to every harmonic node,
        /// with null stored as 0.
        /// </summary>
        private double? _selectedHarmonic;
        /// <summary>
        /// Cached legend view model; while it is null, the next read of LegendVM fetches it from
        /// the parent and attaches the chart and trace handlers.
        /// </summary>
        private GraphLegendViewModel _legendVM;
        private MeterPointSelectorViewModel _meterPointsVM;

        /// <summary>
        /// Set while the chart-change handler or the meter-point handler runs; node SelectedEvent
        /// handlers return early while it is true, so selection marks set in code do not add or
        /// remove chart parameters.
        /// </summary>
        private bool _disableNodeSelectedEvent;
        /// <summary>
        /// Fixed in the constructor; decides which branch of the service tree is kept, whether the
        /// harmonic list is filled and whether harmonic selection is shown.
        /// </summary>
        private GraphMode _graphMode;

        /// <summary>
        /// Starts with an empty handler, so raising it with no subscribers still invokes something.
        /// </summary>
        public event EventHandler<SelectedParmChangedEventArgs> SelectedParmChangedEvent = (a, b) => { };

        /// <summary>
        /// IoC.BuildUp runs after the mode is stored and injects the [Import] properties, including
        /// MeterPointsVM, which OnInitialize needs.
        /// </summary>
        public GraphParameterViewModel(GraphMode graphMode)
        {
            this._graphMode = graphMode;
            DisplayName = "Parameters";

            IoC.BuildUp(this);
        }

        /// <summary>
        /// Top-level nodes bound to the tree; the setter marks selectability through every subtree
        /// before raising the change, and a null value makes the foreach throw.
        /// </summary>
        public BindableCollection<GraphNode> RootNode
        {
            get { return _rootNode; }
            set
            {
                _rootNode = value;

                //Intialization of the treeview CanSelect needs to happen before binding to the RadTreeView, no other way to prepare up the items   
                foreach (GraphNode graphNode in _rootNode)
                {
                    GraphNode.InitialiseIsSelectableRecursively(graphNode);
                }

                NotifyOfPropertyChange(() => RootNode);
            }
        }

        /// <summary>
        /// Flat list of every node from the trimmed service result, appended to once per load;
        /// OnActivate treats a non-empty list as a sign that the tree was already loaded.
        /// </summary>
        public BindableCollection<GraphNode> GraphNodes
        {
            get { return _graphNodes; }
            set
            {
                _graphNodes = value;
                NotifyOfPropertyChange(() => GraphNodes);
            }
        }

        /// <summary>
        /// The old node is captured before the field is overwritten. CanAdd and CanRemove are then
        /// re-raised because both read SelectedNode. The event fires even when the same node is
        /// assigned again, and its HasChanges is false in that case.
        /// </summary>
        public GraphNode SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                var selectedParm = new SelectedParmChangedEventArgs {OldParam = _selectedNode};

                _selectedNode = value;
                NotifyOfPropertyChange(() => SelectedNode);
                NotifyOfPropertyChange(() => CanAdd);
                NotifyOfPropertyChange(() => CanRemove);

                selectedParm.NewParam = _selectedNode;
                OnSelectedParmChangedEvent(selectedParm);
            }
        }

        /// <summary>
        /// Choices for the harmonic picker; OnActivate fills it only in Events and Trends mode.
        /// </summary>
        public BindableCollection<double?> Harmonics
        {
            get { return _harmonics; }
            set
            {
                _harmonics = value;
                NotifyOfPropertyChange(() => Harmonics);
            }
        }

        /// <summary>
        /// Pushes the value into every harmonic node that GetDescendants returns for each root,
        /// converted to decimal; for example 2.5 becomes 2.5M, and null becomes 0.0M. The property
        /// change is raised only after all nodes are updated.
        /// </summary>
        public double? SelectedHarmonic
        {
            get { return _selectedHarmonic; }
            set
            {
                _selectedHarmonic = value;
                RootNode.Foreach(n =>
                                     {
                                         GraphNode.GetDescendants(n).ForEach(d =>
                                                                                 {
                                                                                     if (d.IsHarmonic)
                                                                                     {
                                                                                         d.Harmonic =
                                                                                             _selectedHarmonic.HasValue
                                                                                                 ? (decimal)
                                                                                                   _selectedHarmonic
                                                                                                       .Value
                                                                                                 : 0.0M;
                                                                                     }
                                                                                 });
                                     });
                NotifyOfPropertyChange(() => SelectedHarmonic);
            }
        }

        /// <summary>
        /// Copy of GraphDetailViewModel Logic, used by view for visbility
        /// </summary>
        public bool ShowHarmonicSelection
        {
            get
            {
                // Telemetry always hides the picker. Trends and Events hide it only when a chart
                // is selected and that chart is not a Line chart. Any other mode shows it. Reading
                // LegendVM here can trigger its first-read setup.
                switch (this._graphMode)
                {
                    case GraphMode.Telemetry:
                        return false;
                    case GraphMode.Trends:
                    case GraphMode.Events:
                        if ((LegendVM.SelectedChart != null) && (LegendVM.SelectedChart.ChartType != ChartType.Line))
                        {
                            return false;
                        }
                        break;
                }
                return true;
            }
        }

        /// <summary>
        /// Determine visibility of Add Button
        /// </summary>
        public bool CanAdd
        {
            // The checks run in order: no node, then a grouping node, then no active chart (which
            // allows adding). Otherwise All is true only if no trace on the chart pairs this node
            // reference with its current harmonic. For example, a chart holding node X at harmonic
            // 3 still allows adding X when X.Harmonic is 5. A chart with no traces makes All
            // return true.
            get
            {
                //No button selected
                if (SelectedNode == null)
                {
                    return false;
                }

                //Cant selected Grouping Node
                if (!SelectedNode.IsSelectable)
                {
                    return false;
                }

                //No active Chart
                if (LegendVM.SelectedChart == null)
                {
                    return true;
                }

                //Chart already has the selected node, hide Add button
                return LegendVM.SelectedChart.Children.All(c =>
                                                               {
                                                                   //Compare references, a Node has harmonics children that share the value with parent, messes up the comparison.
                                                                   return c.GraphNode != SelectedNode ||
                                                                          c.CurrentHarmonicValue != SelectedNode.Harmonic;
                                                               });
            }
        }

        /// <summary>
        /// Determin visibility of remove button
        /// </summary>
        public bool CanRemove
        {
            // Returns false without a node or chart, or for a grouping node. A selected node that
            // has children returns true whatever the chart holds. Otherwise Any needs a trace with
            // the same node reference and the same harmonic, so node X at 5 gives false when the
            // chart only holds X at 3.
            get
            {
                //No chart selected
                if (SelectedNode == null || LegendVM.SelectedChart == null)
                {
                    return false;
                }

                //Cant selected Grouping Node
                if (!SelectedNode.IsSelectable)
                {
                    return false;
                }

                //If the node is Manual type and the Manual type already has children (trace has been loaded) and it's Selected we dont want to hide
                if (SelectedNode.Children.Count > 0 && SelectedNode.IsSelected)
                {
                    return true;
                }

                //Chart selected doesn't have this true, hide button, otherwise show
                return LegendVM.SelectedChart.Children.Any(c =>
                                                           {
                                                               //Compare references, a Node has harmonics children that share the value with parent, messes up the comparison.
                                                               return c.GraphNode == SelectedNode &&
                                                                      c.CurrentHarmonicValue ==
                                                                      SelectedNode.Harmonic;
                                                           });
            }
        }

        /// <summary>
        /// Neater way of connecting up the legend viewmodel so that this vm is legend owner doesn't have to be parent
        /// </summary>
        public GraphLegendViewModel LegendVM
        {
            // On the first read, Parent is cast to GraphDetailViewModel, so this must happen after
            // the screen has its parent; a null Parent makes .LegendVM throw and another parent
            // type makes the cast throw. The handlers below are attached once, on this read only;
            // the setter stores a value without attaching them.
            get
            {
                if (_legendVM == null)
                {
                    _legendVM = ((GraphDetailViewModel) Parent).LegendVM;
                    // Runs when the legend's active chart changes. Same-chart events are ignored.
                    // Otherwise, with selection handling suppressed, it clears all checks, checks
                    // the new chart's nodes, sets each node's enabled state for the chart type,
                    // asks the tree to refresh and then lifts the suppression.
                    _legendVM.ChartChangedEvent += (s, e) =>
                                                       {
                                                           if (e.NewChart == e.OldChart)
                                                           {
                                                               return;
                                                           }

                                                           //This wierdness is to avoid raising selected states when clearing unselected state
                                                           _disableNodeSelectedEvent = true;

                                                           //If an old chart is being cleared, unselect all
                                                           if (e.OldChart != null)
                                                           {
                                                               // ToList gives List.ForEach a fixed set of the
                                                               // currently selected nodes before any of them is
                                                               // unchecked.
                                                               RootNode.Foreach(rootNode => GraphNode.GetDescendants(rootNode)
                                                                                                     .Where(node => node.IsSelected)
                                                                                                     .ToList().ForEach(node => node.IsSelected = false));                                                                                                      
                                                           }

                                                           //If the new chart is not null, set it's treeviewitems to selected
                                                           if (_legendVM.SelectedChart != null)
                                                           {
                                                               // Each trace already on the chart marks its node
                                                               // checked; the suppression flag keeps this from
                                                               // queueing a second add.
                                                               _legendVM.SelectedChart.Children.Foreach(
                                                                   c => c.GraphNode.IsSelected = true);

                                                               // Chart types without a case leave IsEnabled as it
                                                               // was on every node.
                                                               switch (e.NewChart.ChartType)
                                                               {
                                                                   case ChartType.Line:
                                                                       RootNode.Foreach(rootNode => GraphNode.GetDescendants(rootNode).Foreach(node =>
                                                                                                                                                   {
                                                                                                                                                       // Only the immediate parent is tested: a phasor
                                                                                                                                                       // group and its direct children are disabled, but a
                                                                                                                                                       // non-phasor grandchild of that group stays enabled.
                                                                                                                                                       if (node.IsPhasor || node.Parent.IsPhasor || node.IsSpectrum || node.Parent.IsSpectrum)
                                                                                                                                                       {
                                                                                                                                                           node.IsEnabled = false;
                                                                                                                                                       }
                                                                                                                                                       else
                                                                                                                                                       {
                                                                                                                                                           node.IsEnabled = true;
                                                                                                                                                       }
                                                                                                                                                   }));
                                                                       break;
                                                                   case ChartType.Spectrum:
                                                                       // A node stays enabled when it, or anything below
                                                                       // it, is a spectrum node, so groups leading to
                                                                       // spectrum leaves can still be expanded. A group
                                                                       // with none is disabled, and the tree is then
                                                                       // collapsed.
                                                                       RootNode.Foreach(rootNode => GraphNode.GetDescendants(rootNode).Foreach(node =>
                                                                                                                                                   {
                                                                                                                                                       if (node.IsSpectrum || GraphNode.GetDescendants(node).Any(n => n.IsSpectrum))
                                                                                                                                                       {
                                                                                                                                                           node.IsEnabled = true;
                                                                                                                                                       }
                                                                                                                                                       else
                                                                                                                                                       {
                                                                                                                                                           node.IsEnabled = false;
                                                                                                                                                       }
                                                                                                                                                   }));

                                                                       ((GraphParameterView) GetView()).ParamTree.CollapseAll();
                                                                       break;
                                                                   case ChartType.Phasor:
                                                                       // Same rule as the spectrum case, applied to phasor
                                                                       // nodes, followed by collapsing the tree.
                                                                       RootNode.Foreach(rootNode => GraphNode.GetDescendants(rootNode).Foreach(node =>
                                                                                                                                                   {
                                                                                                                                                       if (node.IsPhasor || GraphNode.GetDescendants(node).Any(n =>n.IsPhasor))
                                                                                                                                                       {
                                                                                                                                                           node.IsEnabled = true;
                                                                                                                                                       }
                                                                                                                                                       else
                                                                                                                                                       {
                                                                                                                                                           node.IsEnabled = false;

                                                                                                                                                       }
                                                                                                                                                   }));
                                                                       ((GraphParameterView) GetView()).ParamTree.CollapseAll();
                                                                       break;
                                                               }
                                                           }
                                                           else
                                                           {
                                                               // With no chart selected, nothing constrains the
                                                               // choice, so every node is enabled again.
                                                               RootNode.Foreach(
                                                                   rootNode =>
                                                                   GraphNode.GetDescendants(rootNode).Foreach(
                                                                       node => node.IsEnabled = true));
                                                           }
                                                           // Only schedules the reassignment of the tree's
                                                           // source; that assignment runs later on the UI
                                                           // thread, not necessarily before the flag below is
                                                           // cleared.
                                                           UpdateTreeViewState();

                                                           // From here on, user checks again reach the add and
                                                           // remove logic.
                                                           _disableNodeSelectedEvent = false;
                                                       };

                    // When the legend changes its selected trace, the tree follows it: the trace's
                    // node becomes SelectedNode. For a harmonic node, the trace's harmonic then
                    // becomes SelectedHarmonic. Events without changes, with no new trace or with
                    // no node stop early.
                    _legendVM.SelectedGraphChangedEvent += (s, e) =>
                                                               {
                                                                   if (!e.HasChanges)
                                                                   {
                                                                       return;
                                                                   }

                                                                   if (e.NewGraph == null)
                                                                   {
                                                                       return;
                                                                   }

                                                                   SelectedNode = e.NewGraph.GraphNode;

                                                                   if (SelectedNode == null)
                                                                   {
                                                                       return;
                                                                   }

                                                                   if (!SelectedNode.IsHarmonic)
                                                                   {
                                                                       return;
                                                                   }

                                                                   // The trace's decimal harmonic is cast to double;
                                                                   // for example 3.0M gives 3.0. This setter rewrites
                                                                   // the harmonic on every harmonic node, not only the
                                                                   // selected one.
                                                                   SelectedHarmonic =
                                                                       (double) e.NewGraph.CurrentHarmonicValue;
                                                                   // Raises a change notification for IsExpanded
                                                                   // without assigning it, so bindings re-read the
                                                                   // node's expansion state.
                                                                   SelectedNode.NotifyOfPropertyChange(() =>
                                                                                                       SelectedNode.
                                                                                                           IsExpanded);
                                                               };
                }

                return _legendVM;
            }
            set
            {
                _legendVM = value;
                NotifyOfPropertyChange(() => LegendVM);
            }
        }

        /// <summary>
        /// Filled by IoC.BuildUp in the constructor; OnInitialize subscribes to its
        /// MeterPointRegistry, so it must be set before initialisation.
        /// </summary>
        [Import]
        public MeterPointSelectorViewModel MeterPointsVM
        {
            get { return _meterPointsVM; }
            set
            {
                _meterPointsVM = value;
                NotifyOfPropertyChange(() => MeterPointsVM);
            }
        }

        /// <summary>
        /// Raised after a successful tree load, before the default harmonic is applied.
        /// </summary>
        public event Action Dataloaded;

        protected virtual void OnSelectedParmChangedEvent(SelectedParmChangedEventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null handler.
            EventHandler<SelectedParmChangedEventArgs> handler = SelectedParmChangedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Carries the old and new node of a selection change; HasChanges compares the two by
        /// reference.
        /// </summary>
        public class SelectedParmChangedEventArgs : EventArgs
        {
            public GraphNode NewParam;

            public GraphNode OldParam;

            public bool HasChanges
            {
                get { return OldParam != NewParam; }
            }
        }

        /// <summary>
        /// Returns the legend's result unchanged. The selection worker treats true as "a harmonic
        /// trace was generated" and then unchecks the node. Called from that worker thread, it
        /// re-raises CanAdd and CanRemove after the legend updates.
        /// </summary>
        public bool AddParameter(GraphNode param)
        {
            bool completeTraceLoad = LegendVM.AddChartParameter(param);

            NotifyOfPropertyChange(() => CanAdd);
            NotifyOfPropertyChange(() => CanRemove);

            return completeTraceLoad;
        }

        /// <summary>
        /// Asks the legend to drop the parameter, then re-raises the button states, since both read
        /// the chart's traces.
        /// </summary>
        public void RemoveParameter(GraphNode param)
        {
            LegendVM.RemoveChartParameter(param);

            NotifyOfPropertyChange(() => CanAdd);
            NotifyOfPropertyChange(() => CanRemove);
        }

        /// <summary>
        /// Called for each tree container the tree view prepares. The container's IsEnabled is
        /// bound to the legend's CurrentParamType through a converter built with this node and the
        /// legend. The IsEnabledChanged handler is attached before the binding, so every value the
        /// binding sets, including the first change, is copied back into node.IsEnabled.
        /// </summary>
        public void TreeViewItemPrepared(RadTreeViewItemPreparedEventArgs args)
        {
            var node = (GraphNode) args.PreparedItem.DataContext;
            Binding b;
            b = new Binding
                    {
                        Path = new PropertyPath("CurrentParamType"),
                        Converter = new MetricCompatCoverter(node, LegendVM),
                        Source = LegendVM
                    };

            args.PreparedItem.IsEnabledChanged += (s, e) => node.IsEnabled = (bool) e.NewValue;
            args.PreparedItem.SetBinding(RadTreeViewItem.IsEnabledProperty, b);
        }

        protected virtual void OnDataloaded()
        {
            // Copied to a local for the same reason as the handler copy in
            // OnSelectedParmChangedEvent.
            Action handler = Dataloaded;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// This intense nonsense is a work around for treeviews been populated from a background thread, causing all kinds of visual issues, 
        /// also the null reference bug that plagues treeview is constant refreshing it, Because of this adding Source to the tree view in the 
        /// view ALSO causes issues! :(
        /// </summary>
        private void UpdateTreeViewState()
        {
            // Needs an attached GraphParameterView: GetView returning null makes .ParamTree throw,
            // and any other view type fails the cast. Task.Factory.StartNew pushes the work off
            // the current call, and Execute.OnUIThread then dispatches the ItemsSource assignment
            // back to the UI thread. The tree therefore re-reads RootNode only after the calling
            // handler has returned.
            var treeView = ((GraphParameterView) GetView()).ParamTree;

            //Fix null reference exception, going to have to do this whenever the tree changes state as well, most eficiently we can change the source of the treeview itself
            Task.Factory.StartNew(() => Execute.OnUIThread(() =>
                                                               {
                                                                   treeView.ItemsSource =
                                                                       //Horrible fix but this fixes issue with treeview not updating.
                                                                       RootNode;
                                                               }));
        }

        #region Initialisation Stuff

        /// <summary>
        /// Subscribes to active meter point changes; events without changes are ignored, and
        /// otherwise _disableNodeSelectedEvent is set and cleared straight away.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _meterPointsVM.MeterPointRegistry.ActiveMeterPointChangedEvent += (s, e) =>
                                                                                  {
                                                                                      if (!e.HasChanges)
                                                                                      {
                                                                                          return;
                                                                                      }

                                                                                      _disableNodeSelectedEvent = true;

                                                                                      _disableNodeSelectedEvent = false;
                                                                                  };
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // A previously loaded tree skips both the service call and the harmonic fill, so
            // reactivation keeps the existing nodes and list.
            if (GraphNodes.Any())
            {
                return;
            }

            #region WCFWork

            // The service call is passed as an expression rather than invoked here;
            // WebServiceResult receives it together with OnParameterTreeLoaded as the completion
            // callback.
            System.Linq.Expressions.Expression<Action<OspreyConfigServiceClient>> service =
                s => s.GetOspreyParameterTreeAsync();

            var webWork = new WebServiceResult<OspreyConfigServiceClient, GetOspreyParameterTreeCompletedEventArgs>(
                service, OnParameterTreeLoaded);

            webWork.Execute(null);

            #endregion

            #region Harmonics Population

            if ((_graphMode == GraphMode.Events) || (_graphMode == GraphMode.Trends))
            {
                // Steps of 0.5 from 0 while below 64 give 128 entries, 0 through 63.5; halves are
                // exact in double, so the steps do not drift.
                for (double i = 0; i < 64; i = i + 0.5)
                {
                    Harmonics.Add(i);
                }
            }

            #endregion
        }

        /// <summary>
        /// Does nothing unless ErrorHelper accepts the result. The top-level child names are
        /// matched exactly. For example, with children Trends{A,B}, Telemetry{C} and X: Events mode
        /// keeps X as the only root, Trends mode makes A and B the roots, and Telemetry mode makes
        /// C the root.
        /// </summary>
        private void OnParameterTreeLoaded(GetOspreyParameterTreeCompletedEventArgs args)
        {
            if (ErrorHelper.EnsureExecuteOK(args))
            {
                switch (_graphMode)
                {
                    case GraphMode.Events:
                        args.Result.Children.RemoveAll(x => x.Name == "Trends");
                        args.Result.Children.RemoveAll(x => x.Name == "Telemetry");
                        RootNode = new BindableCollection<GraphNode>(args.Result.Children);
                        break;
                    case GraphMode.Trends:
                        args.Result.Children.RemoveAll(x => x.Name != "Trends");
                        var cleanoutRoot = args.Result.Children.SelectMany(c => c.Children).ToList();
                        RootNode = new BindableCollection<GraphNode>(cleanoutRoot);
                        break;
                    case GraphMode.Telemetry:
                        args.Result.Children.RemoveAll(x => x.Name != "Telemetry");
                        var cleanoutRoot2 = args.Result.Children.SelectMany(c => c.Children).ToList();
                        RootNode = new BindableCollection<GraphNode>(cleanoutRoot2);
                        break;
                }

                // The descendants are taken from the already trimmed result, so branches removed
                // above get no handlers and are not added to GraphNodes.
                var nodes = GraphNode.GetDescendants(args.Result);

                nodes.ForEach(n => GraphNodes.Add(n));
                // Each node gets a selection handler, its children's Parent links, and the two
                // delegates the tree uses to highlight the checkbox. The Parent links are set here
                // because the service result does not carry them.
                nodes.ForEach(
                    node =>
                        {
                            //Smart enough to unselect and reselect on context switch
                            node.SelectedEvent += (s, e) =>
                                                      {
                                                          //Because we came from a deep tree, we need to do this to determine whether we can select node again or not
                                                          GraphNode.SetTreeSelectability(node.LogicalRoot);

                                                          // Selectability is recomputed for the node's whole
                                                          // logical tree before any guard, so it runs even for
                                                          // suppressed events and grouping nodes. The guards
                                                          // then stop on the global flag, the local flag,
                                                          // grouping nodes and events whose value did not
                                                          // change.
                                                          if (GraphNode.DisableSelectedEvent)
                                                          {
                                                              return;
                                                          }

                                                          if (_disableNodeSelectedEvent)
                                                          {
                                                              return;
                                                          }

                                                          //Dont want to add grouping nodes, just leaf nodes.
                                                          if (node.Children.Count > 0)
                                                          {
                                                              return;
                                                          }

                                                          if (!e.HasChangedValue)
                                                          {
                                                              return;
                                                          }

                                                          //Sycnchrousity of adding trace from TreeView needs to be syncchronised
                                                          var publishNode = new Thread(() =>
                                                                                           {
                                                                                               // The worker adds the node when it was checked and
                                                                                               // removes it when it was unchecked. If the add
                                                                                               // generated a harmonic trace, the node is unchecked
                                                                                               // while the static GraphNode.DisableSelectedEvent is
                                                                                               // set, so that uncheck does not queue a removal for
                                                                                               // any node. The worker then hands over to the next
                                                                                               // queued thread.
                                                                                               var generateHarmonicTrace =
                                                                                                   false;

                                                                                               //Prevent ANOTHER trace from loading, we dont want this load to raise another trace load!
                                                                                               if (e.IsSelected)
                                                                                               {
                                                                                                   generateHarmonicTrace
                                                                                                       = AddParameter(
                                                                                                           node);
                                                                                               }
                                                                                               else
                                                                                               {
                                                                                                   RemoveParameter(
                                                                                                       node);
                                                                                               }

                                                                                               //If we set a trace off the back of a harmonic reading
                                                                                               //we need to inmplicitly unselect the node so that a trace that doesn't exist isn't prescribed
                                                                                               //down the line i.e peak elsewhere on chart.
                                                                                               if (generateHarmonicTrace)
                                                                                               {
                                                                                                   GraphNode.
                                                                                                       DisableSelectedEvent
                                                                                                       =
                                                                                                       true;
                                                                                                   node.IsSelected =
                                                                                                       false;
                                                                                                   GraphNode.
                                                                                                       DisableSelectedEvent
                                                                                                       =
                                                                                                       false;
                                                                                               }

                                                                                               //Do some synchronisation
                                                                                               lock (_syncTreadsLock)
                                                                                               {
                                                                                                   // The finished thread sits at the head of the queue,
                                                                                                   // so Dequeue removes it; any remaining head is
                                                                                                   // started while the lock is still held.
                                                                                                   _syncTreads.Dequeue();

                                                                                                   if (_syncTreads.Count <=
                                                                                                       0)
                                                                                                   {
                                                                                                       // Returning here releases the lock; with the queue
                                                                                                       // now empty, the next enqueued thread starts itself.
                                                                                                       return;
                                                                                                   }

                                                                                                   _syncTreads.Peek()
                                                                                                       .Start();
                                                                                               }
                                                                                           });

                                                          // A queue count of 1 after enqueueing means no
                                                          // worker is running, so this one starts at once. For
                                                          // example, with three quick clicks the first starts
                                                          // and the other two wait, and each finished thread
                                                          // starts the next.
                                                          lock (_syncTreadsLock)
                                                          {
                                                              _syncTreads.Enqueue(publishNode);
                                                              if (_syncTreads.Count == 1)
                                                              {
                                                                  _syncTreads.Peek().Start();
                                                              }
                                                          }
                                                      };

                            //Get around the un-serializable nature of in-node parent scerio.
                            node.Children.ForEach(c => c.Parent = node);

                            //Sets the node to prescribe the treenodeview check box highlight to indicate a change in the harmonic...
                            node.CheckHarmonicFunc = graphNode => SelectedHarmonic.HasValue;
                            
                            //Determines whether or not the checkbox on the tree should be highlighted, true if its NOT harmonic as we just want to highlight changed nodes.
                            node.IsChartHarmonicConfigured = (graphNode) => LegendVM.SelectedChart != null && LegendVM.SelectedChart.Children.Any(
                                    c =>
                                        {
                                            //Compare references, a Node has harmonics children that share the value with parent, messes up the comparison.
                                            return c.GraphNode == graphNode &&
                                                   c.CurrentHarmonicValue ==
                                                   graphNode.Harmonic;
                                        });
                        });

                // Subscribers run before the default harmonic is set. SelectedHarmonic = 5 then
                // writes 5M into every harmonic node in every mode, including Telemetry, which has
                // no harmonic list.
                OnDataloaded();
                SelectedHarmonic = 5;
            }
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// These collections start empty rather than null, so OnActivate can call GraphNodes.Any
        /// and Harmonics.Add before any load has finished.
        /// </summary>
        private BindableCollection<GraphNode> _rootNode = new BindableCollection<GraphNode>();
        private BindableCollection<GraphNode> _graphNodes = new BindableCollection<GraphNode>();
        private BindableCollection<double?> _harmonics = new BindableCollection<double?>();
        private volatile bool _busy;

        /// <summary>
        /// Guards _syncTreads, which the UI-thread selection handler and the worker threads both
        /// touch.
        /// </summary>
        private readonly object _syncTreadsLock = new object();
        /// <summary>
        /// Holds the running worker at its head and the waiting workers behind it, in click order.
        /// </summary>
        private readonly Queue<Thread> _syncTreads = new Queue<Thread>();

        #endregion Private Fields
    }
}
