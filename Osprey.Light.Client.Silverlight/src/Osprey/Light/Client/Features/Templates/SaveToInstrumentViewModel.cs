/*
 * Lists the currently connected meters so the user can pick which ones to save a template to. Each
 * row copies only Id and SerialNumber from the registry's meter. A change on any row re-raises
 * CanSave, which Caliburn.Micro uses to enable the Save action while at least one row is selected.
 * The header checkbox drives every row through HandleSelectAll, and a cell click clears that
 * header when a row is left unselected. Save sets IsSuccess before closing, so the caller can tell
 * a save from a cancel.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Assets.Resources;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Templates
{
    [Export(typeof(SaveToInstrumentViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SaveToInstrumentViewModel : NotifyDataErrorInfoModel
    {
        private BindableCollection<OnlineMetersModel> _onlineMeters;
        private string _templateName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meterPointRegistry"></param>
        [ImportingConstructor]
        public SaveToInstrumentViewModel(MeterPointRegistry meterPointRegistry)
        {
            // The connected meters are copied once, at construction. A meter that connects
            // afterwards does not appear in the list.
            var meterlist = meterPointRegistry.Meters
                .Where(m => m.Connected)
                .Select(s => new OnlineMetersModel { Id = s.Id, SerialNumber = s.SerialNumber });
            OnlineMeters = new BindableCollection<OnlineMetersModel>(meterlist);
            // Handlers are attached only to the rows built here. A collection assigned later
            // through OnlineMeters gets none, so its selection changes would not refresh CanSave.
            foreach (var model in OnlineMeters)
            {
                model.PropertyChanged += meter_PropertyChanged;
            }
        }

        /// <summary>
        /// Any property change on any row re-evaluates CanSave; the property name in the event is
        /// not checked.
        /// </summary>
        void meter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            NotifyOfPropertyChange(() => CanSave);
        }

        /// <summary>
        /// Template Name
        /// </summary>
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                _templateName = value;
                // The dialog title is built from a resource format string, with the template name
                // as its argument.
                DisplayName = string.Format(ApplicationStrings.Template_SaveInstrument_Title, _templateName);
            }
        }

        /// <summary>
        /// Whether the dialog was closed by saving
        /// </summary>
        public bool IsSuccess
        {
            get; set;
        }

        /// <summary>
        /// Online Meters
        /// </summary>
        public BindableCollection<OnlineMetersModel> OnlineMeters
        {
            get { return _onlineMeters; }
            set
            {
                _onlineMeters = value;
                NotifyOfPropertyChange(() => OnlineMeters);
            }
        }

        /// <summary>
        /// This is false when OnlineMeters is empty.
        /// </summary>
        public bool CanSave
        {
            get
            {
                return OnlineMeters.Any(m => m.IsSelected);
            }
        }

        public void HandleSelectAll(CheckBox selectAll)
        {
            // An indeterminate (null) checkbox state leaves every row unchanged.
            if (selectAll.IsChecked.HasValue)
            {
                foreach (var meter in OnlineMeters)
                {
                    meter.IsSelected = selectAll.IsChecked.Value;
                }
            }
        }

        /// <summary>
        /// This unchecks the header only if some row is unselected. It reaches the header through
        /// the RadWindow's content, so it does nothing unless the view is hosted directly in a
        /// RadWindow.
        /// </summary>
        public void HandleCellClick()
        {
            var find = OnlineMeters.FirstOrDefault(i => i.IsSelected == false);
            if (find != null)
            {
                var view1 = GetView() as RadWindow;
                if (view1 != null)
                {
                    var view2 = view1.Content as SaveToInstrumentView;
                    if (view2 != null)
                    {
                        var view3 = view2.GrdMeters;
                        var find2 = view3.Columns[0];
                        (find2.Header as CheckBox).IsChecked = false;
                    }
                }
            }
        }

        public void Save()
        {
            // The flag is set before TryClose, so it is already true when the caller inspects the
            // dialog after it closes.
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }
    }
}
