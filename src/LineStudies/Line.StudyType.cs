namespace JalvaDor.LineStudies
{
    /// <summary>
    /// 标记线的类型
    /// </summary>
    public enum StudyType
    {
        /// <summary>
        /// 椭圆形
        /// </summary>
        Ellipse,

        /// <summary>
        /// 矩形
        /// </summary>
        Rectangle,

        /// <summary>
        /// 实线-射线
        /// </summary>
        TrendLine,

        /// <summary>
        /// 潜望镜线
        /// </summary>
        SpeedLines,

        /// <summary>
        /// 江恩-似乎射线
        /// </summary>
        GannFan,

        /// <summary>
        /// 斐波拉且弧
        /// </summary>
        FibonacciArcs,

        /// <summary>
        /// 斐波拉且扇面
        /// </summary>
        FibonacciFan,

        /// <summary>
        /// 斐波拉且回调
        /// </summary>
        FibonacciRetracements,

        /// <summary>
        /// 斐波拉且时间带
        /// </summary>
        FibonacciTimeZones,

        /// <summary>
        /// 条纹形
        /// </summary>
        TironeLevels,

        /// <summary>
        /// 四分之一线
        /// </summary>
        QuadrantLines,

        /// <summary>
        /// 收敛通道
        /// </summary>
        RaffRegression,

        /// <summary>
        /// 不泛型通道
        /// </summary>
        ErrorChannel,

        /// <summary>
        /// 符号对象
        /// </summary>
        SymbolObject,

        /// <summary>
        /// 水平线
        /// </summary>
        HorizontalLine,

        /// <summary>
        /// 竖线
        /// </summary>
        VerticalLine,

        /// <summary>
        /// 图片
        /// </summary>
        ImageObject,

        /// <summary>
        /// 静态文本
        /// </summary>
        StaticText,

        /// <summary>
        /// 用户自定义文本
        /// </summary>
        UserDefinedText,

        /// <summary>
        /// 自定义图元
        /// </summary>
        FrameworkElement,

        /// <summary>
        /// 平行线
        /// </summary>
        Channel,

        /// <summary>
        /// 公告
        /// </summary>
        Announcement,

        /// <summary>
        /// Payout text.
        /// </summary>
        PayoutText,

        /// <summary>
        /// 线段
        /// </summary>
        SegmentLine,

        /// <summary>
        /// T-shaped channel.
        /// </summary>
        TChannel,

        /// <summary>
        /// Wave line.
        /// </summary>
        WaveLine,

        /// <summary>
        /// Direct line.
        /// </summary>
        DirectLine,

        /// <summary>
        /// Periodic line.
        /// </summary>
        PeriodicLine,

        /// <summary>
        /// Gann line.
        /// </summary>
        GannLine,

        /// <summary>
        /// Gann box.
        /// </summary>
        GannBox,

        /// <summary>
        /// Fixed far above the other members, so new types added before it keep their automatic
        /// numbers without colliding with it.
        /// </summary>
        Unknown = 10000
    }
}
