namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The tool-level user interface strings (English).
    /// </summary>
    public static class I18N
    {
        public static string OFFLINE_VIEWER_TEXT => "Image offline";
        public static string PROOFING => "Proofing";
        public static string RESPECT_CROP => "Respect Crop";
        public static string IGNORE_CROP => "Ignore Crop";
        public static string CROP_TO_PATH => "Crop to Path";
        public static string PCT_OF_DIAGONAL => "% of diagonal";
        public static string NO_OUTPUT_SHARPENING => "No output sharpening";
        public static string OUTPUT_SHARPENING_FOR_SCREEN => "Output sharpening for screen";
        public static string OUTPUT_SHARPENING_FOR_PRINT => "Output sharpening for print";
        public static string DISABLE_ALL => "Disable all sharpening";
        public static string METADATA_TAB => "Metadata";
        public static string TIFF_COMPRESSION_NONE => "None";
        public static string SCALE_FIXED => "Fixed";
        public static string SCALE_WIDTH => "Width";
        public static string SCALE_HEIGHT => "Height";
        public static string SCALE_LONG_EDGE => "Long Edge";
        public static string SCALE_SHORT_EDGE => "Short Edge";
        public static string AUTO_OPEN_NONE => "None";
        public static string AUTO_OPEN_OTHER => "Other...";
    }
}
