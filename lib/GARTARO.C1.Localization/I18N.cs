namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The tool-level user interface strings (English).
    /// </summary>
    public static class I18N
    {
        public static string ALBUMS => "Albums";
        public static string FAVORITE_FOLDERS => "Favorite folders";
    }
}
