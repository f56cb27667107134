/*
 * View model for exporting meter point data to a file through a remote service, with one instance
 * shared by every importer of the "Export.Detail" contract. Format flags (CSV, XML, PQDIF,
 * COMTRADE, DB) and scope flags (whole meter point, date range, all data) are bound to the view,
 * and Export dispatches on the first format flag that is true. Each export routine builds a
 * suggested name in GetExportFilename, shows a SaveFileDialog, opens the chosen file only to learn
 * its full path, then starts a busy watch and an asynchronous service call carrying that path and
 * the ActiveItem id. OnExportCompleted ends the busy watch and reports success. Changes to
 * ActiveItem are relayed to CanExport through the model's own PropertyChanged event.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;

using Caliburn.Micro;
using Osprey.Light.Client.Features.Graphs;
using Osprey.Light.Client.Framework;
using Osprey.Common.Framework;
using Osprey.Common.DataContracts;
using Osprey.Common.Services;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Features.ManageData;
using Osprey.Common.Helpers;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Assets.Resources;
using System.Windows.Forms;

namespace Osprey.Light.Client.Features.ManageData
{
    /// <summary>
    /// With the Shared creation policy, every import from the same container gets this instance, so
    /// the selected options persist between uses of the screen.
    /// </summary>
    [Export("Export.Detail", typeof(ExportDataViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ExportDataViewModel : DetailViewPart<MeterPoint>
    {
        /// <summary>
        /// Format flags: setting one never clears another here. If several are true, Export and
        /// OnExportCompleted both take the first in the order CSV or XML, PQDIF, COMTRADE, DB.
        /// </summary>
        bool _isPQDIFExport;
        bool _isCOMTRADEExport;
        bool _isDBExport;
        bool _isCSVExport = true;
        /// <summary>
        /// Scope flags: in every export routine ExportMeterPoint wins over ExportRange, so a range
        /// export runs only when ExportMeterPoint is false.
        /// </summary>
        bool _exportMeterPoint = true;
        bool _exportRange;
        bool _isXmlExport = false;
        bool _exportContDiagnostics = false;
        bool _customDBExportFormat = false;
        bool _useNrbf = false;
        /// <summary>
        /// UseJalteNiaFormat and UseNrbf exclude each other once either is set true; both can still
        /// be false if one is cleared directly.
        /// </summary>
        bool _useJalteNiaFormat = true;
        /// <summary>
        /// Used only for range exports; both are converted with ToUniversalTime when the service
        /// call is built.
        /// </summary>
        DateTime _fromDate;
        DateTime _toDate;
        bool _allDataToDatabase;
        bool _exportMeterKeys;

        /// <summary>
        /// Holds the full path of the file most recently opened from the dialog; the service
        /// lambdas read it when they run.
        /// </summary>
        string _fileName = null;
        public SaveFileDialog _saveFileDialog = null;
        IBusyWatcher _busyWatcher;
        string _busyMessage = null;

        [ImportingConstructor]
        public ExportDataViewModel(IEventAggregator events, IBusyWatcher busyWatcher)
            : base(events)
        {
            BusyWatcher = busyWatcher;
            DisplayName = Osprey.Light.Client.Assets.Resources.ApplicationStrings.ExportData_Banner;
            // Subscribing to its own PropertyChanged event lets a change of the base class's
            // ActiveItem also raise a change for the computed CanExport.
            PropertyChanged += ExportDataViewModel_PropertyChanged;

            // The default range runs from 00:00:00 today to 23:59:59 tomorrow, which spans two
            // whole calendar days.
            FromDate = DateTime.Now.Date;
            DateTime tm = DateTime.Now.AddDays(1);
            ToDate = new DateTime(tm.Year, tm.Month, tm.Day, 23, 59, 59);
        }

        public bool ExportContDiagnostics
        {
            get { return _exportContDiagnostics; }
            set
            {
                _exportContDiagnostics = value;
                NotifyOfPropertyChange(() => ExportContDiagnostics);
            }
        }

        public bool IsXmlExport
        {
            get
            {
                return _isXmlExport;
            }
            set
            {
                _isXmlExport = value;
                NotifyOfPropertyChange(() => IsXmlExport);
                // Every format setter raises CanSpecifyDBOptions, so the view re-reads it whenever
                // the format changes.
                NotifyOfPropertyChange(() => CanSpecifyDBOptions);
            }
        }

        public bool CustomDBExportFormat
        {
            get
            {
                // Reports true only while DB export is selected; the stored value is kept, so
                // selecting DB export again brings the earlier choice back.
                return _customDBExportFormat && _isDBExport;
            }
            set
            {
                _customDBExportFormat = value;
                NotifyOfPropertyChange(() => CustomDBExportFormat);
            }
        }

        public bool IsCSVExport
        {
            get
            {
                return _isCSVExport;
            }
            set
            {
                _isCSVExport = value;
                NotifyOfPropertyChange(() => IsCSVExport);
                NotifyOfPropertyChange(() => CanSpecifyDBOptions);

            }
        }

        public bool IsPQDIFExport
        {
            get
            {
                return _isPQDIFExport;
            }
            set
            {
                _isPQDIFExport = value;
                NotifyOfPropertyChange(() => IsPQDIFExport);
                NotifyOfPropertyChange(() => CanSpecifyDBOptions);
            }
        }

        public bool IsCOMTRADEExport
        {
            get
            {
                return _isCOMTRADEExport;
            }
            set
            {
                _isCOMTRADEExport = value;
                NotifyOfPropertyChange(() => IsCOMTRADEExport);
                NotifyOfPropertyChange(() => CanSpecifyDBOptions);
            }
        }

        public bool IsDBExport
        {
            get
            {
                return _isDBExport;
            }
            set
            {
                _isDBExport = value;
                // Leaving DB export clears the options that only the DB path uses and restores
                // whole-meter-point scope. AllDataToDatabase also makes GetExportFilename return
                // "Full Export", so this reset keeps other formats from suggesting that name.
                if (!_isDBExport)
                {
                    AllDataToDatabase = false;
                    ExportMeterKeys = false;
                    ExportMeterPoint = true;
                }
                NotifyOfPropertyChange(() => IsDBExport);
                NotifyOfPropertyChange(() => CanSpecifyDBOptions);
            }
        }

        public bool ExportMeterPoint
        {
            get
            {
                return _exportMeterPoint;
            }
            set
            {
                _exportMeterPoint = value;
                NotifyOfPropertyChange(() => ExportMeterPoint);
            }
        }

        public bool ExportRange
        {
            get
            {
                return _exportRange;
            }
            set
            {
                _exportRange = value;
                NotifyOfPropertyChange(() => ExportRange);
            }
        }

        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }

            set
            {
                _fromDate = value;
                NotifyOfPropertyChange(() => FromDate);
            }
        }

        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }

            set
            {
                _toDate = value;
                NotifyOfPropertyChange(() => ToDate);
            }
        }

        public bool AllDataToDatabase
        {
            get
            {
                return _allDataToDatabase;
            }

            set
            {
                _allDataToDatabase = value;
                NotifyOfPropertyChange(() => AllDataToDatabase);                
            }
        }

        public bool ExportMeterKeys
        {
            get
            {
                return _exportMeterKeys;
            }

            set
            {
                _exportMeterKeys = value;                
                NotifyOfPropertyChange(() => ExportMeterKeys);
            }
        }

        public bool UseNrbf
        {
            get
            {
                return _useNrbf;
            }

            set
            {
                _useNrbf = value;
                // The field is written directly rather than through the UseJalteNiaFormat setter,
                // which avoids the two setters calling each other; a change notification is raised
                // so the view still updates.
                if (value)
                {
                    _useJalteNiaFormat = false;
                    NotifyOfPropertyChange(() => UseJalteNiaFormat);
                }
                NotifyOfPropertyChange(() => UseNrbf);
            }
        }

        public bool UseJalteNiaFormat
        {
            get
            {
                return _useJalteNiaFormat;
            }

            set
            {
                _useJalteNiaFormat = value;
                if (value)
                {
                    // This mirrors UseNrbf: the other option is cleared only when this one becomes
                    // true, and setting it false leaves UseNrbf unchanged.
                    _useNrbf = false;
                    NotifyOfPropertyChange(() => UseNrbf);
                }
                NotifyOfPropertyChange(() => UseJalteNiaFormat);
            }
        }

        public bool CanSpecifyDBOptions
        {
            // This is a computed property with no backing field, so it only refreshes in the view
            // when a setter raises a change for it.
            get { return CanExport && IsDBExport; }
        }

        public IBusyWatcher BusyWatcher
        {
            get
            {
                return _busyWatcher;
            }

            set
            {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }

        public string BusyMessage
        {
            get
            {
                return _busyMessage;
            }

            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        public bool CanExport {
            get {
                // ActiveItem comes from DetailViewPart. Every export path uses ActiveItem.Id
                // except the all-data DB export.
                return ActiveItem != null;
            }
        }

        public void Export()
        {
            // CSV and XML share ExportTxt, where IsXmlExport is passed to the service to pick the
            // text format. When no format flag is true, nothing happens.
            if (IsCSVExport || IsXmlExport)
            {
                ExportTxt();
            }
            else if (IsPQDIFExport)
            {
                ExportPQDif();
            }
            else if (IsCOMTRADEExport)
            {
                ExportComtrade();
            }
            else if (IsDBExport)
            {
                ExportDb();
            }
        }

        void ExportDataViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name is compared as a plain string, so renaming ActiveItem in the base
            // class would silently stop CanExport updates.
            if (e.PropertyName == "ActiveItem")
                NotifyOfPropertyChange(() => CanExport);            
        }

        private void ExportTxt()
        {
            try
            {
                // The name is computed before the dialog opens and is offered only as a
                // suggestion; the user may choose any path.
                string newfilename = GetExportFilename();

                _saveFileDialog = new SaveFileDialog()
                {
                    FileName = newfilename,
                    DefaultExt = ".zip",
                    Filter = "Compressed File|*.zip|Non-compressed Files|*.raw|All Files|"
                };

                var result = _saveFileDialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // SaveFileDialog.OpenFile creates or truncates the chosen file. The stream is
                    // disposed at once and only its Name, the full path, is kept, because the
                    // service is given a path and not a stream.
                    using (FileStream fileStream = (FileStream)_saveFileDialog.OpenFile())
                    {
                        _fileName = fileStream.Name;
                    }
                    // The watch added here is removed in OnExportCompleted, which runs for both
                    // successful and failed calls.
                    BusyWatcher.AddWatch(false, 20000);
                    BusyMessage = ApplicationStrings.ExportData_Exporting_Busy_Message;
                    if (ExportMeterPoint)
                    {
                        // WebServiceResult pairs the service action with the completion callback,
                        // and BeginExecute starts it. The lambda captures this, so _fileName,
                        // ActiveItem and the flags are read when the call runs.
                        new WebServiceResult(
                            new Action<IElveTecService>(a => a.ExportMeterPointDataToTxt(_fileName, ActiveItem.Id, IsXmlExport, ExportContDiagnostics, ClientService.Id)),
                            OnExportCompleted
                            ).BeginExecute();
                    }
                    else if (ExportRange)
                    {                        
                        // Local FromDate and ToDate are sent as UTC, so the server receives
                        // instants rather than local wall-clock times.
                        new WebServiceResult(
                            new Action<IElveTecService>(a => a.ExportMeterPointDataByRangeToTxt(_fileName, ActiveItem.Id, FromDate.ToUniversalTime(), ToDate.ToUniversalTime(), IsXmlExport, ExportContDiagnostics, ClientService.Id)),
                            OnExportCompleted
                            ).BeginExecute();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown while showing the dialog, opening the file or starting the
                // call are shown here; the outcome of the call itself is checked in
                // OnExportCompleted.
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        private void OnExportCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The watch is removed before the result is checked, so the busy indicator clears on
            // failure as well as on success.
            BusyWatcher.RemoveWatch();
            // When EnsureExecuteOK returns false, no success alert is shown.
            if (Osprey.Light.Client.Framework.ErrorHelper.EnsureExecuteOK(e))
            {
                string ExportFileType = string.Empty;
                // The label is chosen from the flags as they are when the call completes, not when
                // it started. Changing the format while an export is running therefore changes the
                // wording of the success message.
                if (IsCSVExport)
                {
                    ExportFileType = string.Format(ApplicationStrings.ExportData_ExportSuccess_Success, ApplicationStrings.ExportData_CSV_RadioButton_Content);
                }
                else if (IsXmlExport)
                {
                    ExportFileType = string.Format(ApplicationStrings.ExportData_ExportSuccess_Success, ApplicationStrings.ExportData_XML_RadioButton_Content);
                }
                else if (IsPQDIFExport)
                {
                    ExportFileType = string.Format(ApplicationStrings.ExportData_ExportSuccess_Success, ApplicationStrings.ExportData_PQDIF_RadioButton_Content);
                }
                else if (IsCOMTRADEExport)
                {
                    ExportFileType = string.Format(ApplicationStrings.ExportData_ExportSuccess_Success, ApplicationStrings.ExportData_COMTRADE_RadioButton_Content);
                }
                else if (IsDBExport)
                {
                    ExportFileType = string.Format(ApplicationStrings.ExportData_ExportSuccess_Success, ApplicationStrings.ExportData_DB_RadioButton_Content);
                }
                TelerikWindowManager.Alert(ApplicationStrings.ExportData_ExportSuccess_Title, ExportFileType, ApplicationStrings.OkButton);
            }
        }

        /// <summary>
        /// Follows the same flow as ExportTxt, but the service calls take no XML or diagnostics
        /// flags.
        /// </summary>
        private void ExportPQDif()
        {
            try
            {
                string newfilename = GetExportFilename();

                _saveFileDialog = new SaveFileDialog()
                {
                    FileName = newfilename,
                    DefaultExt = ".pqd",
                    Filter = "PQDIF File|*.pqd|All Files|"
                };

                var result = _saveFileDialog.ShowDialog();
                
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    using (FileStream fileStream = (FileStream)_saveFileDialog.OpenFile())
                    {
                        _fileName = fileStream.Name;
                    }
                    BusyWatcher.AddWatch(false, 20000);
                    BusyMessage = ApplicationStrings.ExportData_Exporting_Busy_Message;
                    if (ExportMeterPoint)
                    {
                        new WebServiceResult(
                            new Action<IElveTecService>(a => a.ExportMeterPointDataToPQDif(_fileName, ActiveItem.Id, ClientService.Id)),
                            OnExportCompleted
                            ).BeginExecute();
                    }
                    else if (ExportRange)
                    {
                        new WebServiceResult(
                            new Action<IElveTecService>(a => a.ExportMeterPointDataByRangeToPQDif(_fileName, ActiveItem.Id, FromDate.ToUniversalTime(), ToDate.ToUniversalTime(), ClientService.Id)),
                            OnExportCompleted
                            ).BeginExecute();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Follows the same flow again. The two-part default extension makes the suggested file end
        /// in ".comtrade.zip".
        /// </summary>
        private void ExportComtrade()
        {
            try
            {
                string newfilename = GetExportFilename();

                _saveFileDialog = new SaveFileDialog()
                {
                    FileName = newfilename,
                    DefaultExt = ".comtrade.zip",
                    Filter = "COMTRADE ZIP file|*.comtrade.zip|All Files|"
                };

                var result = _saveFileDialog.ShowDialog();

                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    using (FileStream fileStream = (FileStream)_saveFileDialog.OpenFile())
                    {
                        _fileName = fileStream.Name;
                    }
                    BusyWatcher.AddWatch(false, 20000);
                    BusyMessage = ApplicationStrings.ExportData_Exporting_Busy_Message;
                    if (ExportMeterPoint)
                    {
                        new WebServiceResult(
                            new Action<IElveTecService>(a => a.ExportMeterPointDataToComtrade(_fileName, ActiveItem.Id, ClientService.Id)),
                            OnExportCompleted
                            ).BeginExecute();
                    }
                    else if (ExportRange)
                    {
                        new WebServiceResult(
                            new Action<IElveTecService>(a => a.ExportMeterPointDataByRangeToComtrade(_fileName, ActiveItem.Id, FromDate.ToUniversalTime(), ToDate.ToUniversalTime(), ClientService.Id)),
                            OnExportCompleted
                            ).BeginExecute();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        string GetExportFilename()
        {
            // Example: with ActiveItem named "Feeder A" and no all-data export, the name starts as
            // "Feeder A". With no ActiveItem, or with AllDataToDatabase set, it starts as "Full
            // Export".
            string newname = ActiveItem == null || AllDataToDatabase ? "Full Export" : ActiveItem.Name;			
			
            if (ExportRange)
            {
                newname += string.Format(" from {0}", FromDate.ToString("yyyy-MM-dd"));
                // A time part is added only when the value is not exactly midnight, and seconds
                // are dropped. For example, the default ToDate of 23:59:59 gives " to yyyy-MM-dd
                // 23h59", while a FromDate at 00:00 gives only " from yyyy-MM-dd".
                if (FromDate.Date != FromDate)
                {
                    newname += string.Format(" {0}h{1}", FromDate.ToString("HH"), FromDate.ToString("mm"));
                }
                newname += string.Format(" to {0}", ToDate.ToString("yyyy-MM-dd"));
                if (ToDate.Date != ToDate)
                {
                    newname += string.Format(" {0}h{1}", ToDate.ToString("HH"), ToDate.ToString("mm"));
                }
            }
            else
            {
                // A non-range export is tagged with the current local date instead of a range.
                newname += string.Format(" {0}", DateTime.Now.ToString("yyyy-MM-dd"));
            }

            return FilenameHelper.SanitiseFilename(newname);
        }

        /// <summary>
        /// Errors opening the chosen file are shown to the user and stop this export.
        /// </summary>
        private void ExportDb()
        {           
            string newfilename = GetExportFilename();

            _saveFileDialog = new SaveFileDialog()
            {
                FileName = newfilename,
                DefaultExt = _useJalteNiaFormat ? ".jaltenia.bin.gz" : ".bin.gz",
                Filter = "JALTENIA Binary GZ File|*.jaltenia.bin.gz|Binary GZ File|*.bin.gz|Binary File|*.bin|All Files|"
            };

            var result = _saveFileDialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // This suggested name is replaced by the full path once the file opens. If opening
                // fails, the method returns before any call is made.
                _fileName = newfilename;

                // Unlike the other export routines, only the file opening is wrapped here.
                // Exceptions from the dialog or from starting the call propagate to the caller of
                // Export.
                try
                {
                    using (FileStream fileStream = (FileStream)_saveFileDialog.OpenFile())
                    {
                        _fileName = fileStream.Name;
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.ShowErrorDialog(ex);
                    return;
                }
                BusyWatcher.AddWatch(false, 20000);
                BusyMessage = ApplicationStrings.ExportData_Exporting_Busy_Message;
                // AllDataToDatabase is checked first because it needs no ActiveItem; it is
                // followed by whole-meter-point scope and then range scope. The key, UseNrbf and
                // UseJalteNiaFormat options are passed to the service as their raw field values.
                if (AllDataToDatabase)
                {
                    new WebServiceResult(
                        new Action<IElveTecService>(a => a.ExportAllDataToDbTransfer(_fileName, ClientService.Id, _exportMeterKeys, _useNrbf, _useJalteNiaFormat)),
                        OnExportCompleted
                        ).BeginExecute();
                }
                else if (ExportMeterPoint)
                {
                    new WebServiceResult(
                        new Action<IElveTecService>(a => a.ExportMeterPointDataToDbTransfer(_fileName, ActiveItem.Id, ClientService.Id, _exportMeterKeys, _useNrbf, _useJalteNiaFormat)),
                        OnExportCompleted
                        ).BeginExecute();
                }
                else if (ExportRange)
                {
                    new WebServiceResult(
                        new Action<IElveTecService>(a => a.ExportMeterPointRangeDataToDbTransfer(_fileName, ActiveItem.Id, FromDate.ToUniversalTime(), ToDate.ToUniversalTime(), ClientService.Id, _exportMeterKeys, _useNrbf, _useJalteNiaFormat)),
                        OnExportCompleted
                        ).BeginExecute();
                }
            }            
        }
    }
}
