/*
 * Builds the rows and summary values for a grid of fundamental voltage, current and power
 * readings, taken from the Rms table of the active meter point at interval 0. When an activation
 * succeeds, OnActivationProcessed looks up one stroke brush per channel in the view's resources.
 * It then builds the voltage/current and power row lists and raises change notifications for every
 * bound property. ClearBindings drops the active item and the lists and notifies again. The
 * unbalance, frequency, declared voltage and topology values are not stored; each getter reads
 * them again from ActiveItem or its Rms data.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Caliburn.Micro;

using Osprey.Common.DataAccess.Proxies;
using Osprey.Common.DataContracts;

using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// NonShared makes each import of this view model a new instance.
    /// </summary>
    [Export(typeof(MeterPointFundamentalsGridViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointFundamentalsGridViewModel : MeterPointRealtimeViewPart
    {
        /// <summary>
        /// Every TableData query in this class reads interval index 0.
        /// </summary>
        private const int INTERVAL = 0;
        /// <summary>
        /// Number of channel rows; ChannelColorBrushKeys must hold at least this many keys because
        /// channelStrokes is indexed from 0 to 3.
        /// </summary>
        private const int QUANT_EVENT_CHANNELS = 4;

        [ImportingConstructor]
        public MeterPointFundamentalsGridViewModel(IEventAggregator events)
            : base(events)
        {
        }

        /// <summary>
        /// Only a successful activation rebuilds the lists; otherwise the previous rows stay bound.
        /// Any exception here is shown in an error dialog and not rethrown.
        /// </summary>
        protected override void OnActivationProcessed(object sender, ActivationProcessedEventArgs e)
        {
            try
            {
                if (e.Success)
                {
                    var resources = GetResources();
                    // Each key must exist in the view's resources and resolve to a Brush, or this
                    // line throws and the catch below reports it.
                    var channelStrokes = ChannelColorBrushKeys.Select(c => resources[c]).Cast<Brush>().ToArray();
                    _voltageCurrentItems = VoltageCurrentItem.Create(Data, channelStrokes);
                    // Any topology other than Delta is treated as star, which selects the
                    // per-channel power rows and the formula labels.
                    _powerItems = PowerItem.Create(Data, ActiveItem.Topology != MeterPointTopologyEnum.Delta);

                    // The computed properties are notified too, because ActiveItem and its data
                    // have changed.
                    NotifyOfPropertyChange(() => VoltageCurrentItems);
                    NotifyOfPropertyChange(() => PowerItems);
                    NotifyOfPropertyChange(() => VUnbalance);
                    NotifyOfPropertyChange(() => IUnbalance);
                    NotifyOfPropertyChange(() => Frequency);
                    NotifyOfPropertyChange(() => DeclaredVoltage);
                    NotifyOfPropertyChange(() => Topology);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// With ActiveItem null, the getters fall back to null, 0 or Star.
        /// </summary>
        public override void ClearBindings()
        {
            ActiveItem = null;
            _voltageCurrentItems = null;
            _powerItems = null;

            NotifyOfPropertyChange(() => VoltageCurrentItems);
            NotifyOfPropertyChange(() => PowerItems);
            NotifyOfPropertyChange(() => VUnbalance);
            NotifyOfPropertyChange(() => IUnbalance);
            NotifyOfPropertyChange(() => Frequency);
            NotifyOfPropertyChange(() => DeclaredVoltage);
            NotifyOfPropertyChange(() => Topology);
        }             

        public class VoltageCurrentItem 
        {
            public string Channel { get; private set; }

            public float VPercentDeclared { get; private set; }

            public float Vrms { get; private set; }

            public float VrmsAngle { get; private set; }

            public float? Irms { get; private set; }

            public float? IrmsAngle { get; private set; }

            public Brush LegendStroke { get; private set; }

            /// <summary>
            /// Returns null for null data; otherwise always returns exactly four rows, one per
            /// channel.
            /// </summary>
            public static IEnumerable<VoltageCurrentItem> Create(TableData data, Brush[] channelStrokes)
            {
                if (data == null)
                    return null;

                var result = new List<VoltageCurrentItem>(QUANT_EVENT_CHANNELS);

                var hasCurrent = data.HasCurrentData(INTERVAL);
                // Every angle is made relative to channel 1's voltage angle, so channel 1's
                // VrmsAngle is always 0. For example, channel 1 at 30 and channel 2 at -90 shows
                // channel 2 as -120.
                var channel1VAngle = data.VFundamAng<float>(0, INTERVAL);
                for (int i = 0; i < QUANT_EVENT_CHANNELS; i++)
                {
                    var voltageCurrentItem = new VoltageCurrentItem
                    {
                        LegendStroke = channelStrokes[i],
                        Channel = (i + 1).ToString(),
                        VPercentDeclared = data.VPercentageDeclared<float>(i, INTERVAL),
                        Vrms = data.VRms<float>(i, INTERVAL),
                        VrmsAngle = data.VFundamAng<float>(i, INTERVAL) - channel1VAngle,
                        Irms = hasCurrent ? data.IRms<float>(i, INTERVAL) : default(float?),
                        IrmsAngle = hasCurrent ? data.IFundamAng<float>(i, INTERVAL) - channel1VAngle : default(float?)
                    };
                    result.Add(voltageCurrentItem);
                }

                return result;
            }
        }


        public IEnumerable<VoltageCurrentItem> VoltageCurrentItems
        {
            get { return _voltageCurrentItems; }
        }

        public IEnumerable<PowerItem> PowerItems
        {
            get { return _powerItems; }
        }

        public double? VUnbalance
        {
            get 
            {
                if (Data != null)
                    return Data.VUnbalance<double>(INTERVAL);

                return null;
            }
        }

        public double? IUnbalance
        {
            get 
            {
                // Current unbalance is only read when the interval has current data.
                if (Data != null && Data.HasCurrentData(INTERVAL))
                    return Data.IUnbalance<double>(INTERVAL);

                return null;
            }
        }

        public float? Frequency
        {
            get 
            {
                if (Data != null)
                    return Data.Frequency<float>(INTERVAL);

                return null;
            }
        }

        public float DeclaredVoltage
        {
            get 
            {
                // Returns 0 when no meter point is active.
                if (ActiveItem != null)
                    return ActiveItem.DeclaredVoltage;

                return 0;
            }
        }

        public MeterPointTopologyEnum Topology
        {
            get
            {
                if (ActiveItem != null)
                    return ActiveItem.Topology;

                // Star is the fallback topology when nothing is active.
                return MeterPointTopologyEnum.Star;
            }
        }

        private ResourceDictionary GetResources()
        {
            // Requires the view to be attached and to be a FrameworkElement; otherwise the cast
            // gives null and reading Resources throws.
            return (GetView() as FrameworkElement).Resources;
        }

        public class PowerItem
        {
            public string PowerMeter { get; private set; }

            public float ApparentPower { get; private set; }

            public float ActivePower { get; private set; }

            public float ReactivePower { get; private set; }

            public float PowerAngle { get; set; }

            public float PowerFactor { get; private set; }

            /// <summary>
            /// Returns null when there is no data or no current data. Otherwise it returns five
            /// rows: four channel rows and a total row.
            /// </summary>
            public static IEnumerable<PowerItem> Create(TableData data, bool isStar)
            {
                if (data == null || !data.HasCurrentData(INTERVAL))
                    return null;

                var result = new List<PowerItem>(QUANT_EVENT_CHANNELS);
                var index = 0;
                // index is declared outside the loop so that after it ends index is 4, and the
                // total row asks for description 5.
                for (; index < QUANT_EVENT_CHANNELS; index++)
                {
                    PowerItem item;

                    // For a non-star (Delta) topology, the third channel (index 2) gets a row with
                    // an empty label and default zero values.
                    if (index != 2 || isStar)
                    {
                        item = new PowerItem
                        {
                            PowerMeter = GetPowerMeterDescription(index + 1, isStar),
                            ApparentPower = data.S<float>(index, INTERVAL),
                            ActivePower = data.P<float>(index, INTERVAL),
                            ReactivePower = data.Q<float>(index, INTERVAL),
                            PowerAngle = data.PowerAngle<float>(index, INTERVAL),
                            PowerFactor = (float)data.PowerFactor(index, INTERVAL).Value
                        };
                    }
                    else
                    {
                        item = new PowerItem
                        {
                            PowerMeter = GetPowerMeterDescription(index + 1, isStar)
                        };
                    }

                    result.Add(item);
                }

                // The total row sums the meters named in its label: P1 + P2 + P3 for star, P1 + P2
                // for delta.
                result.Add(new PowerItem
                {
                    PowerMeter = GetPowerMeterDescription(index + 1, isStar),
                    ApparentPower = data.STotal<float>(INTERVAL),
                    ActivePower = data.PTotal<float>(INTERVAL),
                    ReactivePower = data.QTotal<float>(INTERVAL),
                    PowerAngle = data.PowerAngleTotal<float>(INTERVAL),
                    PowerFactor = (float)data.PowerFactorTotal(INTERVAL).Value
                });

                return result;
            }

            /// <summary>
            /// Maps a 1-based meter number to its formula label. In delta, meter 2 uses -I3, meter
            /// 3 is blank and 5 is the total; any other number gives an empty string.
            /// </summary>
            private static string GetPowerMeterDescription(int index, bool isStar)
            {
                try
                {
                    switch (index)
                    {
                        case 1:
                            return "P1 = V1 x I1";
                        case 2:
                            return isStar ? "P2 = V2 x I2" : "P2 = V2 x -I3";
                        case 3:
                            return isStar ? "P3 = V3 x I3" : string.Empty;
                        case 4:
                            return "P4 = V4 x I4";
                        case 5:
                            return isStar ? "Ptot = P1 + P2 + P3" : "Ptot = P1 + P2";
                        default:
                            return string.Empty;
                    }
                }
                catch (Exception e)
                {
                    ErrorHelper.ShowErrorDialog(e);
                }

                // Only reached after the caught exception, so the caller then receives null.
                return null;
            }
        }

        private IEnumerable<VoltageCurrentItem> _voltageCurrentItems;
        private IEnumerable<PowerItem> _powerItems;
        /// <summary>
        /// Null whenever no meter point is active, which the getters and Create methods check for.
        /// </summary>
        private TableData Data => ActiveItem?.Rms;
        /// <summary>
        /// Key order matches channel order, so key i gives the stroke brush for channel i + 1.
        /// </summary>
        private static readonly String[] ChannelColorBrushKeys = 
        { 
            "Channel1ColorBrush",
            "Channel2ColorBrush",
            "Channel3ColorBrush",
            "Channel4ColorBrush"
        };
    }
}
