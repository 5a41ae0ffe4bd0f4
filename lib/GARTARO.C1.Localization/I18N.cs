namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The tool-level user interface strings (English).
    /// </summary>
    public static class I18N
    {
        public static string OFFLINE_VIEWER_TEXT => "Image offline";
        public static string PROOFING => "Proofing";
    }
}
