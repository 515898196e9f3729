/*
 * Builds the set of ParameterType values whose fields carry PeriodParameterAttribute and exposes
 * it through PeriodParameters, which has a private setter. The static constructor runs the
 * reflection scan once, before any member of the class is first used, so callers find the set
 * already filled.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JalvaDor.Indicators.Parameters
{
    public static class IndicatorParameterHelper
    {
        static IndicatorParameterHelper()
        {
            ConfigurePeriodParametes();
        }

        private static HashSet<ParameterType> periodParameters;
        public static HashSet<ParameterType> PeriodParameters
        {
            get
            {
                return periodParameters;
            }
            private set
            {
                periodParameters = value;
            }
        }

        private static void ConfigurePeriodParametes()
        {
            PeriodParameters = new HashSet<ParameterType>();

            // GetFields with no flags returns the public fields. Unmarked ones are skipped by the
            // attribute check below before any value is read.
            var fields = typeof(ParameterType).GetFields();
            
            for (int i = 0; i < fields.Length; i++)
            {
                object field = fields[i];

                var attribute = (PeriodParameterAttribute)Attribute.GetCustomAttribute((FieldInfo)field, typeof(PeriodParameterAttribute));
                if (attribute == null)
                    continue;
                
                // A static field is read with a null target.
                var paramType = (ParameterType)((FieldInfo)field).GetValue(null);
                // The HashSet ignores duplicates, so two marked fields with the same value add
                // only one entry.
                PeriodParameters.Add(paramType);
            }
        }
    }
}
