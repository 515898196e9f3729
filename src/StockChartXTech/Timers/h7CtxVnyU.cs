using System;
using System.Collections.Generic;

namespace StockChartXTech.Timers
{
    /// <summary>
    /// Maps string keys to timers that run an action after a locked time span; each key may be
    /// registered only once.
    /// </summary>
    internal class DelayedActionRegistry
    {
        private readonly Dictionary<string, DelayedActionTimer> _dictTimers;
        public DelayedActionRegistry()
        {
            _dictTimers = new Dictionary<string, DelayedActionTimer>();
        }
        /// <summary>
        /// Throws ArgumentException on a duplicate key instead of replacing the existing timer.
        /// </summary>
        public void AddToDictTimers(string keyOFV, Action processAction, int lockedTimeSpan)
        {
            if (_dictTimers.ContainsKey(keyOFV))
                throw new ArgumentException("_dictTimers has the key already");

            _dictTimers[keyOFV] = new DelayedActionTimer(processAction, lockedTimeSpan);
        }
        /// <summary>
        /// Unknown keys are ignored. This passes false to SetDisable, and EnableChanged passes
        /// true; callers depend on that mapping.
        /// </summary>
        public void DisableChanged(string keyOFV)
        {
            if (!_dictTimers.ContainsKey(keyOFV))
                return;
            _dictTimers[keyOFV].SetDisable(false);
        }
        public void EnableChanged(string keyOFV)
        {
            if (!_dictTimers.ContainsKey(keyOFV))
                return;
            _dictTimers[keyOFV].SetDisable(true);
        }
    }
}
namespace StockChartXTech.Extensions
{
    /// <summary>
    /// Corner, edge-centre and centre points of an ellipse's bounding box in canvas coordinates,
    /// built from Canvas.Left/Top plus the actual size; the results are NaN when Left or Top are
    /// unset.
    /// </summary>
    static class EllipseExtensions
    {
        public static System.Windows.Point GetLT(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle), System.Windows.Controls.Canvas.GetTop(rectangle));
        }
        public static System.Windows.Point GetRT(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth, System.Windows.Controls.Canvas.GetTop(rectangle));
        }
        public static System.Windows.Point GetLB(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle), System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight);
        }
        public static System.Windows.Point GetRB(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth, System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight);
        }
        public static System.Windows.Point GetCT(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth / 2, System.Windows.Controls.Canvas.GetTop(rectangle));
        }
        public static System.Windows.Point GetCB(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth / 2, System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight);
        }
        public static System.Windows.Point GetLC(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle), System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight / 2);
        }
        public static System.Windows.Point GetRC(this System.Windows.Shapes.Ellipse rectangle)
        {
            return new System.Windows.Point(System.Windows.Controls.Canvas.GetLeft(rectangle) + rectangle.ActualWidth, System.Windows.Controls.Canvas.GetTop(rectangle) + rectangle.ActualHeight / 2);
        }
    }
}
