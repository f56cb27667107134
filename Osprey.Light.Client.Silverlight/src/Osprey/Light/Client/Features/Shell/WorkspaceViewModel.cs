/*
 * Hosts the screens that make up one feature of the workspace and keeps all of them active at
 * once. LoadFeature stores the feature name, then scans exported types across the application's
 * assemblies for export contract names starting with that name, builds each through the IoC
 * container, and puts it in the selector, controls or detail slot by matching the text after the
 * feature name. The slots live in one dictionary keyed by dotted slot names, which the bound
 * properties read and write. Separately, docking pin events from the event bus are tracked as a
 * list of unpinned panes.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces.Framework;
using System.Collections.Generic;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using ImageTools.Helpers;

namespace Osprey.Light.Client.Features.Shell
{
    public class WorkspaceViewModel : Conductor<Screen>.Collection.AllActive,
        IHandle<DockingPinEvent>,
        IWorkspace
    {
        private string _featureName;
        private int _leftViewPartsWidth;

        /// <summary>
        /// Holds the built screens by slot key such as ".Selector"; cleared before each feature
        /// load.
        /// </summary>
        private readonly IDictionary<string, Screen> _viewParts;

        [Import] 
        private IEventAggregator _eventBus;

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
                // Returns null until a selector screen has been created for the current feature.
                if (!_viewParts.ContainsKey(".Selector")) return null;
                return _viewParts[".Selector"];
            }
            set
            {
                // While property change notification is off the assignment is ignored and the slot
                // keeps its old screen; the same rule holds for the other two slots.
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
                if (!_viewParts.ContainsKey(".Controls")) return null;
                return _viewParts[".Controls"];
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
            get
            {
                if (_viewParts.ContainsKey(".Detail")) return _viewParts[".Detail"];
                return null;
            }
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

        private Visibility _isTrendViewPartActive = Visibility.Collapsed;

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
                // Unchanged widths are ignored; a change also notifies IsLeftColumnVisible, which
                // is derived from this width.
                if (_leftViewPartsWidth == value) return;

                _leftViewPartsWidth = value;

                NotifyOfPropertyChange(() => LeftViewPartsWidth);
                NotifyOfPropertyChange(() => IsLeftColumnVisible);
            }
        }

        public bool IsLeftColumnVisible
        {
            get { return LeftViewPartsWidth > 0; }
        }

        [Import]
        public IDialogManager Dialogs { get; set; }

        /// <summary>
        /// Panes currently unpinned, each with its auto-hide size; Handle adds and removes entries.
        /// </summary>
        public List<DockingPinEvent> Pins { get; set; }

        public WorkspaceViewModel()
        {
            _viewParts = new Dictionary<string, Screen>();
            Pins = new List<DockingPinEvent>();
            // Fills the members marked [Import], such as the event bus and dialog manager, from
            // the container.
            IoC.BuildUp(this);
        }

        #region ILayout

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
            throw new NotImplementedException("rubbish code should not be reached");
        }

        #endregion

        public void LoadFeature(string featureName)
        {
            try
            {
                // The name must be set before InitializeViewParts, because discovery and slot
                // matching both read FeatureName.
                FeatureName = featureName;

                InitializeViewParts();
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// This method disables the dockingPin events subscription.
        /// this resolves the issue of closing the workspaceViewModel being called multiple times on Logout.
        /// </summary>
        public void DisablePinEventsSub()
        {
            // From here on docking pin events are not handled until EnablePinEventsSub subscribes
            // again.
            _eventBus.Unsubscribe(this);
        }
       
        public void EnablePinEventsSub()
        {
            _eventBus.Subscribe(this);
        }

        protected IConductor Conductor { get { return (IConductor)Parent; } }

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
                // Clearing first drops the screens of the previously loaded feature.
                _viewParts.Clear();

                // A contract name may hold several names separated by commas; an export is kept if
                // any of them starts with the feature name, so for a feature "Meters" a contract
                // "MetersSelector" qualifies.
                var exports = AssemblySource.Instance
                    .SelectMany(a => a.GetExportedTypes())
                    .SelectMany(t => t.GetCustomAttributes(typeof(ExportAttribute), true).Cast<ExportAttribute>())
                    .Where(a => !string.IsNullOrEmpty(a.ContractName)).Where(a => a.ContractName.Split(',').Any(s => s.StartsWith(FeatureName))).AsQueryable();

                // Each slot gets the exports whose contract name contains the feature name
                // followed directly by the slot word; if several match, each is created and
                // activated, and the last one assigned stays in the slot.
                CheckCreateAndAddViewPart(() => SelectorViewPart, exports.Where(c => c.ContractName.Contains(FeatureName + "Selector")));
                CheckCreateAndAddViewPart(() => ControlsViewPart, exports.Where(c => c.ContractName.Contains(FeatureName + "Controls")));
                CheckCreateAndAddViewPart(() => DetailViewPart, exports.Where(c => c.ContractName.Contains(FeatureName + "Detail")));
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Builds a screen for each export and stores it through the property named by the
        /// expression, found by reflection. For ViewParts it instead splits the contract on commas,
        /// keeps the names containing the feature name, and adds the screen under the third
        /// dot-separated segment, so "Meters.Part.Chart" is stored under "Chart"; a key already
        /// present makes Add throw, which the catch below reports in an error dialog.
        /// </summary>
        private void CheckCreateAndAddViewPart<TProperty>(Expression<Func<TProperty>> property, IEnumerable<ExportAttribute> parts)
        {
            try
            {
                parts.Foreach(p =>
                                  {
                                      // No contract type is given, so the instance is looked up by
                                      // contract name alone; the cast requires the export to be a
                                      // Screen.
                                      var view = (Screen)IoC.GetInstance(null, p.ContractName);

                                      var propertyName = property.GetMemberInfo().Name;
                                      if (view != null && !string.IsNullOrEmpty(propertyName))
                                      {
                                          var prop = GetType().GetProperty(propertyName,
                                                                           System.Reflection.BindingFlags.Public |
                                                                           System.Reflection.BindingFlags.Instance |
                                                                           System.Reflection.BindingFlags.
                                                                               SetProperty);
                                          // If no matching public instance property is found, the
                                          // export is skipped.
                                          if (prop == null) return;

                                          if (propertyName != "ViewParts")
                                          {
                                              prop.SetValue(this, view, null);
                                              // Activating adds the screen to this conductor's
                                              // items; with AllActive every item stays active
                                              // together.
                                              ActivateItem(view);
                                          }
                                          else
                                          {
                                              p.ContractName.Split(',').Where(c => c.Contains(FeatureName)).Select(
                                                      c => c.Split('.')).ToList()
                                                  .ForEach(d =>
                                                               {
                                                                   ViewParts.Add(d[2], view);
                                                                   ActivateItem(view);
                                                               });
                                          }
                                      }
                                  });
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);   
            }
        }

        public void Handle(DockingPinEvent message)
        {
            // Only the "Pin" and "Unpin" kinds are handled, and the pane named MenuPane is never
            // tracked.
            switch (message.Kind)
            {
                case "Pin":
                    // Pinning removes the first recorded entry for each pane; if none exists,
                    // FirstOrDefault yields null and Remove finds nothing to remove.
                    message.eventArgs.Panes.Where(p => p.Name != "MenuPane").Foreach(p => Pins.Remove(Pins.FirstOrDefault(pin => pin.Pane == p)));
                    return;
                case "Unpin":
                    message.eventArgs.Panes.Where(p => p.Name != "MenuPane").Foreach(p =>
                                                                                        {
                                                                                            // Each unpinned pane is recorded as a new event with
                                                                                            // its auto-hide width and height, so unpinning the
                                                                                            // same pane twice adds two entries.
                                                                                            Pins.Add(new DockingPinEvent { Kind = message.Kind, eventArgs = message.eventArgs, Width = p.AutoHideWidth, Height = p.AutoHideHeight, Pane = p });
                                                                                        });
                    return;
            }
        }
    }
}
