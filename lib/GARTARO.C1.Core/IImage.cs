namespace GARTARO.C1.Core
{
    /// <summary>
    /// An image of a document, which holds one or more variants.
    /// </summary>
    public interface IImage
    {
    }
}
