/*
 * Supplies the info panel row captioned "Current Bar:", whose value is the record index under the
 * cursor. Value is recomputed on each read: the inherited info panel's reverse-X position is
 * offset by the chart's first visible record. The caption and foreground brush are fields set in
 * the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Runtime.CompilerServices;

namespace JalvaDor
{
    class CurrentBarInfoPanelItem : InfoPanelItem
    {
        private ChartPanel _panel;
        private Brush _foreColor;
        private string _caption;

        public ChartPanel Panel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _panel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _panel = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurrentBarInfoPanelItem(ChartPanel panel)
        {
            _caption = "Current Bar:";

            Panel = panel;

            // The brush is read only once, here, so a later change to the chart's
            // InfoPanelValuesForeground reaches this item only if ForeColor is set; panel and its
            // Chart must be non-null or this line throws.
            _foreColor = this.Panel.Chart.InfoPanelValuesForeground;
        }
        
        public override string Caption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _caption;
            }
        }

        public override string Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int infoBarNumber = _infoPanel.GetReverseX();

                // A negative position is shown as "NaN" instead of an index.
                if (infoBarNumber < 0)
                    return "NaN";

                // Turns the position within the visible range into a chart-wide record index; for
                // example, position 3 with FirstVisibleRecord 100 gives "103".
                return (infoBarNumber + Panel.Chart.FirstVisibleRecord).ToString();
            }
        }

        public override System.Windows.Media.Brush ForeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _foreColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _foreColor = value;
            }
        }
    }
    
}
