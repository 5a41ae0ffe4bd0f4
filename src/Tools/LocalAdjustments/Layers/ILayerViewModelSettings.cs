using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
    /// <summary>
    /// View model for data stored as layer preferences. 
    /// Preferences are used to distinguish different types and/or parameters of layers when a new layer is added.
    /// </summary>
    public interface ILayerViewModelSettings
    {
        /// <summary>
        /// The clone method recorded for the kind of layer these preferences describe.
        /// </summary>
        CoreCloneMethod CloneMethod { get; }
    }
}
