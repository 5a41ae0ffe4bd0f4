namespace GARTARO.C1.Core
{
    /// <summary>
    /// An image of a document.
    /// </summary>
    public interface IImage
    {
    }
}
