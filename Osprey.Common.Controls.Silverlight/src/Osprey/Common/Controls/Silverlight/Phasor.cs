/*
 * Draws one phasor as a line from a centre point, its direction from Angle in degrees and its
 * length from Magnitude times a scaling factor. PhasorDiagram sets Centre and ScalingFactor and
 * then calls Refresh. Changing Angle or Magnitude only raises ValueChanged, and the diagram
 * handles that by recomputing and redrawing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Osprey.Common.Controls.Silverlight
{
  public class Phasor : Control
  {
    /// <summary>
    /// Only Angle and Magnitude have change callbacks, and both raise ValueChanged. Changing Group
    /// or Thickness does not trigger a redraw.
    /// </summary>
    public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(nameof (Angle), typeof (double), typeof (Phasor), new PropertyMetadata(Phasor_AngleChanged));
    public static readonly DependencyProperty MagnitudeProperty = DependencyProperty.Register(nameof (Magnitude), typeof (double), typeof (Phasor), new PropertyMetadata(Phasor_MagnitudeChanged));
    public static readonly DependencyProperty GroupProperty = DependencyProperty.Register(nameof (Group), typeof (string), typeof (Phasor), new PropertyMetadata(string.Empty));
    public static readonly DependencyProperty ThicknessProperty = DependencyProperty.Register(nameof (Thickness), typeof (double), typeof (Phasor), null);
    private Point _centre = new Point();
    private double _scalingFactor;

    public event EventHandler ValueChanged;

    public Phasor() => DefaultStyleKey = typeof (Phasor);

    public double Angle
    {
      get => (double) GetValue(Phasor.AngleProperty);
      set => SetValue(Phasor.AngleProperty, value);
    }

    public double Magnitude
    {
      get => (double) GetValue(Phasor.MagnitudeProperty);
      set => SetValue(Phasor.MagnitudeProperty, value);
    }

    public string Group
    {
      get => (string) GetValue(Phasor.GroupProperty);
      set => SetValue(Phasor.GroupProperty, value);
    }

    public double Thickness
    {
      get => (double) GetValue(Phasor.ThicknessProperty);
      set => SetValue(Phasor.ThicknessProperty, value);
    }

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      Refresh();
    }

    private static void Phasor_MagnitudeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // The handler is copied to a local before the null check, so with no subscriber nothing is
      // raised.
      EventHandler valueChanged = (d as Phasor).ValueChanged;
      if (valueChanged == null)
        return;
      valueChanged(d, EventArgs.Empty);
    }

    private static void Phasor_AngleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      EventHandler valueChanged = (d as Phasor).ValueChanged;
      if (valueChanged == null)
        return;
      valueChanged(d, EventArgs.Empty);
    }

    internal void Refresh()
    {
      // Without the templated PART_Line this returns without drawing, so calls made before the
      // template exists are dropped. OnApplyTemplate calls it again.
      if (!(GetTemplateChild("PART_Line") is Line line))
        return;
      double radians = Angle * Math.PI / 180.0;
      double length = Magnitude * _scalingFactor;
      double dx = Math.Cos(radians) * length;
      double dy = Math.Sin(radians) * length;
      line.X1 = _centre.X;
      line.Y1 = _centre.Y;
      line.X2 = line.X1 + dx;
      line.Y2 = line.Y1 - dy;
    }

    /// <summary>
    /// Centre and ScalingFactor are write-only and do not redraw by themselves, so Refresh must
    /// follow.
    /// </summary>
    internal Point Centre
    {
      set
      {
        if (!(_centre != value))
          return;
        _centre = value;
      }
    }

    internal double ScalingFactor
    {
      set
      {
        if (_scalingFactor == value)
          return;
        _scalingFactor = value;
      }
    }
  }
}
