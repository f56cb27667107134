/*
 * Turns the harmonics and angle data of the latest activated item into four chart series, one per
 * channel, with one point per harmonic number. Two factory methods build the view model for
 * voltage or for current. Each has a Harmonics source and an InterHarmonics source, and each
 * source holds property selectors: functions that map a HarmonicsAndAngles to rows of four channel
 * values. While the screen is active it listens on the event aggregator, and each activation event
 * stores the item and rebuilds the series. Choosing a source selects that source's first property,
 * and choosing a property rebuilds the series too.
 */
using Caliburn.Micro;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Light.Client.Assets.Resources;
using System;
using System.Collections.Generic;
using Visiblox.Charts;
using Visiblox.Charts.Primitives;

namespace Osprey.Light.Client.Features.MeterPoints;

/// <summary>
/// A Caliburn screen whose activation and deactivation hooks turn its event subscription on and
/// off.
/// </summary>
public class MeterPointHarmonicsViewModel : Screen, IHandle<ItemActivationEvent<HarmonicsAndAngles>>
{
    const int HarmonicCount = 64; // includes 0th harmonic

    IBehaviour _chartBehaviour;
    PropertySelector _selectedPropertySelector;
    SourceSelector _selectedSourceSelector;
    /// <summary>
    /// Backing fields for the properties below. The setters of those properties also notify
    /// bindings or rebuild the series, so assign through the properties rather than the fields.
    /// </summary>
    IList<SourceSelector> _sourceSelectors;

    /// <summary>
    /// Private, so instances come only from the two factory methods. SourceSelectors is assigned
    /// last because its setter cascades into RefreshSources. ActiveItem is still null at that
    /// point, so the first refresh leaves the four channel series as empty lists rather than null.
    /// </summary>
    MeterPointHarmonicsViewModel(
        IEventAggregator eventAggregator, 
        string chartTitle,
        IList<SourceSelector> sourceSelectors)
    {
        EventAggregator = eventAggregator;
        Categories = CreateCategories();

        DisplayName = chartTitle;        
        ChartBehaviour = new ZoomBehaviour();
        SourceSelectors = sourceSelectors;
    }

    /// <summary>
    /// Builds a selector for phase angles. It takes the angle rows and zeroes every angle whose
    /// harmonic has zero RMS on that channel, because such an angle carries no meaning. It also
    /// wraps each angle into the range -180 to 180. The second selector is read only for that zero
    /// test.
    /// </summary>
    static Func<HarmonicsAndAngles, float[][]> ReferenceAngles(Func<HarmonicsAndAngles, float[][]> angleSector, Func<HarmonicsAndAngles, float[][]> harmSector)
    {
        return harmonicsData =>
        {
            var angles = angleSector(harmonicsData);
            var harms = harmSector(harmonicsData);
            // A result array is allocated only when there are at least two rows, because row 1 is
            // overwritten below, and only with the RMS rows that the zero test reads; otherwise
            // the result is null and charts as empty.
            var result = angles?.Length >= 2 && harms is not null ? new float[angles.Length][] : null;
            if (result is not null)
            {
                // CopyTo copies the row references, not the rows. The normalisation below
                // therefore writes into the same float arrays that angleSector returned.
                angles.CopyTo(result, 0);
                for (int channel = 0; channel < 4; channel++)
                {
                    // Rows 0 and 1 are skipped because row 1 is blanked after the loop. The loop
                    // stops at row 63 or at the last angle row, and assumes 4 channels.
                    for (int harm = 2; harm < 64 && harm < angles.Length; harm++)
                    {
                        // The angle row and the RMS row are indexed by the same harmonic and
                        // channel, so harms must have at least as many rows as the loop visits.
                        if (harms[harm][channel] == 0)
                        {
                            result[harm][channel] = 0;
                            continue;
                        }

                        // Wraps by whole turns, for example 370 becomes 10 and -200 becomes 160.
                        // Values that are exactly 180 or -180 are left as they are.
                        while (result[harm][channel] > 180)
                            result[harm][channel] -= 360;
                        while (result[harm][channel] < -180)
                            result[harm][channel] += 360;
                    }
                }
                // Row 1 gets a fresh all-zero row rather than a cleared shared row, so the
                // fundamental charts as zero while the source data keeps its values.
                result[1] = new float[4];
            }
            return result;
        };
    }

    /// <summary>
    /// Wraps a selector so that its row 1, the fundamental, charts as zero. The outer array is new,
    /// so swapping row 1 leaves the selector's own array intact, while the other rows stay shared.
    /// Example: rows [r0, r1, r2] become [r0, zeros, r2].
    /// </summary>
    static Func<HarmonicsAndAngles, float[][]> DoSuppressFundamental(Func<HarmonicsAndAngles, float[][]> func)
    {
        return harmonicsData =>
        {
            var results = func(harmonicsData);
            var result = results?.Length >= 2 ? new float[results.Length][] : null;
            if (results is not null)
            {
                results.CopyTo(result, 0);
                result[1] = new float[4];
            }
            return result;
        };
    }

    /// <summary>
    /// Voltage view. Its harmonic properties hide the fundamental, and its angle property uses
    /// voltage RMS for the zero test. Its inter-harmonic properties chart every row unchanged. The
    /// first listed source and property become the initial selection.
    /// </summary>
    public static MeterPointHarmonicsViewModel CreateVoltageHarmonicsViewModel(IEventAggregator eventAggregator)
    {
        return new MeterPointHarmonicsViewModel(
            eventAggregator, 
            ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_VoltageHarmonicsChartTitle,
            new List<SourceSelector>
            {
                new SourceSelector(
                    ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harmonics,
                    new List<PropertySelector>
                    {
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VRms, DoSuppressFundamental(Select_VHarm_Vrms)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageFund, DoSuppressFundamental(Select_VHarm_VPercentageFund)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageDeclared, DoSuppressFundamental(Select_VHarm_VPercentageDeclared)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VAngles, ReferenceAngles(Select_VAngles, Select_VHarm_Vrms)),
                    }),
                new SourceSelector(
                    ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_InterHarmonics,
                    new List<PropertySelector>
                    {
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VRms, Select_VInterHarm_Vrms),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageFund, Select_VInterHarm_VPercentageFund),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_VPercentageDeclared, Select_VInterHarm_VPercentageDeclared),
                    }),
        });
    }

    /// <summary>
    /// Current view, built the same way as the voltage view. It adds power properties, and its
    /// angle property uses current RMS for the zero test.
    /// </summary>
    public static MeterPointHarmonicsViewModel CreateCurrentHarmonicsViewModel(IEventAggregator eventAggregator)
    {
        return new MeterPointHarmonicsViewModel(
            eventAggregator, 
            ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_CurrentHarmonicsChartTitle,
            new List<SourceSelector>
            {
                new SourceSelector(
                    ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harmonics,
                    new List<PropertySelector>
                    {
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IRms, DoSuppressFundamental(Select_IHarm_IRms)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IPercentageFund, DoSuppressFundamental(Select_IHarm_IPercentageFund)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_P, DoSuppressFundamental(Select_IHarm_P)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_Q, DoSuppressFundamental(Select_IHarm_Q)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_S, DoSuppressFundamental(Select_IHarm_S)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_PowerAngle, DoSuppressFundamental(Select_IHarm_PAngle)),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IAngles, ReferenceAngles(Select_IAngles, Select_IHarm_IRms)),
                    }),
                new SourceSelector(
                    ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_InterHarmonics,
                    new List<PropertySelector>
                    {
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_IRms, Select_IInterHarm_IRms),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_P, Select_IInterHarm_P),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_Q, Select_IInterHarm_Q),
                        new PropertySelector(ApplicationStrings.MeterPoint_VoltageAndCurrentPhasorsAndWaves_View_Harms_S, Select_IInterHarm_S),
                    })
            });
    }

    /// <summary>
    /// Subscribes only while active, after the base activation, so events that arrive while the
    /// screen is inactive never change ActiveItem.
    /// </summary>
    protected override void OnActivate()
    {
        base.OnActivate();

        if (EventAggregator is not null)
        {
            EventAggregator.Subscribe(this);
        }
    }

    /// <summary>
    /// Unsubscribes before the base deactivation runs. The zoom behaviour is dropped only when the
    /// screen is closing, so a screen that is merely deactivated keeps its zoom state.
    /// </summary>
    protected override void OnDeactivate(bool close)
    {
        if (close)
        {
            ChartBehaviour = null;
        }

        if (EventAggregator is not null)
        {
            EventAggregator.Unsubscribe(this);
        }

        base.OnDeactivate(close);
    }
    
    /// <summary>
    /// The voltage selectors return null when there is no item or no harmonics, and RefreshSources
    /// charts null as empty. The factories pass false for properties under the Harmonics source and
    /// true for properties under the InterHarmonics source.
    /// </summary>
    static float[][] Select_VHarm_Vrms(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null ? null : data.Harmonics.VRms<float>(false);
    }

    static float[][] Select_VHarm_VPercentageFund(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null ? null : data.Harmonics.VPercentageFund<float>(false);
    }

    static float[][] Select_VHarm_VPercentageDeclared(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null ? null : data.Harmonics.VPercentageDeclared<float>(false);
    }

    static float[][] Select_VInterHarm_Vrms(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null ? null : data.Harmonics.VRms<float>(true);
    }

    static float[][] Select_VInterHarm_VPercentageFund(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null ? null : data.Harmonics.VPercentageFund<float>(true);
    }

    static float[][] Select_VInterHarm_VPercentageDeclared(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null ? null : data.Harmonics.VPercentageDeclared<float>(true);
    }
    
    /// <summary>
    /// Current selectors also return null when HasCurrentData is false, so a meter with no current
    /// data shows empty current charts instead of failing.
    /// </summary>
    static float[][] Select_IHarm_IRms(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.IRms<float>(false);
    }

    static float[][] Select_IHarm_IPercentageFund(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.IPercentageFund<float>(false);
    }

    static float[][] Select_IHarm_P(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.P<float>(false);
    }

    static float[][] Select_IHarm_Q(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.Q<float>(false);
    }

    static float[][] Select_IHarm_S(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.S<float>(false);
    }

    static float[][] Select_IHarm_PAngle(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.PowerAngle<float>(false);
    }

    static float[][] Select_IInterHarm_IRms(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.IRms<float>(true);
    }

    static float[][] Select_IInterHarm_P(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.P<float>(true);
    }

    static float[][] Select_IInterHarm_Q(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.Q<float>(true);
    }

    static float[][] Select_IInterHarm_S(HarmonicsAndAngles data)
    {
        return data?.Harmonics is null || !data.Harmonics.HasCurrentData ? null : data.Harmonics.S<float>(true);
    }

    /// <summary>
    /// Angle selectors read the Angles part of the item, not Harmonics; ReferenceAngles pairs them
    /// with an RMS selector.
    /// </summary>
    static float[][] Select_VAngles(HarmonicsAndAngles data)
    {
        return data?.Angles is null ? null : data.Angles.VAngles;
    }

    static float[][] Select_IAngles(HarmonicsAndAngles data)
    {
        return data?.Angles is null || data.Angles.IAngles is null ? null : data.Angles.IAngles;
    }

    /// <summary>
    /// A fixed axis of 64 categories, 0 to 63, independent of how many rows a selector returns.
    /// Rows past 63 would have no category.
    /// </summary>
    static CategoryRange CreateCategories()
    {
        var result = new CategoryRange();
        var categories = result.Categories;
        for (int i = 0; i < HarmonicCount; ++i)
        {
            categories.Add(i);
        }
        result.Minimum = 0;
        result.Maximum = HarmonicCount - 1;
        return result;
    }

    /// <summary>
    /// Rebuilds all four series from the current item and property. New list instances are assigned
    /// on every call, followed by one change notice for each series, so bindings always pick up the
    /// new data. With no item or no property, the series end up empty.
    /// </summary>
    void RefreshSources()
    {
        Channel1Source = new List<Tuple<int, float>>(HarmonicCount);
        Channel2Source = new List<Tuple<int, float>>(HarmonicCount);
        Channel3Source = new List<Tuple<int, float>>(HarmonicCount);
        Channel4Source = new List<Tuple<int, float>>(HarmonicCount);
        var empty = new float[4];

        if (ActiveItem is not null && SelectedPropertySelector is not null)
        {
            int index = 0;
            // A null result from the selector becomes an empty array, which yields empty series.
            // The point index is the row position, so row 0 maps to category 0.
            foreach (float[] value in (SelectedPropertySelector.Selector(ActiveItem) ?? new float[0][]))
            {
                // A null or empty row charts as zero on all four channels. For example, rows
                // [[1,2,3,4], null] give channel 1 the points (0,1) and (1,0).
                float[] channelValues = (value is null || value.Length == 0) ? empty : value;
                Channel1Source.Add(Tuple.Create(index, channelValues[0]));
                Channel2Source.Add(Tuple.Create(index, channelValues[1]));
                Channel3Source.Add(Tuple.Create(index, channelValues[2]));
                Channel4Source.Add(Tuple.Create(index, channelValues[3]));
                index += 1;
            }
        }

        NotifyOfPropertyChange(() => Channel1Source);
        NotifyOfPropertyChange(() => Channel2Source);
        NotifyOfPropertyChange(() => Channel3Source);
        NotifyOfPropertyChange(() => Channel4Source);
    }

    /// <summary>
    /// The item may be null, and RefreshSources then clears the series.
    /// </summary>
    void IHandle<ItemActivationEvent<HarmonicsAndAngles>>.Handle(ItemActivationEvent<HarmonicsAndAngles> e)
    {
        ActiveItem = e.EventArgs.Item;
        RefreshSources();
    }

    public CategoryRange Categories { get; private set; }
    public IList<Tuple<int, float>> Channel1Source { get; private set; }
    public IList<Tuple<int, float>> Channel2Source { get; private set; }
    public IList<Tuple<int, float>> Channel3Source { get; private set; }
    public IList<Tuple<int, float>> Channel4Source { get; private set; }

    /// <summary>
    /// Assigning a non-empty list also selects its first source, which selects that source's first
    /// property and rebuilds the series.
    /// </summary>
    public IList<SourceSelector> SourceSelectors
    {
        get { return _sourceSelectors; }
        private set
        {
            _sourceSelectors = value;
            if (_sourceSelectors is not null && _sourceSelectors.Count > 0)
            {
                SelectedSourceSelector = _sourceSelectors[0];
            }
        }
    }

    public SourceSelector SelectedSourceSelector
    {
        get { return _selectedSourceSelector; }
        set
        {
            _selectedSourceSelector = value;
            NotifyOfPropertyChange(() => SelectedSourceSelector);
            IList<PropertySelector> selectors = (_selectedSourceSelector is null) ? null : _selectedSourceSelector.Selectors;
            // A source with no property selectors leaves the previous property selected, and the
            // series are not rebuilt.
            if (selectors is not null && selectors.Count > 0)
            {
                SelectedPropertySelector = selectors[0];
                NotifyOfPropertyChange(() => SelectedPropertySelector);
            }
        }
    }

    public PropertySelector SelectedPropertySelector
    {
        get { return _selectedPropertySelector; }
        // Every assignment rebuilds the series, even when the value is unchanged. Assigning null
        // empties the series.
        set
        {
            _selectedPropertySelector = value;
            RefreshSources();
            NotifyOfPropertyChange(() => SelectedPropertySelector);
        }
    }

    /// <summary>
    /// Raises a change notice only when the reference actually changes. Closing the screen sets it
    /// to null.
    /// </summary>
    public IBehaviour ChartBehaviour
    {
        get { return _chartBehaviour; }
        private set 
        {
            if (_chartBehaviour != value)
            {
                _chartBehaviour = value;
                NotifyOfPropertyChange(() => ChartBehaviour);
            }
        }
    }

    IEventAggregator EventAggregator { get; set; }
    HarmonicsAndAngles ActiveItem { get; set; }

    /// <summary>
    /// Pairs a display label with the property selectors offered under it.
    /// </summary>
    public class SourceSelector
    {
        public SourceSelector(string description, IList<PropertySelector> selectors)
        {
            Description = description;
            Selectors = selectors;
        }

        public string Description { get; private set; }
        public IList<PropertySelector> Selectors { get; private set; }
    }

    /// <summary>
    /// Pairs a display label with a function that maps an item to rows of four channel values, or
    /// returns null when there is nothing to chart.
    /// </summary>
    public class PropertySelector
    {
        public PropertySelector(string description, Func<HarmonicsAndAngles, float[][]> selector)
        {
            Description = description;
            Selector = selector;
        }

        public string Description { get; private set; }
        public Func<HarmonicsAndAngles, float[][]> Selector { get; private set; }
    }
}
