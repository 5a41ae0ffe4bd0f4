namespace GARTARO.C1.Core.LocalAdjustments
{
    /// <summary>
    /// A layer whose mask can be feathered: the feather is previewed, then applied or cancelled.
    /// </summary>
    public interface IMaskedCoreLocalAdjustmentsLayer
    {
        void ApplyFeatherMask(ICoreImage argCoreImage, float argFeather);

        void CancelFeatherMask();
    }
}
