namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// The local adjustment layers of a variant.
    /// </summary>
    public interface ILocalAdjustmentsLayerCollection
    {
        /// <summary>
        /// The selected layer; <c>null</c> when the background is selected.
        /// </summary>
        CoreLocalAdjustmentsLayer? ActiveLayer { get; }

        int SelectedLayerIndex { get; }

        int SelectedLayerIndexIgnoringDisabledLayers { get; }
    }
}
