/*
 * The main Caliburn.Micro conductor, exposing a dialog manager and the Telerik split container for
 * workspaces.
 */
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Interfaces
{
    public interface IOspreyShell : IConductor, IGuardClose
    {
        IDialogManager Dialogs { get; }
        RadSplitContainer WorkspaceSplitContainer { get; }
    }
}
