namespace GARTARO.C1.Framework.Messaging
{
    /// <summary>
    /// Handles the messages of type <typeparamref name="TMessage"/> that the bus delivers; the bus knows
    /// the handler by its <see cref="IIdentifiable.Id"/>.
    /// </summary>
    public interface IHandleMessage<in TMessage> : IIdentifiable
    {
        void Handle(TMessage argMessage);
    }
}
