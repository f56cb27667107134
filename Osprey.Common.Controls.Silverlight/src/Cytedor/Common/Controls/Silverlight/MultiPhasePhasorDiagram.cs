namespace Osprey.Common.Controls.Silverlight
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// A phasor diagram displays the relationship between each phase.
    /// </summary>
    public class MultiPhasePhasorDiagram : ContentControl
    {
        #region Dependency Properties

        /// <summary>
        /// The outline stroke and its thickness have no change callback; they are presumably
        /// consumed by the template only.
        /// </summary>
        public static readonly DependencyProperty OutlineStrokeProperty = DependencyProperty.Register(
            "OutlineStroke",
            typeof(Brush),
            typeof(MultiPhasePhasorDiagram),
            new PropertyMetadata(null));

        public static readonly DependencyProperty OutlineStrokeThicknessProperty = DependencyProperty.Register(
            "OutlineStrokeThickness",
            typeof(double),
            typeof(MultiPhasePhasorDiagram),
            new PropertyMetadata(1d));

        public static readonly DependencyProperty IsDeltaTopologyProperty = DependencyProperty.Register(
            "IsDeltaTopology",
            typeof(bool),
            typeof(MultiPhasePhasorDiagram),
            new PropertyMetadata(default(bool), MultiPhasePhasorDiagram_IsDeltaTopologyChanged));

        /// <summary>
        /// Zero or negative means auto-scale to the largest main-group magnitude. Changing it
        /// redraws immediately once phasors are added.
        /// </summary>
        public static readonly DependencyProperty MaximumMagnitudeProperty = DependencyProperty.Register(
            "MaximumMagnitude",
            typeof(double),
            typeof(MultiPhasePhasorDiagram),
            new PropertyMetadata(default(double), MultiPhasePhasorDiagram_MaximumMagnitudeChanged));
        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="MultiPhasePhasorDiagram"/> class.
        /// </summary>
        public MultiPhasePhasorDiagram()
        {
            this.DefaultStyleKey = typeof(MultiPhasePhasorDiagram);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of the stroke for the outline of the phasor diagram.
        /// </summary>
        public Brush OutlineStroke
        {
            get { return this.GetValue(OutlineStrokeProperty) as Brush; }
            set { this.SetValue(OutlineStrokeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the thickness of the stroke for the outline of the phasor diagram.
        /// </summary>
        public double OutlineStrokeThickness
        {
            get { return (double)base.GetValue(OutlineStrokeThicknessProperty); }
            set { base.SetValue(OutlineStrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the transformer is Delta topology.
        /// </summary>
        public bool IsDeltaTopology
        {
            get { return (bool)base.GetValue(IsDeltaTopologyProperty); }
            set { base.SetValue(IsDeltaTopologyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum value for phasors.
        /// </summary>
        /// <remarks>Setting this value to zero or negative will result an automatic maximum calculate in the main group. The behavior is to find out the max magnitude of all phasors in main group.</remarks>
        public double MaximumMagnitude
        {
            get { return (double)base.GetValue(MaximumMagnitudeProperty); }
            set { base.SetValue(MaximumMagnitudeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the rendered UI element that represent the point of intersection of the X and Y axes.
        /// </summary>
        private Point CentrePoint { get; set; }

        /// <summary>
        /// Gets or sets the radius of the circle in the diagram.
        /// </summary>
        private double Radius { get; set; }

        /// <summary>
        /// Gets or sets the radius of the main unit circle.
        /// </summary>
        private double MainGroupUnitCircleRadius { get; set; }

        /// <summary>
        /// Gets or sets the radius of the secondary unit circle.
        /// </summary>
        private double SecondaryGroupUnitCircleRadius { get; set; }

        private MultiPhasePhasorGroup mainGroup;

        private MultiPhasePhasorGroup secondaryGroup;

        /// <summary>
        /// Gets or sets the main group phasors to be rendered in this instance of a phasor diagram.
        /// </summary>
        /// <remarks>A group set after the first sizing is added and drawn here; before it, the sizing adds it.</remarks>
        public MultiPhasePhasorGroup MainGroup
        {
            get { return this.mainGroup; }
            set
            {
                var isAddedLate = this.IsPhasorAdded && value != this.mainGroup;
                this.mainGroup = value;
                if (isAddedLate)
                {
                    this.AddGroup(value);
                    this.UpdatePhasors();
                }
            }
        }

        /// <summary>
        /// Gets or sets the secondary group phasors to be rendered in this instance of a phasor diagram.
        /// </summary>
        /// <remarks>A group set after the first sizing is added and drawn here; before it, the sizing adds it.</remarks>
        public MultiPhasePhasorGroup SecondaryGroup
        {
            get { return this.secondaryGroup; }
            set
            {
                var isAddedLate = this.IsPhasorAdded && value != this.secondaryGroup;
                this.secondaryGroup = value;
                if (isAddedLate)
                {
                    this.AddGroup(value);
                    this.UpdateAxis();
                    this.UpdatePhasors();
                }
            }
        }

        /// <summary>
        /// Gets a value that determines whether the template has been applied.
        /// </summary>
        private bool IsTemplateApplied { get; set; }

        /// <summary>
        /// Gets a value that determines whether the main group is applicable.
        /// </summary>
        private bool IsMainGroupApplicable { get { return this.MainGroup != null && this.MainGroup.Count > 0; } }

        /// <summary>
        /// Gets a value that determines whether the secondary group is applicable.
        /// </summary>
        private bool IsSecondaryGroupApplicable { get { return this.SecondaryGroup != null && this.SecondaryGroup.Count > 0; } }

        /// <summary>
        /// Gets a value that determines whether the phasors are added to rendering tree.
        /// </summary>
        private bool IsPhasorAdded { get; set; }

        #endregion

        #region Plugin Methods

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (!this.IsTemplateApplied)
            {
                this.IsTemplateApplied = true;
                // Layout is driven entirely by size changes; nothing is positioned until the first
                // non-zero size arrives.
                this.SizeChanged += this.MultiPhasePhasorDiagram_SizeChanged;
            }
        }

        /// <summary>
        /// Adds a group.
        /// </summary>
        /// <param name="group">The group to be added.</param>
        private void AddGroup(MultiPhasePhasorGroup group)
        {
            // Phasors are added as children of the template's PART_Root canvas, which must exist
            // when a non-empty group is added.
            var canvas = base.GetTemplateChild("PART_Root") as Canvas;

            if (group != null)
            {
                foreach (MultiPhasePhasor phasor in group)
                {
                    // Subscribing here means any angle or magnitude change redraws both groups.
                    phasor.ValueChanged += this.Phasors_ValueChanged;
                    canvas.Children.Add(phasor);
                    // The template is applied straight away so that the phasor's line parts exist
                    // before the first Update.
                    phasor.ApplyTemplate();
                }
            }
        }

        /// <summary>
        /// Updates the phasors in the diagram.
        /// </summary>
        private void UpdatePhasors()
        {
            // Before the first sizing, CentrePoint and the radii are unset, so changes are ignored
            // until then.
            if (this.IsPhasorAdded)
            {
                if (this.IsMainGroupApplicable)
                {
                    // Only the main group honours MaximumMagnitude and delta drawing; the
                    // secondary group always auto-scales in star form.
                    this.MainGroup.Update(this.CentrePoint, this.MainGroupUnitCircleRadius, this.MaximumMagnitude, this.IsDeltaTopology);
                }

                if (this.IsSecondaryGroupApplicable)
                {
                    this.SecondaryGroup.Update(this.CentrePoint, this.SecondaryGroupUnitCircleRadius);
                }
            }
        }
        #endregion

        #region Event Methods

        /// <summary>
        /// This event is raised whenever the value for the <see cref="MultiPhasePhasorDiagram"/>.<see cref="IsDeltaTopologyProperty"/> is changed.
        /// </summary>
        /// <param name="obj">The dependency object that raise the event where <see cref="IsDeltaTopologyProperty"/> is changed.</param>
        /// <param name="e">An object that contains the state information and event data associated with the changed <see cref="IsDeltaTopologyProperty"/> value.</param>
        private static void MultiPhasePhasorDiagram_IsDeltaTopologyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as MultiPhasePhasorDiagram).UpdatePhasors();
        }

        /// <summary>
        /// This event is raised whenever the value for the <see cref="MultiPhasePhasorDiagram"/>.<see cref="MaximumMagnitudeProperty"/> is changed.
        /// </summary>
        /// <param name="obj">The dependency object that raise the event where <see cref="MaximumMagnitudeProperty"/> is changed.</param>
        /// <param name="e">An object that contains the state information and event data associated with the changed <see cref="MaximumMagnitudeProperty"/> value.</param>
        private static void MultiPhasePhasorDiagram_MaximumMagnitudeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (obj as MultiPhasePhasorDiagram).UpdatePhasors();
        }

        /// <summary>
        /// An event that will be raised when the <see cref="MultiPhasePhasorDiagram"/> is resized.
        /// </summary>
        /// <param name="sender">The object that raise the event.</param>
        /// <param name="e">An object that contains the state information and event data associated with a size changed event.</param>
        private void MultiPhasePhasorDiagram_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Zero size occurs while collapsed or before layout; computing then would give a zero
            // radius.
            if (this.ActualWidth == 0 || this.ActualHeight == 0)
            {
                return;
            }

            var zeroLabel = base.GetTemplateChild("PART_Zero") as Label;
            var ninetyLabel = base.GetTemplateChild("PART_Ninety") as Label;
            var oneEightyLabel = base.GetTemplateChild("PART_OneEighty") as Label;
            var twoSeventyLabel = base.GetTemplateChild("PART_TwoSeventy") as Label;

            var width = this.ActualWidth;
            var height = this.ActualHeight;

            var padding = new Thickness();

            // The circle fits in what remains after the 0 and 180 labels on the sides and the 90
            // and 270 labels above and below. For example, a width of 300 with two 30-pixel labels
            // leaves 240.
            var availableWidth = width - zeroLabel.ActualWidth - oneEightyLabel.ActualWidth;
            var availableHeight = height - ninetyLabel.ActualHeight - twoSeventyLabel.ActualHeight;

            // The centre is offset by the left and top labels so the circle sits in the middle of
            // the remaining area. Padding is an all-zero Thickness here.
            this.CentrePoint = new Point(padding.Left + oneEightyLabel.ActualWidth + (availableWidth / 2), padding.Top + ninetyLabel.ActualHeight + (availableHeight / 2));

            if (width <= 0 || height <= 0)
            {
                throw new ArgumentOutOfRangeException("Padding");
            }

            var minimum = Math.Max(0, Math.Min(availableWidth, availableHeight));

            // The main unit circle uses 90% of the radius and the secondary uses 60%. For example,
            // radius 100 gives 90 and 60, so secondary phasors sit inside the main ones.
            this.Radius = minimum / 2;
            this.MainGroupUnitCircleRadius = this.Radius * 0.9;
            this.SecondaryGroupUnitCircleRadius = this.Radius * 0.6;

            // The labels sit just outside the circle at their compass points, centred on the axis
            // they mark.
            Canvas.SetLeft(zeroLabel, this.CentrePoint.X + this.Radius);
            Canvas.SetTop(zeroLabel, this.CentrePoint.Y - (zeroLabel.ActualHeight / 2));

            Canvas.SetLeft(oneEightyLabel, this.CentrePoint.X - this.Radius - oneEightyLabel.ActualWidth);
            Canvas.SetTop(oneEightyLabel, this.CentrePoint.Y - (oneEightyLabel.ActualHeight / 2));

            Canvas.SetLeft(ninetyLabel, this.CentrePoint.X - (ninetyLabel.ActualWidth / 2));
            Canvas.SetTop(ninetyLabel, this.CentrePoint.Y - this.Radius - ninetyLabel.ActualHeight);

            Canvas.SetLeft(twoSeventyLabel, this.CentrePoint.X - (twoSeventyLabel.ActualWidth / 2));
            Canvas.SetTop(twoSeventyLabel, this.CentrePoint.Y + this.Radius);

            // Groups are attached here only once. Groups assigned after the first sizing are
            // added to the canvas and subscribed by their setters.
            if (!this.IsPhasorAdded)
            {
                this.AddGroup(this.MainGroup);
                this.AddGroup(this.SecondaryGroup);

                this.IsPhasorAdded = true;
            }

            // The axes must be laid out before the phasors so both use the same CentrePoint and
            // radii.
            this.UpdateAxis();
            this.UpdatePhasors();
        }

        /// <summary>
        /// Updates the primary and secondary axis.
        /// </summary>
        private void UpdateAxis()
        {
            var xAxis = base.GetTemplateChild("PART_XAxis") as Line;
            var yAxis = base.GetTemplateChild("PART_YAxis") as Line;

            xAxis.X1 = this.CentrePoint.X - this.Radius;
            xAxis.Y1 = this.CentrePoint.Y;
            xAxis.X2 = this.CentrePoint.X + this.Radius;
            xAxis.Y2 = this.CentrePoint.Y;

            yAxis.X1 = this.CentrePoint.X;
            yAxis.Y1 = this.CentrePoint.Y - this.Radius;
            yAxis.X2 = this.CentrePoint.X;
            yAxis.Y2 = this.CentrePoint.Y + this.Radius;

            var voltageUnitCircle = base.GetTemplateChild("PART_VoltageUnitCircle") as Ellipse;
            voltageUnitCircle.Width = this.MainGroupUnitCircleRadius * 2;
            voltageUnitCircle.Height = voltageUnitCircle.Width;

            Canvas.SetLeft(voltageUnitCircle, this.CentrePoint.X - this.MainGroupUnitCircleRadius);
            Canvas.SetTop(voltageUnitCircle, this.CentrePoint.Y - this.MainGroupUnitCircleRadius);

            var currentUnitCircle = base.GetTemplateChild("PART_CurrentUnitCircle") as Ellipse;
            // The current unit circle is shown only when there is a non-empty secondary group.
            currentUnitCircle.Visibility = this.IsSecondaryGroupApplicable ? Visibility.Visible : Visibility.Collapsed;

            if (this.IsSecondaryGroupApplicable)
            {
                currentUnitCircle.Width = this.SecondaryGroupUnitCircleRadius * 2;
                currentUnitCircle.Height = currentUnitCircle.Width;

                Canvas.SetLeft(currentUnitCircle, this.CentrePoint.X - this.SecondaryGroupUnitCircleRadius);
                Canvas.SetTop(currentUnitCircle, this.CentrePoint.Y - this.SecondaryGroupUnitCircleRadius);
            }
        }

        /// <summary>
        /// Raised whenever a <see cref="MultiPhasePhasor"/> has been changed.
        /// </summary>
        /// <param name="sender">The object that raise the event.</param>
        /// <param name="e">An object that contains the state information and event data associated with the <see cref="MultiPhasePhasor"/> changed event.</param>
        private void Phasors_ValueChanged(object sender, EventArgs e)
        {
            this.UpdatePhasors();
        }
        #endregion
    }
}
