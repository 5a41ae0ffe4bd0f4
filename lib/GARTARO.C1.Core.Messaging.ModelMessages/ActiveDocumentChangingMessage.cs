namespace GARTARO.C1.Core.Messaging.ModelMessages
{
    /// <summary>
    /// Posted before the active document is switched; an <see cref="ActiveDocumentChangedMessage"/>
    /// follows. Carries no data.
    /// </summary>
    public class ActiveDocumentChangingMessage
    {
    }
}
