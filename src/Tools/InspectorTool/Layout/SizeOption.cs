namespace GARTARO.C1.ViewModels.Tools.InspectorTool.Layout
{
    /// <summary>
    /// Determines the size of a tool.
    /// (Values are persisted in settings, and you would have to decide a safe way to migrate values.)
    /// </summary>
    public enum SizeOption
    {
        /// <summary>
        /// Settings store these numbers, so never renumber existing members when adding new ones.
        /// </summary>
        AutoSize = 0,//persisted, and default enum value
        SmallSize = 1,//persisted
        MediumSize = 2,//not persisted currently
        LargeSize = 3//persisted
    }
}
