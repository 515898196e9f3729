/*
 * Attribute carrying one flag, IsPropertyChartTemplate, which stays false unless set through the
 * property or the bool constructor.
 */
using System;

namespace JalvaDor.Serialization
{
    public class ChartTemplateAttribute : Attribute
    {
        private bool _isPropertyChartTemplate;
        public bool IsPropertyChartTemplate
        {
            get { return _isPropertyChartTemplate; }
            set { _isPropertyChartTemplate = value; }
        }
        /// <summary>
        /// Leaves the flag at its default of false.
        /// </summary>
        public ChartTemplateAttribute()
        {
        }

        public ChartTemplateAttribute(bool isPropertyChartTemplate)
        {
            IsPropertyChartTemplate = isPropertyChartTemplate;
        }
    }
}
