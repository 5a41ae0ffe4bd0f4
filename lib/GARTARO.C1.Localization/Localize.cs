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
    }
}
