using System.Windows;

namespace JalvaDor
{
    /// <summary>
    /// 标记X轴显示方向
    /// </summary>
    public enum DataDirection
    {
        Forward,
        Backward
    }

    /// <summary>
    /// YAxis显示方式
    /// </summary>
    public enum YAxisDisplayMode
    {
        ValueMode,
        /// <summary>
        /// Shows the Y axis as percentage values.
        /// </summary>
        PencentageMode,
        None
    }

    /// <summary>
    /// 指示器计算方式
    /// </summary>
    public enum IndicatorEngine
    {
        /// <summary>
        /// Native computes indicators locally, QFormula computes them through formulas.
        /// </summary>
        Native,
        QFormula
    }

    /// <summary>
    /// 拉开区域
    /// </summary>
    public enum ZoomAreaAction
    {
        Zoom,
        Statistic
    }

    /// <summary>
    /// 信息面板位置
    /// </summary>
    public enum InfoPanelPosition
    {
        Left,
        Right
    }

    /// <summary>
    /// 派控制器竞买区
    /// </summary>
    public enum CollectBidAreaSize
    {
        Small,
        Large
    }

    public enum StandSeriesBarType
    {
        Line,
        Column
    }

    /// <summary>
    /// 十字光标指示线的模式
    /// </summary>
    public enum CrossHairsPositionMode
    {
        /// <summary>
        /// 忽略X或Y轴上面由于鼠标位置计算而出现的NaN，暂未使用
        /// </summary>
        Skip,

        Normal
    }

    /// <summary>
    /// 十字光标移动方式
    /// </summary>
    public enum CrossHairsMoveType
    {
        OnMouseMove,
        /// <summary>
        /// Moves the crosshair when the mouse is clicked.
        /// </summary>
        OmMouseClick,
        OnKeyDown,
        OnKeyUp,
        /// <summary>
        /// Moves the crosshair when the pointer leaves the chart area.
        /// </summary>
        OnOutSide,
    }
}
