/*
 * Holds the application's English interface text as read-only static properties, each returning a
 * fixed literal with no lookup or culture check. Entries containing {0}, {1} or {2} are composite
 * format templates for string.Format, and the rest are shown as they are.
 */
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
        /// <summary>
        /// The splash tips are ten separate keys numbered 1 to 10 without gaps; keys 4, 9 and 10
        /// end in a suffix that the others lack.
        /// </summary>
        public static string SPLASHSCREEN_TIP_1 => "Tip: press a number key to rate the selected images.";
        public static string SPLASHSCREEN_TIP_2 => "Tip: copy adjustments from one image and apply them to many.";
        public static string SPLASHSCREEN_TIP_3 => "Tip: styles keep a look you like ready for the next shoot.";
        public static string SPLASHSCREEN_TIP_4_WIN => "Tip: hold Ctrl while clicking to select several images.";
        public static string SPLASHSCREEN_TIP_5 => "Tip: layers let you adjust one part of an image only.";
        public static string SPLASHSCREEN_TIP_6 => "Tip: keywords make images easy to find later.";
        public static string SPLASHSCREEN_TIP_7 => "Tip: several export recipes can process an image at once.";
        public static string SPLASHSCREEN_TIP_8 => "Tip: move the tools around to build your own workspace.";
        public static string SPLASHSCREEN_TIP_9_WIN => "Tip: press Ctrl+Z to undo the last adjustment.";
        public static string SPLASHSCREEN_TIP_10_WIN => "Tip: press Ctrl+A to select all images in the browser.";
        public static string LOADING_COLLECTION => "Loading collection...";
        public static string SPLASHSCREEN_COPYRIGHT_LINE2 => "All rights reserved.";
        public static string USER_IS_NOT_WHITELISTED_ERROR_MESSAGE => "This account is not part of a company licence. Ask your administrator to add it, then try again.";
        public static string WIZARD_IDENTITY_INCORRECT_ACTIVATION_PROFILE => "This account belongs to another activation profile. Log in with the account this installation was activated with.";
        public static string DEHAZE_COLORMODE_AUTO => "Auto";
        public static string DEHAZE_COLORMODE_MANUAL => "Manual";
        /// <summary>
        /// Among the live share entries, only the expiry and recipe texts are format templates,
        /// each with one {0}; the rest are plain labels, titles and menu items.
        /// </summary>
        public static string ACTIVE_LIVE_SHARINGS_TITLE_CAPTUREONE_LIVE_TOOL => "Active live shares";
        public static string CHOOSE_MENU_ITEM_PLACEHOLDER_CAPTUREONE_LIVE_TOOL => "Choose what to share...";
        public static string CLOUD_SYNC_MANAGER_ACTIVITY_MESSAGE => "Downloading from the cloud";
        /// <summary>
        /// Takes three arguments: {0} is the position of the current image and {1} the total, so 3
        /// and 12 give "Downloading image 3 of 12: " followed by the third argument.
        /// </summary>
        public static string CLOUD_SYNC_V2_MANAGER_DOWNLOAD_WITH_PROGRESS_ACTIVITY_MESSAGE => "Downloading image {0} of {1}: {2}";
        public static string CLOUD_SYNC_V2_MANAGER_UPLOAD_ACTIVITY_MESSAGE => "Uploading to the cloud";
        /// <summary>
        /// Has the same shape as the download template above; passing fewer than three arguments to
        /// string.Format throws a FormatException.
        /// </summary>
        public static string CLOUD_SYNC_V2_MANAGER_UPLOAD_WITH_PROGRESS_ACTIVITY_MESSAGE => "Uploading image {0} of {1}: {2}";
        /// <summary>
        /// Single-argument template; the argument is formatted with the current culture's default
        /// form for its type.
        /// </summary>
        public static string EXPIRYTIME_CAPTUREONE_LIVE_TOOL => "Expires {0}";
        public static string MANAGE_ACCESS_CAPTUREONE_LIVE_TOOL => "Manage access";
        public static string NEW_ALBUM_MENU_ITEM_CAPTUREONE_LIVE_TOOL => "New album...";
        public static string NONE_RECIPE_MENU_ITEM_CAPTUREONE_LIVE_TOOL => "None";
        public static string NO_ACTIVE_COLLECTIONS_CAPTURE_ONE_LIVE => "No active live shares";
        public static string RECIPE_TOOLTIP_CAPTUREONE_LIVE_TOOL => "Recipe: {0}";
        public static string RESUME_BUTTON_CAPTUREONE_LIVE_TOOL => "Resume";
        public static string RESUME_ERROR_TITLE_CAPTUREONE_LIVE_TOOL => "Could not resume the live share";
        public static string SHARE_ALL_ALBUMS_MENU_ITEM_CAPTUREONE_LIVE_TOOL => "Share all albums";
        public static string SHARE_ALL_FAVORITES_MENU_ITEM_CAPTUREONE_LIVE_TOOL => "Share all favorites";
        public static string START_ERROR_TITLE_CAPTUREONE_LIVE_TOOL => "Could not start the live share";
        public static string STOP_BUTTON_CAPTUREONE_LIVE_TOOL => "Stop";
        public static string STOP_ERROR_TITLE_CAPTUREONE_LIVE_TOOL => "Could not stop the live share";
        public static string UPGRADE_TO_USE_ACCESS_MANAGEMENT_TOOLTIP => "Upgrade your plan to manage who can see your live shares";
        public static string STYLE_BRUSHES_APPLY_NEW_LAYER => "Apply to New Layer";
        public static string STYLE_BRUSHES_DELETE_MENUITEM => "Delete Style Brush";
        public static string STYLES_AND_PRESETS_EDIT_SHORTCUT_MENU_ITEM => "Edit Keyboard Shortcut...";
        public static string STYLES_AND_PRESETS_ASSIGN_SHORTCUT_MENU_ITEM => "Assign Keyboard Shortcut...";
        /// <summary>
        /// User styles and presets each get a section title, and presets also get save and delete
        /// menu texts.
        /// </summary>
        public static string CUSTOM_STYLES => "User Styles";
        public static string CUSTOM_PRESETS => "User Presets";
        public static string CUSTOM_PRESETS_SAVE => "Save User Preset...";
        public static string CUSTOM_PRESETS_DELETE => "Delete User Preset";
        public static string NO_EXPORT_IMAGES_SELECTED => "No images are selected for export.";
        /// <summary>
        /// The singular and plural counts share the same {0} slot, and choosing between them is
        /// left to the code that formats the count, e.g. 1 gives "1 image" and 5 with the next key
        /// gives "5 images".
        /// </summary>
        public static string LABEL_ONE_IMAGE => "{0} image";
        public static string LABEL_NUMBER_OF_IMAGES => "{0} images";
        /// <summary>
        /// This plain label has no placeholder; the plural one below needs the number of images as
        /// {0}, e.g. 4 gives "Export 4 Images".
        /// </summary>
        public static string EXPORT_BUTTON_LABEL => "Export";
        public static string EXPORT_BUTTON_LABEL_PLURAL => "Export {0} Images";
        /// <summary>
        /// These three entries name the choices for an output file whose name is already taken.
        /// </summary>
        public static string EXISTING_FILE_RENAME_ACTION => "Add suffix";
        public static string EXISTING_FILE_OVERWRITE_ACTION => "Overwrite";
        public static string EXISTING_FILE_SKIP_ACTION => "Skip";
        /// <summary>
        /// Catalog and session versions come in pairs here and in the two dropdown values below,
        /// one key each.
        /// </summary>
        public static string GLOBAL_LOCATION_CHANGE_BUTTON_TOOLTIP_CATALOG => "Change the output location of the catalog";
        public static string GLOBAL_LOCATION_CHANGE_BUTTON_TOOLTIP_SESSION => "Change the output location of the session";
        public static string IMAGE_FILE_DROPDOWN_VALUE => "Image Folder";
        public static string OUTPUT_LOCATION_DROPDOWN_VALUE_CATALOG => "Catalog Output Location";
        public static string OUTPUT_LOCATION_DROPDOWN_VALUE_SESSION => "Session Output Folder";
        /// <summary>
        /// Ends with an ellipsis, as do the shortcut and new album menu entries above.
        /// </summary>
        public static string CHOOSE_FOLDER => "Choose Folder...";
    }
}
