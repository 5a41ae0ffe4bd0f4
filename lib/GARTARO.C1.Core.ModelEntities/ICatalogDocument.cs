namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A catalog document.
    /// </summary>
    public interface ICatalogDocument : ICaptureOneDocument
    {
    }
}
