namespace JalvaDor
{
    /// <summary>
    /// Hidden base type of the info panel's item sources (InfoPanelAble); the code names none of
    /// its members.
    /// </summary>
    public abstract class InfoPanelAbleBase
    {
    }
}
