/*
 * Drives a live meter-point display of four voltage and four current channels: on each processed
 * activation it copies the active item's waveform samples into preallocated chart collections, and
 * builds fundamental phasors whose angles are measured from voltage channel index 0. Each channel
 * has two sample collections. Every refresh flips a shared index (_vblit for voltage, _iblit for
 * current), fills the collection it now points at and raises property change, so the bound chart
 * is handed a different collection instance. OnInitialize must allocate all sixteen collections
 * before any refresh or ClearBindings. The voltage and current axes run on automatic ranges for a
 * few frames, collect the extremes seen, then pin a symmetric range until AutoScale clears it; two
 * child harmonics screens are activated and deactivated alongside this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Framework;
using Visiblox.Charts;


namespace Osprey.Light.Client.Features.MeterPoints
{

    /// <summary>
    /// NonShared gives each importer its own instance, so the buffer indices, scaling counters and
    /// child screens belong to one view only.
    /// </summary>
    [Export(typeof(MeterPointVoltageCurrentPhasorsAndWavesViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointVoltageCurrentPhasorsAndWavesViewModel : MeterPointRealtimeViewPart
    {
        /// <summary>
        /// One chart point; X is fixed at allocation and only Y is rewritten per frame. It raises
        /// no change notifications, so the chart picks up new Y values through the swap to the
        /// other collection and the property change that follows it.
        /// </summary>
        public class Sample
        {
            public double X { get; set; }
            public double Y { get; set; }
        }

        /// <summary>
        /// Both harmonics screens are built here from the base class's event aggregator, so they
        /// exist before OnActivate and OnDeactivate forward to them.
        /// </summary>
        [ImportingConstructor]
        public MeterPointVoltageCurrentPhasorsAndWavesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            VoltageHarmonics = MeterPointHarmonicsViewModel.CreateVoltageHarmonicsViewModel(_eventAggregator);
            CurrentHarmonics = MeterPointHarmonicsViewModel.CreateCurrentHarmonicsViewModel(_eventAggregator);
        }

        /// <summary>
        /// Both slots of every channel's pair are filled, because the flip index can land on either
        /// one; a slot left null would make ClearBindings throw and CreateWaveform fail into the
        /// error dialog.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            AllocSamples(ref _voltageWaveformForChannel1[0]);
            AllocSamples(ref _voltageWaveformForChannel2[0]);
            AllocSamples(ref _voltageWaveformForChannel3[0]);
            AllocSamples(ref _voltageWaveformForChannel4[0]);

            AllocSamples(ref _voltageWaveformForChannel1[1]);
            AllocSamples(ref _voltageWaveformForChannel2[1]);
            AllocSamples(ref _voltageWaveformForChannel3[1]);
            AllocSamples(ref _voltageWaveformForChannel4[1]);


            AllocSamples(ref _currentWaveformForChannel1[0]);
            AllocSamples(ref _currentWaveformForChannel2[0]);
            AllocSamples(ref _currentWaveformForChannel3[0]);
            AllocSamples(ref _currentWaveformForChannel4[0]);

            AllocSamples(ref _currentWaveformForChannel1[1]);
            AllocSamples(ref _currentWaveformForChannel2[1]);
            AllocSamples(ref _currentWaveformForChannel3[1]);
            AllocSamples(ref _currentWaveformForChannel4[1]);
        }

        /// <summary>
        /// Replaces whatever the slot held with a new collection whose X runs from 0 up to but not
        /// including 1080 in steps of 360/128 = 2.8125, giving 384 samples with Y at 0. The step is
        /// exactly representable in binary, so repeated addition lands on 1080 exactly and the
        /// count cannot drift by one.
        /// </summary>
        private void AllocSamples(ref BindableCollection<Sample> samples)
        {
            double step = 360.0 / 128.0;
            double end = 3 * 360.0;
            double iter = 0.0;

            samples = new BindableCollection<Sample>();

            for (iter = 0.0; iter < end; iter += step)
            {
                samples.Add(new Sample { X = iter });
            }
        }

        /// <summary>
        /// When true, frames are dropped after each reset of _cutoverSampleDrop (ClearBindings, or
        /// CreateCurrentWaveforms with no active item) until the counter reaches zero.
        /// </summary>
        public bool ContinuousMode = false;
        /// <summary>
        /// Starts full at _cutoverSampleDropMax (2), so in continuous mode the first two frames
        /// after construction are skipped too: frame 1 takes it to 1, frame 2 to 0, frame 3 is
        /// drawn.
        /// </summary>
        byte _cutoverSampleDrop = _cutoverSampleDropMax;
        protected override void OnActivationProcessed(object sender, ActivationProcessedEventArgs e)
        {
            // In continuous mode the first _cutoverSampleDropMax frames after a reset are skipped;
            // _cutoverSampleDrop counts down to zero and frames are drawn only from then on.
            // Outside continuous mode every successful frame is drawn, and a failed one still
            // decrements the counter, which stops at 0.
            if (e.Success && (!ContinuousMode || _cutoverSampleDrop == 0))
            {
                // Waveforms are refreshed before phasors; each of the four calls catches its own
                // exceptions, so a failure in one still lets the others run.
                CreateVoltageWaveforms();
                CreateCurrentWaveforms();

                // Voltage channel index 0's fundamental angle is the reference, so
                // VoltagePhasorForChannel1 always comes out at angle 0 and every other phasor,
                // current ones included, is shown relative to it.
                float refAngle = ActiveItem.Rms.VFundamAng<float>(0, 0);

                CreateVoltagePhasors(refAngle);
                CreateCurrentPhasors(refAngle);
            }
            else if (_cutoverSampleDrop > 0)
                _cutoverSampleDrop--;
        }

        /// <summary>
        /// Resets the display: flips both buffer indices, re-enables automatic axis ranges,
        /// restarts the frame drop, zeroes Y in the newly selected collections (X is kept), sets
        /// all phasors to null and then notifies every bound property. ToList copies the collection
        /// only to reach ForEach; the Sample objects it changes are the ones the collection holds.
        /// </summary>
        public override void ClearBindings()
        {
            _vblit++;
            _vblit %= 2;
            _iblit++;
            _iblit %= 2;
            AutoScale();
            _cutoverSampleDrop = _cutoverSampleDropMax;
            _voltageWaveformForChannel1[_vblit].ToList().ForEach(s => s.Y = 0);
            _voltageWaveformForChannel2[_vblit].ToList().ForEach(s => s.Y = 0);
            _voltageWaveformForChannel3[_vblit].ToList().ForEach(s => s.Y = 0);
            _voltageWaveformForChannel4[_vblit].ToList().ForEach(s => s.Y = 0);
            _currentWaveformForChannel1[_iblit].ToList().ForEach(s => s.Y = 0);
            _currentWaveformForChannel2[_iblit].ToList().ForEach(s => s.Y = 0);
            _currentWaveformForChannel3[_iblit].ToList().ForEach(s => s.Y = 0);
            _currentWaveformForChannel4[_iblit].ToList().ForEach(s => s.Y = 0);

            // Phasors become null here, whereas CreateCurrentPhasors uses Phasor.Null() objects
            // for a point without current measurement.
            _voltagePhasorForChannel1 = null;
            _voltagePhasorForChannel2 = null;
            _voltagePhasorForChannel3 = null;
            _voltagePhasorForChannel4 = null;
            _currentPhasorForChannel1 = null;
            _currentPhasorForChannel2 = null;
            _currentPhasorForChannel3 = null;
            _currentPhasorForChannel4 = null;

            NotifyOfPropertyChange(() => VoltageWaveformForChannel1);
            NotifyOfPropertyChange(() => VoltageWaveformForChannel2);
            NotifyOfPropertyChange(() => VoltageWaveformForChannel3);
            NotifyOfPropertyChange(() => VoltageWaveformForChannel4);
            NotifyOfPropertyChange(() => CurrentWaveformForChannel1);
            NotifyOfPropertyChange(() => CurrentWaveformForChannel2);
            NotifyOfPropertyChange(() => CurrentWaveformForChannel3);
            NotifyOfPropertyChange(() => CurrentWaveformForChannel4);
            NotifyOfPropertyChange(() => VoltagePhasorForChannel1);
            NotifyOfPropertyChange(() => VoltagePhasorForChannel2);
            NotifyOfPropertyChange(() => VoltagePhasorForChannel3);
            NotifyOfPropertyChange(() => VoltagePhasorForChannel4);
            NotifyOfPropertyChange(() => CurrentPhasorForChannel1);
            NotifyOfPropertyChange(() => CurrentPhasorForChannel2);
            NotifyOfPropertyChange(() => CurrentPhasorForChannel3);
            NotifyOfPropertyChange(() => CurrentPhasorForChannel4);
        }

        /// <summary>
        /// Index, 0 or 1, of the slot each waveform property returns; it is advanced by
        /// incrementing and taking modulo 2, so it alternates 0, 1, 0 and so on.
        /// </summary>
        byte _vblit = 0, _iblit = 0;
        /// <summary>
        /// Two collections per channel: each refresh flips the index, fills the slot it now points
        /// at and raises property change, so the binding reads a different instance than on the
        /// previous frame.
        /// </summary>
        BindableCollection<Sample>[] _voltageWaveformForChannel1 = new BindableCollection<Sample>[2];
        BindableCollection<Sample>[] _voltageWaveformForChannel2 = new BindableCollection<Sample>[2];
        BindableCollection<Sample>[] _voltageWaveformForChannel3 = new BindableCollection<Sample>[2];
        BindableCollection<Sample>[] _voltageWaveformForChannel4 = new BindableCollection<Sample>[2];
        /// <summary>
        /// Getters read the slot chosen by _vblit, so their value changes as soon as the index
        /// flips, even before the notification is raised.
        /// </summary>
        public BindableCollection<Sample> VoltageWaveformForChannel1 { get { return _voltageWaveformForChannel1[_vblit]; } }
        public BindableCollection<Sample> VoltageWaveformForChannel2 { get { return _voltageWaveformForChannel2[_vblit]; } }
        public BindableCollection<Sample> VoltageWaveformForChannel3 { get { return _voltageWaveformForChannel3[_vblit]; } }
        public BindableCollection<Sample> VoltageWaveformForChannel4 { get { return _voltageWaveformForChannel4[_vblit]; } }

        BindableCollection<Sample>[] _currentWaveformForChannel1 = new BindableCollection<Sample>[2];
        BindableCollection<Sample>[] _currentWaveformForChannel2 = new BindableCollection<Sample>[2];
        BindableCollection<Sample>[] _currentWaveformForChannel3 = new BindableCollection<Sample>[2];
        BindableCollection<Sample>[] _currentWaveformForChannel4 = new BindableCollection<Sample>[2];
        /// <summary>
        /// Same pairing as the voltage properties, chosen by _iblit.
        /// </summary>
        public BindableCollection<Sample> CurrentWaveformForChannel1 { get { return _currentWaveformForChannel1[_iblit]; } }
        public BindableCollection<Sample> CurrentWaveformForChannel2 { get { return _currentWaveformForChannel2[_iblit]; } }
        public BindableCollection<Sample> CurrentWaveformForChannel3 { get { return _currentWaveformForChannel3[_iblit]; } }
        public BindableCollection<Sample> CurrentWaveformForChannel4 { get { return _currentWaveformForChannel4[_iblit]; } }


        /// <summary>
        /// The harmonics screens are activated after this screen's own activation.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            VoltageHarmonics.Activate();
            CurrentHarmonics.Activate();
        }

        /// <summary>
        /// Children are deactivated in the reverse of the order OnActivate used, before the base
        /// call, with close passed through.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            CurrentHarmonics.Deactivate(close);
            VoltageHarmonics.Deactivate(close);

            base.OnDeactivate(close);
        }




        /// <summary>
        /// Number of frames the voltage axis stays on automatic range before it is pinned: with 5,
        /// four frames add their extremes and the fifth pins. It must be at least 2, or the range
        /// would be pinned straight from the double.MaxValue/MinValue starting values and become
        /// infinite.
        /// </summary>
        static readonly int maxVoltageRangeSyncTime = 5;
        int voltageRangeSyncTime = maxVoltageRangeSyncTime;
        /// <summary>
        /// Extremes of the voltage axis's automatic range gathered across frames; they start at the
        /// opposite extremes so the first Math.Max/Math.Min takes the frame's value.
        /// </summary>
        double minVoltage = double.MaxValue, maxVoltage = double.MinValue;
        static readonly int maxCurrentRangeSyncTime = 5;
        int currentRangeSyncTime = maxCurrentRangeSyncTime;
        double minCurrent = double.MaxValue, maxCurrent = double.MinValue;
        /// <summary>
        /// Restarts range collection for both quantities and clears the fixed Range on the voltage
        /// chart, the current chart and the combined chart's secondary axis, so those axes fall
        /// back to their computed ActualRange until the next pinning. With no view attached only
        /// the counters are reset.
        /// </summary>
        public void AutoScale()
        {
            voltageRangeSyncTime = maxVoltageRangeSyncTime;
            maxVoltage = double.MinValue;
            minVoltage = double.MaxValue;
            currentRangeSyncTime = maxCurrentRangeSyncTime;
            maxCurrent = double.MinValue;
            minCurrent = double.MaxValue;
            // GetView gives null when no view is attached, which skips the axis changes.
            var v = (MeterPointVoltageCurrentPhasorsAndWavesView)GetView();
            if (null != v)
            {
                v.CurrentChart.YAxis.Range = null;
                v.VoltageChart.YAxis.Range = null;
                v.VoltageAndCurrentWaveformChart.SecondaryYAxis.Range = null;
            }
        }



        /// <summary>
        /// Flips _vblit, writes the four channels' voltage samples into the newly selected slots,
        /// notifies, then runs one step of the axis-pinning cycle. With no active item the waveform
        /// is null, CreateWaveform writes nothing, and the flipped-to slots keep the values they
        /// last held.
        /// </summary>
        void CreateVoltageWaveforms()
        {
            try
            {
                var waveform = ActiveItem == null ? null : ActiveItem.Wave;
                _vblit++;
                _vblit %= 2;
                CreateWaveform(waveform, 1, false, ref _voltageWaveformForChannel1[_vblit]);
                CreateWaveform(waveform, 2, false, ref _voltageWaveformForChannel2[_vblit]);
                CreateWaveform(waveform, 3, false, ref _voltageWaveformForChannel3[_vblit]);
                CreateWaveform(waveform, 4, false, ref _voltageWaveformForChannel4[_vblit]);

                NotifyOfPropertyChange(() => VoltageWaveformForChannel1);
                NotifyOfPropertyChange(() => VoltageWaveformForChannel2);
                NotifyOfPropertyChange(() => VoltageWaveformForChannel3);
                NotifyOfPropertyChange(() => VoltageWaveformForChannel4);

                var v = (MeterPointVoltageCurrentPhasorsAndWavesView)GetView();
                if (null != v)
                {
                    // The && short-circuits, so the counter only decrements while the axis is on
                    // automatic range. With the default of 5, frames 1 to 4 take it to 4, 3, 2, 1
                    // and fall to the last branch to collect extremes; frame 5 reaches 0 and pins
                    // the range from those four frames, not from its own.
                    if (null == v.VoltageChart.YAxis.Range && 0 == --voltageRangeSyncTime)
                    {
                        // Symmetric range about zero from the larger magnitude: with collected min
                        // -320 and max 330, m is 330 and the axis becomes -346.5 to 346.5.
                        var m = Math.Max(Math.Abs(minVoltage), Math.Abs(maxVoltage));
                        v.VoltageChart.YAxis.Range = (IRange)v.VoltageChart.YAxis.ActualRange;
                        v.VoltageChart.YAxis.Range.Maximum = m * 1.05;
                        v.VoltageChart.YAxis.Range.Minimum = m * -1.05;

                        // The combined chart's primary axis gets a 10% margin instead, 363 for the
                        // example above; this is done only when the combined chart's secondary
                        // axis already has a computed range.
                        if (null != v.VoltageAndCurrentWaveformChart.SecondaryYAxis.ActualRange)
                        {
                            v.VoltageAndCurrentWaveformChart.YAxis.Range = (IRange)v.VoltageAndCurrentWaveformChart.YAxis.ActualRange;
                            v.VoltageAndCurrentWaveformChart.YAxis.Range.Maximum = m * 1.1;
                            v.VoltageAndCurrentWaveformChart.YAxis.Range.Minimum = -m * 1.1;
                        }
                    }
                    else if (null != v.VoltageChart.YAxis.Range)
                    {
                        // Once pinned, the counter and extremes are reset on every frame, so after
                        // AutoScale clears the range a full five-frame collection starts again.
                        voltageRangeSyncTime = maxVoltageRangeSyncTime;
                        maxVoltage = double.MinValue;
                        minVoltage = double.MaxValue;
                    }
                    else
                    {
                        // Extremes come from the axis's computed range, not from the sample
                        // values.
                        maxVoltage = Math.Max(maxVoltage, (double)((IRange)v.VoltageChart.YAxis.ActualRange).Maximum);
                        minVoltage = Math.Min(minVoltage, (double)((IRange)v.VoltageChart.YAxis.ActualRange).Minimum);
                    }

                    // All four current series are bound to the combined chart's secondary axis on
                    // every voltage refresh, so in that chart current scales separately from
                    // voltage.
                    v.CurrentWaveformForChannel1LineSeries.YAxis = v.VoltageAndCurrentWaveformChart.SecondaryYAxis;
                    v.CurrentWaveformForChannel2LineSeries.YAxis = v.VoltageAndCurrentWaveformChart.SecondaryYAxis;
                    v.CurrentWaveformForChannel3LineSeries.YAxis = v.VoltageAndCurrentWaveformChart.SecondaryYAxis;
                    v.CurrentWaveformForChannel4LineSeries.YAxis = v.VoltageAndCurrentWaveformChart.SecondaryYAxis;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a failed cast of the view or of ActualRange, is shown in a
                // dialog and the rest of this method is skipped; notifications already raised stay
                // raised.
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Current counterpart of CreateVoltageWaveforms, flipping _iblit; the current chart
        /// follows the same five-frame pinning trace with a 5% margin, and the combined chart's
        /// secondary axis is pinned with a 10% margin.
        /// </summary>
        void CreateCurrentWaveforms()
        {
            try
            {
                // A point with no current measurement, or no active item, gets its current half
                // zeroed; only with no active item are the scaling and the drop counter reset as
                // in ClearBindings. The voltage waveforms are left alone.
                if (null == ActiveItem || !ActiveItem.IsCurrentMeter)
                {
                    _iblit++;
                    _iblit %= 2;
                    if (null == ActiveItem)
                    {
                        AutoScale();
                        _cutoverSampleDrop = _cutoverSampleDropMax;
                    }
                    // Zeroing goes into the newly selected slots, so once notified the view shows
                    // flat lines rather than the previous frame's data.
                    _currentWaveformForChannel1[_iblit].ToList().ForEach(s => s.Y = 0);
                    _currentWaveformForChannel2[_iblit].ToList().ForEach(s => s.Y = 0);
                    _currentWaveformForChannel3[_iblit].ToList().ForEach(s => s.Y = 0);
                    _currentWaveformForChannel4[_iblit].ToList().ForEach(s => s.Y = 0);

                    // A later CreateCurrentPhasors call replaces these with Phasor.Null() objects
                    // when a non-current-meter item is drawn.
                    _currentPhasorForChannel1 = null;
                    _currentPhasorForChannel2 = null;
                    _currentPhasorForChannel3 = null;
                    _currentPhasorForChannel4 = null;

                    NotifyOfPropertyChange(() => CurrentWaveformForChannel1);
                    NotifyOfPropertyChange(() => CurrentWaveformForChannel2);
                    NotifyOfPropertyChange(() => CurrentWaveformForChannel3);
                    NotifyOfPropertyChange(() => CurrentWaveformForChannel4);
                    NotifyOfPropertyChange(() => CurrentPhasorForChannel1);
                    NotifyOfPropertyChange(() => CurrentPhasorForChannel2);
                    NotifyOfPropertyChange(() => CurrentPhasorForChannel3);
                    NotifyOfPropertyChange(() => CurrentPhasorForChannel4);
                }
                else
                {
                    var waveform = ActiveItem.Wave;
                    _iblit++;
                    _iblit %= 2;
                    CreateWaveform(waveform, 1, true, ref _currentWaveformForChannel1[_iblit]);
                    CreateWaveform(waveform, 2, true, ref _currentWaveformForChannel2[_iblit]);
                    CreateWaveform(waveform, 3, true, ref _currentWaveformForChannel3[_iblit]);
                    CreateWaveform(waveform, 4, true, ref _currentWaveformForChannel4[_iblit]);

                    NotifyOfPropertyChange(() => CurrentWaveformForChannel1);
                    NotifyOfPropertyChange(() => CurrentWaveformForChannel2);
                    NotifyOfPropertyChange(() => CurrentWaveformForChannel3);
                    NotifyOfPropertyChange(() => CurrentWaveformForChannel4);

                    // Series rebinding is left to CreateVoltageWaveforms; only the axis cycle runs
                    // here.
                    var v = (MeterPointVoltageCurrentPhasorsAndWavesView)GetView();
                    if (null != v)
                    {
                        if (null == v.CurrentChart.YAxis.Range && 0 == --currentRangeSyncTime)
                        {
                            // For example, collected extremes -12 and 8 give m = 12, a current
                            // axis of -12.6 to 12.6 and a combined secondary axis of -13.2 to
                            // 13.2.
                            var m = Math.Max(Math.Abs(minCurrent), Math.Abs(maxCurrent));
                            v.CurrentChart.YAxis.Range = (IRange)v.CurrentChart.YAxis.ActualRange;
                            v.CurrentChart.YAxis.Range.Maximum = m * 1.05;
                            v.CurrentChart.YAxis.Range.Minimum = m * -1.05;

                            if (null != v.VoltageAndCurrentWaveformChart.SecondaryYAxis.ActualRange)
                            {
                                v.VoltageAndCurrentWaveformChart.SecondaryYAxis.Range = (IRange)v.VoltageAndCurrentWaveformChart.SecondaryYAxis.ActualRange;
                                v.VoltageAndCurrentWaveformChart.SecondaryYAxis.Range.Maximum = m * 1.1;
                                v.VoltageAndCurrentWaveformChart.SecondaryYAxis.Range.Minimum = m * -1.1;
                            }
                        }
                        else if (null != v.CurrentChart.YAxis.Range)
                        {
                            currentRangeSyncTime = maxCurrentRangeSyncTime;
                            maxCurrent = double.MinValue;
                            minCurrent = double.MaxValue;
                        }
                        else
                        {
                            maxCurrent = Math.Max(maxCurrent, (double)((IRange)v.CurrentChart.YAxis.ActualRange).Maximum);
                            minCurrent = Math.Min(minCurrent, (double)((IRange)v.CurrentChart.YAxis.ActualRange).Minimum);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Rebuilt as new Phasor objects on every drawn frame, and null after ClearBindings.
        /// </summary>
        Phasor _voltagePhasorForChannel1, _voltagePhasorForChannel2, _voltagePhasorForChannel3, _voltagePhasorForChannel4;
        public Phasor VoltagePhasorForChannel1 { get { return _voltagePhasorForChannel1; } }
        public Phasor VoltagePhasorForChannel2 { get { return _voltagePhasorForChannel2; } }
        public Phasor VoltagePhasorForChannel3 { get { return _voltagePhasorForChannel3; } }
        public Phasor VoltagePhasorForChannel4 { get { return _voltagePhasorForChannel4; } }

        Phasor _currentPhasorForChannel1, _currentPhasorForChannel2, _currentPhasorForChannel3, _currentPhasorForChannel4;
        public Phasor CurrentPhasorForChannel1 { get { return _currentPhasorForChannel1; } }
        public Phasor CurrentPhasorForChannel2 { get { return _currentPhasorForChannel2; } }
        public Phasor CurrentPhasorForChannel3 { get { return _currentPhasorForChannel3; } }
        public Phasor CurrentPhasorForChannel4 { get { return _currentPhasorForChannel4; } }

        /// <summary>
        /// Magnitude and angle come from the fundamental of channel indices 0 to 3, with 0 as the
        /// second argument for all; the angle is reduced by refAngle and not wrapped, so a channel
        /// at -170 with a reference of 170 gives -340.
        /// </summary>
        void CreateVoltagePhasors(float refAngle)
        {
            try
            {
                var data = ActiveItem.Rms;
                _voltagePhasorForChannel1 = new Phasor(data.VFundamMag<float>(0, 0), data.VFundamAng<float>(0, 0) - refAngle);
                _voltagePhasorForChannel2 = new Phasor(data.VFundamMag<float>(1, 0), data.VFundamAng<float>(1, 0) - refAngle);
                _voltagePhasorForChannel3 = new Phasor(data.VFundamMag<float>(2, 0), data.VFundamAng<float>(2, 0) - refAngle);
                _voltagePhasorForChannel4 = new Phasor(data.VFundamMag<float>(3, 0), data.VFundamAng<float>(3, 0) - refAngle);

                NotifyOfPropertyChange(() => VoltagePhasorForChannel1);
                NotifyOfPropertyChange(() => VoltagePhasorForChannel2);
                NotifyOfPropertyChange(() => VoltagePhasorForChannel3);
                NotifyOfPropertyChange(() => VoltagePhasorForChannel4);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Current phasors use the same reference as the voltage ones, so both sets share one angle
        /// origin; a point without current measurement gets Phasor.Null() objects rather than null.
        /// IsDeltaTopology is notified here too, so topology-dependent bindings refresh once per
        /// drawn frame.
        /// </summary>
        void CreateCurrentPhasors(float refAngle)
        {
            try
            {
                if (ActiveItem.IsCurrentMeter)
                {
                    var data = ActiveItem.Rms;
                    _currentPhasorForChannel1 = new Phasor(data.IFundamMag<float>(0, 0), data.IFundamAng<float>(0, 0) - refAngle);
                    _currentPhasorForChannel2 = new Phasor(data.IFundamMag<float>(1, 0), data.IFundamAng<float>(1, 0) - refAngle);
                    _currentPhasorForChannel3 = new Phasor(data.IFundamMag<float>(2, 0), data.IFundamAng<float>(2, 0) - refAngle);
                    _currentPhasorForChannel4 = new Phasor(data.IFundamMag<float>(3, 0), data.IFundamAng<float>(3, 0) - refAngle);
                }
                else
                {
                    _currentPhasorForChannel1 = Phasor.Null();
                    _currentPhasorForChannel2 = Phasor.Null();
                    _currentPhasorForChannel3 = Phasor.Null();
                    _currentPhasorForChannel4 = Phasor.Null();
                }

                NotifyOfPropertyChange(() => IsDeltaTopology);
                NotifyOfPropertyChange(() => CurrentPhasorForChannel1);
                NotifyOfPropertyChange(() => CurrentPhasorForChannel2);
                NotifyOfPropertyChange(() => CurrentPhasorForChannel3);
                NotifyOfPropertyChange(() => CurrentPhasorForChannel4);
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Copies one channel's samples into the Y values of an existing collection in order,
        /// without adding or removing items, so X values and count stay as allocated. channelNumber
        /// is 1-based and indexes ISamples or VSamples at channelNumber - 1; a null waveform writes
        /// nothing.
        /// </summary>
        void CreateWaveform(
            Waveform waveform,
            int channelNumber, bool isCurrent,
            ref BindableCollection<Sample> curSamples)
        {
            try
            {
                if (null == waveform)
                    return;

                var curSamplesEnum = curSamples.GetEnumerator();
                curSamplesEnum.Reset();
                if (isCurrent)
                {
                    foreach (var v in waveform.ISamples[channelNumber - 1])
                    {
                        // The copy stops at the first null Current, which is how an exhausted
                        // enumerator is detected here; a waveform with fewer values than the
                        // collection leaves the remaining samples' Y as they were.
                        curSamplesEnum.MoveNext();
                        if (null != curSamplesEnum.Current)
                            curSamplesEnum.Current.Y = v;
                        else break;
                    }
                }
                else
                {
                    foreach (var v in waveform.VSamples[channelNumber - 1])
                    {
                        curSamplesEnum.MoveNext();
                        if (null != curSamplesEnum.Current)
                            curSamplesEnum.Current.Y = v;
                        else break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// False with no active item; true for both the Delta and the DeltaPhaseCurrent topology.
        /// Change notification for it comes from CreateCurrentPhasors.
        /// </summary>
        public bool IsDeltaTopology { get { return null != ActiveItem && (MeterPointTopologyEnum.Delta == ActiveItem.Topology || MeterPointTopologyEnum.DeltaPhaseCurrent == ActiveItem.Topology); } }

        /// <summary>
        /// Child harmonics screens, assigned once in the constructor and driven by OnActivate and
        /// OnDeactivate.
        /// </summary>
        public Screen VoltageHarmonics { get; private set; }
        public Screen CurrentHarmonics { get; private set; }

        /// <summary>
        /// Wraps a pair of doubles with an empty Description; instances come only from Create or
        /// Empty because the constructor is private.
        /// </summary>
        public class PhasorsInfo
        {
            private PhasorsInfo(Tuple<double, double> value)
            {
                try
                {
                    Description = string.Empty;
                    Value = value;
                }
                catch (Exception ex)
                {
                    ErrorHelper.ShowErrorDialog(ex);
                }
            }

            public string Description { get; private set; }
            public Tuple<double, double> Value { get; private set; }

            /// <summary>
            /// Select is lazy, so the try covers only building the query: a null values argument is
            /// caught here and yields null after the dialog, while each constructor runs later,
            /// during enumeration.
            /// </summary>
            public static IEnumerable<PhasorsInfo> Create(IEnumerable<Tuple<double, double>> values)
            {
                try
                {
                    return values.Select(value => new PhasorsInfo(value));
                }
                catch (Exception ex)
                {
                    ErrorHelper.ShowErrorDialog(ex);
                }
                return null;
            }

            /// <summary>
            /// A new single-entry array holding the value (0, 0) on each call.
            /// </summary>
            public static IEnumerable<PhasorsInfo> Empty()
            {
                return new PhasorsInfo[] { new PhasorsInfo(new Tuple<double, double>(0, 0)) };
            }
        }

        /// <summary>
        /// Frames skipped in continuous mode after each reset; the counter stops at 0, so the byte
        /// never wraps.
        /// </summary>
        private static readonly byte _cutoverSampleDropMax = 2;
    }
}
