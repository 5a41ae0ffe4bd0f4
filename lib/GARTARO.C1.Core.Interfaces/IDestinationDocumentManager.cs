namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Manages the documents that processed files are written to.
    /// </summary>
    public interface IDestinationDocumentManager
    {
    }
}
