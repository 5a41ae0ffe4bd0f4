namespace GARTARO.C1.Core
{
    /// <summary>
    /// The model's variant: what a change of one of its properties means for its rendering.
    /// </summary>
    public static class Variant
    {
        public enum PropertyAffects
        {
            None,
            Thumbnail
        }

        /// <summary>
        /// The variant's bookkeeping (its document, undo history and identity) leaves the
        /// rendered image alone; its adjustments, layers, image and an unnamed change (all
        /// properties) do not.
        /// </summary>
        public static PropertyAffects WhatDoesThePropertyAffect(string? argPropertyName)
        {
            switch (argPropertyName)
            {
                case "Document":
                case "UndoManager":
                case "Uuid":
                case "UUID":
                    return PropertyAffects.None;
                default:
                    return PropertyAffects.Thumbnail;
            }
        }
    }
}
