using GARTARO.C1.Framework.Messaging;

namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// An open document (a session or a catalog).
    /// </summary>
    public interface ICaptureOneDocument
    {
        ICollection? PrimarySelectedCollection { get; }

        ICollectionSelection? PrimarySelectedCollectionSelection { get; }

        IMessageBus MessageBus { get; }

        string Name { get; }
    }
}
