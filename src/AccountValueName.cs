namespace JalvaDor
{
    /// <summary>
    /// Names of a Fibonacci level's properties that its row in the Fibonacci page binds.
    /// </summary>
    public static class AccountValueName
    {
        public const string ACTIVE = "Active";
        public const string PERCENTAGE = "Percentage";
    }
}
