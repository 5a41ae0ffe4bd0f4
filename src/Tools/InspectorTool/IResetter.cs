namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    /// <summary>
    /// Something that can reset tool settings
    /// </summary>
    public interface IResetter
    {
        /// <summary>
        /// Reset tool settings
        /// </summary>
        void Reset();
        
        /// <summary>
        /// In case a user hovers over the reset button, 
        /// we apply preview reset and hide it with this call
        /// </summary>
        void StopPreviewingReset();
    }
}
