/*
 * Picks a row style for each log grid item by its source and severity. Entries with a LogTypeId
 * use the Instrument styles and the rest use the Osprey styles. The LogLevel string then chooses
 * the warning style, the error/fatal style or the plain style. Items that are not a LogEntry get
 * null, which leaves the grid's default style in place.
 */
using System.Windows;
using System.Windows.Controls;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.SystemLog
{
    public class SystemLogStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is LogEntry)
            {
                var logEntry = item as LogEntry;

                //if the LogTypeId is not nil then, it's Instrument log meaning we need to have different color to see it easily
                if (logEntry.LogTypeId.HasValue)
                {
                    // Level names are matched exactly and case-sensitively, so "warn" or "WARN"
                    // fall through to the plain style.
                    if (logEntry.LogLevel == "Warn")
                    {
                        return InstrumentWarningStyle;
                    }
                    else if (logEntry.LogLevel == "Error" || logEntry.LogLevel == "Fatal")
                    {
                        return InstrumentErrorFatalStyle;
                    }
                    else
                    {
                        return InstrumentStyle;
                    }
                }
                else // Instrument Log is nil: Ospery log
                {
                    if (logEntry.LogLevel == "Warn")
                    {
                        return OspreyWarningStyle;
                    }
                    else if (logEntry.LogLevel == "Error" || logEntry.LogLevel == "Fatal")
                    {
                        return OspreyErrorFatalStyle;
                    }
                    else
                    {
                        // Ordinary Osprey entries get no special style, and null lets the default
                        // row style apply.
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// These five styles are plain settable properties, and any one left unset makes
        /// SelectStyle return null for its case.
        /// </summary>
        public System.Windows.Style OspreyWarningStyle { get; set; }

        public System.Windows.Style OspreyErrorFatalStyle { get; set; }

        public System.Windows.Style InstrumentStyle { get; set; }

        public System.Windows.Style InstrumentWarningStyle { get; set; }

        public System.Windows.Style InstrumentErrorFatalStyle { get; set; }
    }
}
