/*
 * Wraps a close-confirmation callback as a coroutine step, so that closing can be checked one
 * screen at a time. Execute first brings the screen into view inside its workspace. It then runs
 * the supplied check with the shell's dialogs and raises Completed, with WasCancelled set when the
 * check answers false.
 */
using System;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Interfaces.Framework;

namespace Osprey.Light.Client.Framework
{
	public class ApplicationCloseCheck : IResult
	{
		/// <summary>
		/// Receives the dialog manager and a continuation, which must be called with true to allow
		/// closing or false to stop it.
		/// </summary>
		private readonly Action<IDialogManager, Action<bool>> closeCheck;
		private readonly IChild screen;

		public event EventHandler<ResultCompletionEventArgs> Completed = (a, b) => { };

		public ApplicationCloseCheck(IChild screen, Action<IDialogManager, Action<bool>> closeCheck)
		{
			this.screen = screen;
			this.closeCheck = closeCheck;
		}

		/// <summary>
		/// Composition must set this before Execute runs, because Execute reads Shell.Dialogs.
		/// </summary>
		[Import]
		public IOspreyShell Shell { get; set; }

		public void Execute(CoroutineExecutionContext context)
		{
			var workspace = screen.Parent as IWorkspace;
			if(workspace != null)
			{
				var workspaceConductor = screen.Parent as IConductor;
				if(workspaceConductor != null)
				{
					// The parent workspace is activated first by its own parent (the shell), then
					// the screen inside it, so the user sees what the prompt refers to.
					var workspaceParent = (screen.Parent as IChild)?.Parent as IConductor;
					if(workspaceParent != null)
						workspaceParent.ActivateItem(screen.Parent);
					workspaceConductor.ActivateItem(screen);
				}
			}
			closeCheck(Shell.Dialogs, result => Completed(this, new ResultCompletionEventArgs { WasCancelled = !result }));
		}
	}
}
