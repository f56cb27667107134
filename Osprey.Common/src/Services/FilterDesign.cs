/*
 * Designs digital Butterworth filters and returns their numerator and denominator coefficients.
 * The public entry points express each cutoff as a fraction of the Nyquist frequency and hand it
 * to butter. butter places the analog prototype poles on the unit circle, moves them to the
 * requested cutoffs with sftrans, maps them to the z-plane with bilinear and expands zeros and
 * poles into polynomials with poly. One cutoff gives a lowpass, or a highpass when stop is set;
 * two cutoffs give a bandpass, or a bandstop when stop is set.
 */
using System;
using System.Linq;
using System.Numerics;

namespace Osprey.Common.Services
{
    /// <summary>
    /// Ported from scipy, e.g. https://github.com/scipy/scipy/blob/main/scipy/signal/_filter_design.py
    /// </summary>
    public static class FilterDesign
    {
        /// <param name="n">Order.</param>
        /// <param name="fs">Sampling frequency.</param>
        /// <param name="fc">Cutoff frequency.</param>
        /// <param name="stop">Whether to create a stopband or lowpass filter.</param>
        public static Tuple<double[], double[]> ButterworthFilter(int n, double fs, double fc, bool stop = false)
        {
            // Cutoff as a fraction of Nyquist: fs = 1000 and fc = 100 give 100 / 500 = 0.2.
            var f1 = fc / (fs / 2.0);

            return butter(n, new[] { f1 }, stop);
        }

        /// <param name="n">Order.</param>
        /// <param name="fs">Sampling frequency.</param>
        /// <param name="fcl">Band cutoff frequency ~ low end.</param>
        /// <param name="fch">Band cutoff frequency ~ high end.</param>
        /// <param name="stop">Whether to create a stopband or lowpass filter.</param>
        public static Tuple<double[], double[]> ButterworthFilter(int n, double fs, double fcl, double fch, bool stop = false)
        {
            var f1 = fcl / (fs / 2.0);
            var f2 = fch / (fs / 2.0);

            return butter(n, new[] { f1, f2 }, stop);
        }

        /// <summary>
        /// Returns (b, a) in descending powers; a lowpass of order n yields n + 1 coefficients
        /// each, a band design 2n + 1.
        /// </summary>
        private static Tuple<double[], double[]> butter(int n, double[] wc, bool stop)
        {
            double fs = 2.0;
            // Prewarps each normalised cutoff to tan(pi * x / 2) so that bilinear lands it on the
            // right digital frequency; 0.2 becomes tan(0.1 pi) ≈ 0.3249.
            var warped = wc
                .Select(x => 2.0 / fs * Math.Tan((Math.PI * x) / fs))
                .ToArray();

            double c = 1.0;
            double gain = Math.Pow(c, n);
            var zero = Array.Empty<Complex>();
            // Angles pi(2k + n - 1) / 2n for k = 1..n all lie in the left half plane; n = 2 gives
            // 3pi/4 and 5pi/4, i.e. -0.7071 ± 0.7071i.
            var pole = Enumerable.Range(1, n)
                .Select(x => (Math.PI * (2.0 * x + n - 1.0)) / (2.0 * n))
                .Select(x => new Complex(0.0, x))
                .Select(x => c * Complex.Exp(x))
                .ToArray();

            if (n % 2 == 1)
            {
                // For odd n the middle angle is exactly pi, so the pole is set to a real -1,
                // dropping the rounding residue in its imaginary part.
                pole[n / 2] = -1.0;
            }

            (zero, pole, gain) = sftrans(zero, pole, gain, warped, stop);
            (zero, pole, gain) = bilinear(zero, pole, gain, fs);

            // Conjugate pairs make the imaginary parts cancel, so only the real part of each
            // coefficient is kept.
            var b = poly(zero).Select(x => (gain * x).Real).ToArray();
            var a = poly(pole).Select(x => x.Real).ToArray();

            return Tuple.Create(b, a);
        }

        /// <summary>
        /// Expands roots into monic polynomial coefficients, highest power first; the result has
        /// one more entry than r.
        /// </summary>
        public static Complex[] poly(Complex[] r)
        {
            var a = new Complex[r.Length + 1];
            var b = new Complex[r.Length + 1];
            // Two buffers alternate: a holds the product so far and b receives the next one, and
            // both keep the leading 1 at index 0.
            a[0] = b[0] = 1.0;

            // filter coefficients are in descending powers, i.e.

            // (x - r1)(x - r2)...(x - rn) = x^n + c1*x^(n-1) + ... + cn

            for (int i = 0; i < r.Length; i++)
            {
                // Only indices up to i + 1 can change, because a is zero above index i; roots 1
                // and 2 turn [1,0,0] into [1,-1,0] and then [1,-3,2].
                for (int j = 1; j <= i + 1; j++)
                {
                    b[j] = a[j] + -r[i] * a[j - 1];
                }

                var t = a;
                a = b;
                b = t;
            }

            return a;
        }

        /// <summary>
        /// Maps analog zeros, poles and gain to the z-plane with z = (2 + sT) / (2 - sT); butter
        /// passes T = 2, so z = (1 + s) / (1 - s).
        /// </summary>
        internal static Tuple<Complex[], Complex[], double> bilinear(Complex[] Sz, Complex[] Sp, double Sg, double T)
        {
            // Poles left over without a matching zero each receive a zero at z = -1 below.
            var degree = Sp.Length - Sz.Length;

            // Each factor is (2 - yT) / T, which with T = 2 is 1 - y; the ratio of these products
            // corrects the gain.
            Complex numProd = Sz
                .Aggregate(new Complex(1.0, 0.0), (x, y) => x * (2.0 - y * T) / T);
            Complex denProd = Sp
                .Aggregate(new Complex(1.0, 0.0), (x, y) => x * (2.0 - y * T) / T);
            var gain = (Sg * numProd / denProd).Real;

            var Sp1 = Sp
                .Select(x => (2.0 + x * T) / (2.0 - x * T))
                .ToArray();
            var Sz1 = Sz
                .Select(x => (2.0 + x * T) / (2.0 - x * T))
                .Concat(Enumerable.Range(0, degree).Select(i => new Complex(-1.0, 0.0)))
                .ToArray();

            return Tuple.Create(Sz1, Sp1, gain);
        }

        /// <summary>
        /// Moves a prototype with unit cutoff to the cutoffs in W, returning the new zeros, poles
        /// and gain; degree is fixed from the incoming counts.
        /// </summary>
        internal static Tuple<Complex[], Complex[], double> sftrans(Complex[] Sz, Complex[] Sp, double Sg, double[] W, bool stop = false)
        {
            var degree = Sp.Length - Sz.Length;
            int fs = 1;

            // Only a length of 2 selects the band branch; any other length uses W[0] alone.
            if (W.Length == 2)
            {
                var Fl = W[0];
                var Fh = W[1];

                if (stop)
                {
                    // Convert to band-stop filter with desired critical frequencies.

                    var reversePness = Sp
                        .Aggregate(new Complex(1.0, 0.0), (x, y) => x * -y);
                    var gainness = Sz
                        .Aggregate(new Complex(1.0, 0.0), (x, y) => x * -y);

                    Sg *= (gainness / reversePness).Real;

                    // Each pole p becomes bw/2/p, then splits into x ± sqrt(x² - Fh·Fl), so the
                    // pole count doubles.
                    var fml = Sp.Select(x => (fs * (Fh - Fl)) / 2 / x);
                    var fstp = fml
                        .Select(x => x + Complex.Sqrt(x * x - Fh * Fl));
                    var fsdp = fml
                        .Select(x => x - Complex.Sqrt(x * x - Fh * Fl));
                    Sp = fstp.Concat(fsdp).ToArray();

                    var fmz = Sz.Select(x => (fs * (Fh - Fl)) / 2 / x);
                    var fsdz = fmz
                        .Select(x => x + Complex.Sqrt(x * x - Fh * Fl));
                    var fstz = fmz
                        .Select(x => x - Complex.Sqrt(x * x - Fh * Fl));
                    // Stop zeros sit at ±i·sqrt(Fh·Fl); since i starts at 1, the 2·degree added
                    // zeros alternate, beginning with the negative root.
                    var sqrtuh = new[] { Complex.Sqrt(-Fh * Fl), -Complex.Sqrt(-Fh * Fl) };
                    var ext = Enumerable.Range(1, 2 * degree).Select(i => sqrtuh[i % 2]);
                    Sz = fsdz.Concat(fstz).Concat(ext).ToArray();
                }
                else
                {
                    // Convert to band-pass filter with desired critical frequencies. Because of bilinear transform, the
                    // frequencies are situated on ellipses or “squished” circles on pole-zero plot

                    Sg *= Math.Pow(fs / (Fh - Fl), -degree);
                    // Each pole is scaled by half the bandwidth before the same split, doubling it
                    // into two roots whose product is Fh·Fl.
                    var fmp = Sp.Select(x => x * ((Fh - Fl) / (2 * fs)));
                    var fstp = fmp.Select(x => x + Complex.Sqrt(x * x - Fh * Fl));
                    var fsdp = fmp.Select(x => x - Complex.Sqrt(x * x - Fh * Fl));
                    Sp = fstp.Concat(fsdp).ToArray();

                    var fmz = Sz.Select(x => x * ((Fh - Fl) / (2 * fs)));
                    var fstz = fmz.Select(x => x + Complex.Sqrt(x * x - Fh * Fl));
                    var fsdz = fmz.Select(x => x - Complex.Sqrt(x * x - Fh * Fl));
                    // degree zeros at the origin balance the doubled pole count.
                    var ext = Enumerable.Range(0, degree).Select(i => new Complex(0.0, 0.0));
                    Sz = fstz.Concat(fsdz).Concat(ext).ToArray();
                }
            }
            else
            { // Low or high pass case
                var Fc = W[0];

                if (stop)
                {
                    var reversePness = Sz
                        .Aggregate(new Complex(1.0, 0.0), (x, y) => x * -y);
                    var gainness = Sp
                        .Aggregate(new Complex(1.0, 0.0), (x, y) => x * -y);
                    Sg *= (reversePness / gainness).Real;
                    // With stop and one cutoff each pole becomes Fc / p and zeros are added at the
                    // origin, which yields a highpass.
                    Sp = Sp.Select(x => (fs * Fc) / x).ToArray();
                    var ext = Enumerable.Range(0, degree).Select(i => new Complex(0.0, 0.0));
                    Sz = Sz.Select(x => (fs * Fc) / x).Concat(ext).ToArray();
                }
                else
                {
                    // Gain Fc^degree with poles scaled by Fc: n = 2 and Fc ≈ 0.3249 give gain ≈
                    // 0.1056 and poles ≈ -0.2297 ± 0.2297i.
                    Sg *= Math.Pow(fs / Fc, -degree);
                    Sp = Sp.Select(x => Fc * x / fs).ToArray();
                    Sz = Sz.Select(x => Fc * x / fs).ToArray();
                }
            }

            return Tuple.Create(Sz, Sp, Sg);
        }
    }
}
