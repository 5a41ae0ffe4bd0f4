namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The tool-level user interface strings (English).
    /// </summary>
    public static class I18N
    {
        public static string OFFLINE_VIEWER_TEXT => "Image offline";
        public static string PROOFING => "Proofing";
        public static string WIZARD_IMPORT_ACTION_DESCRIPTION => "Importing images";
        public static string SHOW_ONLY_RECOMMENDED => "Show only recommended";
        public static string SHOW_ALL => "Show all";
        public static string CANT_RENAME_SELECTION_TITLE => "Cannot rename";
        public static string CANT_RENAME_SELECTION_EXPLAIN => "The image file is offline. Reconnect its volume to rename it.";
        public static string FS_FAILURE_RENAME_IMAGE => "Could not rename the image";
        public static string FS_ERROR_FILE_EXISTS => "A file with that name already exists.";
        public static string CAPTURE_FOLDER => "Capture Folder";
        public static string TITLE_SELECTS_FOLDER => "Selects Folder";
        public static string OUTPUT_FOLDER => "Output Folder";
        public static string ADJUST_METHOD => "Adjust";
        public static string CLONE_METHOD_CLONE => "Clone";
        public static string CLONE_METHOD_HEAL => "Heal";
        public static string ALBUMS => "Albums";
        public static string FAVORITE_FOLDERS => "Favorite folders";
    }
}
