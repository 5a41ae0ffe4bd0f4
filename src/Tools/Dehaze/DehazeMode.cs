namespace GARTARO.C1.ViewModels.Tools.Dehaze
{
    /// <summary>
    /// The values are implicit, so Auto is 0 and the default.
    /// </summary>
    public enum DehazeMode
    {
        // If you change this list, be sure to update all code references,
        // mapping code to text and localization resources, and any file(s) switching on this enum.
        Auto,
        Manual
    }
}
