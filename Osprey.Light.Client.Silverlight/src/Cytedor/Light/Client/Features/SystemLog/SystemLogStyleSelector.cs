/*
 * Picks a style for each system log row from its source and level. Entries with a LogTypeId use
 * the Instrument styles and the others use the Osprey styles, each split into Warn, Error or
 * Fatal, and the rest.
 */
using Osprey.Common.DataContracts;
using System.Windows;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.SystemLog
{
    public class SystemLogStyleSelector : StyleSelector
    {
        public Style OspreyWarningStyle { get; set; }
        public Style OspreyErrorFatalStyle { get; set; }
        public Style InstrumentStyle { get; set; }
        public Style InstrumentWarningStyle { get; set; }
        public Style InstrumentErrorFatalStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is LogEntry)
            {
                var logItem = item as LogEntry;
                if (logItem.LogTypeId.HasValue)
                {
                    // Level matching is exact and case-sensitive, so "warn" falls to the default
                    // branch.
                    if (logItem.LogLevel == "Warn")
                        return InstrumentWarningStyle;
                    else if (logItem.LogLevel == "Error" || logItem.LogLevel == "Fatal")
                        return InstrumentErrorFatalStyle;
                    else
                        return InstrumentStyle;
                }
                else
                {
                    // Osprey entries with any other level get no branch here and end at the null
                    // return below, leaving the row unstyled; so do items that are not LogEntry.
                    if (logItem.LogLevel == "Warn")
                        return OspreyWarningStyle;
                    else if (logItem.LogLevel == "Error" || logItem.LogLevel == "Fatal")
                        return OspreyErrorFatalStyle;
                }
            }
            return null;
        }
    }
}
