/*
 * Turns a received HarmonicsAndAngles item into four chart series, one per channel, where each
 * series is a list of (row index, value) pairs plotted on a fixed category axis of 0 to 63. Two
 * static factories build a voltage screen and a current screen. Each screen gets a list of source
 * selectors, each source selector holds property selectors, and each property selector wraps a
 * function that extracts a float[][] whose outer index is the harmonic and whose inner index is
 * the channel. Choosing a source picks its first property. Choosing a property, or handling an
 * activation event, rebuilds the series through RefreshSources. The screen is subscribed to the
 * event aggregator only between activation and deactivation.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Caliburn.Micro;
using Osprey.Common.Framework.Client;
using Osprey.Common.Framework.Events;
using Osprey.Common.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Common.Infrastructure.Attributes;
using Visiblox.Charts;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Caliburn.Micro screen that also handles item activation events. The handler stores the item
    /// and redraws the series with whichever property selector is current.
    /// </summary>
    public class MeterPointHarmonicsViewModel : Screen,
                                                IHandle<ItemActivationEvent<HarmonicsAndAngles>>
    {
        /// <summary>
        /// Pairs a display label with an extraction function. RefreshSources reads indexes 0 to 3
        /// of every non-null, non-empty row the function returns, so each such row needs at least
        /// four entries.
        /// </summary>
        public class PropertySelector
        {
            public PropertySelector(string description, Func<HarmonicsAndAngles, float[][]> selector)
            {
                Description = description;
                Selector = selector;
            }

            public string                                 Description { get; private set; }
            public Func<HarmonicsAndAngles, float[][]> Selector    { get; private set; }
        }

        /// <summary>
        /// Groups the property selectors offered for one data source. Setting
        /// SelectedSourceSelector automatically selects the first entry of Selectors.
        /// </summary>
        public class SourceSelector
        {
            public SourceSelector(string description, IList<PropertySelector> selectors)
            {
                Description = description;
                Selectors   = selectors;
            }

            public string                   Description { get; private set; }
            public IList<PropertySelector>  Selectors { get; private set; }
        }

        /// <summary>
        /// Drives the category axis (0 to 63), the initial capacity of each series list, and the
        /// upper bound on rows that ReferenceAngles adjusts. RefreshSources itself adds one point
        /// per returned row, whatever the row count.
        /// </summary>
        private const int HarmonicCount = 64;

        /// <summary>
        /// Created as a ZoomBehaviour in the constructor and set to null when the screen closes.
        /// </summary>
        private IBehaviour                     _chartBehaviour;
        private PropertySelector              _selectedPropertySelector;
        private SourceSelector                _selectedSourceSelector;
        private IList<SourceSelector>         _sourceSelectors;

        #region Constructors 

        /// <summary>
        /// Reachable only through the two factories. SourceSelectors is assigned last because its
        /// setter runs the selection chain down to RefreshSources. ActiveItem is still null at that
        /// point, so the four series start as empty lists rather than null, and their change
        /// notifications have already been raised.
        /// </summary>
        private MeterPointHarmonicsViewModel(IEventAggregator eventAggregator, string chartTitle, IList<SourceSelector> sourceSelectors)
        {
            EventAggregator = eventAggregator;

            Categories = CreateCategories();

            DisplayName = chartTitle;
            ChartBehaviour = new ZoomBehaviour();
            SourceSelectors = sourceSelectors;
        }

        /// <summary>
        /// Builds a selector that re-expresses each harmonic angle relative to the fundamental.
        /// Rows 2 to min(63, length - 1) get j times the row 1 angle subtracted, per channel, and
        /// the result is wrapped into the range -180 to 180. Example: fundamental 40, harmonic 5 at
        /// -170 gives -170 - 200 = -370, then adding 360 gives -10. Where harmSector reports a
        /// value of exactly 0 for that harmonic and channel, the angle is forced to 0 instead.
        /// </summary>
        private static Func<HarmonicsAndAngles, float[][]> ReferenceAngles(
            Func<HarmonicsAndAngles, float[][]> angleSector,
            Func<HarmonicsAndAngles, float[][]> harmSector)
        {
            return
                harmonicsData =>
                    {
                        var angles = angleSector(harmonicsData);
                        var refData = harmSector(harmonicsData);

                        // Row 1 holds the fundamental angle that every correction uses, so fewer
                        // than two rows, or either input missing, yields null. RefreshSources then
                        // plots nothing.
                        var refAngles = angles == null || refData == null || angles.Length < 2 ? null : new float[angles.Length][];
                        if (refAngles != null)
                        {
                            // Each row is cloned so the edits below never touch the arrays that
                            // came from the HarmonicsAndAngles item. Row 0 is copied and left
                            // unchanged.
                            for (int k = 0; k < angles.Length; k++)
                            {
                                refAngles[k] = angles[k] == null ? null : (float[])angles[k].Clone();
                            }
                            // The loops index rows 1 through min(63, length - 1) of both arrays,
                            // and four entries in each of those rows, so those rows are expected
                            // to be present. Rows at 64 and above keep their raw, unmasked angles.
                            for (int i = 0; i < 4; i++)
                            {
                                for (int j = 2; j < HarmonicCount && j < angles.Length; j++)
                                {
                                    // Exact float comparison: only a stored zero magnitude masks
                                    // the angle. Small nonzero values are still corrected.
                                    if (refData[j][i] == 0f)
                                    {
                                        refAngles[j][i] = 0f;
                                    }
                                    else
                                    {
                                        // Example: fundamental 30 and harmonic 3 at 100 gives 100
                                        // - 30 * 3 = 10, which is already inside the range, so
                                        // neither loop runs.
                                        refAngles[j][i] -= refAngles[1][i] * j;
                                        // Repeated wrapping handles offsets of several turns. A
                                        // value of exactly 180 or -180 is left as it is.
                                        while (refAngles[j][i] > 180)
                                        {
                                            refAngles[j][i] -= 360;
                                        }
                                        while (refAngles[j][i] < -180)
                                        {
                                            refAngles[j][i] += 360;
                                        }
                                    }
                                }
                            }
                            // Row 1 is replaced only after the loop, because every iteration above
                            // reads refAngles[1][i]. Zeroing it first would turn the correction
                            // into a subtraction of 0.
                            refAngles[1] = new float[4];
                        }
                        return refAngles;
                    };
        }

        /// <summary>
        /// Wraps a selector so that row 1 (the fundamental) is plotted as zeros on all four
        /// channels. A null result, or one with fewer than two rows, becomes null.
        /// </summary>
        private static Func<HarmonicsAndAngles, float[][]> DoSuppressFundamental(Func<HarmonicsAndAngles, float[][]> func)
        {
            return
                harmonicsData =>
                {
                    var data = func(harmonicsData);
                    var data2 = data == null || data.Length < 2 ? null : new float[data.Length][];
                    if (data2 != null)
                    {
                        // Shallow copy: data2 is a new outer array, but its rows are the same row
                        // arrays as in the source. Only slot 1 is replaced with a fresh array, so
                        // the source's row 1 stays intact.
                        data.CopyTo(data2, 0);
                        data2[1] = new float[4];
                    }
                    return data2;
                };
        }

        /// <summary>
        /// Harmonics is listed first, so it is the initial source, and its first entry, Vrms, is
        /// the initial property. The harmonic views suppress the fundamental. The angle view is
        /// masked by the Vrms magnitudes. The interharmonic views pass the raw arrays, including
        /// row 1, and call the same extractors with true.
        /// </summary>
        public static MeterPointHarmonicsViewModel CreateVoltageHarmonicsViewModel(IEventAggregator eventAggregator)
        {
            return new MeterPointHarmonicsViewModel(eventAggregator, ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageHarmonicsChartTitle, new List<SourceSelector>
                                                                                                                                                                         {
                                                                                                                                                                             new SourceSelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harmonics, new List<PropertySelector>
                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                    new PropertySelector(                                                                        ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VRms,              DoSuppressFundamental(Select_VHarm_Vrms)),
                                                                                                                                                                                                                                                                                    new PropertySelector(                                                                        ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageFund,   DoSuppressFundamental(Select_VHarm_VPercentageFund)),
                                                                                                                                                                                                                                                                                    new PropertySelector(                                                                        ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageDeclared, DoSuppressFundamental(Select_VHarm_VPercentageDeclared)),
                                                                                                                                                                                                                                                                                    new PropertySelector(                                                                        ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VAngles,           ReferenceAngles(Select_VAngles, Select_VHarm_Vrms)),
                                                                                                                                                                                                                                                                                }),
                                                                                                                                                                             new SourceSelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_InterHarmonics, new List<PropertySelector>
                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                    new PropertySelector(                                                                        ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VRms,              Select_VInterHarm_Vrms),
                                                                                                                                                                                                                                                                                    new PropertySelector(                                                                        ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageFund,   Select_VInterHarm_VPercentageFund),
                                                                                                                                                                                                                                                                                    new PropertySelector(                                                                        ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageDeclared, Select_VInterHarm_VPercentageDeclared),
                                                                                                                                                                                                                                                                                })
                                                                                                                                                                         });
        }

        /// <summary>
        /// Same layout as the voltage factory, plus P, Q, S and power angle. Every harmonic view
        /// except the angles suppresses the fundamental, and current angles are masked by the IRms
        /// magnitudes. The current extractors return null when HasCurrentData is false, which
        /// leaves all four series empty.
        /// </summary>
        public static MeterPointHarmonicsViewModel CreateCurrentHarmonicsViewModel(IEventAggregator eventAggregator)
        {
            return new MeterPointHarmonicsViewModel(eventAggregator, ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentHarmonicsChartTitle, new List<SourceSelector>
                                                                                                                                                                         {
                                                                                                                                                                             new SourceSelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harmonics, new List<PropertySelector>
                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IRms,                 DoSuppressFundamental(Select_IHarm_IRms)),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IPercentageFund,      DoSuppressFundamental(Select_IHarm_IPercentageFund)),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_P,                   DoSuppressFundamental(Select_IHarm_P)),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_Q,                   DoSuppressFundamental(Select_IHarm_Q)),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_S,                   DoSuppressFundamental(Select_IHarm_S)),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_PowerAngle,          DoSuppressFundamental(Select_IHarm_PAngle)),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IAngles,             ReferenceAngles(Select_IAngles, Select_IHarm_IRms)),
                                                                                                                                                                                                                                                                                }),
                                                                                                                                                                             new SourceSelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_InterHarmonics, new List<PropertySelector>
                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IRms,                 Select_IInterHarm_IRms),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_P,                   Select_IInterHarm_P),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_Q,                   Select_IInterHarm_Q),
                                                                                                                                                                                                                                                                                    new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_S,                   Select_IInterHarm_S),
                                                                                                                                                                                                                                                                                })
                                                                                                                                                                         });
        }
        #endregion Constructors 

        #region applicationState

        /// <summary>
        /// Subscribing after base activation means events are handled only while this screen is
        /// active. A null aggregator simply skips subscription.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            if (EventAggregator != null)
            {
                EventAggregator.Subscribe(this);
            }
        }

        /// <summary>
        /// Unsubscribes on every deactivation, not only on close, and OnActivate subscribes again.
        /// ActiveItem is not cleared, so on reactivation the previous item stays plotted until a
        /// new event arrives.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            if (close)
            {
                // Clearing the behaviour on close raises a change notification, because the setter
                // compares against the old value.
                ChartBehaviour = null;
            }

            if (EventAggregator != null)
            {
                EventAggregator.Unsubscribe(this);
            }
 
            base.OnDeactivate(close);
        }

        #endregion applicationState

        #region Data Selectors
        /// <summary>
        /// Every extractor returns null when the item or the part it reads is missing.
        /// RefreshSources treats null as zero rows.
        /// </summary>
        private static float[][] Select_VHarm_Vrms(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null ? data.Harmonics.VRms<float>() : null;
        }

        private static float[][] Select_VHarm_VPercentageFund(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null ? data.Harmonics.VPercentageFund<float>() : null;
        }

        private static float[][] Select_VHarm_VPercentageDeclared(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null ? data.Harmonics.VPercentageDeclared<float>() : null;
        }

        /// <summary>
        /// The interharmonic extractors call the same methods as the harmonic ones, with true as
        /// the argument.
        /// </summary>
        private static float[][] Select_VInterHarm_Vrms(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null ? data.Harmonics.VRms<float>(true) : null;
        }

        private static float[][] Select_VInterHarm_VPercentageFund(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null ? data.Harmonics.VPercentageFund<float>(true) : null;
        }

        private static float[][] Select_VInterHarm_VPercentageDeclared(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null ? data.Harmonics.VPercentageDeclared<float>(true) : null;
        }

        /// <summary>
        /// Current extractors also require HasCurrentData, so data without current readings
        /// produces null instead of calling into Harmonics.
        /// </summary>
        private static float[][] Select_IHarm_IRms(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.IRms<float>() : null;
        }

        private static float[][] Select_IHarm_IPercentageFund(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.IPercentageFund<float>() : null;
        }

        private static float[][] Select_IHarm_P(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.P<float>() : null;
        }

        private static float[][] Select_IHarm_Q(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.Q<float>() : null;
        }

        private static float[][] Select_IHarm_S(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.S<float>() : null;
        }

        private static float[][] Select_IHarm_PAngle(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.PowerAngle<float>() : null;
        }

        private static float[][] Select_IInterHarm_IRms(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.IRms<float>(true) : null;
        }

        private static float[][] Select_IInterHarm_P(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.P<float>(true) : null;
        }

        private static float[][] Select_IInterHarm_Q(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.Q<float>(true) : null;
        }

        private static float[][] Select_IInterHarm_S(HarmonicsAndAngles data)
        {
            return data != null && data.Harmonics != null && data.Harmonics.HasCurrentData ? data.Harmonics.S<float>(true) : null;
        }

        /// <summary>
        /// Angle arrays are returned as stored, not copied. ReferenceAngles clones rows before
        /// editing them.
        /// </summary>
        private static float[][] Select_VAngles(HarmonicsAndAngles data)
        {
            return data != null && data.Angles != null ? data.Angles.VAngles : null;
        }

        private static float[][] Select_IAngles(HarmonicsAndAngles data)
        {
            return data != null && data.Angles != null && data.Angles.IAngles != null ? data.Angles.IAngles : null;
        }
        #endregion Data Selectors

        /// <summary>
        /// May be null, in which case activation and deactivation skip subscribing and
        /// unsubscribing.
        /// </summary>
        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Last item received through Handle. It is null until the first event, and RefreshSources
        /// produces empty series while it is null.
        /// </summary>
        private HarmonicsAndAngles ActiveItem { get; set; }


        /// <summary>
        /// Built once in the constructor and never replaced, so no change notification is raised
        /// for it.
        /// </summary>
        public CategoryRange Categories { get; private set; }
        /// <summary>
        /// Each refresh assigns new list instances rather than mutating the old ones. Bindings pick
        /// up the change through the notifications raised at the end of RefreshSources.
        /// </summary>
        public IList<Tuple<int, float>> Channel1Source { get; private set; }
        public IList<Tuple<int, float>> Channel2Source { get; private set; }
        public IList<Tuple<int, float>> Channel3Source { get; private set; }
        public IList<Tuple<int, float>> Channel4Source { get; private set; }

        /// <summary>
        /// The private setter selects the first source, which cascades into selecting its first
        /// property and refreshing. A null or empty list leaves the previous selection as it was,
        /// and no notification is raised for SourceSelectors itself.
        /// </summary>
        public IList<SourceSelector> SourceSelectors
        {
            get { return _sourceSelectors; }
            private set
            {
                _sourceSelectors = value;
                if (_sourceSelectors != null && _sourceSelectors.Count > 0)
                {
                    SelectedSourceSelector = _sourceSelectors[0];
                }
            }
        }

        /// <summary>
        /// Public, so the view can switch sources. If the new source has no property selectors, the
        /// old property selector stays selected and the series are not refreshed.
        /// </summary>
        public SourceSelector SelectedSourceSelector
        {
            get { return _selectedSourceSelector; }
            set
            {
                _selectedSourceSelector = value;
                NotifyOfPropertyChange(() => SelectedSourceSelector);
                var selectors = _selectedSourceSelector != null ? _selectedSourceSelector.Selectors : null;
                if (selectors != null && selectors.Count > 0)
                {
                    SelectedPropertySelector = selectors[0];
                    NotifyOfPropertyChange(() => SelectedPropertySelector);
                }
            }
        }

        /// <summary>
        /// Refreshes the series before notifying, so the view sees the new data once the selection
        /// change arrives. A null value produces four empty series.
        /// </summary>
        public PropertySelector SelectedPropertySelector
        {
            get { return _selectedPropertySelector; }
            set
            {
                _selectedPropertySelector = value;
                RefreshSources();
                NotifyOfPropertyChange(() => SelectedPropertySelector);
            }
        }

        /// <summary>
        /// Notifies only when the reference actually changes.
        /// </summary>
        public IBehaviour ChartBehaviour
        {
            get
            {
                return _chartBehaviour;
            }
            private set
            {
                if (_chartBehaviour != value)
                {
                    _chartBehaviour = value;
                    NotifyOfPropertyChange(() => ChartBehaviour);
                }
            }
        }


        /// <summary>
        /// Creates integer categories 0 to 63 with matching bounds, so the row at index 5 of a
        /// selector's result plots at category 5.
        /// </summary>
        private static CategoryRange CreateCategories()
        {
            var result = new CategoryRange();

            const int count = HarmonicCount;

            //fixed category of collection of ints [0...63]
            var categories = result.Categories;
            for (int i = 0; i < count; i++)
            {
                categories.Add(i);
            }

            result.Minimum = 0;
            result.Maximum = HarmonicCount - 1;

            return result;
        }

        /// <summary>
        /// Builds the four series from the active item with the current selector. Row k becomes
        /// point (k, row[c]) in series c + 1. Example: rows [[1,2,3,4], null, [5,6,7,8]] give
        /// Channel1Source (0,1),(1,0),(2,5). A null or empty row plots as zero on every channel,
        /// and a null result plots nothing. All four notifications are raised even when the series
        /// stay empty.
        /// </summary>
        private void RefreshSources()
        {
            Channel1Source = new List<Tuple<int, float>>(HarmonicCount);
            Channel2Source = new List<Tuple<int, float>>(HarmonicCount);
            Channel3Source = new List<Tuple<int, float>>(HarmonicCount);
            Channel4Source = new List<Tuple<int, float>>(HarmonicCount);

            // One shared all-zero row stands in for missing rows. It is only read, never written.
            var zero = new[] { 0f, 0f, 0f, 0f };
            if (ActiveItem != null && SelectedPropertySelector != null)
            {
                int harmonicIndex = 0;
                // A null from the selector is treated as zero rows, so the loop is skipped and the
                // lists stay empty.
                var source = SelectedPropertySelector.Selector(ActiveItem) ?? new float[0][];
                foreach(var s in source)
                {
                    var data = s == null || s.Length == 0 ? zero : s;
                    Channel1Source.Add(Tuple.Create(harmonicIndex, data[0]));
                    Channel2Source.Add(Tuple.Create(harmonicIndex, data[1]));
                    Channel3Source.Add(Tuple.Create(harmonicIndex, data[2]));
                    Channel4Source.Add(Tuple.Create(harmonicIndex, data[3]));
                    harmonicIndex++;
                }
            }

            NotifyOfPropertyChange(() => Channel1Source);
            NotifyOfPropertyChange(() => Channel2Source);
            NotifyOfPropertyChange(() => Channel3Source);
            NotifyOfPropertyChange(() => Channel4Source);
        }

        #region IHandle

        /// <summary>
        /// Explicit interface implementation, so it is invoked only through the aggregator, and
        /// only while subscribed. The new item is plotted immediately with the current property
        /// selector, without resetting the selection.
        /// </summary>
        void IHandle<ItemActivationEvent<HarmonicsAndAngles>>.Handle(ItemActivationEvent<HarmonicsAndAngles> e)
        {
            ActiveItem = e.EventArgs.Item;
            RefreshSources();            
        }
        #endregion IHandle
    }
}
