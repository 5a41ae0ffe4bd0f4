namespace GARTARO.C1.Core
{
    /// <summary>
    /// Where a style or preset comes from.
    /// </summary>
    public enum StyleOrigins
    {
        /// <summary>Shipped with the application.</summary>
        InBuild,
        /// <summary>Installed into the style library from a style pack.</summary>
        InstalledToStyleLib,
        /// <summary>Installed into the preset library.</summary>
        InstalledToPresetLib,
        /// <summary>A style the user created in the application.</summary>
        CreatedInP1C1,
        /// <summary>A user style that came from the cloud account.</summary>
        OpenIDCloud,
        /// <summary>A preset the user created.</summary>
        CreatedPreset
    }
}
