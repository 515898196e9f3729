/*
 * Makes an IndicatorConfig expandable in a property grid by listing its ordinary properties
 * followed by one IndicatorParameterDescriptor per entry in its Parameters list. A second helper
 * suspends a control's layout depending on two numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace JalvaDor
{
        public class IndicatorObjectConverter : ExpandableObjectConverter
        {


            /// <summary>
            /// A value that is not an IndicatorConfig, or one with null Parameters, gets only the
            /// base properties.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                PropertyDescriptorCollection pdc = base.GetProperties(context, value, attributes);

                IndicatorConfig indicator = value as IndicatorConfig;

                List<IndicatorParameter> parList = indicator != null ? indicator.Parameters : null;

                // Sized for the base properties plus one slot per parameter; parameters follow the
                // base entries in list order.
                PropertyDescriptor[] parameterdescriptors = new PropertyDescriptor[pdc.Count + (parList is List<IndicatorParameter>?parList.Count:0)];
                pdc.CopyTo(parameterdescriptors, 0);

                int pdci = pdc.Count;

                if (parList != null)
                    foreach (var parameter in parList)
                        parameterdescriptors[pdci++] = new IndicatorParameterDescriptor(parameter, indicator);

                return new PropertyDescriptorCollection(parameterdescriptors);
            }

            internal static void SuspendControlLayout<T>(T control, short first, short second) where T : Control
            {
                for (int n = 0; n < 1; n++)
                {
                    // Subtraction binds tighter than XOR and the loop runs once with n 0, so
                    // SuspendLayout is called only when first XOR second equals 34.
                    switch ((second^first)-34^n)
                    {

                        case 0: control.SuspendLayout();
                            break;

                    }

                }
               
 
            }

        }
}
