/*
 * Event data for a deleted superposition, carrying the VarietyInfo it was built from.
 */
#region Using

using System;

#endregion Using

namespace JalvaDor
{
    public class SuperpositionDeletedEventArgs : EventArgs
    {
        public SuperpositionDeletedEventArgs(VarietyInfo varietyInfo)
        {
            VarietyInfo = varietyInfo;
        }

        public VarietyInfo VarietyInfo { get; set; }
    }
}
