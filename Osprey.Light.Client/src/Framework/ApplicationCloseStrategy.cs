/*
 * Decides whether a set of workspaces may close by visiting them one at a time. For each conductor
 * workspace, it runs the non-null shutdown tasks of that workspace's children in order. Evaluate
 * advances the shared enumerator after each workspace's tasks complete, and the callback always
 * receives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces.Framework;

namespace Osprey.Light.Client.Framework
{
	public class ApplicationCloseStrategy : ICloseStrategy<IWorkspace>
	{
		/// <summary>
		/// This per-call state is shared by Execute and Evaluate, and a second Execute started
		/// before the callback fires replaces it.
		/// </summary>
		Action<bool, IEnumerable<IWorkspace>> callback;
		IEnumerator<IWorkspace> enumerator;
		bool finalResult;

		public void Execute(IEnumerable<IWorkspace> toClose, Action<bool, IEnumerable<IWorkspace>> callback)
		{
			enumerator = toClose.GetEnumerator();
			this.callback = callback;
			finalResult = true;
			Evaluate(finalResult);
		}

		void Evaluate(bool result)
		{
			finalResult &= result;
			// For example, with three workspaces where the second's task is cancelled,
			// Evaluate(false) reports false and the third workspace is never visited.
			if(!enumerator.MoveNext() || result == false)
			{
				callback(finalResult, new List<IWorkspace>());
				return;
			}
			var current = enumerator.Current;
			var currentConductor = current as IConductor;
			if(currentConductor != null)
			{
				var results = currentConductor.GetChildren().OfType<IHaveShutdownTask>().Select(x => x.GetShutdownTask()).Where(x => x != null).ToList();
				var sequential = new SequentialResult(results.GetEnumerator());
				sequential.Completed += (s, e) =>
				{
					// A cancellation ends the walk, and the callback reports false for that close
					// attempt.
					Evaluate(!e.WasCancelled);
				};
				sequential.Execute(new CoroutineExecutionContext());
			}
			else
			{
				Evaluate(true);
			}
		}
	}
}
