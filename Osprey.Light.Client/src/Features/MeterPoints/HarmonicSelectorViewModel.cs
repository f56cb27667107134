/*
 * Lets a user split the numbers 0 to 63 between an enabled list and a disabled list, and reads or
 * writes the enabled set as a 64-bit mask. The view's list boxes report their selections through
 * the two SelectionChanged handlers. The Enable and Disable methods then move items between the
 * two BindableCollections. Each move rebuilds the receiving list sorted by Number and refreshes
 * the four Can* guards. Setting Value replaces both lists from a mask, and the three Select*
 * presets work only through that setter.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class HarmonicSelectorViewModel : Screen
    {
        /// <summary>
        /// Every number starts out disabled. _type is kept so the Value setter can build fresh
        /// items of the same kind.
        /// </summary>
        public HarmonicSelectorViewModel(string displayName, HarmonicType type)
        {
            _type = type;
            DisplayName = displayName;
            EnabledHarmonics = new BindableCollection<HarmonicViewModel>();
            DisabledHarmonics = new BindableCollection<HarmonicViewModel>(CreateHarmonics(type));
        }

        public void EnableSelection()
        {
            // A copy is passed because the private overload appends to its argument, so it never
            // removes from or adds to the collection it is reading.
            EnableSelection(new List<HarmonicViewModel>(DisabledHarmonics_SelectedItems));
        }

        public void EnableAll()
        {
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
            // Sets bits 0, 2, 4 … 62. Through the setter, this leaves exactly the even numbers
            // enabled.
            Value = Enumerable.Range(0, 64).Aggregate(0L, (acc, item) => (item % 2 == 0) ? acc | (1L << item) : acc);
        }

        public void SelectOdds()
        {
            Value = Enumerable.Range(0, 64).Aggregate(0L, (acc, item) => (item % 2 != 0) ? acc | (1L << item) : acc);
        }

        public void SelectTriplens()
        {
            // Selects only odd multiples of three (3, 9, 15 … 63). The even multiples, such as 0,
            // 6 and 12, stay disabled.
            Value = Enumerable.Range(0, 64).Aggregate(0L, (acc, item) =>
                ((item % 3 == 0) && (item % 2 != 0)) ? acc | (1L << item) : acc);
        }

        public void EnabledHarmonics_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Caches the control's current selection so the Can*Selection guards and the
            // DisableSelection action can read it later.
            EnabledHarmonics_SelectedItems = (sender as RadListBox).SelectedItems.Cast<HarmonicViewModel>().ToList();

            ValidateUserInterface();
        }

        public void DisabledHarmonics_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DisabledHarmonics_SelectedItems = (sender as RadListBox).SelectedItems.Cast<HarmonicViewModel>().ToList();

            ValidateUserInterface();
        }

        private static IList<HarmonicViewModel> CreateHarmonics(HarmonicType type)
        {
            return Enumerable.Range(0, 64).Select(i => new HarmonicViewModel(i, type)).ToList();
        }

        /// <summary>
        /// Removes the moved items from the disabled side and merges the old enabled items into the
        /// same list. It then refills the enabled collection sorted by Number; for example,
        /// enabling 5 when {2, 7} are enabled yields 2, 5, 7.
        /// </summary>
        private void EnableSelection(List<HarmonicViewModel> items)
        {
            DisabledHarmonics.RemoveRange(items);
            items.AddRange(EnabledHarmonics);
            // Notification is switched off only around Clear, so the reset is not raised but the
            // AddRange that follows is.
            EnabledHarmonics.IsNotifying = false;
            EnabledHarmonics.Clear();
            EnabledHarmonics.IsNotifying = true;
            EnabledHarmonics.AddRange(items.OrderBy(i => i.Number));

            ValidateUserInterface();
        }

        /// <summary>
        /// Mirror of the enable path, with the roles of the two collections swapped.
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
        /// Called after every change to either list or either selection, so bound buttons
        /// re-evaluate.
        /// </summary>
        private void ValidateUserInterface()
        {
            NotifyOfPropertyChange(() => CanEnableSelection);
            NotifyOfPropertyChange(() => CanDisableSelection);
            NotifyOfPropertyChange(() => CanEnableAll);
            NotifyOfPropertyChange(() => CanDisableAll);
        }

        private IList<HarmonicViewModel> EnabledHarmonics_SelectedItems { get; set; }
        private IList<HarmonicViewModel> DisabledHarmonics_SelectedItems { get; set; }

        public bool CanEnableSelection
        {
            // Null until the disabled list box first reports a selection, which counts as nothing
            // selected.
            get { return DisabledHarmonics_SelectedItems != null ? DisabledHarmonics_SelectedItems.Count > 0 : false; }
        }
        public bool CanEnableAll { get { return DisabledHarmonics.Count > 0; } }
        public bool CanDisableSelection { get { return EnabledHarmonics_SelectedItems != null ? EnabledHarmonics_SelectedItems.Count > 0 : false; } }
        public bool CanDisableAll { get { return EnabledHarmonics.Count > 0; } }

        public BindableCollection<HarmonicViewModel> EnabledHarmonics { get; private set; }
        public BindableCollection<HarmonicViewModel> DisabledHarmonics { get; private set; }
        private HarmonicType _type;

        public long Value
        {
            get
            {
                // ORs together each enabled item's single-bit Value; for example, enabled items 1
                // and 3 give 2 | 8 = 10.
                return EnabledHarmonics.Aggregate(0L, (acc, item) => acc = acc | item.Value);
            }

            set
            {
                List<HarmonicViewModel> enabledItems = new List<HarmonicViewModel>();

                // Walks bits 0 to 63 from the low end, shifting the mask right at each step, so a
                // value of 10 enables numbers 1 and 3. Aggregate's own result is discarded; the
                // lambda only fills enabledItems.
                Enumerable.Range(0, 64).Aggregate(value, (acc, item) =>
                {
                    var result = acc & 1;

                    if (result == 1)
                        enabledItems.Add(new HarmonicViewModel(item, _type));

                    return acc >> 1;
                });

                // Builds a fresh set of all 64 and drops each enabled number, so the two lists
                // stay complementary and share no item objects with the previous contents.
                var disabledItems = CreateHarmonics(_type);
                enabledItems.Apply(item =>
                {
                    var temp = disabledItems.SingleOrDefault(i => i.Number == item.Number);

                    disabledItems.Remove(temp);
                });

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

        public enum HarmonicType
        {
            Harmonic,
            Interharmonic
        };

        public class HarmonicViewModel
        {
            public HarmonicViewModel(int number, HarmonicType type)
            {
                // A type outside these two cases leaves Description null.
                switch (type)
                {
                    case HarmonicType.Harmonic:
                        Description = string.Format(ApplicationStrings.Harmonic_Description, number);
                        break;
                    case HarmonicType.Interharmonic:
                        // Interharmonics reuse the harmonic text and append ".5" to the end of the
                        // whole formatted string.
                        Description = string.Format("{0}{1}", string.Format(ApplicationStrings.Harmonic_Description, number), ".5");
                        break;
                }

                Number = number;
                // The bit position equals the number, so 0 maps to 1 and 63 maps to the sign bit.
                Value = 1L << number;
            }

            public string Description { get; private set; }
            public int Number { get; private set; }
            public long Value { get; private set; }
        }
    }
}
