namespace GARTARO.C1.Core.Messaging.ModelMessages
{
    /// <summary>
    /// Posted on a document's bus when a property of the primary variant changes.
    /// </summary>
    public class PrimaryVariantPropertyChangedMessage
    {
        public PrimaryVariantPropertyChangedMessage(string argPropertyName)
        {
            PropertyName = argPropertyName;
        }

        public string PropertyName { get; }
    }
}
