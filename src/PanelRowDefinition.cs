/*
 * Holds two integer constants and small generic helpers that set an element's z-index or grid
 * column, request a redraw of an element, or convert a reference-typed value to double.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
{
    public static class PanelRowDefinition
    {
        public const int ToolBar = 0;

        public const int Main = 1;

        internal static void ApplyIndex<T0>(T0 element, int index, short selector, int key)
        where T0 : UIElement
        {
            // The case comes from selector XOR key minus 106. An XOR result of 106 sets the
            // z-index, 107 sets the grid column, and any other result leaves the element
            // unchanged.
            switch ((selector ^ key) - 106)
            {
                case 0:
                    Panel.SetZIndex(element, index);
                    break;
                case 1:
                    Grid.SetColumn(element, index);
                    break;
            }
        }

        internal static void Invalidate<T0>(T0 element, int selector, int key)
        where T0 : UIElement
        {
            element.InvalidateVisual();
        }

        internal static double ToDouble<T0>(T0 value, char selector, short key) where T0 : class
        {
            // A null value converts to 0.
            double num = System.Convert.ToDouble(value); 
            return num;
        }
    }
}
