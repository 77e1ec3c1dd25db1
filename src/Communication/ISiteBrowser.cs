using System;

namespace SOLTALIX.Communication
{
    /// <summary>
    /// The browser that shows the game's site; the caller hands it in.
    /// </summary>
    public interface ISiteBrowser
    {
        /// <summary>
        /// Each address the browser navigated to, in order.
        /// </summary>
        IObservable<string> WhenNavigated { get; }
    }
}
