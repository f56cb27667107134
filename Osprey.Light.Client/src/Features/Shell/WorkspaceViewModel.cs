/*
 * Hosts a feature's screens side by side. LoadFeature records a feature name, scans exported types
 * for MEF contract names that start with it, and creates the selector, controls and detail screens
 * from the container. Each screen is stored under a fixed key in one dictionary and activated
 * alongside the others. The three screen properties read from and write to that dictionary, and
 * their setters are ignored while change notification is off. Separately, docking pin messages
 * from the event aggregator maintain a list of unpinned panes with their auto-hide sizes, and
 * callers switch the subscription to those messages on and off.
 */
namespace Osprey.Light.Client.Features.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Windows;
    using Caliburn.Micro;
    using Interfaces.Framework;
    using Osprey.Common.Interfaces.Framework;
    using Telerik.Windows.Controls;
    using Events;
    using Framework;


    /// <summary>
    /// The AllActive conductor keeps every created view part active at the same time rather than
    /// one at a time.
    /// </summary>
    public class WorkspaceViewModel : Conductor<Screen>.Collection.AllActive, IHandle<DockingPinEvent>, IWorkspace
    {
        private string _featureName;
        private int _leftViewPartsWidth;
        /// <summary>
        /// Holds view parts under ".Selector", ".Controls" and ".Detail", plus any keys taken from
        /// contract names. It is cleared on each feature load.
        /// </summary>
        private readonly IDictionary<string, Screen> _viewParts;
        private Visibility _isTrendViewPartActive = Visibility.Collapsed;

        [Import]
        public IEventAggregator _eventBus;
        private double _selectorPaneWidth;

        public string FeatureName
        {
            get { return _featureName; }
            private set
            {
                _featureName = value;
                NotifyOfPropertyChange(() => FeatureName);
            }
        }

        public Screen SelectorViewPart
        {
            get
            {
                // Returns null until a selector export has been created for the current feature.
                return _viewParts.ContainsKey(".Selector") ? _viewParts[".Selector"] : null;
            }
            set
            {
                // While notification is suspended, the assignment itself is dropped, not just its
                // change event.
                if (!IsNotifying) return;

                _viewParts[".Selector"] = value;
                NotifyOfPropertyChange(() => SelectorViewPart);
            }
        }

        public double SelectorPaneWidth
        {
            get { return _selectorPaneWidth; }
            set
            {
                _selectorPaneWidth = value;
                NotifyOfPropertyChange(() => SelectorPaneWidth);
            }
        }

        public Screen ControlsViewPart
        {
            get
            {
                return _viewParts.ContainsKey(".Controls") ? _viewParts[".Controls"] : null;
            }
            set
            {
                if (!IsNotifying) return;

                _viewParts[".Controls"] = value;
                NotifyOfPropertyChange(() => ControlsViewPart);
            }
        }

        public Screen DetailViewPart
        {
            get => _viewParts.ContainsKey(".Detail") ? _viewParts[".Detail"] : null;
            set
            {
                if (!IsNotifying) return;

                _viewParts[".Detail"] = value;
                NotifyOfPropertyChange(() => DetailViewPart);
            }
        }

        public IDictionary<string, Screen> ViewParts
        {
            get { return _viewParts; }
        }

        public Visibility IsTrendViewPartActive
        {
            get { return _isTrendViewPartActive; }
            set
            {
                _isTrendViewPartActive = value;
                NotifyOfPropertyChange(() => IsTrendViewPartActive);
            }
        }

        public int LeftViewPartsWidth
        {
            get { return _leftViewPartsWidth; }
            set
            {
                // Equal values return early, so no notification fires. IsLeftColumnVisible is
                // raised too because it derives from this width.
                if (_leftViewPartsWidth == value) return;
                _leftViewPartsWidth = value;
                NotifyOfPropertyChange(() => LeftViewPartsWidth);
                NotifyOfPropertyChange(() => IsLeftColumnVisible);
            }
        }

        /// <summary>
        /// True for any positive width; a width of 0 or less hides the column.
        /// </summary>
        public bool IsLeftColumnVisible => LeftViewPartsWidth > 0;

        [Import]
        public IDialogManager Dialogs { get; set; }

        /// <summary>
        /// One entry per unpinned pane, holding the pane's auto-hide size at the moment it was
        /// unpinned.
        /// </summary>
        public List<DockingPinEvent> Pins { get; set; }

        public WorkspaceViewModel()
        {
            _viewParts = new Dictionary<string, Screen>();
            Pins = new List<DockingPinEvent>();
            // Satisfies the [Import] members on this instance, which is built without going
            // through the container.
            IoC.BuildUp(this);
        }

        public void Show()
        {
            throw new NotImplementedException("rubbish code should not be reached");
        }

        public void Hide()
        {
            throw new NotImplementedException("rubbish code should not be reached");
        }

        public void Close()
        {
            try
            {
                // Parent must implement IConductor; otherwise the cast throws and the error dialog
                // is shown.
                Conductor.CloseItem(this);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// The name must be set first because CreateViewParts filters exports by FeatureName.
        /// </summary>
        public void LoadFeature(string featureName)
        {
            try
            {
                FeatureName = featureName;
                InitializeViewParts();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Handle stops receiving DockingPinEvent until EnablePinEventsSub subscribes again.
        /// </summary>
        public void DisablePinEventsSub()
        {
            _eventBus.Unsubscribe(this);
        }

        public void EnablePinEventsSub()
        {
            _eventBus.Subscribe(this);
        }

        protected IConductor Conductor => (IConductor)Parent;

        private void InitializeViewParts()
        {
            try
            {
                CreateViewParts();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        private void CreateViewParts()
        {
            try
            {
                // Clearing first means the view-part properties no longer return a previous
                // feature's parts.
                _viewParts.Clear();
                // A contract name may list several comma-separated names, and an export qualifies
                // when any of them begins with FeatureName. The query is lazy, so each call below
                // scans the assemblies again. Example: FeatureName "Meter" with the contract
                // "MeterDetail,Other" qualifies and matches the Detail filter below.
                var parts = AssemblySource.Instance.SelectMany(a => a.GetExportedTypes()).SelectMany(t => t.GetCustomAttributes(typeof(ExportAttribute), true).Cast<ExportAttribute>()).Where(a => !string.IsNullOrEmpty(a.ContractName)).Where(a => a.ContractName.Split(',').Any(s => s.StartsWith(FeatureName))).AsQueryable();

                // This is a substring match, so any contract name containing "MeterSelector"
                // anywhere is taken when FeatureName is "Meter".
                CheckCreateAndAddViewPart(() => SelectorViewPart, parts.Where(c => c.ContractName.Contains(FeatureName + "Selector")));
                CheckCreateAndAddViewPart(() => ControlsViewPart, parts.Where(c => c.ContractName.Contains(FeatureName + "Controls")));
                CheckCreateAndAddViewPart(() => DetailViewPart, parts.Where(c => c.ContractName.Contains(FeatureName + "Detail")));
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// For each matching export, resolves a Screen by contract name, assigns it through
        /// reflection to the property named by the lambda, and activates it. When there are several
        /// matches, each is activated and the property keeps the last one. A null instance skips
        /// that export, a missing public property ends the whole loop, and any exception is shown
        /// in a dialog.
        /// </summary>
        private void CheckCreateAndAddViewPart<TProperty>(Expression<Func<TProperty>> property, IEnumerable<ExportAttribute> parts)
        {
            try
            {
                foreach (var part in parts)
                {
                    // The cast throws if the export resolves to something other than a Screen; the
                    // catch below handles it.
                    var view = (Screen)IoC.GetInstance(null, part.ContractName);
                    var propName = property.GetMemberInfo().Name;

                    if (view == null || string.IsNullOrEmpty(propName))
                        continue;
                    var prop = GetType().GetProperty(propName, BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.Public);

                    if (prop == null)
                        return;

                    if (propName != "ViewParts")
                    {
                        prop.SetValue(this, view, null);
                        ActivateItem(view);
                    }
                    else
                    {
                        // Each comma segment containing FeatureName is split on dots, and its
                        // third part becomes the key, so "App.Meter.Trend" gives "Trend". A
                        // segment with fewer than two dots, or a key that is already present,
                        // throws and lands in the catch.
                        var viewParts = part.ContractName.Split(',').Where(c => c.Contains(FeatureName)).Select(c => c.Split('.')).ToList();

                        viewParts.ForEach(c =>
                        {
                            ViewParts.Add(c[2], view);
                            ActivateItem(view);
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Unpin adds one entry per pane other than MenuPane, and Pin removes the first entry for
        /// each such pane. Unpinning a pane twice leaves two entries, and one Pin removes only one
        /// of them. With no matching entry, null is passed to Remove, which finds nothing and
        /// leaves the list unchanged. Other kinds are ignored.
        /// </summary>
        public void Handle(DockingPinEvent message)
        {
            switch (message.Kind)
            {
                case "Unpin":
                    foreach (var pane in message.eventArgs.Panes.Where(p => p.Name != "MenuPane"))
                    {
                        Pins.Add(new DockingPinEvent
                        {
                            Kind = message.Kind,
                            eventArgs = message.eventArgs,
                            Width = pane.AutoHideWidth,
                            Height = pane.AutoHideHeight,
                            Pane = pane
                        });
                    }
                    break;
                case "Pin":
                    foreach (var pane in message.eventArgs.Panes.Where(p => p.Name != "MenuPane"))
                    {
                        Pins.Remove(Pins.FirstOrDefault(pin => pin.Pane == pane));
                    }
                    break;
            }
        }
    }
}
