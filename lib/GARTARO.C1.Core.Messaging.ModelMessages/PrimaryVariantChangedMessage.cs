using GARTARO.C1.Core.ModelEntities;

namespace GARTARO.C1.Core.Messaging.ModelMessages
{
    /// <summary>
    /// Posted on a document's bus when the primary variant of one of its collections changes.
    /// </summary>
    public class PrimaryVariantChangedMessage
    {
        public PrimaryVariantChangedMessage(ICollection? argCollection, IVariant? argNewPrimary)
        {
            Collection = argCollection;
            NewPrimary = argNewPrimary;
        }

        public ICollection? Collection { get; }

        public IVariant? NewPrimary { get; }
    }
}
