namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    /// <summary>
    /// Something that can 'adjust'
    /// </summary>
    public interface IAutoAdjuster
    {
        /// <summary>
        /// Something has been adjusted automatically
        /// </summary>
        void Adjust();
    }
}
