using GARTARO.C1.Core.LocalAdjustments;
using GARTARO.ModelCoreWrapper;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant of an image in a document.
    /// </summary>
    public interface IVariant : ICoreVariant
    {
        CoProcessingEngine? ProcessingEngine { get; }

        /// <summary>
        /// The variant's local adjustments layers; null when it has none.
        /// </summary>
        ILocalAdjustmentsLayerCollection? LocalAdjustmentsLayers { get; }

        /// <summary>
        /// The image the variant belongs to.
        /// </summary>
        IImage Image { get; }
    }
}
