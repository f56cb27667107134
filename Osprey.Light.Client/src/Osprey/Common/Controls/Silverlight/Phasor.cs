/*
 * Draws a phasor as a template line starting at a centre point, with length Magnitude times a
 * scaling factor and direction Angle in degrees. An owning control supplies Centre and
 * ScalingFactor through the internal setters and then calls Refresh, which also runs when the
 * template is applied. Changing Angle or Magnitude only raises ValueChanged and does not redraw,
 * so whoever handles that event must call Refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Osprey.Common.Controls.Silverlight
{
    public class Phasor : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle", typeof(double), typeof(Phasor), new PropertyMetadata(PhasorDiagram_AngleChanged));

        public static readonly DependencyProperty MagnitudeProperty =
            DependencyProperty.Register("Magnitude", typeof(double), typeof(Phasor), new PropertyMetadata(PhasorDiagram_MagnitudeChanged));

        public static readonly DependencyProperty GroupProperty =
            DependencyProperty.Register("Group", typeof(string), typeof(Phasor), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ThicknessProperty =
            DependencyProperty.Register("Thickness", typeof(double), typeof(Phasor), null);

        private Point _centre;

        private double _scalingFactor;

        /// <summary>
        /// Starting with an empty handler lets the property callbacks raise the event without a
        /// null check.
        /// </summary>
        public event EventHandler ValueChanged = (a, b) => { };

        public Phasor()
        {
            DefaultStyleKey = typeof(Phasor);
        }

        #region Properties

        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public double Magnitude
        {
            get { return (double)GetValue(MagnitudeProperty); }
            set { SetValue(MagnitudeProperty, value); }
        }

        public string Group
        {
            get { return (string)GetValue(GroupProperty); }
            set { SetValue(GroupProperty, value); }
        }

        public double Thickness
        {
            get { return (double)GetValue(ThicknessProperty); }
            set { SetValue(ThicknessProperty, value); }
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Refresh();
        }

        static void PhasorDiagram_MagnitudeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Phasor).ValueChanged(d, EventArgs.Empty);
        }

        static void PhasorDiagram_AngleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Phasor).ValueChanged(d, EventArgs.Empty);
        }

        internal void Refresh()
        {
            var line = GetTemplateChild("PART_Line") as Line;
            // Before the template is applied there is no line part, so the call does nothing.
            if (line == null)
                return;

            // For example, Angle 90, Magnitude 2 and ScalingFactor 10 give x ≈ 0 and y = 20, so
            // the line runs 20 units straight up.
            var degree = (Angle * Math.PI) / 180.0;
            var number = Magnitude * _scalingFactor;
            var x = Math.Cos(degree) * number;
            var y = Math.Sin(degree) * number;

            line.X1 = _centre.X;
            line.Y1 = _centre.Y;
            line.X2 = line.X1 + x;
            // Y is subtracted because screen Y grows downward, so positive angles turn
            // counter-clockwise.
            line.Y2 = line.Y1 - y;
        }

        internal Point Centre
        {
            set
            {
                // Only stores the value; the line moves on the next Refresh.
                if (_centre != value)
                {
                    _centre = value;
                }
            }
        }

        internal double ScalingFactor
        {
            set
            {
                if (_scalingFactor != value)
                {
                    _scalingFactor = value;
                }
            }
        }
    }
}
