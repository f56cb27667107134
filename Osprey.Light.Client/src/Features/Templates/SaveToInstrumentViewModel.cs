/*
 * Backs a dialog for choosing which connected meters a template is saved to. The constructor
 * copies the registry's connected meters into selectable OnlineMetersModel rows and listens to
 * each row's change notifications, so CanSave is re-evaluated whenever a row's selection flips.
 * HandleSelectAll pushes the header checkbox state onto every row. HandleCellClick clears that
 * header box once any row is unselected. Save sets IsSuccess before closing, so the code that
 * opened the dialog can tell a confirmed close from Cancel.
 */
using System.Linq;
using Caliburn.Micro;
using System.ComponentModel.Composition;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Common.Framework;
using System.ComponentModel;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets.Resources;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Templates
{
    [Export(typeof(SaveToInstrumentViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SaveToInstrumentViewModel : NotifyDataErrorInfoModel
    {
        #region fields
        private BindableCollection<OnlineMetersModel> _onlineMeters;
        private string _templateName;
        #endregion

        [ImportingConstructor]
        public SaveToInstrumentViewModel(MeterPointRegistry meterPointRegistry)
        {
            // Only meters connected at construction time are listed, and the list is not rebuilt
            // later. Each entry is a new object carrying just Id and SerialNumber.
            var onlineMeters = meterPointRegistry.Meters.Where(m => m.Connected)
                                    .Select(s => new OnlineMetersModel()
                                    {
                                        Id = s.Id,
                                        SerialNumber = s.SerialNumber
                                    });
            OnlineMeters = new BindableCollection<OnlineMetersModel>(onlineMeters);

            // monitor when the meters are changed
            foreach (var meter in OnlineMeters)
            {
                // Any property change on a row, not only IsSelected, raises CanSave again.
                meter.PropertyChanged += meter_PropertyChanged;
            }
        }

        void meter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanSave);
        }

        public string TemplateName
        {
            get
            {
                return _templateName;
            }
            set
            {
                _templateName = value;
                // Setting the name also rebuilds the window title by formatting the name into the
                // localized title string.
                DisplayName = string.Format(ApplicationStrings.Template_SaveInstrument_Title, _templateName);
            }
        }

        public bool IsSuccess { get; set; }

        public BindableCollection<OnlineMetersModel> OnlineMeters
        {
            get
            {
                return _onlineMeters;
            }
            set
            {
                _onlineMeters = value;
                NotifyOfPropertyChange(() => OnlineMeters);
            }
        }

        public bool CanSave
        {
            get
            {
                // True when at least one row is ticked. An empty list yields false, so Save stays
                // disabled when no meter was connected.
                return OnlineMeters.Any(m => m.IsSelected);
            }
        }

        public void HandleSelectAll(CheckBox selectAll)
        {
            // An indeterminate (null) header state leaves the rows untouched.
            if (selectAll.IsChecked.HasValue)
            {
                foreach (var item in OnlineMeters)
                {
                    item.IsSelected = selectAll.IsChecked.Value;
                }
            }
        }

        public void HandleCellClick()
        {
            OnlineMetersModel result;
            // If any row is unticked, the header select-all box is cleared so it no longer shows
            // every row as selected.
            result = OnlineMeters.FirstOrDefault(i => !i.IsSelected);

            if (result != null)
            {
                RadWindow window = this.GetView() as RadWindow;

                SaveToInstrumentView view;
                view = window.Content as SaveToInstrumentView;
                CheckBox chkselectAll;
                // This expects the view to be hosted in a RadWindow whose content is
                // SaveToInstrumentView, with the select-all CheckBox as the header of the grid's
                // first column.
                chkselectAll = (view.GrdMeters.Columns[0].Header) as CheckBox;
                chkselectAll.IsChecked = false;
            }
        }

        public void Save()
        {
            // Cancel closes with IsSuccess still at its default of false, so only this path
            // reports success.
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }
    }

    public class OnlineMetersModel : Meter
    {
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Notifies only on a real change, so select-all re-applying the same value raises
                // no event and no CanSave refresh.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyOfPropertyChange(() => IsSelected);
                }
            }
        }
    }
}
