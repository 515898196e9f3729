/*
 * Draws a horizontal ray at height Y that runs from the shape's X position out to MaximumXPixel,
 * rebuilding the shared _geometry each time DefiningGeometry is read. OnRender lets the base shape
 * draw first, then overlays the price label placed by GetLabelPosition.
 */
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
	/// <summary>
	/// Render ray cast to the right of specified point.
	/// </summary>
	public class LineRight : SinglePointShape
	{
		#region Fields

		/// <summary>
		/// Registered with AffectsRender, so moving the price label triggers a new render pass; it
		/// defaults to Bottom.
		/// </summary>
		public static readonly DependencyProperty HorizontalPricePositionProperty =
			DependencyProperty.Register("HorizontalPricePosition", typeof (HorizontalPosition), typeof (LineRight),
			                            new FrameworkPropertyMetadata(HorizontalPosition.Bottom,
			                                                          FrameworkPropertyMetadataOptions.AffectsRender));

		#endregion

		#region Computed Geometry

		protected override Geometry DefiningGeometry
		{
			get
			{
				Point startPoint;
				var endPoint = new Point();

				// The same geometry object is reused, so it is emptied before each rebuild to hold
				// only the current segment.
				_geometry.Clear();

				// An X of zero or less pins the start to the left edge, so X = -15 yields a ray
				// from (0, Y) to (MaximumXPixel, Y).
				if (X > 0)
				{
					startPoint = new Point(X, Y);
					endPoint = new Point(MaximumXPixel, Y);
				}
				else
				{
					startPoint = new Point(0, Y);
					endPoint = new Point(MaximumXPixel, Y);
				}

				using (StreamGeometryContext ctx = _geometry.Open())
				{
					ctx.BeginFigure(startPoint, true, false);
					ctx.LineTo(endPoint, true, false);
				}

				return _geometry;
			}
		}

		#endregion

		#region Properties

		public HorizontalPosition HorizontalPricePosition
		{
			get { return (HorizontalPosition) GetValue(HorizontalPricePositionProperty); }
			set { SetValue(HorizontalPricePositionProperty, value); }
		}

		#endregion

		#region Methods

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			if (!PriceVisible) return;

			FormattedText text = CreateFormattedText(PriceFormatted);
			drawingContext.DrawSelectionText(text, GetLabelPosition(HorizontalPricePosition, text));
		}

		#endregion
	}
}
