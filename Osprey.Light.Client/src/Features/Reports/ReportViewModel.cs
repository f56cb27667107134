/*
 * Drives the report screen. On construction it sets the date range to the whole previous month and
 * loads classification standards and report types from the web service as a coroutine, while meter
 * points come straight from the shared registry. The selections and dates feed CanRun, which needs
 * valid dates and a chosen meter point, standard and report type. Run sends those choices as
 * ReportCriteria, with dates in UTC, and on a clean result shows the PDF and flags whether a DOCX
 * came back. SavePDF and SaveDOCX then write the bytes of that last stored result to a file the
 * user picks, so they rely on Run having stored one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using Microsoft.Win32;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Client.Framework.Validation.Attributes;
using Telerik.Windows.Documents.Fixed;

namespace Osprey.Light.Client.Features.Reports
{
    /// <summary>
    /// Shared creation means the container hands out one instance under this contract, so
    /// selections and the last report stay as they are while that instance lives.
    /// </summary>
    [Export("Report.Detail", typeof(ReportViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ReportViewModel : NotifyDataErrorInfoModel
    {
        #region Fields

        private IBusyWatcher _busyWatcher;
        private string _busyMessage;

        private MeterPointRegistry _meterPointRegistry;
        private MeterPoint _selectedMeterPoint;

        private BindableCollection<ClassificationStandard> _classificationStandards;
        private ClassificationStandard _selectedClassificationStandard;

        private BindableCollection<ReportType> _reportTypes;
        private ReportType _selectedReportType;

        private DateTime _dateFrom;
        private DateTime _dateTo;

        private PdfDocumentSource _pdf;

        /// <summary>
        /// Last response stored by Run; the save methods read their file names and bytes from it.
        /// </summary>
        private ReportResult _reportResult;

        private bool _isDone;
        private bool _hasDOCX;

        /// <summary>
        /// Sent as RenderDOCX to ask the server for a Word rendering; HasDOCX records whether one
        /// actually came back.
        /// </summary>
        private bool _requireDOCX;

        private bool _isConsumptionSummaryReport;

        #endregion

        [ImportingConstructor]
        public ReportViewModel(IBusyWatcher busyWatcher, MeterPointRegistry meterPointRegistry)
        {
            // Injects this instance's imports from the container before the constructor makes its
            // own assignments.
            IoC.BuildUp(this);

            DisplayName = ApplicationStrings.Report_Title;
            BusyWatcher = busyWatcher;
            MeterPointRegistry = meterPointRegistry;

            // Starts the loading coroutine without waiting for it, so the standard and report type
            // lists stay null until their web calls return.
            PopulateControls().Run();
        }

        public MeterPointRegistry MeterPointRegistry
        {
            get { return _meterPointRegistry; }
            set
            {
                _meterPointRegistry = value;
            }
        }

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set
            {
                _busyWatcher = value;
                NotifyOfPropertyChange(() => BusyWatcher);
            }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        public BindableCollection<MeterPoint> MeterPoints
        {
            // Exposes the registry's own collection, so the list follows changes made to it
            // elsewhere.
            get { return MeterPointRegistry.MeterPoints; }
        }

        public MeterPoint SelectedMeterPoint
        {
            get { return _selectedMeterPoint; }
            set
            {
                _selectedMeterPoint = value;
                NotifyOfPropertyChange(() => SelectedMeterPoint);
                // CanRun reads this selection, so it is re-notified here; each setter CanRun
                // depends on follows the same pattern.
                NotifyOfPropertyChange(() => CanRun);
            }
        }

        #region Classification Standard
        public BindableCollection<ClassificationStandard> ClassificationStandards
        {
            get { return _classificationStandards; }
            set
            {
                _classificationStandards = value;
                NotifyOfPropertyChange(() => ClassificationStandards);
            }
        }

        public ClassificationStandard SelectedClassificationStandard
        {
            get { return _selectedClassificationStandard; }
            set
            {
                _selectedClassificationStandard = value;
                NotifyOfPropertyChange(() => SelectedClassificationStandard);
                NotifyOfPropertyChange(() => CanRun);
            }
        }
        #endregion
        
        #region Report Types
        public BindableCollection<ReportType> ReportTypes
        {
            get { return _reportTypes; }
            set
            {
                _reportTypes = value;
                NotifyOfPropertyChange(() => ReportTypes);
            }
        }

        public ReportType SelectedReportType
        {
            get { return _selectedReportType; }
            set
            {
                _selectedReportType = value;

                // Only the report type with Id 8 sets IsConsumptionSummaryReport, and every other
                // type, or none, clears it.
                if (_selectedReportType != null && _selectedReportType.Id == 8)
                {
                    IsConsumptionSummaryReport = true;
                }
                else
                {
                    IsConsumptionSummaryReport = false;
                }
               

                NotifyOfPropertyChange(() => SelectedReportType);
                NotifyOfPropertyChange(() => CanRun);
            }
        }

        // Determines fixed dates for the Consumptions Summary Report
        public bool IsConsumptionSummaryReport
        {
            get { return _isConsumptionSummaryReport; }
            set
            {
                _isConsumptionSummaryReport = value;

                // Leaving the summary report strips the time of day from both dates, e.g. 14:30 on
                // a day becomes midnight of that day; the assignments go through the setters, so
                // validation and CanRun are refreshed too.
                if (!_isConsumptionSummaryReport)
                {
                    this.DateFrom = this.DateFrom.Date;
                    this.DateTo = this.DateTo.Date;
                }

                NotifyOfPropertyChange(() => IsConsumptionSummaryReport);
                
            }
        }

        #endregion

        [CustomRequired]
        [FromDateBeforeToDate]
        public DateTime DateFrom
        {
            get { return _dateFrom; }
            set
            {
                _dateFrom = value;
                // Both dates are revalidated because FromDateBeforeToDate compares them, so
                // changing one can raise or clear the other's error.
                this.ValidateNotifyOfPropertyChange(() => DateFrom);
                this.ValidateNotifyOfPropertyChange(() => DateTo);
                NotifyOfPropertyChange(() => CanRun);
            }
        }

        [CustomRequired]
        [FromDateBeforeToDate]
        public DateTime DateTo
        {
            get { return _dateTo; }
            set
            {
                _dateTo = value;
                this.ValidateNotifyOfPropertyChange(() => DateFrom);
                this.ValidateNotifyOfPropertyChange(() => DateTo);
                NotifyOfPropertyChange(() => CanRun);
            }
        }

        public bool CanRun
        {
            get
            {
                // IsValid comes from the validation base class, whose state the date setters
                // refresh, so a missing or inverted range keeps Run disabled.
                return IsValid && SelectedMeterPoint != null && SelectedClassificationStandard != null && SelectedReportType != null;
            }
        }

        public bool RequireDOCX
        {
            get { return _requireDOCX; }
            set
            {
                _requireDOCX = value;
                NotifyOfPropertyChange(() => RequireDOCX);
            }
        }

        public bool HasDOCX
        {
            get { return _hasDOCX; }
            set
            {
                _hasDOCX = value;
                NotifyOfPropertyChange(() => HasDOCX);
            }
        }

        public PdfDocumentSource PDF
        {
            get { return _pdf; }
            set
            {
                _pdf = value;
                NotifyOfPropertyChange(() => PDF);
            }
        }

        public bool IsDone
        {
            get { return _isDone; }
            set
            {
                _isDone = value;
                NotifyOfPropertyChange(() => IsDone);
            }
        }

        public void Run()
        {
            // Run expects CanRun to hold: the selected standard, meter point and report type are
            // read without null checks.
            ReportCriteria criteria = new ReportCriteria();

            criteria.ClassificationStandardType = SelectedClassificationStandard.Type;

            // Local dates are converted to UTC before sending, so local midnight reaches the
            // server as the matching UTC instant.
            criteria.DateFrom = DateFrom.ToUniversalTime();
            criteria.DateTo = DateTo.ToUniversalTime();

            criteria.MeterPoint = SelectedMeterPoint;
            criteria.ReportType = SelectedReportType;
            criteria.RenderDOCX = RequireDOCX;

            // Clearing these first hides the previous result while the new request is pending.
            IsDone = false;
            HasDOCX = false;

            BusyMessage = ApplicationStrings.Report_Running_Busy_Message;
            // The watch added here is removed first thing in the completion callback, whatever the
            // outcome, so the busy state ends with every response.
            BusyWatcher.AddWatch();
            new WebServiceResult<ReportResult>(
                s => s.RunReport(criteria),
                e =>
                {
                    BusyWatcher.RemoveWatch();
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        // The result is stored before its flags are checked, so the save methods
                        // see the latest successful response even when it carried an error or no
                        // data.
                        _reportResult = e.Result;

                        // The flags are tested in order: an error outranks no data, which outranks
                        // not enough data, and only a result with none of them set reaches the
                        // viewer.
                        if (e.Result.HasError)
                        {
                            TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.Report_Message_Error, ApplicationStrings.OkButton);
                        }
                        else if (e.Result.NoData)
                        {
                            TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.Report_Message_NoData, ApplicationStrings.OkButton);
                        }
                        else if (e.Result.NotEnoughData)
                        {
                            TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.Report_Message_NotEnoughData, ApplicationStrings.OkButton);
                        }
                        else
                        {
                            // The PDF bytes are wrapped in a memory stream for the viewer; HasDOCX
                            // is true only when the response includes DOCX bytes.
                            PDF = new PdfDocumentSource(new MemoryStream(e.Result.PDF));
                            HasDOCX = e.Result.DOCX != null;
                            IsDone = true;
                        }
                    }
                }).BeginExecute(null);
        }

        public void SavePDF()
        {
            SaveFileDialog dialog = new SaveFileDialog();

            // The name joins the report's suggested PDF file name with today's date in yyyy-MM-dd
            // form, then passes through SanitiseFilename before being offered.
            dialog.FileName = FilenameHelper.SanitiseFilename(string.Format("{0}-{1}", _reportResult.PDF_FileName, DateTime.Now.ToString("yyyy-MM-dd")));
            dialog.DefaultExt = ".pdf";
            dialog.Filter = "PDF File|*.pdf|All Files|";

            // The dialog is modal to the main window, and only a true result goes on to write the
            // file.
            bool? result = dialog.ShowDialog(System.Windows.Application.Current.MainWindow);

            if (result.Value)
            {
                // The whole byte array is written from offset zero, and the using block disposes
                // the stream even if the write throws.
                using (FileStream stream = (FileStream)dialog.OpenFile())
                {
                    stream.Write(_reportResult.PDF, 0, _reportResult.PDF.Length);
                    stream.Flush();
                    stream.Close();
                }
            }
        }

        public void SaveDOCX()
        {
            SaveFileDialog dialog = new SaveFileDialog();

            // Mirrors SavePDF but takes the DOCX file name and bytes, which the view offers once
            // HasDOCX is set.
            dialog.FileName = FilenameHelper.SanitiseFilename(string.Format("{0}-{1}", _reportResult.DOCX_FileName, DateTime.Now.ToString("yyyy-MM-dd")));
            // The DOCX bytes are offered under a DOCX extension and filter.
            dialog.DefaultExt = ".docx";
            dialog.Filter = "Word Document|*.docx|All Files|";

            bool? result = dialog.ShowDialog(System.Windows.Application.Current.MainWindow);

            if (result.Value)
            {
                using (FileStream stream = (FileStream)dialog.OpenFile())
                {
                    stream.Write(_reportResult.DOCX, 0, _reportResult.DOCX.Length);
                    stream.Flush();
                    stream.Close();
                }
            }
        }

        private IEnumerable<IResult> PopulateControls()
        {
            // Set default values
            DateTime dateTimeNow = DateTime.Now;
            // Defaults to the whole previous month: AddMonths(-1) moves into the prior month,
            // rolling January back to December of the previous year, DateFrom is day 1 of that
            // month, and DateTo is one month later minus a day, its last day, e.g. the 28th or
            // 29th for February.
            DateTime lastMonth = dateTimeNow.AddMonths(-1);
            DateFrom = new DateTime(lastMonth.Year, lastMonth.Month, 1);
            DateTo = DateFrom.AddMonths(1).AddDays(-1);

            // Get all the needed values from the server
            BusyMessage = ApplicationStrings.Report_Initialising_Busy_Message;
            BusyWatcher.AddWatch();

            // The error variable is shared with each callback, and a coroutine resumes only after
            // the yielded call completes, so the checks below see that call's error.
            Exception error = null;
            yield return new WebServiceResult<List<ClassificationStandard>>(
                                    s => s.ListClassificationStandards(),
                                    e =>
                                    {
                                        error = e.Error;
                                        if (error == null)
                                        {
                                            // Standards named unclassified, in any letter case,
                                            // are left out of the list.
                                            ClassificationStandards = new BindableCollection<ClassificationStandard>(e.Result.Where(c => c.Name.ToLower() != "unclassified"));
                                        }
                                    });

            // On failure the watch is released before stopping, because the final RemoveWatch
            // below would not be reached.
            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            yield return new WebServiceResult<List<ReportType>>(
                                    s => s.GetReportTypes(),
                                    e =>
                                    {
                                        error = e.Error;
                                        if (error == null)
                                        {
                                            ReportTypes = new BindableCollection<ReportType>(e.Result);
                                        }
                                    });

            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }
            // Reached only when both calls succeeded, and it balances the AddWatch made at the
            // start.
            BusyWatcher.RemoveWatch();
        }
    }
}
