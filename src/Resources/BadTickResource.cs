namespace JalvaDor.Resources
{
    /// <summary>
    /// The bad-tick dialogs' texts: the help topic they open (StockChartX.OpenHelp).
    /// </summary>
    public static class BadTickResource
    {
        public static string BADTICK_URL_HELP
        {
            get { return nameof(BADTICK_URL_HELP); }
        }
    }
}
