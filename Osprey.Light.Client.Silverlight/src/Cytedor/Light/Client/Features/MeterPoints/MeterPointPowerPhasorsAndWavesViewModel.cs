/*
 * Turns each activated measurement block into per-index power phasors, a total phasor and the
 * largest magnitude among them, for a phasor view to bind. The base class's event handling assigns
 * ActiveItem and leads to OnActivationProcessed. That method either derives the phasors from the
 * block's Rms data or resets them, then raises change notifications for every bound property.
 * ClearBindings empties all values and is called by the owning screen when its meter point
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
  [Export(typeof(MeterPointPowerPhasorsAndWavesViewModel))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public class MeterPointPowerPhasorsAndWavesViewModel : MeterPointRealtimeViewPart
  {
    double _maximumMagnitude;
    Phasor _powerMeter1, _powerMeter2, _powerMeter3, _powerMeter4, _totalPower;
    /// <summary>
    /// Keeps its previous value when activation fails or bindings are cleared; only a successful
    /// current-meter activation sets it.
    /// </summary>
    Visibility _powerMeter3Visibility;
    [ImportingConstructor]
    public MeterPointPowerPhasorsAndWavesViewModel(IEventAggregator events)
      : base(events)
    {
    }

    protected override void OnActivationProcessed(object sender, ActivationProcessedEventArgs e)
    {
      try
      {
        // Phasors are derived only when activation succeeded and ActiveItem reports
        // IsCurrentMeter; otherwise every value is reset below.
        if (e.Success && ActiveItem.IsCurrentMeter)
        {
          var rms = ActiveItem.Rms;
          _powerMeter1 = new Phasor(rms.DeriveSFundam(0), rms.DerivePowerAngle(0));
          _powerMeter2 = new Phasor(rms.DeriveSFundam(1), rms.DerivePowerAngle(1));

          // A two-wire topology has no index 2 phasor, so it is set to null and collapsed, and
          // CalculateMaximumMagnitude then leaves it out of the maximum.
          if (ActiveItem.Topology != MeterPointTopologyEnum.MeterPointTwoWire)
          {
            _powerMeter3 = new Phasor(rms.DeriveSFundam(2), rms.DerivePowerAngle(2));
           
            _powerMeter3Visibility = Visibility.Visible;
          }
          else
          {
            _powerMeter3 = null;
            _powerMeter3Visibility = Visibility.Collapsed;
          }
          _powerMeter4 = new Phasor(rms.DeriveSFundam(3), rms.DerivePowerAngle(3));
          _totalPower = new Phasor(rms.DeriveSFundamTotal(), rms.DerivePowerAngleTotal());
          // Must run after all phasors and the visibility are set, because it reads them.
          _maximumMagnitude = CalculateMaximumMagnitude();
        }
        else
        {
          _powerMeter1 = Phasor.Null();
          _powerMeter2 = Phasor.Null();
          _powerMeter3 = Phasor.Null();
          _powerMeter4 = Phasor.Null();
          _totalPower = Phasor.Null();
          _maximumMagnitude = 0.0;
        }

        // The properties have no notifying setters, so these calls are what refresh the view.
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

    public override void ClearBindings()
    {
      _powerMeter1 = null;
      _powerMeter2 = null;
      _powerMeter3 = null;
      _powerMeter4 = null;
      _totalPower = null;
      // NaN here, unlike the 0.0 set after a failed activation; the visibility field keeps its
      // last value.
      _maximumMagnitude = Double.NaN;

      NotifyOfPropertyChange(() => PowerMeter1);
      NotifyOfPropertyChange(() => PowerMeter2);
      NotifyOfPropertyChange(() => PowerMeter3Visibility);
      NotifyOfPropertyChange(() => PowerMeter3);
      NotifyOfPropertyChange(() => PowerMeter4);
      NotifyOfPropertyChange(() => TotalPower);
      NotifyOfPropertyChange(() => MaximumMagnitude);
    }

    private double CalculateMaximumMagnitude()
    {
      try
      {
        // Indexes 0, 1 and 3 and the total are always included, so Max never sees an empty list;
        // e.g. magnitudes 10, 25, 5, 30 plus a visible third of 12 give 30.
        var vectors = new List<Phasor> {_powerMeter1, _powerMeter2, _powerMeter4, _totalPower};
        if (_powerMeter3Visibility == Visibility.Visible)
        {
          vectors.Add(_powerMeter3);
        }
        
        return vectors.Max(x => x.Magnitude);
      }
      catch (Exception ex)
      {
        // Any exception shows the error dialog, and the magnitude falls back to 0.0.
        ErrorHelper.ShowErrorDialog(ex);
      }
      return 0.0;
    }

    public double MaximumMagnitude
    {
      get { return _maximumMagnitude; }
    }

    public Phasor PowerMeter1
    {
      get { return _powerMeter1; }
    }

    public Phasor PowerMeter2
    {
      get { return _powerMeter2; }
    }

    public Phasor PowerMeter3
    {
      get { return _powerMeter3; }
    }

    public Visibility PowerMeter3Visibility
    {
      get { return _powerMeter3Visibility; }
    }

    public Phasor PowerMeter4
    {
      get { return _powerMeter4; }
    }

    public Phasor TotalPower
    {
      get { return _totalPower; }
    }
  }
}
