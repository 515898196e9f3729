namespace JalvaDor
{
    /// <summary>
    /// The keys of the commands' icons, which name the commands that show them.
    /// </summary>
    public static class CustomIcons
    {
        public const string padlock = "padlock";
        public const string toggle = "toggle";
    }
}
