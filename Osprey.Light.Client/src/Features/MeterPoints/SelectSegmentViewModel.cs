/*
 * Holds the data segment a user picks in a RadWindow dialog and closes that window with a true or
 * false DialogResult. The window must first be passed in through SetSelectSegmentCommand, because
 * the select and cancel commands act on the stored reference.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;
using System.ComponentModel.Composition;
using Telerik.Windows.Controls;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class SelectSegmentViewModel: INotifyPropertyChanged
    {
        /// <summary>
        /// Assigned only by SetSelectSegment; both button commands close this window.
        /// </summary>
        private RadWindow _selectSegmentView;
        private DataSegment _selectedSegment;

        [ImportingConstructor]
        public SelectSegmentViewModel()
        {
            // Each command can always run, since every Can method returns true.
            SetSelectSegmentCommand = new DelegateCommand(SetSelectSegment, CanSetSelectSegment);
            SelectButtonCommand = new DelegateCommand(SelectButton, CanSelectButton);
            CancelButtonCommand = new DelegateCommand(CancelButton, CanCancelButton);
        }

        #region Command methods

        public ICommand SetSelectSegmentCommand { get; set; }
        public void SetSelectSegment(object param)
        {
            // The cast throws InvalidCastException if the command parameter is not a RadWindow.
            _selectSegmentView = (RadWindow) param;
        }
        private bool CanSetSelectSegment(object param)
        {
            return true;
        }

        public ICommand SelectButtonCommand { get; set; }
        public void SelectButton(object param)
        {
            // DialogResult is set before Close so true marks a confirmed selection.
            _selectSegmentView.DialogResult = true;
            _selectSegmentView.Close();
        }
        private bool CanSelectButton(object param)
        {
            return true;
        }

        public ICommand CancelButtonCommand { get; set; }
        public void CancelButton(object param)
        {
            // False marks the dialog as cancelled.
            _selectSegmentView.DialogResult = false;
            _selectSegmentView.Close();
        }
        private bool CanCancelButton(object param)
        {
            return true;
        }
        #endregion
        #region Public Properties

        public DataSegment SelectedSegment
        {
            get { return _selectedSegment; }
            set
            {
                _selectedSegment = value;
                // Bindings to SelectedSegment refresh on every assignment, even when the value is
                // unchanged.
                NotifyPropertyChanged("SelectedSegment");
            }
        }

        #endregion


        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Private Methods

        private void NotifyPropertyChanged(String info)
        {
            try
            {
                // With no subscribers nothing is raised.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any handler are shown in a dialog and do not reach the
                // SelectedSegment setter.
                ErrorHelper.ShowErrorDialog(ex);
            }
        }
        #endregion
    }
}
