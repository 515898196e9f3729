using System.Linq;
using JalvaDor.PriceStyles;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;

namespace JalvaDor.PaintObjects
{
    /// <summary>
    /// This is needed to enable events to bubble up from the apparently transparent region
    /// of a <see cref="Canvas"/>. This class overrides OnPreviewMouseDown event and then perform
    /// a hit test, which effectively colors transparent region and thus enable event to bubble up.
    /// This is the only work around available, so do not change until WPF provides some way.
    /// </summary>
    public partial class ExtendableCanvas : Canvas
    {
        #region Private Data

        private double _hitArea = 3;

        #endregion Private Data

        #region Public Properties
        private FrameworkElement _visualHit;

        /// <summary>
        /// Gets or sets hit visual in a hittest
        /// </summary>
        public FrameworkElement VisualHit
        {
            get { return _visualHit; }
            private set { _visualHit = value; }
        }


        public double HitArea
        {
            get { return _hitArea; }
            set { _hitArea = value; }
        }

        #endregion Public Properties

        #region Overriders


        /// <summary>
        /// Hittest filter helps in including or excluding objects from hittest. In this case, all the objects types,
        /// which are not derived from <see cref="UIElement"/> are not included.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public HitTestFilterBehavior HitTestFilter(DependencyObject o)
        {
            // Only ExtendableCanvas instances are tested themselves; every other element and its
            // whole subtree is skipped. This filter is never passed to the hit test in
            // OnPreviewMouseDown, which runs with a null filter.
            if (o.GetType() != typeof(ExtendableCanvas))
            {
                return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
            }
            return HitTestFilterBehavior.Continue;
        }

        /// <summary>
        /// The first visual under the hit ellipse that sits inside a Chart ends the test and
        /// becomes VisualHit. Visuals that are not FrameworkElements, or lie outside a Chart, let
        /// the search go on.
        /// </summary>
        public HitTestResultBehavior HitTestCallback(HitTestResult result)
        {
            FrameworkElement element = result.VisualHit as FrameworkElement;
            if (element != null)
            {
                if (element.GetAncestor<StockChartX>() != null)
                {
                    VisualHit = element;
                    return HitTestResultBehavior.Stop;
                }
                return HitTestResultBehavior.Continue;
            }
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// The original source wins when it lies inside a Chart and is not the canvas itself (a press
        /// on the bare canvas looks around the pointer for a shape). Otherwise the routed source is
        /// used only if it carries a Tag. Null means neither qualifies and a geometric hit test is
        /// needed.
        /// </summary>
        FrameworkElement GetOriginalTagSource(MouseButtonEventArgs e)
        {
            object source = e.OriginalSource as FrameworkElement;
            object actualSource = e.Source as FrameworkElement;
            
            if (source is FrameworkElement && source != this)
            {
                if (((FrameworkElement)source).GetAncestor<StockChartX>() != null)
                {
                    return source as FrameworkElement;
                }
            }

            if (actualSource is FrameworkElement && (((FrameworkElement)actualSource).Tag != null))
            {
                return actualSource as FrameworkElement;
            }

            return null;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // VisualHit is reset on every press, so a stale element from an earlier click is never
            // reused.
            VisualHit = GetOriginalTagSource(e);

            if (VisualHit == null)
            {
                Point pt = e.GetPosition(this);
                // A circle of radius HitArea around the pointer lets presses that land just beside
                // a thin line still find it. With the default of 3 the circle is 6 units across.
                Geometry hitArea = new EllipseGeometry(pt, _hitArea, _hitArea);                
                VisualTreeHelper.HitTest(this, null, new HitTestResultCallback(HitTestCallback), new GeometryHitTestParameters(hitArea as EllipseGeometry));
            }
            // VisualHit falls back to this canvas, so it is never null past this point.
            if(VisualHit == null)
            {
                VisualHit = this;
            }
            //For Labels
            if (VisualHit.IsVisible == false)
            {
                VisualHit = this;
            }

            // This calls the left-button preview handler rather than base.OnPreviewMouseDown,
            // whatever button was pressed.
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            if (visualAdded != null)
            {
                UIElement element = visualAdded as UIElement;

                if (element != null)
                {
                    // The exact type is checked, so classes derived from Line are not switched to
                    // aliased edges.
                    if (element.GetType() == typeof (Line))
                    {
                        RenderOptions.SetEdgeMode(visualAdded, EdgeMode.Aliased);
                    }
                }
            }
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        }

        #endregion Overriders
    }
}
