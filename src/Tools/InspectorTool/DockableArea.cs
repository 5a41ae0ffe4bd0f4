namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    /// <summary>
    /// Type of area a tool can be docked to
    /// </summary>
    public enum DockableArea
    {
        /// <summary>
        /// Not connected to a dock UI
        /// </summary>
        DisconnectedFromUI = 0,
        
        /// <summary>
        /// Pinned to top area above the scrollable area
        /// Tools are sorted alphabetically in this area
        /// </summary>
        PinnedArea = 1,
        
        /// <summary>
        /// Scrollable area that tools can look collapsed
        /// Tools are sorted alphabetically in this area
        /// </summary>
        ScrollableArea = 2,
        
        /// <summary>
        /// Floating area overlaying the main UI
        /// </summary>
        Floating = 3
    }
}
