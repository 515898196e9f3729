namespace JalvaDor
{
    /// <summary>
    /// Values follow declaration order, and Dash_Dot is a member separate from DashDot.
    /// </summary>
    public enum LinePattern
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        Dash_Dot,
        None
    }
}
