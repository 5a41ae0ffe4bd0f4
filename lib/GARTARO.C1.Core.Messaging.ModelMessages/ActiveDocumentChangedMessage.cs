using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core.Messaging.ModelMessages
{
    /// <summary>
    /// Posted when another document has become the active one; <c>null</c> when none is active.
    /// </summary>
    public class ActiveDocumentChangedMessage
    {
        public ActiveDocumentChangedMessage(ICaptureOneDocument? argActiveDocument)
        {
            ActiveDocument = argActiveDocument;
        }

        public ICaptureOneDocument? ActiveDocument { get; }
    }
}
