namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The application's user interface strings (English).
    /// </summary>
    public static class Localize
    {
        public static string LEGACY_ENGINE_UPGRADE_VARIANT_OVERLAY => "This variant was processed with an older engine. Upgrade it to edit with the current engine.";
        public static string PREPARING_AI_MASK_MESSAGE => "Preparing AI mask...";
        public static string AI_MASK_NOT_AVAILABLE_MESSAGE => "AI masks are not available: the image resolution is too low";
    }
}
