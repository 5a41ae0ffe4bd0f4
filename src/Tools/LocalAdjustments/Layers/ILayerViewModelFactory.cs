using GARTARO.C1.Core.LocalAdjustments;

namespace GARTARO.C1.ViewModels.Tools.LocalAdjustments.Layers
{
    /// <summary>
    /// ViewModel factory for LayersListViewModel. Creates different kinds one layer per Create call with respect to the input.
    /// </summary>
    public interface ILayerViewModelFactory
    {
        /// <summary>
        /// Create one ILayerViewModel based on the underlying layer and the layer settings.
        /// </summary>
        /// <param name="argLayer">The underlying layer from the C1 core.</param>
        /// <param name="argLayerSettings">Settings of another layer with similar properties (type and settings) as the input. Used for clone heal normalization.</param>
        ILayerViewModel Create(ICoreLocalAdjustmentsLayerTypeSpecific argLayer, ILayerViewModelSettings? argLayerSettings);
    }
}
