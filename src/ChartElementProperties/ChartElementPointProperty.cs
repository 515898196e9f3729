/*
 * Describes a chart element property whose value is a list of points, pairing a title with a
 * PointPropertyPresenter that holds an untyped value and a plain FrameworkElement as its control.
 * Points starts as an empty list and can be replaced wholesale, and
 * InvokeSetChatElementPropertyValue hands the presenter to whatever handlers are subscribed to
 * SetChartElementPropertyValue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using JalvaDor.Controls;

namespace JalvaDor.ChartElementProperties
{
    public class ChartElementPointProperty : ChartElementPropertyBase, IChartElementProperty
    {
        private List<Point> _Points;

        public ChartElementPointProperty(String title)
            : base(title)
        {
            _Points = new List<Point>();
            _valuePresenter = new PointPropertyPresenter();
        }

        public List<Point> Points { get { return _Points; } set { _Points = value; } }
        public String Title { get { return _title; } }
        /// <summary>
        /// Returns true without inspecting the points or writing to sb, so every point list passes
        /// validation.
        /// </summary>
        public Boolean Validate(StringBuilder sb)
        {
            return true;
        }

        public IValuePresenter ValuePresenter
        {
            get { return _valuePresenter; }
        }
        public event SetChartElementPropertyValueHandler SetChartElementPropertyValue;

        public void InvokeSetChatElementPropertyValue()
        {
            // The null-conditional call does nothing when no handler is subscribed; handlers
            // receive the presenter rather than the point list.
            SetChartElementPropertyValue?.Invoke(ValuePresenter);
        }
    }

    public class PointPropertyPresenter : IValuePresenter
    { 
        private Object _Value;
        private readonly FrameworkElement _control;

        public PointPropertyPresenter()
        {
            // The control is a bare FrameworkElement with no visual content of its own.
            _control = new FrameworkElement();
        }

        public Object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public FrameworkElement Control { get { return _control; } }
    }
}
