using GARTARO.C1.ImageCoreWrapper.LocalAdjustments;

namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// A layer's properties with the clone method that decides its kind (adjustment, clone or heal).
    /// </summary>
    public interface ICoreLocalAdjustmentsLayerTypeSpecific : ICoreLocalAdjustmentsLayerProperties
    {
        CoreCloneMethod Method { get; }
    }
}
