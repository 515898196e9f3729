/*
 * Declares enumerations for line studies: a line's drawing and moving states, the kind of change
 * reported for a line, where a line is placed when it is brought into view, whether it lies within
 * the display area, and which side its value presenter aligns to.
 */
using System.Windows;
using JalvaDor.Controls;
using JalvaDor.Models;

namespace JalvaDor.LineStudies
{
    #region Line Study Enums

    /// <summary>
    /// LS状态
    /// </summary>
    public enum LineStatus
    {
        /// <summary>
        /// Painting and moving each run through a start, an in-progress and an end state, alongside
        /// the Selected, Normal and RePaint states.
        /// </summary>
        StartPaint,
        Painting,
        EndPaint,
        StartMove,
        Moving,
        EndMove,
        Selected,
        Normal,
        RePaint
    }

    public enum LineNotifyStatus
    {
        /// <summary>
        /// Names the kind of change reported for a line.
        /// </summary>
        Add,
        Update,
        Delete
    }

    public enum EnsureVisibilityPosition
    {
        Left, Middle, Right
    }

    /// <summary>
    /// 标记线的是否可见
    /// </summary>
    public enum LSVisibility
    {
        /// <summary>
        /// 线在显示区域之上
        /// </summary>
        NotVisible_Above,

        /// <summary>
        /// 线在显示区域之下
        /// </summary>
        NotVisible_Below,

        /// <summary>
        /// 在显示区域内
        /// </summary>
        Visible,

        /// <summary>
        /// 无法判断可见性
        /// </summary>
        Unknown
    }

    public enum ValuePresenterAlignmentType
    {
        Left, Right
    }
    #endregion
}
