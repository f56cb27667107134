/*
 * Confirms and runs a delete of meter point data chosen on a criteria view model, then reports the
 * outcome. Delete builds a confirm text and an alert text for the current criteria and shows a
 * confirm dialog with OnConfirm as its callback. OnConfirm sets a busy message, adds a busy watch
 * and runs the coroutine that DeleteAsync picks for the criteria. Each branch that issues a call
 * either yields one web service call or hands off to a registry method, and each passes
 * DeleteCompleted. That callback removes the busy watch and shows the stored alert text. The two
 * message fields are the state Delete leaves for DeleteCompleted to read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// This base screen drives every delete mode. Subclasses fix the DataSource that the Osprey or
    /// instrument branches and service calls use.
    /// </summary>
    public abstract class MeterPointDeleteDataViewModel : Screen
    {
        /// <summary>
        /// DataSource is assigned first because the criteria view model is built from it in the
        /// next step and shares the same aggregator, watcher and registry.
        /// </summary>
        protected MeterPointDeleteDataViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry,
                                                IBusyWatcher busyWatcher, DataSource source)
        {
            DataSource = source;
            DeleteCriteria = new MeterPointDeleteCriteriaViewModel(eventAggregator, busyWatcher, DataSource, meterPointRegistry);
            BusyWatcher = busyWatcher;
            MeterPointRegistry = meterPointRegistry;
        }

        /// <summary>
        /// Holds the user's choice that both Delete and DeleteAsync switch on, plus the period,
        /// ActiveItem and DeviceMeterPoints that the delete branches read.
        /// </summary>
        public MeterPointDeleteCriteriaViewModel DeleteCriteria { get; private set; }

        private DataSource DataSource { get; set; }

        private MeterPointRegistry MeterPointRegistry { get; set; }

        private IBusyWatcher BusyWatcher { get; set; }

        /// <summary>
        /// Written by Delete and read much later by DeleteCompleted; a criteria with no case in
        /// Delete leaves whatever text an earlier run stored.
        /// </summary>
        private string _deleteConfirmMessage;

        private string _deleteAlertMessage;

        /// <summary>
        /// Builds both texts from the criteria before asking, so the alert shown after completion
        /// matches the confirm text the user accepted; dates are formatted as zero-padded
        /// year-month-day.
        /// </summary>
        public void Delete()
        {
            switch (DeleteCriteria.Criteria)
            {
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.AllInstrumentData:
                    // Instrument-wide cases name the meter by ActiveMeter.SerialNumber, so
                    // ActiveMeter must be set on the registry before this runs.
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmAllInstrumentData, MeterPointRegistry.ActiveMeter.SerialNumber);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertAllInstrumentData, MeterPointRegistry.ActiveMeter.SerialNumber);
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DataForAllMeterPoints:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmDataForAllMeterPoints, MeterPointRegistry.ActiveMeter.SerialNumber);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertDataForAllMeterPoints, MeterPointRegistry.ActiveMeter.SerialNumber);
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DataForAllMeterPointsForRange:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmDataForAllMeterPointsForRange, DeleteCriteria.PeriodStart.ToString("yyyy-MM-dd"), DeleteCriteria.PeriodEnd.ToString("yyyy-MM-dd"));
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertDataForAllMeterPointsForRange, DeleteCriteria.PeriodStart.ToString("yyyy-MM-dd"), DeleteCriteria.PeriodEnd.ToString("yyyy-MM-dd"));
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.MeterPoint:
                    // Single-point cases read ActiveMeterPoint.Name instead, so ActiveMeterPoint
                    // must be set for these criteria.
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmMeterPoint, MeterPointRegistry.ActiveMeterPoint.Name);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertMeterPoint, MeterPointRegistry.ActiveMeterPoint.Name);
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.MeterPointData:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmMeterPointData, MeterPointRegistry.ActiveMeterPoint.Name);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertMeterPointData, MeterPointRegistry.ActiveMeterPoint.Name);
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.DateRange:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmDateRange, MeterPointRegistry.ActiveMeterPoint.Name,
                                                          DeleteCriteria.PeriodStart.ToString("yyyy-MM-dd"), DeleteCriteria.PeriodEnd.ToString("yyyy-MM-dd"));
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertDateRange, MeterPointRegistry.ActiveMeterPoint.Name,
                                                        DeleteCriteria.PeriodStart.ToString("yyyy-MM-dd"), DeleteCriteria.PeriodEnd.ToString("yyyy-MM-dd"));
                    break;
                case MeterPointDeleteCriteriaViewModel.DeleteCriteria.SelectedMeterPoints:
                    _deleteConfirmMessage = string.Format(ApplicationStrings.DeleteData_DeleteConfirmSelectedMeterPoints, MeterPointRegistry.ActiveMeter.SerialNumber);
                    _deleteAlertMessage = string.Format(ApplicationStrings.DeleteData_DeleteAlertSelectedMeterPoints, MeterPointRegistry.ActiveMeter.SerialNumber);
                    break;
            }

            // No deletion starts here; the work begins only when the dialog invokes OnConfirm.
            TelerikWindowManager.Confirm(ApplicationStrings.ConfigurationWorkspaceViewModel_Confirm, _deleteConfirmMessage, OnConfirm);
        }

        private void OnConfirm()
        {
            DeleteCriteria.BusyMessage = ApplicationStrings.DeleteData_DeletingData;
            // This watch is removed in DeleteCompleted, so it stays active for as long as no
            // completion callback arrives.
            BusyWatcher.AddWatch(false, 20000);
            // DeleteAsync reads Criteria again at this point rather than reusing the value Delete
            // switched on.
            DeleteAsync().Run();
        }

        /// <summary>
        /// Activation is forwarded to the criteria child so it follows this screen's lifecycle.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            DeleteCriteria.Activate();
        }

        /// <summary>
        /// The child is deactivated before the base, the reverse of the order used on activation.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            DeleteCriteria.Deactivate(close);
            base.OnDeactivate(close);
        }

        #region Delete

        /// <summary>
        /// Maps the criteria to one coroutine; an unmatched criteria returns an empty array, so Run
        /// executes nothing and no completion removes the busy watch.
        /// </summary>
        private IEnumerable<IResult> DeleteAsync()
        {
            switch (DeleteCriteria.Criteria)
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
            }
            return new IResult[0];
        }

        /// <summary>
        /// The whole-point delete goes through the registry, and DataSource picks which of its two
        /// methods is used.
        /// </summary>
        private IEnumerable<IResult> DeleteEverythingForSingleMeterPointAsync()
        {
            switch (DataSource)
            {
                case DataSource.Osprey:
                    return MeterPointRegistry.DeleteEverythingForSingleMeterPointFromOspreyAsync(DeleteCriteria.ActiveItem, e => DeleteCompleted(e));
                case DataSource.Instrument:
                    return MeterPointRegistry.DeleteEverythingForSingleMeterPointFromInstrumentAsync(DeleteCriteria.ActiveItem, e => DeleteCompleted(e));
            }
            // Only the Osprey and Instrument sources have a whole-point delete. Any other source
            // runs nothing, and the busy watch is left to time out.
            return new IResult[0];
        }

        /// <summary>
        /// Because this is an iterator, its body runs only when Run enumerates it, so ActiveItem.Id
        /// is read when the service call is made, not when the coroutine is created.
        /// </summary>
        private IEnumerable<IResult> DeleteDataForSingleMeterPointAsync()
        {
            yield return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                s => s.DeleteDataForSingleMeterPointAsync(DataSource, DeleteCriteria.ActiveItem.Id),
                DeleteCompleted);
        }

        /// <summary>
        /// The registry receives the active meter and DeleteCompleted directly; unlike the
        /// single-point branches, no web service result is built here.
        /// </summary>
        private IEnumerable<IResult> DeleteEverythingForAllMeterPointsOnInstrumentAsync()
        {
            return MeterPointRegistry.DeleteEverythingForAllMeterPointsOnInstrumentAsync(MeterPointRegistry.ActiveMeter, DeleteCompleted);
        }

        private IEnumerable<IResult> DeleteDataForSingleMeterPointForDateRangeAsync()
        {
            // The period is copied into locals when the enumerator first advances, and both ends
            // are converted to UTC before being sent.
            var startDate = DeleteCriteria.PeriodStart;
            var endDate = DeleteCriteria.PeriodEnd;

            yield return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                s => s.DeleteDataForSingleMeterPointForDateRangeAsync(DataSource, DeleteCriteria.ActiveItem.Id,
                                                                      startDate.ToUniversalTime(), endDate.ToUniversalTime()),
                DeleteCompleted);
        }

        /// <summary>
        /// Only the UTC period is passed: no DataSource and no meter point id, unlike the
        /// single-point range delete.
        /// </summary>
        private IEnumerable<IResult> DeleteDataForAllMeterPointsForDateRangeAsync()
        {
            var startDate = DeleteCriteria.PeriodStart;
            var endDate = DeleteCriteria.PeriodEnd;

            yield return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                s => s.DeleteDataForAllMeterPointsForDateRangeAsync(startDate.ToUniversalTime(), endDate.ToUniversalTime()),
                DeleteCompleted);
        }

        /// <summary>
        /// Delegates to the registry's instrument method with the active meter, whatever DataSource
        /// this screen was built with.
        /// </summary>
        private IEnumerable<IResult> DeleteDataForAllMeterPointsAsync()
        {
            return MeterPointRegistry.DeleteDataForAllMeterPointsFromInstrumentAsync(MeterPointRegistry.ActiveMeter, DeleteCompleted);
        }

        private IEnumerable<IResult> DeleteDataForSelectedMeterPointsAsync()
        {
            // Only points flagged Delete are sent, by name; the list is built when the iterator
            // starts, and if none are flagged an empty list is still sent.
            var meterPointNames = new List<string>(DeleteCriteria.DeviceMeterPoints.Where(mp => mp.Delete).Select(mp => mp.Name));

            yield return new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(
                s => s.DeleteDataForSelectedMeterPointsAsync(MeterPointRegistry.ActiveMeter.Id, meterPointNames),
                DeleteCompleted);
        }

        /// <summary>
        /// Shared completion for every branch; the watch is removed before the error check so the
        /// busy state clears on failure as well.
        /// </summary>
        private void DeleteCompleted(AsyncCompletedEventArgs e)
        {
            BusyWatcher.RemoveWatch();

            // The alert text is shown only when EnsureExecuteOK returns true for the completed
            // call.
            if (ErrorHelper.EnsureExecuteOK(e))
            {
                TelerikWindowManager.Alert(ApplicationStrings.ConfigurationWorkspaceViewModel_Alert, _deleteAlertMessage, ApplicationStrings.OkButton);
            }
        }

        #endregion
    }
}
