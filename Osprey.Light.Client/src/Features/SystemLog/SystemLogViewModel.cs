/*
 * Shows server log entries for a time window that starts at DateFrom and runs for Days, Hours and
 * Minutes, paging them in blocks of 5000 rows. LoadEvents first asks the service for the row count
 * in that window, and that count decides whether one page or everything is loaded. First,
 * Previous, Next and Last then move StartLoadedRows and reload through LoadLogEntries, whose
 * callback replaces LogEntriesCollection and enables navigation. The Can* properties gate the
 * bound buttons and are re-raised by hand after each load or grid selection change. Selected grid
 * rows can be copied to the clipboard as indented XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using ApplicationStrings = Osprey.Light.Client.Assets.Resources.ApplicationStrings;

namespace Osprey.Light.Client.Features.SystemLog
{
    /// <summary>
    /// Shared creation policy means every importer of "SystemLog.Detail" gets the same instance, so
    /// the loaded entries and paging position survive navigation away and back.
    /// </summary>
    [Export("SystemLog.Detail", typeof (SystemLogViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SystemLogViewModel : Screen
    {
        /// <summary>
        /// Page size in rows. It is passed as the first argument to the service, shifts
        /// StartLoadedRows in the pager, and sets the count above which paging is used instead of a
        /// single full load.
        /// </summary>
        private const int _skipCount = 5000;

        /// <summary>
        /// Assigned in OnViewAttached; the grid-related members read the grid's selection directly
        /// from this view.
        /// </summary>
        private SystemLogView _view;

        [ImportingConstructor]
        public SystemLogViewModel()
        {
            DisplayName = ApplicationStrings.SystemLog_Banner;
        }

        /// <summary>
        /// Each page load replaces the whole collection rather than adding to it, so the setter's
        /// notification is what refreshes the grid.
        /// </summary>
        public BindableCollection<LogEntry> LogEntriesCollection
        {
            get { return _logEntriesCollection; }
            set
            {
                _logEntriesCollection = value;
                NotifyOfPropertyChange(() => LogEntriesCollection);
            }
        }

        /// <summary>
        /// NonShared import gives this view model its own busy watcher; LoadLogEntries adds a watch
        /// and the load callback removes it.
        /// </summary>
        [Import(RequiredCreationPolicy = CreationPolicy.NonShared)]
        public IBusyWatcher Busy { get; set; }

        [Import]
        public OspreyAuthenticationService AuthenticationService { get; set; }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        public bool IsNavigationEnabled
        {
            get { return _isNavigationEnabled; }
            set
            {
                _isNavigationEnabled = value;
                NotifyOfPropertyChange(() => IsNavigationEnabled);
            }
        }

        /// <summary>
        /// Also raises CanLoadEvents because that guard depends only on whether a date is set.
        /// </summary>
        public DateTime? DateFrom
        {
            get { return _dateFrom; }
            set
            {
                _dateFrom = value;
                NotifyOfPropertyChange(() => DateFrom);
                NotifyOfPropertyChange(() => CanLoadEvents);
            }
        }

        public bool CanLoadEvents
        {
            get { return DateFrom.HasValue; }
        }

        /// <summary>
        /// True when at least one grid row is selected; it reads the live grid selection from the
        /// attached view.
        /// </summary>
        public bool CanCopyToClipboard
        {
            get { return _view.SysLogsGrid.SelectedItems.Cast<object>().Any(); }
        }

        public bool CanSelectAll
        {
            get { return LogEntriesCollection.Any(); }
        }

        /// <summary>
        /// Rows are numbered from 1, so any start above 1 means there is an earlier page.
        /// </summary>
        public bool CanFirst
        {
            get { return IsNavigationEnabled && StartLoadedRows > 1; }
        }

        public bool CanPrevious
        {
            get { return IsNavigationEnabled && StartLoadedRows > 1; }
        }

        /// <summary>
        /// True while rows remain beyond the current page, e.g. total 12000 with start 1 gives
        /// 12000 - 5001 &gt; 0, but with start 7001 gives -1.
        /// </summary>
        public bool CanNext
        {
            get { return IsNavigationEnabled && TotalAvailableRows - (StartLoadedRows + _skipCount) > 0; }
        }

        public bool CanLast
        {
            get { return IsNavigationEnabled && TotalAvailableRows - (StartLoadedRows + _skipCount) > 0; }
        }

        /// <summary>
        /// Days, Hours and Minutes are offsets added to DateFrom to form the end of the queried
        /// window; Days starts at 1.
        /// </summary>
        public int Days
        {
            get { return _days; }
            set
            {
                _days = value;
                NotifyOfPropertyChange(() => Days);
            }
        }

        public int Hours
        {
            get { return _hours; }

            set
            {
                _hours = value;
                NotifyOfPropertyChange(() => Hours);
            }
        }

        public int Minutes
        {
            get { return _minutes; }

            set
            {
                _minutes = value;
                NotifyOfPropertyChange(() => Minutes);
            }
        }

        /// <summary>
        /// Also derives EndLoadedRows, capped at the total. For example, with 12000 rows and start
        /// 10001, the end is 15000, capped to 12000. TotalAvailableRows must therefore be set
        /// before this property.
        /// </summary>
        public int StartLoadedRows
        {
            get { return _startLoadedRows; }
            set
            {
                _startLoadedRows = value;
                EndLoadedRows = _startLoadedRows + _skipCount - 1;
                if (EndLoadedRows > TotalAvailableRows)
                {
                    EndLoadedRows = TotalAvailableRows;
                }

                NotifyOfPropertyChange(() => StartLoadedRows);
            }
        }

        public int EndLoadedRows
        {
            get { return _endLoadedRows; }
            set
            {
                _endLoadedRows = value;
                NotifyOfPropertyChange(() => EndLoadedRows);
            }
        }

        public int TotalAvailableRows
        {
            get { return _totalAvailableRows; }
            set
            {
                _totalAvailableRows = value;
                NotifyOfPropertyChange(() => TotalAvailableRows);
            }
        }

        public bool ShowPager
        {
            get { return _showPager; }
            set
            {
                _showPager = value;
                NotifyOfPropertyChange(() => ShowPager);
            }
        }

        /// <summary>
        /// Called from the grid's selection event so the copy button's enabled state follows the
        /// selection.
        /// </summary>
        public void GridSelectionChanged(SelectionChangeEventArgs e)
        {
            NotifyOfPropertyChange(() => CanCopyToClipboard);
            NotifyOfPropertyChange(() => CanSelectAll);
        }

        public void SelectAll()
        {
            _view.SysLogsGrid.SelectAll();
            NotifyOfPropertyChange(() => CanCopyToClipboard);
            NotifyOfPropertyChange(() => CanSelectAll);
        }

        /// <summary>
        /// Writes one LogEntry element per selected row, with every field passed through
        /// CleanInvalidXmlChars so control characters in messages or stack traces cannot break the
        /// XML writer.
        /// </summary>
        public void CopyToClipboard()
        {
            var sb = new StringBuilder();
            // OmitXmlDeclaration keeps the XML header out of the copied text even though
            // WriteStartDocument is called.
            var settings = new XmlWriterSettings
                {
                    Indent = true,
                    IndentChars = "\t",
                    NewLineOnAttributes = false,
                    OmitXmlDeclaration = true
                };
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("LogEntries");

                foreach (var item in _view.SysLogsGrid.SelectedItems.Cast<LogEntry>().ToList())
                {
                    writer.WriteStartElement("LogEntry");
                    writer.WriteStartElement("DateLoggedLocal");
                    // The local time and the UTC time are both written with microsecond precision,
                    // so the copied rows keep their exact ordering.
                    writer.WriteString(CleanInvalidXmlChars(item.DateLoggedUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
                    // WriteFullEndElement writes an explicit closing tag even when the value is
                    // empty, so blank fields appear as open and close tags rather than
                    // self-closing elements.
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("DateLoggedUtc");
                    writer.WriteString(CleanInvalidXmlChars(item.DateLoggedUtc.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("LogLevel");
                    writer.WriteString(CleanInvalidXmlChars(item.LogLevel));
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("LogMessage");
                    writer.WriteString(CleanInvalidXmlChars(item.LogMessage));
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("ExceptionMessage");
                    writer.WriteString(CleanInvalidXmlChars(item.ExceptionMsg));
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("StackTrace");
                    writer.WriteString(CleanInvalidXmlChars(item.StackTrace));
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("Logger");
                    writer.WriteString(CleanInvalidXmlChars(item.Logger));
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("ThreadName");
                    writer.WriteString(CleanInvalidXmlChars(item.ThreadName));
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("MachineName");
                    writer.WriteString(CleanInvalidXmlChars(item.MachineName));
                    writer.WriteFullEndElement();
                    writer.WriteStartElement("Username");
                    writer.WriteString(CleanInvalidXmlChars(item.Username));
                    writer.WriteFullEndElement();
                    // Closes the LogEntry element opened at the top of the loop.
                    writer.WriteFullEndElement();
                }

                writer.WriteEndDocument();
                writer.Close();
            }

            // The writer is disposed above, so the StringBuilder holds the complete document by
            // this point.
            Clipboard.SetText(sb.ToString());
        }

        public void First()
        {
            StartLoadedRows = 1;
            LoadLogEntries(_skipCount, 0);
        }

        /// <summary>
        /// Steps back one page and clamps at 1. For example, start 5001 becomes 1 and the service
        /// is asked to skip 0 rows.
        /// </summary>
        public void Previous()
        {
            StartLoadedRows = StartLoadedRows - _skipCount;

            if (StartLoadedRows < 1)
            {
                StartLoadedRows = 1;
            }

            LoadLogEntries(_skipCount, StartLoadedRows - 1);
        }

        /// <summary>
        /// Steps forward one page. If that passes the total, it jumps to the final page instead,
        /// e.g. start 5001 with 12000 rows becomes 10001 and skips 10000.
        /// </summary>
        public void Next()
        {
            StartLoadedRows = StartLoadedRows + _skipCount;

            if (StartLoadedRows > TotalAvailableRows)
            {
                Last();
            }
            else
            {
                LoadLogEntries(_skipCount, StartLoadedRows - 1);
            }
        }

        /// <summary>
        /// Places the last page so it ends at the total, e.g. 12000 rows gives start 7001, skip
        /// 7000, and rows 7001 to 12000.
        /// </summary>
        public void Last()
        {
            StartLoadedRows = TotalAvailableRows - _skipCount + 1;
            LoadLogEntries(_skipCount, StartLoadedRows - 1);
        }

        /// <summary>
        /// Loads up to 250000 rows from the beginning in one request; the count callback uses this
        /// when the total fits in one page.
        /// </summary>
        public void LoadAll()
        {
            try
            {
                LogEntriesCollection.Clear();
                LoadLogEntries(250000, 0);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Starts by fetching the row count only; the count callback then triggers the actual page
        /// load.
        /// </summary>
        public void LoadEvents()
        {
            try
            {
                if (!DateFrom.HasValue)
                {
                    TelerikWindowManager.Alert(
                        ApplicationStrings.Information,
                        ApplicationStrings.SelectDateFrom,
                        ApplicationStrings.OkButton);

                    return;
                }

                NotifyOfPropertyChange(() => CanSelectAll);
                Coroutine.BeginExecute(GetCountLogEntriesCoroutine().GetEnumerator());
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        private string CleanInvalidXmlChars(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            // From xml spec valid chars: 
            // #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]     
            // any Unicode character, excluding the surrogate blocks, FFFE, and FFFF. 
            string re = @"[^\u0009\u000A\u000D\u0020-\uD7FF\uE000-\uFFFD\uD800-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]";
            // The first alternative removes any character outside the listed ranges. The second
            // removes a high surrogate not followed by a low surrogate, and the third removes a
            // low surrogate not preceded by a high surrogate.
            return Regex.Replace(text, re, "");
        }

        /// <summary>
        /// Builds the window end from DateFrom plus the offsets, converts both bounds to UTC, and
        /// passes the page size and the number of rows before the page to the service.
        /// </summary>
        private IEnumerable<IResult> GetLogEntriesCoroutine(int first, int skip)
        {
            DateTime dateTo = DateFrom.Value;
            dateTo = dateTo.AddDays(Days);
            dateTo = dateTo.AddHours(Hours);
            dateTo = dateTo.AddMinutes(_minutes);

            yield return new WebServiceResult<List<LogEntry>>(
                a => a.GetLogEntries(first, skip, DateFrom.Value.ToUniversalTime(), dateTo.ToUniversalTime()),
                e =>
                    {
                        // Removes the watch added in LoadLogEntries before checking for errors, so
                        // the busy indicator clears even when the call fails.
                        Busy.RemoveWatch();
                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            LogEntriesCollection = new BindableCollection<LogEntry>(e.Result);
                            NotifyOfPropertyChange(() => CanSelectAll);
                            // Paging is enabled only when something was returned and fewer rows
                            // came back than the window holds; a single full load disables it.
                            if (LogEntriesCollection.Any() && LogEntriesCollection.Count < TotalAvailableRows)
                            {
                                IsNavigationEnabled = true;
                            }
                            else
                            {
                                IsNavigationEnabled = false;
                            }

                            NotifyOfPropertyChange(() => CanFirst);
                            NotifyOfPropertyChange(() => CanPrevious);
                            NotifyOfPropertyChange(() => CanNext);
                            NotifyOfPropertyChange(() => CanLast);
                        }
                    });
        }

        /// <summary>
        /// Uses the same window calculation as GetLogEntriesCoroutine, so the count and the pages
        /// describe the same rows.
        /// </summary>
        private IEnumerable<IResult> GetCountLogEntriesCoroutine()
        {
            DateTime dateTo = DateFrom.Value;
            dateTo = dateTo.AddDays(Days);
            dateTo = dateTo.AddHours(Hours);
            dateTo = dateTo.AddMinutes(Minutes);

            yield return new WebServiceResult<int>(
                a => a.GetCountLogEntries(DateFrom.Value.ToUniversalTime(), dateTo.ToUniversalTime()),
                e =>
                    {
                        if (ErrorHelper.EnsureExecuteOK(e))
                        {
                            TotalAvailableRows = e.Result;
                            // Above one page the first page is loaded; otherwise everything is
                            // loaded and the pager shows the total as both start and end.
                            if (TotalAvailableRows > _skipCount)
                            {
                                First();
                            }
                            else
                            {
                                LoadAll();
                                // Set after TotalAvailableRows so the setter's cap keeps
                                // EndLoadedRows at the total, e.g. 3000 rows gives 3000 to 3000.
                                StartLoadedRows = TotalAvailableRows;
                                EndLoadedRows = TotalAvailableRows;
                            }

                            ShowPager = true;

                            NotifyOfPropertyChange(() => CanFirst);
                            NotifyOfPropertyChange(() => CanPrevious);
                            NotifyOfPropertyChange(() => CanNext);
                            NotifyOfPropertyChange(() => CanLast);
                        }
                    });
        }

        private void LoadLogEntries(int first, int skip)
        {
            // The watch is removed in the GetLogEntriesCoroutine callback; each load adds exactly
            // one.
            Busy.AddWatch(false, 20000);
            BusyMessage = ApplicationStrings.SystemLog_LoadingLogs_Busy_Message;

            Coroutine.BeginExecute(
                GetLogEntriesCoroutine(first, skip).GetEnumerator());
        }

        private int _hours;
        private int _minutes;
        private BindableCollection<LogEntry> _logEntriesCollection = new BindableCollection<LogEntry>();
        /// <summary>
        /// Defaults to today's midnight, so together with Days = 1 the initial window covers the
        /// current day.
        /// </summary>
        private DateTime? _dateFrom = DateTime.Now.Date;
        private string _busyMessage;
        private bool _isNavigationEnabled;
        private int _totalAvailableRows;
        private int _startLoadedRows;
        private int _endLoadedRows;
        private bool _showPager;
        private int _days = 1;

        #region Overrides

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            // A view of any other type leaves _view null.
            _view = view as SystemLogView;
        }

        #endregion
    }
}
