namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// A layer of a variant's local adjustments.
    /// </summary>
    public interface ICoreLocalAdjustmentsLayer : ICoreLocalAdjustmentsLayerTypeSpecific
    {
    }
}
