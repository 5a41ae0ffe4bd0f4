/*
 * Holds tool-level English interface text as read-only static properties; each getter returns a
 * fixed literal, and none of them takes format arguments.
 */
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
        public static string WIZARD_LAYOUT_ACTION_DESCRIPTION => "Applying the layout";
        /// <summary>
        /// These two entries are opposite labels: one limits the list to recommended items, and the
        /// other shows all of them.
        /// </summary>
        public static string SHOW_ONLY_RECOMMENDED => "Show only recommended";
        public static string SHOW_ALL => "Show all";
        /// <summary>
        /// This is the title and explanation of one message: the title is short, and the
        /// explanation gives the reason and the way out, which is reconnecting the volume.
        /// </summary>
        public static string CANT_RENAME_SELECTION_TITLE => "Cannot rename";
        public static string CANT_RENAME_SELECTION_EXPLAIN => "The image file is offline. Reconnect its volume to rename it.";
        /// <summary>
        /// This is the failure heading for a rename, and the next entry is one of its possible
        /// reasons.
        /// </summary>
        public static string FS_FAILURE_RENAME_IMAGE => "Could not rename the image";
        public static string FS_ERROR_FILE_EXISTS => "A file with that name already exists.";
        public static string CAPTURE_FOLDER => "Capture Folder";
        public static string TITLE_SELECTS_FOLDER => "Selects Folder";
        public static string OUTPUT_FOLDER => "Output Folder";
        public static string ADJUST_METHOD => "Adjust";
        /// <summary>
        /// Clone and heal are the two method choices; the adjust method sits above under its own
        /// key.
        /// </summary>
        public static string CLONE_METHOD_CLONE => "Clone";
        public static string CLONE_METHOD_HEAL => "Heal";
        public static string ALBUMS => "Albums";
        public static string FAVORITE_FOLDERS => "Favorite folders";
        /// <summary>
        /// The style and preset versions of this sentence differ only in the word style or preset.
        /// </summary>
        public static string SETTINGS_FROM_STYLE_CANT_BE_APPLIED_TO_LAYER_STYLE => "The settings of this style can't be applied to a layer.";
        public static string SETTINGS_FROM_STYLE_CANT_BE_APPLIED_TO_LAYER_PRESET => "The settings of this preset can't be applied to a layer.";
        public static string MAX_LAYERS_REACHED => "The maximum number of layers has been reached.";
        public static string STYLE_ADJUSTED => "Adjusted";
        public static string STYLE_OVERWRITTEN => "Overwritten";
        public static string STYLE_CONTAINED_IN_VARIANT => "Contained in Variant";
        public static string STYLE_REMOVE => "Remove";
        /// <summary>
        /// Entries ending in a colon are labels for a value or list shown after them.
        /// </summary>
        public static string STYLE_STATE => "State:";
        public static string STYLE_TYPE => "Type:";
        public static string STYLE_FULLY_OVERRIDDEN => "Fully Overridden";
        public static string STYLE_PARTIALLY_OVERRIDDEN => "Partially Overridden";
        public static string STYLES_TOOLTIP_SETTINGS => "Settings:";
        public static string STYLES_TOOLTIP_ACTIVE => "Active settings:";
        public static string STYLES_TOOLTIP_INACTIVE => "Inactive settings:";
        public static string SHIFT_APPLIES_TO_MULTIPLE => "Hold Shift to apply to all selected images.";
        public static string DELETE => "Delete";
        public static string STYLE_BUILT_IN_STYLES => "Built-in Styles";
        public static string STYLE_BUILT_IN_PRESETS => "Built-in Presets";
        public static string LCC_PRESET_FILTERED_OUT_TOOLTIP => "This LCC preset doesn't match the selected image.";
        public static string RESPECT_CROP => "Respect Crop";
        public static string IGNORE_CROP => "Ignore Crop";
        public static string CROP_TO_PATH => "Crop to Path";
        /// <summary>
        /// Starts with a percent sign, so it reads correctly only after a number, e.g. "5% of
        /// diagonal".
        /// </summary>
        public static string PCT_OF_DIAGONAL => "% of diagonal";
        /// <summary>
        /// Four sharpening choices follow: none, for screen, for print, and disabling all
        /// sharpening.
        /// </summary>
        public static string NO_OUTPUT_SHARPENING => "No output sharpening";
        public static string OUTPUT_SHARPENING_FOR_SCREEN => "Output sharpening for screen";
        public static string OUTPUT_SHARPENING_FOR_PRINT => "Output sharpening for print";
        public static string DISABLE_ALL => "Disable all sharpening";
        public static string METADATA_TAB => "Metadata";
        /// <summary>
        /// Has the same text as AUTO_OPEN_NONE below, kept under a separate key.
        /// </summary>
        public static string TIFF_COMPRESSION_NONE => "None";
        /// <summary>
        /// These are five scaling modes: a fixed size, or one of the four edge and side measures.
        /// </summary>
        public static string SCALE_FIXED => "Fixed";
        public static string SCALE_WIDTH => "Width";
        public static string SCALE_HEIGHT => "Height";
        public static string SCALE_LONG_EDGE => "Long Edge";
        public static string SCALE_SHORT_EDGE => "Short Edge";
        public static string AUTO_OPEN_NONE => "None";
        /// <summary>
        /// Pairs with AUTO_OPEN_NONE; its ellipsis is the usual mark of an entry that asks for more
        /// input.
        /// </summary>
        public static string AUTO_OPEN_OTHER => "Other...";
    }
}
