namespace GARTARO.C1.Core.UndoSupport
{
    /// <summary>
    /// Undo manager that records nothing: edits made under it cannot be undone.
    /// </summary>
    public sealed class NoUndoManager
    {
        private NoUndoManager(string argName)
        {
            Name = argName;
        }

        /// <summary>
        /// Who asked for it, for diagnostics.
        /// </summary>
        public string Name { get; }

        public static NoUndoManager CreateForNoUndo(string argName)
        {
            return new NoUndoManager(argName);
        }
    }
}
