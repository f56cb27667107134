// Stand-in for ScottPlot 4's Plot: line plots of x/y series on a bitmap, drawn with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace ScottPlot
{
    /// <summary>
    /// A plot of scatter series (points joined by lines). The axes span the data of all series; with the
    /// frame off the data fills the whole image. GetBitmap renders it.
    /// </summary>
    public class Plot
    {
        private const int FrameMargin = 20;
        private readonly int _width;
        private readonly int _height;
        private readonly List<Series> _series = new List<Series>();
        private bool _grid = true;
        private bool _frameless;

        private sealed class Series
        {
            public double[] Xs;
            public double[] Ys;
            public Color Color;
            public float LineWidth;
            public float MarkerSize;
        }

        public Plot(int width = 800, int height = 600)
        {
            _width = width;
            _height = height;
        }

        public void Grid(bool enable)
        {
            _grid = enable;
        }

        /// <summary>Draws only the data: no frame, axes or margins.</summary>
        public void Frameless(bool enable = true)
        {
            _frameless = enable;
        }

        public void AddScatter<TX, TY>(TX[] xs, TY[] ys, Color? color = null, float lineWidth = 1, float markerSize = 5)
        {
            if (xs.Length != ys.Length)
                throw new ArgumentException("xs and ys must have the same length");
            // Every series defaults to blue here, where ScottPlot gives each new series the next
            // colour of its palette.
            _series.Add(new Series
            {
                Xs = xs.Select(x => Convert.ToDouble(x)).ToArray(),
                Ys = ys.Select(y => Convert.ToDouble(y)).ToArray(),
                Color = color ?? Color.Blue,
                LineWidth = lineWidth,
                MarkerSize = markerSize
            });
        }

        public Bitmap GetBitmap()
        {
            var bitmap = new Bitmap(_width, _height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);

                var margin = _frameless ? 0 : FrameMargin;
                var area = new RectangleF(margin, margin, Math.Max(1, _width - 2 * margin - 1), Math.Max(1, _height - 2 * margin - 1));
                var points = _series.SelectMany(s => s.Xs.Zip(s.Ys, (x, y) => new { x, y })).Where(p => !double.IsNaN(p.x) && !double.IsNaN(p.y)).ToArray();
                if (points.Length == 0)
                    return bitmap;

                double xMin = points.Min(p => p.x), xMax = points.Max(p => p.x);
                double yMin = points.Min(p => p.y), yMax = points.Max(p => p.y);
                if (xMax == xMin) { xMin -= 0.5; xMax += 0.5; }
                if (yMax == yMin) { yMin -= 0.5; yMax += 0.5; }

                PointF ToPixel(double x, double y) => new PointF(
                    (float)(area.Left + (x - xMin) / (xMax - xMin) * area.Width),
                    (float)(area.Bottom - (y - yMin) / (yMax - yMin) * area.Height));

                if (_grid)
                {
                    using (var gridPen = new Pen(Color.LightGray))
                    {
                        // There are always three lines each way, at quarters of the area.
                        // ScottPlot puts its grid lines at the axis ticks, which this stub neither
                        // draws nor labels.
                        for (var i = 1; i < 4; i++)
                        {
                            var x = area.Left + area.Width * i / 4;
                            var y = area.Top + area.Height * i / 4;
                            g.DrawLine(gridPen, x, area.Top, x, area.Bottom);
                            g.DrawLine(gridPen, area.Left, y, area.Right, y);
                        }
                    }
                }
                if (!_frameless)
                {
                    g.DrawRectangle(Pens.Black, area.X, area.Y, area.Width, area.Height);
                }

                foreach (var s in _series)
                {
                    var pixels = s.Xs.Zip(s.Ys, ToPixel).ToArray();
                    if (s.LineWidth > 0 && pixels.Length > 1)
                    {
                        using (var pen = new Pen(s.Color, s.LineWidth))
                            g.DrawLines(pen, pixels);
                    }
                    if (s.MarkerSize > 0)
                    {
                        using (var brush = new SolidBrush(s.Color))
                            foreach (var p in pixels)
                                g.FillEllipse(brush, p.X - s.MarkerSize / 2, p.Y - s.MarkerSize / 2, s.MarkerSize, s.MarkerSize);
                    }
                }
            }
            return bitmap;
        }
    }
}
