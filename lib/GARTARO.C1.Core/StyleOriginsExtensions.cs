namespace GARTARO.C1.Core
{
    public static class StyleOriginsExtensions
    {
        /// <summary>
        /// Style brushes ship with the application or come in an installed style pack; the user's
        /// own brushes are not built in.
        /// </summary>
        public static bool IsBuiltInStyleBrush(this StyleOrigins argOrigin)
        {
            return argOrigin == StyleOrigins.InBuild || argOrigin == StyleOrigins.InstalledToStyleLib;
        }

        /// <summary>
        /// Built-in styles (shipped or installed) and installed presets; everything the user made or
        /// synced from the cloud is not.
        /// </summary>
        public static bool IsBuiltInStyleOrPreset(this StyleOrigins argOrigin)
        {
            return argOrigin.IsBuiltInStyleBrush() || argOrigin == StyleOrigins.InstalledToPresetLib;
        }
    }
}
