namespace Osprey.Common.Controls.Silverlight
{
    using System;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// A collection of multi phasor group in a phasor diagram object. Recommended for either 'three' or 'six' phasors in the diagram.
    /// </summary>
    public class MultiPhasePhasorGroup : DependencyObjectCollection<MultiPhasePhasor>
    {
        /// <summary>
        /// Updates all phasors in respect to the origin and unit step radius.
        /// </summary>
        /// <param name="origin">A <see cref="Point"/> representing the origin.</param>
        /// <param name="unitRadius">The radius of the unit circle.</param>
        /// <param name="maximumMagnitude">The value of the maximum.</param>
        /// <param name="isDeltaTopology">A boolean value determines whether the main group is Delta topology.</param>
        internal void Update(Point origin, double unitRadius, double maximumMagnitude = 0, bool isDeltaTopology = false)
        {
            if (isDeltaTopology)
            {
                this.UpdateForDeltaTopology(origin, unitRadius);
            }
            else
            {
                this.UpdateForNonDeltaTopology(origin, unitRadius, maximumMagnitude);
            }
        }

        /// <summary>
        /// Updates the three phasors diagram for a non-delta topology.
        /// </summary>
        /// <param name="origin">A <see cref="Point"/> representing the origin.</param>
        /// <param name="unitRadius">The radius of the unit circle.</param>
        /// <param name="maximumMagnitude">The value of the maximum.</param>
        private void UpdateForNonDeltaTopology(Point origin, double unitRadius, double maximumMagnitude)
        {
            // A non-positive maximum falls back to the largest magnitude in this group. An empty
            // group would make Max throw, but the diagram calls this only for non-empty groups.
            var maximum = maximumMagnitude;

            if (maximum <= 0)
            {
                maximum = this.Max(p => p.Magnitude);
            }

            // When every magnitude is zero, the unit step is zero and all vectors collapse onto
            // the origin instead of dividing by zero.
            var unitStep = maximum > 0 ? unitRadius / maximum : 0;

            foreach (MultiPhasePhasor phasor in this)
            {
                phasor.Update(origin, unitStep);
            }
        }

        /// <summary>
        /// Updates the three phasors diagram for a delta topology.
        /// </summary>
        /// <param name="origin">A <see cref="Point"/> representing the origin.</param>
        /// <param name="unitRadius">The radius of the unit circle.</param>
        private void UpdateForDeltaTopology(Point origin, double unitRadius)
        {
            // All three sides take the largest magnitude, so the triangle is treated as
            // equilateral. Individual magnitudes only decide whether a side is drawn.
            var maximum = this.Max(x => x.Magnitude);
            var a = maximum;
            var b = maximum;
            var c = maximum;

            // This is the circumradius R = abc / sqrt((a+b+c)(b+c−a)(c+a−b)(a+b−c)). For equal
            // sides it equals a/√3; for example, a = 3 gives about 1.732. A zero maximum makes
            // this 0/0, which is NaN.
            var radiusOfCircumscribedCircle = (a * b * c) / Math.Sqrt((a + b + c) * (b + c - a) * (c + a - b) * (a + b - c));

            // The scale is chosen so the triangle's vertices lie on the unit circle.
            var unitStep = unitRadius / radiusOfCircumscribedCircle;

            // A side spans the chord a·unitStep. With R mapped to 90 pixels, the chord is 90·√3,
            // about 155.9.
            var chordLength = a * unitStep;

            // The starting vertex is half a chord left of centre, so that the chord is horizontal
            // and centred on the origin.
            var xPosition = origin.X - (chordLength / 2);

            // Phasors are drawn in the order 0, 2, 1 so that each vector starts where the previous
            // one ended, closing the triangle. At least three phasors are required, or indexing
            // throws.
            var phasors = new[] { this[0], this[2], this[1] };

            var angleA = phasors[1].Angle;
            var angleB = phasors[2].Angle;

            // Negative angles are normalised into 0–360 so that the comparison below orders the
            // angles consistently, for example −120 becomes 240.
            if (angleA < 0)
            {
                angleA = 360 - Math.Abs(angleA);
            }

            if (angleB < 0)
            {
                angleB = 360 - Math.Abs(angleB);
            }

            // The start is placed on the circle at the chord's distance from centre, sqrt(r² −
            // (chord/2)²), which is r/2 for an equilateral triangle. It goes below the centre when
            // angleB exceeds angleA and above otherwise.
            var yPosition = angleB > angleA ? origin.Y + Math.Sqrt(Math.Pow(unitRadius, 2) - Math.Pow(0.5 * chordLength, 2)) : origin.Y - Math.Sqrt(Math.Pow(unitRadius, 2) - Math.Pow(0.5 * chordLength, 2));

            var newOrigin = new Point(xPosition, yPosition);

            for (int i = 0; i < 3; i++)
            {
                var phasor = phasors[i];
                // A zero-magnitude side is skipped and the next side starts from the same point,
                // leaving a gap rather than a degenerate line.
                if (phasor.Magnitude > 0)
                {
                    newOrigin = phasor.Update(newOrigin, unitStep);
                }
            }
        }
    }
}
