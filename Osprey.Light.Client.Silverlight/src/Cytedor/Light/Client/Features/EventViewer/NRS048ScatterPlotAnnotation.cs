/*
 * Draws a chart annotation that overlays eleven labelled regions (Swell, Y, X1, S, T, Z1,
 * Interruption and others) on an NRS048 scatter plot. Each region is a nested Class, built
 * fluently from data-space outline corners plus a label rectangle. The constructor puts one shared
 * Path and every region's label on a canvas that ignores hit testing, and hands that canvas to the
 * chart as the annotation element. Each DoInvalidate recomputes a render origin, asks every region
 * to place its label and return its outline, and swaps the combined geometry into the Path. Most
 * methods catch exceptions, log them as fatal, and return a default or null.
 */
namespace Osprey.Light.Client.Features.EventViewer
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    using Visiblox.Charts;

    using Osprey.Common.Log.Silverlight;

    public class NRS048ScatterPlotAnnotation : AnnotationBase
    {
        #region Fields

        /// <summary>
        /// Single canvas holding the outline path and all labels; it is not hit-testable, so mouse
        /// input passes through to the chart.
        /// </summary>
        private Canvas _canvas;
        /// <summary>
        /// One Path draws every region outline; its geometry is replaced on each invalidation.
        /// </summary>
        private Path _path;
        /// <summary>
        /// Regions in construction order; the same instances are reused on every redraw, and only
        /// their positions are recomputed.
        /// </summary>
        private IList<Class> _classes;

        /// <summary>
        /// Render position of data point (0.01, 120), subtracted from every converted point so that
        /// coordinates become relative to that point.
        /// </summary>
        private double _xOffset;
        private double _yOffset;

        #endregion
        #region Constructors and Destructors

        public NRS048ScatterPlotAnnotation()
        {
            try
            {
                this._canvas = new Canvas();
                this._canvas.IsHitTestVisible = false;

                this._path = new Path();
                this._canvas.Children.Add(this._path);
                this._path.StrokeThickness = 0.5;
                this._path.Stroke = new SolidColorBrush(Colors.Black);

                this._classes = new List<Class>
                                    {
                                        CreateSwellClass(),
                                        CreateOverVoltageClass(),
                                        CreateYClass(),
                                        CreateX1Class(),
                                        CreateX2Class(),
                                        CreateTClass(),
                                        CreateSClass(),
                                        CreateZ1Class(),
                                        CreateZ2Class(),
                                        CreateUnderVoltageClass(),
                                        CreateInteruptionClass()
                                    };

                foreach (var cls in this._classes)
                {
                    // Labels are added after the path, so they draw on top of the outlines.
                    this._canvas.Children.Add(cls.Description);
                }

                this.AnnotationElement = this._canvas;
            }
            catch (Exception error)
            {
                this.LogError(error);
            }
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Rebuilds the whole overlay: recomputes the origin, sizes the canvas to the annotation's
        /// actual width and height, then collects one figure per region into a fresh PathGeometry.
        /// </summary>
        public override void DoInvalidate()
        {
            try
            {
                // establish rendering delta.
                this._xOffset = 0;
                this._yOffset = 0;
                // With both offsets at zero, this returns the raw render position of (0.01, 120);
                // without the reset above, it would be shifted by the previous origin. Example: if
                // that point renders at (40, 25), every later point is reported 40 left of and 25
                // above its raw position.
                var inverseDatum = this.GetPointRenderPosition(new Point(0.01, 120));

                var datum = this.GetPointRenderPosition(new Point(1000, 0));

                this._xOffset = inverseDatum.X;
                this._yOffset = inverseDatum.Y;

                this._canvas.SetValue(Canvas.LeftProperty, 0.0);
                this._canvas.SetValue(Canvas.TopProperty, 0.0);

                this._canvas.Height = this.ActualHeight;
                this._canvas.Width = this.ActualWidth;

                var geometry = new PathGeometry();
                // One figure per region, in list order, all drawn with the single Path's stroke.
                foreach (var cls in this._classes)
                {
                    geometry.Figures.Add(cls.DoInvalidate(this));
                }

                // Assigning a new geometry rather than editing the old one replaces every outline
                // at once.
                this._path.Data = geometry;
            }
            catch (Exception error)
            {
                this.LogError(error);
            }
        }


        #endregion
        #region Methods

        /// <summary>
        /// Clears the grippers and adds none, so the overlay offers no interactive handles.
        /// </summary>
        protected override void PopulateGrippers()
        {
            try
            {
                this.ClearGrippers();
            }
            catch (Exception error)
            {
                this.LogError(error);
            }
        }

        #endregion
        /// <summary>
        /// Converts a data-space point to render coordinates relative to the origin stored by
        /// DoInvalidate. Example: if (3, 110) renders at (300, 60) and the origin is (40, 25), the
        /// result is (260, 35). On failure it logs the error and returns (0, 0).
        /// </summary>
        internal Point GetPointRenderPosition(Point point)
        {
            try
            {
                // Calls the base class overload that takes a DataPoint; this Point overload only
                // adds the offset subtraction.
                var pathcoor = this.GetPointRenderPosition(new DataPoint<double, double>(point.X, point.Y));
                var location = new Point(pathcoor.X - this._xOffset, pathcoor.Y - this._yOffset);
                return location;
            }
            catch (Exception error)
            {
                this.LogError(error);
            }
            return new Point();
        }

       

        /// <summary>
        /// Builds an open figure that starts at the first point and draws a straight line to each
        /// following point in order; an empty array fails at points[0] and yields null after
        /// logging.
        /// </summary>
        private PathFigure CreateBlock(params Point[] points)
        {
            try
            {
                var figure = new PathFigure();
                figure.StartPoint = this.GetPointRenderPosition(points[0]);
                for (int index = 1; index < points.Length; index++)
                {
                    figure.Segments.Add(new LineSegment { Point = this.GetPointRenderPosition(points[index]) });
                }
                return figure;
            }
            catch (Exception error)
            {
                this.LogError(error);
            }
            return null;
        }

        #region 'NRS048'

        /// <summary>
        /// Region factories: TextTopLeft and TextBottomRight set the label rectangle, and each
        /// Point call appends an outline corner in drawing order, all in chart data coordinates.
        /// </summary>
        private static Class CreateSwellClass()
        {
            return Class
                .Create("Swell")
                .TextTopLeft(0.02, 150)
                .TextBottomRight(3, 110)
                .Point(0.02, 150) // T1
                .Point(0.02, 110) // T2
                .Point(3, 110)  // X1
                .Point(3, 150); // X2
        }

        private static Class CreateOverVoltageClass()
        {
            return Class
                .Create("OverVoltage")
                .TextTopLeft(3, 150)
                .TextBottomRight(1000, 110)
                .Point(3, 150) // T1
                .Point(3, 110) // T2
                .Point(1000, 110)  // X1
                .Point(1000, 150); // X2
        }

        private static Class CreateYClass()
        {
            // Y traces a stepped outline, but its label rectangle covers only the first step,
            // between x 0.02 and 0.15.
            return Class
                .Create("Y")
                .TextTopLeft(0.02, 90)
                .TextBottomRight(0.15, 70)
                .Point(0.02, 90) // T1
                .Point(0.02, 70) // T2
                .Point(0.15, 70)  // X1
                .Point(0.15, 80)  // X2
                .Point(0.6, 80)  // X1
                .Point(0.6, 85)  // X2
                .Point(3, 85)  // X1
                .Point(3, 90)  // X2
                .Point(0.02, 90); // T1
        }

        private static Class CreateX1Class()
        {
            return Class
                .Create("X1")
                .TextTopLeft(0.02, 70)
                .TextBottomRight(0.15, 60)
                .Point(0.02, 70) // T1
                .Point(0.02, 60) // T2
                .Point(0.15, 60)  // X1
                .Point(0.15, 70)  // X1
                .Point(0.02, 70); // T1
        }

        private static Class CreateX2Class()
        {
            return Class
                .Create("X2")
                .TextTopLeft(0.02, 60)
                .TextBottomRight(0.15, 40)
                .Point(0.02, 60) // T1
                .Point(0.02, 40) // T2
                .Point(0.15, 40)  // X1
                .Point(0.15, 60)  // X1
                .Point(0.02, 60); // T1
        }

        private static Class CreateSClass()
        {
            return Class
                .Create("S")
                .TextTopLeft(0.15, 80)
                .TextBottomRight(0.6, 40)
                .Point(0.15, 80) // T1
                .Point(0.15, 40) // T2
                .Point(0.6, 40)  // X1
                .Point(0.6, 80)  // X1
                .Point(0.15, 80); // T1
        }

        private static Class CreateTClass()
        {
            return Class
                .Create("T")
                .TextTopLeft(0.02, 40)
                .TextBottomRight(0.6, 0)
                .Point(0.02, 40) // T1
                .Point(0.02, 0) // T2
                .Point(0.6, 0)  // X1
                .Point(0.6, 40)  // X1
                .Point(0.02, 40); // T1
        }

        private static Class CreateZ1Class()
        {
            return Class
                .Create("Z1")
                .TextTopLeft(0.5, 85)
                .TextBottomRight(3, 70)
                .Point(0.6, 85) // T1
                .Point(0.6, 70) // T2
                .Point(3, 70)  // X1
                .Point(3, 85)  // X2
                .Point(0.6, 85); // T1
        }

        private static Class CreateZ2Class()
        {
            return Class
                .Create("Z2")
                .TextTopLeft(0.5, 70)
                .TextBottomRight(3, 0)
                .Point(0.6, 70) // T1
                .Point(0.6, 0) // T2
                .Point(3, 0)  // X1
                .Point(3, 70)  // X2
                .Point(0.6, 70); // T1
        }

        private static Class CreateUnderVoltageClass()
        {
            return Class
                .Create("Under Voltage")
                .TextTopLeft(3, 90)
                .TextBottomRight(1000, 10)
                .Point(3, 90) // T1
                .Point(3, 10) // T2
                .Point(1000, 10)  // X1
                .Point(1000, 90)  // X2
                .Point(3, 90); // T1
        }

        private static Class CreateInteruptionClass()
        {
            return Class
                .Create("Interruption")
                .TextTopLeft(3, 10)
                .TextBottomRight(1000, 0)
                .Point(3, 10) // T1
                .Point(3, 0) // T2
                .Point(1000, 0)  // X1
                .Point(1000, 10)  // X2
                .Point(3, 10); // T1
        }

        #endregion
        /// <summary>
        /// Logs every caught exception at Fatal level with its message; the outer class's catch
        /// blocks route through here.
        /// </summary>
        public void LogError(Exception err)
        {
            Logger.Log(err, LogLevel.Fatal, err.Message);
        }

        #region Nested Types

        /// <summary>
        /// One labelled region: outline corners and a label rectangle, both held in data
        /// coordinates and converted to render coordinates only when DoInvalidate runs.
        /// </summary>
        public class Class
        {
            #region Fields

            /// <summary>
            /// Outline corners in drawing order; CreateOutline needs at least one.
            /// </summary>
            private IList<Point> _borderBounds;

            private Point _textTopLeft;
            private Point _textBottomRight;

            private Label _text;

            #endregion
            #region Constructors and Destructors

            public Class(string text)
            {
                this._borderBounds = new List<Point>();

                // The label text is centred, and the label ignores hit testing just like the
                // canvas.
                this._text = new Label {FontSize = 10};
                this._text.Content = text;
                this._text.HorizontalAlignment = HorizontalAlignment.Center;
                this._text.VerticalAlignment = VerticalAlignment.Center;
                this._text.IsHitTestVisible = false;
            }

            /// <summary>
            /// Entry point for the fluent chain; it returns null after logging if construction
            /// fails.
            /// </summary>
            public static Class Create(string text)
            {
                try
                {
                    return new Class(text);
                }
                catch (Exception error)
                {
                    Logger.Log(error, LogLevel.Fatal, error.Message);
                }
                return null;
            }

            #endregion
            #region Public Properties

            public Label Description
            {
                get
                {
                    return this._text;
                }
            }

            #endregion
            #region Public Methods

            /// <summary>
            /// Each builder method stores its value and returns the same instance so that calls can
            /// be chained.
            /// </summary>
            public Class TextTopLeft(double x, double y)
            {
                try
                {
                    this._textTopLeft = new Point(x, y);
                    return this;
                }
                catch (Exception error)
                {
                    Logger.Log(error, LogLevel.Fatal, error.Message);
                }
                return null;
            }

            public Class TextBottomRight(double x, double y)
            {
                try
                {
                    this._textBottomRight = new Point(x, y);
                    return this;
                }
                catch (Exception error)
                {
                    Logger.Log(error, LogLevel.Fatal, error.Message);
                }
                return null;
            }

            /// <summary>
            /// Appends rather than replaces, so call order sets the outline's drawing order.
            /// </summary>
            public Class Point(double x, double y)
            {
                try
                {
                    this._borderBounds.Add(new Point(x, y));
                    return this;
                }
                catch (Exception error)
                {
                    Logger.Log(error, LogLevel.Fatal, error.Message);
                }
                return null;
            }

            /// <summary>
            /// Places the label at the render position of TextTopLeft and sizes it to reach
            /// TextBottomRight, then returns the outline figure. The owner's origin must already be
            /// set, and the owner calls this only after computing it.
            /// </summary>
            public PathFigure DoInvalidate(NRS048ScatterPlotAnnotation owner)
            {
                try
                {
                    var topLeftPoint = owner.GetPointRenderPosition(this._textTopLeft);
                    var bottomRightPoint = owner.GetPointRenderPosition(this._textBottomRight);

                    this._text.SetValue(Canvas.LeftProperty, topLeftPoint.X);
                    this._text.SetValue(Canvas.TopProperty, topLeftPoint.Y);

                    // Assumes the top-left data point renders above and to the left of the
                    // bottom-right one. Example: Swell uses y 150 for the top and 110 for the
                    // bottom, so the higher value must render with the smaller Y for the height to
                    // be positive.
                    this._text.Height = bottomRightPoint.Y - topLeftPoint.Y;
                    this._text.Width = bottomRightPoint.X - topLeftPoint.X;

                    return this.CreateOutline(owner);
                }
                catch (Exception error)
                {
                    Logger.Log(error, LogLevel.Fatal, error.Message);
                }
                return null;
            }

            #endregion
            private PathFigure CreateOutline(NRS048ScatterPlotAnnotation owner)
            {
                try
                {
                    var figure = new PathFigure();
                    // Starts at the first stored corner and joins each next corner with a straight
                    // segment; the figure is not explicitly closed, so a region's outline closes
                    // only when its last corner repeats the first.
                    figure.StartPoint = owner.GetPointRenderPosition(this._borderBounds[0]);
                    for (int index = 1; index < this._borderBounds.Count; index++)
                    {
                        figure.Segments.Add(new LineSegment { Point = owner.GetPointRenderPosition(this._borderBounds[index]) });
                    }
                    return figure;
                }
                catch (Exception error)
                {
                    Logger.Log(error, LogLevel.Fatal, error.Message);
                }
                return null;
            }
        }

        #endregion
    }
}
