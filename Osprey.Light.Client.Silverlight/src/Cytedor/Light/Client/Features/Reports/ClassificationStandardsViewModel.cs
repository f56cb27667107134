/*
 * Backs a report screen that loads classification standards and report types from web services,
 * takes a meter point, standard, report type and date range from the user, and asks the report
 * service to render the report. A coroutine started by the constructor fills both lists and sets a
 * default date range. Run builds a ReportCriteria with UTC dates and, on a good reply, exposes the
 * PDF and whether a DOCX came back. SavePDF and SaveDOCX write bytes from the reply that Run
 * stored in _reportResult, so they depend on Run having stored a result first. The
 * FromDateBeforeToDate attribute checks the two dates together, and CanRun combines that validity
 * with the three selections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataAccess.Silverlight;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Reporting;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Fixed;
using MessageBox = System.Windows.MessageBox;
using Osprey.Light.Client.Framework.Validation.Attributes;

namespace Osprey.Light.Client.Features.Reports
{
    /// <summary>
    /// Exported to MEF under the contract name Report.Detail; NonShared gives each import its own
    /// instance, so selections and results are not shared between screens.
    /// </summary>
    [Export("Report.Detail", typeof (ReportViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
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
        /// Last reply from the report service, stored even when it signals an error or no data; the
        /// save methods read its bytes and file names.
        /// </summary>
        private ReportResult _reportResult;
        private bool _isDone;
        private bool _hasDOCX;
        private bool _requireDOCX;
        private bool _isConsumptionSummaryReport;

        #endregion

        [ImportingConstructor]
        public ReportViewModel(IBusyWatcher busyWatcher, MeterPointRegistry meterPointRegistry)
        {
            // Fills property imports on this instance from the Caliburn container before the
            // assignments below run.
            Caliburn.Micro.IoC.BuildUp(this);

            DisplayName = ApplicationStrings.Report_Title;
            BusyWatcher = busyWatcher;
            MeterPointRegistry = meterPointRegistry;

            // Starts the loading coroutine without waiting for it, so the constructor returns
            // before any reply and both lists start out null, filling in later through their
            // change notifications.
            PopulateControls().Run(null, null);
        }

        #region Properties

        public MeterPointRegistry MeterPointRegistry
        {
            get { return _meterPointRegistry; }
            set { _meterPointRegistry = value; }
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

        #region Report Input

        public BindableCollection<MeterPoint> MeterPoints
        {
            // Passes the registry's collection straight through, so this list is the same object
            // held by the injected MeterPointRegistry.
            get { return MeterPointRegistry.MeterPoints; }
        }
        public MeterPoint SelectedMeterPoint
        {
            get { return _selectedMeterPoint; }
            set
            {
                _selectedMeterPoint = value;
                NotifyOfPropertyChange(() => SelectedMeterPoint);
                // Each selection setter also raises CanRun, the Caliburn guard for Run, so the
                // command is re-evaluated whenever an input changes.
                NotifyOfPropertyChange(() => CanRun);
            }
        }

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

                // Report type 8 is the only one treated as a consumption summary; every other type
                // clears the flag. A null value also clears the flag.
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

        public bool IsConsumptionSummaryReport
        {
            get { return _isConsumptionSummaryReport; }
            set
            {
                _isConsumptionSummaryReport = value;

                // Leaving summary mode truncates both dates to midnight, so 14:30 on a day becomes
                // 00:00 of that day; each assignment goes through the date setters and is
                // revalidated.
                if (!_isConsumptionSummaryReport)
                {
                    DateFrom = DateFrom.Date;
                    DateTo = DateTo.Date;
                }

                NotifyOfPropertyChange(() => IsConsumptionSummaryReport);
            }
        }

        [CustomRequired]
        [FromDateBeforeToDate]
        public DateTime DateFrom
        {
            get { return _dateFrom; }
            set
            {
                _dateFrom = value;
                // Both dates are revalidated because the rule spans them, so moving DateFrom can
                // raise or clear an error shown on DateTo as well.
                ValidateNotifyOfPropertyChange(() => DateFrom);
                ValidateNotifyOfPropertyChange(() => DateTo);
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
                // Same pairing as in DateFrom, for the same reason.
                ValidateNotifyOfPropertyChange(() => DateFrom);
                ValidateNotifyOfPropertyChange(() => DateTo);
                NotifyOfPropertyChange(() => CanRun);
            }
        }

        public bool CanRun
        {
            // IsValid comes from the validation base class, so any date error disables Run even
            // when all three selections are made.
            get { return IsValid && SelectedMeterPoint != null && SelectedClassificationStandard != null && SelectedReportType != null; }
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

        #endregion

        #region Report Output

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

        #endregion

        #endregion
        
        public void Run()
        {
            ReportCriteria criteria = new ReportCriteria();
            criteria.ClassificationStandardType = SelectedClassificationStandard.Type;

            bool isLocalTime = System.TimeZoneInfo.Local.IsDaylightSavingTime(criteria.DateFrom);
            // ToUniversalTime treats values not marked UTC as local time, so the service gets the
            // range shifted by the local offset; in a UTC+2 zone, midnight becomes 22:00 of the
            // previous day.
            criteria.DateFrom = DateFrom.ToUniversalTime();
            criteria.DateTo = DateTo.ToUniversalTime();

            criteria.MeterPoint = SelectedMeterPoint;
            criteria.ReportType = SelectedReportType;
            criteria.RenderDOCX = RequireDOCX;

            // Cleared before the call so the output reads as not ready while the new report runs;
            // it becomes true only at the end of the success path.
            IsDone = false;
            BusyMessage = ApplicationStrings.Report_Running_Busy_Message;
            // The callback removes this watch as its first step, so every reply, including a
            // failed one, clears it.
            BusyWatcher.AddWatch(false, 20000);
            new WebServiceResult<ReportServiceClient, RunReportCompletedEventArgs>(s => s.RunReportAsync(criteria),
                e =>
                    {
                        BusyWatcher.RemoveWatch();

                        // When this returns false, nothing below runs and IsDone stays false.
                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            // Stored before the result checks, so an error or no-data reply still
                            // replaces the result that the save methods read.
                            _reportResult = e.Result;

                            // The three flags are checked in this order, and the first one that is
                            // set shows its alert and returns, leaving IsDone false and the
                            // previous PDF and HasDOCX values in place.
                            if (e.Result.HasError)
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.Report_Message_Error, ApplicationStrings.OkButton);
                                return;
                            }
                            if (e.Result.NoData)
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.Report_Message_NoData, ApplicationStrings.OkButton);
                                return;
                            }
                            if (e.Result.NotEnoughData)
                            {
                                TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.Report_Message_NotEnoughData, ApplicationStrings.OkButton);
                                return;
                            }

                            PDF = new PdfDocumentSource(new System.IO.MemoryStream(e.Result.PDF));
                            // Follows whether DOCX bytes came back, not whether RequireDOCX was
                            // set.
                            HasDOCX = e.Result.DOCX != null;
                            IsDone = true;
                        }
                    }).BeginExecute(null);
        }

        public void SavePDF()
        {
            // The suggested name joins the server's file name with today's date as yyyy-MM-dd, for
            // example Usage-yyyy-MM-dd, and then passes through SanitiseFilename.
            var dialog = new SaveFileDialog
                             {
                                 DefaultFileName = FilenameHelper.SanitiseFilename(
                                     string.Format("{0}-{1}", _reportResult.PDF_FileName,
                                                   DateTime.Now.ToString("yyyy-MM-dd"))),
                                 DefaultExt = ".pdf",
                                 Filter = "PDF File|*.pdf|All Files|"
                             };

            // ShowDialog returns a nullable bool, and only an explicit true writes the whole PDF
            // array from the stored result, so cancelling writes nothing.
            if (dialog.ShowDialog(Application.Current.MainWindow) == true)
            {
                using (System.IO.FileStream fs = dialog.OpenFile() as System.IO.FileStream)
                {
                    fs.Write(_reportResult.PDF, 0, _reportResult.PDF.Length);
                    fs.Flush();
                    fs.Close();
                }
            }
        }

        public void SaveDOCX()
        {
            // Mirrors SavePDF but uses the DOCX name and bytes of the stored result, whose
            // presence Run exposes through HasDOCX.
            var dialog = new SaveFileDialog
                             {
                                 DefaultFileName = FilenameHelper.SanitiseFilename(
                                     string.Format("{0}-{1}", _reportResult.DOCX_FileName,
                                                   DateTime.Now.ToString("yyyy-MM-dd"))),
                                 DefaultExt = ".docx",
                                 Filter = "DOCX File|*.docx|All Files|"
                             };
            if (dialog.ShowDialog(Application.Current.MainWindow) == true)
            {
                using (System.IO.FileStream fs = dialog.OpenFile() as System.IO.FileStream)
                {
                    fs.Write(_reportResult.DOCX, 0, _reportResult.DOCX.Length);
                    fs.Flush();
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Runs as a Caliburn coroutine: each yielded WebServiceResult makes its call, and the
        /// enumerator resumes once that call completes, so the code after each yield sees the error
        /// captured by its callback.
        /// </summary>
        private IEnumerable<IResult> PopulateControls()
        {
            DateTime now = DateTime.Now;
            DateTime oneMonthBack = now.AddMonths(-1);

            // Defaults to the whole previous month, from the 1st of last month to the day before
            // the 1st of this month, so a run in March covers all of February including its last
            // day; in January, AddMonths(-1) also moves the year back to December. DateFrom is set
            // while DateTo is still MinValue, which the validator's order check skips.
            DateFrom = new DateTime(oneMonthBack.Year, oneMonthBack.Month, 1);
            DateTo = DateFrom.AddMonths(1).AddDays(-1);

            BusyMessage = ApplicationStrings.Report_Initialising_Busy_Message;
            BusyWatcher.AddWatch(false, 20000);

            // Shared by both callbacks; each one overwrites it with its own reply's error.
            Exception error = null;
            yield return new WebServiceResult<MeterPointEventServiceClient, ListClassificationStandardsCompletedEventArgs>(
                s => s.ListClassificationStandardsAsync(),
                e =>
                    {
                        error = e.Error;
                        if (error == null)
                        {
                            // Drops any standard whose lower-cased name is unclassified, so
                            // Unclassified and UNCLASSIFIED are removed as well.
                            ClassificationStandards =
                                new BindableCollection<ClassificationStandard>(
                                    e.Result.Where(c => c.Name.ToLower() != "unclassified"));
                        }
                    });

            // A failure here ends the coroutine before report types are requested, so the watch is
            // removed here because the final RemoveWatch is not reached.
            if (!ErrorHelper.EnsureExecuteOK(error))
            {
                BusyWatcher.RemoveWatch();
                yield break;
            }

            yield return new WebServiceResult<ReportServiceClient, GetReportTypesCompletedEventArgs>(
                 s => s.GetReportTypesAsync(),
                 e =>
                 {
                     error = e.Error;
                     if (error == null)
                     {
                         ReportTypes = new BindableCollection<ReportType>(e.Result);
                     }
                 });

            // Unlike the first call, a failure here does not end the sequence, so the busy watch
            // is removed either way and ReportTypes stays null.
            ErrorHelper.EnsureExecuteOK(error);

            BusyWatcher.RemoveWatch();
        }
    }

    /// <summary>
    /// Presence of FromDateBeforeToDate means that the class is validated
    /// - Validates both DateFrom and DateTo
    /// </summary>
    public class FromDateBeforeToDate : System.ComponentModel.DataAnnotations.ValidationAttribute
    {
        protected override System.ComponentModel.DataAnnotations.ValidationResult IsValid(object value, System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // Reads both dates from the ReportViewModel being validated, so the same rule placed
            // on DateFrom and DateTo checks the pair, and the error is attached to whichever
            // member is being validated.
            var viewModel = validationContext.ObjectInstance as ReportViewModel;
            // A DateTo still at MinValue, as during construction, skips the order check; otherwise
            // a DateFrom later than DateTo fails.
            if (viewModel.DateTo != DateTime.MinValue && viewModel.DateFrom > viewModel.DateTo)
            {
                return new System.ComponentModel.DataAnnotations.ValidationResult(
                    string.Format(ApplicationStrings.Report_DateFrom_Before_DateTo_Validation_Message,
                                  ApplicationStrings.Report_DateFrom_Label_Content,
                                  ApplicationStrings.Report_DateTo_Label_Content),
                    new[] { validationContext.MemberName });
            }
            // The limit counts fractional days, so a span of exactly 180 days passes and 180 days
            // plus one hour fails; a negative span, including one against a MinValue DateTo, never
            // triggers this check.
            if ((viewModel.DateTo - viewModel.DateFrom).TotalDays > 180)
            {
                return new System.ComponentModel.DataAnnotations.ValidationResult(
                    string.Format(ApplicationStrings.Report_DateRange_Limit_Validation_Message, 180,
                                  (viewModel.DateTo - viewModel.DateFrom).TotalDays),
                    new[] { validationContext.MemberName });
            }

            return System.ComponentModel.DataAnnotations.ValidationResult.Success;
        }
    }
}
