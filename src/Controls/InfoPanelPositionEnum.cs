namespace JalvaDor.Controls
{
    /// <summary>
    /// Where an info panel stands (InfoPanelCloseVisibilityConvert); the code names one place.
    /// </summary>
    public enum InfoPanelPositionEnum
    {
        FollowDrag
    }
}
