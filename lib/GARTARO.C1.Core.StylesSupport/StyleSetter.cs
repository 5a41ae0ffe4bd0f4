namespace GARTARO.C1.Core.StylesSupport
{
    /// <summary>
    /// Applies styles to variants and keeps their record of applied styles.
    /// </summary>
    public static class StyleSetter
    {
        /// <summary>
        /// Drops from the variant's record the styles whose adjustments no layer holds any more.
        /// The variant holds no record of applied styles here yet, so there is nothing to drop.
        /// </summary>
        public static void RemoveStylesNotInEffect(IVariant argVariant)
        {
        }
    }
}
