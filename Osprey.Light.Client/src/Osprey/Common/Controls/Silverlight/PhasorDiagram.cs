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
   /// Draws a rim with six spokes 30 degrees apart and scales each phasor group on its own inside
   /// it.
   /// </summary>
   public class PhasorDiagram : System.Windows.Controls.Control
   {
      #region Members
      public static readonly DependencyProperty PhasorsProperty = DependencyProperty.Register("Phasors", typeof(PhasorCollection), typeof(PhasorDiagram), new PropertyMetadata(PhasorDiagram_PhasorsChanged));
      /// <summary>
      /// The default is -1, so by default each group is auto-scaled until MaximumMagnitude is
      /// set. Only -1 means auto-scale to each group's largest magnitude.
      /// </summary>
      public static readonly DependencyProperty MaximumMagnitudeProperty = DependencyProperty.Register("MaximumMagnitude", typeof(double), typeof(PhasorDiagram), new PropertyMetadata(-1.0, PhasorDiagram_MaximumMagnitudeChanged));
      public static readonly DependencyProperty OutlineStrokeProperty = DependencyProperty.Register("OutlineStroke", typeof(Brush), typeof(PhasorDiagram), new PropertyMetadata((PropertyChangedCallback)null));
      public static readonly DependencyProperty OutlineStrokeThicknessProperty = DependencyProperty.Register("OutlineStrokeThickness", typeof(double), typeof(PhasorDiagram), new PropertyMetadata(1.0));

      private bool _isFirstTimeAdd = true;
      private bool _isTemplateApplied = false;
      #endregion Members

      #region Constructors
      public PhasorDiagram()
      {
         this.DefaultStyleKey = typeof(PhasorDiagram);
      }
      #endregion Constructors

      #region Properties
      public PhasorCollection Phasors
      {
         get { return GetValue(PhasorsProperty) as PhasorCollection; }
         set { SetValue(PhasorsProperty, value); }
      }

      public double MaximumMagnitude
      {
         get { return (double)GetValue(MaximumMagnitudeProperty); }
         set { SetValue(MaximumMagnitudeProperty, value); }
      }

      public Brush OutlineStroke
      {
         get { return GetValue(OutlineStrokeProperty) as Brush; }
         set { SetValue(OutlineStrokeProperty, value); }
      }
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
      #endregion Properties

      #region Public Methods
      public override void OnApplyTemplate()
      {
         base.OnApplyTemplate();

         if (!_isTemplateApplied)
         {
            _isTemplateApplied = true;
            this.SizeChanged += new SizeChangedEventHandler(PhasorDiagram_SizeChanged);
         }
      }
      #endregion Public Methods

      #region Event Handlers
      private void PhasorDiagram_SizeChanged(object sender, SizeChangedEventArgs e)
      {
         // The add functionality is only able to do when the SizeChanged event is called for the first time.
         // This is due to the fact that at the ctor level, the phasor diagram size is zero hence when adding
         // the phasors to the diagram will not be drawn at all.
         if (_isFirstTimeAdd)
         {
            _isFirstTimeAdd = false;
            AddPhasors();
         }

         UpdateOutline();

         // Always true by this point, so every resize redraws the phasors.
         if (!_isFirstTimeAdd)
         {
            UpdatePhasors();
         }
      }

      private void Phasors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         // Any collection change rebuilds all the children rather than applying the change itself,
         // then gives every phasor its centre and scale.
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
         var root = GetTemplateChild("PART_Root") as Canvas;

         if ((root == null) || (Phasors == null))
         {
            return;
         }

         // Attach the phasors which are in the Phasors collection
         foreach (Phasor phasor in Phasors)
         {
            phasor.ValueChanged += new EventHandler(Phasor_ValueChanged);
            root.Children.Add(phasor);
         }
      }

      private void RemovePhasors()
      {
         var root = GetTemplateChild("PART_Root") as Canvas;

         if ((root == null) || (Phasors == null))
         {
            return;
         }

         // Remove the phasors from the diagram
         var phasorItems = root.Children.Cast<UIElement>().Where(item => item.GetType() == typeof(Phasor)).Cast<Phasor>().ToList();
         foreach (Phasor phasor in phasorItems)
         {
            phasor.ValueChanged -= Phasor_ValueChanged;
            root.Children.Remove(phasor);
         }
      }

      private void UpdatePhasors()
      {
         var root = GetTemplateChild("PART_Root") as Canvas;

         if ((root == null) || (Phasors == null))
         {
            return;
         }

         // Each distinct Group value gets its own scale, so for example volts and amps can share
         // one rim.
         var groups = Phasors.Select(p => p.Group).Distinct().ToList();

         var centrePoint = CalculateCentrePoint();
         var diameter = CalculateDiameter();

         foreach (var group in groups)
         {
            var phasors = Phasors.Where(p => p.Group == group).ToList();

            var phasorMaxMagnitude = (MaximumMagnitude != -1) ? MaximumMagnitude : phasors.Select(x => x.Magnitude).Max();
            // The largest phasor reaches the rim: for a diameter of 190 and a maximum of 100, the
            // factor is 0.95.
            var scalingFactor = phasorMaxMagnitude > 0 ? diameter / (2 * phasorMaxMagnitude) : 0.0;

            foreach (Phasor phasor in phasors)
            {
               phasor.Centre = centrePoint;
               phasor.ScalingFactor = scalingFactor;
               phasor.Refresh();
            }
         }
      }

      private void Phasor_ValueChanged(object sender, EventArgs e)
      {
         UpdatePhasors();
      }

      private Point CalculateCentrePoint()
      {
         return new Point(ActualWidth / 2, ActualHeight / 2);
      }

      private double CalculateDiameter()
      {
         // The 0.95 factor leaves a 2.5% margin on each side, so the rim stroke is not clipped.
         double width = 0.95 * this.ActualWidth;
         double height = 0.95 * this.ActualHeight;

         return width < height ? width : height;
      }

      private void UpdateOutline()
      {
         var rim = GetTemplateChild("PART_Rim") as Ellipse;

         if(rim == null)
         {
            return;
         }

         var spokes = new Line[]
         {
         GetTemplateChild("PART_Spoke1") as Line,
         GetTemplateChild("PART_Spoke2") as Line,
         GetTemplateChild("PART_Spoke3") as Line,
         GetTemplateChild("PART_Spoke4") as Line,
         GetTemplateChild("PART_Spoke5") as Line,
         GetTemplateChild("PART_Spoke6") as Line
         };

         // Calculate the diameter of the diagram
         var diameter = CalculateDiameter();
         var centre = CalculateCentrePoint();

         // Update the diameter of the diagram
         rim.Width = diameter;
         rim.Height = diameter;
         Canvas.SetLeft(rim, (this.ActualWidth - diameter) / 2);
         Canvas.SetTop(rim, (this.ActualHeight - diameter) / 2);

         // Update the spokes of the diagram
         double angle = 0.0;
         double radius = diameter / 2;
         // Six spokes at pi/6, each drawn through the centre, give twelve rays 30 degrees apart.
         double deltaAngle = Math.PI / 6;

         foreach (var spoke in spokes)
         {
            double spokeX2 = Math.Cos(angle) * radius;
            double spokeY2 = Math.Sin(angle) * radius;

            spoke.X1 = (double)(centre.X + spokeX2);
            // Y is subtracted because canvas Y grows downward, while angles run counter-clockwise.
            spoke.Y1 = (double)(centre.Y - spokeY2);
            spoke.X2 = (double)(centre.X - spokeX2);
            spoke.Y2 = (double)(centre.Y + spokeY2);

            angle += deltaAngle;
         }
      }
      #endregion Event Handlers

      #region Static Methods
      private static void PhasorDiagram_MaximumMagnitudeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         (d as PhasorDiagram).UpdatePhasors();
      }

      private static void PhasorDiagram_PhasorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         var pd = d as PhasorDiagram;

         var oldValue = e.OldValue as PhasorCollection;
         var newValue = e.NewValue as PhasorCollection;

         if (oldValue != null)
         {
            oldValue.CollectionChanged -= pd.Phasors_CollectionChanged;
         }

         if (newValue != null)
         {
            newValue.CollectionChanged += pd.Phasors_CollectionChanged;
         }

         // Once the diagram has been sized, a replaced collection's phasors take the old ones' place
         // at once; before that, the first resize adds them.
         if (!pd._isFirstTimeAdd)
         {
            pd.RemovePhasors();
            pd.AddPhasors();
         }
         pd.UpdatePhasors();
      }
      #endregion Static Methods
   }
}
