namespace GARTARO.C1.Localization
{
    /// <summary>
    /// The tool-level user interface strings (English).
    /// </summary>
    public static class I18N
    {
        public static string ADJUST_METHOD => "Adjust";
        public static string CLONE_METHOD_CLONE => "Clone";
        public static string CLONE_METHOD_HEAL => "Heal";
    }
}
