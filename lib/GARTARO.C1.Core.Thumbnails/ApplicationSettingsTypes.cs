namespace GARTARO.C1.Core.Thumbnails
{
    /// <summary>
    /// The application settings whose change calls for new thumbnail overlays.
    /// </summary>
    public enum ApplicationSettingsTypes
    {
        ColorManagement
    }
}
