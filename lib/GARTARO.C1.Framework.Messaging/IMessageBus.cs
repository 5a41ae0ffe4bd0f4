namespace GARTARO.C1.Framework.Messaging
{
    /// <summary>
    /// A message bus: delivers posted messages to their subscribers.
    /// </summary>
    public interface IMessageBus : IMessageSubscribeService
    {
        void Post<TMessage>(TMessage argMessage);
    }
}
