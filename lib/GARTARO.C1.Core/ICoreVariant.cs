using GARTARO.C1.Core.LocalAdjustments;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant as the image core sees it: its image and its adjustment values.
    /// </summary>
    public interface ICoreVariant
    {
        ICoreImage? CoreImage { get; }

        IVariantSettings Settings { get; }

        bool TryGetValue<T>(string argPropertyName, out T argValue);

        ILocalAdjustmentsLayerCollection? LocalAdjustmentsLayers { get; set; }
    }
}
