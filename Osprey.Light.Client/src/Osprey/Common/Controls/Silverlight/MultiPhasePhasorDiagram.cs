/*
 * Lays out a polar phasor diagram on the template canvas: a circle with X and Y axes, four angle
 * labels around it, and up to two phasor groups drawn on two circles of different radius. Nothing
 * is placed until the template is applied and the control first gets a non-zero size. That resize
 * computes the centre and radius from the space left after the labels, places the labels, adds the
 * groups once, and then draws the axes and the phasors. After that, a phasor value change or a
 * change to IsDeltaTopology or MaximumMagnitude only redraws the phasors, reusing the stored
 * centre and radii.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using Telerik.Windows.Data;
using Osprey.Common.Controls;

namespace Osprey.Common.Controls.Silverlight
{
   public class MultiPhasePhasorDiagram : ContentControl
   {
      public static readonly DependencyProperty OutlineStrokeProperty = DependencyProperty.Register("OutlineStroke", typeof(Brush), typeof(MultiPhasePhasorDiagram), new PropertyMetadata((PropertyChangedCallback)null));
      public static readonly DependencyProperty OutlineStrokeThicknessProperty = DependencyProperty.Register("OutlineStrokeThickness", typeof(double), typeof(MultiPhasePhasorDiagram), new PropertyMetadata(1.0));
      /// <summary>
      /// A change redraws the phasors, but it has no effect until the groups have been added by the
      /// first non-zero resize.
      /// </summary>
      public static readonly DependencyProperty IsDeltaTopologyProperty = DependencyProperty.Register("IsDeltaTopology", typeof(bool), typeof(MultiPhasePhasorDiagram), new PropertyMetadata(false, MultiPhasePhasorDiagram_IsDeltaTopologyChanged));
      /// <summary>
      /// The default of 0 reaches the main group's non-delta path, which treats any value of 0 or
      /// less as "scale to the group's largest magnitude".
      /// </summary>
      public static readonly DependencyProperty MaximumMagnitudeProperty = DependencyProperty.Register("MaximumMagnitude", typeof(double), typeof(MultiPhasePhasorDiagram), new PropertyMetadata(0.0, MultiPhasePhasorDiagram_MaximumMagnitudeChanged));

      public MultiPhasePhasorDiagram()
      {
         // The methods below look up named template parts (PART_Root, the four labels, the axes
         // and the two circles) from the default template that this key selects.
         this.DefaultStyleKey = typeof(MultiPhasePhasorDiagram);
      }

      public override void OnApplyTemplate()
      {
         base.OnApplyTemplate();

         // The flag keeps SizeChanged subscribed only once, even if the template is applied again.
         if (!IsTemplateApplied)
         {
            IsTemplateApplied = true;
            this.SizeChanged += new SizeChangedEventHandler(ThreePhasePhasorDiagram_SizeChanged);
         }
      }

      /// <summary>
      /// The centre and radii stay at their defaults until the first non-zero resize sets them, and
      /// every later drawing step reads them.
      /// </summary>
      private Point CentrePoint { get; set; }
      private double Radius { get; set; }

      private double MainGroupUnitCircleRadius { get; set; }
      private double SecondaryGroupUnitCircleRadius { get; set; }

      /// <summary>
      /// Subscribes to each phasor's value changes and puts the phasor on the root canvas. It
      /// applies the phasor's template so that the phasor's own parts exist before the group's
      /// Update positions it. A null group adds nothing.
      /// </summary>
      private void AddGroup(MultiPhasePhasorGroup group)
      {
         var root = this.GetTemplateChild("PART_Root") as Canvas;

         if (group != null)
         {
            // Attach the phasors which are in the Phasors collection
            foreach (var phasor in group)
            {
               // Any value change of a single phasor redraws both groups.
               phasor.ValueChanged += Phasors_ValueChanged;

               root.Children.Add(phasor);
               phasor.ApplyTemplate();
            }
         }
      }

      private void Phasors_ValueChanged(object sender, EventArgs e)
      {
         UpdatePhasors();
      }

      private void ThreePhasePhasorDiagram_SizeChanged(object sender, SizeChangedEventArgs e)
      {
         // A zero width or height skips the whole layout, including adding the groups, so the
         // groups wait for the next non-zero resize.
         if (this.ActualWidth == 0 || this.ActualHeight == 0)
            return;

         var zeroLabel = this.GetTemplateChild("PART_Zero") as Label;
         var ninetyLabel = this.GetTemplateChild("PART_Ninety") as Label;
         var oneEightyLabel = this.GetTemplateChild("PART_OneEighty") as Label;
         var twoSeventyLabel = this.GetTemplateChild("PART_TwoSeventy") as Label;

         var width = this.ActualWidth;
         var height = this.ActualHeight;

         var x = 0;
         var y = 0;

         // Example: a width of 300 with label widths of 30 and 40 gives deltaX 230, and a height
         // of 200 with label heights of 20 and 20 gives deltaY 160. The centre is then (40 + 115,
         // 20 + 80) = (155, 100).
         var deltaX = width - zeroLabel.ActualWidth - oneEightyLabel.ActualWidth;
         var deltaY = height - ninetyLabel.ActualHeight - twoSeventyLabel.ActualHeight;

         this.CentrePoint = new Point(x + oneEightyLabel.ActualWidth + deltaX / 2, y + ninetyLabel.ActualHeight + deltaY / 2);

         if (width <= 0 || height <= 0)
         {
            throw new ArgumentOutOfRangeException("Padding");
         }

         // The circle fits the smaller free side. A negative delta, when the labels are larger
         // than the control, gives a zero radius.
         var diameter = Math.Max(0, Math.Min(deltaX, deltaY));
         // Continuing the example, the diameter is min(230, 160) = 160, so the radius is 80.
         this.Radius = diameter / 2;

         // The main circle is 90% of the radius (72 in the example) and the secondary circle is
         // 60% (48), so the secondary group is drawn inside the main one.
         this.MainGroupUnitCircleRadius = this.Radius * 0.90;
         this.SecondaryGroupUnitCircleRadius = this.Radius * 0.60;

         // Each label sits just outside the circle on its own side: 0 on the right, 180 on the
         // left, 90 above and 270 below. It is centred on the other axis by half of its own size.
         Canvas.SetLeft(zeroLabel, this.CentrePoint.X + this.Radius);
         Canvas.SetTop(zeroLabel, this.CentrePoint.Y - zeroLabel.ActualHeight / 2);

         Canvas.SetLeft(oneEightyLabel, this.CentrePoint.X - this.Radius - oneEightyLabel.ActualWidth);
         Canvas.SetTop(oneEightyLabel, this.CentrePoint.Y - oneEightyLabel.ActualHeight / 2);

         Canvas.SetLeft(ninetyLabel, this.CentrePoint.X - ninetyLabel.ActualWidth / 2);
         Canvas.SetTop(ninetyLabel, this.CentrePoint.Y - this.Radius - ninetyLabel.ActualHeight);

         Canvas.SetLeft(twoSeventyLabel, this.CentrePoint.X - twoSeventyLabel.ActualWidth / 2);
         Canvas.SetTop(twoSeventyLabel, this.CentrePoint.Y + this.Radius);

         // Groups are read here only on the first non-zero resize; a MainGroup or SecondaryGroup
         // set later is added to the canvas by its setter.
         if (!IsPhasorAdded)
         {
            AddGroup(MainGroup);
            AddGroup(SecondaryGroup);

            IsPhasorAdded = true;
         }

         UpdateAxis();
         UpdatePhasors();
      }

      /// <summary>
      /// Both axes span exactly the diameter through the centre. The two circles are positioned by
      /// their top-left corner, which is the centre minus their radius.
      /// </summary>
      private void UpdateAxis()
      {
         // Update X-Axis Line
         var xAxisLine = this.GetTemplateChild("PART_XAxis") as Line;
         xAxisLine.X1 = this.CentrePoint.X - this.Radius;
         xAxisLine.Y1 = this.CentrePoint.Y;
         xAxisLine.X2 = this.CentrePoint.X + this.Radius;
         xAxisLine.Y2 = this.CentrePoint.Y;

         // Update Y-Axis Line
         var yAxisLine = this.GetTemplateChild("PART_YAxis") as Line;
         yAxisLine.X1 = this.CentrePoint.X;
         yAxisLine.Y1 = this.CentrePoint.Y - this.Radius;
         yAxisLine.X2 = this.CentrePoint.X;
         yAxisLine.Y2 = this.CentrePoint.Y + this.Radius;

         // Update Voltage Unit Circle
         var voltageUnitCircle = this.GetTemplateChild("PART_VoltageUnitCircle") as Ellipse;
         voltageUnitCircle.Width = this.MainGroupUnitCircleRadius * 2;
         voltageUnitCircle.Height = voltageUnitCircle.Width;
         Canvas.SetLeft(voltageUnitCircle, this.CentrePoint.X - this.MainGroupUnitCircleRadius);
         Canvas.SetTop(voltageUnitCircle, this.CentrePoint.Y - this.MainGroupUnitCircleRadius);

         // Update Current Unit Circle
         var currentUnitCircle = this.GetTemplateChild("PART_CurrentUnitCircle") as Ellipse;
         // The secondary circle is collapsed whenever the secondary group is null or empty, so the
         // secondary setter calls this method as well.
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
      /// Does nothing before the groups are added. Only the main group receives MaximumMagnitude
      /// and the topology flag. The secondary group gets the defaults, so it is always auto-scaled
      /// to its own largest magnitude and never drawn as a delta. Null or empty groups are skipped,
      /// which also keeps Max from running on an empty sequence.
      /// </summary>
      private void UpdatePhasors()
      {
         if (this.IsPhasorAdded)
         {
            if (this.IsMainGroupApplicable)
            {
               this.MainGroup.Update(this.CentrePoint, this.MainGroupUnitCircleRadius, this.MaximumMagnitude, this.IsDeltaTopology);
            }

            if (this.IsSecondaryGroupApplicable)
            {
               this.SecondaryGroup.Update(this.CentrePoint, this.SecondaryGroupUnitCircleRadius);
            }
         }
      }

      #region OutlineStroke
      /// <summary>
      /// OutlineStroke is a dependency property which gets/sets the main ellipse property.      
      /// </summary>
      public Brush OutlineStroke
      {
         get { return GetValue(OutlineStrokeProperty) as Brush; }
         set { SetValue(OutlineStrokeProperty, value); }
      }
      #endregion OutlineStroke

      #region OutlineStrokeThickness
      /// <summary>
      /// OutlineStrokeThickness is a dependency property which gets/sets the thickness of the main ellipse.
      /// </summary>      
      public double OutlineStrokeThickness
      {
         get { return (double)GetValue(OutlineStrokeThicknessProperty); }
         set { SetValue(OutlineStrokeThicknessProperty, value); }
      }
      #endregion OutlineStrokeThickness

      #region IsDeltaTopology
      /// <summary>
      /// IsDeltaTopology is a dependency property which gets/sets whether to draw a delta topology for phasors.
      /// </summary>      
      public bool IsDeltaTopology
      {
         get { return (bool)GetValue(IsDeltaTopologyProperty); }
         set { SetValue(IsDeltaTopologyProperty, value); }
      }

      private static void MultiPhasePhasorDiagram_IsDeltaTopologyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
      {
         (obj as MultiPhasePhasorDiagram).UpdatePhasors();
      }
      #endregion IsDeltaTopology

      #region MaximumMagnitude
      /// <summary>
      /// MaximumMagnitude is a dependency property which gets/sets the maximum magnitude of the diagram.
      /// </summary>      
      public double MaximumMagnitude
      {
         get { return (double)GetValue(MaximumMagnitudeProperty); }
         set { SetValue(MaximumMagnitudeProperty, value); }
      }

      private static void MultiPhasePhasorDiagram_MaximumMagnitudeChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
      {
         (obj as MultiPhasePhasorDiagram).UpdatePhasors();
      }
      #endregion MaximumMagnitude

      #region MainGroup
      private MultiPhasePhasorGroup _mainGroup;

      /// <summary>
      /// MainGroup is a multi-phase phasor group which gets/sets multiphase voltage phasors.
      /// A group set after the first sizing is added and drawn here; before it, the sizing adds it.
      /// </summary>
      public MultiPhasePhasorGroup MainGroup
      {
         get { return _mainGroup; }
         set
         {
            // A late add happens only after the first resize has added the groups, and only when a
            // different instance is assigned. Before that, the field is simply stored and the
            // resize adds it. Assigning null afterwards just clears the field, because AddGroup
            // ignores null.
            var isAddedLate = IsPhasorAdded && value != _mainGroup;
            _mainGroup = value;
            if (isAddedLate)
            {
               AddGroup(value);
               UpdatePhasors();
            }
         }
      }
      #endregion MainGroup

      #region SecondaryGroup
      private MultiPhasePhasorGroup _secondaryGroup;

      /// <summary>
      /// SecondaryGroup is a multi-phase phasor group which gets/sets multiphase current phasors.
      /// A group set after the first sizing is added and drawn here; before it, the sizing adds it.
      /// </summary>
      public MultiPhasePhasorGroup SecondaryGroup
      {
         get { return _secondaryGroup; }
         set
         {
            // This follows the same rule as MainGroup.
            var isAddedLate = IsPhasorAdded && value != _secondaryGroup;
            _secondaryGroup = value;
            if (isAddedLate)
            {
               AddGroup(value);
               // The axes are refreshed here because the secondary circle's visibility and size
               // depend on this group being non-empty.
               UpdateAxis();
               UpdatePhasors();
            }
         }
      }
      #endregion SecondaryGroup

      #region TemplateAppliedFlag
      private bool IsTemplateApplied { get; set; }
      #endregion TemplateAppliedFlag

      #region MainGroupFlag
      private bool IsMainGroupApplicable
      {
         // True only for a non-null group that has at least one phasor. This gates its drawing in
         // UpdatePhasors.
         get { return (MainGroup != null) && (MainGroup.Count > 0); }
      }
      #endregion MainGroupFlag

      #region SecondaryGroupFlag
      private bool IsSecondaryGroupApplicable
      {
         get { return (SecondaryGroup != null) && (SecondaryGroup.Count > 0); }
      }
      #endregion SecondaryGroupFlag

      #region PhasorAddedFlag
      /// <summary>
      /// Set once, by the first non-zero resize. From then on, the group setters add groups
      /// themselves and UpdatePhasors is allowed to draw.
      /// </summary>
      private bool IsPhasorAdded { get; set; }
      #endregion PhasorAddedFlag
   }
}
