/*
 * Dialog model that loads a tree of trend filter nodes from a web service on activation and
 * preselects nodes whose names appear in the metering configuration list chosen by TrendType.
 * MeteringConfig and TrendType must be set before activation. The selections stay on the GraphNode
 * objects in RootNode after Save sets IsSuccess and the dialog closes. Each loaded descendant's
 * SelectedEvent is routed to a handler that re-raises CanClear, so the clear action tracks
 * selection changes, and Clear walks the same descendants to deselect them.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Configuration
{
    [Export(typeof(TrendFilterViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TrendFilterViewModel : NotifyDataErrorInfoModel
    {
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        /// <summary>
        /// The collection starts empty, so CanClear and Clear iterate nothing before the service
        /// result arrives.
        /// </summary>
        private BindableCollection<GraphNode> _rootNode = new BindableCollection<GraphNode>();

        public TrendFilterViewModel()
        {
            // The watcher is resolved from the IoC container at construction, so a container must
            // be configured before this model is created.
            BusyWatcher = IoC.Get<IBusyWatcher>();
            DisplayName = ApplicationStrings.ConfigTrendFilter_Title;
        }

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set { _busyWatcher = value; }
        }

        public BindableCollection<GraphNode> RootNode
        {
            get { return _rootNode; }
            set 
            { 
                _rootNode = value; 
                NotifyOfPropertyChange(() => RootNode);
            }
        }

        public bool CanSave
        {
            get { return true; }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        public MeteringConfigExt MeteringConfig { get; set; }

        public string TrendType { get; set; }

        public bool IsSuccess { get; set; }

        public void TreeViewItemPrepared(RadTreeViewItemPreparedEventArgs args)
        {}

        /// <summary>
        /// Counts root entries that have at least one selected descendant, and the break leaves
        /// only the inner loop. For example, three entries where only the second has two selected
        /// descendants give a count of 1 and return true. Every read walks the whole tree.
        /// </summary>
        public bool CanClear
        {
            get
            {
                var selectedChildren = 0;
                foreach (var rootChild in RootNode)
                {
                    var children = GraphNode.GetDescendants(rootChild);
                    foreach (var c in children)
                    {
                        if (c.IsSelected)
                        {
                            selectedChildren++; break;
                        }
                    }
                }
                return selectedChildren > 0;
            }
        }

        /// <summary>
        /// Deselects every node GetDescendants returns under each root entry. No CanClear
        /// notification is raised here directly.
        /// </summary>
        public void Clear()
        {
            foreach (var rootChild in RootNode)
            {
                var children = GraphNode.GetDescendants(rootChild);
                foreach (var c in children)
                {
                    c.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// IsSuccess is set before TryClose so it is already true when the dialog closes. Cancel
        /// leaves it untouched.
        /// </summary>
        public void Save()
        {
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // The busy watch added here is removed first thing in the completion callback, before
            // the result is checked.
            BusyMessage = ApplicationStrings.Report_Initialising_Busy_Message;
            BusyWatcher.AddWatch(false, 20000);
            var getFilterGraphResult = new WebServiceResult<GraphNode>(s => s.GetTrendFilterGraph(), args =>
            {
                BusyWatcher.RemoveWatch();
                if (ErrorHelper.EnsureExecuteOK(args))
                {
                    // Flattens two levels: the returned root and its direct children are not
                    // shown, and only their children become RootNode entries. For example, a root
                    // with two groups of three nodes each gives six entries.
                    var nodes = args.Result.Children.SelectMany(c => c.Children).ToList();
                    RootNode = new BindableCollection<GraphNode>(nodes);

                    // Handlers are attached before preselection, so any SelectedEvent raised while
                    // preselecting already reaches GraphNodeSelectedEvent.
                    foreach (var rootChild in RootNode)
                    {
                        var children = GraphNode.GetDescendants(rootChild);
                        foreach (var c in children)
                        {
                            c.SelectedEvent += GraphNodeSelectedEvent;
                        }
                    }

                    // Picks the configured filter list by exact string, and any other TrendType,
                    // including null, preselects nothing. A null or empty list also skips
                    // preselection.
                    switch (TrendType)
                    {
                        case "tenMinute":
                            if (MeteringConfig.TenMinuteTrendFilters != null && MeteringConfig.TenMinuteTrendFilters.Any())
                            {
                                foreach (var rootChild in RootNode)
                                {
                                    var children = GraphNode.GetDescendants(rootChild);
                                    foreach (var c in children)
                                    {
                                        // Matching uses ordinal, case-sensitive Name equality, so
                                        // every node sharing a listed name is selected.
                                        if (MeteringConfig.TenMinuteTrendFilters.Any(p => p.Name == c.Name))
                                        {
                                            c.IsSelected = true;
                                        }
                                    }
                                }
                            }
                            break;
                        case "variable":
                            if (MeteringConfig.VariableTimeTrendFilters != null && MeteringConfig.VariableTimeTrendFilters.Any())
                            {
                                foreach (var rootChild in RootNode)
                                {
                                    var children = GraphNode.GetDescendants(rootChild);
                                    foreach (var c in children)
                                    {
                                        if (MeteringConfig.VariableTimeTrendFilters.Any(p => p.Name == c.Name))
                                        {
                                            c.IsSelected = true;
                                        }
                                    }
                                }
                            }
                            break;
                        case "threeSecond":
                            if (MeteringConfig.ThreeSecondTrendFilters != null && MeteringConfig.ThreeSecondTrendFilters.Any())
                            {
                                foreach (var rootChild in RootNode)
                                {
                                    var children = GraphNode.GetDescendants(rootChild);
                                    foreach (var c in children)
                                    {
                                        if (MeteringConfig.ThreeSecondTrendFilters.Any(p => p.Name == c.Name))
                                        {
                                            c.IsSelected = true;
                                        }
                                    }
                                }
                            }
                            break;
                        case "block":
                            if (MeteringConfig.VariableBlockTrendFilters != null && MeteringConfig.VariableBlockTrendFilters.Any())
                            {
                                foreach (var rootChild in RootNode)
                                {
                                    var children = GraphNode.GetDescendants(rootChild);
                                    foreach (var c in children)
                                    {
                                        if (MeteringConfig.VariableBlockTrendFilters.Any(p => p.Name == c.Name))
                                        {
                                            c.IsSelected = true;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            });
            // Execute starts the request with no context, and the lambda above handles its
            // completion.
            getFilterGraphResult.Execute(null);
        }

        /// <summary>
        /// The handler ignores its sender and arguments and only tells bindings to re-read
        /// CanClear.
        /// </summary>
        private void GraphNodeSelectedEvent(object sender, GraphNode.SelectionEventArgs e)
        {
            NotifyOfPropertyChange(() => CanClear);
        }
    }
}
