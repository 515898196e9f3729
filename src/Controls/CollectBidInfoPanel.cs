/*
 * Shows a grouped-quote tooltip whose own properties carry the time, price, price change, matched
 * amount and unmatched amount. The control binds to itself, and its look comes from the default
 * style registered for its type. Each data setter raises PropertyChanged. Changing PriceChange
 * also notifies PriceBrush, which picks the owner chart's up, down or normal brush.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace JalvaDor.Controls
{
    /// <summary>  
    /// 报价分组显示的Tooltip  
    /// </summary>  
    public class CollectBidInfoPanel : System.Windows.Controls.Control, INotifyPropertyChanged
    {
        private readonly StockChartX _owner;

        public CollectBidInfoPanel(StockChartX chartX)
        {
            _owner = chartX;
            // Setting DataContext to the control itself lets bindings in its style read these
            // properties directly.
            DataContext = this;
        }

        static CollectBidInfoPanel()
        {
            // Overriding the default style key makes WPF look up the theme style keyed by this
            // type rather than the base Control style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CollectBidInfoPanel), new FrameworkPropertyMetadata(typeof(CollectBidInfoPanel)));
        }

        private double _x;
        public double X
        {
            get => _x;
            // Only code in this assembly can position the panel. Setting X or Y raises no
            // PropertyChanged.
            internal set
            {
                _x = value;
            }
        }

        private double _y;
        public double Y
        {
            get => _y;
            internal set
            {
                _y = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private DateTime _dateTime;
        public DateTime DateTime
        {
            get { return _dateTime; }
            set
            {
                _dateTime = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DateTime)));
            }
        }

        //价格
        private double _price;
        public double Price
        {
            get => _price;
            set
            {
                _price = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price)));
            }
        }

        //价格涨跌
        private double _priceChange;
        public double PriceChange
        {
            get => _priceChange;
            set
            {
                _priceChange = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PriceChange)));
                // PriceBrush has no backing field and is computed from PriceChange, so this extra
                // notification is what makes bindings re-read the brush.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PriceBrush"));
            }
        }
        public Brush PriceBrush
        {
            get
            {
                // Any value that is neither above nor below zero, including zero and NaN, falls
                // through to NormalBrush.
                if (PriceChange > 0)
                {
                    return _owner.UpBrush;
                }
                else if (PriceChange < 0)
                {
                    return _owner.DownBrush;
                }
                return _owner.NormalBrush;
            }
        }

        //已匹配价格金额
        private double _amount;
        public double Amount
        {
            get => _amount;
            set
            {
                _amount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Amount)));
            }
        }


        //未匹配价格金额
        private double _unmatchedAmount;
        public double UnmatchedAmount
        {
            get => _unmatchedAmount;
            set
            {
                _unmatchedAmount = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(UnmatchedAmount)));
            }
        }
    }
}
