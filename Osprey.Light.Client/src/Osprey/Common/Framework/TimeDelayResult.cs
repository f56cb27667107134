/*
 * Pauses a coroutine by starting a one-shot timer and raising Completed when it elapses.
 */
using System;
using System.Threading;
using System.Windows;
using Caliburn.Micro;

namespace Osprey.Common.Framework
{
	using Osprey.Light.Client.Common.Framework;

	public class TimeDelayResult : IResult
	{
		public event EventHandler<ResultCompletionEventArgs> Completed = (a, b) => { };

		private int Milliseconds { get; set; }

		private Timer Timer { get; set; }

		public static IResult Create(int milliseconds)
		{
			return new TimeDelayResult
			{
				Milliseconds = milliseconds
			};
		}

		public void Execute(CoroutineExecutionContext context)
		{
			// The timer is created stopped so this.Timer is assigned before the callback, which
			// disposes it, can run; period -1 makes it fire once.
			this.Timer = new Timer(this.TimerCallback, null, Timeout.Infinite, -1);
			this.Timer.Change(this.Milliseconds, -1);
		}

		private void TimerCallback(object state)
		{
			this.Timer.Dispose();

			try
			{
			    // Without a main form, Completed is raised directly on the timer's thread-pool
			    // thread.
			    if (UIThreadMarshal.MainForm != null)
                {
                    UIThreadMarshal.BeginInvoke(() => this.Completed(this, new ResultCompletionEventArgs()));
                }
			    else
			    {
			        this.Completed(this, new ResultCompletionEventArgs());
			    }
			}
			catch (Exception e)
			{
				 Console.WriteLine(e);
			}
		}

	}
}
