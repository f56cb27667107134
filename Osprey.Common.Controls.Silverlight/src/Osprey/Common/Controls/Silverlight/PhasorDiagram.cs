using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Osprey.Common.Controls.Silverlight
{
  /// <summary>
  /// Draws a rim and six spokes, and hosts the Phasors on PART_Root with each group scaled to fit
  /// the rim.
  /// </summary>
  public class PhasorDiagram : Control
  {
    public static readonly DependencyProperty PhasorsProperty = DependencyProperty.Register(nameof (Phasors), typeof (PhasorCollection), typeof (PhasorDiagram), new PropertyMetadata(PhasorDiagram_PhasorsChanged));
    public static readonly DependencyProperty MaximumMagnitudeProperty = DependencyProperty.Register(nameof (MaximumMagnitude), typeof (double), typeof (PhasorDiagram), new PropertyMetadata(-1.0, PhasorDiagram_MaximumMagnitudeChanged));
    public static readonly DependencyProperty OutlineStrokeProperty = DependencyProperty.Register(nameof (OutlineStroke), typeof (Brush), typeof (PhasorDiagram), new PropertyMetadata(null));
    public static readonly DependencyProperty OutlineStrokeThicknessProperty = DependencyProperty.Register(nameof (OutlineStrokeThickness), typeof (double), typeof (PhasorDiagram), new PropertyMetadata(1.0));
    private bool _isTemplateApplied;
    private bool _isFirstTimeAdd = true;

    public PhasorDiagram() => DefaultStyleKey = typeof (PhasorDiagram);

    public PhasorCollection Phasors
    {
      get => GetValue(PhasorDiagram.PhasorsProperty) as PhasorCollection;
      set => SetValue(PhasorDiagram.PhasorsProperty, value);
    }

    public double MaximumMagnitude
    {
      get => (double) GetValue(PhasorDiagram.MaximumMagnitudeProperty);
      set => SetValue(PhasorDiagram.MaximumMagnitudeProperty, value);
    }

    public Brush OutlineStroke
    {
      get => GetValue(PhasorDiagram.OutlineStrokeProperty) as Brush;
      set => SetValue(PhasorDiagram.OutlineStrokeProperty, value);
    }

    public double OutlineStrokeThickness
    {
      get => (double) GetValue(PhasorDiagram.OutlineStrokeThicknessProperty);
      set => SetValue(PhasorDiagram.OutlineStrokeThicknessProperty, value);
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Stops SizeChanged being subscribed more than once if the template is applied again.
      if (_isTemplateApplied)
        return;
      _isTemplateApplied = true;
      SizeChanged += PhasorDiagram_SizeChanged;
    }

    private void PhasorDiagram_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Phasors are added on the first size change only. Every size change then repositions them.
      if (_isFirstTimeAdd)
      {
        _isFirstTimeAdd = false;
        AddPhasors();
      }
      UpdateOutline();
      if (_isFirstTimeAdd)
        return;
      UpdatePhasors();
    }

    private void Phasors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Rebuilds from scratch. A Phasor can have only one parent, so the existing ones leave the
      // canvas before all are added again.
      RemovePhasors();
      AddPhasors();
      UpdatePhasors();
    }

    private void Update()
    {
      UpdateOutline();
      UpdatePhasors();
    }

    private void AddPhasors()
    {
      if (!(GetTemplateChild("PART_Root") is Canvas templateChild) || Phasors == null)
        return;
      foreach (Phasor phasor in Phasors)
      {
        phasor.ValueChanged += Phasor_ValueChanged;
        templateChild.Children.Add(phasor);
      }
    }

    private void RemovePhasors()
    {
      if (!(GetTemplateChild("PART_Root") is Canvas templateChild) || Phasors == null)
        return;
      // Works from the canvas children rather than Phasors, because removed items are no longer in
      // the collection. ToList lets children be removed while iterating.
      foreach (Phasor phasor in (from item in templateChild.Children
        where item.GetType() == typeof (Phasor)
        select item).Cast<Phasor>().ToList())
      {
        phasor.ValueChanged -= Phasor_ValueChanged;
        templateChild.Children.Remove(phasor);
      }
    }

    private void UpdatePhasors()
    {
      if (!(GetTemplateChild("PART_Root") is Canvas) || Phasors == null)
        return;
      System.Collections.Generic.List<string> list = Phasors.Select(p => p.Group).Distinct().ToList();
      Point point = CalculateCentrePoint();
      double diameter = CalculateDiameter();
      foreach (string group in list)
      {
        string localGroup = group;
        // Each group comes from Phasors, so it holds at least one phasor and Max never sees an
        // empty list.
        System.Collections.Generic.List<Phasor> list1 = Phasors.Where(p => p.Group == localGroup).ToList();
        // A value of -1 scales each group to its own largest magnitude. Any other value is a fixed
        // maximum for all groups.
        double val1 = MaximumMagnitude != -1.0 ? MaximumMagnitude : list1.Select(x => x.Magnitude).Max();
        // A positive maximum reaches the rim: diameter 285 and maximum 100 give 1.425 pixels per
        // unit. Zero or negative gives a factor of 0.
        double num = val1 > 0.0 ? diameter / (2.0 * val1) : 0.0;
        foreach (Phasor phasor in list1)
        {
          phasor.Centre = point;
          phasor.ScalingFactor = num;
          phasor.Refresh();
        }
      }
    }

    private void Phasor_ValueChanged(object sender, EventArgs e) => UpdatePhasors();

    private Point CalculateCentrePoint() => new Point(ActualWidth / 2.0, ActualHeight / 2.0);

    private double CalculateDiameter()
    {
      // Leaves a 5% margin and takes the smaller side: 400 by 300 gives 380 and 285, so 285.
      double val1 = 0.95 * ActualWidth;
      double val2 = 0.95 * ActualHeight;
      return val1 >= val2 ? val2 : val1;
    }

    private void UpdateOutline()
    {
      if (!(GetTemplateChild("PART_Rim") is Ellipse templateChild))
        return;
      Line[] lineArray = new Line[6]
      {
        GetTemplateChild("PART_Spoke1") as Line,
        GetTemplateChild("PART_Spoke2") as Line,
        GetTemplateChild("PART_Spoke3") as Line,
        GetTemplateChild("PART_Spoke4") as Line,
        GetTemplateChild("PART_Spoke5") as Line,
        GetTemplateChild("PART_Spoke6") as Line
      };
      double diameter = CalculateDiameter();
      Point point = CalculateCentrePoint();
      templateChild.Width = diameter;
      templateChild.Height = diameter;
      Canvas.SetLeft(templateChild, (ActualWidth - diameter) / 2.0);
      Canvas.SetTop(templateChild, (ActualHeight - diameter) / 2.0);
      // Each spoke crosses the full diameter. Six spokes at 30-degree steps cover 0 to 150
      // degrees, marking every 30 degrees round the rim.
      double num1 = 0.0;
      double num2 = diameter / 2.0;
      foreach (Line line in lineArray)
      {
        double num3 = Math.Cos(num1) * num2;
        double num4 = Math.Sin(num1) * num2;
        line.X1 = point.X + num3;
        line.Y1 = point.Y - num4;
        line.X2 = point.X - num3;
        line.Y2 = point.Y + num4;
        num1 += Math.PI / 6.0;
      }
    }

    private static void PhasorDiagram_MaximumMagnitudeChanged(
      DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      (d as PhasorDiagram).UpdatePhasors();
    }

    private static void PhasorDiagram_PhasorsChanged(
      DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      PhasorDiagram phasorDiagram = d as PhasorDiagram;
      // Unhooking the old collection stops its changes from rebuilding this diagram.
      if (e.OldValue is PhasorCollection oldValue)
        oldValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(phasorDiagram.Phasors_CollectionChanged);
      if (e.NewValue is PhasorCollection newValue)
        newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(phasorDiagram.Phasors_CollectionChanged);
      if (!phasorDiagram._isFirstTimeAdd)
      {
        phasorDiagram.RemovePhasors();
        phasorDiagram.AddPhasors();
      }
      phasorDiagram.UpdatePhasors();
    }
  }
}
