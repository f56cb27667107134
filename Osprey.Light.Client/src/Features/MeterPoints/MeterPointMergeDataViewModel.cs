/*
 * View model for a detail pane where the user picks two meter points, one to keep and one to merge
 * into it, and then merges their data through web service calls. Each successful activation loads
 * the topology list and then copies the active point into slot 1 (keep) or slot 2 (merge),
 * depending on which of ToKeep or ToMerge is set. Merge asks for confirmation, checks the two
 * selections and runs the data merge. On success the merged point is deleted from the registry. A
 * meter-level merge follows when both points share a meter id and neither instrument is legacy.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints.Interfaces;
using Osprey.Light.Client.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace Osprey.Light.Client.Features.MeterPoints
{
	/// <summary>
	/// Exported under the contract name "MergeData.Detail" and created NonShared, so each import
	/// gets its own instance with its own pair of selection slots.
	/// </summary>
	[Export("MergeData.Detail", typeof(MeterPointMergeDataViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class MeterPointMergeDataViewModel : DetailViewPart<MeterPoint>, IMeterPointMergeDataViewModel
	{
		/// <summary>
		/// Starts in keep mode, so the first activated point fills slot 1. Any exception is shown
		/// in a dialog and not thrown out of composition.
		/// </summary>
		[ImportingConstructor]
		public MeterPointMergeDataViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry)
			: base(events)
		{
			try
			{
				MeterPointRegistry = meterPointRegistry;
				MeterPointTopologies = new BindableCollection<MeterPointTopology>();

				// Every successful activation from here on reloads the topologies and then fills a
				// slot.
				ActivationProcessed += OnItemActivationProcessed;
				ToKeep = true;
				DisplayName = "Merge Meter Points";

			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}
		public MeterPointRegistry MeterPointRegistry { get; set; }
		public BindableCollection<MeterPointTopology> MeterPointTopologies { get; private set; }
		/// <summary>
		/// A property import is set after the constructor runs, so Busy is used only from Merge and
		/// the completion callbacks.
		/// </summary>
		[Import(RequiredCreationPolicy = CreationPolicy.NonShared)]
		public IBusyWatcher Busy { get; set; }

		/// <summary>
		/// These hold the current keep and merge selections that Merge checks and that the merge
		/// callbacks act on.
		/// </summary>
		private MeterPoint _meterPointToMerge;
		private MeterPoint _meterPointToKeep;

		private bool _meterPointToKeepOnline;
		private bool _meterPointToDeleteOnline;
		private int? _meterId1 = 0;
		private int? _meterId2 = 0;
		/// <summary>
		/// Names are captured when a slot is filled and go into the confirm and success messages,
		/// with the deleted name as the first argument and the kept name as the second.
		/// </summary>
		private string _meterMeterPointToKeepName;
		private string _meterMeterPointToDeleteName;

		#region Database Options
		/// <summary>
		/// ToKeep and ToMerge choose which slot the next activation fills. ToKeep is checked first,
		/// so it wins if both are true. If neither is true, an activation only refreshes the
		/// topology list.
		/// </summary>
		private bool _toKeep;
		public bool ToKeep
		{
			get { return _toKeep; }
			set
			{
				_toKeep = value;
				NotifyOfPropertyChange(() => ToKeep);
			}
		}
		private bool _toMerge;
		public bool ToMerge
		{
			get { return _toMerge; }
			set
			{
				_toMerge = value;
				NotifyOfPropertyChange(() => ToMerge);
			}
		}

		/// <summary>
		/// Slot 1 fields show the point to keep and slot 2 fields show the point to merge. Only Id1
		/// and Id2 are sent to the server.
		/// </summary>
		private int _id1;
		public int Id1
		{
			get { return _id1; }
			set
			{
				_id1 = value;
				NotifyOfPropertyChange(() => Id1);
			}
		}
		private string _name1;
		public string Name1
		{
			get { return _name1; }
			set
			{
				// CanMerge depends on both names, so each name setter also raises CanMerge to
				// refresh the Merge button.
				_name1 = value;
				NotifyOfPropertyChange(() => Name1);
				NotifyOfPropertyChange(() => CanMerge);
			}
		}
		private string _description1;
		public string Description1
		{
			get { return _description1; }
			set
			{
				_description1 = value;
				NotifyOfPropertyChange(() => Description1);
			}
		}
		private int _voltageLevel1;
		public int VoltageLevel1
		{
			get { return _voltageLevel1; }
			set
			{
				_voltageLevel1 = value;
				NotifyOfPropertyChange(() => VoltageLevel1);
			}
		}
		private string _topology1;
		public string Topology1
		{
			get { return _topology1; }
			set
			{
				_topology1 = value;
				NotifyOfPropertyChange(() => Topology1);
			}
		}

		private int _id2;
		public int Id2
		{
			get { return _id2; }
			set
			{
				_id2 = value;
				NotifyOfPropertyChange(() => Id2);
			}
		}
		private string _name2;
		public string Name2
		{
			get { return _name2; }
			set
			{
				_name2 = value;
				NotifyOfPropertyChange(() => Name2);
				NotifyOfPropertyChange(() => CanMerge);
			}
		}
		private string _description2;
		public string Description2
		{
			get { return _description2; }
			set
			{
				_description2 = value;
				NotifyOfPropertyChange(() => Description2);
			}
		}
		private int _voltageLevel2;
		public int VoltageLevel2
		{
			get { return _voltageLevel2; }
			set
			{
				_voltageLevel2 = value;
				NotifyOfPropertyChange(() => VoltageLevel2);
			}
		}
		private string _topology2;
		public string Topology2
		{
			get { return _topology2; }
			set
			{
				_topology2 = value;
				NotifyOfPropertyChange(() => Topology2);
			}
		}
		#endregion
		/// <summary>
		/// By Caliburn.Micro convention this guards the Merge action. Example: Name1 "A" and Name2
		/// "" gives false, so Merge stays disabled until both slots hold a named point.
		/// </summary>
		public bool CanMerge
		{
			get
			{
				return !string.IsNullOrEmpty(Name1) && !string.IsNullOrEmpty(Name2);
			}
		}
		/// <summary>
		/// The checks run inside the confirm callback, so they apply only after the user accepts.
		/// The first failing rule wins: keep is selected, merge is selected, they differ, an
		/// attached keep point is connected, and an attached merge point is not connected.
		/// </summary>
		public void Merge()
		{
			try
			{
				TelerikWindowManager.Confirm(ApplicationStrings.Confirm, string.Format(ApplicationStrings.MeterPointMerge_Confirm_Message, _meterMeterPointToDeleteName, _meterMeterPointToKeepName),
					() =>
					{
						var errorMessage = string.Empty;

						if (_meterPointToKeep == null)
						{
							errorMessage = ApplicationStrings.MeterPointMerge_ToKeepMustBeSelected;
						}
						else if (_meterPointToMerge == null)
						{
							errorMessage = ApplicationStrings.MeterPointMerge_ToMergeMustBeSelected;
						}
						else if (_meterPointToKeep.Equals(_meterPointToMerge))
						{
							errorMessage = ApplicationStrings.MeterPointMerge_KeepMergeMustBeDifferent;
						}
						else if (_meterPointToKeep.IsAttachedToInstrument && _meterPointToKeep.NotConnected)
						{
							errorMessage = ApplicationStrings.MeterPointMerge_ToKeepIsAttachedMustBeOnline;
						}
						else if (_meterPointToMerge.IsAttachedToInstrument && _meterPointToMerge.Connected)
						{
							errorMessage = ApplicationStrings.MeterPointMerge_ToMergeMustNotBeAttached;
						}
						if (!string.IsNullOrEmpty(errorMessage))
						{
							TelerikWindowManager.Alert(ApplicationStrings.Error, errorMessage, ApplicationStrings.OkButton);
						}
						else
						{
							// The busy watch starts before the first server call. The completion
							// callbacks remove it on error, and the meter merge callback also
							// removes it on success.
							Busy.AddWatch(false, 20000);
							MergeMeterPointDataCoroutine().Run();
						}
					}, null);
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}

		/// <summary>
		/// Second-stage merge at meter level. It passes the meter found for the merged point
		/// together with both names.
		/// </summary>
		private IEnumerable<IResult> MergeMeterPointMeterDataCoroutine()
		{
			yield return new WebServiceResult(a => a.MergeMeterPoints(MeterPointRegistry.FindMeterForMeterPoint(_meterPointToMerge), _meterMeterPointToKeepName, _meterMeterPointToDeleteName),
				OnMergeMeterPointMeterDataCompleted);
		}

		private IEnumerable<IResult> MergeMeterPointDataCoroutine()
		{
			// The server moves the first point's data into the second: Id2 (the point to merge,
			// deleted afterwards) goes first, Id1 (the point to keep) second.
			yield return new WebServiceResult(a => a.MergeMeterPointData(Id2, Id1),
				OnMergeMeterPointDataCompleted);
		}

		/// <summary>
		/// A success alert follows success. An error whose message contains "Meterclient not found"
		/// is shown as the client being offline, and any other error is shown as a primary key
		/// merge error. A call that is cancelled without an error shows nothing.
		/// </summary>
		private void OnMergeMeterPointMeterDataCompleted(AsyncCompletedEventArgs e)
		{
			if (e.Error == null & !e.Cancelled)
			{
				Busy.RemoveWatch();
				TelerikWindowManager.Alert(ApplicationStrings.Done, String.Format(ApplicationStrings.MeterPointMerge_Success_Message, _meterMeterPointToDeleteName, _meterMeterPointToKeepName), ApplicationStrings.OkButton);
			}
			else
			{
				if (e.Error != null)
				{
					Busy.RemoveWatch();
					Logger.Log(e.Error, LogLevel.Error, e.Error.Message);
					if (e.Error.Message.Contains("Meterclient not found"))
					{
						TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.ClientOffline, ApplicationStrings.OkButton);
					}
					else
					{
						TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.PrimaryKeyMergeError, ApplicationStrings.OkButton);
					}
				}
			}
		}

		/// <summary>
		/// Yields a single web call for all topologies, which is handled by
		/// OnGetMeterPointTopologiesCompleted.
		/// </summary>
		private IEnumerable<IResult> GetLoadMeterPointTopologiesCoroutine()
		{
			yield return new WebServiceResult<List<MeterPointTopology>>(a => a.GetMeterPointTopologies(),
				OnGetMeterPointTopologiesCompleted);
		}

		/// <summary>
		/// On success the merged point is removed from the registry first, and only then is the
		/// meter-level step chosen.
		/// </summary>
		private void OnMergeMeterPointDataCompleted(AsyncCompletedEventArgs e)
		{
			if (e.Error == null & !e.Cancelled)
			{
				MeterPointRegistry.DeleteEverythingForSingleMeterPointFromOspreyAsync(_meterPointToMerge, null).Run();

				// Example: keep MeterId 5 and merge MeterId 5 with no legacy instruments runs the
				// meter merge. MeterId 5 against 7, or either value null, shows the success alert
				// at once.
				if (_meterPointToKeep.MeterId.HasValue && _meterPointToMerge.MeterId.HasValue && _meterPointToKeep.MeterId.Value == _meterPointToMerge.MeterId.Value &&
					!_meterPointToKeep.AttachedInstrumentIsLegacy && !_meterPointToMerge.AttachedInstrumentIsLegacy)
				{
					MergeMeterPointMeterDataCoroutine().Run(); 
				}
				else
				{
					TelerikWindowManager.Alert(ApplicationStrings.Done, string.Format(ApplicationStrings.MeterPointMerge_Success_Message, _meterMeterPointToDeleteName, _meterMeterPointToKeepName), ApplicationStrings.OkButton);
				}
			}
			else
			{
				if (e.Error != null)
				{
					Busy.RemoveWatch();
					Logger.Log(LogLevel.Error, e.Error.Message);
					// Errors whose message contains "violation" are shown as a primary key merge
					// error. All other errors are shown with their own message.
					if (e.Error.Message.Contains("violation"))
					{
						TelerikWindowManager.Alert(ApplicationStrings.Error, ApplicationStrings.PrimaryKeyMergeError, ApplicationStrings.OkButton);
					}
					else
					{
						TelerikWindowManager.Alert(ApplicationStrings.Error, e.Error.Message, ApplicationStrings.OkButton);
					}
				}
			}
		}
		/// <summary>
		/// Replaces the topology list and then fills one slot from ActiveItem.
		/// </summary>
		private void OnGetMeterPointTopologiesCompleted(AsyncCompletedEventArgs<List<MeterPointTopology>> e)
		{
			try
			{
				if (!e.Cancelled && e.Result != null)
				{
					MeterPointTopologies.Clear();
					MeterPointTopologies.AddRange(e.Result);

					if (ToKeep)
					{
						_meterId1 = ActiveItem.MeterId;
						_meterPointToKeepOnline = ActiveItem.Connected;
						_meterMeterPointToKeepName = ActiveItem.Name;

						_meterPointToKeep = ActiveItem;

						Id1 = ActiveItem.Id;
						Name1 = ActiveItem.Name;
						Description1 = ActiveItem.Description;
						VoltageLevel1 = ActiveItem.VoltageLevel;
						// Single throws if no topology, or more than one, has the point's
						// TopologyId. The catch then shows it, and the slot fields already set
						// stay set.
						Topology1 = MeterPointTopologies.Single(t => t.Id == ActiveItem.TopologyId).Name;
					}
					else if (ToMerge)
					{
						_meterId2 = ActiveItem.MeterId;
						_meterPointToDeleteOnline = ActiveItem.Connected;
						_meterMeterPointToDeleteName = ActiveItem.Name;

						_meterPointToMerge = ActiveItem;

						Id2 = ActiveItem.Id;
						Name2 = ActiveItem.Name;
						Description2 = ActiveItem.Description;
						VoltageLevel2 = ActiveItem.VoltageLevel;
						Topology2 = MeterPointTopologies.Single(t => t.Id == ActiveItem.TopologyId).Name;
					}
				}
				else
				{
					// A cancelled call or a null result rethrows the call's error so the catch
					// below can show it.
					throw e.Error;
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}
		private void LoadMeterPointTopologies()
		{
			try
			{
				// Runs the one yielded result directly, with a fresh context, and does not step
				// through it as a coroutine.
				GetLoadMeterPointTopologiesCoroutine().Single().Execute(new CoroutineExecutionContext());
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}
		/// <summary>
		/// A failed activation leaves the topologies and both slots unchanged.
		/// </summary>
		private void OnItemActivationProcessed(object sender, ActivationProcessedEventArgs e)
		{
			try
			{
				if (e.Success)
				{
					LoadMeterPointTopologies();
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}
		/// <summary>
		/// Wraps base activation so a failure shows a dialog and does not propagate.
		/// </summary>
		protected override void OnActivate()
		{
			try
			{
				base.OnActivate();

			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}
	}
}
