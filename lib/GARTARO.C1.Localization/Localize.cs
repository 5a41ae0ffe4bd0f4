namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The application's user interface strings (English).
    /// </summary>
    public static class Localize
    {
        public static string LEGACY_ENGINE_UPGRADE_VARIANT_OVERLAY => "This variant was processed with an older engine. Upgrade it to edit with the current engine.";
        public static string PREPARING_AI_MASK_MESSAGE => "Preparing AI mask...";
        public static string AI_MASK_NOT_AVAILABLE_MESSAGE => "AI masks are not available: the image resolution is too low";
        public static string NO_EXPORT_IMAGES_SELECTED => "No images are selected for export.";
        public static string LABEL_ONE_IMAGE => "{0} image";
        public static string LABEL_NUMBER_OF_IMAGES => "{0} images";
        public static string EXPORT_BUTTON_LABEL => "Export";
        public static string EXPORT_BUTTON_LABEL_PLURAL => "Export {0} Images";
        public static string EXISTING_FILE_RENAME_ACTION => "Add suffix";
        public static string EXISTING_FILE_OVERWRITE_ACTION => "Overwrite";
        public static string EXISTING_FILE_SKIP_ACTION => "Skip";
        public static string GLOBAL_LOCATION_CHANGE_BUTTON_TOOLTIP_CATALOG => "Change the output location of the catalog";
        public static string GLOBAL_LOCATION_CHANGE_BUTTON_TOOLTIP_SESSION => "Change the output location of the session";
        public static string IMAGE_FILE_DROPDOWN_VALUE => "Image Folder";
        public static string OUTPUT_LOCATION_DROPDOWN_VALUE_CATALOG => "Catalog Output Location";
        public static string OUTPUT_LOCATION_DROPDOWN_VALUE_SESSION => "Session Output Folder";
        public static string CHOOSE_FOLDER => "Choose Folder...";
    }
}
