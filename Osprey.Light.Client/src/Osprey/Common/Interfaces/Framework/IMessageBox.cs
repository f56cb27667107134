using System;
using Caliburn.Micro;

namespace Osprey.Common.Interfaces.Framework 
{
    /// <summary>
    /// A message box screen: the dialog manager fills it in and activates it; the caller reads it back when it closes.
    /// </summary>
    public interface IMessageBox : IScreen
    {
        string Message { get; set; }
        MessageBoxOptions Options { get; set; }
        bool WasSelected(MessageBoxOptions option);
    }

    public enum EditModeEnum
    {
        Undefined,
        Display,
        Update,
        Create
    }
    /// <summary>
    /// Bit flags, so a single value can hold several buttons; the combined members are unions of
    /// these bits.
    /// </summary>
    [Flags]
    public enum MessageBoxOptions
    {
        /// <summary>
        /// Starts at 0x2, so no named member has the value zero.
        /// </summary>
        Ok          = 0x2,
        Cancel      = 0x4,
        Yes         = 0x8,
        No          = 0x10,
        OkCancel    = Ok | Cancel,
        YesNo       = Yes | No,
        YesNoCancel = Yes | No | Cancel
    }
}
