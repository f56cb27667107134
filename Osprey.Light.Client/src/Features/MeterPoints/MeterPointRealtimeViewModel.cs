/*
 * Detail pane view model that, after each successful activation, asks the web service for the
 * active meter point's current block. The request runs as a one-step coroutine, and its completion
 * handler leaves the view model unchanged.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Osprey.Light.Client.Framework;
using System;
using System.ComponentModel.Composition;

namespace Osprey.Light.Client.Features.MeterPoints
{
	public class MeterPointRealTimeViewModel : DetailViewPart<MeterPoint>, IMeterPointRealTimeViewModel
	{
		[ImportingConstructor]
		public MeterPointRealTimeViewModel(IEventAggregator events)
			: base(events)
		{
			// The subscription means every successful activation sends a new current-block
			// request.
			ActivationProcessed += OnItemActivationProcessed;
		}
		protected override void OnActivate()
		{
			base.OnActivate();
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
		}

		private void OnItemActivationProcessed(object sender, ActivationProcessedEventArgs e)
		{
			try
			{
				if (e.Success)
				{
					Load(ActiveItem.Id);
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}

		/// <summary>
		/// Wraps the single result in a list so that Coroutine.BeginExecute can step through it.
		/// </summary>
		private void Load(int meterPointId)
		{
			var coroutine = new System.Collections.Generic.List<IResult>
			{
				GetMetersCoroutine(meterPointId)
			};

			Coroutine.BeginExecute(coroutine.GetEnumerator());
		}

		private IResult GetMetersCoroutine(int meterPointId)
		{
			return new WebServiceResult<BlockInfo>(a => a.ReadCurrentBlock(meterPointId),
				OnReadCurrentBlockCompleted);
		}

		private void OnReadCurrentBlockCompleted(AsyncCompletedEventArgs<BlockInfo> e)
		{
		}

		/// <summary>
		/// Explicit implementation that forwards to the base property, so the interface and the
		/// base class share one active item.
		/// </summary>
		MeterPoint IMeterPointRealTimeViewModel.ActiveItem
		{
			get => base.ActiveItem;
			set => base.ActiveItem = value;
		}
	}
}
