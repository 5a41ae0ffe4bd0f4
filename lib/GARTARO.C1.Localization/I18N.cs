namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The tool-level user interface strings (English).
    /// </summary>
    public static class I18N
    {
        public static string CANT_RENAME_SELECTION_TITLE => "Cannot rename";
        public static string CANT_RENAME_SELECTION_EXPLAIN => "The image file is offline. Reconnect its volume to rename it.";
        public static string FS_FAILURE_RENAME_IMAGE => "Could not rename the image";
        public static string FS_ERROR_FILE_EXISTS => "A file with that name already exists.";
    }
}
