/*
 * Builds the parameter tree that users tick to add series to the selected chart, and drives the
 * harmonic or spectral band picker. On activation it fetches the tree from a web service, trims it
 * for the graph mode, and hooks every node's SelectedEvent so that a checked leaf is added to the
 * legend's chart and an unchecked leaf is removed. The legend view model comes from the parent on
 * first access, and its chart-change handler re-checks and enables or disables tree nodes by chart
 * type. While that handler runs, _disableNodeSelectedEvent mutes node handling. Add and remove
 * work runs on worker threads queued so that only one runs at a time.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
	[Export(typeof(GraphParameterViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class GraphParameterViewModel : Screen
	{
		#region Variables

		/// <summary>
		/// Starts with an empty handler, so raising it works with no subscribers.
		/// </summary>
		public event EventHandler<SelectedParmChangedEventArgs> SelectedParmChangedEvent = (a, b) => { };

		private BindableCollection<GraphNode> _rootNode = new BindableCollection<GraphNode>();
		private BindableCollection<GraphNode> _graphNodes = new BindableCollection<GraphNode>();
		private GraphNode _selectedNode;
		private BindableCollection<double> _harmonicsOrBandsSelection = new BindableCollection<double>();
		private double? _selectedHarmonic;
		private BindableCollection<double?> _higherHarmonics = new BindableCollection<double?>();
		private GraphLegendViewModel _legendVM;
		private MeterPointSelectorViewModel _meterPointsVM;
        private bool _disableNodeSelectedEvent;
		private GraphMode _graphMode;
		private string _harmonicAndBandListEmptyText;
		/// <summary>
		/// The lock guards the queue. The head of the queue is the worker thread that is running.
		/// When it finishes, it removes itself and starts the next one.
		/// </summary>
		readonly object _syncTreadsLock = new object();
		readonly Queue<Thread> _syncTreads = new Queue<Thread>();

		#endregion

		/// <summary>
		/// Filled in the constructor. _harmonics holds 0 to 63.5 in steps of 0.5 (128 values), and
		/// _bands holds 0 to 124 (125 values).
		/// </summary>
		private BindableCollection<double> _harmonics = new BindableCollection<double>();
		private BindableCollection<double> _bands = new BindableCollection<double>();

		#region Ctor

		public GraphParameterViewModel(GraphMode graphMode)
		{
			// The mode decides which branches of the fetched tree are kept and whether harmonic
			// selection is shown.
			this._graphMode = graphMode;
			this.DisplayName = "Parameters";

			// Resolve MEF dependencies Import attributed properties
			IoC.BuildUp(this);

			for (double x = 0.0; x < 64; x += .5)
			{
				_harmonics.Add(x);
			}

			for (double x = 0.0; x < 125; x++)
			{
				_bands.Add(x);
			}
		}

		public string HarmonicAndBandListEmptyText
		{
			get { return this._harmonicAndBandListEmptyText; }
			set { this._harmonicAndBandListEmptyText = value; NotifyOfPropertyChange(() => this.HarmonicAndBandListEmptyText); }
		}

		#endregion

		#region Properties



		#endregion
		#region Event Registration

		public BindableCollection<GraphNode> RootNode
		{
			get { return this._rootNode; }
			// Selectability is set up again for every root each time a new collection is assigned,
			// before the view is notified.
			set
			{
				_rootNode = value;
				foreach (var root in _rootNode)
				{
					GraphNode.InitialiseIsSelectableRecursively(root);
				}
				NotifyOfPropertyChange(() => RootNode);
			}
		}

		public BindableCollection<GraphNode> GraphNodes
		{
			get { return this._graphNodes; }
			set { this._graphNodes = value; NotifyOfPropertyChange(() => this.GraphNodes); }
		}

		/// <summary>
		/// Assumes each tree item is a GraphNode, and runs the same harmonic or band check as
		/// selecting a node does.
		/// </summary>
		public void ParamTree_Expanded(RadRoutedEventArgs args)
		{
			var treeViewItem = ((RadTreeViewItem)args.OriginalSource).Item;
			var node = (GraphNode)treeViewItem;
			IsNodeHarmonicOrBand(node);
		}

		public GraphNode SelectedNode
		{
			get { return this._selectedNode; }
			set
			{
				// The old node is captured before the field is overwritten. The event is raised
				// even when the value is unchanged, and HasChanges lets subscribers tell the two
				// cases apart.
				SelectedParmChangedEventArgs args = new SelectedParmChangedEventArgs { OldParam = _selectedNode };
				this._selectedNode = value;
				IsNodeHarmonicOrBand(value);				
				NotifyOfPropertyChange(() => this.SelectedNode);
				NotifyOfPropertyChange(() => this.CanAdd);
				NotifyOfPropertyChange(() => this.CanRemove);
				args.NewParam = _selectedNode;
				OnSelectedParmChangedEvent(args);
			}
		}

		/// <summary>
		/// Checks if powermeter parameter is a harmonic or band. If it is it enables the harmonic or band selector and populates it.
		/// In the ViewModel because I had trouble with the treeview support functions
		/// </summary>
		/// <param name="node"></param>
		private void IsNodeHarmonicOrBand(GraphNode node)
		{
			// A null node leaves the picker's visibility as it was.
			if (node != null)
			{
				// The Harmonic branch is tested first, so it wins over the band branch. For
				// example, an ancestor with LongName "Harmonic" gives the 128-value list.
				if (CheckForExistsInParentTree("Harmonic", node))
				{
					HarmonicsOrBandsSelection = _harmonics;
					// The text shows the current SelectedHarmonic. A null value prints as empty.
					HarmonicAndBandListEmptyText = $"Please select harmonic...   Default: {SelectedHarmonic.ToString()}";
					IsHarmonicSelectorVisible = true;					
				}
				else if (CheckForExistsInParentTree("Higher Harmonics (200Hz Bands)", node))
				{
					HarmonicsOrBandsSelection = _bands;
					HarmonicAndBandListEmptyText = $"Please select spectral band...    Default: {SelectedHarmonic.ToString()}";
					IsHarmonicSelectorVisible = true;
				}
				else IsHarmonicSelectorVisible = false;
			}
		}

		/// <summary>
		/// check parent tree for specified LongName property (used to check if specified parameter(e.g. H7, H8 (HigherHarmonic), BandH0100 to BandH2100) is child of Harmonic tree or Higher200HzBands
		/// </summary>
		/// <param name="nodeName"></param>
		/// <param name="node"></param>
		/// <returns></returns>
		private bool CheckForExistsInParentTree(string nodeName, GraphNode node)
		{
			// Compares LongName exactly, starting at the node itself and then walking up the
			// Parent links. For example, H7 fails the test, its parent "Harmonic" matches, and the
			// result is true. Reaching a node with no parent returns false.
			if (node.LongName != nodeName)
			{
				if (node.Parent != null)
				{
					return CheckForExistsInParentTree(nodeName, node.Parent);
				}
				else return false;
			}
			else
			{
				return true;
			}
		}

		private bool isHarmonicSelectorVisible;

		public bool IsHarmonicSelectorVisible
		{
			get { return isHarmonicSelectorVisible; }
			set { isHarmonicSelectorVisible = value; NotifyOfPropertyChange(() => this.IsHarmonicSelectorVisible); }
		}

		public BindableCollection<double> HarmonicsOrBandsSelection
		{
			get { return this._harmonicsOrBandsSelection; }
			set { this._harmonicsOrBandsSelection = value; NotifyOfPropertyChange(() => this.HarmonicsOrBandsSelection); }
		}

		public double? SelectedHarmonic
		{
			get { return this._selectedHarmonic; }
			set
			{
				// Pushes the value into every harmonic node under every root. Null becomes 0.1m,
				// and 2.5 becomes 2.5m.
				this._selectedHarmonic = value;

				foreach (var root in _rootNode)
				{
					foreach (var node in GraphNode.GetDescendants(root))
					{
						if (node.IsHarmonic)
							node.Harmonic = _selectedHarmonic.HasValue ? (decimal)_selectedHarmonic.Value : (decimal)0.1;
					}
				}

				NotifyOfPropertyChange(() => this.SelectedHarmonic);
			}
		}

		public bool ShowHarmonicSelection
		{
			get
			{
				// Trends and Events show the picker when there is no chart or the chart is a Line
				// chart. Telemetry never shows it, and any other mode always does.
				switch (_graphMode)
				{
					case GraphMode.Trends:
					case GraphMode.Events:
						if (LegendVM.SelectedChart != null && LegendVM.SelectedChart.ChartType != ChartType.Line)
						{
							return false;
						}

						return true;
					case GraphMode.Telemetry:
						return false;
					default:
						return true;
				}
			}
		}

		public Boolean CanAdd
		{
			get
			{
				if (SelectedNode == null)
					return false;

				if (!SelectedNode.IsSelectable)
					return false;

				// With no chart selected, any selectable node can be added.
				if (LegendVM.SelectedChart == null)
					return true;

				// Adding is refused only when a series in the chart already uses this node with
				// this node's harmonic value, the same match that CanRemove looks for.
				return LegendVM.SelectedChart.Children.All(c => c.GraphNode != SelectedNode || c.CurrentHarmonicValue != SelectedNode.Harmonic);
			}
		}

		public Boolean CanRemove
		{
			get
			{
				// Nothing can be removed without a selected node and a chart.
				if (SelectedNode == null || LegendVM.SelectedChart == null)
					return false;

				if (!SelectedNode.IsSelectable)
					return false;

				// never selected children still allowed to be removed.
				if (SelectedNode.Children.Count > 0 && SelectedNode.IsSelected)
				{
					return true;
				}

				// For example, a series for this node at harmonic 5 makes removal possible while
				// SelectedNode.Harmonic is 5, but not after it changes to 7.
				return LegendVM.SelectedChart.Children.Any(c => c.GraphNode == SelectedNode && c.CurrentHarmonicValue == SelectedNode.Harmonic);
			}
		}

		public GraphLegendViewModel LegendVM
		{
			get
			{

				// The first read takes the legend from the parent, which must be a
				// GraphDetailViewModel, and attaches the handlers below once.
				if (_legendVM == null)
				{
					_legendVM = ((GraphDetailViewModel)Parent).LegendVM;
					_legendVM.ChartChangedEvent += (s, e) =>
					{
						// Reselecting the same chart changes nothing.
						if (e.NewChart == e.OldChart)
							return;
						// Keeps the node SelectedEvent handlers from adding or removing chart
						// parameters while the check marks below are cleared and set.
						_disableNodeSelectedEvent = true;

						// Reset the Parameters that are in the older Chart if it exists
						if (e.OldChart != null)
						{
							foreach (var root in RootNode)
							{
								GraphNode.GetDescendants(root).Where(node => node.IsSelected).ToList().ForEach(node =>
								{
									node.IsSelected = false;
								});
							}
						}

						// Populate all TreeViews stored items which are within the new Chart
						if (_legendVM.SelectedChart != null)
						{
							// Checks every node that a series in the new chart uses.
							foreach (ChartModel chartsParam in _legendVM.SelectedChart.Children)
							{
								chartsParam.GraphNode.IsSelected = true;
							}

							// Disable the TreeView items which exist through all Chart Types
							switch (e.NewChart.ChartType)
							{
								case ChartType.Line:
									foreach (var root in RootNode)
									{
										foreach (var descendant in GraphNode.GetDescendants(root))
										{
											// For Line charts, a node is disabled if it or its
											// parent is a phasor, if it is a spectrum, or if its
											// parent is a spectrum. All other nodes are enabled.
											if (!(!descendant.IsPhasor && !descendant.Parent.IsPhasor && !descendant.IsSpectrum)
												|| descendant.Parent.IsSpectrum)
											{
												descendant.IsEnabled = false;
											}
											else
											{
												descendant.IsEnabled = true;
											}
										}
									}
									break;
								case ChartType.Spectrum:
									foreach (var root in RootNode)
									{
										foreach (var descendant in GraphNode.GetDescendants(root))
										{
											// Branches that lead down to a spectrum node stay
											// enabled, so those nodes can still be reached.
											if (descendant.IsSpectrum || GraphNode.GetDescendants(descendant).Any(n => n.IsSpectrum))
											{
												descendant.IsEnabled = true;
											}
											else
											{
												descendant.IsEnabled = false;
											}
										}
									}

									// After the Spectrum rules are applied, the whole tree is
									// collapsed.
									RadTreeView treeView = (GetView() as GraphParameterView).ParamTree;
									treeView.CollapseAll();
									break;
								case ChartType.Phasor:

									foreach (var root in RootNode)
									{
										foreach (var descendant in GraphNode.GetDescendants(root))
										{
											// Mirrors the Spectrum rule for phasor nodes.
											if (descendant.IsPhasor || GraphNode.GetDescendants(descendant).Any(n => n.IsPhasor))
											{
												descendant.IsEnabled = true;
											}
											else
											{
												descendant.IsEnabled = false;
											}
										}
									}

									RadTreeView treeView1 = (GetView() as GraphParameterView).ParamTree;
									treeView1.CollapseAll();
									break;
							}
						}
						else
						{
							// eg. opening a new workspace
							foreach (var root in RootNode)
							{
								// With no selected chart, every node is enabled again.
								foreach (var descendant in GraphNode.GetDescendants(root))
								{
									descendant.IsEnabled = true;
								}
							}
						}

						// Rebinds the tree so it shows the new states, then clears the flag.
						UpdateTreeViewState();

						_disableNodeSelectedEvent = false;
					};

					_legendVM.SelectedGraphChangedEvent += (s, e) =>
					{
						// Set the values in the TreeView when they exist within the new chart. eg selected harmonic
						if (!e.HasChanges) return;
						if (e.NewGraph == null) return;
						// Moves the tree selection to the node of the newly selected series. For
						// harmonic nodes it copies the series' harmonic into SelectedHarmonic,
						// which writes that value to every harmonic node.
						SelectedNode = e.NewGraph.GraphNode;
						if (SelectedNode == null) return;
						if (!SelectedNode.IsHarmonic) return;
						SelectedHarmonic = (double)e.NewGraph.CurrentHarmonicValue;
						SelectedNode.NotifyOfPropertyChange(() => SelectedNode.IsExpanded);
					};

				}
				return _legendVM;
			}
			set { _legendVM = value; NotifyOfPropertyChange(() => this.LegendVM); }
		}

		[Import]
		public MeterPointSelectorViewModel MeterPointsVM
		{
			get { return _meterPointsVM; }
			set { _meterPointsVM = value; NotifyOfPropertyChange(() => this.MeterPointsVM); }
		}

		#endregion
		#region Public Interface
		
		/// <summary>
		/// Raised once the fetched tree has been wired, before the default harmonic is applied.
		/// </summary>
		public event Action Dataloaded;

		protected virtual void OnSelectedParmChangedEvent(SelectedParmChangedEventArgs e)
		{
			var handler = SelectedParmChangedEvent;

			handler?.Invoke(this, e);
		}

		public bool AddParameter(GraphNode param)
		{
			// In the node handler, a true result undoes the check on that node.
			var result = LegendVM.AddChartParameter(param);
			NotifyOfPropertyChange(() => CanAdd);
			NotifyOfPropertyChange(() => CanRemove);
			return result;
		}

		public void RemoveParameter(GraphNode param)
		{
			LegendVM.RemoveChartParameter(param);
			NotifyOfPropertyChange(() => CanAdd);
			NotifyOfPropertyChange(() => CanRemove);
		}

		public class SelectedParmChangedEventArgs : EventArgs
		{
			public GraphNode NewParam;
			public GraphNode OldParam;

			/// <summary>
			/// Compares references, not contents.
			/// </summary>
			public bool HasChanges => OldParam != NewParam;
		}

		public void TreeViewItemPrepared(RadTreeViewItemPreparedEventArgs args)
		{

		}

		protected virtual void OnDataloaded()
		{
			var handler = Dataloaded;

			handler?.Invoke();
		}

		#endregion
		#region Private Interface
		private void UpdateTreeViewState()
		{
			// The view is read on the calling thread. The ItemsSource assignment is posted from a
			// task back to the UI thread, so it happens later and not inside the current call.
			var treeView = (GetView() as GraphParameterView).ParamTree;
			Task.Factory.StartNew(() =>
			{
				Execute.OnUIThread(() =>
				{
					treeView.ItemsSource = RootNode;
				});
			});
		}

		#endregion
		#region Lifecycle

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Relies on MeterPointsVM having been filled by IoC.BuildUp in the constructor.
			_meterPointsVM.MeterPointRegistry.ActiveMeterPointChangedEvent += (s, e) =>
			{
				if (e.HasChanges)
				{
					_disableNodeSelectedEvent = true;
					_disableNodeSelectedEvent = false;
				}
			};
		}

		protected override void OnActivate()
		{
			base.OnActivate();

			// When no graphNodes exist in this class yet load them from the server, otherwise the graph settings were already loaded and can be ignored.
			if (!GraphNodes.Any())
			{
				var fetchGraphSettingsSrv = new WebServiceResult<GraphNode>(
					s =>
					{
						var x = s.GetOspreyParameterTree();
						return x;
					},
					args =>
					{
						// Acts only when the service call succeeds.
						if (ErrorHelper.EnsureExecuteOK(args))
						{
							switch (_graphMode)
							{
								case GraphMode.Events:

									// In Events mode the Synchrophasor branch is taken out of
									// Trends, both Trends and Telemetry are dropped, and
									// Synchrophasor becomes a top-level branch. First throws if
									// either name is missing.
									GraphNode synchrophasorNode = args.Result.Children.First(x => x.Name == "Trends").Children.First(x => x.Name == "Synchrophasor");
									args.Result.Children.RemoveAll(x => x.Name == "Trends");
									args.Result.Children.RemoveAll(x => x.Name == "Telemetry");
									args.Result.Children.Add(synchrophasorNode);
									RootNode = new BindableCollection<GraphNode>(args.Result.Children);
									break;
								case GraphMode.Trends:
									// Only the Trends branch is kept, and its children become the
									// roots, so the Trends node itself is not shown.
									args.Result.Children.RemoveAll(x => x.Name != "Trends");
									List<GraphNode> graphNodes1 = args.Result.Children.SelectMany(c => c.Children).ToList();
									RootNode = new BindableCollection<GraphNode>(graphNodes1);
									break;
								case GraphMode.Telemetry:
									args.Result.Children.RemoveAll(x => x.Name != "Telemetry");
									List<GraphNode> graphNodes2 = args.Result.Children.SelectMany(c => c.Children).ToList();
									RootNode = new BindableCollection<GraphNode>(graphNodes2);
									break;
							}

							// All the child parameters and nodes from the server have to be added into the _graphNodes variable so they can be loaded by the controller.
							var children = GraphNode.GetDescendants(args.Result);
							children.ForEach(n => GraphNodes.Add(n));

							children.ForEach(node =>
							{

								node.SelectedEvent += (s, e) =>
								{
									// reset based on selection of new node.
									GraphNode.SetTreeSelectability(node.LogicalRoot);

									if (GraphNode.DisableSelectedEvent)
										return;

									if (_disableNodeSelectedEvent)
										return;

									// Only leaf nodes add or remove chart series.
									if (node.Children.Count > 0)
										return;

									// Only process the event when the value it changed, don't process it if the Clicked TreeView Item is selected and in Highlighted State.
									if (!e.HasChangedValue) return;

									// Modifying Checkbox state updates the treeview which results in this event firing a second time. Manage re-entry.		
									var thread = new Thread(() =>
									{
                                        var anotherChartInstanceAlreadyActive = false;
										if (e.IsSelected)
										{
											// A true result from AddParameter means the check is
											// undone. The global DisableSelectedEvent flag stops
											// that uncheck from triggering a removal.
											anotherChartInstanceAlreadyActive = AddParameter(node);
										}
										else
										{
											RemoveParameter(node);
										}

										if (anotherChartInstanceAlreadyActive)
										{
											GraphNode.DisableSelectedEvent = true;
											node.IsSelected = false;
											GraphNode.DisableSelectedEvent = false;
										}

										// For example, two quick clicks queue two threads. The
										// first thread starts, finishes, removes itself and starts
										// the second one.
										lock (_syncTreadsLock)
										{
											_syncTreads.Dequeue();
											if (_syncTreads.Count <= 0)
											{
												return;
											}
											_syncTreads.Peek().Start();
										}
									});

									// A new thread starts only when it is the only one queued.
									// Otherwise the thread ahead of it starts it.
									lock (_syncTreadsLock)
									{
										_syncTreads.Enqueue(thread);
										if (_syncTreads.Count == 1)
											_syncTreads.Peek().Start();
									}
								};

								// Sets the Parent links that the ancestor search and the Line
								// chart rule walk.
								node.Children.ForEach(c => c.Parent = node);

								node.CheckHarmonicFunc = graphNode => SelectedHarmonic != null;

								// Reports whether the selected chart has a series for this node at
								// the node's current harmonic.
								node.IsChartHarmonicConfigured = graphNode => LegendVM.SelectedChart != null &&
								                                              LegendVM.SelectedChart.Children.Any(
									                                              c => c.GraphNode == graphNode &&
									                                                   c.CurrentHarmonicValue ==
									                                                   graphNode.Harmonic);
							});

							OnDataloaded();
							// Sets harmonic 5 as the default on every harmonic node.
							SelectedHarmonic = (double)5;
						}
					});

				fetchGraphSettingsSrv.Execute(null);

				// Events and Trends modes also fill the current selection list with 0 to 63.5 in
				// steps of 0.5.
				if (_graphMode == GraphMode.Events || _graphMode == GraphMode.Trends)
				{
					for (double x = 0; x < 64; x += .5)
					{
						HarmonicsOrBandsSelection.Add(x);
					}
				}
			}
		}

		protected override void OnViewAttached(object view, object context)
		{
			base.OnViewAttached(view, context);
		}

		#endregion
	}
}
