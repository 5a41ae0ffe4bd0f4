namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The tool-level user interface strings (English).
    /// </summary>
    public static class I18N
    {
        public static string CAPTURE_FOLDER => "Capture Folder";
        public static string TITLE_SELECTS_FOLDER => "Selects Folder";
        public static string OUTPUT_FOLDER => "Output Folder";
    }
}
