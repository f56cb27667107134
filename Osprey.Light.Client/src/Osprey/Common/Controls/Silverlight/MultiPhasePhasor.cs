/*
 * Draws a phasor as an arrow made of three template lines: a shaft from a given origin, plus two
 * short head legs that meet at the tip. Angle (in degrees) and Magnitude are dependency
 * properties, and changing either raises ValueChanged. Update takes an origin and a scale,
 * computes the geometry and writes it straight into the lines. OnApplyTemplate must therefore have
 * found the lines before Update runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Osprey.Common.Controls.Silverlight
{
    public class MultiPhasePhasor : ContentControl
    {
        /// <summary>
        /// Angle and Magnitude changes go through static callbacks that raise ValueChanged;
        /// Thickness is registered without metadata, so setting it raises nothing.
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
                                          DependencyProperty.Register("Angle", typeof(double), typeof(MultiPhasePhasor), new PropertyMetadata(0.0, MultiPhasePhasor_AngleChanged));
        public static readonly DependencyProperty MagnitudeProperty =
                                            DependencyProperty.Register("Magnitude", typeof(double), typeof(MultiPhasePhasor), new PropertyMetadata(0.0, MultiPhasePhasor_MagnitudeChanged));
        public static readonly DependencyProperty ThicknessProperty =
                                            DependencyProperty.Register("Thickness", typeof(double), typeof(MultiPhasePhasor), null);


        /// <summary>
        /// Starts with an empty handler, so the change callbacks can invoke it even when nobody has
        /// subscribed.
        /// </summary>
        public event EventHandler ValueChanged = (a, b) => { };


        public MultiPhasePhasor()
        {
            DefaultStyleKey = typeof (MultiPhasePhasor);
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Parts are looked up only on the first template application; a later reapplication
            // keeps the lines found the first time.
            if (!IsTemplateApplied)
            {
                IsTemplateApplied = true;
                VectorLine = GetTemplateChild("PART_VectorLine") as Line;
                ArrowLeg1 = GetTemplateChild("PART_ArrowLeg1") as Line;
                ArrowLeg2 = GetTemplateChild("PART_ArrowLeg2") as Line;
            }
        }


        /// <summary>
        /// Scales Magnitude by scaler into a length, turns Angle into radians and returns the tip
        /// point. For origin (100,100), Angle 90, Magnitude 10 and scaler 2, the length is 20,
        /// deltaX is 0 and deltaY is 20, so the tip is (100,80).
        /// </summary>
        internal Point Update(Point origin, double scaler)
        {
            var length = Magnitude*scaler;
            var radAngle = Angle * Math.PI / 180;
            var deltaX = Math.Cos(radAngle) * length;
            var deltaY = Math.Sin(radAngle) * length;

            var originX = origin.X;
            var originY = origin.Y;
            var pointX = originX + deltaX;
            // Y is subtracted because screen Y grows downward, so 0 degrees points right and 90
            // points up.
            var pointY = originY - deltaY;

            var leg1X = pointX;
            var leg1Y = pointY;
            var leg2X = pointX;
            var leg2Y = pointY;

            const double Opposite = 2.5;
            const double ArrowSize = 7.5;

            // At or below ArrowSize no head fits behind the tip, so both legs stay collapsed onto
            // the tip point.
            if (length > ArrowSize)
            {
                // Each leg starts ArrowSize back from the tip along the shaft and Opposite off to
                // one side; alpha is that start point's angle off the shaft as seen from the
                // origin, and hypotenuse is its distance. For length 20, atan(2.5/12.5) gives
                // alpha of about 0.197 rad and a hypotenuse of about 12.75.
                var alpha = Math.Atan(Opposite / (length - ArrowSize));
                var hypotenuse = Opposite / Math.Sin(alpha);
                leg1X = originX + Math.Cos(radAngle - alpha) * hypotenuse;
                leg1Y = originY - Math.Sin(radAngle - alpha) * hypotenuse;

                leg2X = originX + Math.Cos(radAngle + alpha) * hypotenuse;
                leg2Y = originY - Math.Sin(radAngle + alpha) * hypotenuse;    
            }
            
            Update(originX, originY, pointX, pointY, leg1X, leg1Y, leg2X, leg2Y);
            return new Point(pointX, pointY);
        }


        /// <summary>
        /// The shaft runs from the first point to the second, and each leg runs from its own start
        /// point to that same tip.
        /// </summary>
        private void Update(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            VectorLine.X1 = x1;
            VectorLine.Y1 = y1;
            VectorLine.X2 = x2;
            VectorLine.Y2 = y2;


            ArrowLeg1.X1 = x3;
            ArrowLeg1.Y1 = y3;
            ArrowLeg1.X2 = x2;
            ArrowLeg1.Y2 = y2;
            
            ArrowLeg2.X1 = x4;
            ArrowLeg2.Y1 = y4;
            ArrowLeg2.X2 = x2;
            ArrowLeg2.Y2 = y2;
        }


        /// <summary>
        /// Both callbacks ignore the old and new values and pass the changed phasor as the sender.
        /// </summary>
        private static void MultiPhasePhasor_MagnitudeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as MultiPhasePhasor).ValueChanged(obj, EventArgs.Empty);
        }


        private static void MultiPhasePhasor_AngleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as MultiPhasePhasor).ValueChanged(obj, EventArgs.Empty);
        }


        public double Angle
        {
            get { return (double) GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }


        public double Magnitude
        {
            get { return (double)GetValue(MagnitudeProperty); }
            set { SetValue(MagnitudeProperty, value); }
        }


        public double Thickness
        {
            get { return (double) GetValue(ThicknessProperty); }
            set { SetValue(ThicknessProperty, value); }
        }


        private Line VectorLine
        {
            get;
            set;
        }


        private Line ArrowLeg1
        {
            get;
            set;
        }


        private Line ArrowLeg2
        {
            get;
            set;
        }


        private bool IsTemplateApplied
        {
            get;
            set;
        }
    }
}
