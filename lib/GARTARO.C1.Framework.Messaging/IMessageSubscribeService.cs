namespace GARTARO.C1.Framework.Messaging
{
    /// <summary>
    /// The subscription side of a message bus.
    /// </summary>
    public interface IMessageSubscribeService
    {
        void Subscribe<TMessage>(IHandleMessage<TMessage> argHandler);

        void Unsubscribe<TMessage>(IHandleMessage<TMessage> argHandler);

        /// <summary>Subscribes the handler to every message type it handles.</summary>
        void SubscribeAll(IIdentifiable argSubscriber);

        /// <summary>Unsubscribes the handler from every message type it handles.</summary>
        void UnsubscribeAll(IIdentifiable argSubscriber);

        /// <summary>Subscribes the handler to the messages of type <typeparamref name="TMessage"/> posted under the key.</summary>
        void Subscribe<TMessage, TKey>(IHandleMessage<TMessage> argHandler, TKey argKey);
    }
}
