namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments
{
    /// <summary>
    /// Translates between view indices (newest layer first, background last) and core indices
    /// (ascending, -1 for the background). Counts include the background.
    /// </summary>
    public static class LayerKeyTranslator
    {
        public static int GetBackgroundViewIndex(int argCountWithBackground)
        {
            return argCountWithBackground - 1;
        }

        public static int FromViewToCoreIndex(int argCountWithBackground, int argViewIndex)
        {
            return argCountWithBackground - 2 - argViewIndex;
        }

        public static int FromCoreToViewIndex(int argCountWithBackground, int argCoreIndex)
        {
            return argCountWithBackground - 2 - argCoreIndex;
        }
    }
}
