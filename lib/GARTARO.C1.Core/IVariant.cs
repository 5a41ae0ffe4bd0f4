namespace GARTARO.C1.Core
{
    /// <summary>
    /// A variant of an image in a document.
    /// </summary>
    public interface IVariant : ICoreVariant
    {
        /// <summary>
        /// The image the variant belongs to.
        /// </summary>
        IImage? Image { get; }
    }
}
