using System;
using Telerik.Windows.Data;
using System.Linq;
using System.Windows;

namespace Osprey.Common.Controls.Silverlight
{
   /// <summary>
   /// A collection of phasors scaled together into one unit circle, either each from the origin or
   /// joined end to end as a triangle.
   /// </summary>
   public class MultiPhasePhasorGroup : DependencyObjectCollection<MultiPhasePhasor>
   {
      internal void Update(Point origin, double unitRadius, double maximumMagnitude = 0.0, bool isDeltaTopology = false)
      {
         if (isDeltaTopology)
         {
            UpdateForDeltaTopology(origin, unitRadius);
         }
         else
         {
            UpdateForNonDeltaTopology(origin, unitRadius, maximumMagnitude);
         }
      }

      /// <summary>
      /// With a positive maximumMagnitude every diagram shares one fixed scale. Otherwise the
      /// largest phasor reaches the unit circle. If all magnitudes are zero, the ratio is 0 and
      /// every phasor collapses to the origin.
      /// </summary>
      private void UpdateForNonDeltaTopology(Point origin, double unitRadius, double maximumMagnitude)
      {
         // If the maximum magnitude is not positive, use the biggest magnitude from the group
         double magnitude = maximumMagnitude;

         if (magnitude <= 0)
         {
            magnitude = this.Max(p => p.Magnitude);
         }

         double ratio = magnitude > 0 ? unitRadius / magnitude : 0.0;
         foreach (var phasor in this)
         {
            phasor.Update(origin, ratio);
         }
      }

      private void UpdateForDeltaTopology(Point origin, double unitRadius)
      {
         // Calculate the ratio which then will be used to convert the phasor size
         // to fit in the diagram

         // Consider the three phasors forming a triangle topology
         // Calculate the circumradius of the triangle
         // Calculate the ratio by dividing the unit circle radius with the circumradius
         var magnitude = this.Max(x => x.Magnitude);

         // All three sides take the largest magnitude, so the triangle is equilateral and the
         // circumradius equals magnitude / sqrt(3). For example, a magnitude of 100 gives a
         // circumradius of about 57.7 and a ratio of unitRadius / 57.7.
         double a1 = magnitude;
         double b1 = magnitude;
         double c1 = magnitude;

         // A zero largest magnitude gives 0/0 here, so the ratio and the start point become NaN.
         double circumradius = (a1 * b1 * c1) / Math.Sqrt((a1 + b1 + c1) * (b1 + c1 - a1) * (c1 + a1 - b1) * (a1 + b1 - c1));
         double ratio = unitRadius / circumradius;

         // The scaled side equals unitRadius times sqrt(3), so half a side is below unitRadius and
         // the square roots below stay real.
         var largestPhasorLen = magnitude * ratio;

         double phasorStartingX = origin.X - largestPhasorLen / 2;

         // At least three phasors are required, and they are drawn in the order 0, 2, 1. Each
         // phasor begins where the one before it ended.
         var phasors = new MultiPhasePhasor[] { this[0], this[2], this[1] };

         double angle12 = phasors[1].Angle;
         double angle13 = phasors[2].Angle;

         // Negative angles are mapped to 0-360 so that the two angles compare by rotation
         // direction.
         if (angle12 < 0)
         {
            angle12 = 360.0 - Math.Abs(angle12);
         }

         if (angle13 < 0)
         {
            angle13 = 360.0 - Math.Abs(angle13);
         }

         // Phasor Y need to be calculated to form a triangle topology
         double phasorStartingY = angle13 > angle12
                                ? origin.Y + Math.Sqrt(Math.Pow(unitRadius, 2) - Math.Pow(0.5 * largestPhasorLen, 2))
                                : origin.Y - Math.Sqrt(Math.Pow(unitRadius, 2) - Math.Pow(0.5 * largestPhasorLen, 2));

         var start = new Point(phasorStartingX, phasorStartingY);

         for (int i = 0; i < 3; i++)
         {
            var phasor = phasors[i];

            // A zero-magnitude phasor is skipped and does not move the chain start.
            if (phasor.Magnitude > 0)
            {
               start = phasor.Update(start, ratio);
            }
         }
      }
   }
}
