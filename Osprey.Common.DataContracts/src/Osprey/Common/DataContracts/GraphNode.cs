/*
 * Represents one node of a parameter tree whose selection, expansion and selectability are kept in
 * step across parents and children. Setting IsSelected cascades down to children and up through
 * Parent links, notifies each ancestor it visits, and finally raises SelectedEvent. Harmonic,
 * CheckHarmonic and the two delegate fields let the owner plug in harmonic checks. A static
 * DisableSelectedEvent flag, shared by all nodes, changes how ancestors are cleared while a
 * harmonic is set. The static helpers walk the tree through GetDescendants to mark nodes
 * selectable or not, based on the parameter types currently selected.
 */
namespace Osprey.Common.DataContracts;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Framework;

[Serializable]
[DataContract]
public class GraphNode : DataContractBase
{
    private bool _isEnabled = true;
    private bool _isExpanded;
    private bool _isSelectable = true;
    private bool _isSelected;
    private List<GraphNode>? _siblings;
    private decimal _harmonic;

    /// <summary>
    /// Decides the selection state applied when Harmonic is set; the default returns false, so
    /// setting a harmonic deselects the node until the owner replaces this delegate.
    /// </summary>
    public Func<GraphNode, bool> IsChartHarmonicConfigured = b => false;

    /// <summary>
    /// Called by CheckHarmonic with the node itself for a leaf and with null for a node with
    /// children; the default returns false.
    /// </summary>
    public Func<GraphNode?, bool> CheckHarmonicFunc = node => false;

    /// <summary>
    /// Static, so one flag is shared by every node in every tree; while it is true, deselecting a
    /// node also clears each visited ancestor even if other children are still selected.
    /// </summary>
    public static bool DisableSelectedEvent;

    public class SelectionEventArgs : EventArgs
    {
        public bool IsSelected;

        public bool HasChangedValue;
    }

    public GraphNode()
    {
        Children = new List<GraphNode>();
    }

    [DataMember]
    public string? Name { get; set; }

    public GraphNode? Parent { get; set; }

    [DataMember]
    public string? ParentName { get; set; }

    [DataMember]
    public List<GraphNode>? Children { get; set; }

    [DataMember]
    public string? ShortName { get; set; }

    [DataMember]
    public string? LongName { get; set; }

    [DataMember]
    public string? SqlColumnName { get; set; }

    [DataMember]
    public string? SqlTableName { get; set; }

    [DataMember]
    public MonitorParameterType? ParameterType { get; set; }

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
    public bool IsDefaultSelection { get; set; } = false;

    [DataMember]
    public int? ChannelNumber { get; set; }

    [DataMember]
    public TimeSpan? GapPeriod { get; set; }

    [DataMember]
    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            _isEnabled = value;
            NotifyOfPropertyChange(() => IsEnabled);
        }
    }

    public bool IsExpanded
    {
        // Reads as expanded when the stored flag is set or when this node or any node below it is
        // selected, since GetDescendants includes the node itself; the private setter changes only
        // the stored flag.
        get => _isExpanded || GetDescendants(this).Any(d => d.IsSelected) ||
               Parent is not null && Parent.Name == "Trends" && _isExpanded;
        private set => _isExpanded = value;
    }

    public bool CheckHarmonic {
        get
        {
            // A leaf passes if it is not harmonic, else CheckHarmonicFunc decides; a branch passes
            // if nothing in its subtree is harmonic, else CheckHarmonicFunc(null) decides.
            // Aggregate never sees an empty sequence because GetDescendants always includes the
            // node.
            if (Children!.Count == 0)
            {
                return !IsHarmonic || CheckHarmonicFunc(this);
            }

            return !GetDescendants(this).Select(d => d.IsHarmonic).Aggregate((l,r)=> l || r)
                   || CheckHarmonicFunc(null);
        }
    }

    public event EventHandler<SelectionEventArgs> SelectedEvent = (a, b) => { };

    public event EventHandler<EventArgs> HarmonicChangedEvent = (a, b) => { };

    public decimal Harmonic
    {
        // Non-harmonic nodes report -1 whatever value was stored.
        get => IsHarmonic ? _harmonic : -1;
        set
        {
            _harmonic = value;
            // The flag is held true around the selection change so that ancestors are cleared on
            // deselection.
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
            // Follows Parent links to the top node, which may be this node itself; Parent links
            // must not form a cycle or the loop never ends.
            var hasParent = true;
            var currentNode = this;
            while (hasParent)
            {
                if (currentNode.Parent is not null)
                {
                    currentNode = currentNode.Parent;
                }
                else
                {
                    hasParent = false;
                }
            }

            return currentNode;
        }
    }

    [DataMember]
    public bool IsSelectable
    {
        get => _isSelectable;
        set
        {
            _isSelectable = value;
            if (IsNotifying)
            {
                NotifyOfPropertyChange(() => IsSelectable);
            }
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            // Returning on an unchanged value stops the up and down cascades from recursing
            // without end; it also means HasChangedValue is always true below.
            if (_isSelected == value)
            {
                return;
            }

            var old = _isSelected;

            _isSelected = value;

            // Selecting passes only to children marked IsDefaultSelection, while deselecting
            // clears every child; each child's own setter carries the change further down and back
            // up.
            if (Children!.Count > 0)
            {
                Children.ForEach(c =>
                {
                    if (_isSelected && c.IsDefaultSelection)
                        c.IsSelected = _isSelected;
                    else if (!_isSelected) c.IsSelected = false;
                });
            }

            var currParent = Parent;
            while (currParent is not null)
            {
                // Ancestors are updated through the field, so they neither cascade to their other
                // children nor raise SelectedEvent. Example: a selectable parent P with children A
                // and B; selecting A selects P, and deselecting A while B is selected leaves P
                // selected unless DisableSelectedEvent is set.
                if (currParent.IsSelectable ||
                    (!_isSelected && currParent.Children!.All(c => !c.IsSelected)))
                {
                    if (_isSelected)
                        currParent._isSelected = _isSelected;
                    else if (currParent.Children!.All(c => !c.IsSelected) || DisableSelectedEvent)
                        currParent._isSelected = false;

                    // Only the member name of the expression is used, so this raises IsSelected on
                    // the ancestor, not on this node.
                    currParent.NotifyOfPropertyChange(() => IsSelected);
                }

                // Every ancestor is told that IsExpanded changed, because its value depends on the
                // selection of its descendants.
                currParent.NotifyOfPropertyChange(() => IsExpanded);
                currParent = currParent.Parent;
            }

            NotifyOfPropertyChange(() => IsSelected);
            NotifyOfPropertyChange(() => IsExpanded);

            SelectedEvent?.Invoke(this,
                new SelectionEventArgs { HasChangedValue = !(old == _isSelected), IsSelected = value });
        }
    }

    #region Properties

    /// <summary>
    ///     Gets siblings.
    /// </summary>
    private IEnumerable<GraphNode>? Siblings => _siblings ??= Parent is not null ? Parent.Children!.Except(new[] { this }).ToList() : null;

    #endregion

    #region Methods

    public static void InitialiseIsSelectableRecursively(GraphNode rootNode)
    {
        // A node with children becomes non-selectable when all of them are leaves and none is a
        // default selection; nothing is made selectable here.
        foreach (var descendant in GetDescendants(rootNode))
        {
            if (!descendant.Children!.Any())
                continue;
            if (descendant.Children!.All(c => c.Children!.Count == 0 && !c.IsDefaultSelection))
                descendant.IsSelectable = false;
        }
    }

    #endregion

    public static List<GraphNode> GetDescendants(GraphNode node)
    {
        List<GraphNode> children;

        // Builds a pre-order list: the node first, then each child's subtree in order; a leaf
        // yields a list holding only itself.
        if (node.Children!.Count != 0)
        {
            children = node.Children.SelectMany(GetDescendants).ToList();
        }
        else
        {
            children = new List<GraphNode>();
        }

        children.Insert(0, node);
        return children;
    }

    protected virtual void OnHarmonicChangedEvent()
    {
        HarmonicChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    public override string ToString()
    {
        return LongName!;
    }

    // reduce number of selectable items depending on the number of selected items
    public static void SetTreeSelectability(GraphNode rootNode)
    {
        var allNodes = GetDescendants(rootNode);

        // The first selected node with a parameter type gives type, and the first selected one
        // whose type Id differs gives typeSecondary.
        var selectedParameter = allNodes.Any(n => n.IsSelected && n.ParameterType is not null);

        MonitorParameterType? type = null;
        MonitorParameterType? typeSecondary = null;

        if (selectedParameter)
        {
            type = allNodes.Where(n => n.IsSelected && n.ParameterType is not null).FirstOrDefault()?.ParameterType!;

            if (type is not null)
                typeSecondary = allNodes.Where(n => n.IsSelected && n.ParameterType is not null && n.ParameterType.Id != type.Id)
                    .FirstOrDefault()?.ParameterType!;
        }

        // Narrowing applies only when two distinct parameter types are selected; with fewer, every
        // node is made selectable again.
        if (selectedParameter && type is not null && typeSecondary is not null)
        {
            // Collects the ParentName of each selectable node that is an untyped leaf or that has
            // a type other than the two selected ones.
            var parentNodesIds = allNodes.Where(n => n.IsSelectable &&
                        (n.ParameterType is null
                            ? (n.Children?.Count ?? 0) == 0
                            : n.ParameterType.Id != type.Id && n.ParameterType.Id != typeSecondary.Id) &&
                        !string.IsNullOrEmpty(n.ParentName!)).Select(n => n.ParentName!).Distinct().ToList();

            foreach (var parentName in parentNodesIds)
            {
                // A parent is found by Name, so when names repeat only the first match is changed.
                var parent = allNodes.FirstOrDefault(n => n.Name == parentName);

                if (parent is not null)
                {
                    var x = SetNodeAndChildrenNonSelectable(type, typeSecondary, parent);

                    // When the parent itself was not made non-selectable, its default-selection or
                    // selectable children are checked one by one instead.
                    if (!x)
                        foreach (var child in parent.Children!.Where(c => c.IsDefaultSelection || c.IsSelectable))
                            SetNodeAndChildrenNonSelectable(type, typeSecondary, child);

                    // A grandparent left with no child that is both a default selection and
                    // selectable becomes non-selectable too.
                    if (parent.Parent is not null)
                        if (parent.Parent.IsSelectable)
                            if (!parent.Parent.Children!.Any(c => c.IsDefaultSelection && c.IsSelectable))
                                parent.Parent.IsSelectable = false;
                }
            }
        }
        else
        {
            // Both lists are taken before the reset, because afterwards no node is non-selectable
            // and the filter would find nothing.
            var nonSelectableNodes = new List<GraphNode>(allNodes.Where(n => !n.IsSelectable));

            var nonSelectableCount = allNodes.Count(n => !n.IsSelectable);

            var itemsToNotify = allNodes.Where(n => !n.IsSelectable).ToList();

            var start = DateTime.Now;
            itemsToNotify.ForEach(n =>
            {
                // IsSelectable is reset with notifications switched off, and each node is then
                // notified once below.
                n.IsNotifying = false;
                n.IsSelectable = true;
                n.IsNotifying = true;
            });

            var elapsed = DateTime.Now - start;

            start = DateTime.Now;

            nonSelectableNodes.ForEach(n =>
            {
                n.NotifyOfPropertyChange(() => n.IsSelectable);
            });

            elapsed = DateTime.Now - start;
        }
    }

    private static bool SetNodeAndChildrenNonSelectable(MonitorParameterType? type, MonitorParameterType? typeSecondary, GraphNode node)
    {
        // Without a second type the node is left unchanged and false is returned.
        if (typeSecondary is not null)
        {
            // No children match the conditions
            var noChildrenMatches = (node.Children?.Count ?? 0) != 0 &&
                                    node.Children!.All(c => c.ParameterType is null || (c.ParameterType.Id != type!.Id &&
                                                                                        c.ParameterType.Id != typeSecondary.Id));

            // No children, and the node itself doesn't match
            var noMatchesWithoutChildren = (node.Children?.Count ?? 0) == 0 &&
                                           (node.ParameterType is null ||
                                            (node.ParameterType.Id != type!.Id && node.ParameterType.Id != typeSecondary.Id));

            // A node qualifies when it has children and none of them carries either type (untyped
            // children count as not matching), or when it is a leaf without either type.
            if (noChildrenMatches || noMatchesWithoutChildren)
            {
                node.IsSelectable = false;

                // Only the stored flag is cleared; IsExpanded still reads true while anything
                // below the node is selected.
                if (!node.IsSelected)
                    node.IsExpanded = false;

                // Only direct children are made non-selectable, not deeper descendants.
                node.Children!.ForEach(n => n.IsSelectable = false);

                return true;
            }
        }

        return false;
    }
}
