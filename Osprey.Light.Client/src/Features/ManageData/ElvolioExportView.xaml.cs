/*
 * Backs the Elvolio export detail pane for one meter point: it shows and toggles the meter point's
 * export flag, loads the export path from the web service, and starts an export of either new data
 * or a date range. ActivateItem copies the flag in while _isLoading is set, so loading a meter
 * point never sends an update back. When the user changes the flag, it is written to the meter
 * point and sent to the service, and a failed update flips it back. Every export or update call is
 * a one-step coroutine that is run at once, and errors from it are shown through ErrorHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.ManageData
{
    /// <summary>
    /// With the Shared policy the container hands out a single instance, so these fields carry over
    /// when the pane is activated for a different meter point.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export("ElvolioExport.Detail", typeof(ElvolioExportDataViewModel))]
    public class ElvolioExportDataViewModel : DetailViewPart<MeterPoint>, IHandle<ExportToDatabaseEvent>
    {
        /// <summary>
        /// Holds the meter point from the last non-null ActivateItem call; the enabled setter
        /// copies the flag onto it.
        /// </summary>
        private MeterPoint _meterPoint;
        private string _exportPath;
        private bool _exportRange;
        private DateTime _fromDate;
        private DateTime _toDate;

        /// <summary>
        /// While true, setting ElvolioExportEnabled still updates the screen and the meter point
        /// but makes no service call; it is set only around activation and the rollback after a
        /// failed update.
        /// </summary>
        private bool _isLoading = false;
        private bool _elvolioExportEnabled = true;
        private bool _exportNew = true;

        [ImportingConstructor]
        public ElvolioExportDataViewModel(IEventAggregator events)
            : base(events)
        {
            this.ActivationProcessed += OnItemActivationProcessed;
            this.DisplayName = ApplicationStrings.ExportElvolioData_Banner;
            // If the clock reads day D at 14:30, the default range runs from D-1 00:00:00 to D
            // 23:59:59.
            this.FromDate = DateTime.Now.Date.AddDays(-1);
            var now = DateTime.Now;
            this.ToDate = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
        }

        public bool ElvolioExportEnabled
        {
            get { return _elvolioExportEnabled; }
            set
            {
                // Setting the current value again does nothing: no notification, no meter point
                // write and no service call.
                if (_elvolioExportEnabled != value)
                {
                    _elvolioExportEnabled = value;
                    this.NotifyOfPropertyChange(() => this.ElvolioExportEnabled);
                    if (_meterPoint != null)
                        _meterPoint.ElvolioExportEnabled = value;
                    if (!_isLoading)
                        SetElvolioExportEnabled();
                }
            }
        }

        public string ExportPath
        {
            get { return _exportPath; }
            set
            {
                if (value != _exportPath)
                {
                    _exportPath = value;
                    this.NotifyOfPropertyChange(() => ExportPath);
                }
            }
        }

        public bool ExportNew
        {
            get { return _exportNew; }
            set { _exportNew = value; }
        }

        public bool ExportRange
        {
            get { return _exportRange; }
            set { _exportRange = value; }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                NotifyOfPropertyChange(() => FromDate);
            }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                NotifyOfPropertyChange(() => ToDate);
            }
        }

        /// <summary>
        /// A null item skips the flag copy but still requests the export path and reaches the base
        /// activation.
        /// </summary>
        public override void ActivateItem(MeterPoint item)
        {
            if (item != null)
            {
                _isLoading = true;
                _meterPoint = item;
                // Without the _isLoading guard, this assignment would send the stored value
                // straight back to the service as an update.
                this.ElvolioExportEnabled = _meterPoint.ElvolioExportEnabled;
                _isLoading = false;
            }

            // The path is requested on every activation, and the callback puts the result into
            // ExportPath through its notifying setter.
            new WebServiceResult<string>(
                s => s.GetElvolioExportPath(),
                args =>
                {
                    ExportPath = args.Result;
                }).BeginExecute();

            base.ActivateItem(item);
        }

        void OnItemActivationProcessed(object sender, ActivationProcessedEventArgs e)
        {
            try
            {
                if (e.Success)
                {
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void Handle(ExportToDatabaseEvent message)
        {
            try
            {
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// The update sends ActiveItem.Id together with the current flag, so it needs an active
        /// item.
        /// </summary>
        public void SetElvolioExportEnabled()
        {
            try
            {
                // Runs the single update call; a failure inside the call goes to
                // OnSetExportEnabledCompleted, while a throw while starting it is shown here.
                SetElvolioExportCoroutine().Single().Execute(new CoroutineExecutionContext());
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void Export()
        {
            try
            {
                // ExportNew wins over ExportRange; if both are false, the method does nothing.
                if (ExportNew)
                    ExportNewCoroutine().Single().Execute(new CoroutineExecutionContext());
                else
                    if (ExportRange)
                        ExportRangeCoroutine().Single().Execute(new CoroutineExecutionContext());
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Exactly one step is yielded, which the Single() calls in the callers depend on.
        /// </summary>
        private IEnumerable<IResult> SetElvolioExportCoroutine()
        {
            yield return new WebServiceResult(
                s => s.UpdateMeterPointElvolioExportEnabled(this.ActiveItem.Id, ElvolioExportEnabled),
                OnSetExportEnabledCompleted);
        }

        private IEnumerable<IResult> ExportNewCoroutine()
        {
            yield return new WebServiceResult(
                s => s.ElvolioExportNew(this.ActiveItem, this.ClientService.Id),
                OnExportCompleted);
        }

        private IEnumerable<IResult> ExportRangeCoroutine()
        {
            yield return new WebServiceResult(
                s2 => s2.ElvolioExportRange(this.ActiveItem, this.FromDate, this.ToDate, this.ClientService.Id),
                OnExportCompleted);
        }

        /// <summary>
        /// Only failures are reported; a successful call ends with no message.
        /// </summary>
        private void OnExportCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                    ErrorHelper.ShowErrorDialog(e.Error);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        private void OnSetExportEnabledCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // A failed update puts the flag back, so the screen and the meter point show the
            // stored value again.
            if (e.Error != null)
            {
                _isLoading = true;
                // Inverting the flag restores the value from before the user's change. If the user
                // ticks false to true and the update fails, the setter goes back to false under
                // _isLoading, so the meter point shows false and no second update is sent.
                ElvolioExportEnabled = !ElvolioExportEnabled;
                _isLoading = false;
            }
            // The error is also shown through the shared completion handler.
            OnExportCompleted(e);
        }
    }
}
