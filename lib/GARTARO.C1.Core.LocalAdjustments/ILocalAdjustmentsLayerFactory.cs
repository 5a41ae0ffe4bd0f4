using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// Creates layers in a variant's layer collection. Each method returns false when no layer was
    /// added.
    /// </summary>
    public interface ILocalAdjustmentsLayerFactory
    {
        bool TryAddLayer(IVariant argVariant, CoreCloneMethod argCloneMethod, bool argFilled = false);

        bool TryAddLayerFromBackground(IVariant argVariant);

        bool TryDuplicateLayer(IVariant argVariant);
    }
}
