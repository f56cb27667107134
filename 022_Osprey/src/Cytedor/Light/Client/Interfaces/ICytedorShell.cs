using System.ComponentModel.Composition;
using Caliburn.Micro;
using Cytedor.Common.Interfaces.Framework;
using Telerik.Windows.Controls;
using Cytedor.Light.Client.Framework;

namespace Cytedor.Light.Client.Interfaces
{
    /// <summary>
    /// Conducts the screens, exposes dialogs and the split container workspaces dock into.
    /// </summary>
    public interface ICytedorShell:   IConductor
    {
        IDialogManager Dialogs { get; }
        RadSplitContainer WorkspaceSplitContainer { get; }
    }
}
