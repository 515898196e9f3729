namespace JalvaDor
{
    /// <summary>
    /// Calls to SuspendUpdate and ResumeUpdate are meant to be paired. ResumeUpdateOnError is the
    /// counterpart to use when an exception ends the suspended block.
    /// </summary>
    internal interface IDataCollectionUpdate
    {
        /// <summary>
        /// Suspend concurrent updates.
        /// </summary>
        void SuspendUpdate();

        /// <summary>
        /// Resume updates.
        /// </summary>
        void ResumeUpdate();

        /// <summary>
        /// Resume updates after an exception had been thrown.
        /// </summary>
        void ResumeUpdateOnError();

        /// <summary>
        /// Calculates last valid index in the underlying collection.
        /// </summary>
        void UpdateLastValidIndex(bool forceUpdate = false);
    }
}
