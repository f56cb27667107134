/*
 * Decides whether workspaces may close by running their children's shutdown tasks one workspace at
 * a time, stopping at the first refusal. The enumerator, callback and running result live in
 * fields across asynchronous steps, so an instance handles one Execute at a time.
 */
namespace Osprey.Light.Client.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Caliburn.Micro;
    using Osprey.Common.Interfaces.Framework;
    using Osprey.Light.Client.Interfaces.Framework;

    public class ApplicationCloseStrategy : ICloseStrategy<IWorkspace>
    {
        private Action<bool, IEnumerable<IWorkspace>> callback;

        private IEnumerator<IWorkspace> enumerator;

        private bool finalResult;

        public void Execute(IEnumerable<IWorkspace> toClose, Action<bool, IEnumerable<IWorkspace>> callback)
        {
            this.enumerator = toClose.GetEnumerator();
            this.callback = callback;
            this.finalResult = true;

            // An empty list reports true at once.
            this.Evaluate(this.finalResult);
        }

        private void Evaluate(bool result)
        {
            this.finalResult &= result;
            // MoveNext runs first: with workspaces A, B and C and a task in B cancelled, the
            // enumerator reaches C, but C is not checked and false is reported.
            if (!this.enumerator.MoveNext() || !result)
            {
                // The list passed here is always empty.
                this.callback(this.finalResult, new List<IWorkspace>());
                return;
            }

            var conductor = this.enumerator.Current as IConductor;
            if (conductor != null)
            {
                var coroutine = new SequentialResult(
                    conductor.GetChildren()
                    .OfType<IHaveShutdownTask>()
                    .Select(x => x.GetShutdownTask())
                    .Where(x => x != null).ToList().GetEnumerator());

                coroutine.Completed += (s, e) =>
                {
                    // Either branch passes true only when no shutdown task was cancelled.
                    if (!e.WasCancelled)
                    {
                        this.Evaluate(!e.WasCancelled);    
                    }
                    else
                    {
                        this.Evaluate(false);
                    }
                };

                coroutine.Execute(new ActionExecutionContext());
                return;
            }

            // Workspaces that are not conductors pass without checks.
            this.Evaluate(true);
        }
    }
}
