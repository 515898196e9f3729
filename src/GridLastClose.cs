/*
 * Draws one horizontal line on a chart panel's root canvas at a price level held by a ChartPoint.
 * The line's Y is bound to that point's YPixel, so setting YLastPrice or calling Update moves the
 * line with no direct drawing call. Its stroke comes from the color scheme and TryFreeze is called
 * after every assignment. Dispose removes the line from the canvas, clears its binding and drops
 * the panel and point references.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using JalvaDor.Interfaces;
using JalvaDor.PaintObjects;

namespace JalvaDor
{
    public class GridLastClose : IColorScheme, IDisposableComponent, IDisposable
    {
        private StockChartX Chart {
            get { return _chartPanel.Chart; }
        }

        public ExtendableCanvas Parent {
            get { return _chartPanel._rootCanvas; }
        }

        /// <summary>
        /// Reads and writes the price on the ChartPoint; the on-screen position follows only
        /// through the YPixel binding.
        /// </summary>
        public double YLastPrice {
            get { return _position.YPrice; }
            set {
                _position.YPrice = value;
            }
        }

        /// <summary>
        /// Only the line's visibility changes; hiding uses Collapsed, and the price and binding
        /// stay as they are.
        /// </summary>
        public bool Visible {
            get { return _lineHorizontal.Visibility == System.Windows.Visibility.Visible; }
            set { _lineHorizontal.Visibility = (value ? System.Windows.Visibility.Visible : Visibility.Collapsed); }
        }

        public Brush DefaultColor {
            get { return ResourceColorScheme.Get(ResourceColorScheme.ColorKey.GridLastClose); }
        }

        /// <summary>
        /// Always false, so the stroke set by UpdateDefaultColor is always the scheme default.
        /// </summary>
        public bool IsCustomizedColor {
            get { return false; }
        }

        private PaintObjects.LineHorizontal _lineHorizontal;

        public GridLastClose(ChartPanel panel)
        {
            _chartPanel = panel;
            // The ChartPoint must exist before CreateLineHorizontal, because the binding uses it
            // as its source.
            CreatePosition();
            CreateLineHorizontal();
        }

        public void Update()
        {
            // Works through the ChartPoint; any change reaches the line via the binding.
            _position.ForceUpdateYPrice();
        }

        public void UpdateDefaultColor()
        {
            _lineHorizontal.Stroke = DefaultColor;
            InternalUtils.TryFreeze(_lineHorizontal.Stroke);
        }

        private void CreatePosition()
        {
            _position = new LineStudies.ChartPoint(_chartPanel);
        }

        private void CreateLineHorizontal()
        {
            _lineHorizontal = new LineHorizontal { StrokeThickness = 1 };
            _lineHorizontal.Stroke = DefaultColor;
            InternalUtils.TryFreeze(_lineHorizontal.Stroke);
            Panel.SetZIndex(_lineHorizontal, ZIndexConstants.GridLast);
            Parent.Children.Add(_lineHorizontal);
            // The line's Y is bound one-way to the ChartPoint's YPixel, so moving the price level
            // moves the line without any direct call here.
            Binding binding = new Binding();
            binding.Path = new PropertyPath("YPixel");
            binding.Source = _position;
            binding.Mode = BindingMode.OneWay;
            _lineHorizontal.SetBinding(LineHorizontal.YProperty, binding);
        }

        public void Dispose()
        {
            // The flag makes repeated calls do nothing.
            if (!_disposed) {
                if (_lineHorizontal != null) {
                    if (Parent != null) {
                        Parent.Children.Remove(_lineHorizontal);
                        BindingOperations.ClearAllBindings(_lineHorizontal);
                        _lineHorizontal = null;
                    }
                }

                _chartPanel = null;
                _position = null;
                _disposed = true;
            }
        }

        #region Implement IDisposableComponent

        private ChartPanel _chartPanel;
        private LineStudies.ChartPoint _position;
        private bool _disposed;

        public bool Disposed
        {
            get { return _disposed; }
        }

        #endregion
    }
}
