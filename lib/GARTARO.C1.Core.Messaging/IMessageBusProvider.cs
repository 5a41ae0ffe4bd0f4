using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Framework.Messaging;

namespace GARTARO.C1.Core.Messaging
{
    /// <summary>
    /// Gives the message bus of a document.
    /// </summary>
    public interface IMessageBusProvider
    {
        IMessageBus? GetForDocument(ICaptureOneDocument argDocument);
    }
}
