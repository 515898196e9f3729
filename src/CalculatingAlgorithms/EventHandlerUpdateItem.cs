namespace JalvaDor.CalculatingAlgorithms
{
    /// <summary>
    /// Handles the change of one value of a calculating algorithm's main result.
    /// </summary>
    public delegate void EventHandlerUpdateItem(UpdateItemEventArgs args);
}
