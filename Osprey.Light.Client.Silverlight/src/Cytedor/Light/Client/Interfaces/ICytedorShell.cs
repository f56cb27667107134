/*
 * Shell contract that extends a Caliburn.Micro conductor with a dialog manager and a Telerik split
 * container for workspaces.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;
using Telerik.Windows.Controls;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Interfaces
{
    public interface IOspreyShell:   IConductor
    {
        IDialogManager Dialogs { get; }
        RadSplitContainer WorkspaceSplitContainer { get; }
    }
}
