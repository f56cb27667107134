/*
 * Lays out a set of phasors on a circular grid sized to the control. After the template is
 * applied, the first SizeChanged adds each phasor in Phasors to the PART_Root canvas and hooks its
 * ValueChanged. Each later size change redraws the rim and spokes and rescales the phasors.
 * Replacing Phasors or changing its contents removes the phasor children and adds them again. A
 * phasor value change or a MaximumMagnitude change reruns UpdatePhasors, which scales each Group
 * separately so its largest magnitude reaches the rim.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Osprey.Common.Controls.Silverlight
{
  public class PhasorDiagram : Control
  {
    public static readonly DependencyProperty PhasorsProperty = DependencyProperty.Register(nameof (Phasors), typeof (PhasorCollection), typeof (PhasorDiagram), new PropertyMetadata(PhasorDiagram_PhasorsChanged));
    /// <summary>
    /// The default of -1 means no fixed maximum, so each group is scaled by its own largest
    /// Magnitude.
    /// </summary>
    public static readonly DependencyProperty MaximumMagnitudeProperty = DependencyProperty.Register(nameof (MaximumMagnitude), typeof (double), typeof (PhasorDiagram), new PropertyMetadata(-1.0, PhasorDiagram_MaximumMagnitudeChanged));
    public static readonly DependencyProperty OutlineStrokeProperty = DependencyProperty.Register(nameof (OutlineStroke), typeof (Brush), typeof (PhasorDiagram), new PropertyMetadata(null));
    public static readonly DependencyProperty OutlineStrokeThicknessProperty = DependencyProperty.Register(nameof (OutlineStrokeThickness), typeof (double), typeof (PhasorDiagram), new PropertyMetadata(1.0));
    private bool _isTemplateApplied;
    /// <summary>
    /// Stays true until the first SizeChanged has added the phasors. Changes to Phasors before then
    /// only resubscribe and leave adding children for later.
    /// </summary>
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
      // SizeChanged is subscribed only once, so reapplying the template does not attach the
      // handler twice.
      if (_isTemplateApplied)
        return;
      _isTemplateApplied = true;
      SizeChanged += PhasorDiagram_SizeChanged;
    }

    private void PhasorDiagram_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      if (_isFirstTimeAdd)
      {
        _isFirstTimeAdd = false;
        AddPhasors();
      }
      UpdateOutline();
      // The flag is already cleared above, so UpdatePhasors runs on every size change.
      if (_isFirstTimeAdd)
        return;
      UpdatePhasors();
    }

    private void Phasors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // Every collection change rebuilds all phasor children instead of applying only the added or
      // removed items.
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
      if (!(GetTemplateChild("PART_Root") is Canvas root) || Phasors == null)
        return;
      foreach (Phasor phasor in Phasors)
      {
        phasor.ValueChanged += Phasor_ValueChanged;
        root.Children.Add(phasor);
      }
    }

    private void RemovePhasors()
    {
      if (!(GetTemplateChild("PART_Root") is Canvas root) || Phasors == null)
        return;
      // Only children of exactly type Phasor are taken, which leaves the rim and spokes in place.
      // They are copied into a list first so that removing from Children does not alter the
      // sequence being enumerated.
      foreach (Phasor phasor in (from item in root.Children
        where item.GetType() == typeof (Phasor)
        select item).Cast<Phasor>().ToList())
      {
        phasor.ValueChanged -= Phasor_ValueChanged;
        root.Children.Remove(phasor);
      }
    }

    private void UpdatePhasors()
    {
      if (!(GetTemplateChild("PART_Root") is Canvas) || Phasors == null)
        return;
      System.Collections.Generic.List<string> groups = Phasors.Select(p => p.Group).Distinct().ToList();
      Point centre = CalculateCentrePoint();
      double diameter = CalculateDiameter();
      foreach (string group in groups)
      {
        System.Collections.Generic.List<Phasor> groupPhasors = Phasors.Where(p => p.Group == group).ToList();
        // Groups are taken from Phasors itself, so each group has at least one member and Max
        // always has input.
        double maximum = MaximumMagnitude != -1.0 ? MaximumMagnitude : groupPhasors.Select(x => x.Magnitude).Max();
        // For example, a 200 by 100 control gives diameter 95, and a maximum of 10 gives factor
        // 4.75, so magnitude 10 spans radius 47.5 and reaches the rim. A zero or negative maximum
        // gives factor 0, which collapses the lines to the centre.
        double scalingFactor = maximum > 0.0 ? diameter / (2.0 * maximum) : 0.0;
        foreach (Phasor phasor in groupPhasors)
        {
          phasor.Centre = centre;
          phasor.ScalingFactor = scalingFactor;
          phasor.Refresh();
        }
      }
    }

    private void Phasor_ValueChanged(object sender, EventArgs e) => UpdatePhasors();

    private Point CalculateCentrePoint() => new Point(ActualWidth / 2.0, ActualHeight / 2.0);

    private double CalculateDiameter()
    {
      double width = 0.95 * ActualWidth;
      double height = 0.95 * ActualHeight;
      // Uses 95% of the smaller dimension, leaving a margin around the rim.
      return width >= height ? height : width;
    }

    private void UpdateOutline()
    {
      if (!(GetTemplateChild("PART_Rim") is Ellipse rim))
        return;
      Line[] spokes = new Line[6]
      {
        GetTemplateChild("PART_Spoke1") as Line,
        GetTemplateChild("PART_Spoke2") as Line,
        GetTemplateChild("PART_Spoke3") as Line,
        GetTemplateChild("PART_Spoke4") as Line,
        GetTemplateChild("PART_Spoke5") as Line,
        GetTemplateChild("PART_Spoke6") as Line
      };
      double diameter = CalculateDiameter();
      Point centre = CalculateCentrePoint();
      rim.Width = diameter;
      rim.Height = diameter;
      Canvas.SetLeft(rim, (ActualWidth - diameter) / 2.0);
      Canvas.SetTop(rim, (ActualHeight - diameter) / 2.0);
      // Each spoke is a full diameter through the centre. Six spokes 30 degrees apart, from 0 to
      // 150, mark every 30 degrees around the circle.
      double angle = 0.0;
      double radius = diameter / 2.0;
      foreach (Line line in spokes)
      {
        double dx = Math.Cos(angle) * radius;
        double dy = Math.Sin(angle) * radius;
        line.X1 = centre.X + dx;
        line.Y1 = centre.Y - dy;
        line.X2 = centre.X - dx;
        line.Y2 = centre.Y + dy;
        angle += Math.PI / 6.0;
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
      if (e.OldValue is PhasorCollection oldValue)
        oldValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(phasorDiagram.Phasors_CollectionChanged);
      if (e.NewValue is PhasorCollection newValue)
        newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(phasorDiagram.Phasors_CollectionChanged);
      // Before the first size change the children are added there, so here only the subscriptions
      // change.
      if (!phasorDiagram._isFirstTimeAdd)
      {
        phasorDiagram.RemovePhasors();
        phasorDiagram.AddPhasors();
      }
      phasorDiagram.UpdatePhasors();
    }
  }
}
