/*
 * Draws a fixed grid of labelled rectangular regions over a Visiblox chart, each bounded in data
 * coordinates by a secs range on x and a v range on y. The constructor builds every region through
 * the fluent Class builder. It puts one shared Path and one Label per region on a canvas that
 * takes no mouse input, and assigns that canvas as the annotation's element. On each DoInvalidate
 * the annotation first sets its render offsets. It then has every region convert its corners
 * through GetPointRenderPosition, place its label and return an outline figure, and merges all
 * outlines into the single Path. Methods catch exceptions, log them at Error level and return a
 * default value instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using Visiblox.Charts;

using Logger = Osprey.Common.Log.Silverlight.Logger;
using LogLevel = Osprey.Common.Log.Silverlight.LogLevel;


namespace Osprey.Light.Client.Features.EventViewer
{
    public class EN501602010ScatterPlotAnnotation : AnnotationBase
    {

        /// <summary>
        /// Single canvas holding the outline path first and the region labels after it.
        /// </summary>
        Canvas _canvas;
        /// <summary>
        /// One path carries the outlines of all regions as separate figures of one PathGeometry, so
        /// every border shares the 0.5 black stroke.
        /// </summary>
        Path _path;

        /// <summary>
        /// Regions in creation order; DoInvalidate walks this list, so figure order in the geometry
        /// matches it.
        /// </summary>
        IList<Class> _classes;

        /// <summary>
        /// Render position of data point (0.01, 120), subtracted from every converted point; held
        /// at zero while DoInvalidate measures that reference.
        /// </summary>
        double _xOffset;
        double _yOffset;

        public EN501602010ScatterPlotAnnotation(){
            try
            {
                _canvas = new Canvas();
                _path = new Path();
                _canvas.Children.Add(_path);        
                // With hit testing off, the overlay takes no mouse input, so input reaches the
                // chart underneath.
                _canvas.IsHitTestVisible = false;
                _path.StrokeThickness = 0.5;
                _path.Stroke = new SolidColorBrush(Colors.Black);

                // Each entry spans secsMin to secsMax on x and vMin to vMax on y. Neighbouring
                // regions share edges: A1 ends at x 0.2 where A2 begins, so shared borders are
                // drawn twice. The S row passes false and leaves its top edge open. The last row
                // has empty labels, so only its outlines show.
                _classes = new List<Class>
                    {
                        CreateClass("S1", 120, 150, 0.01, 0.5, false),
                        CreateClass("S2", 120, 150, 0.5, 5, false),
                        CreateClass("S3", 120, 150, 5, 60, false), 

                        CreateClass("T1", 110, 120, 0.01, 0.5),
                        CreateClass("T2", 110, 120, 0.5, 5),
                        CreateClass("T3", 110, 120, 5, 60),

                        CreateClass("A1", 80, 90, 0.01, 0.2),
                        CreateClass("A2", 80, 90, 0.2, 0.5),
                        CreateClass("A3", 80, 90, 0.5, 1),
                        CreateClass("A4", 80, 90, 1, 5),
                        CreateClass("A5", 80, 90, 5, 60),

                        CreateClass("B1", 70, 80, 0.01, 0.2),
                        CreateClass("B2", 70, 80, 0.2, 0.5),
                        CreateClass("B3", 70, 80, 0.5, 1),
                        CreateClass("B4", 70, 80, 1, 5),
                        CreateClass("B5", 70, 80, 5, 60),

                        CreateClass("C1", 40, 70, 0.01, 0.2),
                        CreateClass("C2", 40, 70, 0.2, 0.5),
                        CreateClass("C3", 40, 70, 0.5, 1),
                        CreateClass("C4", 40, 70, 1, 5),
                        CreateClass("C5", 40, 70, 5, 60),

                        CreateClass("D1", 5, 40, 0.01, 0.2),
                        CreateClass("D2", 5, 40, 0.2, 0.5),
                        CreateClass("D3", 5, 40, 0.5, 1),
                        CreateClass("D4", 5, 40, 1, 5),
                        CreateClass("D5", 5, 40, 5, 60),

                        CreateClass("", 0, 5, 0.01, 0.2),
                        CreateClass("", 0, 5, 0.2, 0.5),
                        CreateClass("", 0, 5, 0.5, 1),
                        CreateClass("", 0, 5, 1, 5),
                        CreateClass("", 0, 5, 5, 60),
                    };

                // Labels are added after the path, so with default z-order they draw on top of the
                // outlines.
                foreach (Class @class in _classes)
                    _canvas.Children.Add(@class.Description);

                // The canvas is assigned as the annotation's element and is what the chart shows.
                AnnotationElement = _canvas;
            }
            catch (Exception err)
            {
                LogError(err);
            }
        }

        public override void DoInvalidate()
        {
            try
            {
                // The offsets are cleared first, so zero is the plain render position. The new
                // offset makes later positions relative to data point (0.01, 120).
                _xOffset = 0;
                _yOffset = 0;
                Point zero = GetPointRenderPosition(new Point(0.01, 120));
                Point x1000 = GetPointRenderPosition(new Point(1000, 0));

                // From here on GetPointRenderPosition returns positions relative to the reference.
                // If the reference renders at (40, 10), a point rendering at (100, 60) comes back
                // as (60, 50).
                _xOffset = zero.X;
                _yOffset = zero.Y;

                // Pins the canvas at 0,0 and sizes it to the annotation's current ActualWidth and
                // ActualHeight.
                _canvas.SetValue(Canvas.LeftProperty, 0.0);
                _canvas.SetValue(Canvas.TopProperty, 0.0);
                _canvas.Height = ActualHeight;
                _canvas.Width = ActualWidth;

                // A new geometry is built on every call, so outline positions from an earlier
                // layout are discarded.
                PathGeometry pathGeo = new PathGeometry();
                // Each region positions its label as a side effect before returning its outline
                // figure.
                foreach (Class @class in _classes)
                    pathGeo.Figures.Add(@class.DoInvalidate(this));

                _path.Data = pathGeo;
            }
            catch (Exception err)
            {
                LogError(err);
            }
        }

        protected override void PopulateGrippers() {
            try
            {
                // Only clears grippers and adds none, so the annotation exposes no grippers.
                ClearGrippers();
            }
            catch (Exception err)
            {
                LogError(err);
            }

        }
        /// <summary>
        /// Converts a data point through the base conversion, then subtracts the current offsets.
        /// On failure it logs and returns (0, 0).
        /// </summary>
        internal Point GetPointRenderPosition(Point point){
            try
            {
                Point pos = base.GetPointRenderPosition(new DataPoint<double, double>(point.X, point.Y));
                return new Point(pos.X - _xOffset, pos.Y - _yOffset);
            }
            catch (Exception err)
            {
                LogError(err);
            }

            return new Point();
        }


        /// <summary>
        /// Builds an open figure that starts at the first converted point and adds a straight
        /// segment to each later one. An empty array makes points[0] throw, which is logged, and
        /// null is returned.
        /// </summary>
        PathFigure CreateBlock(params Point[] points)
        {
            try
            {
                PathFigure figure = new PathFigure();
                figure.StartPoint = GetPointRenderPosition(points[0]);
                for (int i = 1; i < points.Length; i++)
                    figure.Segments.Add(new LineSegment() { Point = GetPointRenderPosition(points[i]) });

                return figure;
            }
            catch (Exception err)
            {
                LogError(err);
            }

            return null;
        }

        /// <summary>
        /// Traces top-left, bottom-left, bottom-right, top-right, then back to top-left when
        /// drawTopLine is true. Example: ("A1", 80, 90, 0.01, 0.2) gives (0.01,90), (0.01,80),
        /// (0.2,80), (0.2,90), (0.01,90). With false the last point is dropped and the top stays
        /// open. The label box uses the same top-left and bottom-right corners.
        /// </summary>
        static Class CreateClass(string name, double vMin, double vMax, double secsMin, double secsMax, bool drawTopLine = true)
        {
            Class @class = Class.Create(name)
                .TextTopLeft(secsMin, vMax)
                .TextBottomRight(secsMax, vMin)
                .Point(secsMin, vMax)
                .Point(secsMin, vMin)
                .Point(secsMax, vMin)
                .Point(secsMax, vMax);

            if (drawTopLine) @class = @class.Point(secsMin, vMax);

            return @class;
        }

        /// <summary>
        /// Shared catch handler for the annotation's own methods; the nested Class logs through
        /// Logger directly.
        /// </summary>
        public void LogError(Exception err)
        {
            Logger.Log(err, LogLevel.Error, err.Message);
        }

        /// <summary>
        /// Fluent builder for one region: each setter records a value and returns the same instance
        /// for chaining, or logs and returns null if it throws. DoInvalidate is then called on
        /// every invalidation to lay out the label and rebuild the outline.
        /// </summary>
        public class Class
        {
            /// <summary>
            /// Outline vertices in data coordinates, drawn in insertion order; CreateOutline needs
            /// at least one.
            /// </summary>
            readonly IList<Point> _borderBounds;

            /// <summary>
            /// Data-space corners of the label box, converted to render space on each invalidation.
            /// </summary>
            Point _textTopLeft;
            Point _textBottomRight;
            readonly Label _text;

            public Class(string text)
            {
                _borderBounds = new List<Point>();
                // The label is created once and reused; DoInvalidate only moves and resizes it.
                _text = new Label();
                _text.FontSize = 10;
                _text.Content = text;
                _text.HorizontalAlignment = HorizontalAlignment.Center;
                _text.VerticalAlignment = VerticalAlignment.Center;
                // Hit testing is off so labels do not intercept mouse input.
                _text.IsHitTestVisible = false;

            }

            /// <summary>
            /// Start of the fluent chain; logs and returns null if construction throws.
            /// </summary>
            public static Class Create(string text)
            {
                try
                {
                    return new Class(text);
                }
                catch (Exception err)
                {
                    Logger.Log(err, LogLevel.Error, err.Message);
                }

                return null;
            }

            public Class TextTopLeft(double x, double y)
            {
                try
                {
                    _textTopLeft = new Point(x, y);
                    return this;
                }
                catch (Exception err)
                {
                    Logger.Log(err, LogLevel.Error, err.Message);
                }

                return null;
            }

            public Class TextBottomRight(double x, double y)
            {
                try
                {
                    _textBottomRight = new Point(x, y);
                    return this;
                }
                catch (Exception err)
                {
                    Logger.Log(err, LogLevel.Error, err.Message);
                }

                return null;
            }

            /// <summary>
            /// Appends a vertex. Repeating the first vertex at the end makes the drawn border look
            /// closed.
            /// </summary>
            public Class Point(double x, double y)
            {
                try
                {
                    _borderBounds.Add(new Point(x, y));
                    return this;
                }
                catch (Exception err)
                {
                    Logger.Log(err, LogLevel.Error, err.Message);
                }

                return null;
            }

            /// <summary>
            /// Depends on the owner's offsets already being set, since owner.GetPointRenderPosition
            /// subtracts them; the owner's DoInvalidate sets them before calling this.
            /// </summary>
            public PathFigure DoInvalidate(EN501602010ScatterPlotAnnotation owner)
            {
                try
                {
                    Point textTopLeft = owner.GetPointRenderPosition(_textTopLeft);
                    Point textBottomRight = owner.GetPointRenderPosition(_textBottomRight);

                    _text.SetValue(Canvas.LeftProperty, textTopLeft.X);
                    _text.SetValue(Canvas.TopProperty, textTopLeft.Y);
                    // Label size is the difference between the two converted corners, so it
                    // follows the current axis scaling.
                    _text.Height = textBottomRight.Y - textTopLeft.Y;
                    _text.Width = textBottomRight.X - textTopLeft.X;

                    return CreateOutline(owner);
                }
                catch (Exception err)
                {
                    Logger.Log(err, LogLevel.Error, err.Message);
                }

                return null;
            }

            PathFigure CreateOutline(EN501602010ScatterPlotAnnotation owner)
            {
                try
                {
                    PathFigure figure = new PathFigure();
                    // The first vertex becomes the start point and each later one a line segment.
                    // The figure is not marked closed, so a closed border depends on the repeated
                    // first vertex.
                    figure.StartPoint = owner.GetPointRenderPosition(_borderBounds[0]);
                    for (int i = 1; i < _borderBounds.Count; i++)
                        figure.Segments.Add(new LineSegment() { Point = owner.GetPointRenderPosition(_borderBounds[i]) });

                    return figure;
                }
                catch (Exception err)
                {
                    Logger.Log(err, LogLevel.Error, err.Message);
                }

                return null;
            }

            /// <summary>
            /// Exposed so the owner can add the label to its canvas once, in its constructor.
            /// </summary>
            public Label Description
            {
                get { return _text; }
            }
        }
    }
}
