namespace GARTARO.C1.Core
{
    /// <summary>
    /// Follows the primary variant of the active document.
    /// </summary>
    public interface IPrimaryVariantDependent
    {
        void SetPrimaryVariant(IVariant? argPrimaryVariant);
    }
}
