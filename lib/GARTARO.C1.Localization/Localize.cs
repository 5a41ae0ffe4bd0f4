namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The application's user interface strings (English).
    /// </summary>
    public static class Localize
    {
        public static string STYLE_BRUSHES_APPLY_NEW_LAYER => "Apply to New Layer";
        public static string STYLE_BRUSHES_DELETE_MENUITEM => "Delete Style Brush";
        public static string STYLES_AND_PRESETS_EDIT_SHORTCUT_MENU_ITEM => "Edit Keyboard Shortcut...";
        public static string STYLES_AND_PRESETS_ASSIGN_SHORTCUT_MENU_ITEM => "Assign Keyboard Shortcut...";
        public static string CUSTOM_STYLES => "User Styles";
        public static string CUSTOM_PRESETS => "User Presets";
        public static string CUSTOM_PRESETS_SAVE => "Save User Preset...";
        public static string CUSTOM_PRESETS_DELETE => "Delete User Preset";
    }
}
