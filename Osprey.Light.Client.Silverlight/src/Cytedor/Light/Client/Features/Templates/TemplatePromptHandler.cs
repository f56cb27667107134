/*
 * Coroutine step that asks for a name for an imported template and stores the reply in
 * NewTemplateName before signalling completion.
 */
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using System;

namespace Osprey.Light.Client.Features.Templates
{
    public class TemplatePromptHandler : IResult
    {
        public string CurrentTemplateName { get; set; }
        public string NewTemplateName { get; set; }

        public void Execute(ActionExecutionContext context)
        {
            // The default text appends " - Copy", so "Base" proposes "Base - Copy". Completed is
            // raised without a null check, so a handler must be attached before Execute runs.
            TelerikWindowManager.Prompt(ApplicationStrings.Template_ImportPrompt_Header, string.Format(ApplicationStrings.Template_ImportPrompt_Content, CurrentTemplateName), string.Format("{0} - Copy", CurrentTemplateName), (result) =>
            {
                NewTemplateName = result;
                // A null result means the prompt was cancelled, which ends the import.
                Completed(this, new ResultCompletionEventArgs { WasCancelled = result == null });
            });
        }

        public event EventHandler<ResultCompletionEventArgs> Completed;
    }
}
