/*
 * Turns a meter point's realtime sample and RMS data into four voltage and four current waveform
 * collections and phasors for binding, and fixes each chart's axis range after a few frames of
 * automatic scaling. OnInitialize gives every waveform two point collections. Each redraw in
 * OnActivationProcessed flips a voltage or current index, writes new samples into the newly
 * selected collection and raises change notifications, so bindings read a different instance.
 * Phasor angles are taken relative to the channel 1 voltage angle. AutoScale and ClearBindings
 * reset the frame counters and extrema that the waveform methods share, and continuous mode skips
 * the first activations after a reset.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;

    using Caliburn.Micro;

    using Osprey.Common.DataContracts;
    using Osprey.Light.Client.Framework;
    using Osprey.Light.Client.Framework.Meter;

    using MeterPointTopologyEnum = Osprey.Common.DataContracts.MeterPointTopologyEnum;

    /// <summary>
    /// View model for voltage and current waves, phasors.
    /// </summary>
    [Export(typeof(MeterPointVoltageCurrentPhasorsAndWavesViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointVoltageCurrentPhasorsAndWavesViewModel : MeterPointRealtimeViewPart
    {
        /// <summary>
        /// Максимальное значение задержки отображения завышенных значений.
        /// </summary>
        private static readonly byte _cutoverSampleDropMax = 2;

        #region Fields

        /// <summary>
        /// Максимальное время, в течение которого значения напряжения могут быть завышенными. (секунд)
        /// </summary>
        private static readonly int maxVoltageRangeSyncTime = 5;

        /// <summary>
        /// Максимальное время, в течение которого значения тока могут быть завышенными. (секунд)
        /// </summary>
        private static readonly int maxCurrentRangeSyncTime = 5;

        /// <summary>
        /// Биты блита напряжений.
        /// </summary>
        private byte _vblit;

        /// <summary>
        /// Биты блита токов.
        /// </summary>
        private byte _iblit;

        /// <summary>
        /// Текущее количество завышенных значений напряжения, которые можно получить за определенное время.
        /// </summary>
        private int voltageRangeSyncTime = maxVoltageRangeSyncTime;

        /// <summary>
        /// Минимальное завышенное значение напряжения. (В)
        /// </summary>
        private double minVoltage = Double.MaxValue;

        /// <summary>
        /// Максимальное завышенное значение напряжения. (В)
        /// </summary>
        private double maxVoltage = Double.MinValue;

        /// <summary>
        /// Счетчик задержки инициализации напряжений.
        /// </summary>
        private byte _cutoverSampleDrop = _cutoverSampleDropMax;

        /// <summary>
        ///  Блит массивов напряжений.
        /// </summary>
        private BindableCollection<Sample>[] _voltageWaveformForChannel1 = new BindableCollection<Sample>[2];

        /// <summary>
        /// Блит массивов напряжений.
        /// </summary>
        private BindableCollection<Sample>[] _voltageWaveformForChannel2 = new BindableCollection<Sample>[2];

        /// <summary>
        /// Блит массивов напряжений.
        /// </summary>
        private BindableCollection<Sample>[] _voltageWaveformForChannel3 = new BindableCollection<Sample>[2];

        /// <summary>
        /// Блит массивов напряжений.
        /// </summary>
        private BindableCollection<Sample>[] _voltageWaveformForChannel4 = new BindableCollection<Sample>[2];

        /// <summary>
        /// Блит массивов токов.
        /// </summary>
        private BindableCollection<Sample>[] _currentWaveformForChannel1 = new BindableCollection<Sample>[2];

        /// <summary>
        /// Блит массивов токов.
        /// </summary>
        private BindableCollection<Sample>[] _currentWaveformForChannel2 = new BindableCollection<Sample>[2];

        /// <summary>
        /// Блит массивов токов.
        /// </summary>
        private BindableCollection<Sample>[] _currentWaveformForChannel3 = new BindableCollection<Sample>[2];

        /// <summary>
        /// Блит массивов токов.
        /// </summary>
        private BindableCollection<Sample>[] _currentWaveformForChannel4 = new BindableCollection<Sample>[2];

        /// <summary>
        /// Векторная диаграмма напряжения в первом канале.
        /// </summary>
        private Phasor _voltagePhasorForChannel1;

        /// <summary>
        /// Векторная диаграмма напряжения во втором канале.
        /// </summary>
        private Phasor _voltagePhasorForChannel2;

        /// <summary>
        /// Векторная диаграмма напряжения в третьем канале.
        /// </summary>
        private Phasor _voltagePhasorForChannel3;

        /// <summary>
        /// Векторная диаграмма напряжения в четвертом канале.
        /// </summary>
        private Phasor _voltagePhasorForChannel4;

        /// <summary>
        /// Векторная диаграмма тока в первом канале.
        /// </summary>
        private Phasor _currentPhasorForChannel1;

        /// <summary>
        /// Векторная диаграмма тока во втором канале.
        /// </summary>
        private Phasor _currentPhasorForChannel2;

        /// <summary>
        /// Векторная диаграмма тока в третьем канале.
        /// </summary>
        private Phasor _currentPhasorForChannel3;

        /// <summary>
        /// Векторная диаграмма тока в четвертом канале.
        /// </summary>
        private Phasor _currentPhasorForChannel4;

        /// <summary>
        /// Максимальное завышенное значение тока. (А)
        /// </summary>
        private double maxCurrent = Double.MinValue;

        /// <summary>
        /// Минимальное завышенное значение тока. (А)
        /// </summary>
        private double minCurrent = Double.MaxValue;

        /// <summary>
        /// Текущее количество завышенных значений тока, которые можно получить за определенное время.
        /// </summary>
        private int currentRangeSyncTime = maxCurrentRangeSyncTime;

        /// <summary>
        /// The _event aggregator.
        /// </summary>
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Режим непрерывного обновления, при котором первые выборки после переключения пропускаются.
        /// </summary>
        public bool ContinuousMode;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="eventAggregator">
        /// The event aggregator.
        /// </param>
        [ImportingConstructor]
        public MeterPointVoltageCurrentPhasorsAndWavesViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // The same aggregator goes to the base class and to both harmonics screens. The
            // screens are only created here; they are activated and deactivated together with this
            // screen in OnActivate and OnDeactivate.
            this._eventAggregator = eventAggregator; 
            VoltageHarmonics = MeterPointHarmonicsViewModel.CreateVoltageHarmonicsViewModel(this._eventAggregator);
            CurrentHarmonics = MeterPointHarmonicsViewModel.CreateCurrentHarmonicsViewModel(this._eventAggregator);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Массив напряжений в первом канале.
        /// </summary>
        public BindableCollection<Sample> VoltageWaveformForChannel1
        {
            get
            {
                // Every change to _vblit is an increment followed by modulo 2, so it stays 0 or 1
                // and this returns one of the two collections allocated in OnInitialize; before
                // that, the slot is null. Sample raises no change events, so new Y values reach
                // the view only when a notification makes the binding call this getter again and
                // it returns the other collection.
                return this._voltageWaveformForChannel1[_vblit];
            }
        }

        /// <summary>
        /// Массив напряжений во втором канале.
        /// </summary>
        public BindableCollection<Sample> VoltageWaveformForChannel2
        {
            get
            {
                return this._voltageWaveformForChannel2[_vblit];
            }
        }

        /// <summary>
        /// Массив напряжений в третьем канале.
        /// </summary>
        public BindableCollection<Sample> VoltageWaveformForChannel3
        {
            get
            {
                return this._voltageWaveformForChannel3[_vblit];
            }
        }

        /// <summary>
        /// Массив напряжений в четвертом канале.
        /// </summary>
        public BindableCollection<Sample> VoltageWaveformForChannel4
        {
            get
            {
                return this._voltageWaveformForChannel4[_vblit];
            }
        }

        /// <summary>
        /// Массив токов в первом канале.
        /// </summary>
        public BindableCollection<Sample> CurrentWaveformForChannel1
        {
            get
            {
                // Current collections use their own index, _iblit, which CreateCurrentWaveforms
                // and ClearBindings flip separately from the voltage index, so the voltage and
                // current getters can return different slots.
                return this._currentWaveformForChannel1[_iblit];
            }
        }

        /// <summary>
        /// Массив токов во втором канале.
        /// </summary>
        public BindableCollection<Sample> CurrentWaveformForChannel2
        {
            get
            {
                return this._currentWaveformForChannel2[_iblit];
            }
        }

        /// <summary>
        /// Массив токов в третьем канале.
        /// </summary>
        public BindableCollection<Sample> CurrentWaveformForChannel3
        {
            get
            {
                return this._currentWaveformForChannel3[_iblit];
            }
        }

        /// <summary>
        /// Массив токов в четвертом канале.
        /// </summary>
        public BindableCollection<Sample> CurrentWaveformForChannel4
        {
            get
            {
                return this._currentWaveformForChannel4[_iblit];
            }
        }

        /// <summary>
        /// Векторная диаграмма напряжения в первом канале.
        /// </summary>
        public Phasor VoltagePhasorForChannel1
        {
            get
            {
                // Holds null after ClearBindings until the next drawn frame, and otherwise the
                // Phasor built by CreateVoltagePhasors, so readers must accept null.
                return this._voltagePhasorForChannel1;
            }
        }

        /// <summary>
        /// Векторная диаграмма напряжения во втором канале.
        /// </summary>
        public Phasor VoltagePhasorForChannel2
        {
            get
            {
                return this._voltagePhasorForChannel2;
            }
        }

        /// <summary>
        /// Векторная диаграмма напряжения в третьем канале.
        /// </summary>
        public Phasor VoltagePhasorForChannel3
        {
            get
            {
                return this._voltagePhasorForChannel3;
            }
        }

        /// <summary>
        /// Векторная диаграмма напряжения в четвертом канале.
        /// </summary>
        public Phasor VoltagePhasorForChannel4
        {
            get
            {
                return this._voltagePhasorForChannel4;
            }
        }

        /// <summary>
        /// Векторная диаграмма тока в первом канале.
        /// </summary>
        public Phasor CurrentPhasorForChannel1
        {
            get
            {
                // Null after ClearBindings, or after CreateCurrentWaveforms finds no item or a
                // meter without current; a drawn frame for a meter without current then replaces
                // the null with Phasor.Null().
                return this._currentPhasorForChannel1;
            }
        }

        /// <summary>
        /// Векторная диаграмма тока во втором канале.
        /// </summary>
        public Phasor CurrentPhasorForChannel2
        {
            get
            {
                return this._currentPhasorForChannel2;
            }
        }

        /// <summary>
        /// Векторная диаграмма тока в третьем канале.
        /// </summary>
        public Phasor CurrentPhasorForChannel3
        {
            get
            {
                return this._currentPhasorForChannel3;
            }
        }

        /// <summary>
        /// Векторная диаграмма тока в четвертом канале.
        /// </summary>
        public Phasor CurrentPhasorForChannel4
        {
            get
            {
                return this._currentPhasorForChannel4;
            }
        }

        /// <summary>
        /// Значение дельта-подключения.
        /// </summary>
        public bool IsDeltaTopology
        {
            get
            {
                // False when there is no active item; both Delta and DeltaLimitedMode count as
                // delta. CreateCurrentPhasors notifies this on each drawn frame because the value
                // follows whichever item is active.
                return ActiveItem != null && (ActiveItem.Topology == MeterPointTopologyEnum.Delta 
                    || ActiveItem.Topology == MeterPointTopologyEnum.DeltaLimitedMode);
            }
        }

        /// <summary>
        /// Гармоники по напряжению.
        /// </summary>
        public Screen VoltageHarmonics { get; private set; }

        /// <summary>
        /// Гармоники по току.
        /// </summary>
        public Screen CurrentHarmonics { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Производит авто масштабирование графиков текущей точки учета
        /// </summary>
        public void AutoScale()
        {
            // Counters return to their full count of 5 and the extrema to the opposite ends of the
            // double range, so the first Math.Max or Math.Min in the waveform methods replaces
            // them with a real axis value.
            voltageRangeSyncTime = maxVoltageRangeSyncTime;
            maxVoltage = Double.MinValue;
            minVoltage = Double.MaxValue;
            currentRangeSyncTime = maxCurrentRangeSyncTime;
            maxCurrent = Double.MinValue;
            minCurrent = Double.MaxValue;
            // Setting a Range to null returns that axis to automatic scaling; while it stays null,
            // the waveform methods count frames down, gather extrema and then fix a symmetric
            // range. Without a view the ranges are not cleared, but the counters and extrema are
            // still reset.
            var that = this.GetView() as MeterPointVoltageCurrentPhasorsAndWavesView;
            if (that != null)
            {
                that.CurrentChart.YAxis.Range = null;
                that.VoltageChart.YAxis.Range = null;
                that.VoltageAndCurrentWaveformChart.SecondaryYAxis.Range = null;
            }
        }

        /// <summary>
        /// Очищает все данные на этой точке учета
        /// </summary>
        public override void ClearBindings()
        {
            // Each index flips before zeroing, so the collections that are about to be exposed are
            // the ones being cleared, and the collections the view held until now are left
            // unchanged. A byte incremented and taken mod 2 alternates 0, 1, 0 and so on.
            ++_vblit;
            _vblit %= 2;
            ++_iblit;
            _iblit %= 2;
            AutoScale();
            // Restoring the counter to 2 makes continuous mode skip the next two activations,
            // because OnActivationProcessed counts it down before it redraws.
            _cutoverSampleDrop = _cutoverSampleDropMax;
            // ToList copies the points so the lambda can set each Y to 0, while X keeps the
            // spacing from AllocSamples. This needs OnInitialize to have allocated the slot;
            // ToList throws on a null collection.
            _voltageWaveformForChannel1[_vblit].ToList().ForEach(s => s.Y = 0);
            _voltageWaveformForChannel2[_vblit].ToList().ForEach(s => s.Y = 0);
            _voltageWaveformForChannel3[_vblit].ToList().ForEach(s => s.Y = 0);
            _voltageWaveformForChannel4[_vblit].ToList().ForEach(s => s.Y = 0);
            _currentWaveformForChannel1[_iblit].ToList().ForEach(s => s.Y = 0);
            _currentWaveformForChannel2[_iblit].ToList().ForEach(s => s.Y = 0);
            _currentWaveformForChannel3[_iblit].ToList().ForEach(s => s.Y = 0);
            _currentWaveformForChannel4[_iblit].ToList().ForEach(s => s.Y = 0);
            // Phasors become null here, not Phasor.Null(), so bindings see no phasor until the
            // next drawn frame.
            _voltagePhasorForChannel1 = null;
            _voltagePhasorForChannel2 = null;
            _voltagePhasorForChannel3 = null;
            _voltagePhasorForChannel4 = null;
            _currentPhasorForChannel1 = null;
            _currentPhasorForChannel2 = null;
            _currentPhasorForChannel3 = null;
            _currentPhasorForChannel4 = null;
            // Notifications are raised only after all data is reset, so each binding reads the
            // newly selected zeroed collection and the null phasors in one pass.
            NotifyOfPropertyChange(() => this.VoltageWaveformForChannel1);
            NotifyOfPropertyChange(() => this.VoltageWaveformForChannel2);
            NotifyOfPropertyChange(() => this.VoltageWaveformForChannel3);
            NotifyOfPropertyChange(() => this.VoltageWaveformForChannel4);
            NotifyOfPropertyChange(() => this.CurrentWaveformForChannel1);
            NotifyOfPropertyChange(() => this.CurrentWaveformForChannel2);
            NotifyOfPropertyChange(() => this.CurrentWaveformForChannel3);
            NotifyOfPropertyChange(() => this.CurrentWaveformForChannel4);
            NotifyOfPropertyChange(() => this.VoltagePhasorForChannel1);
            NotifyOfPropertyChange(() => this.VoltagePhasorForChannel2);
            NotifyOfPropertyChange(() => this.VoltagePhasorForChannel3);
            NotifyOfPropertyChange(() => this.VoltagePhasorForChannel4);
            NotifyOfPropertyChange(() => this.CurrentPhasorForChannel1);
            NotifyOfPropertyChange(() => this.CurrentPhasorForChannel2);
            NotifyOfPropertyChange(() => this.CurrentPhasorForChannel3);
            NotifyOfPropertyChange(() => this.CurrentPhasorForChannel4);
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnInitialize()
        {
            // Base initialization runs first. Then both slots of all eight arrays get their own
            // collection (sixteen in all), so an index flip never lands on a null slot. This must
            // happen before ClearBindings or any redraw touches the collections.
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

        protected override void OnActivate()
        {
            // The harmonics screens follow this screen's lifetime: they are activated after the
            // base here, and in OnDeactivate they are deactivated before it, the reverse order.
            base.OnActivate();
            VoltageHarmonics.Activate();
            CurrentHarmonics.Activate();
        }

        protected override void OnDeactivate(bool close)
        {
            // The close flag is passed on, so closing this screen also closes both harmonics
            // screens.
            CurrentHarmonics.Deactivate(close);
            VoltageHarmonics.Deactivate(close);
            base.OnDeactivate(close);
        }

        protected override void OnActivationProcessed(object sender, ActivationProcessedEventArgs e)
        {
            // A redraw needs a successful activation. In continuous mode it also needs the drop
            // counter at 0; outside continuous mode every successful activation redraws.
            if (e.Success)
            {
                if (!ContinuousMode || _cutoverSampleDrop == 0)
                {
                    // Waveforms are built before phasors. For an active meter without current, the
                    // null phasors set by CreateCurrentWaveforms are therefore replaced by
                    // Phasor.Null() from CreateCurrentPhasors in the same frame.
                    CreateVoltageWaveforms();
                    CreateCurrentWaveforms();
                    // The channel 1 voltage angle is the reference, and every phasor angle is
                    // shifted by it. If channel 1 reads 12 and channel 2 reads -108, they are
                    // drawn at 0 and -120.
                    float refAngle = ActiveItem.Rms.VFundamAng<float>(0, 0);
                    CreateVoltagePhasors(refAngle);
                    CreateCurrentPhasors(refAngle);
                    return;
                }
            }

            // This also runs when e.Success is false, and when the counter is already 0 in
            // non-continuous mode the draw path returns first. The counter stops at 0 and is not
            // decremented below it.
            if (_cutoverSampleDrop > 0)
            {
                // Trace in continuous mode after a reset to 2: the first activation leaves 1, the
                // second leaves 0, and the third redraws.
                _cutoverSampleDrop--;
            }
        }

        private void AllocSamples(ref BindableCollection<Sample> samples)
        {
            // Points are spaced 2.8125 apart from 0 up to, but not including, 1080. Since 1080 /
            // 2.8125 = 384, each collection gets 384 points with X from 0 to 1077.1875 and Y left
            // at 0. The condition is checked before each add, so X = 1080 is never added.
            double x = 0;
            double xStep = 2.8125;
            double width = 1080;
            // A new collection is written through ref into the array slot and replaces what it
            // held. CreateWaveform later overwrites only Y, so these X values stay as allocated.
            samples = new BindableCollection<Sample>();
            for (x = 0; x < width; )
            {
                samples.Add(new Sample { X = x });
                x += xStep;
            }
        }

        /// <summary>
        /// Формирует массивы напряжений.
        /// </summary>
        private void CreateVoltageWaveforms()
        {
            try
            {
                // With no active item, waveform is null and CreateWaveform returns at once, but
                // the index is still flipped. The exposed collection then keeps the Y values it
                // held the last time that slot was filled.
                var waveform = (ActiveItem == null) ? null : ActiveItem.Wave;
                
                // Flipping first sends the new samples into the collection the view is not bound
                // to; the notifications below then switch the binding to it.
                ++_vblit;
                _vblit %= 2;

                // Channel numbers are 1-based here; CreateWaveform subtracts 1 to index VSamples.
                CreateWaveform(waveform, 1, false, ref _voltageWaveformForChannel1[_vblit]);
                CreateWaveform(waveform, 2, false, ref _voltageWaveformForChannel2[_vblit]);
                CreateWaveform(waveform, 3, false, ref _voltageWaveformForChannel3[_vblit]);
                CreateWaveform(waveform, 4, false, ref _voltageWaveformForChannel4[_vblit]);

                NotifyOfPropertyChange(() => this.VoltageWaveformForChannel1);
                NotifyOfPropertyChange(() => this.VoltageWaveformForChannel2);
                NotifyOfPropertyChange(() => this.VoltageWaveformForChannel3);
                NotifyOfPropertyChange(() => this.VoltageWaveformForChannel4);
                // Update auto scale
                var that = this.GetView() as MeterPointVoltageCurrentPhasorsAndWavesView;
                // Auto scaling runs only while the view exists; without it the counter and extrema
                // stay untouched.
                if (that != null)
                {
                    // While the axis has no fixed Range, each frame counts voltageRangeSyncTime
                    // down from 5. Frames 1 to 4 only gather extrema. Frame 5 fixes the range from
                    // what they gathered, because this frame's extrema are read only afterwards,
                    // and only if the Range is still null.
                    if (that.VoltageChart.YAxis.Range == null)
                    {
                        --voltageRangeSyncTime;
                        if (voltageRangeSyncTime == 0)
                        {
                            // The range is symmetric about zero around the larger absolute
                            // extreme. A min of -310 and a max of 325 give 325, so the voltage
                            // axis becomes -341.25 to 341.25 and the combined chart's primary axis
                            // -357.5 to 357.5.
                            var maxAbsValue = Math.Max(Math.Abs(minVoltage), Math.Abs(maxVoltage));
                            // The Range takes the ActualRange object itself, and its bounds are
                            // then overwritten in place.
                            that.VoltageChart.YAxis.Range = that.VoltageChart.YAxis.ActualRange;
                            that.VoltageChart.YAxis.Range.Maximum = maxAbsValue * 1.05;
                            that.VoltageChart.YAxis.Range.Minimum = -maxAbsValue * 1.05;
                            // The combined chart's primary axis is fixed only when its secondary
                            // axis already has an ActualRange.
                            if (that.VoltageAndCurrentWaveformChart.SecondaryYAxis.ActualRange != null)
                            {
                                that.VoltageAndCurrentWaveformChart.YAxis.Range = that.VoltageAndCurrentWaveformChart.YAxis.ActualRange;
                                that.VoltageAndCurrentWaveformChart.YAxis.Range.Maximum = maxAbsValue * 1.1;
                                that.VoltageAndCurrentWaveformChart.YAxis.Range.Minimum = -maxAbsValue * 1.1;
                            }
                        }
                    }
                    else
                    {
                        // Once a Range is fixed, each later frame resets the counter and extrema
                        // here. If the Range is cleared afterwards, a fresh five-frame count
                        // starts with no stale extrema.
                        voltageRangeSyncTime = maxVoltageRangeSyncTime;
                        maxVoltage = Double.MinValue;
                        minVoltage = Double.MaxValue;
                    }

                    if (that.VoltageChart.YAxis.Range == null)
                    {
                        // Extrema come from the axis's ActualRange as drawn, not from the samples
                        // themselves, and are gathered only while no Range is fixed.
                        maxVoltage = Math.Max(maxVoltage, that.VoltageChart.YAxis.ActualRange.Maximum);
                        minVoltage = Math.Min(minVoltage, that.VoltageChart.YAxis.ActualRange.Minimum);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are shown in an error dialog instead of propagating, so
                // OnActivationProcessed still goes on to the current waveforms and the phasors.
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        /// <summary>
        /// Формирует массивы токов.
        /// </summary>
        private void CreateCurrentWaveforms()
        {
            try
            {
                // With no item, or an item that is not a current meter, the current buffers are
                // flipped and zeroed and the phasors are set to null. With no item, this also calls
                // AutoScale and resets the drop counter, so both the voltage scaling and the
                // continuous-mode skip start over.
                if (ActiveItem == null || !ActiveItem.IsCurrentMeter)
                {
                    // The index flips in this path too, so the zeroed collection reaches the view
                    // only through the notifications below.
                    ++_iblit;
                    _iblit %= 2;

                    if (ActiveItem == null)
                    {
                        AutoScale();
                        _cutoverSampleDrop = _cutoverSampleDropMax;
                    }

                    // Each point's Y is set to 0 through a list copy, and X stays as allocated.
                    _currentWaveformForChannel1[_iblit].ToList().ForEach(s => s.Y = 0);
                    _currentWaveformForChannel2[_iblit].ToList().ForEach(s => s.Y = 0);
                    _currentWaveformForChannel3[_iblit].ToList().ForEach(s => s.Y = 0);
                    _currentWaveformForChannel4[_iblit].ToList().ForEach(s => s.Y = 0);
                    _currentPhasorForChannel1 = null;
                    _currentPhasorForChannel2 = null;
                    _currentPhasorForChannel3 = null;
                    _currentPhasorForChannel4 = null;

                    this.NotifyOfPropertyChange(() => this.CurrentWaveformForChannel1);
                    this.NotifyOfPropertyChange(() => this.CurrentWaveformForChannel2);
                    this.NotifyOfPropertyChange(() => this.CurrentWaveformForChannel3);
                    this.NotifyOfPropertyChange(() => this.CurrentWaveformForChannel4);
                    this.NotifyOfPropertyChange(() => this.CurrentPhasorForChannel1);
                    this.NotifyOfPropertyChange(() => this.CurrentPhasorForChannel2);
                    this.NotifyOfPropertyChange(() => this.CurrentPhasorForChannel3);
                    this.NotifyOfPropertyChange(() => this.CurrentPhasorForChannel4);
                }
                else
                {
                    // ActiveItem is non-null on this branch, but a null Wave still makes
                    // CreateWaveform return without writing.
                    var waveform = ActiveItem.Wave;
 
                    ++_iblit;
                    _iblit %= 2;

                    // Current samples come from ISamples through the same mapping, channels 1 to 4
                    // onto indexes 0 to 3.
                    CreateWaveform(waveform, 1, true, ref _currentWaveformForChannel1[_iblit]);
                    CreateWaveform(waveform, 2, true, ref _currentWaveformForChannel2[_iblit]);
                    CreateWaveform(waveform, 3, true, ref _currentWaveformForChannel3[_iblit]);
                    CreateWaveform(waveform, 4, true, ref _currentWaveformForChannel4[_iblit]);
                    this.NotifyOfPropertyChange(() => this.CurrentWaveformForChannel1);
                    this.NotifyOfPropertyChange(() => this.CurrentWaveformForChannel2);
                    this.NotifyOfPropertyChange(() => this.CurrentWaveformForChannel3);
                    this.NotifyOfPropertyChange(() => this.CurrentWaveformForChannel4);

                    var that = this.GetView() as MeterPointVoltageCurrentPhasorsAndWavesView;
                    if (that != null)
                    {
                        // Same five-frame scheme as the voltage chart, but the counter, extrema
                        // and ranges here belong only to current, so the two charts settle
                        // independently.
                        if (that.CurrentChart.YAxis.Range == null)
                        {
                            --currentRangeSyncTime;
                            if (currentRangeSyncTime == 0)
                            {
                                // A min of -4 and a max of 3.5 give 4, so the current axis becomes
                                // -4.2 to 4.2 and the combined chart's secondary axis -4.4 to 4.4.
                                var maxAbsValue = Math.Max(Math.Abs(minCurrent), Math.Abs(maxCurrent));
                                that.CurrentChart.YAxis.Range = that.CurrentChart.YAxis.ActualRange;
                                that.CurrentChart.YAxis.Range.Maximum = maxAbsValue * 1.05;
                                that.CurrentChart.YAxis.Range.Minimum = -maxAbsValue * 1.05;
                                if (that.VoltageAndCurrentWaveformChart.SecondaryYAxis.ActualRange != null)
                                {
                                    that.VoltageAndCurrentWaveformChart.SecondaryYAxis.Range = that.VoltageAndCurrentWaveformChart.SecondaryYAxis.ActualRange;
                                    that.VoltageAndCurrentWaveformChart.SecondaryYAxis.Range.Maximum = maxAbsValue * 1.1;
                                    that.VoltageAndCurrentWaveformChart.SecondaryYAxis.Range.Minimum = -maxAbsValue * 1.1;
                                }
                            }
                        }
                        else
                        {
                            currentRangeSyncTime = maxCurrentRangeSyncTime;
                            maxCurrent = Double.MinValue;
                            minCurrent = Double.MaxValue;
                        }

                        if (that.CurrentChart.YAxis.Range == null)
                        {
                            maxCurrent = Math.Max(maxCurrent, that.CurrentChart.YAxis.ActualRange.Maximum);
                            minCurrent = Math.Min(minCurrent, that.CurrentChart.YAxis.ActualRange.Minimum);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // As on the voltage side, the error is shown and not rethrown, so the phasor steps
                // still run.
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        /// <summary>
        /// Формирует массивы значений векторных диаграмм напряжения.
        /// </summary>
        private void CreateVoltagePhasors(float refAngle)
        {
            try
            {
                // Channels 1 to 4 map to first indexes 0 to 3, with the second index held at 0.
                // Each angle has refAngle subtracted, so all angles are relative to the channel 1
                // voltage angle read in OnActivationProcessed.
                var rms = ActiveItem.Rms;
                _voltagePhasorForChannel1 = new Phasor(rms.VFundamMag<float>(0, 0), rms.VFundamAng<float>(0, 0) - refAngle);
                _voltagePhasorForChannel2 = new Phasor(rms.VFundamMag<float>(1, 0), rms.VFundamAng<float>(1, 0) - refAngle);
                _voltagePhasorForChannel3 = new Phasor(rms.VFundamMag<float>(2, 0), rms.VFundamAng<float>(2, 0) - refAngle);
                _voltagePhasorForChannel4 = new Phasor(rms.VFundamMag<float>(3, 0), rms.VFundamAng<float>(3, 0) - refAngle);
                // Notifications come after all four phasors are built, so the view never mixes old
                // and new voltage phasors from one frame.
                this.NotifyOfPropertyChange(() => this.VoltagePhasorForChannel1);
                this.NotifyOfPropertyChange(() => this.VoltagePhasorForChannel2);
                this.NotifyOfPropertyChange(() => this.VoltagePhasorForChannel3);
                this.NotifyOfPropertyChange(() => this.VoltagePhasorForChannel4);
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        /// <summary>
        /// Формирует массивы значений векторных диаграмм тока.
        /// </summary>
        private void CreateCurrentPhasors(float refAngle)
        {
            try
            {
                // For a meter without current, each phasor becomes Phasor.Null() instead of null,
                // so the view gets a Phasor object from both branches.
                if (ActiveItem.IsCurrentMeter)
                {
                    var rms = ActiveItem.Rms;
                    _currentPhasorForChannel1 = new Phasor(rms.IFundamMag<float>(0, 0), rms.IFundamAng<float>(0, 0) - refAngle);
                    _currentPhasorForChannel2 = new Phasor(rms.IFundamMag<float>(1, 0), rms.IFundamAng<float>(1, 0) - refAngle);
                    _currentPhasorForChannel3 = new Phasor(rms.IFundamMag<float>(2, 0), rms.IFundamAng<float>(2, 0) - refAngle);
                    _currentPhasorForChannel4 = new Phasor(rms.IFundamMag<float>(3, 0), rms.IFundamAng<float>(3, 0) - refAngle);
                }
                else
                {
                    _currentPhasorForChannel1 = Phasor.Null();
                    _currentPhasorForChannel2 = Phasor.Null();
                    _currentPhasorForChannel3 = Phasor.Null();
                    _currentPhasorForChannel4 = Phasor.Null();
                }

                // IsDeltaTopology is notified on every drawn frame because its value depends on
                // the active item's topology, and this class raises no other notification for it.
                this.NotifyOfPropertyChange(() => this.IsDeltaTopology);
                this.NotifyOfPropertyChange(() => this.CurrentPhasorForChannel1);
                this.NotifyOfPropertyChange(() => this.CurrentPhasorForChannel2);
                this.NotifyOfPropertyChange(() => this.CurrentPhasorForChannel3);
                this.NotifyOfPropertyChange(() => this.CurrentPhasorForChannel4);
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
        }

        /// <summary>
        /// Формирует массив значений для записи в offscreen canvas.
        /// </summary>
        private void CreateWaveform(Waveform waveform, int channelNumber, bool isCurrent, ref BindableCollection<Sample> curSamples)
        {
            try
            {
                // A null waveform leaves the collection as it is, so the slot the caller just
                // flipped to keeps whatever Y values it last held.
                if (waveform == null)
                {
                    return;
                }

                // Values are written in order onto the existing points, so only Y changes. If the
                // channel has fewer samples than the 384 points, the remaining points keep their
                // old Y. If it has more, the null check ends the loop once the enumerator has
                // passed the last point.
                var enumerator = curSamples.GetEnumerator();
                enumerator.Reset();
                if (isCurrent)
                {
                    // channelNumber is 1-based, so channel 1 reads ISamples[0].
                    foreach (var s in waveform.ISamples[channelNumber - 1])
                    {
                        enumerator.MoveNext();
                        if (enumerator.Current == null)
                        {
                            break;
                        }

                        // Writing Y raises no notification, so the new value shows only after the
                        // caller's notification points the binding at this collection.
                        enumerator.Current.Y = s;
                    }
                }
                else
                {
                    // Voltage channels read VSamples with the same 1-based mapping and the same
                    // stopping rule.
                    foreach (var s in waveform.VSamples[channelNumber - 1])
                    {
                        enumerator.MoveNext();
                        if (enumerator.Current == null)
                        {
                            break;
                        }

                        enumerator.Current.Y = s;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorDialog(e);
            }
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// Представляет декартову точку на графике.
        /// </summary>
        public class Sample
        {
            #region Fields

            /// <summary>
            /// Абсцисса.
            /// </summary>
            private double _x;

            /// <summary>
            /// Ордината.
            /// </summary>
            private double _y;

            #endregion

            #region Public Properties

            /// <summary>
            /// Абсцисса.
            /// </summary>
            public double X { get; set; }

            /// <summary>
            /// Ордината.
            /// </summary>
            public double Y { get; set; }

            #endregion
        }

        /// <summary>
        /// Описывает углы и амплитуды векторной диаграммы.
        /// </summary>
        public class PhasorsInfo
        {
            #region Constructors and Destructors

            /// <summary>
            /// Конструктор.
            /// </summary>
            /// <param name="value"> Описание и фаза. </param>
            private PhasorsInfo(Tuple<double, double> value)
            {
                // The constructor is private, so instances come only from Create and Empty;
                // Description is always the empty string and only Value carries data.
                try
                {
                    this.Description = string.Empty;
                    this.Value = value;
                }
                catch (Exception e)
                {
                    ErrorHelper.ShowErrorDialog(e);
                }
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Описание.
            /// </summary>
            public string Description { get; private set; }

            /// <summary>
            /// Фаза.
            /// </summary>
            public Tuple<double, double> Value { get; private set; }

            #endregion

            #region Public Methods and Operators

            /// <summary>
            /// Создает коллекцию векторных диаграмм.
            /// </summary>
            /// <param name="values"> Описания векторных диаграмм. </param>
            /// <returns> Коллекция описаний векторных диаграмм. </returns>
            public static IEnumerable<PhasorsInfo> Create(IEnumerable<Tuple<double, double>> values)
            {
                try
                {
                    // Select is deferred, so the constructor runs for each tuple whenever the
                    // caller enumerates the result, and every enumeration yields new objects. A
                    // null values throws at once from Select; that is caught, shown, and followed
                    // by the null return below.
                    return values.Select(value => new PhasorsInfo(value));
                }
                catch (Exception e)
                {
                    ErrorHelper.ShowErrorDialog(e);
                }

                return null;
            }

            /// <summary>
            /// Создает коллекцию пустых векторных диаграмм.
            /// </summary>
            /// <returns> Коллекция описаний векторных диаграмм. </returns>
            public static IEnumerable<PhasorsInfo> Empty()
            {
                // Returns a single entry whose tuple holds two zeros, not an empty sequence, so
                // anything bound to it still has one item.
                return new[] { new PhasorsInfo(new Tuple<double, double>(0, 0)) };
            }

            #endregion
        }

        #endregion
    }
}
