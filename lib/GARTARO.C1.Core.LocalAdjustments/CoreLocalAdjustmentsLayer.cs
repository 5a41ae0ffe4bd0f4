namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// A local adjustments layer of a variant.
    /// </summary>
    public class CoreLocalAdjustmentsLayer
    {
        /// <summary>
        /// UUID of the style brush the layer is painted with, or null.
        /// </summary>
        public string? BrushStyleUUID { get; set; }
    }
}
