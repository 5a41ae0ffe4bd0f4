namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
    /// <summary>
    /// ILayerViewModel for masked applied version of a layer.
    /// Should be used with an Adjustments layer with Filled flag (see ILayerWithMaskViewModelFactory).
    /// </summary>
    public interface IMaskedLayerViewModel : ILayerViewModel
    {
        /// <summary>
        /// Opacity of this masked layer, which the view can set. The display name below is
        /// read-only.
        /// </summary>
        float LayerOpacity { get; set; }
        string LayerTypeDisplayName { get; }
    }
}
