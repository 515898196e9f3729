using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor
{
    /// <summary>
    /// Represents a horizontal row of buttons (<see cref="System.Windows.Controls.Button"/>) displayed in the title bar of a 
    /// <see cref="JalvaDor.ChartPanel"/> control.
    /// </summary>    
    public class ChartPanelTitleBarButtonSet : Button
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ChartPanelTitleBarButtonSet()
        {
            // Points the default style key at this type, so the control picks up its own theme
            // style instead of the plain Button template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ChartPanelTitleBarButtonSet), new FrameworkPropertyMetadata(typeof(ChartPanelTitleBarButtonSet)));
        }            
    }
}
