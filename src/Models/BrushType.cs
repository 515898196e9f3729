using System.Windows;

namespace JalvaDor.Models
{
    /// <summary>
    /// 界面颜色使用状态分类
    /// </summary>
    public enum BrushType
    {
        /// <summary>
        /// 下跌的效果
        /// </summary>
        Down,

        /// <summary>
        /// 上涨的效果
        /// </summary>
        Up,

        /// <summary>
        /// 不涨不跌的效果
        /// </summary>
        Normal
    }
}
