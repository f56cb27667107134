using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Consumption: energy over time, demand and average figures, weekday and weekend profiles, reactive energy,
    /// power factor, current unbalance and the event chronology. The report task adds the series.
    /// </summary>
    public class ConsumptionSummarySubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// The item names passed below match these field names; renaming a field without its string
        /// leaves the two out of step.
        /// </summary>
        public Graph ApparantAndActiveEnergyGraph;
        public GraphAxis XAxisApparantAndActiveEnergy;
        public GraphAxis YAxisApparantAndActiveEnergy;
        public TextBox TotalApparantEnergyTextBox;
        public TextBox TotalActiveEnergyTextBox;
        public TextBox MaxDemandDateTextBox;
        public TextBox MaxDemandApparentTextBox;
        public TextBox MaxDemandActiveTextBox;
        public TextBox MaxDemandReactiveTextBox;
        public TextBox AverageReactiveTextBox;
        public TextBox MaxDemandPowerFactorTextBox;
        public TextBox AveragePowerFactorTextBox;
        public TextBox MaxDemandIUnbalanceTextBox;
        public TextBox AverageIUnbalanceTextBox;
        public Graph WeekdayProfileGraph;
        public GraphAxis YAxisWeekdayGraph;
        public Graph WeekendDayProfileGraph;
        public GraphAxis YAxisWeekendDayGraph;
        public SubReport ConsumptionProfileSubReport;
        public Graph ReactiveEnergyGraph;
        public GraphAxis XAxisReactiveEnergy;
        public GraphAxis YAxisReactiveEnergy;
        public Graph PowerFactorGraph;
        public GraphAxis XAxisPowerFactor;
        public GraphAxis YAxisPowerFactor;
        public Graph CurrentUnbalanceGraph;
        public GraphAxis XAxisCurrentUnbalance;
        public GraphAxis YAxisCurrentUnbalance;
        public Graph EventChronologyGraph;
        public GraphAxis XAxisEventChronology;
        public GraphAxis YAxisEventChronology;

        public ConsumptionSummarySubReport()
        {
            Name = "ConsumptionSummarySubReport";
            // The weekday and weekend X axes stay local: only their label format is set, and
            // nothing outside this constructor reaches them.
            GraphAxis weekdayX, weekendX;
            // Declares the Title parameter that the title text box reads through "=
            // Parameters.Title.Value"; the two names must match or the expression finds no
            // parameter.
            LayoutParts.Parameters(this, "Title");
            // The graphs keep their axes in public fields so the report task can adjust them when
            // it adds the series.
            ApparantAndActiveEnergyGraph = LayoutParts.DateGraph("ApparantAndActiveEnergyGraph", "Apparent and Active Energy", out XAxisApparantAndActiveEnergy, out YAxisApparantAndActiveEnergy);
            // The total, maximum-demand and average boxes get no text here; their values are
            // filled in after construction.
            TotalApparantEnergyTextBox = LayoutParts.Text("TotalApparantEnergyTextBox");
            TotalActiveEnergyTextBox = LayoutParts.Text("TotalActiveEnergyTextBox");
            MaxDemandDateTextBox = LayoutParts.Text("MaxDemandDateTextBox");
            MaxDemandApparentTextBox = LayoutParts.Text("MaxDemandApparentTextBox");
            MaxDemandActiveTextBox = LayoutParts.Text("MaxDemandActiveTextBox");
            MaxDemandReactiveTextBox = LayoutParts.Text("MaxDemandReactiveTextBox");
            AverageReactiveTextBox = LayoutParts.Text("AverageReactiveTextBox");
            MaxDemandPowerFactorTextBox = LayoutParts.Text("MaxDemandPowerFactorTextBox");
            AveragePowerFactorTextBox = LayoutParts.Text("AveragePowerFactorTextBox");
            MaxDemandIUnbalanceTextBox = LayoutParts.Text("MaxDemandIUnbalanceTextBox");
            AverageIUnbalanceTextBox = LayoutParts.Text("AverageIUnbalanceTextBox");
            WeekdayProfileGraph = LayoutParts.Graph("WeekdayProfileGraph", "Weekday Profile", new DateTimeScale(), out weekdayX, out YAxisWeekdayGraph);
            WeekendDayProfileGraph = LayoutParts.Graph("WeekendDayProfileGraph", "Weekend Profile", new DateTimeScale(), out weekendX, out YAxisWeekendDayGraph);
            // With HH:mm labels only the time of day shows on the date-time scale; the date part
            // of the values is not displayed.
            weekdayX.LabelFormat = weekendX.LabelFormat = "{0:HH:mm}";
            ConsumptionProfileSubReport = LayoutParts.Sub("ConsumptionProfileSubReport");
            ReactiveEnergyGraph = LayoutParts.DateGraph("ReactiveEnergyGraph", "Reactive Energy", out XAxisReactiveEnergy, out YAxisReactiveEnergy);
            PowerFactorGraph = LayoutParts.DateGraph("PowerFactorGraph", "Power Factor", out XAxisPowerFactor, out YAxisPowerFactor);
            CurrentUnbalanceGraph = LayoutParts.DateGraph("CurrentUnbalanceGraph", "Current Unbalance", out XAxisCurrentUnbalance, out YAxisCurrentUnbalance);
            EventChronologyGraph = LayoutParts.DateGraph("EventChronologyGraph", "Event Chronology", out XAxisEventChronology, out YAxisEventChronology);
            // The title is an expression on the Title parameter, so the heading can differ between
            // uses of this sub report.
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "= Parameters.Title.Value", 12, true), ApparantAndActiveEnergyGraph, TotalApparantEnergyTextBox, TotalActiveEnergyTextBox, MaxDemandDateTextBox,
                MaxDemandApparentTextBox, MaxDemandActiveTextBox, MaxDemandReactiveTextBox, AverageReactiveTextBox, MaxDemandPowerFactorTextBox,
                AveragePowerFactorTextBox, MaxDemandIUnbalanceTextBox, AverageIUnbalanceTextBox, WeekdayProfileGraph, WeekendDayProfileGraph,
                ConsumptionProfileSubReport, ReactiveEnergyGraph, PowerFactorGraph, CurrentUnbalanceGraph, EventChronologyGraph);
        }
    }
}
