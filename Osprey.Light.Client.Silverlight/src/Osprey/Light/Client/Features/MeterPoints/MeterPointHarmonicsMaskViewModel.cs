/*
 * Lets the user edit the harmonic and interharmonic download masks of the meter point named by the
 * latest ItemActivationEvent, then save or revert those edits. Two selector view models hold the
 * edited values and two memento properties hold the last loaded or saved values. CanApply and
 * CanCancel are true only when an item is active and either selector differs from its memento.
 * Apply sends the values through MeterPointRegistry and then moves the mementos forward, and
 * Cancel copies the mementos back into the selectors. Events are received only between activation
 * and deactivation.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.MeterPoints
{
    #region ViewModel
    /// <summary>
    /// Shared creation policy gives one instance per MEF container, so every import under this
    /// contract name sees the same edit state.
    /// </summary>
    [Export("ChangeHarmonicDownloadMask.Detail", typeof(MeterPointHarmonicsMaskViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MeterPointHarmonicsMaskViewModel : Screen,
        IHandle<ItemActivationEvent<MeterPoint>>
    {
        [ImportingConstructor]
        public MeterPointHarmonicsMaskViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry)
        {
            EventAggregator = eventAggregator;
            HarmonicSelector = new HarmonicSelectorViewModel(ApplicationStrings.MeterPoint_HarmonicsMask_Harmonics, 
                HarmonicSelectorViewModel.HarmonicType.Harmonic);
            InterHarmonicSelector = new HarmonicSelectorViewModel(ApplicationStrings.MeterPoint_HarmonicsMask_InterHarmonics, 
                HarmonicSelectorViewModel.HarmonicType.Interharmonic);
            MeterPointRegistry = meterPointRegistry;

            // Any property change on either selector re-raises both flags; the handlers ignore the
            // event arguments.
            HarmonicSelector.PropertyChanged += Harmonics_PropertyChanged;
            InterHarmonicSelector.PropertyChanged += InterHarmonics_PropertyChanged;

            // Starts in the empty state, with every mask and memento at zero and no active item,
            // so CanEdit, CanApply and CanCancel are false.
            SetActiveItem(null);
        }

        public void Apply()
        {
            ApplyAsync().Run();
        }

        IEnumerable<IResult> ApplyAsync()
        {
            // The lines after this loop run only once the enumeration has moved past every result
            // from UpdateHarmonicMasks, so if it stops early the mementos keep their old values
            // and Apply stays enabled.
            foreach (var result in MeterPointRegistry.UpdateHarmonicMasks(ActiveItem, HarmonicSelector.Value, InterHarmonicSelector.Value))
                yield return result;
            // The saved values become the new baseline, turning CanApply false; for example,
            // memento 3 with selector 7 becomes 7 and 7.
            HarmonicMaskMemento = HarmonicSelector.Value;
            InterHarmonicMaskMemento = InterHarmonicSelector.Value;
            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanCancel);
        }

        public void Cancel()
        {
            // Reverts to the values loaded with the item or last applied, so each selector equals
            // its memento and both flags become false.
            HarmonicSelector.Value = HarmonicMaskMemento;
            InterHarmonicSelector.Value = InterHarmonicMaskMemento;

            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanCancel);
        }

        #region Screen Overrides

        protected override void OnActivate()
        {
            base.OnActivate();
            // While the screen is inactive it receives no activation events and keeps showing the
            // item it last saw.
            EventAggregator.Subscribe(this);
        }

        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        #endregion

        #region Activation Methods

        private void SetActiveItem(MeterPoint meterPoint)
        {
            // Selectors and mementos are loaded from the same source, so a new item starts with no
            // pending edits.
            ActiveItem = meterPoint;

            if (ActiveItem != null)
            {
                DisplayName = string.Format(ApplicationStrings.MeterPoint_HarmonicsMask_DisplayNameWithItem, ActiveItem.Name);

                HarmonicSelector.Value = ActiveItem.HarmonicMask;
                HarmonicMaskMemento = ActiveItem.HarmonicMask;
                InterHarmonicSelector.Value = ActiveItem.InterHarmonicMask;
                InterHarmonicMaskMemento = ActiveItem.InterHarmonicMask;
            }
            else
            {
                DisplayName = ApplicationStrings.MeterPoint_HarmonicsMask_DisplayName;

                HarmonicSelector.Value = 0;
                HarmonicMaskMemento = 0;
                InterHarmonicSelector.Value = 0;
                InterHarmonicMaskMemento = 0;
            }

            // Raised once selectors and mementos are settled, so bindings read the final state.
            NotifyOfPropertyChange(() => CanEdit);
            NotifyOfPropertyChange(() => CanApply);
            NotifyOfPropertyChange(() => CanCancel);
        }
        #endregion

        #region IHandle Methods
        void IHandle<ItemActivationEvent<MeterPoint>>.Handle(ItemActivationEvent<MeterPoint> e)
        {
            // Each activation event replaces the active item and discards any unapplied edits to
            // the previous one.
            SetActiveItem(e.EventArgs.Item);
        }
        #endregion

        #region Event Handlers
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

        #region Properties

        public bool CanEdit
        {
            get { return ActiveItem != null; }
        }

        /// <summary>
        /// By Caliburn.Micro's naming convention this guards the Apply action. For example,
        /// harmonic memento 5 and selector 5 with interharmonic memento 0 and selector 2 gives
        /// true; with no active item it is false.
        /// </summary>
        public bool CanApply
        {
            get
            {
                return ActiveItem != null && (
                        HarmonicMaskMemento != HarmonicSelector.Value ||
                        InterHarmonicMaskMemento != InterHarmonicSelector.Value);
            }
        }

        public bool CanCancel
        {
            // Cancel is available exactly when Apply is, since both need pending edits on an
            // active item.
            get { return CanApply; }
        }

        public HarmonicSelectorViewModel HarmonicSelector { get; private set; }
        public HarmonicSelectorViewModel InterHarmonicSelector { get; private set; }

        private MeterPoint ActiveItem { get; set; }
        /// <summary>
        /// Baselines from the last load or completed apply, compared with the selectors to detect
        /// pending edits.
        /// </summary>
        private long HarmonicMaskMemento { get; set; }
        private long InterHarmonicMaskMemento { get; set; }

        private IEventAggregator EventAggregator { get; set; }
        private MeterPointRegistry MeterPointRegistry { get; set; }

        #endregion
    }
    #endregion
}
