/*
 * Fills a candle info panel's text blocks from a list of caption/value items and shows or hides
 * its optional rows. Update first sets the name row from isShowName, then sets the amount and
 * quota rows from which captions are present and from the owner chart's flag. It then copies each
 * known caption's value into its text block. Numeric amount and quota values pass through
 * SwitchValueFormat, which scales them to 万 or 亿 units and uses the owner chart's placeholder text
 * for zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JalvaDor.Controls
{
    /// <summary>
    /// CandlesInfoPanelContent.xaml 的交互逻辑
    /// </summary>
    public partial class CandlesInfoPanelContent : ContentControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The owner chart supplies the IsShowCandlesInfoAmount flag and the NullDisplayString used
        /// for zero values.
        /// </summary>
        private StockChartX _chartX;

        public CandlesInfoPanelContent(StockChartX chartX)
        {
            InitializeComponent();
            _chartX = chartX;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// chartIndex is read only when isShowName is true, so it must be non-null in that case. A
        /// text block whose caption is absent from items keeps its previous text, because nothing
        /// clears it. If a caption appears twice, the later item wins.
        /// </summary>
        internal void Update(List<CandlesInfoPanelItem> items, bool isShowName, VarietyInfo chartIndex)
        {
            if (isShowName)
            {
                txtName.Text = chartIndex.Name;
                txtName.Visibility = Visibility.Visible;
            }
            else
            {
                txtName.Visibility = Visibility.Collapsed;
            }

            //注释逻辑，分时箱点信息面板，有时候只有5个数据，
            //为了保证显示效果，如果是只有5，则不显示成交对应的相关Item
            if (items.Count() == 5)
            {
                txtAmount.Visibility = Visibility.Collapsed;
                txtAmountTitle.Visibility = Visibility.Collapsed;
                txtQuota.Visibility = Visibility.Collapsed;
                txtQuoteTitle.Visibility = Visibility.Collapsed;
            }
            else
            {
                txtAmount.Visibility = Visibility.Visible;
                txtAmountTitle.Visibility = Visibility.Visible;
                txtQuota.Visibility = Visibility.Visible;
                txtQuoteTitle.Visibility = Visibility.Visible;
            }

            // This block and the next one set the final visibility of the amount and quota rows.
            // The amount row needs both a "成交" item and the chart flag; the quota row needs only
            // an "额" item.
            if (items.Exists(w => w.Caption == "成交") && _chartX.IsShowCandlesInfoAmount)
            {
                txtAmountTitle.Visibility = Visibility.Visible;
                txtAmount.Visibility = Visibility.Visible;
            }
            else
            {
                txtAmountTitle.Visibility = Visibility.Collapsed;
                txtAmount.Visibility = Visibility.Collapsed;
            }
            if (items.Exists(w => w.Caption == "额"))
            {
                txtQuoteTitle.Visibility = Visibility.Visible;
                txtQuota.Visibility = Visibility.Visible;
            }
            else
            {
                txtQuoteTitle.Visibility = Visibility.Collapsed;
                txtQuota.Visibility = Visibility.Collapsed;
            }

            // Captions outside the listed cases are ignored.
            foreach (var item in items)
            {
                switch (item.Caption)
                {
                    case "开": txtOpen.Text = item.ValueEx; break;
                    case "收": txtClose.Text = item.ValueEx; break;
                    case "高": txtHigh.Text = item.ValueEx; break;
                    case "低": txtLow.Text = item.ValueEx; break;
                    case "时": txtTime.Text = item.ValueEx; break;
                    case "成交":
                        // Parsing uses the current culture. Text that does not parse as a decimal
                        // is shown unchanged, so a placeholder string passes straight through.
                        if(decimal.TryParse(item.ValueEx,out decimal result))
                        {
                            txtAmount.Text = this.SwitchValueFormat(result);
                        }
                        else
                        {
                            txtAmount.Text = item.ValueEx;
                        }
                        break;
                    case "额":
                        if (decimal.TryParse(item.ValueEx, out decimal decimalResult))
                        {
                            txtQuota.Text = this.SwitchValueFormat(decimalResult);
                        }
                        else
                        {
                            txtQuota.Text = item.ValueEx;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 将数值转换为以万、亿为单位的显示文本
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string SwitchValueFormat(decimal value)
        {
            // Thresholds are checked against the absolute value while the sign stays in the
            // division. For example, -25000 gives "-2.50万".
            var val = Math.Abs(value);
            if (val >= 100000000000M)//千亿
            {
                // For example, 123456789012 becomes 1234.56789012 after the division and 1234.57
                // after rounding, and the "#,0" format then shows "1,235亿" with no decimals.
                return Math.Round(value / 100000000, 2, MidpointRounding.AwayFromZero).ToString("#,0") + "亿";
            }
            else if (val >= 10000000000M)//百亿
            {
                return Math.Round(value / 100000000, 2, MidpointRounding.AwayFromZero).ToString("#,0.00") + "亿";
            }
            else if (val >= 100000000)//亿
            {
                return Math.Round(value / 100000000, 2, MidpointRounding.AwayFromZero).ToString("#,0.00") + "亿";
            }
            else if (val >= 10000000)//1000万
            {
                // For example, 12345678 becomes 1234.5678 after the division and rounds to
                // 1234.57, which is shown as "1,235万". Below 10000000 the two-decimal form is
                // used, so 1234567 becomes "123.46万".
                return Math.Round(value / 10000, 2, MidpointRounding.AwayFromZero).ToString("#,0") + "万";
            }
            else if (val >= 1000000)//100万
            {
                return Math.Round(value / 10000, 2, MidpointRounding.AwayFromZero).ToString("#,0.00") + "万";
            }
            else if (val >= 10000)//万
            {
                return Math.Round(value / 10000, 2, MidpointRounding.AwayFromZero).ToString("#,0.00") + "万";
            }
            else if (value == 0M)
            {
                return _chartX.NullDisplayString;
            }
            // For example, 9999.5 is below the 10000 threshold, but rounding away from zero makes
            // it 10000, which is shown as "10,000" without a unit.
            return Math.Round(value, 0, MidpointRounding.AwayFromZero).ToString("#,0");
        }
    }
}
