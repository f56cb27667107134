/*
 * Brings a screen into view and then runs a supplied close check as a coroutine step, reporting
 * cancellation when the check answers false.
 */
namespace Osprey.Light.Client.Framework
{
    using System;
    using System.ComponentModel.Composition;
    using Caliburn.Micro;
    using Osprey.Common.Interfaces.Framework;
    using Osprey.Light.Client.Interfaces;
    using Osprey.Light.Client.Interfaces.Framework;

    public class ApplicationCloseCheck : IResult
    {
        private readonly Action<IDialogManager, Action<bool>> closeCheck;

        private readonly IChild screen;

        /// <summary>
        /// The empty delegate lets Completed be raised without a null check.
        /// </summary>
        public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

        public ApplicationCloseCheck(IChild screen, Action<IDialogManager, Action<bool>> closeCheck)
        {
            this.screen = screen;
            this.closeCheck = closeCheck;
        }

        /// <summary>
        /// Must be composed before Execute, which reads Shell.Dialogs.
        /// </summary>
        [Import]
        public IOspreyShell Shell { get; set; }

        public void Execute(ActionExecutionContext context)
        {
            if (screen.Parent is IWorkspace)
            {
                var workspace = screen.Parent as IConductor;
                var workspaceChild = screen.Parent as IChild;
                var parent = workspaceChild != null ? workspaceChild.Parent as IConductor : null;
                if (workspace != null)
                {
                    // The workspace is activated in its own conductor first, so that the screen
                    // activated next is actually shown.
                    if (parent != null)
                    {
                        parent.ActivateItem(screen.Parent);
                    }

                    workspace.ActivateItem(screen);
                }
            }

            // The check passes the user's answer to the callback, and false becomes WasCancelled
            // true.
            closeCheck(Shell.Dialogs, result => Completed(this, new ResultCompletionEventArgs { WasCancelled = !result }));
        }
    }
}
