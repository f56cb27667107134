/*
 * Lets the user move 64 harmonic or interharmonic entries between a disabled list and an enabled
 * list, and exposes the enabled set as a 64-bit mask through Value. Entry number n maps to bit n,
 * so reading Value ORs the enabled entries' bits together, while setting Value rebuilds both lists
 * from a mask. The list boxes' selection-changed handlers cache the current selections, and these
 * feed the selection commands and their Can guards. Every move re-sorts the target list by number
 * and re-raises the four guard properties.
 */
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class HarmonicSelectorViewModel : Screen
    {
        /// <summary>
        /// Only the entry text differs: Interharmonic adds a .5 suffix after the formatted number,
        /// and both kinds use the same bit layout.
        /// </summary>
        public enum HarmonicType { Harmonic, Interharmonic }

        /// <summary>
        /// Kept so the Value setter can rebuild entries of the same kind the constructor made.
        /// </summary>
        private HarmonicType _type;

        public HarmonicSelectorViewModel(string displayName, HarmonicType type)
        {
            _type = type;
            DisplayName = displayName;
            // All 64 entries start on the disabled side, so Value is 0 until something is enabled.
            EnabledHarmonics = new BindableCollection<HarmonicViewModel>();
            DisabledHarmonics = new BindableCollection<HarmonicViewModel>(CreateHarmonics(type));
        }

        #region Commands

        public void EnableSelection()
        {
            // The selection is copied because the move removes these items from DisabledHarmonics,
            // and the copy becomes the working list that the private overload extends.
            EnableSelection(new List<HarmonicViewModel>(DisabledHarmonics_SelectedItems));
        }

        public void EnableAll()
        {
            // A copy is required here, since the private overload removes items from
            // DisabledHarmonics and would otherwise be changing the very collection it was handed.
            EnableSelection(new List<HarmonicViewModel>(DisabledHarmonics));
        }

        public void DisableSelection()
        {
            DisableSelection(new List<HarmonicViewModel>(EnabledHarmonics_SelectedItems));
        }

        public void DisableAll()
        {
            DisableSelection(new List<HarmonicViewModel>(EnabledHarmonics));
        }

        public void SelectEvens()
        {
            // Sets bits 0, 2, 4 … 62, so the Value setter enables every even-numbered entry and
            // disables the rest.
            Value = Enumerable.Range(0, 64).Aggregate(0L, (acc, item) => item % 2 == 0 ? acc | (0x0000000000000001L << item) : acc);
        }

        public void SelectOdds()
        {
            Value = Enumerable.Range(0, 64).Aggregate(0L, (acc, item) => item % 2 != 0 ? acc | (0x0000000000000001L << item) : acc);
        }

        public void SelectTriplens()
        {
            // Keeps odd multiples of three only, bits 3, 9, 15 … 63; the odd test excludes 0 and
            // 6.
            Value = Enumerable.Range(0, 64).Aggregate(0L, (acc, item) => item % 3 == 0 && item % 2 != 0 ? acc | (0x0000000000000001L << item) : acc);
        }

        #endregion

        public void EnabledHarmonics_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The sender is expected to be a RadListBox, and its current selection is snapshotted
            // into a separate list.
            EnabledHarmonics_SelectedItems = ((sender as RadListBox).SelectedItems).Cast<HarmonicViewModel>().ToList();
            ValidateUserInterface();
        }

        public void DisabledHarmonics_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DisabledHarmonics_SelectedItems = ((sender as RadListBox).SelectedItems).Cast<HarmonicViewModel>().ToList();
            ValidateUserInterface();
        }

        #region Methods

        private static IList<HarmonicViewModel> CreateHarmonics(HarmonicType type)
        {
            return Enumerable.Range(0, 64).Select(i => new HarmonicViewModel(i, type)).ToList();
        }

        /// <summary>
        /// Removes the items from the disabled side, merges them with the entries already enabled
        /// and rebuilds the enabled list sorted by Number; for example, enabling 5 into {2, 7}
        /// gives {2, 5, 7}.
        /// </summary>
        private void EnableSelection(List<HarmonicViewModel> items)
        {
            DisabledHarmonics.RemoveRange(items);
            items.AddRange(EnabledHarmonics);
            // Notifications are off only around Clear, so bound views see the re-added sorted
            // contents and never an intermediate empty list.
            EnabledHarmonics.IsNotifying = false;
            EnabledHarmonics.Clear();
            EnabledHarmonics.IsNotifying = true;
            EnabledHarmonics.AddRange(items.OrderBy(i => i.Number));
            ValidateUserInterface();
        }

        /// <summary>
        /// Mirror of EnableSelection with the two lists swapped.
        /// </summary>
        private void DisableSelection(List<HarmonicViewModel> items)
        {
            EnabledHarmonics.RemoveRange(items);
            items.AddRange(DisabledHarmonics);
            DisabledHarmonics.IsNotifying = false;
            DisabledHarmonics.Clear();
            DisabledHarmonics.IsNotifying = true;
            DisabledHarmonics.AddRange(items.OrderBy(i => i.Number));
            ValidateUserInterface();
        }

        /// <summary>
        /// Re-raises the four guard properties so Caliburn re-evaluates whether each command can
        /// run.
        /// </summary>
        private void ValidateUserInterface()
        {
            NotifyOfPropertyChange(() => CanEnableSelection);
            NotifyOfPropertyChange(() => CanDisableSelection);
            NotifyOfPropertyChange(() => CanEnableAll);
            NotifyOfPropertyChange(() => CanDisableAll);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null until the first selection-changed event; the selection guards treat null as nothing
        /// selected.
        /// </summary>
        private IList<HarmonicViewModel> EnabledHarmonics_SelectedItems { get; set; }
        private IList<HarmonicViewModel> DisabledHarmonics_SelectedItems { get; set; }

        public bool CanEnableSelection
        {
            get
            {
                if (DisabledHarmonics_SelectedItems == null)
                    return false;
                return DisabledHarmonics_SelectedItems.Count > 0;
            }
        }

        public bool CanEnableAll
        {
            get { return DisabledHarmonics.Count > 0; }
        }

        public bool CanDisableSelection
        {
            get
            {
                if (EnabledHarmonics_SelectedItems == null)
                    return false;
                return EnabledHarmonics_SelectedItems.Count > 0;
            }
        }

        public bool CanDisableAll
        {
            get { return EnabledHarmonics.Count > 0; }
        }

        public BindableCollection<HarmonicViewModel> EnabledHarmonics { get; private set; }

        public BindableCollection<HarmonicViewModel> DisabledHarmonics { get; private set; }

        public Int64 Value
        {
            get
            {
                // ORs each enabled entry's single bit; for example, enabled entries 0 and 2 give 1
                // | 4 = 5.
                return EnabledHarmonics.Aggregate(0L, (acc, item) => acc |= item.Value);
            }
            set
            {
                var enabledItems = new List<HarmonicViewModel>();
                // Walks positions 0 to 63, testing the low bit and then shifting right; for value
                // 5 (binary 101), entries 0 and 2 become enabled.
                Enumerable.Range(0, 64).Aggregate(value, (acc, item) =>
                {
                    if ((acc & 0x0000000000000001) == 1)
                    {
                        enabledItems.Add(new HarmonicViewModel(item, _type));
                    }
                    return acc >> 1;
                });

                // Starts from a full set of fresh entries and removes each enabled number, which
                // leaves the complement.
                var disabledItems = CreateHarmonics(_type);
                enabledItems.Apply(item =>
                {
                    var disabled = disabledItems.SingleOrDefault(i => i.Number == item.Number);
                    disabledItems.Remove(disabled);
                });
                // Both lists are replaced wholesale with new entry instances, each sorted by
                // Number.
                EnabledHarmonics.IsNotifying = false;
                DisabledHarmonics.IsNotifying = false;
                EnabledHarmonics.Clear();
                DisabledHarmonics.Clear();
                EnabledHarmonics.IsNotifying = true;
                DisabledHarmonics.IsNotifying = true;
                EnabledHarmonics.AddRange(enabledItems.OrderBy(i => i.Number));
                DisabledHarmonics.AddRange(disabledItems.OrderBy(i => i.Number));
                ValidateUserInterface();
            }
        }

        #endregion

        #region Classes

        public class HarmonicViewModel
        {
            /// <summary>
            /// Number n maps to bit n of the mask; for n = 63 this is the sign bit, so that entry's
            /// Value is negative.
            /// </summary>
            public HarmonicViewModel(int number, HarmonicSelectorViewModel.HarmonicType type)
            {
                switch (type)
                {
                    case HarmonicSelectorViewModel.HarmonicType.Harmonic:
                        Description = string.Format(ApplicationStrings.Harmonic_Description, number);
                        break;
                    case HarmonicSelectorViewModel.HarmonicType.Interharmonic:
                        // Appends .5 after the formatted harmonic text, so entry 3 reads as the
                        // harmonic-3 text followed by .5.
                        Description = string.Format("{0}{1}", string.Format(ApplicationStrings.Harmonic_Description, number), ".5");
                        break;
                }
                Number = number;
                Value = 1L << number;
            }

            public String Description { get; private set; }
            public int Number { get; private set; }
            public long Value { get; private set; }
        }

        #endregion
    }
}
