/*
 * Lets the user pick what to delete for the active meter or meter point, asks for confirmation,
 * and then runs the matching deletion. The constructor builds a MeterPointDeleteCriteriaViewModel
 * that shares this screen's data source, registry and busy watcher; that child holds the choice,
 * the period and the selected items. Delete builds the confirm and alert texts from the choice
 * and, once the user confirms, adds a busy watch and runs the coroutine from DeleteAsync. Each
 * coroutine ends in DeleteCompleted, which clears the watch and shows the alert text that Delete
 * stored, so Delete has to run before any deletion completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using System.ComponentModel.Composition;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Base for delete screens bound to one fixed DataSource; subclasses pass it to the
    /// constructor, and the private setter keeps it from changing later.
    /// </summary>
    public abstract class MeterPointDeleteDataViewModel : Screen
    {
        #region Constructors
        protected MeterPointDeleteDataViewModel(IEventAggregator eventAggregator,
            MeterPointRegistry meterPointRegistry,
            IBusyWatcher busyWatcher,
            DataSource source)
        {
            this.DataSource = source;
            // The criteria child is created here rather than imported, so each screen gets its
            // own, and this screen's OnActivate and OnDeactivate drive its activation.
            this.DeleteCriteria = new MeterPointDeleteCriteriaViewModel(eventAggregator, busyWatcher, this.DataSource, meterPointRegistry);
            this.BusyWatcher = busyWatcher;
            this.MeterPointRegistry = meterPointRegistry;
        }
        #endregion

        #region Methods
        public void Delete()
        {
            // This switch only builds the texts; both go into fields because DeleteCompleted shows
            // the alert after the asynchronous call returns. Meter-wide choices name the active
            // meter's serial number, single-point choices name the active meter point, and range
            // choices add the period formatted as year-month-day.
            switch (this.DeleteCriteria.Criteria)
            {
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.AllInstrumentData:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmAllInstrumentData, this.MeterPointRegistry.ActiveMeter.SerialNumber);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertAllInstrumentData, this.MeterPointRegistry.ActiveMeter.SerialNumber);
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DataForAllMeterPoints:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmDataForAllMeterPoints, this.MeterPointRegistry.ActiveMeter.SerialNumber);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertDataForAllMeterPoints, this.MeterPointRegistry.ActiveMeter.SerialNumber);
                    break;

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DataForAllMeterPointsForRange:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmDataForAllMeterPointsForRange, DeleteCriteria.PeriodStart.ToString("yyyy-MM-dd"), DeleteCriteria.PeriodEnd.ToString("yyyy-MM-dd"));
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertDataForAllMeterPointsForRange, DeleteCriteria.PeriodStart.ToString("yyyy-MM-dd"), DeleteCriteria.PeriodEnd.ToString("yyyy-MM-dd"));
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.MeterPoint:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmMeterPoint, this.MeterPointRegistry.ActiveMeterPoint.Name);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertMeterPoint, this.MeterPointRegistry.ActiveMeterPoint.Name);
                    break;

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.MeterPointData:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmMeterPointData, this.MeterPointRegistry.ActiveMeterPoint.Name);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertMeterPointData, this.MeterPointRegistry.ActiveMeterPoint.Name);
                    break;

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DateRange:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmDateRange, this.MeterPointRegistry.ActiveMeterPoint.Name, DeleteCriteria.PeriodStart.ToString("yyyy-MM-dd"), DeleteCriteria.PeriodEnd.ToString("yyyy-MM-dd"));
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertDateRange, this.MeterPointRegistry.ActiveMeterPoint.Name, DeleteCriteria.PeriodStart.ToString("yyyy-MM-dd"), DeleteCriteria.PeriodEnd.ToString("yyyy-MM-dd"));
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.SelectedMeterPoints:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmSelectedMeterPoints, this.MeterPointRegistry.ActiveMeter.SerialNumber);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertSelectedMeterPoints, this.MeterPointRegistry.ActiveMeter.SerialNumber);
                    break;
            }

            // Nothing is deleted unless the user confirms, and the null argument passes no cancel
            // action. The busy watch is added before the coroutine starts, so it is already in
            // place when DeleteCompleted removes it.
            TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm, _deleteConfirmMessage,
                () =>
                    {
                        this.DeleteCriteria.BusyMessage = ApplicationStrings.DeleteData_DeletingData;
                        this.BusyWatcher.AddWatch(false, 20000);
                        this.DeleteAsync().Run();
                    }, null);
        }

        /// <summary>
        /// The base is activated first and the criteria child after it.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            this.DeleteCriteria.Activate();
        }

        /// <summary>
        /// Deactivation runs in the reverse order: the criteria child first, then the base.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            this.DeleteCriteria.Deactivate(close);
            base.OnDeactivate(close);
        }
        #endregion

        #region Delete Actions

        #region Helpers
        /// <summary>
        /// Maps the chosen criteria to its coroutine, with the same cases as Delete. Several
        /// helpers are iterator methods, so none of their code runs, including reading the period
        /// or the selected items, until Run starts enumerating. An unmatched value returns an empty
        /// sequence, so no service call is made and DeleteCompleted is not invoked.
        /// </summary>
        private IEnumerable<IResult> DeleteAsync()
        {
            switch (this.DeleteCriteria.Criteria)
            {
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.MeterPoint:
                    return DeleteEverythingForSingleMeterPointAsync();

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.MeterPointData:
                    return DeleteDataForSingleMeterPointAsync();

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.AllInstrumentData:
                    return DeleteEverythingForAllMeterPointsOnInstrumentAsync();

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DateRange:
                    return DeleteDataForSingleMeterPointForDateRangeAsync();

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DataForAllMeterPoints:
                    return DeleteDataForAllMeterPointsAsync();

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DataForAllMeterPointsForRange:
                    return DeleteDataForAllMeterPointsForDateRangeAsync();

                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.SelectedMeterPoints:
                    return DeleteDataForSelectedMeterPointsAsync();

                default:
                    return new IResult[0];
            }
        }

        #region Parameters
        /// <summary>
        /// Public so the view can bind to the criteria editor; only the constructor assigns it.
        /// </summary>
        public MeterPointDeleteCriteriaViewModel DeleteCriteria { get; private set; }
        private DataSource DataSource { get; set; }

        private MeterPointRegistry MeterPointRegistry { get; set; }
        private IBusyWatcher BusyWatcher { get; set; }
        #endregion
        #endregion

        /// <summary>
        /// The registry has a separate call for each data source; a DataSource other than Osprey or
        /// Instrument falls through to an empty sequence.
        /// </summary>
        private IEnumerable<IResult> DeleteEverythingForSingleMeterPointAsync()
        {
            switch (this.DataSource)
            {
                case DataSource.Osprey:
                    return this.MeterPointRegistry.DeleteEverythingForSingleMeterPointFromOspreyAsync(this.DeleteCriteria.ActiveItem, e => DeleteCompleted(e));
                case DataSource.Instrument:
                    return this.MeterPointRegistry.DeleteEverythingForSingleMeterPointFromInstrumentAsync(this.DeleteCriteria.ActiveItem, e => DeleteCompleted(e));
            }
            return new IResult[0];
        }

        private IEnumerable<IResult> DeleteDataForSingleMeterPointAsync()
        {
            // ActiveItem is read inside the lambda, so its Id is taken when the web service call
            // executes, not when the coroutine is created.
            yield return new WebServiceResult( ss => ss.DeleteDataForSingleMeterPoint(this.DataSource, this.DeleteCriteria.ActiveItem.Id), DeleteCompleted);
        }

        private IEnumerable<IResult> DeleteEverythingForAllMeterPointsOnInstrumentAsync()
        {
            return this.MeterPointRegistry.DeleteEverythingForAllMeterPointsOnInstrument(this.MeterPointRegistry.ActiveMeter, DeleteCompleted);
        }

        private IEnumerable<IResult> DeleteDataForSingleMeterPointForDateRangeAsync()
        {
            // The period is copied into locals when enumeration starts and converted to UTC only
            // for the service call; the confirm text shown earlier used the local dates.
            DateTime startDate = this.DeleteCriteria.PeriodStart;
            DateTime endDate = this.DeleteCriteria.PeriodEnd;
            
            yield return new WebServiceResult( ss => ss.DeleteDataForSingleMeterPointForDateRange(this.DataSource, this.DeleteCriteria.ActiveItem.Id, startDate.ToUniversalTime(), endDate.ToUniversalTime()), DeleteCompleted);
        }

        private IEnumerable<IResult> DeleteDataForAllMeterPointsForDateRangeAsync()
        {
            DateTime startDate = this.DeleteCriteria.PeriodStart;
            DateTime endDate = this.DeleteCriteria.PeriodEnd;

            // Unlike the single-point range delete, this call passes neither the DataSource nor a
            // meter point id, only the two UTC bounds.
            yield return new WebServiceResult(ss => ss.DeleteDataForAllMeterPointsForDateRange(startDate.ToUniversalTime(), endDate.ToUniversalTime()), DeleteCompleted);

        }

        private IEnumerable<IResult> DeleteDataForAllMeterPointsAsync()
        {
            return this.MeterPointRegistry.DeleteDataForAllMeterPointsFromInstrumentAsync(this.MeterPointRegistry.ActiveMeter, DeleteCompleted);
        }

        private IEnumerable<IResult> DeleteDataForSelectedMeterPointsAsync()
        {
            // Names are sent, not ids. For example, three device meter points flagged Delete true,
            // false, true give a two-name list. The list is built once when enumeration starts,
            // and the lambda sends that snapshot.
            List<string> meterPointNames = new List<string>(this.DeleteCriteria.DeviceMeterPoints
                    .Where(mp => mp.Delete)
                    .Select(mp => mp.Name));

            yield return new WebServiceResult(ss => ss.DeleteDataForSelectedMeterPoints(this.MeterPointRegistry.ActiveMeter.Id, meterPointNames), DeleteCompleted);
        }

        /// <summary>
        /// Shared completion for every delete path. The watch is removed before the error check, so
        /// it is cleared on failure too; the alert text prepared by Delete is shown only when
        /// EnsureExecuteOK passes.
        /// </summary>
        private void DeleteCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.BusyWatcher.RemoveWatch();
            if (ErrorHelper.EnsureExecuteOK(e))
            {
                TelerikWindowManager.Alert(ApplicationStrings.ConfigurationWorkspaceViewModel_Alert, _deleteAlertMessage, ApplicationStrings.OkButton);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Set by Delete and read by the confirm dialog and by DeleteCompleted; each new Delete
        /// overwrites both.
        /// </summary>
        private string _deleteConfirmMessage;
        private string _deleteAlertMessage;
        #endregion
    }
}
