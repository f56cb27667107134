/*
 * View model for the segment picker. Its commands close the picker window with a true or false
 * dialog result, and SelectedSegment holds the chosen segment and raises PropertyChanged when it
 * changes. SetSelectSegmentCommand must run first with the RadWindow as its parameter, because the
 * Select and Cancel handlers act on the window it stores.
 */
using System;
using System.Windows.Input;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework;
using Telerik.Windows.Controls;
using System.ComponentModel;
using System.ComponentModel.Composition;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class SelectSegmentViewModel : INotifyPropertyChanged
    {
        #region Public Commands

        public ICommand SetSelectSegmentCommand { get; set; }
        public ICommand SelectButtonCommand { get; set; }
        public ICommand CancelButtonCommand { get; set; }
        #endregion
        /// <summary>
        /// Set only by SetSelectSegment and null until that runs.
        /// </summary>
        private RadWindow _selectSegmentView;

        private DataSegment _selectedSegment;
        [ImportingConstructor]
        public SelectSegmentViewModel()
        {
            // Every can-execute handler returns true, so all three commands are always enabled.
            SetSelectSegmentCommand = new DelegateCommand(SetSelectSegment, CanSetSelectSegment);
            SelectButtonCommand = new DelegateCommand(SelectButton, CanSelectButton);
            CancelButtonCommand = new DelegateCommand(CancelButton, CanCancelButton);
            
        }
        public void SetSelectSegment(object param)
        {
            // The cast throws if the parameter is not a RadWindow.
            _selectSegmentView = (RadWindow)param;
        }

        private bool CanSetSelectSegment(object param)
        {
            return true;
        }
        public void SelectButton(object param)
        {
            // DialogResult is set before Close, so code that reads the result after the window
            // closes sees true for Select and false for Cancel.
            _selectSegmentView.DialogResult = true;
            _selectSegmentView.Close();
        }

        private bool CanSelectButton(object param)
        {
            return true;
        }
        public void CancelButton(object param)
        {
            _selectSegmentView.DialogResult = false;
            _selectSegmentView.Close();
        }

        private bool CanCancelButton(object param)
        {
            return true;
        }
        public DataSegment SelectedSegment
        {
            get
            {
                return _selectedSegment;
            }
            set
            {
                _selectedSegment = value;
                NotifyPropertyChanged("SelectedSegment");
            }
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            try
            {
                // Raising is skipped when nothing is subscribed. A handler's exception is shown in
                // a dialog rather than passed back to the setter.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }
        #endregion
    }
}
