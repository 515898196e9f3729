namespace JalvaDor
{
    /// <summary>
    /// Names of series that the info panel pairs with a base series (InfoPanelAble). They are
    /// another version's series names, one of them hidden: each is its own member name, which no
    /// series of this chart bears.
    /// </summary>
    public static class ModulusStrings
    {
        public static readonly string High = nameof(High);

        public static readonly string Low = nameof(Low);

        public static readonly string Date = nameof(Date);

        public static readonly string vconstants_String = nameof(vconstants_String);
    }
}
