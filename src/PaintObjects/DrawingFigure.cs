/*
 * A DrawingVisual whose hit testing can be switched off. While IsHitTestVisible is false, both the
 * point and the geometry HitTestCore overrides return null, so hit tests pass over it; otherwise
 * they defer to the DrawingVisual base behaviour.
 */
namespace JalvaDor.PaintObjects
{
	using System.Windows.Media;

	public class DrawingFigure : DrawingVisual
	{
		private DataBindingExtensions.Ⴍ _hitTestState;

		public bool IsHitTestVisible
		{
			get
			{
				return this._hitTestState.Ⴅ;
			}
			set
			{
				this._hitTestState.Ⴅ = value;
			}
		}

		public DrawingFigure()
		{
		}

		protected override GeometryHitTestResult HitTestCore(GeometryHitTestParameters hitTestParameters)
		{
			if (!this.IsHitTestVisible)
			{
				return null;
			}
			return base.HitTestCore(hitTestParameters);
		}

		protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
		{
			if (!this.IsHitTestVisible)
			{
				return null;
			}
			return base.HitTestCore(hitTestParameters);
		}
	}
}
