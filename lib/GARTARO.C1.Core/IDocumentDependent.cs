using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// Follows the active document.
    /// </summary>
    public interface IDocumentDependent
    {
        void SetDocument(ICaptureOneDocument? argDocument);
    }
}
