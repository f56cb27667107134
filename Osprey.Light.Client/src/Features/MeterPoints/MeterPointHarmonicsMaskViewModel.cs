/*
 * Edits the harmonic and interharmonic download masks of the meter point received through an
 * ItemActivationEvent. Each mask is a long value shown through its own HarmonicSelectorViewModel.
 * A memento copy holds the last loaded or applied value, and CanApply turns true once either
 * selector differs from its memento. Apply sends both masks to MeterPointRegistry as a sequence of
 * results and then moves the mementos forward. Cancel copies the mementos back into the selectors,
 * and Back cancels and returns the shell to the download data view.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Caliburn.Micro;
    using Osprey.Common.DataContracts;
    using Common.Framework;
    using Osprey.Common.Framework;
    using Osprey.Common.Framework.Events;
    using Features.Shell;
    using Framework;
    using Interfaces;
    using ApplicationStrings = Assets.Resources.ApplicationStrings;

    #endregion

    /// <summary>
    /// Exported under a contract name with a new instance per import, so each request gets its own
    /// edit state.
    /// </summary>
    [Export("ChangeHarmonicDownloadMask.Detail", typeof(MeterPointHarmonicsMaskViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointHarmonicsMaskViewModel : Screen, IHandle<ItemActivationEvent<MeterPoint>>
    {
        #region Life cycle

        [ImportingConstructor]
        public MeterPointHarmonicsMaskViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry)
        {
            EventAggregator = eventAggregator;
            HarmonicSelector = new HarmonicSelectorViewModel(ApplicationStrings.MeterPoint_HarmonicsMask_Harmonics, HarmonicSelectorViewModel.HarmonicType.Harmonic);
            InterHarmonicSelector = new HarmonicSelectorViewModel(ApplicationStrings.MeterPoint_HarmonicsMask_InterHarmonics, HarmonicSelectorViewModel.HarmonicType.Interharmonic);
            MeterPointRegistry = meterPointRegistry;
            // Any change in either selector re-evaluates the Apply and Cancel guards.
            HarmonicSelector.PropertyChanged += Harmonics_PropertyChanged;
            InterHarmonicSelector.PropertyChanged += InterHarmonics_PropertyChanged;
            // Runs after both selectors exist and their handlers are attached, because
            // SetActiveItem writes both selector values. With null it starts from empty masks and
            // the generic title.
            SetActiveItem(null);
        }

        /// <summary>
        /// Apply changes to the harmonic masks
        /// </summary>
        public void Apply()
        {
            ApplyAsync().Run();
        }
        
        /// <summary>
        /// Apply changes to the harmonic masks
        /// </summary>
        private IEnumerable<IResult> ApplyAsync()
        {
            // Save changes
            foreach (var action in MeterPointRegistry.UpdateHarmonicMasks(ActiveItem, HarmonicSelector.Value, InterHarmonicSelector.Value))
            {
                // Each registry action is yielded in turn. The code after the loop runs only when
                // enumeration resumes past the last action, so if the sequence stops early the
                // mementos keep their old values and CanApply stays true.
                yield return action;
            }

            // Update memento
            HarmonicMaskMemento = HarmonicSelector.Value;
            // With both mementos equal to the selector values, CanApply becomes false until the
            // next edit.
            InterHarmonicMaskMemento = InterHarmonicSelector.Value;
            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanCancel);
        }
        
        /// <summary>
        /// Cancel changes to the harmonic masks
        /// </summary>
        public void Cancel()
        {
            // Revert changes
            HarmonicSelector.Value = HarmonicMaskMemento;
            // For example, a memento of 0 with the selector at 5 makes CanApply true; Cancel sets
            // the selector back to 0 and it turns false.
            InterHarmonicSelector.Value = InterHarmonicMaskMemento;
            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanCancel);
        }

        /// <summary>
        /// Back to the main screen
        /// </summary>
        public void Back()
        {
            // Cancel any changes made on screen
            Cancel();

            // Display the download data subview
            ShellViewModel shell = IoC.Get<Osprey.Light.Client.Interfaces.IOspreyShell>() as ShellViewModel;
            // Cancel has already run above, so unapplied edits are dropped before the shell
            // switches to the download data subview.
            shell.ShowDownloadData();
        }
        
        #endregion
        
        #region Private members
        
        private void SetActiveItem(MeterPoint meterPoint)
        {
            ActiveItem = meterPoint;

            if (ActiveItem != null)
            {
                DisplayName = string.Format(ApplicationStrings.MeterPoint_HarmonicsMask_DisplayNameWithItem, ActiveItem.Name);
                // Each selector value is written before its memento, so the selector's change
                // handler briefly compares against the old memento. The guard notifications at the
                // end of this method settle CanApply to false.
                HarmonicSelector.Value = ActiveItem.HarmonicMask;
                HarmonicMaskMemento = ActiveItem.HarmonicMask;
                InterHarmonicSelector.Value = ActiveItem.InterHarmonicMask;
                InterHarmonicMaskMemento = ActiveItem.InterHarmonicMask;
            }
            else
            {
                DisplayName = ApplicationStrings.MeterPoint_HarmonicsMask_DisplayName;
                // 0L serves as the empty mask when no meter point is active.
                HarmonicSelector.Value = 0L;
                HarmonicMaskMemento = 0L;
                InterHarmonicSelector.Value = 0L;
                InterHarmonicMaskMemento = 0L;
            }

            // CanEdit depends only on ActiveItem, so it changes only here.
            NotifyOfPropertyChange(() => CanEdit);
            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanCancel);
        }
        
        #endregion
        
        #region Event handling

        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> e)
        {
            // Any activated meter point replaces the current one and discards unapplied edits.
            SetActiveItem(e.EventArgs.Item);
        }

        private void Harmonics_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanCancel);
        }

        private void InterHarmonics_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanCancel);
        }
        
        #endregion
        
        protected override void OnActivate()
        {
            base.OnActivate();
            // Subscription lasts only while the screen is active, so events published while it is
            // inactive are not received and the previous item stays.
            EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }
                
        #region Defence controls
        
        public bool CanEdit
        {
            get { return ActiveItem != null; }
        }
        
        /// <summary>
        /// Requires an active item and a difference in at least one of the two masks.
        /// </summary>
        public bool CanApply
        {
            get { return ActiveItem != null && (HarmonicMaskMemento != HarmonicSelector.Value || InterHarmonicMaskMemento != InterHarmonicSelector.Value); }
        }
        
        /// <summary>
        /// Always true; Cancel with no pending edit just rewrites the selectors with the values
        /// they already hold.
        /// </summary>
        public bool CanCancel
        {
            get { return true; }
        }

        #endregion

        #region Entities

        public HarmonicSelectorViewModel HarmonicSelector { get; private set; }
        public HarmonicSelectorViewModel InterHarmonicSelector { get; private set; }

        #endregion
        
        #region Services
        
        /// <summary>
        /// The edited meter point and the mask values last loaded or applied, which CanApply
        /// compares against.
        /// </summary>
        private MeterPoint ActiveItem { get; set; }
        private long HarmonicMaskMemento { get; set; }
        private long InterHarmonicMaskMemento { get; set; }
        private IEventAggregator EventAggregator { get; set; }
        private MeterPointRegistry MeterPointRegistry { get; set; }       
        #endregion
    }
}
