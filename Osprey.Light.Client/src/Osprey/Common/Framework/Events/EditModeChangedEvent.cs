using System;
using Osprey.Common.Interfaces.Framework;

namespace Osprey.Common.Framework.Events
{
    /// <summary>
    /// Published through the event aggregator by a detail view part just before its edit mode changes (or when a new
    /// item is activated), so the control bar can follow the mode.
    /// </summary>
    public class EditModeChangedEvent
    {
        public EditModeChangedEvent(object source, EditModeChangedEventArgs eventArgs)
        {
            Source = source;
            EventArgs = eventArgs;
        }

        public object Source { get; }

        public EditModeChangedEventArgs EventArgs { get; }
    }

    public class EditModeChangedEventArgs : EventArgs
    {
        public EditModeChangedEventArgs(EditModeEnum oldEditMode, EditModeEnum newEditMode)
        {
            OldEditMode = oldEditMode;
            NewEditMode = newEditMode;
        }

        public EditModeEnum OldEditMode { get; }

        public EditModeEnum NewEditMode { get; }
    }
}
