/*
 * View model for a system log screen that lists log entries in a time window starting at DateFrom
 * and spanning Days, Hours and Minutes. LoadEvents first asks the log service for the number of
 * entries in that window. When the count arrives, the screen either pages through the entries 5000
 * rows at a time or fetches them all in one request. The paging commands move StartLoadedRows,
 * whose setter derives EndLoadedRows. Each load replaces LogEntriesCollection when the service
 * answers and then recomputes whether navigation is enabled. Select-all and copy act on the
 * attached view's grid, and copy writes the selected entries to the clipboard as indented XML
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Extensions;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.ComponentModel;

namespace Osprey.Light.Client.Features.SystemLog
{
    /// <summary>
    /// Exported to MEF under the contract name "SystemLog.Detail"; the NonShared policy gives each
    /// import its own instance, so paging state is not shared between screens.
    /// </summary>
    [Export("SystemLog.Detail", typeof(SystemLogViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class SystemLogViewModel : Screen
    {
        #region Fields
        /// <summary>
        /// Page size in rows, used both as the row count sent with each paged request and as the
        /// step for First, Previous, Next and Last.
        /// </summary>
        private const int _skipCount = 5000;
        /// <summary>
        /// Set in OnViewAttached; CanCopyToClipboard, SelectAll and CopyToClipboard read it, so
        /// they need the view to be attached first.
        /// </summary>
        private SystemLogView _view;
        private string _busyMessage  ;
        /// <summary>
        /// Window start, defaulting to midnight today in local time; with _days = 1 the default
        /// window is the whole of today.
        /// </summary>
        private DateTime? _dateFrom = DateTime.Now.Date;
        private bool _isNavigationEnabled;
        private int _days = 1, _hours, _minutes;
        /// <summary>
        /// StartLoadedRows and EndLoadedRows are 1-based positions within TotalAvailableRows, for
        /// example 5001 and 10000 for the second page.
        /// </summary>
        private int _totalAvailableRows = 0, _startLoadedRows = 0, _endLoadedRows = 0;
        private BindableCollection<LogEntry> _logEntriesCollection = new BindableCollection<LogEntry>();
        private bool _showPager;
        #endregion
        #region Properties
        [ImportingConstructor]
        public SystemLogViewModel()
        {
            DisplayName = ApplicationStrings.SystemLog_Banner;            
        }

        public BindableCollection<LogEntry> LogEntriesCollection
        {
            get { return _logEntriesCollection; }
            set
            {
                _logEntriesCollection = value;
                NotifyOfPropertyChange(() => LogEntriesCollection);
            }
        }
        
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

        /// <summary>
        /// Drives whether the LoadEvents action is available through Caliburn.Micro's Can-prefix
        /// convention, which is why the DateFrom setter re-raises it.
        /// </summary>
        public bool CanLoadEvents
        {
            get { return DateFrom.HasValue; }
        }
        public bool CanCopyToClipboard
        {
            get { return _view.SysLogsGrid.SelectedItems.Any(); }
        }       
        public bool CanSelectAll
        {
            get { return LogEntriesCollection.Any(); }
        }        
        /// <summary>
        /// The backward commands are enabled only on a page after the first, and only after a load
        /// returned fewer rows than the total.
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
        /// Forward is possible while rows remain past the current page. With 12000 rows in total, a
        /// start of 5001 gives 12000 − 10001 = 1999 &gt; 0, so it is enabled; a start of 7001 gives
        /// −1, so it is disabled.
        /// </summary>
        public bool CanNext
        {
            get 
            {
                return IsNavigationEnabled
                    && (TotalAvailableRows - (StartLoadedRows + _skipCount)) > 0;
            }   
        }
        public bool CanLast
        {
            get
            {
                return IsNavigationEnabled
                    && (TotalAvailableRows - (StartLoadedRows + _skipCount)) > 0;
            }
        }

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
        /// Setting the start also derives the end as start + 4999, clipped to the total. For
        /// example, a start of 5001 with 7200 rows in total gives an end of 7200 rather than 10000.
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
        #endregion

        #region Public Methods

        /// <summary>
        /// Re-raises the Can flags so the copy and select-all actions follow the grid's current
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
        /// Builds an XML document from the selected grid rows in selection order and puts it on the
        /// clipboard as text. Each field goes through CleanInvalidXmlChars because the writer
        /// rejects characters that XML does not allow.
        /// </summary>
        public void CopyToClipboard()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("\t");
            settings.NewLineOnAttributes = false;
            // Because the declaration is omitted, WriteStartDocument emits no XML header, and the
            // clipboard text begins at the LogEntries element.
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);
            
            writer.WriteStartDocument();            
            writer.WriteStartElement("LogEntries");

            List<LogEntry> logEntries = _view.SysLogsGrid.SelectedItems.Cast<LogEntry>().ToList();
            foreach (var item in logEntries)
            {
                writer.WriteStartElement("LogEntry");

                writer.WriteStartElement("DateLoggedLocal");                
                // The same UTC timestamp is written twice, once converted to local time; both use
                // six fractional-second digits.
                writer.WriteString(CleanInvalidXmlChars(item.DateLoggedUtc.ToLocalTime().ToString(@"yyyy-MM-dd HH:mm:ss.ffffff")));                
                // WriteFullEndElement writes an explicit closing tag even for an empty value, so
                // every entry keeps all ten child elements.
                writer.WriteFullEndElement();

                writer.WriteStartElement("DateLoggedUtc");
                writer.WriteString(CleanInvalidXmlChars(item.DateLoggedUtc.ToString(@"yyyy-MM-dd HH:mm:ss.ffffff")));                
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

                writer.WriteFullEndElement();
            }

            writer.WriteEndDocument();            
            // Close flushes the writer's buffered output into sb, which must happen before sb is
            // read for the clipboard.
            writer.Close();

            Clipboard.SetText(sb.ToString());                       
        }

        /// <summary>
        /// Jumps to rows 1 to 5000: the page size is passed as first and the zero-based offset 0 as
        /// skip.
        /// </summary>
        public void First()
        {
            StartLoadedRows = 1;       
            LoadLogEntries(_skipCount, 0);
        }

        /// <summary>
        /// Steps back one page and clamps at row 1. From a start of 3001, the raw value −1999
        /// becomes 1, so the request begins at offset 0.
        /// </summary>
        public void Previous()
        {
            StartLoadedRows = StartLoadedRows - _skipCount;
            if (StartLoadedRows < 1)
            {
                StartLoadedRows = 1;
            }
            LoadLogEntries(_skipCount, (StartLoadedRows - 1));
        }

        /// <summary>
        /// Steps forward one page; if the new start lies past the total, it falls back to Last so
        /// that the final page is loaded instead.
        /// </summary>
        public void Next()
        {
            StartLoadedRows = StartLoadedRows + _skipCount;
            if (StartLoadedRows > TotalAvailableRows)
            {
                Last();
                return;
            }
            LoadLogEntries(_skipCount, (StartLoadedRows - 1));
        }

        /// <summary>
        /// Aligns the last page so it ends at the total. With 12000 rows, the start becomes 7001
        /// and the offset 7000, which loads rows 7001 to 12000.
        /// </summary>
        public void Last()
        {
            StartLoadedRows = TotalAvailableRows - _skipCount + 1;
            LoadLogEntries(_skipCount, (StartLoadedRows - 1));
        }

        /// <summary>
        /// Used when the window holds at most 5000 rows: one request asks for 250000 rows from
        /// offset 0. Clearing the collection first empties the grid while the request runs. Only
        /// errors raised while starting the request reach the catch; errors from the service are
        /// handled in OnGetLogEntriesCompleted.
        /// </summary>
        public void LoadAll()
        {
            try
            {
                LogEntriesCollection.Clear();        
                LoadLogEntries(250000, 0);
            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
            }
        }

        /// <summary>
        /// Starts a search. It warns when no start date is set; otherwise it starts the count
        /// request, whose callback chooses between paged and full loading.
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
                }
                else
                {
                    NotifyOfPropertyChange(() => CanSelectAll);
                    Coroutine.BeginExecute(GetCountLogEntriesCoroutine().GetEnumerator());                    
                }
            }
            catch (Exception err)
            {
                ErrorHelper.ShowErrorDialog(err);
            }
        }

        /// <summary>
        /// Removes every character outside tab, line feed, carriage return and the listed ranges.
        /// Surrogate code units are in the kept set, so characters above U+FFFF survive as pairs.
        /// Null or empty input returns an empty string, so WriteString never receives null.
        /// </summary>
        private string CleanInvalidXmlChars(string text)
        {
            // From xml spec valid chars: 
            // #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]     
            // any Unicode character, excluding the surrogate blocks, FFFE, and FFFF.
            if (!string.IsNullOrEmpty(text))
            {
                string re = @"[^\x09\x0A\x0D\x20-\uD7FF\uE000-\uFFFD\uD800-\uDFFF]";
                return Regex.Replace(text, re, "");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The window end is DateFrom plus Days, Hours and Minutes; for example, midnight today
        /// with 1 day and 2 hours gives 02:00 tomorrow. Both bounds are sent to the service in UTC.
        /// </summary>
        private IEnumerable<IResult> GetLogEntriesCoroutine(int first, int skip)
        {
            var dateTo = DateFrom.Value;
            dateTo = dateTo.AddDays(Days);
            dateTo = dateTo.AddHours(Hours);
            dateTo = dateTo.AddMinutes(_minutes);

            // The single yielded result runs the asynchronous service call and routes its
            // completion to OnGetLogEntriesCompleted.
            yield return new WebServiceResult<LogEntryServiceClient,
                 GetLogEntriesCompletedEventArgs>(a => a.GetLogEntriesAsync(first, skip, DateFrom.Value.ToUniversalTime(), dateTo.ToUniversalTime()),
                 OnGetLogEntriesCompleted);
        }

        /// <summary>
        /// Builds the window the same way as GetLogEntriesCoroutine but asks only for a count. The
        /// pages therefore cover the counted range as long as the date fields stay unchanged
        /// between the two calls.
        /// </summary>
        private IEnumerable<IResult> GetCountLogEntriesCoroutine()
        {
            var dateTo = DateFrom.Value;
            dateTo = dateTo.AddDays(Days);
            dateTo = dateTo.AddHours(Hours);
            dateTo = dateTo.AddMinutes(Minutes);

            yield return new WebServiceResult<LogEntryServiceClient,
                 GetCountLogEntriesCompletedEventArgs>(a => a.GetCountLogEntriesAsync(DateFrom.Value.ToUniversalTime(), dateTo.ToUniversalTime()),
                 OnGetCountLogEntriesCompleted); 
        }

        #endregion
        
        #region Private Methods
        /// <summary>
        /// Each load adds one busy watch, which OnGetLogEntriesCompleted removes. The coroutine is
        /// not awaited, so the grid updates only when the response arrives.
        /// </summary>
        private void LoadLogEntries(int first, int skip)
        {
            Busy.AddWatch(false, 20000);
            BusyMessage = ApplicationStrings.SystemLog_LoadingLogs_Busy_Message;

            Coroutine.BeginExecute(GetLogEntriesCoroutine(first, skip).GetEnumerator());
        }
        #endregion

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            _view = view as SystemLogView;
        }

        /// <summary>
        /// Removes the busy watch before checking for errors, so the busy state also ends on
        /// failure. A successful result replaces the whole collection. Navigation is enabled only
        /// when some rows came back and there were fewer of them than the total, for example 5000
        /// of 12000.
        /// </summary>
        void OnGetLogEntriesCompleted(GetLogEntriesCompletedEventArgs e)
        {
            Busy.RemoveWatch();
            if (ErrorHelper.EnsureExecuteOK(e))
            {
                LogEntriesCollection = new BindableCollection<LogEntry>(e.Result);
                NotifyOfPropertyChange(() => CanSelectAll);
                if (LogEntriesCollection.Any()
                    && LogEntriesCollection.Count < TotalAvailableRows)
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
        }

        void OnGetCountLogEntriesCompleted(GetCountLogEntriesCompletedEventArgs e)
        {
            if (ErrorHelper.EnsureExecuteOK(e))
            {
                // The total must be stored before First or LoadAll runs, because the
                // StartLoadedRows setter clips EndLoadedRows against it.
                TotalAvailableRows = e.Result;
                if (TotalAvailableRows > _skipCount)
                {
                    First();
                }
                else
                {
                    // LoadAll's response arrives later; meanwhile the start and end are both set
                    // to the total, and the setter's clip already makes the end equal the total.
                    LoadAll();
                    StartLoadedRows = TotalAvailableRows;
                    EndLoadedRows = TotalAvailableRows;
                }
                
                // The pager is shown once any count arrives, whether the result will be loaded in
                // pages or all at once.
                ShowPager = true;

                NotifyOfPropertyChange(() => CanFirst);
                NotifyOfPropertyChange(() => CanPrevious);
                NotifyOfPropertyChange(() => CanNext);
                NotifyOfPropertyChange(() => CanLast);
            }
        }
    }
}
