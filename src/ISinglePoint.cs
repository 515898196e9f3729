namespace JalvaDor
{
    /// <summary>
    /// A line study anchored at one point, whose price and date labels can be shown or hidden.
    /// </summary>
    public interface ISinglePoint
    {
        bool PriceVisible { get; set; }

        bool DateVisible { get; set; }
    }
}
