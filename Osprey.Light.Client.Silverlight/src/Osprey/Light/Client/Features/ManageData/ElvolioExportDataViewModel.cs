/*
 * View model for a meter point's export detail page. When a meter point is activated, it copies in
 * the point's export-enabled flag and asks the config service for the export path. Changing the
 * flag afterwards sends it to the server, and a failed update flips it back. Export starts either
 * a "new data" export or a date-range export, using the current path and dates. All server calls
 * are asynchronous single-step coroutines, and errors are shown in a dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.ManageData {
  [Export("ElvolioExport.Detail", typeof (ElvolioExportDataViewModel))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public class ElvolioExportDataViewModel : DetailViewPart<MeterPoint>, IHandle<ExportToDatabaseEvent> {
    private MeterPoint _meterPoint;
    private bool _isLoading;

    /// <summary>
    /// Both flags start true until an activated meter point or the user changes them.
    /// </summary>
    bool _elvolioExportEnabled = true;
    bool _exportNew = true;
    string _exportPath;
    bool _exportRange;

    DateTime _fromDate;
    DateTime _toDate;

    [ImportingConstructor]
    public ElvolioExportDataViewModel(IEventAggregator events)
      : base(events) {
      ActivationProcessed += OnItemActivationProcessed;
      DisplayName = ApplicationStrings.ExportElvolioData_Banner;
      // The default range runs from midnight yesterday to the last second of today. For example,
      // at any time on day D, From is D-1 00:00:00 and To is D 23:59:59.
      FromDate = DateTime.Now.Date.AddDays(-1);
      var now = DateTime.Now;
      ToDate = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
    }

    public bool ElvolioExportEnabled {
      get { return _elvolioExportEnabled; }
      set {
        if (_elvolioExportEnabled != value) {
          _elvolioExportEnabled = value;
          NotifyOfPropertyChange(() => ElvolioExportEnabled);
          // Keeps the activated item's copy in step so it matches what is shown.
          if (_meterPoint != null) {
            _meterPoint.ElvolioExportEnabled = value;
          }
          // The flag is also raised while a failed update is rolled back, so the rollback does not
          // send another update.
          if (!_isLoading) {
            SetElvolioExportEnabled();
          }
        }
      }
    }

    public string ExportPath {
      get { return _exportPath; }
      set {
        if (value != _exportPath) {
          _exportPath = value;
          NotifyOfPropertyChange(() => ExportPath);
        }
      }
    }

    /// <summary>
    /// ExportNew and ExportRange raise no change notification, so the view is not told when code
    /// sets them.
    /// </summary>
    public bool ExportNew {
      get { return _exportNew; }
      set { _exportNew = value; }
    }

    public bool ExportRange {
      get { return _exportRange; }
      set { _exportRange = value; }
    }

    public DateTime FromDate {
      get { return _fromDate; }
      set {
        _fromDate = value;
        NotifyOfPropertyChange(() => FromDate);
      }
    }

    public DateTime ToDate {
      get { return _toDate; }
      set {
        _toDate = value;
        NotifyOfPropertyChange(() => ToDate);
      }
    }

    #region IActivate

    public override void ActivateItem(MeterPoint item) {
      if (item != null) {
        // The flag stops the ElvolioExportEnabled setter from calling the server while the stored
        // value is copied in, so merely opening a meter point never writes back.
        _isLoading = true;
        _meterPoint = item;
        ElvolioExportEnabled = _meterPoint.ElvolioExportEnabled;
        _isLoading = false;
      }

      // The path is fetched again on every activation, and whenever the reply arrives it
      // overwrites any path typed in meanwhile.
      ClientService.OspreyConfigService.WebService(s => s.GetElvolioExportPathAsync())
                .BeginExecute((result) => { ExportPath = result.Result; });
      base.ActivateItem(item);
    }

    private void OnItemActivationProcessed(object sender, ActivationProcessedEventArgs e) {
      try {
        var result = e.Success;
      } catch (Exception ex) {
        ErrorHelper.ShowErrorDialog(ex);
      }
    }

    #endregion

    #region IHandle Members

    public void Handle(ExportToDatabaseEvent message) {
    }

    #endregion

    #region Public Methods

    public void SetElvolioExportEnabled() {
      try {
        var coroutine = SetElvolioExportCoroutine();

        // Single() throws unless the coroutine yields exactly one result. A failed web call shows
        // up in the completion callback, not in this catch.
        coroutine.Single().Execute(new ActionExecutionContext());
      } catch (Exception ex) {
        ErrorHelper.ShowErrorDialog(ex);
      }
    }

    public void Export() {
      try {
        // ExportNew wins over ExportRange, and if neither is set nothing is exported.
        if (ExportNew) {
          var coroutine = ExportNewCoroutine();

          coroutine.Single().Execute(new ActionExecutionContext());
        }
        else {
          if (ExportRange) {
            var coroutine = ExportRangeCoroutine();

            coroutine.Single().Execute(new ActionExecutionContext());
          }
        }
      }
      catch (Exception ex) {
        ErrorHelper.ShowErrorDialog(ex);
      }
    }

    #endregion

    private IEnumerable<IResult> SetElvolioExportCoroutine() {
      // ActiveItem is the item set by base.ActivateItem, which must have run before this call.
      yield return
        ClientService.MeterPointService.WebService(a => a.UpdateMeterPointElvolioExportEnabledAsync(ActiveItem.Id, ElvolioExportEnabled))
                     .Async(OnSetExportEnabledCompleted);
    }

    private IEnumerable<IResult> ExportNewCoroutine() {
      yield return
        ClientService.MeterPointService.WebService(a => a.ElvolioExportNewAsync(ActiveItem, ExportPath))
                     .Async(OnExportCompleted);
    }

    private IEnumerable<IResult> ExportRangeCoroutine() {
      yield return
        ClientService.MeterPointService.WebService(a => a.ElvolioExportRangeAsync(ActiveItem, FromDate, ToDate, ExportPath))
                     .Async(OnExportCompleted);
    }

    private void OnExportCompleted(AsyncCompletedEventArgs e) {
      if (e.Error != null) {
        ErrorHelper.ShowErrorDialog(e.Error);
      }
    }

    private void OnSetExportEnabledCompleted(AsyncCompletedEventArgs e) {
      if (e.Error != null) {
        _isLoading = true;
        // Reverts to the value held before the failed update. For example, a user ticks the box
        // (false to true), the server fails, and the box goes back to false without another server
        // call.
        ElvolioExportEnabled = !ElvolioExportEnabled;
        _isLoading = false;
        ErrorHelper.ShowErrorDialog(e.Error);
      }
    }
  }
}
