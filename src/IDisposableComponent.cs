using System;

namespace JalvaDor
{
    /// <summary>
    /// Lets callers check whether the component is still usable before touching it, since
    /// IDisposable alone does not expose that.
    /// </summary>
    public interface IDisposableComponent : IDisposable
    {
        /// <summary>
        /// Indicates if this component has been disposed.
        /// </summary>
        bool Disposed { get; }
    }
}
