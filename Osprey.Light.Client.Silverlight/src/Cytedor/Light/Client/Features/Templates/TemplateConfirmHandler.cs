/*
 * Coroutine step that asks the user to confirm an import over the named template, stores the yes
 * or no answer in MustDelete, then signals completion.
 */
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using System;

namespace Osprey.Light.Client.Features.Templates
{
    public class TemplateConfirmHandler : IResult
    {
        public string CurrentTemplateName { get; set; }
        public bool MustDelete { get; set; }

        public void Execute(ActionExecutionContext context)
        {
            // Completion is raised only from the dialog callbacks, so the coroutine waits for the
            // answer, and neither branch marks it cancelled.
            TelerikWindowManager.Confirm(ApplicationStrings.Template_ImportPrompt_Header, string.Format(ApplicationStrings.Template_ImportConfirm_Header, CurrentTemplateName), () =>
                {
                    MustDelete = true;
                    Completed(this, new ResultCompletionEventArgs());
                },
                () =>
                {
                    MustDelete = false;
                    Completed(this, new ResultCompletionEventArgs());
                });
        }

        public event EventHandler<ResultCompletionEventArgs> Completed;
    }
}
