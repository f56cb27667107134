using System;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Singleton's mixed-data Fourier transform pair, as ContWavesTable takes it through its RealTr and
    /// Sing delegates: the spectrum of a continuous-wave packet (n complex components) is turned in
    /// place into 2n time samples by realtr followed by sing, both with isn = 1; the samples then
    /// alternate between the two arrays (first[0], second[0], first[1], ...).
    /// isn = 1 is that synthesis direction; isn = -1 is the analysis direction (sing, then realtr).
    /// Neither step scales: a round trip multiplies the samples by 4n.
    /// </summary>
    public class FFT
    {
        /// <summary>
        /// The real-data step between n complex values and the 2n real values they stand for.
        /// Both arrays hold n + 1 values (the extra slot carries the Nyquist term).
        /// </summary>
        public void realtr(float[] a, float[] b, long half_length, int isn)
        {
            int inc = Math.Abs(isn);
            long nk = half_length * inc + 2;
            long nh = nk / 2;
            double sd = Math.PI / (2.0 * half_length);
            double cd = 2.0 * Math.Sin(sd) * Math.Sin(sd);
            sd = Math.Sin(sd + sd);
            double sn = 0.0;
            double cn;
            if (isn > 0)
            {
                // synthesis: the first step of evaluating the real Fourier series
                cn = -1.0;
                sd = -sd;
            }
            else
            {
                cn = 1.0;
                a[nk - 2] = a[0];
                b[nk - 2] = b[0];
            }
            for (long j = 0; j < nh; j += inc)
            {
                long k = nk - 2 - j;
                double aa = a[j] + a[k];
                double ab = a[j] - a[k];
                double ba = b[j] + b[k];
                double bb = b[j] - b[k];
                double re = cn * ba + sn * ab;
                double im = sn * ba - cn * ab;
                b[k] = (float)(im - bb);
                b[j] = (float)(im + bb);
                a[k] = (float)(aa - re);
                a[j] = (float)(aa + re);
                aa = cn - (cd * cn + sd * sn);
                sn = (sd * cn - cd * sn) + sn;
                // keeps the rotation on the unit circle against truncation error
                cn = 0.5 / (aa * aa + sn * sn) + 0.5;
                sn = cn * sn;
                cn = cn * aa;
            }
        }

        /// <summary>
        /// The complex transform of the variable of dimension n (span nspan) of ntot complex values held
        /// as real parts in a and imaginary parts in b; |isn| is the index increment. isn > 0 uses
        /// exp(-2 pi i jk / n), isn &lt; 0 exp(+2 pi i jk / n).
        /// </summary>
        public void sing(float[] a, float[] b, long ntot, long n, long nspan, int isn)
        {
            if (n < 2)
                return;
            int inc = Math.Abs(isn);
            long stride = nspan / n;
            double sign = isn > 0 ? -1.0 : 1.0;
            var re = new double[n];
            var im = new double[n];
            for (long start = 0; start < ntot; start++)
            {
                if (start % nspan >= stride)
                    continue;
                for (long m = 0; m < n; m++)
                {
                    re[m] = a[(start + m * stride) * inc];
                    im[m] = b[(start + m * stride) * inc];
                }
                Transform(re, im, sign);
                for (long m = 0; m < n; m++)
                {
                    a[(start + m * stride) * inc] = (float)re[m];
                    b[(start + m * stride) * inc] = (float)im[m];
                }
            }
        }

        private static void Transform(double[] re, double[] im, double sign)
        {
            int n = re.Length;
            if ((n & (n - 1)) == 0)
            {
                // radix 2, in place
                for (int i = 1, j = 0; i < n; i++)
                {
                    int bit = n >> 1;
                    for (; (j & bit) != 0; bit >>= 1)
                        j ^= bit;
                    j ^= bit;
                    if (i < j)
                    {
                        double t = re[i]; re[i] = re[j]; re[j] = t;
                        t = im[i]; im[i] = im[j]; im[j] = t;
                    }
                }
                for (int len = 2; len <= n; len <<= 1)
                {
                    double ang = sign * 2 * Math.PI / len;
                    for (int i = 0; i < n; i += len)
                    {
                        for (int k = 0; k < len / 2; k++)
                        {
                            double wr = Math.Cos(ang * k), wi = Math.Sin(ang * k);
                            int p = i + k, q = p + len / 2;
                            double xr = re[q] * wr - im[q] * wi;
                            double xi = re[q] * wi + im[q] * wr;
                            re[q] = re[p] - xr; im[q] = im[p] - xi;
                            re[p] += xr; im[p] += xi;
                        }
                    }
                }
                return;
            }
            // any other dimension: the direct sum
            var outRe = new double[n];
            var outIm = new double[n];
            for (int k = 0; k < n; k++)
            {
                double sr = 0, si = 0;
                for (int j = 0; j < n; j++)
                {
                    double ang = sign * 2 * Math.PI * ((long)j * k % n) / n;
                    double c = Math.Cos(ang), s = Math.Sin(ang);
                    sr += re[j] * c - im[j] * s;
                    si += re[j] * s + im[j] * c;
                }
                outRe[k] = sr;
                outIm[k] = si;
            }
            Array.Copy(outRe, re, n);
            Array.Copy(outIm, im, n);
        }
    }
}
