namespace Osprey.Common.Controls.Silverlight
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;

    /// <summary>
    /// Represents a phasor of a multi-phase system.
    /// </summary>
    public class MultiPhasePhasor : ContentControl
    {
        #region Events

        /// <summary>
        /// The event that will be raised when a value has been changed for a <see cref="MultiPhasePhasor"/>.
        /// </summary>
        public event EventHandler ValueChanged = delegate { };

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Changing the angle raises ValueChanged, so a hosting diagram redraws every phasor.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
            "Angle",
            typeof(double),
            typeof(MultiPhasePhasor),
            new PropertyMetadata(default(double), MultiPhasePhasor_AngleChanged));

        /// <summary>
        /// Changing the magnitude raises ValueChanged as well; a diagram in auto-scale mode
        /// rescales the whole group from it.
        /// </summary>
        public static readonly DependencyProperty MagnitudeProperty = DependencyProperty.Register(
            "Magnitude",
            typeof(double),
            typeof(MultiPhasePhasor),
            new PropertyMetadata(default(double), MultiPhasePhasor_MagnitudeChanged));

        /// <summary>
        /// Registered without metadata or a change callback, so a new thickness alone never
        /// triggers a redraw.
        /// </summary>
        public static readonly DependencyProperty ThicknessProperty = DependencyProperty.Register(
            "Thickness",
            typeof(double),
            typeof(MultiPhasePhasor),
            null);

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="MultiPhasePhasor"/> class.
        /// </summary>
        public MultiPhasePhasor()
        {
            // The default style must supply lines named PART_VectorLine, PART_ArrowLeg1 and
            // PART_ArrowLeg2, or Update dereferences null.
            this.DefaultStyleKey = typeof(MultiPhasePhasor);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the angle of the phasor.
        /// </summary>
        public double Angle
        {
            get { return (double)base.GetValue(AngleProperty); }
            set { base.SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the magnitude of the phasor.
        /// </summary>
        public double Magnitude
        {
            get { return (double)base.GetValue(MagnitudeProperty); }
            set { base.SetValue(MagnitudeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the thickness of the phasor.
        /// </summary>
        public double Thickness
        {
            get { return (double)base.GetValue(ThicknessProperty); }
            set { base.SetValue(ThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets the rendered UI element that represent the vector line.
        /// </summary>
        private Line VectorLine { get; set; }

        /// <summary>
        /// Gets or sets the rendered UI element that represent the arrow first leg.
        /// </summary>
        private Line ArrowLeg1 { get; set; }

        /// <summary>
        /// Gets or sets the rendered UI element that represent the arrow second leg.
        /// </summary>
        private Line ArrowLeg2 { get; set; }

        /// <summary>
        /// Gets a value that determines whether the template has been applied.
        /// </summary>
        private bool IsTemplateApplied { get; set; }

        #endregion

        #region Plugin Methods

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Template parts are looked up only once; a later template change keeps the first
            // lines found.
            if (!this.IsTemplateApplied)
            {
                this.IsTemplateApplied = true;

                this.VectorLine = base.GetTemplateChild("PART_VectorLine") as Line;
                this.ArrowLeg1 = base.GetTemplateChild("PART_ArrowLeg1") as Line;
                this.ArrowLeg2 = base.GetTemplateChild("PART_ArrowLeg2") as Line;
            }
        }

        /// <summary>
        /// Updates the phasor with respect to the origin and unit step.
        /// </summary>
        /// <param name="origin">A <see cref="Point"/> representing the origin.</param>
        /// <param name="scaler">The multiplier.</param>
        /// <returns>A <see cref="Point"/> that represents the end of the vector.</returns>
        internal Point Update(Point origin, double scaler)
        {
            // Angle is in degrees, measured anticlockwise from the positive X axis. Example:
            // magnitude 230 with scaler 0.5 gives 115 pixels.
            var transformedMagnitude = this.Magnitude * scaler;
            var rotationInRadian = this.Angle * Math.PI / 180;

            var deltaX = (Math.Cos(rotationInRadian) * transformedMagnitude);
            var deltaY = (Math.Sin(rotationInRadian) * transformedMagnitude);

            var startPointX = origin.X;
            var startPointY = origin.Y;

            var endPointX = startPointX + deltaX;
            // Screen Y grows downward, so the vertical component is subtracted to draw positive
            // angles upward. For example, 90 degrees points straight up.
            var endPointY = startPointY - deltaY;

            var arrowLeg1X = endPointX;
            var arrowLeg1Y = endPointY;

            var arrowLeg2X = endPointX;
            var arrowLeg2Y = endPointY;

            var arrowSegment = 2.5;
            var arrowLength = 7.5;

            // The arrow head is 7.5 pixels long and 2.5 pixels wide each side. For shorter
            // vectors, both legs collapse onto the tip and no head is drawn.
            if (transformedMagnitude > arrowLength)
            {
                // Omega is the angle at the origin between the vector and a leg's base point,
                // which sits 2.5 pixels off the shaft and 7.5 pixels back from the tip. Example:
                // length 100 gives atan(2.5/92.5), about 1.55 degrees.
                var omega = Math.Atan(arrowSegment / (transformedMagnitude - arrowLength));
                // This is the distance from the origin to each leg's base point. With length 100
                // it is sqrt(92.5² + 2.5²), about 92.53.
                var hypotenuse = arrowSegment / Math.Sin(omega);

                arrowLeg1X = startPointX + (Math.Cos(rotationInRadian - omega) * hypotenuse);
                arrowLeg1Y = startPointY - (Math.Sin(rotationInRadian - omega) * hypotenuse);

                arrowLeg2X = startPointX + (Math.Cos(rotationInRadian + omega) * hypotenuse);
                arrowLeg2Y = startPointY - (Math.Sin(rotationInRadian + omega) * hypotenuse);
            }

            this.Update(startPointX, startPointY, endPointX, endPointY, arrowLeg1X, arrowLeg1Y, arrowLeg2X, arrowLeg2Y);

            // The tip is returned so that a caller can chain the next phasor from it, as the delta
            // layout does.
            return new Point(endPointX, endPointY);
        }

        /// <summary>
        /// Updates the phasor with respect to the origin and unit step.
        /// </summary>
        /// <param name="x1">A double value representing the startpoint X-axis.</param>
        /// <param name="y1">A double value representing the startpoint Y-axis.</param>
        /// <param name="x2">A double value representing the endpoint X-axis.</param>
        /// <param name="y2">A double value representing the endpoint Y-axis.</param>
        /// <param name="x3">A double value representing the arrow leg1 X-axis.</param>
        /// <param name="y3">A double value representing the arrow leg1 Y-axis.</param>
        /// <param name="x4">A double value representing the arrow leg2 X-axis.</param>
        /// <param name="y4">A double value representing the arrow leg2 Y-axis.</param>
        private void Update(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            // Each leg runs from its base point to the tip, so both legs share X2/Y2 with the
            // vector line.
            this.VectorLine.X1 = x1;
            this.VectorLine.Y1 = y1;
            this.VectorLine.X2 = x2;
            this.VectorLine.Y2 = y2;

            this.ArrowLeg1.X1 = x3;
            this.ArrowLeg1.Y1 = y3;
            this.ArrowLeg1.X2 = x2;
            this.ArrowLeg1.Y2 = y2;

            this.ArrowLeg2.X1 = x4;
            this.ArrowLeg2.Y1 = y4;
            this.ArrowLeg2.X2 = x2;
            this.ArrowLeg2.Y2 = y2;
        }

        #endregion
        
        #region Event Methods

        /// <summary>
        /// This event is raised whenever the value for the <see cref="MultiPhasePhasor"/>.<see cref="MagnitudeProperty"/> is changed.
        /// </summary>
        /// <param name="obj">The dependency object that raise the event where <see cref="MagnitudeProperty"/> is changed.</param>
        /// <param name="e">An object that contains the state information and event data associated with the changed <see cref="MagnitudeProperty"/> value.</param>
        private static void MultiPhasePhasor_MagnitudeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as MultiPhasePhasor).ValueChanged(obj, EventArgs.Empty);
        }

        /// <summary>
        /// This event is raised whenever the value for the <see cref="MultiPhasePhasor"/>.<see cref="AngleProperty"/> is changed.
        /// </summary>
        /// <param name="obj">The dependency object that raise the event where <see cref="AngleProperty"/> is changed.</param>
        /// <param name="e">An object that contains the state information and event data associated with the changed <see cref="AngleProperty"/> value.</param>
        private static void MultiPhasePhasor_AngleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as MultiPhasePhasor).ValueChanged(obj, EventArgs.Empty);
        }

        #endregion
    }
}
