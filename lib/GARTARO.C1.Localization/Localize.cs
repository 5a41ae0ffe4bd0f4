namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The application's user interface strings (English).
    /// </summary>
    public static class Localize
    {
        public static string ACTIVE_LIVE_SHARINGS_TITLE_CAPTUREONE_LIVE_TOOL => "Active live shares";
        public static string CHOOSE_MENU_ITEM_PLACEHOLDER_CAPTUREONE_LIVE_TOOL => "Choose what to share...";
        public static string CLOUD_SYNC_MANAGER_ACTIVITY_MESSAGE => "Downloading from the cloud";
        public static string CLOUD_SYNC_V2_MANAGER_DOWNLOAD_WITH_PROGRESS_ACTIVITY_MESSAGE => "Downloading image {0} of {1}: {2}";
        public static string CLOUD_SYNC_V2_MANAGER_UPLOAD_ACTIVITY_MESSAGE => "Uploading to the cloud";
        public static string CLOUD_SYNC_V2_MANAGER_UPLOAD_WITH_PROGRESS_ACTIVITY_MESSAGE => "Uploading image {0} of {1}: {2}";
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
    }
}
