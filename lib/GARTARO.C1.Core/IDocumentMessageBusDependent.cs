using GARTARO.C1.Framework.Messaging;

namespace GARTARO.C1.Core
{
    /// <summary>
    /// Follows the message bus of the active document.
    /// </summary>
    public interface IDocumentMessageBusDependent
    {
        void SetMessageBus(IMessageBus? argOldBus, IMessageBus? argNewBus);
    }
}
