/*
 * Identifies a tradable variety by name, product code and market code. Equals and GetHashCode both
 * use those three strings, so instances can act as dictionary or set keys; Visible is a display
 * flag outside identity.
 */
using System.Runtime.CompilerServices;
using LyAtnIMuZoN3QrvdU0t;

namespace JalvaDor
{
    public class VarietyInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VarietyInfo(string name, string prodCode, string marketCode)
        {
            // Every new variety starts visible.
            Visible = true;
            Name = name;
            ProdCode = prodCode;
            MarketCode = marketCode;
        }

        public string ProdCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public bool Visible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string MarketCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            VarietyInfo varietyInfo = obj as VarietyInfo;
            if (varietyInfo == null)
                return false;
            // Ordinal string comparison; null fields compare equal to null, and Visible is
            // ignored.
            return varietyInfo.ProdCode == ProdCode && varietyInfo.MarketCode == MarketCode && varietyInfo.Name == Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // The hash comes from formatting Name, MarketCode and ProdCode with one format string,
            // so objects that Equals reports equal produce the same text and the same hash.
            return string.Format(CL7beuKzn9NqDTQobms.bvIaXX5iuW(14508), (object)Name, (object)MarketCode, (object) ProdCode).GetHashCode();
        }
    }
}
