// Stand-in for the image core's CoreCloneMethod enum (native image-processing core): how a local
// adjustments layer takes its pixels. Plain data with the names the files use; names that stand
// for the same method share its value.
namespace GARTARO.C1.ImageCoreWrapper.LocalAdjustments
{
    public enum CoreCloneMethod
    {
        /// <summary>
        /// No clone method: a plain adjustment layer, or no layer at all.
        /// </summary>
        Invalid,
        Clone,
        Heal,
        None = Invalid,
        Adjustment = Invalid,
        Stamp = Clone
    }
}
