namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// The mask of a local adjustments layer, whose pixels the image core holds.
    /// </summary>
    public class LocalAdjustmentsMask
    {
        /// <summary>
        /// What the image core has generated into a mask.
        /// </summary>
        public enum GeneratedMaskContentsType
        {
        }
    }
}
