/*
 * Draws a fixed grid of labelled rectangular regions over a chart. Each region is given in chart
 * data coordinates, with a seconds range on x and a v range on y. The constructor builds one
 * canvas holding a single black outline path and one label per region. DoInvalidate first stores
 * the render position of the data point (0.01, 120) as an offset. It then asks each region to
 * place its label and return its outline figure, and combines those figures into one geometry.
 * Regions convert their points through the annotation's GetPointRenderPosition, so the offsets
 * must be set before any region is invalidated.
 */
using Osprey.Common.Log.Silverlight;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using Visiblox.Charts;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Osprey.Light.Client.Features.EventViewer
{
	/// <summary>
	/// Chart annotation whose AnnotationElement is a canvas holding the outline path and one label
	/// per region.
	/// </summary>
	public class EN501602010ScatterPlotAnnotation : AnnotationBase
    {
		#region Private Members

		/// <summary>
		/// Hit testing is turned off on this canvas, so it does not catch mouse input meant for the
		/// chart underneath.
		/// </summary>
		private System.Windows.Controls.Canvas _canvas;
		private Path _path;

		/// <summary>
		/// Regions in drawing order; the same order decides the order of label children and of
		/// figures in the geometry.
		/// </summary>
		private IList<Class> _classes;
		/// <summary>
		/// Render offsets, subtracted from every converted point. They stay 0 until the first
		/// DoInvalidate.
		/// </summary>
		private double _xOffset;
		private double _yOffset;

		#endregion

		#region Constructors/Destructor

		public EN501602010ScatterPlotAnnotation()
		{
			try
			{
				_canvas = new System.Windows.Controls.Canvas();
				_path = new Path();

				// The path is added before the labels, so with equal z-order the labels draw on
				// top of the outlines.
				_canvas.Children.Add(_path);
				_canvas.IsHitTestVisible = false;

				_path.StrokeThickness = .5d;
				_path.Stroke = new SolidColorBrush(Colors.Black);

				// The S rows pass drawTopLine false, so their outline is open at the top. For
				// example, S1 runs (0.01,150), (0.01,120), (0.5,120), (0.5,150), giving the left,
				// bottom and right edges only. The last five regions have empty text and show only
				// their outlines.
				_classes = new List<Class>
				{
					CreateClass("S1", 120d, 150d, .01d, .5d, false),
					CreateClass("S2", 120d, 150d, .5d, 5d, false),
					CreateClass("S3", 120d, 150d, 5d, 60d, false),

					CreateClass("T1", 110d, 120d, .01d, .5d),
					CreateClass("T2", 110d, 120d, .5d, 5d),
					CreateClass("T3", 110d, 120d, 5d, 60d),

					CreateClass("A1", 80d, 90d, .01d, .2d),
					CreateClass("A2", 80d, 90d, .2d, .5d),
					CreateClass("A3", 80d, 90d, .5d, 1d),
					CreateClass("A4", 80d, 90d, 1d, 5d),
					CreateClass("A5", 80d, 90d, 5d, 60d),

					CreateClass("B1", 70d, 80d, .01d, .2d),
					CreateClass("B2", 70d, 80d, .2d, .5d),
					CreateClass("B3", 70d, 80d, .5d, 1d),
					CreateClass("B4", 70d, 80d, 1d, 5d),
					CreateClass("B5", 70d, 80d, 5d, 60d),

					CreateClass("C1", 40d, 70d, .01d, .2d),
					CreateClass("C2", 40d, 70d, .2d, .5d),
					CreateClass("C3", 40d, 70d, .5d, 1d),
					CreateClass("C4", 40d, 70d, 1d, 5d),
					CreateClass("C5", 40d, 70d, 5d, 60d),

					CreateClass("D1", 5d, 40d, .01d, .2d),
					CreateClass("D2", 5d, 40d, .2d, .5d),
					CreateClass("D3", 5d, 40d, .5d, 1d),
					CreateClass("D4", 5d, 40d, 1d, 5d),
					CreateClass("D5", 5d, 40d, 5d, 60d),

					CreateClass("", 0d, 5d, .01d, .2d),
					CreateClass("", 0d, 5d, .2d, .5d),
					CreateClass("", 0d, 5d, .5d, 1d),
					CreateClass("", 0d, 5d, 1d, 5d),
					CreateClass("", 0d, 5d, 5d, 60d)
				};

                foreach (Class classification in _classes)
				{
					_canvas.Children.Add(classification.Description);
				}

				AnnotationElement = _canvas;
			}
			catch (Exception ex)
			{
				// If construction fails, the error is only logged, and AnnotationElement may be
				// left unset.
				LogError(ex);
			}
		}

		#endregion

		#region Public Methods

		public override void DoInvalidate()
		{
			try
			{
				double xOffset, yOffset;
				// The data point (0.01 s, 120) becomes the canvas origin. Every render position is
				// shifted by this offset, so that corner draws at (0,0) and anything left of or
				// above it gets negative coordinates. The previous offsets are cleared first, so
				// the corner is taken at its plain render position.
				_xOffset = 0;
				_yOffset = 0;
				Point topLeft = GetPointRenderPosition(new Point(0.01, 120d));
				xOffset = topLeft.X;
				yOffset = topLeft.Y;

				_xOffset = xOffset;
				_yOffset = yOffset;

				// The canvas is pinned at (0,0) and resized to the annotation's actual size on
				// every invalidation.
				_canvas.SetValue(System.Windows.Controls.Canvas.LeftProperty, 0d);
				_canvas.SetValue(System.Windows.Controls.Canvas.TopProperty, 0d);
				_canvas.Height = ActualHeight;
				_canvas.Width = ActualWidth;

				PathGeometry geometry = new PathGeometry();

				foreach (Class classification in _classes)
				{
					// Each call also moves that region's label, so labels and outlines are
					// refreshed in the same pass.
					geometry.Figures.Add(classification.DoInvalidate(this));
				}

				_path.Data = geometry;
			}
			catch (Exception ex)
			{
				LogError(ex);
			}
		}

		/// <summary>
		/// Only clears the grippers, so the annotation offers no handles for dragging or resizing.
		/// </summary>
		protected override void PopulateGrippers()
		{
			try
			{
				ClearGrippers();
			}
			catch (Exception ex)
			{
				LogError(ex);
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Converts a data point to a pixel position relative to the stored offsets. For example,
		/// if (0.01,120) renders at (50,30) and a point renders at (150,80), the result is
		/// (100,50). On error it logs and returns (0,0).
		/// </summary>
		internal Point GetPointRenderPosition(Point point)
		{
			Point retVal;

			try
			{
				Point result = base.GetPointRenderPosition(new DataPoint<double, double>(point.X, point.Y));

				retVal = new Point(result.X - _xOffset, result.Y - _yOffset);
			}
			catch (Exception ex)
			{
				LogError(ex);
				retVal = new Point();
			}

			return retVal;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Builds an open figure that starts at the first point and draws lines through the rest.
		/// An empty array fails on points[0], which is logged, and the method returns null.
		/// </summary>
		private PathFigure CreateBlock(params Point[] points)
		{
			PathFigure retVal;

			try
			{
				retVal = new PathFigure();
				retVal.StartPoint = GetPointRenderPosition(points[0]);

				for (int i = 1; i < points.Length; i++)
				{
					retVal.Segments.Add(new LineSegment { Point = GetPointRenderPosition(points[i]) });
				}
			}
			catch (Exception ex)
			{
				LogError(ex);
				retVal = null;
			}

			return retVal;
		}

		/// <summary>
		/// The label box spans the whole region, from (secsMin,vMax) to (secsMax,vMin). The border
		/// goes top-left, bottom-left, bottom-right, top-right, and goes back to top-left only when
		/// drawTopLine is true. For example, A1 becomes the closed box (0.01,90), (0.01,80),
		/// (0.2,80), (0.2,90), (0.01,90).
		/// </summary>
		private static Class CreateClass(string name, double vMin, double vMax, double secsMin, double secsMax, bool drawTopLine = true)
		{
			Class retVal = null;

			retVal = Class.Create(name)
								.TextTopLeft(secsMin, vMax)
								.TextBottomRight(secsMax, vMin)
								.Point(secsMin, vMax)
								.Point(secsMin, vMin)
								.Point(secsMax, vMin)
								.Point(secsMax, vMax);
			if (drawTopLine)
			{
				retVal = retVal.Point(secsMin, vMax);
			}

			return retVal;
		}

		/// <summary>
		/// Helper method for logging errors.
		/// </summary>
		public void LogError(Exception err)
		{
			// The exception's own message is used as the log text.
			Logger.Log(err, LogLevel.Error, err.Message);
		}

		#endregion

		#region Nested

		/// <summary>
		/// One labelled region. Its chained builder methods return this, or null if they fail, so
		/// one failure turns the rest of the chain into calls on null.
		/// </summary>
		public class Class
		{
			#region Private members

			/// <summary>
			/// Border points in drawing order; the first is the figure's start point.
			/// </summary>
			private IList<Point> _borderBounds;
			private Point _textTopLeft;
			private Point _textBottomRight;
			private Label _text;

			#endregion

			#region Constructors/Destructor

			public Class(string text)
			{
				_borderBounds = new List<Point>();
				_text = new Label();
				_text.FontSize = 10d;
				_text.Content = text;
				_text.HorizontalAlignment = HorizontalAlignment.Center;
				_text.VerticalAlignment = VerticalAlignment.Center;
				_text.IsHitTestVisible = false;
			}

			#endregion

			#region Public Methods

			public static Class Create(string text)
			{
				Class retVal;

				try
				{
					retVal = new Class(text);
				}
				catch (Exception ex)
				{
					Logger.Log(ex, LogLevel.Error, ex.Message);
					retVal = null;
				}

				return retVal;
			}

			public Class TextTopLeft(double x, double y)
			{
				Class retVal;

				try
				{
					_textTopLeft = new Point(x, y);

					retVal = this;
				}
				catch (Exception ex)
				{
					Logger.Log(ex, LogLevel.Error, ex.Message);
					retVal = null;
				}

				return retVal;
			}

			public Class TextBottomRight(double x, double y)
			{
				Class retVal;

				try
				{
					_textBottomRight = new Point(x, y);

					retVal = this;
				}
				catch (Exception ex)
				{
					Logger.Log(ex, LogLevel.Error, ex.Message);
					retVal = null;
				}

				return retVal;
			}

			/// <summary>
			/// Appends one border point, so the order of calls sets the outline's path.
			/// </summary>
			public Class Point(double x, double y)
			{
				Class retVal;

				try
				{
					_borderBounds.Add(new Point(x, y));

					retVal = this;
				}
				catch (Exception ex)
				{
					Logger.Log(ex, LogLevel.Error, ex.Message);
					retVal = null;
				}

				return retVal;
			}

			/// <summary>
			/// Places the label at the render position of its top-left corner and sizes it to reach
			/// the bottom-right corner. Height and Width come out positive only when that corner
			/// renders below and to the right of the top-left.
			/// </summary>
			public PathFigure DoInvalidate(EN501602010ScatterPlotAnnotation owner)
			{
				Point textTopLeft, textBottomRight;
				PathFigure retVal;

				try
				{
					textTopLeft = owner.GetPointRenderPosition(_textTopLeft);
					textBottomRight = owner.GetPointRenderPosition(_textBottomRight);

					_text.SetValue(System.Windows.Controls.Canvas.LeftProperty, textTopLeft.X);
					_text.SetValue(System.Windows.Controls.Canvas.TopProperty, textTopLeft.Y);
					_text.Height = textBottomRight.Y - textTopLeft.Y;
					_text.Width = textBottomRight.X - textTopLeft.X;

					retVal = CreateOutline(owner);
				}
				catch (Exception ex)
				{
					Logger.Log(ex, LogLevel.Error, ex.Message);
					retVal = null;
				}

				return retVal;
			}

			#endregion

			#region Private Methods

			/// <summary>
			/// With no border points, _borderBounds[0] fails; the error is logged and null is
			/// returned.
			/// </summary>
			private PathFigure CreateOutline(EN501602010ScatterPlotAnnotation owner)
			{
				PathFigure retVal;

				try
				{
					retVal = new PathFigure();
					retVal.StartPoint = owner.GetPointRenderPosition(_borderBounds[0]);

					for (int i = 1; i < _borderBounds.Count; i++)
					{
						retVal.Segments.Add(new LineSegment { Point = owner.GetPointRenderPosition(_borderBounds[i]) });
					}
				}
				catch (Exception ex)
				{
					Logger.Log(ex, LogLevel.Error, ex.Message);
					retVal = null;
				}

				return retVal;
			}

			#endregion

			#region Public Properties

			/// <summary>
			/// The label that the owning annotation adds to its canvas in the constructor.
			/// </summary>
			public Label Description
			{
				get { return _text; }
			}

			#endregion
		}

		#endregion
	}

}
