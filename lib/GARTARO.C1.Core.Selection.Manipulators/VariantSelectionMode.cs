namespace GARTARO.C1.Core.Selection.Manipulators
{
    /// <summary>
    /// How a chosen variant changes the selection.
    /// </summary>
    public enum VariantSelectionMode
    {
        /// <summary>The variant alone becomes selected and primary.</summary>
        Single,
        /// <summary>The variant is added to or removed from the selection.</summary>
        Toggle,
        /// <summary>The variants from the primary one up to the chosen one join the selection.</summary>
        Range
    }
}
