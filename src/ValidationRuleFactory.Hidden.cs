namespace JalvaDor
{
    public partial class ValidationRuleFactory
    {
        /// <summary>
        /// Hidden nested type, named only as a type argument of a hidden-string accessor.
        /// </summary>
        internal sealed class ds
        {
        }
    }
}
