namespace JalvaDor
{
    /// <summary>
    /// Help topics of the user settings' dialogs (<see cref="StockChartX.OpenHelp"/>).
    /// </summary>
    public static class KeyHelp
    {
        public const string USER_SETTINGS_RESTORE_DEFAULT = "RestoreDefault";
    }
}
