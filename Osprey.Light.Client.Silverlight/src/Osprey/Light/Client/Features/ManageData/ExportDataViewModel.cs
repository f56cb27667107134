/*
 * Drives an export screen for the active meter point. The user picks a format (CSV or XML text,
 * PQDIF, or database transfer) and a scope (the whole point, a date range, or for database only
 * all data). Export routes to a format-specific method, which builds a default file name, shows a
 * save dialog, keeps the chosen file's stream name, starts the busy watch and begins an async
 * service call. OnExportCompleted then removes the watch and shows a success alert. The toggle
 * properties are read when the export starts and read again on completion to pick the message
 * text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Services;

namespace Osprey.Light.Client.Features.ManageData
{
  /// <summary>
  /// MEF exports this under the contract name "Export.Detail", and NonShared gives each import its
  /// own instance, so toggle state is not shared between screens.
  /// </summary>
  [Export("Export.Detail", typeof (ExportDataViewModel))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public class ExportDataViewModel : DetailViewPart<MeterPoint>
  {
    /// <summary>
    /// CSV starts selected, so an Export with no user changes produces a text export.
    /// </summary>
    private bool _isCSVExport = true;
    private bool _isPQDIFExport;
    private bool _isDBExport;
    /// <summary>
    /// Whole-point scope starts selected; the export methods check it before ExportRange, so range
    /// exports only run once this is cleared.
    /// </summary>
    private bool _exportMeterPoint = true;
    private bool _exportRange;
    private DateTime _fromDate;
    private DateTime _toDate;
    private bool _allDataToDatabase;
    private bool _exportMeterKeys;
    /// <summary>
    /// Replaced with a new dialog on every export; only the file name taken from it is used
    /// afterwards.
    /// </summary>
    public System.Windows.Controls.SaveFileDialog _saveFileDialog;
    /// <summary>
    /// Holds the name of the stream opened on the chosen file, and is what gets sent to the
    /// service.
    /// </summary>
    private string _fileName;
    private IBusyWatcher _busyWatcher;
    private string _busyMessage;
    private bool _isXmlExport;

    /// <summary>
    /// Define a PMD Export View Model.
    /// </summary>
    /// <param name="events">Caliburn connector to the Event Aggregator (pub/sub)</param>
    /// <param name="busyWatcher">Mediator between the UI thread and the Async thread.</param>
    [ImportingConstructor]
    public ExportDataViewModel(IEventAggregator events, IBusyWatcher busyWatcher)
      : base(events)
    {
      BusyWatcher = busyWatcher;
      DisplayName = ApplicationStrings.ExportData_Banner;
      // The view model listens to its own change events so it can raise CanExport when ActiveItem
      // changes, because CanExport is computed and has no setter to raise it.
      PropertyChanged += ExportDataViewModel_PropertyChanged;

      // Set the default export date range.
      FromDate = DateTime.Now.Date;
      // The default range runs from local midnight today to 23:59:59 tomorrow; both ends are
      // converted to UTC only when sent to the service.
      DateTime date = DateTime.Now.AddDays(1);
      ToDate = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
    }

    /// <summary>
    /// Export to XML File, toggle property.
    /// </summary>
    public bool IsXmlExport
    {
      get { return _isXmlExport; }
      set
      {
        _isXmlExport = value;
        NotifyOfPropertyChange(() => IsXmlExport);
        // Every format toggle raises CanSpecifyDBOptions so the bound database options re-evaluate
        // whenever the selected format changes.
        NotifyOfPropertyChange(() => CanSpecifyDBOptions);
      }
    }

    /// <summary>
    /// Export to Text File, toggle property.
    /// </summary>
    public bool IsCSVExport
    {
      get { return _isCSVExport; }
      set
      {
        _isCSVExport = value;
        NotifyOfPropertyChange(() => IsCSVExport);
        NotifyOfPropertyChange(() => CanSpecifyDBOptions);
      }
    }

    /// <summary>
    /// Export to PQDIF File, toggle property.
    /// </summary>
    public bool IsPQDIFExport
    {
      get { return _isPQDIFExport; }
      set
      {
        _isPQDIFExport = value;
        NotifyOfPropertyChange(() => IsPQDIFExport);
        NotifyOfPropertyChange(() => CanSpecifyDBOptions);
      }
    }

    /// <summary>
    /// Export to Database, toggle property.
    /// </summary>
    public bool IsDBExport
    {
      get { return _isDBExport; }
      set
      {
        _isDBExport = value;

        // Leaving database mode resets the database-only options. Without this, a stale
        // AllDataToDatabase would keep naming files "Full Export", and the scope falls back to the
        // whole point.
        if (! _isDBExport)
        {
          AllDataToDatabase = false;
          ExportMeterKeys = false;
          ExportMeterPoint = true;
        }
        
        NotifyOfPropertyChange(() => IsDBExport);
        NotifyOfPropertyChange(() => CanSpecifyDBOptions);
      }
    }

    /// <summary>
    /// Export current meter point during export.
    /// </summary>
    public bool ExportMeterPoint
    {
      get { return _exportMeterPoint; }
      set
      {
        _exportMeterPoint = value;
        NotifyOfPropertyChange(() => ExportMeterPoint);
      }
    }

    /// <summary>
    /// Export the specified time period, toggle property.
    /// </summary>
    public bool ExportRange
    {
      get { return _exportRange; }
      set
      {
        _exportRange = value;
        NotifyOfPropertyChange(() => ExportRange);
      }
    }

    /// <summary>
    /// From Date property.
    /// </summary>
    public DateTime FromDate
    {
      get { return _fromDate; }
      set
      {
        _fromDate = value;
        NotifyOfPropertyChange(() => FromDate);
      }
    }

    /// <summary>
    /// To Date property.
    /// </summary>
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
    /// Export all data.
    /// </summary>
    public bool AllDataToDatabase
    {
      get { return _allDataToDatabase; }
      set
      {
        _allDataToDatabase = value;
        NotifyOfPropertyChange(() => AllDataToDatabase);
      }
    }

    /// <summary>
    /// Export meter point IDs. 
    /// </summary>
    public bool ExportMeterKeys
    {
      get { return _exportMeterKeys; }
      set
      {
        _exportMeterKeys = value;
        NotifyOfPropertyChange(() => ExportMeterKeys);
      }
    }

    /// <summary>
    /// Enable the database options radio buttons.
    /// </summary>
    public bool CanSpecifyDBOptions
    {
      // Database options are enabled only when there is an active item and database export is
      // selected.
      get { return CanExport && IsDBExport; }
    }

    /// <summary>
    /// Busy control.
    /// </summary>
    public IBusyWatcher BusyWatcher
    {
      get { return _busyWatcher; }
      set
      {
        _busyWatcher = value;
        NotifyOfPropertyChange(() => BusyWatcher);
      }
    }

    /// <summary>
    /// Busy control message.
    /// </summary>
    public string BusyMessage
    {
      get { return _busyMessage; }
      set
      {
        _busyMessage = value;
        NotifyOfPropertyChange(() => BusyMessage);
      }
    }

    /// <summary>
    /// Is an export possible.
    /// </summary>
    public bool CanExport
    {
      // Under Caliburn.Micro's naming convention this guards the Export action; it is false until
      // a meter point becomes the ActiveItem.
      get { return ActiveItem != null; }
    }

    /// <summary>
    /// Export data to db or file.
    /// </summary>
    public void Export()
    {
      // Formats are checked in this order, and CSV and XML share one path where IsXmlExport picks
      // the output format. If no toggle is set, nothing happens.
      if (IsCSVExport || IsXmlExport)
      {
        ExportTxt();
      }
      else if (IsPQDIFExport)
      {
        ExportPQDif();
      }
      else if (IsDBExport)
      {
        ExportDb();
      }
    }

    /// <summary>
    /// Monitor the object properties that have changed.
    /// </summary>
    /// <param name="sender">the object invoking this method.</param>
    /// <param name="e">the event data from the event properties that have changed.</param>
    private void ExportDataViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The comparison uses the literal property name, so renaming ActiveItem would silently stop
      // CanExport updates.
      if(e.PropertyName == "ActiveItem")
      {
        NotifyOfPropertyChange(() => CanExport);
      }
    }

    /// <summary>
    /// Export data to Text File
    /// </summary>
    private void ExportTxt()
    {
      try
      {
        string defaultFileName = GetExportFilename();
        
        _saveFileDialog = new System.Windows.Controls.SaveFileDialog
        {
          DefaultFileName = defaultFileName,
          DefaultExt = ".zip",
          Filter = "Compressed File|*.zip|Non-compressed Files|*.raw|All Files|"
        };

        // ShowDialog returns a nullable bool; comparing it to true skips both a cancelled dialog
        // (false) and a null result.
        bool? result = _saveFileDialog.ShowDialog(System.Windows.Application.Current.MainWindow);
        const bool A_LITTLE_TRUE = true;
        if (result == A_LITTLE_TRUE)
        {
          
          // Opening the stream creates the chosen file. The stream is closed straight away and
          // only its Name is kept, which needs the cast to FileStream.
          using (FileStream docStream = (FileStream)_saveFileDialog.OpenFile())
          {
            _fileName = docStream.Name;
          }

          // This watch is removed in OnExportCompleted, so each AddWatch here is paired with
          // exactly one completed request.
          BusyWatcher.AddWatch(false, 20000);

          BusyMessage = ApplicationStrings.ExportData_Exporting_Busy_Message;

          // Whole-point scope takes priority over a range. If neither is set, no request is sent.
          if (ExportMeterPoint)
          {
            new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(a =>
              a.ExportMeterPointDataToTxtAsync(_fileName, ActiveItem.Id, IsXmlExport, ClientService.Id), OnExportCompleted).
              BeginExecute(null);
          }
          else if (ExportRange)
          {
            // Local From and To dates are sent as UTC, together with the XML flag that chooses
            // between XML and CSV output.
            new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(a =>
              a.ExportMeterPointDataByRangeToTxtAsync(_fileName,ActiveItem.Id,FromDate.ToUniversalTime(),ToDate.ToUniversalTime(),IsXmlExport,ClientService.Id), OnExportCompleted).
              BeginExecute(null);
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions from the dialog, the file open or starting the request all end up in this
        // error dialog.
        ErrorHelper.ShowErrorDialog(ex);
      }
    }

    /// <summary>
    /// Called when export done, catch any errors and alert user of status.
    /// </summary>
    /// <param name="e">Asynchronous execution results.</param>
    private void OnExportCompleted(AsyncCompletedEventArgs e)
    {
      // The watch is removed before the result is checked, so the busy indicator clears on failure
      // as well as on success.
      BusyWatcher.RemoveWatch();

      if (ErrorHelper.EnsureExecuteOK(e))
      {
        // Stays empty if no format toggle is set by the time the call completes. The toggles are
        // read now, not when the export started.
        string successMessage = string.Empty;

        //The template is populated by using string.Format()
        //with the first placeholder property being the done name.
        if (IsCSVExport)
        {
          successMessage = String.Format(ApplicationStrings.ExportData_ExportSuccess_Success, 
            ApplicationStrings.ExportData_CSV_RadioButton_Content);          
        }
        else if (IsXmlExport)
        {
          successMessage = String.Format(ApplicationStrings.ExportData_ExportSuccess_Success,
            ApplicationStrings.ExportData_XML_RadioButton_Content);          
        }
        else if (IsPQDIFExport)
        {
          successMessage = String.Format(ApplicationStrings.ExportData_ExportSuccess_Success,
            ApplicationStrings.ExportData_PQDIF_RadioButton_Content);          
        }
        else if (IsDBExport)
        {
          successMessage = String.Format(ApplicationStrings.ExportData_ExportSuccess_Success,
            ApplicationStrings.ExportData_DB_RadioButton_Content);          
        }

        // The success alert is shown only when EnsureExecuteOK accepts the result.
        TelerikWindowManager.Alert(ApplicationStrings.ExportData_ExportSuccess_Title,successMessage,
          ApplicationStrings.OkButton);
      }
    }

    /// <summary>
    /// Export data to PQDif file
    /// </summary>
    private void ExportPQDif()
    {
      try
      {
        string defaultFileName = GetExportFilename();
        
        _saveFileDialog = new System.Windows.Controls.SaveFileDialog
        {
          DefaultFileName = defaultFileName,
          DefaultExt = ".pqd",
          Filter = "PQDIF File|*.pqd|All Files|"
        };

        // Same flow as ExportTxt but for PQDIF, which takes no XML flag.
        bool? result = _saveFileDialog.ShowDialog(System.Windows.Application.Current.MainWindow);
        const bool A_LITTLE_TRUE = true;
        if (result == A_LITTLE_TRUE)
        {
          
          using (FileStream docStream = (FileStream)_saveFileDialog.OpenFile())
          {
            _fileName = docStream.Name;
          }

          BusyWatcher.AddWatch(false, 20000);

          BusyMessage = ApplicationStrings.ExportData_Exporting_Busy_Message;

          if (ExportMeterPoint)
          {
            new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(a =>
              a.ExportMeterPointDataToPQDifAsync(_fileName, ActiveItem.Id, ClientService.Id), OnExportCompleted).BeginExecute(null);
          }
          else if (ExportRange)
          {
            // As with text exports, the range bounds are converted to UTC before the call.
            new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(a =>
              a.ExportMeterPointDataByRangeToPQDifAsync(_fileName,ActiveItem.Id,FromDate.ToUniversalTime(),ToDate.ToUniversalTime(),ClientService.Id), OnExportCompleted).
              BeginExecute(null);
          }
        }
      }
      catch(Exception ex)
      {
        ErrorHelper.ShowErrorDialog(ex);
      }
    }

    /// <summary>
    /// Construct a default filename for export.
    /// </summary>
    /// <returns>a string of the filename.</returns>
    private string GetExportFilename()
    {
      // An example: active point "Feeder 1" with a range from midnight to 23:59:59 yields "Feeder
      // 1 from <from-date> to <to-date> 23h59". With no active item, or with AllDataToDatabase
      // set, the name starts "Full Export".
      string defaultFilename = (ActiveItem == null || AllDataToDatabase) ? "Full Export" : ActiveItem.Name;

      if(ExportRange)
      {
        defaultFilename += string.Format(" from {0}",FromDate.ToString("yyyy-MM-dd"));
        // A time in HHhmm form is added only when the bound is not exactly midnight.
        if (FromDate.Date != FromDate)
        {
          defaultFilename += string.Format(" {0}h{1}", FromDate.ToString("HH"), FromDate.ToString("mm"));
        }
        defaultFilename += string.Format(" to {0}",ToDate.ToString("yyyy-MM-dd"));
        if (ToDate.Date != ToDate)
        {
          defaultFilename += string.Format(" {0}h{1}", ToDate.ToString("HH"), ToDate.ToString("mm"));
        }
      }
      else
      {
        // Without a range, the name gets today's local date in yyyy-MM-dd form.
        defaultFilename += string.Format(" {0}", DateTime.Now.ToString("yyyy-MM-dd"));
      }
      
      // The assembled name goes through FilenameHelper.SanitiseFilename before it is offered as
      // the dialog default.
      return(FilenameHelper.SanitiseFilename(defaultFilename));
    }

    /// <summary>
    /// Export data to database file.
    /// </summary>
    private void ExportDb()
    {
      string defaultFileName = GetExportFilename();

      _saveFileDialog = new System.Windows.Controls.SaveFileDialog
      {
        DefaultFileName = defaultFileName,
        DefaultExt = ".bin.gz",
        Filter = "Binary GZ File|*.bin.gz|Binary File|*.bin|All Files|"
      };

      bool? result = _saveFileDialog.ShowDialog(System.Windows.Application.Current.MainWindow);
      const bool A_LITTLE_TRUE = true;
      if (result == A_LITTLE_TRUE)
      {
        // The default name is set first and then replaced by the stream name. If opening fails,
        // the method returns before anything is sent.
        _fileName = defaultFileName;

        try
        {
          using (FileStream docStream = (FileStream)_saveFileDialog.OpenFile())
          {
            _fileName = docStream.Name;
          }
        }
        catch (Exception ex)
        {
          ErrorHelper.ShowErrorDialog(ex);
          return;
        }

        BusyWatcher.AddWatch(false, 20000);

        BusyMessage = ApplicationStrings.ExportData_Exporting_Busy_Message;

        // All-data export is checked first and does not use ActiveItem. Every database call passes
        // the _exportMeterKeys field directly.
        if (AllDataToDatabase)
        {
          new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(a => a.ExportAllDataToDbTransferAsync
            (_fileName, ClientService.Id, _exportMeterKeys), OnExportCompleted).BeginExecute(null);
        }
        else if (ExportMeterPoint)
        {
          new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(a => a.ExportMeterPointDataToDbTransferAsync
            (_fileName, ActiveItem.Id, ClientService.Id, _exportMeterKeys), OnExportCompleted).BeginExecute(null);
        }
        else if (ExportRange)
        {
          // A range database transfer also sends its bounds as UTC, plus the meter-keys flag.
          new WebServiceResult<MeterPointServiceClient, AsyncCompletedEventArgs>(a => a.ExportMeterPointRangeDataToDbTransferAsync
            (_fileName, ActiveItem.Id, FromDate.ToUniversalTime(),ToDate.ToUniversalTime(), ClientService.Id, _exportMeterKeys), OnExportCompleted).BeginExecute(null);
        }

      }
    }
  }
}
