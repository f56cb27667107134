/*
 * Builds the grid of fundamental readings for the active meter point. When activation succeeds, it
 * creates per-channel voltage/current rows and power rows from the point's Rms table, then tells
 * the view to re-read every bound property. Scalar values such as unbalance, frequency, declared
 * voltage and topology are not cached: each getter reads them from ActiveItem. ClearBindings drops
 * the active item and both row lists, so all bindings fall back to their empty defaults. The two
 * nested classes are row objects filled by their static Create factories.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
    #region References

    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Caliburn.Micro;
    using Osprey.Common.DataContracts;
    using Framework;

    #endregion

    [Export(typeof(MeterPointFundamentalsGridViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointFundamentalsGridViewModel : MeterPointRealtimeViewPart
    {
        /// <summary>
        /// Resource keys looked up in the view's resources, in channel order.
        /// VoltageCurrentItem.Create indexes the resulting array 0 to 3, so it needs at least four
        /// entries.
        /// </summary>
        private static string[] ChannelColorBrushKeys = new[] { "Channel1ColorBrush", "Channel2ColorBrush", "Channel3ColorBrush", "Channel4ColorBrush" };
        private IEnumerable<VoltageCurrentItem> _voltageCurrentItems;
        private IEnumerable<PowerItem> _powerItems;

        #region Life cycle

        [ImportingConstructor]
        public MeterPointFundamentalsGridViewModel(IEventAggregator events)
            : base(events)
        {

        }

        #endregion

        // MeterPoint has been changed and activated
        protected override void OnActivationProcessed(object sender, ActivationProcessedEventArgs e)
        {
            // Any exception while building rows is shown in an error dialog rather than passed
            // back to the caller.
            try
            {
                // On a failed activation the previous rows stay in place and no notification is
                // raised.
                if (e.Success)
                {
                    // Harvest color brushes for voltage and current channels
                    var dictionary = GetResources();
                    // Brushes come from the current view's resources, in the order of
                    // ChannelColorBrushKeys, so channel 1 gets the first brush.
                    var channelStrokes = ChannelColorBrushKeys.Select(c => dictionary[c]).Cast<Brush>().ToArray();

                    _voltageCurrentItems = VoltageCurrentItem.Create(Data, channelStrokes);
                    // Every topology other than Delta is treated as star, which decides whether
                    // channel 3 gets power values and which description strings are used.
                    _powerItems = PowerItem.Create(Data, ActiveItem.Topology != MeterPointTopologyEnum.Delta);
                    // Notifications are raised only after both lists are replaced, so any binding
                    // that re-reads sees the new item's data.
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
        /// ActiveItem is cleared first so that, when the notifications below fire, the derived
        /// getters return their defaults: null for unbalance and frequency, 0 for declared voltage,
        /// Star for topology.
        /// </summary>
        public override void ClearBindings()
        {
            // Reset to default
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
        
        public IEnumerable<VoltageCurrentItem> VoltageCurrentItems
        {
            get { return _voltageCurrentItems; }
        }

        public IEnumerable<PowerItem> PowerItems
        {
            get { return _powerItems; }
        }
        
        /// <summary>
        /// Null when no meter point is active.
        /// </summary>
        public double? VUnbalance
        {
            get { return Data != null ? Data.VUnbalance<double>() : (double?)null; }
        }

        /// <summary>
        /// Also null when the table carries no current data, matching the null Irms values in the
        /// voltage/current rows.
        /// </summary>
        public double? IUnbalance
        {
            get { return (Data != null && Data.HasCurrentData()) ? Data.IUnbalance<double>() : (double?)null; }
        }
        
        public float? Frequency
        {
            get { return Data != null ? Data.Frequency<float>() : (float?)null; }
        }
        
        public float DeclaredVoltage
        {
            get { return ActiveItem == null ? 0f : ActiveItem.DeclaredVoltage; }
        }
        
        /// <summary>
        /// Defaults to Star when no meter point is active.
        /// </summary>
        public MeterPointTopologyEnum Topology
        {
            get { return ActiveItem == null ? MeterPointTopologyEnum.Star : ActiveItem.Topology; }
        }

        private ResourceDictionary GetResources()
        {
            // Resources come from the view bound to this view model, so this needs a view to be
            // attached.
            FrameworkElement element = GetView() as FrameworkElement;

            return element.Resources;
        }
        
        /// <summary>
        /// The Rms table of the active meter point; the row lists and the unbalance and frequency
        /// values all come from it.
        /// </summary>
        private TableData Data
        {
            get { return ActiveItem != null ? ActiveItem.Rms : null; }
        }

        #region VoltageCurrentItem nested class

        /// <summary>
        /// One row per channel: voltage and current magnitude plus phase angle, with the current
        /// values null when the table has no current data.
        /// </summary>
        public class VoltageCurrentItem
        {
            // Topology: FullStar | OpenDelta | SingleLine
            public static IEnumerable<VoltageCurrentItem> Create(TableData data, Brush[] channelStrokes)
            {
                // Nothing to do!
                if (data == null)
                {
                    // Returns null rather than an empty list, so the bound grid gets no items
                    // source.
                    return null;
                }

                List<VoltageCurrentItem> list = new List<VoltageCurrentItem>(4);
                bool hasCurrent = data.HasCurrentData();

                // All angles need to subtract Vrms1Angle of Data
                float vrms1Angle = data.VFundamAng<float>(0);

                // Exactly four rows, labelled "1" to "4"; the data accessors take the zero-based
                // index i.
                for (int i = 0; i < 4; i++)
                {
                    // Angles are relative to channel 1's voltage. If VFundamAng(0) is 30 and
                    // IFundamAng(1) is -100, channel 1 shows a voltage angle of 0 and channel 2 a
                    // current angle of -130.
                    VoltageCurrentItem item = new VoltageCurrentItem
                    {
                        LegendStroke = channelStrokes[i],
                        Channel = (i + 1).ToString(),

                        VPercentDeclared = data.VPercentageDeclared<float>(i),

                        Vrms = data.VRms<float>(i),
                        VrmsAngle = data.VFundamAng<float>(i) - vrms1Angle,
                        Irms = hasCurrent ? data.IRms<float>(i) : (float?)null,
                        IrmsAngle = hasCurrent ? data.IFundamAng<float>(i) - vrms1Angle : (float?)null,

                    };

                    list.Add(item);
                }

                return list;
            }

            public string Channel { get; private set; }

            public float VPercentDeclared { get; private set; }

            public float Vrms { get; private set; }

            public float VrmsAngle { get; private set; }

            public float? Irms { get; private set; }

            public float? IrmsAngle { get; private set; }

            public Brush LegendStroke { get; private set; }
        }

        #endregion

        #region PowerItem entity class

        // MeterPointTopologyEnum: FullStar | OpenDelta | SingleLine
        public class PowerItem
        {
            /// <summary>
            /// Builds four channel rows plus a total row, five in all. Returns null when there is
            /// no table or it has no current data.
            /// </summary>
            public static IEnumerable<PowerItem> Create(TableData data, bool isStar)
            {
                if (data == null || !data.HasCurrentData())
                {
                    return null;
                }

                List<PowerItem> list = new List<PowerItem>(4);
                // i is declared outside the loop because its final value, 4, is reused for the
                // total row's description index, 5.
                int i = 0;
                for (; i < 4; i++)
                {
                    PowerItem item;
                    // DeltaOpen does not have third channel!
                    if (i != 2 || isStar)
                    {
                        item = new PowerItem
                        {
                            PowerMeter = GetPowerMeterDescription(i + 1, isStar),
                            ApparentPower = data.S<float>(i),
                            ActivePower = data.P<float>(i),
                            ReactivePower = data.Q<float>(i),
                            PowerAngle = data.PowerAngle<float>(i),
                            PowerFactor = (float)(data.PowerFactor(i).Value),
                        };
                    }
                    else
                    {
                        // In a non-star topology channel 3 gets a placeholder row: its description
                        // is empty and its numeric values stay at 0.
                        item = new PowerItem
                        {
                            PowerMeter = GetPowerMeterDescription(i + 1, isStar),
                        };
                    }
                    list.Add(item);
                }

                // The total row always comes last; with isStar false its description reads "Ptot =
                // P1 + P2".
                list.Add(new PowerItem()
                {
                    PowerMeter = GetPowerMeterDescription(i + 1, isStar),
                    ApparentPower = data.STotal<float>(),
                    ActivePower = data.PTotal<float>(),
                    ReactivePower = data.QTotal<float>(),
                    PowerAngle = data.PowerAngleTotal<float>(),
                    PowerFactor = (float)data.PowerFactorTotal().Value,
                });
                return list;
            }

            private static string GetPowerMeterDescription(int index, bool isStar)
            {
                try
                {
                    // The index is one-based: 1 to 4 are channels and 5 is the total; any other
                    // index gives an empty string.
                    switch (index)
                    {
                        case 1:
                            return "P1 = V1 x I1";

                        case 2:
                            // In the non-star layout the second meter uses the negated
                            // third-channel current.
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
                catch (Exception ex)
                {
                    ErrorHelper.ShowErrorDialog(ex);
                }
                return null;
            }

            public string PowerMeter { get; private set; }

            public float ApparentPower { get; private set; }

            public float ActivePower { get; private set; }

            public float ReactivePower { get; private set; }

            public float PowerAngle { get; set; }

            public float PowerFactor { get; private set; }
        }

        #endregion
    }
}
