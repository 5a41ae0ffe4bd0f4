using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// An object that belongs to a document, such as a variant.
    /// </summary>
    public interface IDocumentProvider
    {
        ICaptureOneDocument? Document { get; }
    }
}
