/*
 * Builds power phasors for four measurement channels and their total from the active meter point's
 * Rms data, and tracks the largest magnitude among them. Each processed activation recomputes
 * everything, and a point that is not the current meter gets null phasors. The properties have no
 * setters, so the view sees changes only through the NotifyOfPropertyChange calls made after all
 * fields are set.
 */
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Light.Client.Framework;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;

namespace Osprey.Light.Client.Features.MeterPoints
{
	[Export(typeof(MeterPointPowerPhasorsAndWavesViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class MeterPointPowerPhasorsAndWavesViewModel : MeterPointRealtimeViewPart
	{
		[ImportingConstructor]
		public MeterPointPowerPhasorsAndWavesViewModel(IEventAggregator events)
			: base(events)
		{
		}

		/// <summary>
		/// Channels are indexed 0 to 3. Split topology has no third channel, so that phasor is null
		/// and hidden.
		/// </summary>
		protected override void OnActivationProcessed(object sender, ActivationProcessedEventArgs e)
		{
			try
			{
				if (e.Success && ActiveItem.IsCurrentMeter)
				{
					var td = ActiveItem.Rms;

					_powerMeter1 = new Phasor(td.DeriveSFundam(0), td.DerivePowerAngle(0));
					_powerMeter2 = new Phasor(td.DeriveSFundam(1), td.DerivePowerAngle(1));
					if (ActiveItem.Topology != Osprey.Common.DataContracts.MeterPointTopologyEnum.Split)
					{
						_powerMeter3 = new Phasor(td.DeriveSFundam(2), td.DerivePowerAngle(2));
						_powerMeter3Visibility = Visibility.Visible;
					}
					else
					{
						_powerMeter3 = null;
						_powerMeter3Visibility = Visibility.Collapsed;
					}
					_powerMeter4 = new Phasor(td.DeriveSFundam(3), td.DerivePowerAngle(3));

					_totalPower = new Phasor(td.DeriveSFundamTotal(), td.DerivePowerAngleTotal());

					// This must run after the visibility is set, because CalculateMaximumMagnitude
					// reads _powerMeter3Visibility to decide whether channel 3 counts.
					_maximumMagnitude = CalculateMaximumMagnitude();
				}
				else
				{
					// Placeholder phasors with a maximum of 0 stand in when activation fails or
					// the point is not the current meter.
					_powerMeter1 = Phasor.Null();
					_powerMeter2 = Phasor.Null();
					_powerMeter3 = Phasor.Null();
					_powerMeter4 = Phasor.Null();
					_totalPower = Phasor.Null();
					_maximumMagnitude = 0;
				}

				NotifyOfPropertyChange(() => PowerMeter1);
				NotifyOfPropertyChange(() => PowerMeter2);
				NotifyOfPropertyChange(() => PowerMeter3Visibility);
				NotifyOfPropertyChange(() => PowerMeter3);
				NotifyOfPropertyChange(() => PowerMeter4);
				NotifyOfPropertyChange(() => TotalPower);
				NotifyOfPropertyChange(() => MaximumMagnitude);
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
		}

		/// <summary>
		/// Nulls every phasor and sets the maximum to NaN, then notifies so the bound view drops
		/// its values.
		/// </summary>
		public override void ClearBindings()
		{
			_powerMeter1 = null;
			_powerMeter2 = null;
			_powerMeter3 = null;
			_powerMeter4 = null;
			_totalPower = null;
			_maximumMagnitude = Double.NaN;

			NotifyOfPropertyChange(() => PowerMeter1);
			NotifyOfPropertyChange(() => PowerMeter2);
			NotifyOfPropertyChange(() => PowerMeter3Visibility);
			NotifyOfPropertyChange(() => PowerMeter3);
			NotifyOfPropertyChange(() => PowerMeter4);
			NotifyOfPropertyChange(() => TotalPower);
			NotifyOfPropertyChange(() => MaximumMagnitude);
		}

		/// <summary>
		/// Takes the largest Magnitude over channels 1, 2 and 4 and the total, plus channel 3 only
		/// when it is visible. Example: magnitudes 3, 5, 2 and 9 with channel 3 collapsed give 9.
		/// Any exception shows a dialog and returns 0.
		/// </summary>
		private double CalculateMaximumMagnitude()
		{
			try
			{
				var magnitudes = new System.Collections.Generic.List<Phasor>
				{
					_powerMeter1,
					_powerMeter2,
					_powerMeter4,
					_totalPower
				};
				if (_powerMeter3Visibility == Visibility.Visible)
				{
					magnitudes.Add(_powerMeter3);
				}
				return magnitudes.Max(x => (double)x.Magnitude);
			}
			catch (Exception ex)
			{
				ErrorHelper.ShowErrorDialog(ex);
			}
			return 0;
		}

		public double MaximumMagnitude { get { return _maximumMagnitude; } }

		public Phasor PowerMeter1 { get { return _powerMeter1; } }
		public Phasor PowerMeter2 { get { return _powerMeter2; } }
		public Phasor PowerMeter3 { get { return _powerMeter3; } }
		public Visibility PowerMeter3Visibility { get { return _powerMeter3Visibility; } }
		public Phasor PowerMeter4 { get { return _powerMeter4; } }
		public Phasor TotalPower { get { return _totalPower; } }

		private double _maximumMagnitude;

		private Phasor _powerMeter1;
		private Phasor _powerMeter2;
		private Phasor _powerMeter3;
		private Phasor _powerMeter4;
		private Phasor _totalPower;

		private Visibility _powerMeter3Visibility;

	}
}
