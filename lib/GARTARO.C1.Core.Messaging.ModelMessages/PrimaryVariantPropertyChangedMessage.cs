namespace GARTARO.C1.Core.Messaging.ModelMessages
{
    /// <summary>
    /// Posted on a document's bus when a property of its primary variant changes.
    /// </summary>
    public class PrimaryVariantPropertyChangedMessage
    {
        public PrimaryVariantPropertyChangedMessage(IVariant? argVariant, string argPropertyName)
        {
            Variant = argVariant;
            PropertyName = argPropertyName;
        }

        public IVariant? Variant { get; }

        public string PropertyName { get; }
    }
}
