using System;

namespace GaldeRio
{
	/// <summary>
	/// Spectrum of a sampled waveform, as used to derive harmonics from one cycle of real-time samples.
	/// </summary>
	internal static class Fourier
	{
		/// <summary>
		/// Radix-2 FFT of the first 2^order real samples. Returns the peak amplitude of each frequency bin
		/// 0 .. 2^order / 2 (bin k is the k-th harmonic when the samples span one cycle; bin 0 is the mean).
		/// </summary>
		public static double[] RealFFT(double[] samples, int order)
		{
			int n = 1 << order;
			if (samples == null || samples.Length < n)
				throw new ArgumentException(string.Format("At least {0} samples are required.", n), "samples");
			var re = new double[n];
			var im = new double[n];
			// Bit-reversed copy
			for (int i = 0; i < n; i++)
			{
				int r = 0;
				for (int b = 0; b < order; b++)
					r |= ((i >> b) & 1) << (order - 1 - b);
				re[r] = samples[i];
			}
			for (int size = 2; size <= n; size <<= 1)
			{
				double angle = -2 * Math.PI / size;
				for (int start = 0; start < n; start += size)
				{
					for (int k = 0; k < size / 2; k++)
					{
						double wr = Math.Cos(angle * k), wi = Math.Sin(angle * k);
						int a = start + k, b = a + size / 2;
						double tr = re[b] * wr - im[b] * wi;
						double ti = re[b] * wi + im[b] * wr;
						re[b] = re[a] - tr; im[b] = im[a] - ti;
						re[a] += tr; im[a] += ti;
					}
				}
			}
			var amplitudes = new double[n / 2 + 1];
			for (int k = 0; k <= n / 2; k++)
			{
				double magnitude = Math.Sqrt(re[k] * re[k] + im[k] * im[k]) / n;
				amplitudes[k] = (k == 0 || k == n / 2) ? magnitude : 2 * magnitude;
			}
			return amplitudes;
		}
	}
}
