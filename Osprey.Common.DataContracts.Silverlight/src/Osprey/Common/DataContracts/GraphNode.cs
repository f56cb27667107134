/*
 * Models one node of a selectable parameter tree, such as a measurement parameter or a group of
 * them. Selection moves down the tree to default children and up to parents. A node counts as
 * expanded while it or any node under it is selected. Static helpers walk a whole tree to decide
 * which nodes may be selected. Parent links are not serialized, so they must be set before
 * selection, expansion or the tree helpers are used. The static DisableSelectedEvent flag is
 * shared by every node: the Harmonic setter sets it, and the upward walk in IsSelected reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	[Serializable]
	public class GraphNode : DataContractBase
	{
		private bool _isExpanded;
		private bool _isSelected;

		private List<GraphNode> _siblings;
		private decimal _harmonic;

		private bool _isEnabled = true;

		private bool _isSelectable = true;

		/// <summary>
		/// Shared by all nodes. While it is set, deselecting a node clears each ancestor that
		/// passes the selectable check, even if other children of that ancestor are still selected.
		/// </summary>
		public static bool DisableSelectedEvent = false;

		/// <summary>
		/// The Harmonic setter uses this to decide whether the node is selected. The default
		/// returns false, so setting Harmonic deselects the node unless this is replaced.
		/// </summary>
		public Func<GraphNode, bool> IsChartHarmonicConfigured = (b) => false;
		public Func<GraphNode, bool> CheckHarmonicFunc = (node) => false;
		public event EventHandler<SelectionEventArgs> SelectedEvent = (a, b) => { };
		public event EventHandler<EventArgs> HarmonicChangedEvent = (a, b) => { };

		public GraphNode()
		{
			Children = new List<GraphNode>();
		}

		[DataMember]
		public string Name { get; set; }
		/// <summary>
		/// Not a data member, so it is null after deserialization until something assigns it.
		/// </summary>
		public GraphNode Parent { get; set; }
		[DataMember]
		public string ParentName { get; set; }
		[DataMember]
		public List<GraphNode> Children { get; set; }
		[DataMember]
		public string ShortName { get; set; }
		[DataMember]
		public string LongName { get; set; }
		[DataMember]
		public string SqlColumnName { get; set; }
		[DataMember]
		public string SqlTableName { get; set; }
		[DataMember]
		public MonitorParameterType ParameterType { get; set; }
		[DataMember]
		public MonitorDataStructureType DataSource { get; set; }
		[DataMember]
		public bool IsTenMinPeriodOnly { get; set; }
		[DataMember]
		public bool IsHarmonic { get; set; }
		[DataMember]
		public bool IsFreqBand { get; set; }
		[DataMember]
		public bool IsSpectrum { get; set; }
		[DataMember]
		public bool IsPhasor { get; set; }
		[DataMember]
		public decimal SelectedHarmonic { get; set; }
		[DataMember]
		public bool IsDefaultSelection { get; set; }
		[DataMember]
		public int? ChannelNumber { get; set; }
		[DataMember]
		public TimeSpan? GapPeriod { get; set; }

		[DataMember]
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				_isEnabled = value;
				NotifyOfPropertyChange(() => IsEnabled);
			}
		}

		public bool IsExpanded
		{
			get
			{
				// GetDescendants includes the node itself, so a selected node reports itself as
				// expanded.
				var childSelected = GetDescendants(this).Any(d => d.IsSelected);

				if (Parent != null && Parent.Name == "Trends" && _isExpanded) return true;

				return (childSelected | _isExpanded);
			}

			private set { _isExpanded = value; }
		}

		public bool CheckHarmonic
		{
			get
			{
				// A leaf passes when it is not harmonic; otherwise the delegate decides for this
				// node.
				if (Children.Count == 0)
					return !IsHarmonic || CheckHarmonicFunc(this);

				// Aggregate needs no seed because the list always holds at least the node itself.
				// The branch passes when no node in its subtree is harmonic; otherwise the
				// delegate is called with null.
				return !GetDescendants(this).Select(d => d.IsHarmonic).Aggregate((l, r) => l | r) || CheckHarmonicFunc(null);
			}
		}

		public decimal Harmonic
		{
			get
			{
				// Non-harmonic nodes report -1 whatever value is stored.
				return IsHarmonic ? _harmonic : -1;
			}
			set
			{
				_harmonic = value;
				// The flag is raised around the assignment so the upward walk in IsSelected clears
				// ancestors on deselection.
				DisableSelectedEvent = true;
				IsSelected = IsChartHarmonicConfigured(this);
				DisableSelectedEvent = false;
				NotifyOfPropertyChange(() => Harmonic);
			}
		}

		public bool TempIsSelectable { get; set; }

		public GraphNode LogicalRoot
		{
			get
			{
				var logicalRoot = true;
				var node = this;

				// Follows Parent links up to the topmost node; a node with no parent returns
				// itself.
				while (logicalRoot)
				{
                    if (node.Parent != null)
                        node = node.Parent;
                    else
                        logicalRoot = false;
				}

				return node;
			}
		}

		[DataMember]
		public bool IsSelectable
		{
			get { return _isSelectable; }
			set
			{
				_isSelectable = value;

				// Lets SetTreeSelectability change the flag silently and raise the notifications
				// itself afterwards.
				if (IsNotifying)
					NotifyOfPropertyChange(() => IsSelectable);
			}
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				// Assigning the current value does nothing, so when the event below is raised
				// HasChangedValue is always true.
				if (_isSelected == value) return;

				var prevValue = _isSelected;

				_isSelected = value;

				// Selecting a node selects only children marked IsDefaultSelection, and each of
				// those cascades through its own setter. Deselecting clears every child. For
				// example, selecting a group whose children are A (default) and B selects only A.
				if (Children.Count > 0)
				{
					Children.ForEach(c =>
						{
							if (_isSelected)
							{
								if (c.IsDefaultSelection)
								{
									c.IsSelected = _isSelected;
								}
							}
							else if (_isSelected == false)
							{
								c.IsSelected = false;
							}
						});
				}

				// Ancestors have their backing field written directly, so they do not cascade to
				// their other children or raise SelectedEvent. On selection, every selectable
				// ancestor becomes selected. On deselection, an ancestor is cleared only when all
				// its children are now unselected or the shared flag is set. Every ancestor is
				// re-notified for IsExpanded either way.
				var parent = Parent;
				while (parent != null)
				{
					if (parent.IsSelectable || (!_isSelected && parent.Children.All(c => c.IsSelected == false)))
					{
						if (_isSelected)
							parent._isSelected = _isSelected;
						else if (parent.Children.All(c => c.IsSelected == false) || DisableSelectedEvent)
							parent._isSelected = false;
						parent.NotifyOfPropertyChange(() => IsSelected);
					}
					parent.NotifyOfPropertyChange(() => IsExpanded);
					parent = parent.Parent;
				}

				NotifyOfPropertyChange(() => IsSelected);
				NotifyOfPropertyChange(() => IsExpanded);

				// raise selected event
				if (SelectedEvent != null)
					SelectedEvent(this, new SelectionEventArgs
					{
						HasChangedValue = prevValue != _isSelected, 
						IsSelected = value
					});
			}
		}

		private IEnumerable<GraphNode> Siblings
		{
			get
			{
				return _siblings ?? (_siblings = (Parent != null)
																				 ? Parent.Children.Except(new[] { this }).ToList()
																				 : null);
			}
		}

		/// <summary>
		/// Only ever sets false. A branch whose children are all leaves, none of them a default
		/// selection, cannot be selected; for example, a group with two plain leaf children.
		/// </summary>
		public static void InitialiseIsSelectableRecursively(GraphNode rootNode)
		{
			foreach (var simNode in GraphNode.GetDescendants(rootNode))
			{
				if (simNode.Children.Any())
				{
					if (simNode.Children.All(c => c.Children.Count == 0 && 
						c.IsDefaultSelection == false))
					{
						simNode.IsSelectable = false;
					}
				}
			}
		}

		public class SelectionEventArgs : EventArgs
		{
			public bool IsSelected;
			public bool HasChangedValue;
		}

		/// <summary>
		/// Pre-order list: the node first, then each child's subtree in order. The list is never
		/// empty.
		/// </summary>
		public static List<GraphNode> GetDescendants(GraphNode node)
		{
			var selected = !node.Children.Any()
						   ? new List<GraphNode>()
						   : node.Children.SelectMany(GetDescendants).ToList();

			selected.Insert(0, node);

			return selected;
		}

		protected virtual void OnHarmonicChangedEvent()
		{
			var handler = HarmonicChangedEvent;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		public override string ToString()
		{
			return LongName;
		}

		/// <summary>
		/// Precondition: every ParentName found here must match the Name of some node in the tree,
		/// or First throws.
		/// </summary>
		public static void SetTreeSelectability(GraphNode rootNode)
		{
			var descendants = GetDescendants(rootNode);

			if (descendants.Any(n => n.IsSelected && n.ParameterType != null))
			{
				// The first selected node with a type, in pre-order, decides which type stays
				// selectable.
				var parameterType =
					descendants.Where(n => n.IsSelected && n.ParameterType != null).First().ParameterType;
				var parentNodeNames =
					descendants.Where(
						n => n.IsSelectable && n.ParameterType != null && n.ParameterType.Id != parameterType.Id && string.IsNullOrEmpty(n.ParentName) == false).Select(n => n.ParentName).Distinct().ToList();

				foreach (var parentName in parentNodeNames)
				{
					var parentNode = descendants.First(n => n.Name == parentName);

					// If all the children are not selectable, then we'll do the least intrusive option
					// Set the parameters themselves as non-selectable, and the parent node as non-expanded
					if (!SetNodeAndChildrenNonSelectable(parameterType, parentNode))
					{
						// Otherwise, we'll iterate through the children that are defaults, and whose
						// children are not parameter types (i.e. are parameter holders) 
						// and set those as non selectable
						foreach (var child in
							parentNode.Children.Where(
								c => c.IsDefaultSelection))
						{
							SetNodeAndChildrenNonSelectable(parameterType, child);
						}
					}

					// After its children are restricted, the grandparent loses selectability if
					// none of its children is both a default and still selectable.
					if (parentNode.Parent != null && parentNode.Parent.IsSelectable)
					{
						if (!parentNode.Parent.Children.Any(c => c.IsDefaultSelection && c.IsSelectable))
						{
							parentNode.Parent.IsSelectable = false;
						}
					}
				}
			}
			else
			{
				// When nothing typed is selected, every non-selectable node is made selectable
				// again. Notifications are suppressed per node and then raised together.
				var children = new List<GraphNode>(descendants.Where(n => n.IsSelectable == false));

				children.Where(n => n.IsSelectable == false).ToList().ForEach(n =>
				{
					n.IsNotifying = false;
					n.IsSelectable = true;
					n.IsNotifying = true;
				});

				children.ForEach(n => n.NotifyOfPropertyChange(() => n.IsSelectable));
			}
		}

		/// <summary>
		/// All() is true for a node with no children, so a leaf is always restricted. Returns
		/// whether the node and its children were made non-selectable. The node's own expanded flag
		/// is cleared only if it is not selected, but IsExpanded still reads true while a
		/// descendant is selected.
		/// </summary>
		private static bool SetNodeAndChildrenNonSelectable(MonitorParameterType parameterType, GraphNode parentNode)
		{
			if (parentNode.Children.All(c => c.ParameterType != null && c.ParameterType.Id != parameterType.Id))
			{
				parentNode.IsSelectable = false;
				if (parentNode.IsSelected == false)
				{
					parentNode.IsExpanded = false;
				}
				parentNode.Children.ForEach(n => n.IsSelectable = false);
				return true;
			}
			return false;
		}

	}
}
