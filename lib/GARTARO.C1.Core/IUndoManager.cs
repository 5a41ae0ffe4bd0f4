using System;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// The undo history of a variant.
    /// </summary>
    public interface IUndoManager
    {
        /// <summary>
        /// Opens a named undo group that keeps every change made until the returned scope is disposed.
        /// </summary>
        IDisposable UndoGroupingKeepAllScope(string argName);
    }
}
