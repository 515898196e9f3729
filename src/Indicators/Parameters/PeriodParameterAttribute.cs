/*
 * Marker attribute with no data. Fields of ParameterType that carry it are collected into
 * IndicatorParameterHelper.PeriodParameters.
 */
using System;

namespace JalvaDor.Indicators.Parameters
{
    public class PeriodParameterAttribute : Attribute
    {
        public PeriodParameterAttribute()
        {
        }
    }
}
