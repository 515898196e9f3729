namespace JalvaDor
{
    /// <summary>
    /// Help topics of the chart's dialogs (<see cref="StockChartX.OpenHelp"/>).
    /// </summary>
    public static class HelpConstants
    {
        public const string sChartHelpTemplates = "Templates";
    }
}
