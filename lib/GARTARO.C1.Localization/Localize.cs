namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The application's user interface strings (English).
    /// </summary>
    public static class Localize
    {
        public static string DEHAZE_COLORMODE_AUTO => "Auto";
        public static string DEHAZE_COLORMODE_MANUAL => "Manual";
    }
}
